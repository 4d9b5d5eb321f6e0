/*
 * Packs 192 bits into three 64-bit words (lower holds indices 0–63, middle 64–127, upper 128–191)
 * in an immutable value type whose mutators all return a new vector. Index-based reads and writes
 * go through TryRegionIndex, which turns a flat index into a word and a bit position. The Try
 * methods report out-of-range indices as ValueNone, and the plain methods turn that into
 * IndexOutOfRangeException. System.Index overloads first resolve from-end indices against the
 * 192-bit length. Set algebra works word by word, and equality, hashing and ordering compare the
 * three words directly.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[Serializable]
public readonly struct BitVector192 : IEquatable<BitVector192>, IStructuralEquatable, IComparable<BitVector192>, IComparable, IStructuralComparable
{
    /// <summary>
    /// TOTAL_BITS's initializer reads this value, and static initializers run in declaration order,
    /// so this must stay above it or TOTAL_BITS would be computed from zero.
    /// </summary>
    internal static int BITS_PER_REGION = 64;

    /// <summary>
    /// Equals 192: the exclusive upper bound for every index, and the length used both to resolve
    /// System.Index values and to size the ToString output.
    /// </summary>
    internal static int TOTAL_BITS = BITS_PER_REGION * 3;

    /// <summary>
    /// The default struct, so all three words are zero.
    /// </summary>
    internal static BitVector192 NONE = new BitVector192();

    /// <summary>
    /// Every one of the 192 bits is set.
    /// </summary>
    internal static BitVector192 ALL = new BitVector192(ulong.MaxValue, ulong.MaxValue, ulong.MaxValue);

    /// <summary>
    /// Bit i of the vector, for i in 0–63, is bit i of this word.
    /// </summary>
    internal readonly ulong lower;

    /// <summary>
    /// Vector bit 64+k is bit k of this word.
    /// </summary>
    internal readonly ulong middle;

    /// <summary>
    /// Vector bit 128+k is bit k of this word.
    /// </summary>
    internal readonly ulong upper;

    public BitVector192(ulong lower, ulong middle, ulong upper)
    {
        this = default(BitVector192);
        this.lower = lower;
        this.middle = middle;
        this.upper = upper;
    }

    /// <summary>
    /// Orders by the lower word first, then middle, then upper, each compared as an unsigned 64-bit
    /// value, so a difference in low indices outweighs any in high ones: (1,0,0) sorts after
    /// (0,0,5).
    /// </summary>
    public int CompareTo(BitVector192 obj)
    {
        int result = lower.CompareTo(obj.lower);
        if (result != 0)
        {
            return result;
        }

        result = middle.CompareTo(obj.middle);
        if (result != 0)
        {
            return result;
        }

        return upper.CompareTo(obj.upper);
    }

    public int CompareTo(object? obj)
    {
        // Unboxes without a type check: an argument of another type throws InvalidCastException,
        // and null throws NullReferenceException.
        return CompareTo((BitVector192)obj!);
    }

    public int CompareTo(object? obj, IComparer comp)
    {
        // The comparer is never consulted, so this behaves exactly like CompareTo(object).
        return CompareTo((BitVector192)obj!);
    }

    /// <summary>
    /// Ignores comp. Each word is folded to 32 bits by XOR-ing its two halves, then mixed into the
    /// running hash with shifts, starting from upper, so equal vectors always hash equally.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + (((int)upper ^ (int)(upper >> 32)) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (((int)middle ^ (int)(middle >> 32)) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (((int)lower ^ (int)(lower >> 32)) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        // Passes a comparer that the overload above never reads, so both hash methods give the
        // same result.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Compares word by word; comp is unused, so the result matches Equals(BitVector192).
    /// </summary>
    public bool Equals(BitVector192 obj, IEqualityComparer comp)
    {
        if (lower == obj.lower && middle == obj.middle)
        {
            return upper == obj.upper;
        }

        return false;
    }

    public bool Equals(object? obj, IEqualityComparer comp)
    {
        // Only a boxed BitVector192 can compare equal; null or any other type yields false rather
        // than throwing.
        if (obj is BitVector192)
        {
            BitVector192 obj2 = (BitVector192)obj;
            return Equals(obj2, comp);
        }

        return false;
    }

    public static BitVector192 None => NONE;

    public static BitVector192 All => ALL;

    public ulong Lower => lower;

    public ulong Middle => middle;

    public ulong Upper => upper;

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpValueOption<bool> TryItem(int index)
    {
        // Example: index 70 maps to Middle, position 6, so the Middle case below reads bit 6 of
        // middle.
        FSharpValueOption<RegionIndex> regionIndex = TryRegionIndex(index);
        if (regionIndex.IsNone)
        {
            return FSharpValueOption<bool>.ValueNone;
        }

        switch (regionIndex.Item.Zone)
        {
            case Region.Lower:
            {
                int value = regionIndex.Item.Position;
                // Position is 0–63 here, so the shift stays within one word; at 63 the long shift
                // sets the sign bit, and the cast to ulong keeps it as bit 63.
                return FSharpValueOption<bool>.NewValueSome((lower & (ulong)(1L << value)) != 0);
            }
            case Region.Middle:
            {
                int value2 = regionIndex.Item.Position;
                return FSharpValueOption<bool>.NewValueSome((middle & (ulong)(1L << value2)) != 0);
            }
            case Region.Upper:
            {
                int value3 = regionIndex.Item.Position;
                return FSharpValueOption<bool>.NewValueSome((upper & (ulong)(1L << value3)) != 0);
            }
            default:
                // Not reached while TryRegionIndex yields only the three regions handled above.
                throw new Exception("Unexpected discriminator");
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpValueOption<bool> TryItem(System.Index index)
    {
        // GetOffset resolves a from-end index against 192: ^1 becomes 191 and ^192 becomes 0,
        // while ^193 gives -1 and therefore ValueNone.
        return TryItem(index.GetOffset(TOTAL_BITS));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Item(int index)
    {
        FSharpValueOption<bool> result = TryItem(index);
        if (result.IsNone)
        {
            throw new IndexOutOfRangeException("index");
        }

        return result.Item;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Item(System.Index index)
    {
        return Item(index.GetOffset(TOTAL_BITS));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpValueOption<BitVector192> TrySet(int index, bool value)
    {
        // Example: TrySet(130, true) maps to Upper, position 2, and ORs 1<<2 into upper.
        FSharpValueOption<RegionIndex> regionIndex = TryRegionIndex(index);
        if (regionIndex.IsNone)
        {
            return FSharpValueOption<BitVector192>.ValueNone;
        }

        switch (regionIndex.Item.Zone)
        {
            case Region.Lower:
            {
                int value2 = regionIndex.Item.Position;
                // Setting ORs in the single-bit mask and clearing ANDs with its complement; only
                // the owning word changes, and the other two are copied unchanged.
                long num3 = (value ? ((long)lower | (long)(1L << value2)) : ((long)lower & ~(long)(1L << value2)));
                return FSharpValueOption<BitVector192>.NewValueSome(new BitVector192((ulong)num3, middle, upper));
            }
            case Region.Middle:
            {
                int value3 = regionIndex.Item.Position;
                long num3 = (value ? ((long)middle | (long)(1L << value3)) : ((long)middle & ~(long)(1L << value3)));
                return FSharpValueOption<BitVector192>.NewValueSome(new BitVector192(lower, (ulong)num3, upper));
            }
            case Region.Upper:
            {
                int value4 = regionIndex.Item.Position;
                long num3 = (value ? ((long)upper | (long)(1L << value4)) : ((long)upper & ~(long)(1L << value4)));
                return FSharpValueOption<BitVector192>.NewValueSome(new BitVector192(lower, middle, (ulong)num3));
            }
            default:
                throw new Exception("Unexpected discriminator");
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public FSharpValueOption<BitVector192> TrySet(System.Index index, bool value)
    {
        return TrySet(index.GetOffset(TOTAL_BITS), value);
    }

    /// <summary>
    /// This is the throwing form of TrySet. The receiver is never modified, so callers must keep
    /// the returned vector.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Set(int index, bool value)
    {
        FSharpValueOption<BitVector192> result = TrySet(index, value);
        if (result.IsNone)
        {
            throw new IndexOutOfRangeException("index");
        }

        return result.Item;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Set(System.Index index, bool value)
    {
        return Set(index.GetOffset(TOTAL_BITS), value);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 On(int index)
    {
        return Set(index, value: true);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Off(int index)
    {
        return Set(index, value: false);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 On(System.Index index)
    {
        return Set(index, value: true);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Off(System.Index index)
    {
        return Set(index, value: false);
    }

    /// <summary>
    /// Complements all 192 bits, so None.Not equals All.
    /// </summary>
    public BitVector192 Not => new BitVector192(~lower, ~middle, ~upper);

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 And(BitVector192 y)
    {
        return new BitVector192(lower & y.lower, middle & y.middle, upper & y.upper);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Or(BitVector192 y)
    {
        return new BitVector192(lower | y.lower, middle | y.middle, upper | y.upper);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Xor(BitVector192 y)
    {
        return new BitVector192(lower ^ y.lower, middle ^ y.middle, upper ^ y.upper);
    }

    /// <summary>
    /// Clears in this vector every bit that is set in y; for example, All.Except(x) equals x.Not.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public BitVector192 Except(BitVector192 y)
    {
        return new BitVector192(lower & ~y.lower, middle & ~y.middle, upper & ~y.upper);
    }

    /// <summary>
    /// True when every bit set in y is also set here. A y of None therefore always gives true, and
    /// None contains only None.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool Contains(BitVector192 y)
    {
        if ((Lower & y.Lower) == y.Lower && (Middle & y.Middle) == y.Middle)
        {
            return (Upper & y.Upper) == y.Upper;
        }

        return false;
    }

    /// <summary>
    /// Performs the same subset test as Contains.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public bool HasFlag(BitVector192 y)
    {
        if ((Lower & y.Lower) == y.Lower && (Middle & y.Middle) == y.Middle)
        {
            return (Upper & y.Upper) == y.Upper;
        }

        return false;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BitVector192 operator |(BitVector192 x, BitVector192 y)
    {
        return new BitVector192(x.lower | y.lower, x.middle | y.middle, x.upper | y.upper);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BitVector192 operator &(BitVector192 x, BitVector192 y)
    {
        return new BitVector192(x.lower & y.lower, x.middle & y.middle, x.upper & y.upper);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BitVector192 operator ^(BitVector192 x, BitVector192 y)
    {
        return new BitVector192(x.lower ^ y.lower, x.middle ^ y.middle, x.upper ^ y.upper);
    }

    /// <summary>
    /// This is a bitwise complement, giving the same result as Not, not a logical negation.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public static BitVector192 operator !(BitVector192 x)
    {
        return new BitVector192(~x.lower, ~x.middle, ~x.upper);
    }

    /// <summary>
    /// Renders bit 191 first and bit 0 last, so the text reads like a binary number with bit 0 of
    /// lower at the far right; for example, None.On(0) prints 191 zeros followed by "1".
    /// </summary>
    public override string ToString()
    {
        int num = TOTAL_BITS - 1;
        // The pool may hand back a longer array, so the string is built from exactly the first
        // TOTAL_BITS chars, and the finally block returns the array even if Item throws.
        char[] array = System.Buffers.ArrayPool<char>.Shared.Rent(TOTAL_BITS);
        string result;
        try
        {
            int num2 = 0;
            int num3 = TOTAL_BITS - 1;
            if (num3 >= num2)
            {
                do
                {
                    int num4 = num2;
                    // Character position num2 holds bit 191 - num2.
                    array[num4] = Item(num - num2) ? '1' : '0';
                    num2++;
                }
                while (num2 != num3 + 1);
            }

            result = new string(array, 0, TOTAL_BITS);
        }
        finally
        {
            System.Buffers.ArrayPool<char>.Shared.Return(array);
        }

        return result;
    }

    internal string ToRegionsString()
    {
        // Prints each word as an unsigned decimal.
        return "{Lower=" + lower.ToString() + "; Middle=" + middle.ToString() + "; Upper=" + upper.ToString() + "}";
    }

    /// <summary>
    /// Negative → ValueNone; 0–63 → Lower at index; 64–127 → Middle at index-64; 128–191 → Upper at
    /// index-128; 192 and above → ValueNone. For example, 150 gives (Upper, 22).
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal FSharpValueOption<RegionIndex> TryRegionIndex(int index)
    {
        if (index < 0)
        {
            return FSharpValueOption<RegionIndex>.ValueNone;
        }

        if (index < BITS_PER_REGION)
        {
            return FSharpValueOption<RegionIndex>.NewValueSome(new RegionIndex(Region.Lower, index));
        }

        if (index < BITS_PER_REGION * 2)
        {
            return FSharpValueOption<RegionIndex>.NewValueSome(new RegionIndex(Region.Middle, index - BITS_PER_REGION));
        }

        if (index < TOTAL_BITS)
        {
            return FSharpValueOption<RegionIndex>.NewValueSome(new RegionIndex(Region.Upper, index - BITS_PER_REGION * 2));
        }

        return FSharpValueOption<RegionIndex>.ValueNone;
    }

    /// <summary>
    /// This is the throwing form of TryRegionIndex, for callers that have already bounded the
    /// index.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal RegionIndex RegionIndex(int index)
    {
        FSharpValueOption<RegionIndex> result = TryRegionIndex(index);
        if (result.IsNone)
        {
            throw new IndexOutOfRangeException("index");
        }

        return result.Item;
    }

    /// <summary>
    /// Uses the same word comparison as the comparer overload, without boxing.
    /// </summary>
    public bool Equals(BitVector192 obj)
    {
        if (lower == obj.lower && middle == obj.middle)
        {
            return upper == obj.upper;
        }

        return false;
    }

    public override bool Equals(object? obj)
    {
        if (obj is BitVector192)
        {
            BitVector192 obj2 = (BitVector192)obj;
            return Equals(obj2);
        }

        return false;
    }
}
