/*
 * Wraps a 64-bit long as an immutable set of bit flags, so every operation returns a new vector
 * and leaves this one unchanged. Bit positions run from 0 to 63, starting at the least significant
 * bit. Set, Toggle and CosmicRay all end in On or Off, so every bit change goes through one of
 * those two masks.
 */
using System;
using System.Buffers;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;
[StructAttribute()]
[NoEqualityAttribute()]
[NoComparisonAttribute()]
public readonly struct BitVector64: IEquatable<BitVector64> {

	/// <summary>
	/// The raw bits, where bit n is (value &gt;&gt; n) &amp; 1; for example, new BitVector64(5) has
	/// bits 0 and 2 on.
	/// </summary>
	internal readonly long value;


	public BitVector64(long value) {
		this.value = value;
	}


	public static BitVector64 Empty {
		get {
			return new BitVector64(0);
		}
	}

	public static int Length {
		get {
			return 64;
		}
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static void BoundsCheck(int position) {
		// Valid positions are 0 to 63 inclusive, so 64 or any negative value throws.
		if (position < 0 || position > 63) {
			throw new ArgumentOutOfRangeException();
		}
	}

	public long Value {
		get {
			return this.value;
		}
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public bool Item(int position) {
		return (this.value & (1L << position)) != 0L;
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public BitVector64 Set(int position, bool newValue) {
		if (newValue) {
			return On(position);
		}
		return Off(position);
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public BitVector64 Toggle(int position) {
		// Passes true when the bit is currently clear, so a clear bit is turned on and a set bit
		// is turned off.
		return Set(position, (this.value & (1L << position)) == 0L);
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public BitVector64 CosmicRay(int position) {
		var flip = Random.Shared.Next(0, 2) == 0;
		// flip is true half the time, and comparing the current bit with != flip inverts it when
		// flip is true and keeps it otherwise, so the bit changes with a one-in-two chance.
		var newValue = ((this.value & (1L << position)) != 0L) != flip;
		return Set(position, newValue);
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public BitVector64 On(int position) {
		return new BitVector64((1L << position) | this.value);
	}


	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public BitVector64 Off(int position) {
		// The inverted mask keeps every bit except position, which is cleared.
		return new BitVector64(~(1L << position) & this.value);
	}


	public string ToString([OptionalArgumentAttribute()] FSharpOption<bool> leftToRight) {
		var array = ArrayPool<char>.Shared.Rent(64);
		string result;

		try {
			// With leftToRight, character 0 shows bit 0, so the value 6 renders as "011" followed
			// by 61 zeros; otherwise, including a null option, the most significant bit comes
			// first.
			if (leftToRight != null && leftToRight.Value) {
				for (int i = 0; i < 64; i++) {
					array[i] = (this.value & (1L << i)) != 0L ? '1' : '0';
				}
			} else {
				for (int i = 0; i < 64; i++) {
					array[i] = (this.value & (1L << (63 - i))) != 0L ? '1' : '0';
				}
			}

			result = new string(array);
		} finally {
			// Runs even if building the string throws, so the rented buffer always goes back to
			// the pool.
			ArrayPool<char>.Shared.Return(array);
		}
		return result;
	}

	public override string ToString() {
		// Uses the least-significant-first layout by default.
		return ToString(FSharpOption<bool>.Some(true));
	}


	public override int GetHashCode() {
		return this.value.GetHashCode();
	}

	public override bool Equals(object? y) {
		return y is BitVector64 other && this.value == other.value;
	}

	bool IEquatable<BitVector64>.Equals(BitVector64 y) {
		return this.value == y.value;
	}
}
