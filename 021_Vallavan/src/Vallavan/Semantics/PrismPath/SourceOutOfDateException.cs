using System;

namespace Vallavan.Semantics.PrismPath;

/// <summary>
/// Raised when a source file changed after the index that a path resolution reads was built;
/// PrismPathResolution.containsOutOfDateSource looks for it in a failure's exception chain.
/// </summary>
public sealed class SourceOutOfDateException : Exception
{
    public SourceOutOfDateException(string message) : base(message) { }
}
