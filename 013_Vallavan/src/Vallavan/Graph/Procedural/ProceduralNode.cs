/*
 * Holds one node of a procedural graph: a label, a property list, an optional parent id, and the
 * ids of its inbound and outbound flows. Equality and hashing cover all five values; ordering is
 * handed to ProceduralNodeComparisons. Parent and the two flow arrays can be reassigned after
 * construction, but label and properties can only be read through the public API. Because the hash
 * includes the mutable values, a node's hash changes when they change, so it should not be changed
 * while it is a key in a hashed collection.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;
using System.Runtime.CompilerServices;

namespace Vallavan.Graph.Procedural
{
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class ProceduralNode : IEquatable<ProceduralNode>, IStructuralEquatable, IComparable<ProceduralNode>, IComparable, IStructuralComparable
    {
        internal ProceduralNodeLabel nodeLabel;
        internal ImmutableArray<ProceduralNodeProperty> nodeProperties;
        public FSharpOption<int> parentId;
        public ImmutableArray<int> inboundFlowIds;
        public ImmutableArray<int> outboundFlowIds;

        public ProceduralNodeLabel Label => nodeLabel;
        public ImmutableArray<ProceduralNodeProperty> Properties => nodeProperties;
        public FSharpOption<int> Parent { get => parentId; set => parentId = value; }
        public ImmutableArray<int> InboundFlow { get => inboundFlowIds; set => inboundFlowIds = value; }
        public ImmutableArray<int> OutboundFlow { get => outboundFlowIds; set => outboundFlowIds = value; }

        /// <summary>
        /// Keeps every field and property of this type from being removed by the .NET trimmer, so
        /// reflection-based code such as the "%+A" formatter can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProceduralNode))]
        public ProceduralNode(ProceduralNodeLabel label, ImmutableArray<ProceduralNodeProperty> properties,
            FSharpOption<int> parent, ImmutableArray<int> inboundFlow, ImmutableArray<int> outboundFlow)
        {
            nodeLabel = label;
            nodeProperties = properties;
            parentId = parent;
            inboundFlowIds = inboundFlow;
            outboundFlowIds = outboundFlow;
        }

        /// <summary>
        /// "%+A" prints the record in F# structured form, listing each field by name, including
        /// non-public ones.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProceduralNode, string>>(
                new PrintfFormat<FSharpFunc<ProceduralNode, string>, Unit, string, string, ProceduralNode>("%+A")).Invoke(this);
        /// <summary>
        /// Null sorts before any non-null node, and two nulls compare equal. Only non-null pairs
        /// reach CompareNodes.
        /// </summary>
        public int CompareTo(ProceduralNode obj) => this is null ? (obj is null ? 0 : -1) : (obj is null ? 1 : App.Comparison.ProceduralNodeComparisons.CompareNodes(this, obj, null));
        /// <summary>
        /// The cast throws InvalidCastException for any non-node argument. A null argument casts to
        /// null and yields 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((ProceduralNode)obj);
        public int CompareTo(object obj, IComparer comp) =>
          this is null ? (((ProceduralNode)obj) is null ? 0 : -1) : (((ProceduralNode)obj) is null ? 1 : App.Comparison.ProceduralNodeComparisons.CompareNodesWithComparer(comp, this, (ProceduralNode)obj, null));
        /// <summary>
        /// Mixes the field hashes in reverse declaration order: outbound flow, inbound flow,
        /// parent, properties, then the label's integer value. Each step adds the previous total
        /// shifted left by 6 and right by 2. For example, the first step starts from 0, so it gives
        /// just the constant plus the outbound-flow hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is null) return 0;
            // Intermediate sums may exceed int range and are meant to wrap rather than throw.
            unchecked
            {
                var num = 0;
                num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, OutboundFlow) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, InboundFlow) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, Parent) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (GenericHashWithComparerIntrinsic(comp, Properties) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (((int)Label) + ((num << 6) + (num >> 2)));
                return num;
            }
        }
        /// <summary>
        /// Uses F#'s default generic equality comparer, so this hash agrees with Equals(object).
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        public bool Equals(ProceduralNode obj, IEqualityComparer comp)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    // The label is compared first because it is the cheapest check. The chained &&
                    // then stops at the first collection or option that differs.
                    if (Label == obj.Label)
                    {
                        return (GenericEqualityWithComparerIntrinsic(comp, Properties, obj.Properties)) && (GenericEqualityWithComparerIntrinsic(comp, Parent, obj.Parent)) && (GenericEqualityWithComparerIntrinsic(comp, InboundFlow, obj.InboundFlow)) && (GenericEqualityWithComparerIntrinsic(comp, OutboundFlow, obj.OutboundFlow));
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Two null references count as equal.
                return obj is null;
            }
        }
        /// <summary>
        /// Anything that is not a ProceduralNode, null included, is unequal rather than an error.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => (obj is ProceduralNode && obj is not null) ? Equals((ProceduralNode)obj, comp) : false;

        /// <summary>
        /// Replaces any existing parent and also changes the hash code.
        /// </summary>
        public void SetParent(int parentId) => Parent = FSharpOption<int>.Some(parentId);

        public bool IsUserAction => Typex_NodeLabel_Classification.IsPageOperationLabel((NodeLabel)Label);

        public bool IsRimd => Typex_NodeLabel_Classification.RimdOperationOf((NodeLabel)Label).IsSome;

        /// <summary>
        /// The same pattern is used by NameProperty, LocalKeyProperty and NoProperty: each unwraps
        /// its Try counterpart and throws a plain Exception when the property is absent.
        /// </summary>
        public Guid IdProperty => TryIdProperty is { IsSome: true } value ? value.Value : throw new Exception("No Id property found on this node");

        public string NameProperty => TryNameProperty is { IsSome: true } value ? value.Value : throw new Exception("No Name property found on this node");

        public int LocalKeyProperty => TryLocalKeyProperty is { IsSome: true } value ? value.Value : throw new Exception("No LocalKey property found on this node");

        public bool IsEventPublisher => Vallavan.Basis.Block.exists<ProceduralNodeProperty>(GraphServerAsync.ProceduralGraphHelpers.PropertyPredicate.Instance, Properties);

        public bool IsEventSubscriber => Vallavan.Basis.Block.exists<ProceduralNodeProperty>(GraphServerAsync.ProceduralGraphHelpers.PropertyPredicateAlt.Instance, Properties);

        /// <summary>
        /// Returns the item of the first CommitBehavior property in list order, so later duplicates
        /// are ignored. An empty list gives ValueNone.
        /// </summary>
        public FSharpValueOption<CommitBehavior> TryCommitBehaviorProperty
        {
            get
            {
                foreach (var prop in Properties)
                {
                    if (prop is ProceduralNodeProperty.CommitBehavior cb) return FSharpValueOption<CommitBehavior>.NewValueSome(cb.item);
                }
                return FSharpValueOption<CommitBehavior>.ValueNone;
            }
        }

        public int NoProperty => TryNoProperty is { IsSome: true } value ? value.Value : throw new Exception("No No property found on this node");

        /// <summary>
        /// Matches the comparer overload but uses F#'s default generic equality for the collection
        /// and option fields.
        /// </summary>
        public bool Equals(ProceduralNode obj)
        {
            if (this is not null)
            {
                if (obj is not null)
                {
                    if (Label == obj.Label)
                    {
                        return (GenericEqualityERIntrinsic(Properties, obj.Properties)) && (GenericEqualityERIntrinsic(Parent, obj.Parent)) && (GenericEqualityERIntrinsic(InboundFlow, obj.InboundFlow)) && (GenericEqualityERIntrinsic(OutboundFlow, obj.OutboundFlow));
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj is null;
            }
        }
        /// <summary>
        /// Delegates to the typed Equals, so it stays consistent with GetHashCode().
        /// </summary>
        public sealed override bool Equals(object obj) => (obj is ProceduralNode && obj is not null) ? Equals((ProceduralNode)obj) : false;
    }
}
