/*
 * Holds three flags that decide which parts of a graph get generated: flow edges, procedural flow
 * edges and detailed-syntax nodes. Instances come from the constructor or from the Full, Compact
 * and Normal presets, each of which returns a new object, and Of maps a CodeGraphDetail onto a
 * preset. Equality compares the three flags by value, hashing folds them into one number, and
 * ordering compares them one after another with false before true.
 */
namespace Vallavan.Graph
{
	using Microsoft.Extensions.ObjectPool;
	using Microsoft.FSharp.Core;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Buffers;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;

	using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;
	using Operators = Microsoft.FSharp.Core.Operators;


	/// <summary>Options for generation of <see cref="GraphFormat"/></summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class GraphDetailingOptions :
		IEquatable<GraphDetailingOptions>
		, IStructuralEquatable
		, IComparable<GraphDetailingOptions>
		, IComparable
		, IStructuralComparable
	{
		/// <summary>
		///         Whether to compute and display Control-/Data-flow edges.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public bool GenerateFlowEdges { [DebuggerNonUserCode, CompilerGenerated] get => this.flowEdgesEnabled; }
	
		/// <summary>
		///         Whether to compute and display procedural control-flow edges.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public bool GenerateProceduralFlowEdges { [DebuggerNonUserCode, CompilerGenerated] get => this.proceduralFlowEnabled; }
	
		/// <summary>
		///         Whether to generate "detailed syntax" nodes.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public bool GenerateDetailedSyntax { [DebuggerNonUserCode, CompilerGenerated] get => this.detailedSyntaxEnabled; }

		/// <summary>
		/// Arguments map in order to GenerateFlowEdges, GenerateProceduralFlowEdges and
		/// GenerateDetailedSyntax. The DynamicDependency attribute keeps fields and properties for
		/// reflection-based use such as ToString's %A formatting.
		/// </summary>
		[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(GraphDetailingOptions))]
		public GraphDetailingOptions(bool generateFlowEdges, bool generateProceduralFlowEdges, bool generateDetailedSyntax)
		{ this.flowEdgesEnabled = generateFlowEdges; this.proceduralFlowEnabled = generateProceduralFlowEdges; this.detailedSyntaxEnabled = generateDetailedSyntax; }

