/*
 * Defines a two-valued detail level, Procedural (tag 0) and Full (tag 1), held as shared singleton
 * instances and told apart only by an integer tag. Equality, hashing and ordering all work on that
 * tag. A null reference is treated as equal to null and is ordered below any instance. Contains
 * and Limit treat Full as a superset of Procedural, so a Full limit lets any request through,
 * while a Procedural limit caps a Full request down to Procedural.
 */
namespace Vallavan.Graph
{
	using System;
	using System.Collections;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	using Microsoft.FSharp.Core;

	using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;
	using Operators = Microsoft.FSharp.Core.Operators;


	/// <summary>
	/// Represents options for node detailing.
	/// </summary>
	[Serializable]
	[RequireQualifiedAccess]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public sealed class CodeGraphDetail :
		IEquatable<CodeGraphDetail>
		, IStructuralEquatable
		, IComparable<CodeGraphDetail>
		, IComparable
		, IStructuralComparable
	{
		/// <summary>
		/// Tags are 0 for Procedural and 1 for Full. The DynamicDependency attribute tells the
		/// trimmer to keep this type's fields, properties and nested types, which reflection-based
		/// formatting such as ToString's %A relies on.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CodeGraphDetail))]
		[DebuggerNonUserCode]
		internal CodeGraphDetail(int _tag)
		{ this._tag = _tag; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;


		/// <summary>
		/// Shared instance returned by Procedural. IsProcedural tests the tag rather than reference
		/// identity, so any instance with tag 0 counts.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly CodeGraphDetail _unique_Procedural = new CodeGraphDetail(0);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static CodeGraphDetail Procedural { [CompilationMapping(SourceConstructFlags.UnionCase, 0)][DebuggerNonUserCode][CompilerGenerated] get => CodeGraphDetail._unique_Procedural; }

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsProcedural { [DebuggerNonUserCode][CompilerGenerated] get => Tag == 0; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly CodeGraphDetail _unique_Full = new CodeGraphDetail(1);

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static CodeGraphDetail Full { [CompilationMapping(SourceConstructFlags.UnionCase, 1)][DebuggerNonUserCode][CompilerGenerated] get => CodeGraphDetail._unique_Full; }

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public bool IsFull { [DebuggerNonUserCode][CompilerGenerated] get => Tag == 1; }

		[DebuggerNonUserCode]
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Tag { [DebuggerNonUserCode][CompilerGenerated] get => _tag; }

		/// <summary>
		/// Debugger text uses the %+0.8A format, while ToString below uses plain %+A.
		/// </summary>
		[SpecialName]
		[DebuggerNonUserCode]
		internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CodeGraphDetail, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

		public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CodeGraphDetail, string>, Unit, string, string, CodeGraphDetail>("%+A")).Invoke(this);

		/// <summary>
		/// Orders by tag, so Procedural sorts before Full. A null argument sorts below any
		/// instance, and otherwise the result is the tag difference, here -1, 0 or 1.
		/// </summary>
		public int CompareTo(CodeGraphDetail obj)
		{
			bool isSelfNull = this is null;
			bool isObjNull = obj is null;

			if (isSelfNull)
			{
				if (isObjNull) { return 0; } else { return -1; }
			}
			else
			{
				if (isObjNull) { return 1; }
				else { int num = this._tag, num1 = obj._tag; if (num == num1) { return 0; } else { return num - num1; } }
			}
		}

		/// <summary>
		/// A non-null argument of another type makes the cast throw InvalidCastException rather
		/// than return a value.
		/// </summary>
		public int CompareTo(object obj) => this.CompareTo((CodeGraphDetail)(object)obj);

		public int CompareTo(object obj, IComparer comp)
		{
			var srto = (CodeGraphDetail)(object)obj;
			bool isSelfNull = this is null;
			bool isObjNull = srto is null;

			if (isSelfNull)
			{
				if (isObjNull) { return 0; } else { return -1; }
			}
			else
			{
				if (isObjNull) { return 1; }
				else { int num = this._tag, num1 = srto._tag; if (num == num1) { return 0; } else { return num - num1; } }
			}
		}

		/// <summary>
		/// The hash is the tag itself, 0 or 1, which keeps it consistent with tag-based Equals; the
		/// comparer is not consulted.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			return this is null ? 0 : this._tag;
		}

		public sealed override int GetHashCode()
			=> this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(CodeGraphDetail obj, IEqualityComparer comp)
		{
			bool isSelfNull = this is null;
			bool isObjNull = obj is null;

			if (isSelfNull)
			{
				if (isObjNull) { return true; } else { return false; }
			}
			if (isObjNull) return false;
			else
			{ int num = this._tag, num1 = obj._tag; return num == num1; }
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{ var dis = this; return obj is CodeGraphDetail _tmp0 && dis.Equals(_tmp0, comp); }


		/// <summary>
		/// Full contains both levels and Procedural contains only itself: Full.Contains(Procedural)
		/// and Full.Contains(Full) are true, while Procedural.Contains(Full) is false.
		/// </summary>
		public bool Contains(CodeGraphDetail other)
			=> other.IsProcedural || this.IsFull;


		/// <summary>
		///		Returns requested <see cref="CodeGraphDetail"/> unless it exceeds the maximum detail of `this` instance.
		/// </summary>
		public CodeGraphDetail Limit(CodeGraphDetail requested)
			=> this.Contains(requested) ? requested : this;


		/// <summary>
		/// Applies the same tag check as the comparer overload, done through generic integer
		/// equality; a null argument is unequal to any instance.
		/// </summary>
		public bool Equals(CodeGraphDetail obj)
		{ var source_1 = this; var obj_1 = obj; var arg30_1 = source_1 is null ? obj_1 is null : !(obj_1 is null) && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<int>(source_1._tag, obj_1._tag); return arg30_1; }

		public sealed override bool Equals(object obj)
		{ var dis = this; return obj is CodeGraphDetail _tmp0 && dis.Equals(_tmp0); }
	}
}
