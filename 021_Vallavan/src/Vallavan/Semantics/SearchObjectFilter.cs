using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics;

/// <summary>
/// Which objects a usage search visits: all of them, or the one object symbol given.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class SearchObjectFilter
{
    internal SearchObjectFilter(int tag) => Tag = tag;

    public int Tag { get; }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SearchObjectFilter All { get; } = new _All();

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SearchObjectFilter NewSingle(int item) => new Single(item);

    public bool IsAll => Tag == 0;

    public bool IsSingle => Tag == 1;

    /// <summary>True when the object with this symbol is to be searched.</summary>
    public bool Accept(int objectSymbol) => this is not Single single || single.Item == objectSymbol;

    [Serializable]
    internal sealed class _All : SearchObjectFilter
    {
        internal _All() : base(0) { }
    }

    [Serializable]
    public sealed class Single : SearchObjectFilter
    {
        internal Single(int item) : base(1) => Item = item;

        public int Item { get; }
    }
}
