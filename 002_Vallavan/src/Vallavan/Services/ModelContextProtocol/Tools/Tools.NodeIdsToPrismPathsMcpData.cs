/*
 * Defines the immutable request and response shapes for turning a batch of code-graph node IDs
 * into Prism Paths. A Request holds the IDs, and a Result splits them into resolved Entry items
 * and Unresolved items tagged with an UnresolvedReason. Each type exposes its internal fields
 * through read-only properties, with JSON names, JSON order and descriptions set by attributes.
 * All four classes follow one pattern: ordering compares fields in declaration order, and hashing
 * folds fields through the shared Combine helper starting from zero.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static class NodeIdsToPrismPathsMcpData
    {
        /// <summary>
        /// Folds one field hash into the running value: the accumulator is shifted left by 6 and
        /// right by 2 (arithmetic, so a negative accumulator keeps its sign), both are added to the
        /// hash, and then the constant is added. With accumulator 0 and hash 5 the result is
        /// -1640531527 + 5 = -1640531522. In the default unchecked context, overflow wraps rather
        /// than throwing. The accumulator is shifted but the new hash is not, so the order in which
        /// fields are folded in changes the result.
        /// </summary>
        private static int Combine(int accumulator, int hash)
        {
            return -1640531527 + (hash + ((accumulator << 6) + (accumulator >> 2)));
        }

        [Serializable]
        [Description("Request to convert a batch of CodeGraph node IDs to Prism Paths.")]
        public sealed class Request : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing field for NodeIds. The constructor stores whatever list it is given, and the
            /// comparison, hashing and equality members all read it directly.
            /// </summary>
            internal FSharpList<int> nodeIdList;

            [Description("List of node IDs to convert.")]
            [JsonPropertyName("nodeIds")]
            [JsonPropertyOrder(0)]
            public FSharpList<int> NodeIds => nodeIdList;

            public Request(FSharpList<int> nodeIds)
            {
                nodeIdList = nodeIds;
            }

            public override string ToString()
            {
                return $"{{ NodeIds = {nodeIdList} }}";
            }

            /// <summary>
            /// Passes F#'s generic comparer to the structural overload, so the two lists are
            /// compared element by element.
            /// </summary>
            public int CompareTo(Request obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                // A null argument casts to null and ends in the greater-than-null result below. An
                // argument of any other type makes the cast throw InvalidCastException.
                return CompareTo((Request)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Request)obj;
                // Any instance sorts after null.
                if (other == null)
                    return 1;
                // Delegates ordering to the F# list's structural comparison with the supplied
                // comparer. The cast and the call both go through nodeIdList, so it must be
                // non-null here.
                return ((IStructuralComparable)nodeIdList).CompareTo(other.nodeIdList, comp);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // With a single field the hash is Combine(0, listHash), which is the list hash
                // plus the constant.
                hash = Combine(hash, ((IStructuralEquatable)nodeIdList).GetHashCode(comp));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(Request obj, IEqualityComparer comp)
            {
                if (obj == null)
                    return false;
                // Passes comp through, unlike Equals(Request) below, which relies on the list's
                // own Equals.
                return ((IStructuralEquatable)nodeIdList).Equals(obj.nodeIdList, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Request other && Equals(other, comp);
            }

            public bool Equals(Request obj)
            {
                if (obj == null)
                    return false;
                return nodeIdList.Equals(obj.nodeIdList);
            }

            public override bool Equals(object obj)
            {
                return obj is Request other && Equals(other);
            }
        }

        [Serializable]
        [Description("A resolved node ID with its Prism Path.")]
        public sealed class Entry : IEquatable<Entry>, IStructuralEquatable, IComparable<Entry>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing fields for NodeId and PrismPath. The path may be null, and the hash,
            /// ordering and equality members each allow for that.
            /// </summary>
            internal int resolvedNodeId;
            internal string prismPathText;

            [Description("The node ID.")]
            [JsonPropertyName("nodeId")]
            [JsonPropertyOrder(0)]
            public int NodeId => resolvedNodeId;

            [Description("The resolved Prism Path.")]
            [JsonPropertyName("prismPathUri")]
            [JsonPropertyOrder(1)]
            public string PrismPath => prismPathText;

            public Entry(int nodeId, string prismPath)
            {
                resolvedNodeId = nodeId;
                prismPathText = prismPath;
            }

            public override string ToString()
            {
                return $"{{ NodeId = {resolvedNodeId}\n  PrismPath = \"{prismPathText}\" }}";
            }

            public int CompareTo(Entry obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Entry)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Entry)obj;
                if (other == null)
                    return 1;
                // Orders by node ID first and looks at the path only on a tie. comp is not used,
                // so the ordering is the same whichever comparer the caller passes.
                int result = resolvedNodeId.CompareTo(other.resolvedNodeId);
                if (result != 0)
                    return result;
                // CompareOrdinal compares UTF-16 code units and puts null before any string, so
                // Entry(1, null) sorts before Entry(1, "a").
                return string.CompareOrdinal(prismPathText, other.prismPathText);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // The path is folded in first, with null hashing as 0, and then the node ID.
                // Swapping that order would change every Entry hash.
                hash = Combine(hash, prismPathText == null ? 0 : prismPathText.GetHashCode());
                hash = Combine(hash, resolvedNodeId);
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(Entry obj, IEqualityComparer comp)
            {
                // Ignores comp and uses the ordinal field check below.
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Entry other && Equals(other, comp);
            }

            public bool Equals(Entry obj)
            {
                if (obj == null)
                    return false;
                // string.Equals is ordinal and treats two null paths as equal, which matches how
                // hashing and ordering handle null.
                return resolvedNodeId == obj.resolvedNodeId && string.Equals(prismPathText, obj.prismPathText);
            }

            public override bool Equals(object obj)
            {
                return obj is Entry other && Equals(other);
            }
        }

        [Serializable]
        [Description("A node ID the batch could not convert.")]
        public sealed class Unresolved : IEquatable<Unresolved>, IStructuralEquatable, IComparable<Unresolved>, IComparable, IStructuralComparable
        {
            internal int failedNodeId;
            internal UnresolvedReason failureReason;

            [Description("The node ID.")]
            [JsonPropertyName("nodeId")]
            [JsonPropertyOrder(0)]
            public int NodeId => failedNodeId;

            [Description("Why it produced no Prism Path.")]
            [JsonPropertyName("reason")]
            [JsonPropertyOrder(1)]
            public UnresolvedReason Reason => failureReason;

            public Unresolved(int nodeId, UnresolvedReason reason)
            {
                failedNodeId = nodeId;
                failureReason = reason;
            }

            public override string ToString()
            {
                return $"{{ NodeId = {failedNodeId}\n  Reason = {failureReason} }}";
            }

            public int CompareTo(Unresolved obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Unresolved)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Unresolved)obj;
                if (other == null)
                    return 1;
                int result = failedNodeId.CompareTo(other.failedNodeId);
                if (result != 0)
                    return result;
                // Reasons are ordered by their underlying integer values, so for the same ID,
                // Unknown (0) comes before InvalidNodeId (1), which comes before NotAddressable
                // (2).
                return ((int)failureReason).CompareTo((int)other.failureReason);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // The reason goes in before the ID. For Unresolved(7, InvalidNodeId) the first
                // step is Combine(0, 1) = -1640531526, and that value is then combined with 7.
                hash = Combine(hash, (int)failureReason);
                hash = Combine(hash, failedNodeId);
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(Unresolved obj, IEqualityComparer comp)
            {
                // Ignores comp. Both fields are value types, so plain equality is all that
                // applies.
                return Equals(obj);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Unresolved other && Equals(other, comp);
            }

            public bool Equals(Unresolved obj)
            {
                if (obj == null)
                    return false;
                return failedNodeId == obj.failedNodeId && failureReason == obj.failureReason;
            }

            public override bool Equals(object obj)
            {
                return obj is Unresolved other && Equals(other);
            }
        }

        [Serializable]
        [Description("The Prism Paths for a batch of node IDs, and the IDs that produced none.")]
        public sealed class Result : IEquatable<Result>, IStructuralEquatable, IComparable<Result>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Backing lists for Entries and Unresolved. The constructor stores both lists as
            /// given, so their order and emptiness come from whoever builds the Result.
            /// </summary>
            internal FSharpList<Entry> resolvedEntries;
            internal FSharpList<Unresolved> unresolvedItems;

            [Description("One entry per node ID that resolved, in request order.")]
            [JsonPropertyName("entries")]
            [JsonPropertyOrder(0)]
            public FSharpList<Entry> Entries => resolvedEntries;

            [Description("The node IDs that did not resolve, each with its reason. Empty when every ID resolved.")]
            [JsonPropertyName("unresolved")]
            [JsonPropertyOrder(1)]
            public FSharpList<Unresolved> Unresolved => unresolvedItems;

            public Result(FSharpList<Entry> entries, FSharpList<Unresolved> unresolved)
            {
                resolvedEntries = entries;
                unresolvedItems = unresolved;
            }

            public override string ToString()
            {
                return $"{{ Entries = {resolvedEntries}\n  Unresolved = {unresolvedItems} }}";
            }

            public int CompareTo(Result obj)
            {
                return CompareTo(obj, LanguagePrimitives.GenericComparer);
            }

            public int CompareTo(object obj)
            {
                return CompareTo((Result)obj);
            }

            public int CompareTo(object obj, IComparer comp)
            {
                var other = (Result)obj;
                if (other == null)
                    return 1;
                // Compares the entries lists first and the unresolved lists second, each
                // structurally with comp. Two results with equal entries are therefore ranked by
                // their unresolved items.
                int result = ((IStructuralComparable)resolvedEntries).CompareTo(other.resolvedEntries, comp);
                if (result != 0)
                    return result;
                return ((IStructuralComparable)unresolvedItems).CompareTo(other.unresolvedItems, comp);
            }

            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // Hashes the unresolved list before the entries list, the reverse of the order
                // CompareTo and Equals use. Swapping the two Combine calls would change every
                // Result hash.
                hash = Combine(hash, ((IStructuralEquatable)unresolvedItems).GetHashCode(comp));
                hash = Combine(hash, ((IStructuralEquatable)resolvedEntries).GetHashCode(comp));
                return hash;
            }

            public override int GetHashCode()
            {
                return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }

            public bool Equals(Result obj, IEqualityComparer comp)
            {
                if (obj == null)
                    return false;
                // Both lists must match under comp. Because && short-circuits, the unresolved
                // lists are not examined when the entries already differ.
                return ((IStructuralEquatable)resolvedEntries).Equals(obj.resolvedEntries, comp)
                    && ((IStructuralEquatable)unresolvedItems).Equals(obj.unresolvedItems, comp);
            }

            public bool Equals(object obj, IEqualityComparer comp)
            {
                return obj is Result other && Equals(other, comp);
            }

            public bool Equals(Result obj)
            {
                if (obj == null)
                    return false;
                // Uses each list's own Equals rather than a supplied comparer.
                return resolvedEntries.Equals(obj.resolvedEntries) && unresolvedItems.Equals(obj.unresolvedItems);
            }

            public override bool Equals(object obj)
            {
                return obj is Result other && Equals(other);
            }
        }

        /// <summary>Why a node ID produced no Prism Path.</summary>
        [Serializable]
        [Description("Why a node ID produced no Prism Path.")]
        [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
        public enum UnresolvedReason
        {
            /// <summary>No more specific reason is available. Treat the ID as unusable.</summary>
            [Description("No more specific reason is available. Treat the ID as unusable.")]
            [JsonStringEnumMemberName("unknown")]
            Unknown = 0,
            /// <summary>The ID names no node in the current code graph — typically an ID from before a reload_workspace, or one that was constructed rather than obtained from a tool.</summary>
            [Description("The ID names no node in the current code graph — typically an ID from before a reload_workspace, or one that was constructed rather than obtained from a tool.")]
            [JsonStringEnumMemberName("invalid_node_id")]
            InvalidNodeId = 1,
            /// <summary>The node exists but declares nothing a Prism Path can name — a module, or a structure node. Call `contextualize_nodes` to see what it is.</summary>
            [Description("The node exists but declares nothing a Prism Path can name — a module, or a structure node. Call contextualize_nodes to see what it is.")]
            [JsonStringEnumMemberName("not_addressable")]
            NotAddressable = 2,
        }
    }
}
