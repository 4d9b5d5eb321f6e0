using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Semantics.PrismPath;

/// <summary>How a node path is written as a prism path: with the object's namespace (Qualified) or without it.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public sealed class QNaming
{
    public static class Tags
    {
        public const int Qualified = 0;
        public const int Unqualified = 1;
    }

    private QNaming(int tag) { Tag = tag; }

    public int Tag { get; }

    public static QNaming Qualified { get; } = new(Tags.Qualified);
    public static QNaming Unqualified { get; } = new(Tags.Unqualified);
}
