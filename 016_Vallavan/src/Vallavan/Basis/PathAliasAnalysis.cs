using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// A path read as an alias and the rest: the path, the prefix the alias stands for (prefix), the
/// alias, and the part after the prefix (with its leading separator).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PathAliasAnalysis
{
    internal readonly string path;

    internal readonly string prefix;

    internal readonly string alias;

    internal readonly string remainder;

    public PathAliasAnalysis(string path, string prefix, string alias, string remainder)
    {
        this.path = path;
        this.prefix = prefix;
        this.alias = alias;
        this.remainder = remainder;
    }

    /// <summary>The path with the alias in place of its prefix, e.g. "Documents\x" for "C:\Users\a\Documents\x".</summary>
    public string AliasedPath => alias + remainder;
}
