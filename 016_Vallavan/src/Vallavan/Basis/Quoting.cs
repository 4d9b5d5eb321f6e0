using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// Quoting policy, stored in one byte; None is zero.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public enum Quoting: byte {
    None = 0,
    WhenNotQuoted,
    WhenRequired,
    /// <summary>The short name the compiled callers use for <see cref="WhenRequired"/>.</summary>
    Qu = WhenRequired
}
