namespace Vallavan.Basis
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Runtime.CompilerServices;
    using global::System.Buffers;
    using global::Microsoft.FSharp.Core;
    
    
    /// <summary>
    /// <para>A 128-bit vector.</para>
    /// </summary>
    [Serializable]
    [global::Microsoft.FSharp.Core.Struct]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public readonly struct BitVector128 : global::System.IEquatable<global::Vallavan.Basis.BitVector128>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Basis.BitVector128>, global::System.IComparable, global::System.Collections.IStructuralComparable
    {
        /// <summary>
        /// These statics are filled by the type's static initialisation. Accessors read InitLevel
        /// and fail through FailStaticInit if that level has not yet been reached.
        /// </summary>
        internal static int BITS_PER_REGION;
        
        internal static int TOTAL_BITS;
        
        internal static global::Vallavan.Basis.BitVector128 NONE;
        
        internal static global::Vallavan.Basis.BitVector128 ALL;
        
        internal static int InitLevel;
        
        /// <summary>
        /// Bits 0 up to BITS_PER_REGION - 1 live here, with bit i at 1UL &lt;&lt; i.
        /// </summary>
        internal readonly ulong lower;
        
        /// <summary>
        /// Holds the bits from BITS_PER_REGION upward, offset by BITS_PER_REGION.
        /// </summary>
        internal readonly ulong upper;
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(global::Vallavan.Basis.BitVector128 obj)
        {
            int num;
            ulong num2 = this.lower;
            ulong num3 = obj.lower;
            // Ordering compares lower before upper, so it is not the numeric order of the 128-bit
            // value. Example: (lower=1, upper=0) sorts after (lower=0, upper=5).
            num = ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                num2 = this.upper;
                num3 = obj.upper;
                return ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            }
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(object obj)
        {
            return this.CompareTo((global::Vallavan.Basis.BitVector128)obj);
        }
        
        /// <summary>
        /// By-value comparison against another value of the same type using structural sorting.
        /// </summary>
        /// <param name="obj">The other value.</param>
        /// <param name="comp">An injected comparer to perform dynamic comparisons.</param>
        /// <returns>A value indicating the result of the comparison.</returns>
        public int CompareTo(object obj, global::System.Collections.IComparer comp)
        {
            // The comparer is ignored. A null or non-BitVector128 argument throws on unboxing.
            global::Vallavan.Basis.BitVector128 other = (global::Vallavan.Basis.BitVector128)obj;
            int num;
            ulong num2 = this.lower;
            ulong num3 = other.lower;
            num = ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            if (num < 0)
            {
                return num;
            }
            else if (num > 0)
            {
                return num;
            }
            else
            {
                num2 = this.upper;
                num3 = other.upper;
                return ((num2) > (num3)) ? 1 : (((num2) < (num3)) ? -1 : 0);
            }
        }
        
        /// <summary>
        /// Gets a lossy hash value of the instance with a given hash folder.
        /// </summary>
        /// <param name="comp">An injected comparer to perform dynamic comparisons.</param>
        /// <returns>A hash value.</returns>
        public int GetHashCode(global::System.Collections.IEqualityComparer comp)
        {
            int hash = 0;
            unchecked {
                int num = -1640531527;
                ulong arg0 = this.upper;
                // Upper is mixed first, then lower. Each half is folded to 32 bits by XOR of its
                // high and low words, and unchecked lets the sum wrap.
                hash = num + ((int)(arg0 ^ (arg0 >> 32)) + ((hash << 6) + (hash >> 2)));
            }
            unchecked {
                int num = -1640531527;
                ulong arg0 = this.lower;
                hash = num + ((int)(arg0 ^ (arg0 >> 32)) + ((hash << 6) + (hash >> 2)));
            }
            return hash;
        }
        
        /// <summary>
        /// Gets a hash value of the instance.
        /// </summary>
        /// <returns>A hash value.</returns>
        public override int GetHashCode()
        {
            return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }
        
        /// <summary>
        /// By-value structural equality using a given comparer.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <param name="comp">A comparer to use when comparing elements.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal under <paramref name="comp" />.</returns>
        public bool Equals(global::Vallavan.Basis.BitVector128 obj, global::System.Collections.IEqualityComparer comp)
        {
            // The comparer is unused. Two vectors are equal exactly when both halves match bit for
            // bit.
            if ((this.lower) == (obj.lower))
            {
                return (this.upper) == (obj.upper);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// By-value structural equality using a given comparer.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <param name="comp">A comparer to use when comparing elements.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal under <paramref name="comp" />.</returns>
        public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        {
            if (obj is global::Vallavan.Basis.BitVector128)
            {
                global::Vallavan.Basis.BitVector128 other = (global::Vallavan.Basis.BitVector128)obj;
                return this.Equals(other, comp);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// Both halves are taken as given. Every 64-bit pattern is a valid vector.
        /// </summary>
        public BitVector128(ulong lower, ulong upper)
        {
            this.lower = lower;
            this.upper = upper;
        }
        
        public static global::Vallavan.Basis.BitVector128 None
        {
            get
            {
                // None needs initialisation level 4. Reading it too early fails instead of
                // returning a zeroed default.
                if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 4)
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                return global::Vallavan.Basis.BitVector128.NONE;
            }
        }
        
        public static global::Vallavan.Basis.BitVector128 All
        {
            get
            {
                // All needs level 5, one step later than None.
                if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 5)
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                return global::Vallavan.Basis.BitVector128.ALL;
            }
        }
        
        public ulong Lower
        {
            get
            {
                return this.lower;
            }
        }
        
        public ulong Upper
        {
            get
            {
                return this.upper;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<bool> TryItem(int index)
        {
            // Out-of-range positions give ValueNone here rather than throwing. Item is the
            // throwing form.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex> matchValue = this.TryRegionIndex(index);
            if (matchValue.Tag == 1)
            {
                switch (matchValue.Item.Region)
                {
                    case global::Vallavan.Basis.HalfRegion.Lower:
                        {
                            int num = matchValue.Item.Index;
                            // Index here is already relative to the half, so the same shift serves
                            // both halves.
                            return global::Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(!((this.lower & (1UL << num)) == 0uL));
                        }
                    case global::Vallavan.Basis.HalfRegion.Upper:
                        {
                            int num = matchValue.Item.Index;
                            return global::Microsoft.FSharp.Core.FSharpValueOption<bool>.NewValueSome(!((this.upper & (1UL << num)) == 0uL));
                        }
                    default:
                        // Only reachable if TryRegionIndex produced a region other than Lower or
                        // Upper.
                        throw new global::System.Exception("Unexpected discriminator");
                }
            }
            else
            {
                return FSharpValueOption<bool>.ValueNone;
            }
        }
        
        /// <summary>
        /// Attempts to get the item at the given index.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>The value at the given index, if present.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<bool> TryItem(global::System.Index index)
        {
            ref readonly global::Vallavan.Basis.BitVector128 partial_arg = ref this;
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            // From-end indices are resolved against TOTAL_BITS. For example, ^1 maps to TOTAL_BITS
            // - 1, the highest bit.
            return partial_arg.TryItem(index.GetOffset(global::Vallavan.Basis.BitVector128.TOTAL_BITS));
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Item(int index)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<bool> matchValue = this.TryItem(index);
            if (matchValue.Tag == 1)
            {
                return matchValue.Item;
            }
            else
            {
                // The exception message is the literal text "index", not the value that failed.
                throw new global::System.IndexOutOfRangeException("index");
            }
        }
        
        /// <summary>
        /// Gets the item at the given index, throwing if not present.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>The value at the given index.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Item(global::System.Index index)
        {
            ref readonly global::Vallavan.Basis.BitVector128 partial_arg = ref this;
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            return partial_arg.Item(index.GetOffset(global::Vallavan.Basis.BitVector128.TOTAL_BITS));
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.BitVector128> TrySet(int index, bool _value)
        {
            // The vector itself is never changed. A successful set returns a new value with only
            // one half altered.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex> matchValue = this.TryRegionIndex(index);
            if (matchValue.Tag == 1)
            {
                switch (matchValue.Item.Region)
                {
                    case global::Vallavan.Basis.HalfRegion.Lower:
                        {
                            int num = matchValue.Item.Index;
                            // Clearing uses AND with the inverted mask. Setting a bit already on,
                            // or clearing one already off, returns an equal vector.
                            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.BitVector128>.NewValueSome(new global::Vallavan.Basis.BitVector128(_value ? (this.lower | (1UL << num)) : (this.lower & ~(1UL << num)), this.upper));
                        }
                    case global::Vallavan.Basis.HalfRegion.Upper:
                        {
                            int num = matchValue.Item.Index;
                            return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.BitVector128>.NewValueSome(new global::Vallavan.Basis.BitVector128(this.lower, _value ? (this.upper | (1UL << num)) : (this.upper & ~(1UL << num))));
                        }
                    default:
                        throw new global::System.Exception("Unexpected discriminator");
                }
            }
            else
            {
                // ValueNone means the position is outside the vector. The caller's vector is
                // unaffected either way.
                return FSharpValueOption<global::Vallavan.Basis.BitVector128>.ValueNone;
            }
        }
        
        /// <summary>
        /// Attempts to set the value at the given index, returning a new vector if present.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>A new vector with the value at the index set, if present.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.BitVector128> TrySet(global::System.Index index, bool value)
        {
            ref readonly global::Vallavan.Basis.BitVector128 partial_arg = ref this;
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            // Resolves the Index against TOTAL_BITS before delegating, matching TryItem(Index).
            return partial_arg.TrySet(index.GetOffset(global::Vallavan.Basis.BitVector128.TOTAL_BITS), value);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Set(int index, bool value)
        {
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.BitVector128> matchValue = this.TrySet(index, value);
            if (matchValue.Tag == 1)
            {
                return matchValue.Item;
            }
            else
            {
                throw new global::System.IndexOutOfRangeException("index");
            }
        }
        
        /// <summary>
        /// Sets the value at the given index, returning a new vector.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <param name="value">The value to set.</param>
        /// <returns>A new vector with the value at the index set.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Set(global::System.Index index, bool value)
        {
            ref readonly global::Vallavan.Basis.BitVector128 partial_arg = ref this;
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            return partial_arg.Set(index.GetOffset(global::Vallavan.Basis.BitVector128.TOTAL_BITS), value);
        }
        
        /// <summary>
        /// Turns the bit at the given index on, returning a new vector.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>A new vector with the value at the index set.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 On(int index)
        {
            return this.Set(index, true);
        }
        
        /// <summary>
        /// Turns the bit at the given index off, returning a new vector.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>A new vector with the value at the index set.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Off(int index)
        {
            return this.Set(index, false);
        }
        
        /// <summary>
        /// Turns the bit at the given index on, returning a new vector.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>A new vector with the value at the index set.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 On(global::System.Index index)
        {
            return this.Set(index, true);
        }
        
        /// <summary>
        /// Turns the bit at the given index off, returning a new vector.
        /// </summary>
        /// <param name="index">The given index.</param>
        /// <returns>A new vector with the value at the index set.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Off(global::System.Index index)
        {
            return this.Set(index, false);
        }
        
        /// <summary>
        /// Flips every bit in both halves, so None.Not has all bits on in lower and upper.
        /// </summary>
        public global::Vallavan.Basis.BitVector128 Not
        {
            get
            {
                return new global::Vallavan.Basis.BitVector128(~this.lower, ~this.upper);
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 And(global::Vallavan.Basis.BitVector128 y)
        {
            return new global::Vallavan.Basis.BitVector128(this.lower & y.lower, this.upper & y.upper);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Or(global::Vallavan.Basis.BitVector128 y)
        {
            return new global::Vallavan.Basis.BitVector128(this.lower | y.lower, this.upper | y.upper);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Xor(global::Vallavan.Basis.BitVector128 y)
        {
            return new global::Vallavan.Basis.BitVector128(this.lower ^ y.lower, this.upper ^ y.upper);
        }
        
        /// <summary>
        /// Except-ors all set bits in the supplied vector.
        /// </summary>
        /// <param name="y">The supplied vector.</param>
        /// <returns>The result.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public global::Vallavan.Basis.BitVector128 Except(global::Vallavan.Basis.BitVector128 y)
        {
            // Keeps the bits of this that are off in y. Example: lower 0b1101 except 0b0101 gives
            // 0b1000.
            return new global::Vallavan.Basis.BitVector128(this.lower & (~y.lower), this.upper & (~y.upper));
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool Contains(global::Vallavan.Basis.BitVector128 y)
        {
            // True when every bit on in y is also on here. An empty y is therefore contained in
            // any vector, including None.
            if ((this.Lower & y.Lower) == y.Lower)
            {
                return (this.Upper & y.Upper) == y.Upper;
            }
            else
            {
                return false;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public bool HasFlag(global::Vallavan.Basis.BitVector128 y)
        {
            // Same test as Contains: each on bit of y must be on here.
            if ((this.Lower & y.Lower) == y.Lower)
            {
                return (this.Upper & y.Upper) == y.Upper;
            }
            else
            {
                return false;
            }
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static global::Vallavan.Basis.BitVector128 operator |(global::Vallavan.Basis.BitVector128 x, global::Vallavan.Basis.BitVector128 y)
        {
            return x.Or(y);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static global::Vallavan.Basis.BitVector128 operator &(global::Vallavan.Basis.BitVector128 x, global::Vallavan.Basis.BitVector128 y)
        {
            return x.And(y);
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static global::Vallavan.Basis.BitVector128 operator ^(global::Vallavan.Basis.BitVector128 x, global::Vallavan.Basis.BitVector128 y)
        {
            return x.Xor(y);
        }
        
        /// <summary>
        /// Operator ! maps to the bitwise complement, not to a boolean test.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static global::Vallavan.Basis.BitVector128 operator !(global::Vallavan.Basis.BitVector128 x)
        {
            return x.Not;
        }
        
        /// <summary>
        /// Converts the bitvector to a string representation.
        /// </summary>
        /// <returns>The string representation.</returns>
        public override string ToString()
        {
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            // Characters run from the highest index down. The leftmost character is bit TOTAL_BITS
            // - 1 and the rightmost is bit 0.
            int index = (global::Vallavan.Basis.BitVector128.TOTAL_BITS - 1);
            // The rented array may be longer than requested. Only its first 128 slots are filled
            // and copied into the string.
            char[] arrayFromPool = ArrayPool<char>.Shared.Rent(128);
            try
            {
                for (int i = 0; i < 128; i = i + 1)
                {
                    arrayFromPool[i] = (this.Item(index - i) ? '1' : '0');
                }
                // The string is copied out before the finally block returns the array to the pool.
                // This keeps the result valid after the buffer is reused.
                return new string(arrayFromPool, 0, 128);
            }
            finally
            {
                ArrayPool<char>.Shared.Return(arrayFromPool, false);
            }
        }
        
        /// <summary>
        /// Converts the bitvector to a string representation showing the regions that compose it.
        /// </summary>
        /// <returns>The string representation.</returns>
        internal string ToRegionsString()
        {
            // Halves are printed as unsigned decimal numbers, lower first.
            return ("{Lower=" + this.lower.ToString() + "; Upper=" + this.upper.ToString()) + "}";
        }
        
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex> TryRegionIndex(int index)
        {
            int num = index;
            if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 2)
                global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            if (num < 0)
            {
                return FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex>.ValueNone;
            }
            // Positions below BITS_PER_REGION map to the lower half unchanged.
            if (num < global::Vallavan.Basis.BitVector128.BITS_PER_REGION)
            {
                return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex>.NewValueSome(new global::Vallavan.Basis.HalfRegionIndex(global::Vallavan.Basis.HalfRegion.Lower, index));
            }
            else
            {
                int num2 = index;
                if (global::System.Threading.Volatile.Read(ref global::Vallavan.Basis.BitVector128.InitLevel) < 3)
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                if (num2 < global::Vallavan.Basis.BitVector128.TOTAL_BITS)
                {
                    // Upper positions are rebased by BITS_PER_REGION. For example, if
                    // BITS_PER_REGION were 64, index 70 would become Upper offset 6.
                    return global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex>.NewValueSome(new global::Vallavan.Basis.HalfRegionIndex(global::Vallavan.Basis.HalfRegion.Upper, (index - global::Vallavan.Basis.BitVector128.BITS_PER_REGION)));
                }
                else
                {
                    // Any index at or beyond TOTAL_BITS has no bit and yields ValueNone.
                    return FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex>.ValueNone;
                }
            }
        }
        
        /// <summary>
        /// Gets a region index of the supplied value, throwing if not present.
        /// </summary>
        /// <param name="index">The supplied index.</param>
        /// <returns>A region index.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        internal global::Vallavan.Basis.HalfRegionIndex RegionIndex(int index)
        {
            // Throwing form of TryRegionIndex, for callers that treat an out-of-range position as
            // an error.
            global::Microsoft.FSharp.Core.FSharpValueOption<global::Vallavan.Basis.HalfRegionIndex> matchValue = this.TryRegionIndex(index);
            if (matchValue.Tag == 1)
            {
                return matchValue.Item;
            }
            else
            {
                throw new global::System.IndexOutOfRangeException("index");
            }
        }
        
        /// <summary>
        /// By-value structural equality using F# rules for structural equality.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal.</returns>
        public bool Equals(global::Vallavan.Basis.BitVector128 obj)
        {
            // Must agree with GetHashCode, which hashes exactly these two halves.
            if ((this.lower) == (obj.lower))
            {
                return (this.upper) == (obj.upper);
            }
            else
            {
                return false;
            }
        }
        
        /// <summary>
        /// By-value structural equality using F# rules for structural equality.
        /// </summary>
        /// <param name="obj">The other value to compare.</param>
        /// <returns>A value indicating whether <paramref name="obj" /> and this value are structurally equal.</returns>
        public override bool Equals(object obj)
        {
            // Null or another type compares unequal without throwing.
            if (obj is global::Vallavan.Basis.BitVector128)
            {
                return this.Equals((global::Vallavan.Basis.BitVector128)obj);
            }
            else
            {
                return false;
            }
        }
        
        static BitVector128()
        {
            // Running this type's static constructor sets the shared init state. Until that has
            // happened, the guarded statics fail through FailStaticInit on access.
            global::AgentRuntime.BitVector128Init.BitVector128InitState = 0;
            _ = global::AgentRuntime.BitVector128Init.BitVector128InitState;
        }
    }
}
