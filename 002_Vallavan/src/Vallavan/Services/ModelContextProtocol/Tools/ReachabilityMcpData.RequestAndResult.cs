/*
 * Defines the request and result records for a reachability query that travel as JSON, plus two
 * function objects over reachability expressions. Request holds an expression tree with optional
 * flags and paging, and ReachabilitySetResult holds pagination metadata, a list of items and an
 * optional hint. Both records get F# structural semantics. Ordering and equality look at fields in
 * declaration order and stop at the first difference, and hashing folds the same fields in reverse
 * order. DirectionSetMapper and LeafCollector wrap collectLeafDirections and collectLeaves as
 * shareable F# function values, so those can be passed wherever an FSharpFunc is expected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using static Vallavan.Services.ModelContextProtocol.Data.McpPagination;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
	public static partial class ReachabilityMcpData
	{
		/// <summary>
		/// An immutable record for the query input. Every field except the expression is an F#
		/// option, and None is represented at runtime by null, so an omitted JSON property and an
		/// explicit None look the same here.
		/// </summary>
		[Serializable]
		[Description("Request to evaluate a boolean reachability expression against the procedural code graph.")]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
		{
			/// <summary>
			/// JsonPropertyName fixes the camelCase wire name, and JsonPropertyOrder keeps
			/// serialized output in the same order as the record fields; CompilationMapping's index
			/// repeats that position for F# reflection.
			/// </summary>
			[JsonPropertyName("expression")]
			[JsonPropertyOrder(0)]
			[Description("The boolean expression tree to evaluate. Reminder: each leaf's direction is relative to its own target — use direction='in' to find things that can reach the target.")]
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public ReachabilityExpr Expression => this.expression;

			[JsonPropertyName("minimalOnly")]
			[JsonPropertyOrder(1)]
			[Description("Optional: when true (the default), only the minimal witnesses are returned — items with no other qualifying item directly reachable from them. The surviving witness is whichever qualifying node is deepest regardless of 'kind' (it may be a RuntimeDispatch or StaticMethod rather than a procedure). Pass false for the full, unfiltered set; every item carries 'isMinimal' either way. No effect against a Full-detail graph ('isMinimal' omitted there). Details: mcp://tools/guide/find_reachability_set.")]
			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public FSharpOption<bool> MinimalOnly => this.minimalOnly;

			[JsonPropertyName("minimalDirection")]
			[JsonPropertyOrder(2)]
			[Description("Optional: overrides the direction minimality trims along. Inferred automatically when every leaf shares one direction; required when 'expression' mixes 'in' and 'out' leaves against a Procedural-detail graph (the call fails otherwise); ignored against a Full-detail graph, where minimality is never computed.")]
			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public FSharpOption<FlowMcpData.FlowDirection> MinimalDirection => this.minimalDirection;

			[JsonPropertyName("includePrismPaths")]
			[JsonPropertyOrder(3)]
			[Description("Optional: when true, each result item also carries a resolved 'prismPathUri', saving a follow-up node_ids_to_prism_paths call at the cost of a larger response. Default is false. Only the items on the requested page are resolved, so this costs proportionally less when paging.")]
			[CompilationMapping(SourceConstructFlags.Field, 3)]
			public FSharpOption<bool> IncludePrismPaths => this.includePrismPaths;

			[JsonPropertyName("paging")]
			[JsonPropertyOrder(4)]
			[Description("Optional: paging options (limit and offset), applied after minimality trimming and ordering, so page 1 always holds the closest matches; 'pagination.totalCount' sizes the closure before you pull it. Paging bounds the response, not the work — prefer a tighter expression over deep offsets — and a page walk is only valid within one workspace load: after any reload_workspace, restart from offset 0.")]
			[CompilationMapping(SourceConstructFlags.Field, 4)]
			public FSharpOption<PageOptions> Paging => this.paging;

			/// <summary>
			/// DynamicDependency tells the trimmer to keep every field and property of Request, so
			/// reflection-based JSON serialization still finds them in a trimmed build.
			/// </summary>
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Request))]
			public Request(ReachabilityExpr expression, FSharpOption<bool> minimalOnly, FSharpOption<FlowMcpData.FlowDirection> minimalDirection, FSharpOption<bool> includePrismPaths, FSharpOption<PageOptions> paging)
			{
				// Stores each argument as given without validation or defaulting, so a None option
				// stays None and any default is applied by the consumer.
				this.expression = expression;
				this.minimalOnly = minimalOnly;
				this.minimalDirection = minimalDirection;
				this.includePrismPaths = includePrismPaths;
				this.paging = paging;
			}

			/// <summary>
			/// Uses F# structured printing with the %+A format, so the text looks like an F# record
			/// literal and includes the nested option and expression values.
			/// </summary>
			public override string ToString()
				=> ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Request, string>>(
					new PrintfFormat<FSharpFunc<Request, string>, Unit, string, string, Request>("%+A")
				).Invoke(this);
			
			/// <summary>
			/// Lexicographic ordering over expression, minimalOnly, minimalDirection,
			/// includePrismPaths and paging. For example, with equal expressions, Some true against
			/// Some false for minimalOnly gives a positive result, and the later fields are never
			/// examined.
			/// </summary>
			public int CompareTo(Request obj)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						int num;
						// The F# generic comparer is passed into the expression comparison so that
						// nested values are ordered by the same structural rules as the options
						// below.
						var comparer = LanguagePrimitives.GenericComparer;
						{
							var expr0 = this.expression;
							var exprobj = obj.expression;
							num = expr0.CompareTo(exprobj, comparer);
						}
						if (num < 0) { return num; }
						if (num > 0) { return num; }
						// The generic comparison intrinsics accept null, so None options need no
						// explicit check, and None sorts before any Some value.
						int num2 = HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.minimalOnly, obj.minimalOnly);
						if (num2 < 0) { return num2; }
						if (num2 > 0) { return num2; }
						int num3 = HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.minimalDirection, obj.minimalDirection);
						if (num3 < 0) { return num3; }
						if (num3 > 0) { return num3; }
						int num4 = HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.includePrismPaths, obj.includePrismPaths);
						if (num4 < 0) { return num4; }
						if (num4 > 0) { return num4; }
						return HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.paging, obj.paging);
					}
					// Any instance sorts after null.
					return 1;
				}
				if (obj is not null) { return -1; }
				return 0;
			}
			
			/// <summary>
			/// The cast throws InvalidCastException for a non-Request argument, while a null
			/// argument becomes a null Request and yields 1.
			/// </summary>
			public int CompareTo(object obj)
			
				=> this.CompareTo((Request)obj);
			
			/// <summary>
			/// Same field order as the typed overload, but the caller's comparer is used for every
			/// field, including the expression, so a custom comparer reaches nested values.
			/// </summary>
			public int CompareTo(object obj, IComparer comp)
			{
				var tupledArg = (Request)obj;
				if (this is not null)
				{
					if ((Request)obj is not null)
					{
						int num;
						{
							var expr0 = this.expression;
							var exprobj = tupledArg.expression;
							num = expr0.CompareTo(exprobj, comp);
						}
						if (num < 0) { return num; }
						if (num > 0) { return num; }
						int num2 = HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.minimalOnly, tupledArg.minimalOnly);
						if (num2 < 0) { return num2; }
						if (num2 > 0) { return num2; }
						int num3 = HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.minimalDirection, tupledArg.minimalDirection);
						if (num3 < 0) { return num3; }
						if (num3 > 0) { return num3; }
						int num4 = HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.includePrismPaths, tupledArg.includePrismPaths);
						if (num4 < 0) { return num4; }
						if (num4 > 0) { return num4; }
						return HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.paging, tupledArg.paging);
					}
					return 1;
				}
				if ((Request)obj is not null) { return -1; }
				return 0;
			}
			
			/// <summary>
			/// Folds the field hashes from paging back to expression into one running value, so
			/// equal records hash equally and the field order changes the result.
			/// </summary>
			public int GetHashCode(IEqualityComparer comp)
			{
				if (this is not null)
				{
					int num = 0;
					// Each step adds a field hash to the running value shifted left by 6 plus
					// shifted right by 2, and then adds a fixed constant. Starting from 0, a
					// paging hash of 5 gives -1640531527 + 5 + 0 = -1640531522, which then feeds
					// the includePrismPaths step.
					num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.paging) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.includePrismPaths) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.minimalDirection) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.minimalOnly) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (this.expression.GetHashCode(comp) + ((num <<6) + (num >> 2)));
					return num;
				}
				return 0;
			}
			
			/// <summary>
			/// The default hash uses F#'s generic equality comparer, which keeps it consistent with
			/// Equals(object) for dictionary and set keys.
			/// </summary>
			public sealed override int GetHashCode()

				=> this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			/// <summary>
			/// Compares fields with the supplied comparer in declaration order and returns false at
			/// the first mismatch.
			/// </summary>
			public bool Equals(Request obj, IEqualityComparer comp)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						var exprA = this.expression;
						var exprAa = obj.expression;
						if (exprA.Equals(exprAa, comp))
						{
							if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.minimalOnly, obj.minimalOnly))
							{
								if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.minimalDirection, obj.minimalDirection))
								{
									if (HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.includePrismPaths, obj.includePrismPaths))
									{
										return HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.paging, obj.paging);
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj is null;
			}
			
			/// <summary>
			/// Returns false when obj is null or not a Request, instead of throwing.
			/// </summary>
			public bool Equals(object obj, IEqualityComparer comp)
			
				=> obj is Request x && this.Equals(x, comp);
			
			/// <summary>
			/// Uses F# equivalence-relation (ER) equality, under which NaN equals itself, so the
			/// parameterless Equals stays reflexive for use in hashed collections.
			/// </summary>
			public bool Equals(Request obj)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						if (HashCompare.GenericEqualityERIntrinsic<ReachabilityExpr>(this.expression, obj.expression))
						{
							if (HashCompare.GenericEqualityERIntrinsic(this.minimalOnly, obj.minimalOnly))
							{
								if (HashCompare.GenericEqualityERIntrinsic(this.minimalDirection, obj.minimalDirection))
								{
									if (HashCompare.GenericEqualityERIntrinsic(this.includePrismPaths, obj.includePrismPaths))
									{
										return HashCompare.GenericEqualityERIntrinsic(this.paging, obj.paging);
									}
									return false;
								}
								return false;
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj is null;
			}

			public sealed override bool Equals(object obj)

				=> obj is Request x && this.Equals(x);

            /// <summary>
            /// The backing fields are hidden from the debugger so that only the properties appear,
            /// and they are readonly so the record cannot change after construction.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ReachabilityExpr expression;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<bool> minimalOnly;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<FlowMcpData.FlowDirection> minimalDirection;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<bool> includePrismPaths;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<PageOptions> paging;
		}

		/// <summary>
		/// An immutable record for one page of reachability output, with the same structural
		/// equality, ordering and hashing pattern as Request.
		/// </summary>
		[Serializable]
		[Description("Result of the reachability query: one page of matching nodes plus the paging metadata needed to retrieve the rest.")]
		[CompilationMapping(SourceConstructFlags.RecordType)]
		public sealed class ReachabilitySetResult : IEquatable<ReachabilitySetResult>, IStructuralEquatable, IComparable<ReachabilitySetResult>, IComparable, IStructuralComparable
		{
			[JsonPropertyName("pagination")]
			[JsonPropertyOrder(0)]
			[Description("Pagination metadata. 'totalCount' is the number of items the expression matched after minimality trimming — the size of the full result set, not of this page.")]
			[CompilationMapping(SourceConstructFlags.Field, 0)]
			public PageResult Pagination => this.pagination;

			/// <summary>
			/// Items are compared and hashed element by element through FSharpList's own structural
			/// members, so two results are equal only when their items match in the same order.
			/// </summary>
			[JsonPropertyName("items")]
			[JsonPropertyOrder(1)]
			[Description("The matching nodes on this page, ordered by 'distance' (closest first), then name, then node ID.")]
			[CompilationMapping(SourceConstructFlags.Field, 1)]
			public FSharpList<ResultItem> Items => this.items;

			/// <summary>
			/// Holds None whenever no hint applies, which includes every result that has items.
			/// </summary>
			[JsonPropertyName("hint")]
			[JsonPropertyOrder(2)]
			[Description("Guidance for a query that succeeded but matched nothing. Present only when a leaf target resolved to a node that carries no procedural flow in that leaf's direction — a data type or an object, which hold their flow in their members and runtime nodes rather than themselves. The text names the specific paths worth querying instead.")]
			[CompilationMapping(SourceConstructFlags.Field, 2)]
			public FSharpOption<string> Hint => this.hint;

			/// <summary>
			/// Keeps all fields and properties of the result record from being trimmed, so
			/// reflection-based serialization still works.
			/// </summary>
			[DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ReachabilitySetResult))]
			public ReachabilitySetResult(PageResult pagination, FSharpList<ResultItem> items, FSharpOption<string> hint)
			{
				this.pagination = pagination;
				this.items = items;
				this.hint = hint;
			}

			public override string ToString()
				=> ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReachabilitySetResult, string>>(
					new PrintfFormat<FSharpFunc<ReachabilitySetResult, string>, Unit, string, string, ReachabilitySetResult>("%+A")
				).Invoke(this);
			
			/// <summary>
			/// Orders by pagination, then items, then hint. List comparison is lexicographic, so a
			/// list that is a strict prefix of another sorts first.
			/// </summary>
			public int CompareTo(ReachabilitySetResult obj)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						int num;
						var comparer = LanguagePrimitives.GenericComparer;
						{
							var expr0 = this.pagination;
							var exprobj = obj.pagination;
							num = expr0.CompareTo(exprobj, comparer);
						}
						if (num < 0) { return num; }
						if (num > 0) { return num; }
						// Reassigns the same generic comparer before the items comparison; the
						// value does not change.
						comparer = LanguagePrimitives.GenericComparer;
						int num2;
						{
							var expr0 = this.items;
							var exprobj = obj.items;
							num2 = expr0.CompareTo(exprobj, comparer);
						}
						if (num2 < 0) { return num2; }
						if (num2 > 0) { return num2; }
						return HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, this.hint, obj.hint);
					}
					return 1;
				}
				if (obj is not null) { return -1; }
				return 0;
			}
			
			public int CompareTo(object obj)
			
				=> this.CompareTo((ReachabilitySetResult)obj);
			
			/// <summary>
			/// Uses the caller's comparer for pagination, items and hint alike, after casting obj
			/// once.
			/// </summary>
			public int CompareTo(object obj, IComparer comp)
			{
				var tupledArg = (ReachabilitySetResult)obj;
				if (this is not null)
				{
					if ((ReachabilitySetResult)obj is not null)
					{
						int num;
						{
							var expr0 = this.pagination;
							var exprobj = tupledArg.pagination;
							num = expr0.CompareTo(exprobj, comp);
						}
						if (num < 0) { return num; }
						if (num > 0) { return num; }
						int num2;
						{
							var expr0 = this.items;
							var exprobj = tupledArg.items;
							num2 = expr0.CompareTo(exprobj, comp);
						}
						if (num2 < 0) { return num2; }
						if (num2 > 0) { return num2; }
						return HashCompare.GenericComparisonWithComparerIntrinsic(comp, this.hint, tupledArg.hint);
					}
					return 1;
				}
				if ((ReachabilitySetResult)obj is not null) { return -1; }
				return 0;
			}
			
			/// <summary>
			/// Folds hint, items and pagination in that order, mixing the hashes the same way as
			/// Request.
			/// </summary>
			public int GetHashCode(IEqualityComparer comp)
			{
				if (this is not null)
				{
					int num = 0;
					num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic(comp, this.hint) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (this.items.GetHashCode(comp) + ((num <<6) + (num >> 2)));
					num = -1640531527 + (this.pagination.GetHashCode(comp) + ((num <<6) + (num >> 2)));
					return num;
				}
				return 0;
			}
			
			public sealed override int GetHashCode()

				=> this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			public bool Equals(ReachabilitySetResult obj, IEqualityComparer comp)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						var exprA = this.pagination;
						var exprAa = obj.pagination;
						if (exprA.Equals(exprAa, comp))
						{
							var exprE = this.items;
							var exprEe = obj.items;
							if (exprE.Equals(exprEe, comp))
							{
								return HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.hint, obj.hint);
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj is null;
			}
			
			public bool Equals(object obj, IEqualityComparer comp)
			
				=> obj is ReachabilitySetResult x && this.Equals(x, comp);
			
			/// <summary>
			/// Pagination is checked through PageResult's own Equals, while items and hint use ER
			/// equality, and the check stops at the first field that differs.
			/// </summary>
			public bool Equals(ReachabilitySetResult obj)
			{
				if (this is not null)
				{
					if (obj is not null)
					{
						if (this.pagination.Equals(obj.pagination))
						{
							if (HashCompare.GenericEqualityERIntrinsic<FSharpList<ResultItem>>(this.items, obj.items))
							{
								return HashCompare.GenericEqualityERIntrinsic(this.hint, obj.hint);
							}
							return false;
						}
						return false;
					}
					return false;
				}
				return obj is null;
			}

			public sealed override bool Equals(object obj)

				=> obj is ReachabilitySetResult x && this.Equals(x);

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly PageResult pagination;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpList<ResultItem> items;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly FSharpOption<string> hint;
		}

		/// <summary>
		/// A stateless F# function object whose invocation maps an expression to the set of flow
		/// directions collectLeafDirections returns for it. Because the result is an FSharpSet, it
		/// never holds the same direction twice.
		/// </summary>
		[Serializable]
		internal sealed class DirectionSetMapper : FSharpFunc<ReachabilityExpr, FSharpSet<FlowMcpData.FlowDirection>>
		{
			internal DirectionSetMapper()
			{
			}

			public override FSharpSet<FlowMcpData.FlowDirection> Invoke(ReachabilityExpr expr)
				=> collectLeafDirections(expr);

			/// <summary>
			/// A single shared instance is enough because the object holds no state.
			/// </summary>
			internal static readonly DirectionSetMapper Instance = new DirectionSetMapper();
		}

		/// <summary>
		/// A stateless F# function object that turns an expression into the list of (string,
		/// direction) pairs collectLeaves returns. Unlike the set from DirectionSetMapper, this
		/// list can keep both order and repeated entries.
		/// </summary>
		[Serializable]
		internal sealed class LeafCollector : FSharpFunc<ReachabilityExpr, FSharpList<Tuple<string, FlowMcpData.FlowDirection>>>
		{
			internal LeafCollector()
			{
			}

			public override FSharpList<Tuple<string, FlowMcpData.FlowDirection>> Invoke(ReachabilityExpr expr)
				=> collectLeaves(expr);

			/// <summary>
			/// A shared singleton, so callers do not create a new function object on every use.
			/// </summary>
			internal static readonly LeafCollector Instance = new LeafCollector();
		}
	}
}
