/*
 * Represents a choice between two cases, Declaration and Key, as a sealed class whose only
 * instance field is an integer tag. Each case is one shared instance held in a static field, and
 * the two static properties hand out those instances, while IsDeclaration and IsKey test the tag.
 * Equality, hashing and ordering all reduce to the tag, so Declaration (0) sorts before Key (1).
 * ToString and the debugger view both format the value with F# printf formatting.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using M=Microsoft.FSharp.Core.LanguagePrimitives;
using PatternsModule=Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Semantics
{
	[Serializable]
	[RequireQualifiedAccess]
	[CompilationMapping(SourceConstructFlags.SumType)]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	public sealed class IdentifierKind : IEquatable<IdentifierKind>, IStructuralEquatable, IComparable<IdentifierKind>, IComparable, IStructuralComparable
	{
		/// <summary>
		/// Case number: 0 for Declaration and 1 for Key. Everything outside the constructor reads
		/// it through Tag.
		/// </summary>
		internal readonly int _tag;
		/// <summary>
		/// One shared instance per case. Equality still compares tags, not references, so an
		/// instance built with the same tag through the internal constructor counts as equal.
		/// </summary>
		internal static readonly IdentifierKind _unique_Declaration = new IdentifierKind(0);
		internal static readonly IdentifierKind _unique_Key = new IdentifierKind(1);
		[DebuggerNonUserCode]
		internal IdentifierKind(int _tag)
		{
			this._tag = _tag;
		}
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
		public static IdentifierKind Declaration
		{
			[DebuggerNonUserCode]
			get
			{
				return _unique_Declaration;
			}
		}
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsDeclaration
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 0;
			}
		}
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
		public static IdentifierKind Key
		{
			[DebuggerNonUserCode]
			get
			{
				return _unique_Key;
			}
		}
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsKey
		{
			[DebuggerNonUserCode]
			get
			{
				return Tag == 1;
			}
		}
		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag
		{
			[DebuggerNonUserCode]
			get
			{
				return _tag;
			}
		}
		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay() => PatternsModule.
			PrintFormatToString(new PrintfFormat<FSharpFunc<IdentifierKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		public override string ToString() => PatternsModule.
			PrintFormatToString(new PrintfFormat<FSharpFunc<IdentifierKind, string>, Unit, string, string, IdentifierKind>("%+A")).Invoke(this);
		public int CompareTo(IdentifierKind obj)
		{
			// A null argument sorts below every case: Key.CompareTo(null) returns 1, and a
			// non-null instance compared with itself returns 0 via the tag comparison.
			if (this != null)
			{
				if (obj != null) return M.GenericComparison(_tag, obj._tag);
				return 1;
			}
			if (obj != null) return -1;
			return 0;
		}
		public sealed override int GetHashCode() => GetHashCode(M.GenericEqualityComparer);
		/// <summary>
		/// The hash is the tag itself, so Declaration hashes to 0 and Key to 1. The comparer
		/// argument is never consulted.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if (this != null)
			{
				return _tag;
			}
			return 0;
		}
		public bool Equals(IdentifierKind obj, IEqualityComparer comp)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return _tag == obj._tag;
				}
				return false;
			}
			return obj == null;
		}
		public bool Equals(IdentifierKind obj)
		{
			if (this != null)
			{
				if (obj != null)
				{
					return M.GenericEqualityER(_tag, obj._tag);
				}
				return false;
			}
			return obj == null;
		}
		/// <summary>
		/// An object that is not an IdentifierKind, null included, compares unequal here without
		/// throwing.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) => obj is IdentifierKind t && this.Equals(t, comp);
		public sealed override bool Equals(object obj) => obj is IdentifierKind t && this.Equals(t);
		/// <summary>
		/// A null obj casts to a null IdentifierKind and yields 1; an object of another type makes
		/// the cast throw InvalidCastException.
		/// </summary>
		public int CompareTo(object obj) => CompareTo((IdentifierKind)obj);
		public int CompareTo(object obj, IComparer comp)
		{
			IdentifierKind obj2 = (IdentifierKind)obj;
			if (this != null)
			{
				if ((obj2 is not null))
					return M.GenericComparison(_tag, obj2._tag);
				return 1;
			}
			if ((obj2 is not null))
				return -1;
			return 0;
		}
	}
}
