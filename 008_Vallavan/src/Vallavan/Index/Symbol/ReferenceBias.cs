using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Symbol;

/// <summary>Which canonical form a resolved object reference is rewritten to: its id reference or its name reference.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class ReferenceBias
{
    public static class Tags
    {
        public const int ById = 0;
        public const int ByName = 1;
    }

    private ReferenceBias(int tag) { Tag = tag; }

    public int Tag { get; }

    public static ReferenceBias ById { get; } = new(Tags.ById);
    public static ReferenceBias ByName { get; } = new(Tags.ByName);

    public bool IsById => Tag == Tags.ById;
    public bool IsByName => Tag == Tags.ByName;
}
