/*
 * Reduces F# lists and sets of option values to their present items, tests list membership and
 * element-wise list equality through IEquatable, and computes a set symmetric difference. The list
 * helpers walk the immutable cells by reassigning local Head and Tail references. The set helpers
 * build a new FSharpSet, so any duplicate unwrapped values collapse into one element.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[RequireQualifiedAccess]
public static class List
{
    /// <summary>
    /// Choose with the identity function keeps each Some payload in order and drops None, so [Some
    /// 1; None; Some 3] yields [1; 3].
    /// </summary>
    public static FSharpList<T> require<T>(FSharpList<FSharpOption<T>> list) =>
        ListModule.Choose<FSharpOption<T>, T>(
            FSharpFunc<FSharpOption<T>, FSharpOption<T>>.FromConverter(x => x),
            list);

    /// <summary>
    /// Same filtering for value options: a lazy iterator yields only IsSome items, and OfSeq
    /// materializes them into a list.
    /// </summary>
    public static FSharpList<T> requireValue<T>(FSharpList<FSharpValueOption<T>> list)
    {
        static IEnumerable<T> SomeValues(IEnumerable<FSharpValueOption<T>> values)
        {
            foreach (var x in values)
            {
                if (x.IsSome)
                    yield return x.Item;
            }
        }

        return ListModule.OfSeq(SomeValues(list));
    }

    public static bool hasEquatable<T>(T item, FSharpList<T> xs) where T : IEquatable<T> =>
        ContainsItemLoop(item, xs);

    public static bool equates<T>(FSharpList<T> ys, FSharpList<T> xs) where T : IEquatable<T> =>
        EqualLists(xs, ys);

    /// <summary>
    /// Linear scan that returns on the first match; an empty list returns false.
    /// </summary>
    internal static bool ContainsItemLoop<T>(T item, FSharpList<T> list) where T : IEquatable<T>
    {
        while (!list.IsEmpty)
        {
            if (list.Head.Equals(item))
                return true;
            list = list.Tail;
        }
        return false;
    }

    /// <summary>
    /// Pairs elements in order; for [1; 2] against [1; 2; 3] the loop ends with ys non-empty, so
    /// the result is false.
    /// </summary>
    internal static bool EqualLists<T>(FSharpList<T> xs, FSharpList<T> ys) where T : IEquatable<T>
    {
        while (!xs.IsEmpty && !ys.IsEmpty)
        {
            if (!xs.Head.Equals(ys.Head))
                return false;
            xs = xs.Tail;
            ys = ys.Tail;
        }
        // equal only when both lists ran out together
        return xs.IsEmpty && ys.IsEmpty;
    }
}

[RequireQualifiedAccess]
public static class Set
{
    public static FSharpSet<T> require<T>(FSharpSet<FSharpOption<T>> set) =>
        new FSharpSet<T>(
            SeqModule.Choose<FSharpOption<T>, T>(
                FSharpFunc<FSharpOption<T>, FSharpOption<T>>.FromConverter(x => x),
                set));

    public static FSharpSet<T> requireValue<T>(FSharpSet<FSharpValueOption<T>> set)
    {
        static IEnumerable<T> SomeValues(IEnumerable<FSharpValueOption<T>> values)
        {
            foreach (var x in values)
            {
                if (x.IsSome)
                    yield return x.Item;
            }
        }

        return new FSharpSet<T>(SomeValues(set));
    }

    /// <summary>
    /// Keeps the elements found in exactly one set, so {1, 2} and {2, 3} give {1, 3}.
    /// </summary>
    public static FSharpSet<T> symmetricDifference<T>(FSharpSet<T> set1, FSharpSet<T> set2)
    {
        var difference1 = set1 - set2;
        var difference2 = set2 - set1;
        return difference1 + difference2;
    }
}
