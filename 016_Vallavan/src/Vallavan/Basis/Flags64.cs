/*
 * Stores a set of enum values as bits of a BitVector64, where each flag's numeric value is its bit
 * position rather than a mask. Add and Remove return new instances and leave the receiver
 * unchanged, and the indexer tests one bit. Items and Count scan positions 0 through 63 in
 * ascending order. Equality and hashing depend only on the underlying bit pattern.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;

namespace Vallavan.Basis;

[Serializable]
public readonly struct Flags64<T> : IEquatable<Flags64<T>>
{
    internal readonly BitVector64 value;

    internal Flags64(BitVector64 value)
    {
        this.value = value;
    }

    public static int Capacity => 64;

    public static Flags64<T> Empty => new Flags64<T>(new BitVector64(0L));

    internal Flags64<T> New(BitVector64 v)
    {
        return new Flags64<T>(v);
    }

    public BitVector64 Value => value;

    public int Length => 64;

    public bool this[T flag]
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        get {
        // The flag is boxed and unboxed as int to get its position, so a flag with value 3 tests
        // mask 8.
        int index = (int)(object)flag!;
        return (value.value & (1L << index)) != 0L;
        }
    }

    public ImmutableArray<T> Items
    {
        get
        {
            global::System.Collections.Immutable.ImmutableArray<T>.Builder builder = ImmutableArray.CreateBuilder<T>(64);
            for (int i = 0; i < 64; i++)
            {
                if ((value.value & (1L << i)) != 0L)
                {
                    // Each set position is turned back into T through the same int boxing, so
                    // items come out ordered by bit position.
                    builder.Add((T)(object)i);
                }
            }

            return BlockBuilder.moveOrCopyToImmutable(builder);
        }
    }

    public int Count
    {
        get
        {
            int num = 0;
            // Counts set bits by testing each of the 64 positions.
            for (int i = 0; i < 64; i++)
            {
                if ((value.value & (1L << i)) != 0L)
                {
                    num++;
                }
            }

            return num;
        }
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Flags64<T> Add(T flag)
    {
        // Returns a copy with the bit at the flag's position set.
        int index = (int)(object)flag!;
        BitVector64 obj = value;
        return new Flags64<T>(new BitVector64((1L << index) | obj.value));
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public Flags64<T> Remove(T flag)
    {
        int i = (int)(object)flag!;
        BitVector64 obj = value;
        // Clears that position by ANDing with the inverted single-bit mask.
        return new Flags64<T>(new BitVector64(~(1L << i) & obj.value));
    }

    public override int GetHashCode()
    {
        BitVector64 value = Value;
        return value.value.GetHashCode();
    }

    public override bool Equals(object? y)
    {
        // Only a boxed Flags64 of the same T can compare equal; anything else, including null,
        // gives false.
        if (y is Flags64<T>)
        {
            Flags64<T> y2 = (Flags64<T>)y;
            BitVector64 obj = value;
            BitVector64 obj2 = y2.value;
            return obj.Equals(obj2);
        }

        return false;
    }

    bool IEquatable<Flags64<T>>.Equals(Flags64<T> y)
    {
        BitVector64 obj = value;
        BitVector64 obj2 = y.value;
        return obj.Equals(obj2);
    }
}
