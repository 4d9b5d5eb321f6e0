using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
	public static partial class ReachabilityMcpData
	{
		/// <summary>
		/// A node matching the reachability expression — see 'kind' for what sort of node it is.
		/// </summary>
		[Description("A node matching the reachability expression — see 'kind' for what sort of node it is.")]
		public sealed class ResultItem : IEquatable<ResultItem>, IStructuralEquatable, IComparable<ResultItem>, IComparable, IStructuralComparable
		{
			internal int nodeId;
			internal ResultKind kind;
			internal string name;
			internal int distance;
			internal FSharpOption<string> prismPath;
			internal FSharpOption<bool> isMinimal;

			/// <summary>
			/// No argument is checked: name may be null and distance is stored as given, so the
			/// hash, equality and ordering code all have to cope with a null name.
			/// </summary>
			public ResultItem(int nodeId, ResultKind kind, string name, int distance, FSharpOption<string> prismPath, FSharpOption<bool> isMinimal)
			{
				this.nodeId = nodeId;
				this.kind = kind;
				this.name = name;
				this.distance = distance;
				this.prismPath = prismPath;
				this.isMinimal = isMinimal;
			}

			/// <summary>
			/// CodeGraph node ID of the matching item. Non-deterministic across workspace reloads — resolve a stable Prism Path via 'includePrismPaths' or node_ids_to_prism_paths if you need one beyond this response.
			/// </summary>
			[Description("CodeGraph node ID of the matching item. Non-deterministic across workspace reloads — resolve a stable Prism Path via 'includePrismPaths' or node_ids_to_prism_paths if you need one beyond this response.")]
			[JsonPropertyName("nodeId"), JsonPropertyOrder(0)]
			public int NodeId => nodeId;

			/// <summary>
			/// Kind of the matching item.
			/// </summary>
			[Description("Kind of the matching item.")]
			[JsonPropertyName("kind"), JsonPropertyOrder(1)]
			public ResultKind Kind => kind;

			/// <summary>
			/// Name of the matching item.
			/// </summary>
			[Description("Name of the matching item.")]
			[JsonPropertyName("name"), JsonPropertyOrder(2)]
			public string Name => name;

			/// <summary>
			/// Reachability steps from the leaf target this item satisfies (nearest matching leaf for an 'or', furthest positive child for an 'and'); always 1 or greater. Results are ordered by this value, closest first.
			/// </summary>
			[Description("Reachability steps from the leaf target this item satisfies (nearest matching leaf for an 'or', furthest positive child for an 'and'); always 1 or greater. Results are ordered by this value, closest first.")]
			[JsonPropertyName("distance"), JsonPropertyOrder(3)]
			public int Distance => distance;

			/// <summary>
			/// Resolved Prism Path URI. Only populated when 'includePrismPaths' was set to true on the request.
			/// </summary>
			[Description("Resolved Prism Path URI. Only populated when 'includePrismPaths' was set to true on the request.")]
			[JsonPropertyName("prismPathUri"), JsonPropertyOrder(4)]
			public FSharpOption<string> PrismPath => prismPath;

			/// <summary>
			/// True when no other item in the result set is directly reachable from this one. Populated whenever the active code graph can compute it (Procedural detail); omitted otherwise.
			/// </summary>
			[Description("True when no other item in the result set is directly reachable from this one. Populated whenever the active code graph can compute it (Procedural detail); omitted otherwise.")]
			[JsonPropertyName("isMinimal"), JsonPropertyOrder(5)]
			public FSharpOption<bool> IsMinimal => isMinimal;

			/// <summary>
			/// Lists this object's members by name. The text is for reading, not for parsing.
			/// </summary>
			public override string ToString() =>
				$"ResultItem {{ NodeId = {this.NodeId}, Kind = {this.Kind}, Name = {this.Name}, Distance = {this.Distance}, PrismPath = {this.PrismPath}, IsMinimal = {this.IsMinimal} }}";

			/// <summary>
			/// A null argument returns 1, so every item sorts after null. Items are ordered by
			/// nodeId first, and the remaining fields only break ties.
			/// </summary>
			public int CompareTo(ResultItem obj)
			{
				if (obj is null)
				{
					return 1;
				}
				int byNodeId = nodeId.CompareTo(obj.nodeId);
				return byNodeId != 0 ? byNodeId : CompareResultItems(this, obj, null);
			}

			/// <summary>
			/// An argument of any other type throws InvalidCastException from the cast. A null
			/// argument casts to null and returns 1.
			/// </summary>
			public int CompareTo(object obj) => CompareTo((ResultItem)obj);

			/// <summary>
			/// This matches the ordering of CompareTo(ResultItem) but passes the caller's comparer
			/// on for the tie-break.
			/// </summary>
			public int CompareTo(object obj, IComparer comp)
			{
				var other = (ResultItem)obj;
				if (other is null)
				{
					return 1;
				}
				int byNodeId = nodeId.CompareTo(other.nodeId);
				return byNodeId != 0 ? byNodeId : CompareResultItemsWith(comp, this, other, null);
			}

			/// <summary>
			/// Mixes one field hash into the running seed: the seed is shifted left 6 and right 2,
			/// added to the new hash, then offset by a fixed constant, so the order in which fields
			/// are combined changes the result.
			/// </summary>
			private static int Combine(int seed, int hash) => -1640531527 + (hash + ((seed << 6) + (seed >> 2)));

			public int GetHashCode(IEqualityComparer comp)
			{
				// Fields are folded in reverse declaration order, so nodeId is mixed in last. Any
				// field added to Equals must also be combined here, or equal items could hash
				// differently.
				int hash = 0;
				hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, isMinimal));
				hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, prismPath));
				hash = Combine(hash, distance);
				// A null name hashes to 0, matching string.Equals, which treats two null names as
				// equal.
				hash = Combine(hash, name == null ? 0 : name.GetHashCode());
				hash = Combine(hash, (int)kind);
				hash = Combine(hash, nodeId);
				return hash;
			}

			public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

			/// <summary>
			/// This uses the caller's comparer for the two option fields, while the other fields
			/// are always compared directly. Two None options compare equal.
			/// </summary>
			public bool Equals(ResultItem obj, IEqualityComparer comp) =>
				obj is not null
				&& nodeId == obj.nodeId
				&& kind == obj.kind
				&& string.Equals(name, obj.name)
				&& distance == obj.distance
				&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, prismPath, obj.prismPath)
				&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, isMinimal, obj.isMinimal);

			/// <summary>
			/// Any object that is not a ResultItem, including null, is unequal rather than
			/// throwing.
			/// </summary>
			public bool Equals(object obj, IEqualityComparer comp) => obj is ResultItem item && Equals(item, comp);

			/// <summary>
			/// This uses F# ER equality for the options, and GetHashCode() hashes with the generic
			/// equality comparer, so equal items always get equal hashes.
			/// </summary>
			public bool Equals(ResultItem obj) =>
				obj is not null
				&& nodeId == obj.nodeId
				&& kind == obj.kind
				&& string.Equals(name, obj.name)
				&& distance == obj.distance
				&& LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(prismPath, obj.prismPath)
				&& LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(isMinimal, obj.isMinimal);

			public override bool Equals(object obj) => obj is ResultItem item && Equals(item);
		}
	}
}
