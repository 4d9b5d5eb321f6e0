/*
 * Gives F# code list-style functions over ImmutableArray values, taking curried F# functions as
 * arguments. Builders are sized to the exact output length up front so MoveToImmutable can take
 * over the buffer without a copy. Where the output length is unknown, as in filter and choose,
 * capacity is trimmed to the count first. Two-array functions check that lengths match before
 * touching any element. Search functions hand off to internal loop helpers that take a start
 * index, which the public wrappers set to 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.OptimizedClosures;

namespace Vallavan.Basis;

public static class Block
{
    public static ImmutableArray<T> empty<T>() => ImmutableArray<T>.Empty;

    /// <summary>
    /// Calls f once per index from 0 to n-1 in order, e.g. n = 3 gives [f 0; f 1; f 2]; 0 and 1
    /// skip the builder, and a negative n throws ArgumentException.
    /// </summary>
    public static ImmutableArray<T> init<T>(int n, FSharpFunc<int, T> f)
    {
        switch (n)
        {
            case 0:
                return ImmutableArray<T>.Empty;
            case 1:
                return ImmutableArray.Create(f.Invoke(0));
            default:
                if (n < 0)
                {
                    throw new ArgumentException("Below zero.", nameof(n));
                }
                // Capacity equals n and exactly n items are added, which MoveToImmutable needs to
                // take over the buffer without copying.
                var builder = ImmutableArray.CreateBuilder<T>(n);
                for (int i = 0; i < n; i++)
                {
                    builder.Add(f.Invoke(i));
                }
                return builder.MoveToImmutable();
        }
    }

    public static void iter<T>(FSharpFunc<T, Unit> f, ImmutableArray<T> arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            f.Invoke(arr[i]);
        }
    }

    /// <summary>
    /// InvokeFast passes the index and item together, using the two-argument form when f is an
    /// optimized closure and curried application otherwise.
    /// </summary>
    public static void iteri<T>(FSharpFunc<int, FSharpFunc<T, Unit>> f, ImmutableArray<T> arr)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            FSharpFunc<int, T>.InvokeFast(f, i, arr[i]);
        }
    }

    /// <summary>
    /// Lengths are checked before any call, so on a mismatch f never runs; pairs are visited by
    /// equal index.
    /// </summary>
    public static void iter2<T1, T2>(FSharpFunc<T1, FSharpFunc<T2, Unit>> f, ImmutableArray<T1> arr1, ImmutableArray<T2> arr2)
    {
        if (arr1.Length != arr2.Length)
        {
            throw new InvalidOperationException("Block lengths do not match.");
        }
        for (int i = 0; i < arr1.Length; i++)
        {
            FSharpFunc<T1, T2>.InvokeFast(f, arr1[i], arr2[i]);
        }
    }

    public static void iteri2<T1, T2>(FSharpFunc<int, FSharpFunc<T1, FSharpFunc<T2, Unit>>> f, ImmutableArray<T1> arr1, ImmutableArray<T2> arr2)
    {
        if (arr1.Length != arr2.Length)
        {
            throw new InvalidOperationException("Block lengths do not match.");
        }
        for (int i = 0; i < arr1.Length; i++)
        {
            FSharpFunc<int, T1>.InvokeFast(f, i, arr1[i], arr2[i]);
        }
    }

    /// <summary>
    /// Zero and one elements return without a builder; otherwise capacity equals the input length
    /// so the final move takes the buffer.
    /// </summary>
    public static ImmutableArray<U> map<T, U>(FSharpFunc<T, U> mapper, ImmutableArray<T> arr)
    {
        switch (arr.Length)
        {
            case 0:
                return ImmutableArray<U>.Empty;
            case 1:
                return ImmutableArray.Create(mapper.Invoke(arr[0]));
            default:
                var builder = ImmutableArray.CreateBuilder<U>(arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    builder.Add(mapper.Invoke(arr[i]));
                }
                return builder.MoveToImmutable();
        }
    }

    public static ImmutableArray<U> mapi<T, U>(FSharpFunc<int, FSharpFunc<T, U>> mapper, ImmutableArray<T> arr)
    {
        switch (arr.Length)
        {
            case 0:
                return ImmutableArray<U>.Empty;
            case 1:
                return ImmutableArray.Create(FSharpFunc<int, T>.InvokeFast(mapper, 0, arr[0]));
            default:
                var builder = ImmutableArray.CreateBuilder<U>(arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    builder.Add(FSharpFunc<int, T>.InvokeFast(mapper, i, arr[i]));
                }
                return builder.MoveToImmutable();
        }
    }

    /// <summary>
    /// Throws InvalidOperationException on unequal lengths; element i of the result is mapper
    /// applied to arr1[i] and arr2[i].
    /// </summary>
    public static ImmutableArray<T> map2<T1, T2, T>(FSharpFunc<T1, FSharpFunc<T2, T>> mapper, ImmutableArray<T1> arr1, ImmutableArray<T2> arr2)
    {
        if (arr1.Length != arr2.Length)
        {
            throw new InvalidOperationException("Block lengths do not match.");
        }
        int len = arr1.Length;
        switch (len)
        {
            case 0:
                return ImmutableArray<T>.Empty;
            case 1:
                return ImmutableArray.Create(FSharpFunc<T1, T2>.InvokeFast(mapper, arr1[0], arr2[0]));
            default:
                var builder = ImmutableArray.CreateBuilder<T>(len);
                for (int i = 0; i < len; i++)
                {
                    builder.Add(FSharpFunc<T1, T2>.InvokeFast(mapper, arr1[i], arr2[i]));
                }
                return builder.MoveToImmutable();
        }
    }

    public static ImmutableArray<T> mapi2<T1, T2, T>(FSharpFunc<int, FSharpFunc<T1, FSharpFunc<T2, T>>> mapper, ImmutableArray<T1> arr1, ImmutableArray<T2> arr2)
    {
        if (arr1.Length != arr2.Length)
        {
            throw new InvalidOperationException("Block lengths do not match.");
        }
        int len = arr1.Length;
        switch (len)
        {
            case 0:
                return ImmutableArray<T>.Empty;
            case 1:
                return ImmutableArray.Create(FSharpFunc<int, T1>.InvokeFast(mapper, 0, arr1[0], arr2[0]));
            default:
                var builder = ImmutableArray.CreateBuilder<T>(len);
                for (int i = 0; i < len; i++)
                {
                    builder.Add(FSharpFunc<int, T1>.InvokeFast(mapper, i, arr1[i], arr2[i]));
                }
                return builder.MoveToImmutable();
        }
    }

    /// <summary>
    /// A single input is returned as is, with no copy, and two inputs use AddRange instead of a
    /// sized builder.
    /// </summary>
    public static ImmutableArray<T> concat<T>(ImmutableArray<ImmutableArray<T>> arrs)
    {
        switch (arrs.Length)
        {
            case 0:
                return ImmutableArray<T>.Empty;
            case 1:
                return arrs[0];
            case 2:
                return arrs[0].AddRange(arrs[1]);
            default:
                // Summing lengths first, e.g. 2, 0 and 3 giving 5, makes capacity match the final
                // count so MoveToImmutable succeeds.
                int collectionLen = 0;
                foreach (var arr in arrs)
                {
                    collectionLen += arr.Length;
                }

                var builder = ImmutableArray.CreateBuilder<T>(collectionLen);
                for (int i = 0; i < arrs.Length; i++)
                {
                    builder.AddRange(arrs[i]);
                }
                return builder.MoveToImmutable();
        }
    }

    /// <summary>
    /// True for an empty array, since the helper's loop never runs; stops at the first element that
    /// fails.
    /// </summary>
    public static bool forall<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr)
    {
        int len = arr.Length;
        return ForallFrom(predicate, arr, len, 0);
    }

    public static bool forall2<T1, T2>(FSharpFunc<T1, FSharpFunc<T2, bool>> predicate, ImmutableArray<T1> arr1, ImmutableArray<T2> arr2)
    {
        if (arr1.Length != arr2.Length)
        {
            throw new InvalidOperationException("Block lengths do not match.");
        }
        // Adapt turns the curried predicate into a two-argument function once, so each pair costs
        // one call instead of two applications.
        var f = FSharpFunc<T1, T2, bool>.Adapt(predicate);
        int len1 = arr1.Length;
        // Only arr1's length is passed because the check above makes both lengths equal.
        return Forall2From(arr1, arr2, f, len1, 0);
    }

    public static FSharpOption<T> tryFind<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr)
    {
        return TryFindFrom(predicate, arr, 0);
    }

    /// <summary>
    /// Returns Some of the first matching index, e.g. a test for even numbers on [1; 4; 6] gives
    /// Some 1, or None if nothing matches.
    /// </summary>
    public static FSharpOption<int> tryFindIndex<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr)
    {
        int len = arr.Length;
        return TryFindIndexFrom(predicate, arr, len, 0);
    }

    // first not null
    public static FSharpOption<TResult> tryPick<T, TResult>(FSharpFunc<T, FSharpOption<TResult>> chooser, ImmutableArray<T> arr)
    {
        // F# represents None as null, so the helper returns the first non-null option the chooser
        // yields and does not call it on later items.
        return TryPickFrom(chooser, arr, 0);
    }

    public static ImmutableArray<T> ofSeq<T>(IEnumerable<T> xs) => ImmutableArray.CreateRange(xs);

    public static ImmutableArray<T> append<T>(ImmutableArray<T> arr1, ImmutableArray<T> arr2)
    {
        return arr1.AddRange(arr2);
    }

    public static ImmutableArray<T> createOne<T>(T item) => ImmutableArray.Create(item);

    public static ImmutableArray<T> createTwo<T>(T item1, T item2)
    {
        var builder = ImmutableArray.CreateBuilder<T>(2);
        builder.Add(item1);
        builder.Add(item2);
        return builder.ToImmutable();
    }

    public static ImmutableArray<T> filter<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr)
    {
        // Capacity starts at the input length, the most items that can pass.
        var builder = ImmutableArray.CreateBuilder<T>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            if (predicate.Invoke(arr[i]))
            {
                builder.Add(arr[i]);
            }
        }
        // NOTE: the capacity isn't required because the builder will not be used anymore
        builder.Capacity = builder.Count;
        // MoveToImmutable throws unless Count equals Capacity, so the trim above is what lets it
        // take the buffer when some items were dropped.
        return builder.MoveToImmutable();
    }

    public static bool exists<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr)
    {
        int len = arr.Length;
        // An empty array returns false without calling the helper; the helper stops at the first
        // match.
        if (len > 0)
        {
            return ExistsFrom(predicate, arr, len, 0);
        }
        return false;
    }

    public static ImmutableArray<U> choose<T, U>(FSharpFunc<T, FSharpOption<U>> chooser, ImmutableArray<T> arr)
    {
        var builder = ImmutableArray.CreateBuilder<U>(arr.Length);
        for (int i = 0; i < arr.Length; i++)
        {
            // A null result is None, so only Some values are unwrapped and kept, in input order.
            var nullableRes = chooser.Invoke(arr[i]);

            if (nullableRes != null)
            {
                builder.Add(nullableRes.Value);
            }
        }

        // NOTE: the capacity isn't required because the builder will not be used anymore
        builder.Capacity = builder.Count;
        return builder.MoveToImmutable();
    }

    public static bool isEmpty<T>(ImmutableArray<T> arr) => arr.IsEmpty;

    public static TState fold<TState, T>(FSharpFunc<TState, FSharpFunc<T, TState>> folder, TState state, ImmutableArray<T> arr)
    {
        // Adapt converts the curried folder once; e.g. addition from 0 over [1; 2; 3] gives 1,
        // then 3, then 6.
        var f = FSharpFunc<TState, T, TState>.Adapt(folder);
        var current = state;
        for (int i = 0; i < arr.Length; i++)
        {
            current = f.Invoke(current, arr[i]);
        }
        return current;
    }

    /// <summary>
    /// The cast boxes the struct into an IEnumerable.
    /// </summary>
    public static IEnumerable<T> toSeq<T>(ImmutableArray<T> arr) => (IEnumerable<T>)arr;

    /// <summary>
    /// Throws a plain Exception on an empty array; tryHead is the form that returns None instead.
    /// </summary>
    public static T head<T>(ImmutableArray<T> arr)
    {
        if (arr.Length == 0)
        {
            throw new Exception("Head not found - empty block");
        }
        return arr[0];
    }

    public static T last<T>(ImmutableArray<T> arr)
    {
        if (arr.Length == 0)
        {
            throw new Exception("Last not found - empty block");
        }
        return arr[arr.Length - 1];
    }

    public static FSharpOption<T> tryHead<T>(ImmutableArray<T> arr)
    {
        if (arr.Length == 0)
        {
            return FSharpOption<T>.None;
        }
        return FSharpOption<T>.Some(arr[0]);
    }

    public static FSharpOption<T> tryLast<T>(ImmutableArray<T> arr)
    {
        if (arr.Length == 0)
        {
            return FSharpOption<T>.None;
        }
        return FSharpOption<T>.Some(arr[arr.Length - 1]);
    }

    public static T anyOne<T>(ImmutableArray<T> ablock)
    {
        if (ablock.Length == 0)
        {
            throw new ArgumentOutOfRangeException("Block is empty");
        }

        // Random.Shared.Next(Length) picks an index from 0 to Length-1, so repeated calls can
        // return different items.
        return ablock[Random.Shared.Next(ablock.Length)];
    }

    /// <summary>
    /// Wraps item in an ItemEqualityPredicate and reuses exists, so each element is tested with
    /// x.Equals(item) until one matches.
    /// </summary>
    public static bool hasEquatable<T>(T item, ImmutableArray<T> xs) where T : IEquatable<T>
    {
        var target = new ItemEqualityPredicate<T>(item);
        return exists(target, xs);
    }

    public static bool equates<T>(ImmutableArray<T> ys, ImmutableArray<T> xs) where T : IEquatable<T>
    {
        // Compares element by element through IEquatable, so order counts and arrays of different
        // lengths are unequal.
        return xs.AsSpan().SequenceEqual(ys.AsSpan());
    }

    /// <summary>
    /// Scans from start index i up to len; the public wrapper passes 0 and the full length.
    /// </summary>
    internal static bool ForallFrom<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr, int len, int i)
    {
        for (; i < len; i++)
        {
            if (!predicate.Invoke(arr[i]))
            {
                return false;
            }
        }
        return true;
    }

    internal static bool Forall2From<T1, T2>(ImmutableArray<T1> arr1, ImmutableArray<T2> arr2, FSharpFunc<T1, T2, bool> f, int len1, int i)
    {
        for (; i < len1; i++)
        {
            if (!f.Invoke(arr1[i], arr2[i]))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Bounds the loop by arr.Length rather than by a passed length.
    /// </summary>
    internal static FSharpOption<T> TryFindFrom<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr, int i)
    {
        for (; i < arr.Length; i++)
        {
            if (predicate.Invoke(arr[i]))
            {
                return FSharpOption<T>.Some(arr[i]);
            }
        }
        return FSharpOption<T>.None;
    }

    internal static FSharpOption<int> TryFindIndexFrom<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr, int len, int n)
    {
        for (; n < len; n++)
        {
            if (predicate.Invoke(arr[n]))
            {
                return FSharpOption<int>.Some(n);
            }
        }
        return FSharpOption<int>.None;
    }

    internal static FSharpOption<TResult> TryPickFrom<T, TResult>(FSharpFunc<T, FSharpOption<TResult>> chooser, ImmutableArray<T> arr, int i)
    {
        for (; i < arr.Length; i++)
        {
            var res = chooser.Invoke(arr[i]);
            if (res != null)
            {
                return res;
            }
        }
        return FSharpOption<TResult>.None;
    }

    internal static bool ExistsFrom<T>(FSharpFunc<T, bool> predicate, ImmutableArray<T> arr, int len, int i)
    {
        for (; i < len; i++)
        {
            if (predicate.Invoke(arr[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// An FSharpFunc subclass holding the item, so C# can pass an equality test wherever an F#
    /// predicate is expected.
    /// </summary>
    [Serializable]
    internal sealed class ItemEqualityPredicate<T> : FSharpFunc<T, bool> where T : IEquatable<T>
    {
        public T item;

        internal ItemEqualityPredicate(T item)
        {
            this.item = item;
        }

        public override bool Invoke(T x)
        {
            return x.Equals(item);
        }
    }
}
