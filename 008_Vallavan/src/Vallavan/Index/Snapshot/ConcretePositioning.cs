/*
 * Models where new nodes go once the anchor of a positioning has been resolved to a node. Four
 * sealed cases, First, Last, Before and After, each carry the nodes to insert, and the two
 * anchored cases also carry the anchor node. Callers build a case through the New factory methods
 * and then call InsertInto on a mutable list, which splices the items in and reports whether the
 * anchor was present. Tag and the Is properties let code branch on the case without type tests.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

/// <summary>
/// Nodes to insert with a Positioning whose anchor has been resolved to the node it names: at the
/// start, at the end, or before/after that anchor node.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract class ConcretePositioning<T>
{
    public static class Tags
    {
        public const int First = 0;
        public const int Last = 1;
        public const int Before = 2;
        public const int After = 3;
    }

    /// <summary>
    /// Because the constructor is internal, code outside this assembly can only use the four nested
    /// cases and cannot add its own subclass.
    /// </summary>
    internal ConcretePositioning(FSharpList<T> items) { Items = items; }

    public abstract int Tag { get; }

    /// <summary>The nodes to insert, in order.</summary>
    public FSharpList<T> Items { get; }

    public static ConcretePositioning<T> NewFirst(FSharpList<T> items) => new First(items);
    public static ConcretePositioning<T> NewLast(FSharpList<T> items) => new Last(items);
    public static ConcretePositioning<T> NewBefore(T anchor, FSharpList<T> items) => new Before(anchor, items);
    public static ConcretePositioning<T> NewAfter(T anchor, FSharpList<T> items) => new After(anchor, items);
    public bool IsFirst => Tag == Tags.First;
    public bool IsLast => Tag == Tags.Last;
    public bool IsBefore => Tag == Tags.Before;
    public bool IsAfter => Tag == Tags.After;

    /// <summary>Inserts Items into list at this position; false when the anchor is not in the list.</summary>
    public bool InsertInto(List<T> list)
    {
        switch (this)
        {
            case First: list.InsertRange(0, Items); return true;
            case Last: list.AddRange(Items); return true;
            case Before b:
            {
                // IndexOf uses the default equality of T and returns the first match. With a
                // duplicated anchor, the items therefore go before its first occurrence. For
                // example, list A, B, C with Before B of X becomes A, X, B, C. A missing anchor
                // returns false and leaves the list untouched.
                var i = list.IndexOf(b.Anchor);
                if (i < 0) return false;
                list.InsertRange(i, Items);
                return true;
            }
            default:
            {
                // Every case other than First, Last and Before is cast to After. Inserting at i +
                // 1 puts the items right behind the anchor, so A, B, C with After B of X, Y
                // becomes A, B, X, Y, C.
                var i = list.IndexOf(((After)this).Anchor);
                if (i < 0) return false;
                list.InsertRange(i + 1, Items);
                return true;
            }
        }
    }

    public sealed class First : ConcretePositioning<T>
    {
        internal First(FSharpList<T> items) : base(items) { }
        public override int Tag => Tags.First;
    }

    public sealed class Last : ConcretePositioning<T>
    {
        internal Last(FSharpList<T> items) : base(items) { }
        public override int Tag => Tags.Last;
    }

    public sealed class Before : ConcretePositioning<T>
    {
        internal Before(T anchor, FSharpList<T> items) : base(items) { Anchor = anchor; }
        public T Anchor { get; }
        public override int Tag => Tags.Before;
    }

    public sealed class After : ConcretePositioning<T>
    {
        internal After(T anchor, FSharpList<T> items) : base(items) { Anchor = anchor; }
        public T Anchor { get; }
        public override int Tag => Tags.After;
    }
}
