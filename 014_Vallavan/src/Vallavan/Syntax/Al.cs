using System;

namespace Vallavan.Syntax;

/// <summary>Rules of the AL language shared by code that compares its names.</summary>
public static class Al
{
    /// AL names are case-insensitive, so text searches over them ignore case.
    public static StringComparison Comparison => StringComparison.OrdinalIgnoreCase;
}
