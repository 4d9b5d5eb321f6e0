/*
 * Represents a set of integer symbols as bits in a BitArray. SymbolSetBuilder adds symbols into a
 * growable array, and ToImmutable takes a snapshot of it. The snapshot copies the bits and counts
 * the set ones once, so SymbolSet answers Count without rescanning and later Adds do not reach it.
 * On both types, a membership test for an index past the array's end reports the symbol as absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
[Struct]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public readonly struct SymbolSet : global::System.IEquatable<SymbolSet>, global::System.Collections.IStructuralEquatable, global::System.Collections.Generic.IEnumerable<int>, global::System.Collections.IEnumerable
{
    /// <summary>
    /// Bit i set means symbol i is present, and the array may be longer than the highest symbol.
    /// </summary>
    internal readonly BitArray arr;

    /// <summary>
    /// Number of set bits, filled in by ToImmutable; the public constructor stores whatever count
    /// it is given without checking arr.
    /// </summary>
    internal readonly int count;

    /// <summary>
    /// Folds count first and then the hash of arr under comp, mixing the previous value with shifts
    /// at each step. It uses the same two parts as Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + (count + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, arr) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Equal only when arr compares equal under comp and the stored counts match.
    /// </summary>
    public bool Equals(SymbolSet obj, IEqualityComparer comp)
    {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, arr, obj.arr))
        {
            return count == obj.count;
        }

        return false;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is SymbolSet symbolSet)
        {
            SymbolSet obj2 = symbolSet;
            return Equals(obj2, comp);
        }

        return false;
    }

    public SymbolSet(BitArray arr, int count)
    {
        this.arr = arr;
        this.count = count;
    }

    public System.Int32 Count
    {
        get
        {
            return count;
        }
    }

    public bool Contains(int symbol)
    {
        int num = symbol;
        // A symbol at or beyond the array length counts as absent instead of indexing out of
        // range; for a length-10 array, Contains(12) returns false.
        if (num >= arr.Count)
        {
            return false;
        }

        return arr[num];
    }

    /// <summary>
    /// Delegates enumeration of the symbols to AgentRuntime.BitArrayEnumerators.SetBitsSequence
    /// over this set's own array.
    /// </summary>
    public IEnumerable<int> Items
    {
        get
        {
            BitArray bitArray = arr;
            BitArray bitArray2 = bitArray;
            int i = 0;
            int n = default(int);
            return new AgentRuntime.BitArrayEnumerators.SetBitsSequence(bitArray2, null, i, n);
        }
    }

    public IEnumerator<int> GetEnumerator()
    {
        return Items.GetEnumerator();
    }

    public static SymbolSet Empty
    {
        get
        {
            // Allocates a fresh zero-length array on each call, so Count is 0 and Contains returns
            // false for every symbol.
            return new SymbolSet(new BitArray(0), 0);
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    IEnumerator<int> IEnumerable<int>.GetEnumerator()
    {
        return GetEnumerator();
    }

    public bool Equals(SymbolSet obj)
    {
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(arr, obj.arr))
        {
            return count == obj.count;
        }

        return false;
    }

    public override bool Equals(object obj)
    {
        if (obj is SymbolSet symbolSet)
        {
            SymbolSet obj2 = symbolSet;
            return Equals(obj2);
        }

        return false;
    }
}

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class SymbolSetBuilder
{
    /// <summary>
    /// Mutable bit store, grown by Add and copied by ToImmutable.
    /// </summary>
    internal BitArray arr;

    public SymbolSet ToImmutable()
    {
        // Copying keeps the returned set fixed even if Add is called on this builder later.
        BitArray bitArray = new BitArray(arr);
        int num = 0;
        int num2;
        int num3;
        int num4;
        // A zero-length array skips the loop and gives a count of 0. Otherwise every bit is
        // visited, so bits 1 and 4 set in a length-10 array give a count of 2.
        if (bitArray.Length - 1 >= 0)
        {
            num2 = bitArray.Length - 1;
            num3 = 0;
            do
            {
                if (bitArray[num3])
                {
                    num++;
                }

                num4 = num3 + 1;
                num3 = num4;
            }
            while (num4 != num2 + 1);
        }

        return new SymbolSet(bitArray, num);
    }

    public void Add(int symbol)
    {
        // Growth sets the length to twice the symbol, or to 2 for symbol 0, which always leaves
        // room for the index. Adding 5 to a length-0 array resizes it to 10, and adding 0 resizes
        // it to 2. BitArray fills the added positions with false, so existing members are kept and
        // no new ones appear.
        if (arr.Length <= symbol)
        {
            int num = symbol;
            BitArray bitArray = arr;
            BitArray bitArray2 = bitArray;
            bitArray2.Length = ((num != 0) ? (num * 2) : 2);
        }

        arr[symbol] = true;
    }

    public bool Contains(int symbol)
    {
        int num = symbol;
        // As in SymbolSet.Contains, a symbol beyond the current length is absent.
        if (num >= arr.Length)
        {
            return false;
        }

        return arr[num];
    }
}