		public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<GraphDetailingOptions, string>, Unit, string, string, GraphDetailingOptions>("%+A")).Invoke(this);

		/// <summary>
		/// Compares lexicographically: flow edges first, then procedural flow, then detailed
		/// syntax, each as 0 or 1, returning at the first nonzero difference. For example, Full
		/// (true, true, true) against Normal (true, false, true) ties on the first flag and returns
		/// 1 - 0 = 1 on the second.
		/// </summary>
		public int CompareTo(GraphDetailingOptions obj)
		{
			bool isSelfNull = this is null;
			bool isObjNull = obj is null;

			if (isSelfNull)
			{ if (isObjNull) { return 0; } else { return -1; } }
			else
			{
				if (isObjNull) { return 1; }
				else
				{
					int num; IComparer _unique = LanguagePrimitives.GenericComparer; bool num1 = this.flowEdgesEnabled, num2 = obj.flowEdgesEnabled; num = (num1 ? 1 : 0) - (num2 ? 1 : 0);
					if (num < 0) {
						int _A_ = num;
						return _A_;
					}
					if (num > 0) {
						int _A_1 = num;
						return _A_1;
					}
					 _unique = LanguagePrimitives.GenericComparer; num1 = this.proceduralFlowEnabled; num2 = obj.proceduralFlowEnabled; int num3 = (num1 ? 1 : 0) - (num2 ? 1 : 0);
					if (num3 < 0) {
						int _A_2 = num3;
						return _A_2;
					}
					if (num3 > 0) {
						int _A_3 = num3;
						return _A_3;
					}
					// Reached only when the first two flags tie, so this last difference, -1, 0 or
					// 1, is the result.
					_unique = LanguagePrimitives.GenericComparer; num1 = this.detailedSyntaxEnabled; num2 = obj.detailedSyntaxEnabled; return (num1 ? 1 : 0) - (num2 ? 1 : 0);
				}
			}
		}

		public int CompareTo(object obj) => this.CompareTo((GraphDetailingOptions)(object)obj);
		/// <summary>
		/// Casts first, so a non-null argument of another type throws InvalidCastException; it then
		/// applies the same flag-by-flag ordering as CompareTo.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			var srto = (GraphDetailingOptions)(object)obj;
			bool isSelfNull = this is null;
			bool isObjNull = srto is null;

			if (isSelfNull)
			{
				if (isObjNull) { return 0; } else { return -1; }
			}
			else
			{
				if (isObjNull) { return 1; }
				else
				{
					int num; IComparer _unique = comp; bool num1 = this.flowEdgesEnabled, num2 = srto.flowEdgesEnabled; num = (num1 ? 1 : 0) - (num2 ? 1 : 0);
					if (num < 0) {
						int _A_ = num;
						return _A_;
					}
					if (num > 0) {
						int _A_1 = num;
						return _A_1;
					}
					 _unique = comp; num1 = this.proceduralFlowEnabled; num2 = srto.proceduralFlowEnabled; int num3 = (num1 ? 1 : 0) - (num2 ? 1 : 0);
					if (num3 < 0) {
						int _A_2 = num3;
						return _A_2;
					}
					if (num3 > 0) {
						int _A_3 = num3;
						return _A_3;
					}
					_unique = comp; num1 = this.detailedSyntaxEnabled; num2 = srto.detailedSyntaxEnabled; return (num1 ? 1 : 0) - (num2 ? 1 : 0);
				}
			}
		}

		public int GetHashCode(IEqualityComparer comp)
		{
			if (this is null) {
				return 0;
			}
			int num = 0;
			// Folds the flags in reverse field order, detailed syntax first. Each step adds the
			// flag as 0 or 1, the previous value shifted left by 6 and right by 2, and a fixed
			// offset, so a flag's position affects the result.
			num = -1640531527 + (this.detailedSyntaxEnabled ? 1 : 0) + (num << 6) + (num >> 2);
			num = -1640531527 + (this.proceduralFlowEnabled ? 1 : 0) + (num << 6) + (num >> 2);
			num = -1640531527 + (this.flowEdgesEnabled ? 1 : 0) + (num << 6) + (num >> 2);
			return num;
		}

		public sealed override int GetHashCode()
			=> this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

		public bool Equals(GraphDetailingOptions obj, IEqualityComparer comp)
		{
			if (this is null) {
				return obj is null;
			}
			// Two separately created Full presets are equal here even though they are different
			// objects, because only the three flags are compared.
			return !(obj is null) && this.flowEdgesEnabled == obj.flowEdgesEnabled && this.proceduralFlowEnabled == obj.proceduralFlowEnabled && this.detailedSyntaxEnabled == obj.detailedSyntaxEnabled;
		}

		public bool Equals(object obj, IEqualityComparer comp)
		{var dis = this;return obj is GraphDetailingOptions _tmp0 && dis.Equals(_tmp0, comp);}

		/// <summary>
		/// Tag 1, which is CodeGraphDetail.Full, gives Full options; any other tag, such as
		/// Procedural's 0, gives Compact. Normal is never returned here.
		/// </summary>
		public static GraphDetailingOptions Of(CodeGraphDetail detail)
		{
			return detail.Tag is 1 ? GraphDetailingOptions.Full : GraphDetailingOptions.Compact;
		}

		/// <summary>
		/// Each preset property builds a new instance per access, so comparisons between presets
		/// must use Equals rather than reference equality.
		/// </summary>
		public static GraphDetailingOptions Full => new GraphDetailingOptions(true, true, true);

		/// <summary>
		/// Compact turns off flow edges and detailed syntax but keeps procedural flow edges on;
		/// Normal is the exact reverse of that in every flag.
		/// </summary>
		public static GraphDetailingOptions Compact => new GraphDetailingOptions(false, true, false);

		public static GraphDetailingOptions Normal => new GraphDetailingOptions(true, false, true);

		public bool Equals(GraphDetailingOptions obj)
		{
			if (this is null) {
				return obj is null;
			}
			return !(obj is null) && this.flowEdgesEnabled == obj.flowEdgesEnabled && this.proceduralFlowEnabled == obj.proceduralFlowEnabled && this.detailedSyntaxEnabled == obj.detailedSyntaxEnabled;
		}

		public sealed override bool Equals(object obj)
		{var dis = this;return obj is GraphDetailingOptions _tmp0 && dis.Equals(_tmp0);}


		/// <summary>
		/// Backing storage for the three public properties, assigned by the constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool flowEdgesEnabled;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool proceduralFlowEnabled;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool detailedSyntaxEnabled;
	}
}
