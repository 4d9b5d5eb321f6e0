using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>How many things a lookup found: none (tag 0), exactly one (tag 1, in Item) or several (tag 2).</summary>
[Serializable]
[Struct]
[CompilationMapping(SourceConstructFlags.SumType)]
public readonly struct Ambiguity<T>
{
    public static class Tags
    {
        public const int None = 0;
        public const int One = 1;
        public const int Many = 2;
    }

    private Ambiguity(int tag, T item)
    {
        Tag = tag;
        Item = item;
    }

    public int Tag { get; }

    /// <summary>The one thing found (default unless Tag is One).</summary>
    public T Item { get; }

    public static Ambiguity<T> None => new Ambiguity<T>(Tags.None, default);

    public static Ambiguity<T> NewOne(T item) => new Ambiguity<T>(Tags.One, item);

    public static Ambiguity<T> Many => new Ambiguity<T>(Tags.Many, default);
}
