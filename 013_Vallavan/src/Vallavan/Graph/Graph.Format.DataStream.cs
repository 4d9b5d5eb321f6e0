/*
 * Wraps a sequence of T in one of two shapes: a ChannelReader that yields items over time (tag 0),
 * or an ImmutableArray already in memory (tag 1). Only the field of the active case is set and the
 * other holds its default, so callers should check IsChannel or IsBlock before reading reader or
 * block. The Of overloads and OfSingle pick the case from the argument type, copying any
 * IEnumerable into a block. Equality and hashing first separate the cases by tag, then defer to
 * the active field through the F# generic equality and hash helpers.
 */
namespace Vallavan.Graph
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Collections.Immutable;
	using System.Runtime.CompilerServices;
	using System.Threading.Channels;
	using Microsoft.FSharp.Core;
	using Microsoft.FSharp.Collections;

	using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;


	[Serializable]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public readonly struct DataStream<T> :
		IEquatable<DataStream<T>>
		, IStructuralEquatable
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly ChannelReader<T> _reader;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly ImmutableArray<T> _block;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;


		/// <summary>
		/// Stores the tag along with both fields; the factory methods pass null or default for
		/// whichever field the case does not use.
		/// </summary>
		private DataStream(int tag, ChannelReader<T> reader, ImmutableArray<T> block)
		{ _tag = tag; _reader = reader; _block = block; }

		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static DataStream<T> NewChannel(ChannelReader<T> _reader)
		{
			DataStream<T> _unique;
			_unique = new DataStream<T>(0, _reader, default);
			return _unique;
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsChannel { [DebuggerNonUserCode][CompilerGenerated] get => Tag == 0; }

		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static DataStream<T> NewBlock(ImmutableArray<T> _block)
		{
			DataStream<T> _unique;
			_unique = new DataStream<T>(1, null, _block);
			return _unique;
		}

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsBlock { [DebuggerNonUserCode][CompilerGenerated] get => Tag == 1; }

		/// <summary>
		/// Null when the value is a block. It is also null on a default DataStream&lt;T&gt;, whose
		/// tag is 0 and which therefore reports IsChannel.
		/// </summary>
		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.Field, 0, 0)]
		public ChannelReader<T> reader { [DebuggerNonUserCode][CompilerGenerated] get => _reader; }
	    
		/// <summary>
		/// On a channel value this returns a default ImmutableArray, whose IsDefault is true.
		/// </summary>
		[DebuggerNonUserCode]
		[CompilationMapping(SourceConstructFlags.Field, 1, 0)]
		public ImmutableArray<T> block { [DebuggerNonUserCode][CompilerGenerated] get => _block!; }

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag { [DebuggerNonUserCode][CompilerGenerated] get => _tag; }

		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DataStream<T>, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

		public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DataStream<T>, string>, Unit, string, string, DataStream<T>>("%+A")).Invoke(this);

		public int GetHashCode(IEqualityComparer comp)
		{
			int num = 0;
			if (Tag == 0)
			{
				num = 0;
				ChannelReader<T> _reader = this._reader;
				// Seeds with the case tag and mixes it in before adding a fixed offset. For tag 0
				// the mix term is 0, and for tag 1 it is (1 << 6) + (1 >> 2) = 64, so a channel
				// and a block whose field hashes match still land on values 64 apart.
				num = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ChannelReader<T>>(comp, _reader) + ((num << 6) + (num >> 2)) - 1640531527;
				return num;
			}

			num = 1;
			ImmutableArray<T> _block = this._block;
			num = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<T>>(comp, _block!) + ((num << 6) + (num >> 2)) - 1640531527;
			return num;
		}

		public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(DataStream<T> obj, IEqualityComparer comp)
		{
			int num = this._tag;
			int num1 = obj._tag;
			// Different tags short-circuit to false before any field is compared; with matching
			// tags, only the active field is compared.
			if (num == num1)
			{
				if (Tag == 0)
				{
					return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ChannelReader<T>>(comp, _reader, obj._reader);
				}
				return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<T>>(comp, _block!, obj._block!);
			}
			return false;
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{
			if (obj is DataStream<T>)
			{
				DataStream<T> _tmp = (DataStream<T>)(object)obj;
				return this.Equals(_tmp, comp);
			}
			return false;
		}

		public static DataStream<T> OfSingle(T single)
			=> NewBlock(ImmutableArray.Create<T>(single));

		public static DataStream<T> Of(ChannelReader<T> reader)
			=> NewChannel(reader);

		public static DataStream<T> Of(ImmutableArray<T> items)
			=> NewBlock(items);

		/// <summary>
		/// Enumerates xs once, right away, and copies the items into a new immutable block, so
		/// later changes to the source are not seen.
		/// </summary>
		public static DataStream<T> Of(IEnumerable<T> xs)
			=> NewBlock(ImmutableArray.CreateRange<T>(xs));

		public bool Equals(DataStream<T> obj)
		{
			int num = this._tag;
			int num1 = obj._tag;
			if (num == num1) {
				if (Tag == 0) {
					return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ChannelReader<T>>(_reader, obj._reader);
				}
				return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<T>>(_block!, obj._block!);
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			// Only a boxed DataStream with the same T matches; any other object, including null,
			// gives false.
			return obj is DataStream<T> && this.Equals((DataStream<T>)(object)obj);
		}
	}
}
