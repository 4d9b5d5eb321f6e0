/*
 * Holds an immutable procedural graph as a record pairing a node model with nested integer index
 * maps, and builds that model through a writer. ProceduralGraphWriter receives node and edge
 * events through ICodeGraphWriter: StartWriteNode reserves an id, WriteProperty calls collect
 * typed properties, and StopWriteNode passes the finished node to ProceduralModelBuilder, which
 * keeps nodes in a concurrent dictionary keyed by id. Each edge either becomes a flow in the
 * builder or sets a child's parent, so the nodes it touches must be stored first. ProceduralGraph
 * and ProceduralModel compare field by field with F# structural equality and hashing, and
 * ProceduralModel also orders by nodes, then by commit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Index.Symbol;

namespace Vallavan.Graph.Procedural;

/// <summary>
/// Value-equal record; two graphs are equal only when both the model and the nested index map
/// compare equal.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProceduralGraph :
    IEquatable<global::Vallavan.Graph.Procedural.ProceduralGraph>,
    IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ProceduralModel graphModel;

    /// <summary>
    /// Two-level frozen map from int keys to int-to-int maps; it takes part in equality and hashing
    /// alongside the model.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FrozenDictionary<int, FrozenDictionary<int, int>> declarationIndexMap;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ProceduralModel Model
    {
        [DebuggerNonUserCode]
        get
        {
            return graphModel;
        }
    }

    /// <summary>
    /// Second internal path to the same model field, so it and Model always return the same
    /// reference.
    /// </summary>
    internal ProceduralModel bxl => graphModel;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FrozenDictionary<int, FrozenDictionary<int, int>> DeclarationIndices
    {
        [DebuggerNonUserCode]
        get
        {
            return declarationIndexMap;
        }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProceduralGraph))]
    public ProceduralGraph(ProceduralModel model, FrozenDictionary<int, FrozenDictionary<int, int>> declarationIndices)
    {
        graphModel = model;
        declarationIndexMap = declarationIndices;
    }

    public override string ToString()
    {
        // F#'s %+A format prints the record with its field names.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ProceduralGraph, string>, Unit, string, string, ProceduralGraph>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Mixes the map hash first, then the model hash; each step adds a fixed constant, the field
    /// hash and the previous value shifted left 6 and right 2, so on the first step, with a at 0,
    /// the shifts add nothing. Swapping the two steps would change the hash value.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int a = 0;
            a = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, declarationIndexMap)) + ((a << 6) + (a >> 2));
            a = (-1640531527 + ((ProceduralModel)this.graphModel).GetHashCode(comp)) + ((a << 6) + (a >> 2));
            return a;
        }
        else
        {
            return 0;
        }
    }

    public sealed override int GetHashCode()
    {
        // Routes through the comparer overload with F#'s generic equality comparer, so both hash
        // entry points give the same result.
        IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
        return GetHashCode(genericEqualityComparer);
    }

    /// <summary>
    /// Checks the model first and compares the maps only when the models match; a null argument
    /// yields false.
    /// </summary>
    public bool Equals(ProceduralGraph obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                ProceduralModel a = graphModel;
                ProceduralModel b = obj.graphModel;
                if (a.Equals(b, comp))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, declarationIndexMap, ((ProceduralGraph)obj).declarationIndexMap);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    /// <summary>
    /// Any argument that is not a ProceduralGraph, null included, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        ProceduralGraph a = obj as ProceduralGraph;
        if (a != null)
        {
            return Equals(a, comp);
        }

        return false;
    }

    /// <summary>
    /// Returns the ids that FindObjectExtensions reports for the object, followed by the object id
    /// itself as the last item; e.g. with extensions 12 and 15 for object 7 the sequence is 12, 15,
    /// 7.
    /// </summary>
    [CompilationArgumentCounts(new[] { 1, 1 })]
    internal IEnumerable<int> ExtendedObjectSet(WorkspaceSymbolIndex symbols, int alObject)
    {
        IEnumerable<int> a = SeqModule.Singleton(alObject);
        return SeqModule.Append(symbols.FindObjectExtensions(alObject), a);
    }

    /// <summary>
    /// Same field order as the comparer overload, but uses F#'s ER generic equality instead of a
    /// caller-supplied comparer.
    /// </summary>
    public bool Equals(ProceduralGraph obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (graphModel.Equals(obj.graphModel))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(declarationIndexMap, ((ProceduralGraph)obj).declarationIndexMap);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
        ProceduralGraph a = obj as ProceduralGraph;
        if (a != null)
        {
            return Equals(a);
        }

        return false;
    }
}

/// <summary>
/// Record of the node array and an optional commit node id; equality, hashing and ordering all use
/// both fields.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ProceduralModel :
    IEquatable<global::Vallavan.Graph.Procedural.ProceduralModel>,
    IStructuralEquatable,
    IComparable<global::Vallavan.Graph.Procedural.ProceduralModel>,
    IComparable,
    IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal ImmutableArray<ProceduralNode> nodeArray;

    /// <summary>
    /// A null option here means no commit node is set, which IsCommit relies on.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<int> commitId;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ImmutableArray<ProceduralNode> Nodes
    {
        [DebuggerNonUserCode]
        get
        {
            return nodeArray;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<int> Commit
    {
        [DebuggerNonUserCode]
        get
        {
            return commitId;
        }
    }

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ProceduralModel))]
    public ProceduralModel(ImmutableArray<ProceduralNode> nodes, FSharpOption<int> commit)
    {
        nodeArray = nodes;
        commitId = commit;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ProceduralModel, string>, Unit, string, string, ProceduralModel>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by node array first and uses the commit id only to break a tie; null sorts before any
    /// instance. A nonzero element comparison is returned unchanged rather than reduced to -1 or 1.
    /// </summary>
    public int CompareTo(ProceduralModel obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int a = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, nodeArray, ((ProceduralModel)obj).nodeArray);
                if (a < 0)
                {
                    return a;
                }

                if (a > 0)
                {
                    return a;
                }

                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, commitId, ((ProceduralModel)obj).commitId);
            }

            return 1;
        }
        else
        {
            if (obj != null)
            {
                return -1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Direct cast, so an argument of another type throws InvalidCastException instead of producing
    /// an ordering.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((ProceduralModel)obj);
    }

    /// <summary>
    /// Same ordering as CompareTo(ProceduralModel), but passes the given comparer down to both
    /// field comparisons.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        ProceduralModel a = (ProceduralModel)obj;
        if (this != null)
        {
            if ((ProceduralModel)obj != null)
            {
                int a2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, nodeArray, a.nodeArray);
                if (a2 < 0)
                {
                    return a2;
                }

                if (a2 > 0)
                {
                    return a2;
                }

                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, commitId, a.commitId);
            }

            return 1;
        }
        else
        {
            if ((ProceduralModel)obj != null)
            {
                return -1;
            }

            return 0;
        }
    }

    /// <summary>
    /// Hashes commit first, then nodes, with the same shift-and-add mixing as ProceduralGraph;
    /// equality reads the fields in the other order, and since both use every field, equal models
    /// still hash alike.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int a = 0;
            a = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, commitId)) + ((a << 6) + (a >> 2));
            a = (-1640531527 + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, nodeArray)) + ((a << 6) + (a >> 2));
            return a;
        }
        else
        {
            return 0;
        }
    }

    public sealed override int GetHashCode()
    {
        IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
        return GetHashCode(genericEqualityComparer);
    }

    /// <summary>
    /// Compares nodes before commit and returns false as soon as one field differs or the argument
    /// is null.
    /// </summary>
    public bool Equals(ProceduralModel obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, nodeArray, ((ProceduralModel)obj).nodeArray))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, commitId, ((ProceduralModel)obj).commitId);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        ProceduralModel a = obj as ProceduralModel;
        if (a != null)
        {
            return Equals(a, comp);
        }

        return false;
    }

    /// <summary>
    /// True only when a commit is set and its id equals nodeId; e.g. commit Some 4 gives true for 4
    /// and false for 5, and with no commit every id gives false.
    /// </summary>
    public bool IsCommit(int nodeId)
    {
        FSharpOption<int> a = commitId;
        if (a != null)
        {
        }
        else
        {
            return false;
        }

        FSharpOption<int> a2 = a;
        return a2.Value == nodeId;
    }

    public bool Equals(ProceduralModel obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(nodeArray, ((ProceduralModel)obj).nodeArray))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(commitId, ((ProceduralModel)obj).commitId);
                }

                return false;
            }

            return false;
        }

        return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
        ProceduralModel a = obj as ProceduralModel;
        if (a != null)
        {
            return Equals(a);
        }

        return false;
    }
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class ProceduralModelBuilder
{
    /// <summary>
    /// Exposed through NodeIds.
    /// </summary>
    internal NodeIdGenerator nodeIds;
    /// <summary>
    /// Nodes keyed by id; AddParentChild and the writer's edge handling change a stored node's
    /// Parent in place, so a node must be added before it appears as a child.
    /// </summary>
    internal ConcurrentDictionary<int, ProceduralNode> nodeMap;
    internal FSharpOption<int> commitNode;
    internal ConcurrentDictionary<int, List<int>> outboundFlows;
    internal ConcurrentDictionary<int, List<int>> inboundFlows;
    internal Func<int, List<int>> newFlows;

    public NodeIdGenerator NodeIds
    {
        get
        {
            return nodeIds;
        }
    }

    /// <summary>
    /// Replaces any node already stored under id; the new node starts with no parent and empty
    /// arrays, so a parent set earlier for that id is lost.
    /// </summary>
    public void AddNode(int id, ProceduralNodeLabel label, ImmutableArray<ProceduralNodeProperty> properties)
    {
        nodeMap[id] = (ProceduralNode)new global::Vallavan.Graph.Procedural.ProceduralNode(label, properties, null, ImmutableArray<int>.Empty, ImmutableArray<int>.Empty);
    }

    /// <summary>
    /// Reading nodeMap[childId] throws KeyNotFoundException when the child was never added; the
    /// parent id is not looked up.
    /// </summary>
    public void AddParentChild(int parentId, int childId)
    {
        nodeMap[childId].Parent = FSharpOption<int>.Some(parentId);
    }
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public partial class ProceduralGraphWriter : ICodeGraphWriter
{
    internal NodeIdGenerator nodeIds;
    internal ProceduralModelBuilder builder;
    /// <summary>
    /// Set by StartWriteNode and reset by StopWriteNode; StopWriteNode reads its Value, so
    /// StartWriteNode must run first.
    /// </summary>
    internal FSharpValueOption<int> currentNodeId;
    internal FSharpValueOption<NodeLabel> currentNodeLabel;
    /// <summary>
    /// Collects the properties of the node being written; cleared after each StopWriteNode so
    /// consecutive nodes never share entries.
    /// </summary>
    internal ImmutableArray<ProceduralNodeProperty>.Builder properties;

    /// <summary>
    /// Atomically increments the generator's counter and uses the new value as the node id, so with
    /// nextId at 4 the node gets 5 even when other threads use the same generator.
    /// </summary>
    void Vallavan.Graph.ICodeGraphWriter.StartWriteNode(NodeLabel label)
    {
        int a;
        NodeIdGenerator b = nodeIds;
        a = Interlocked.Increment(ref b.nextId);
        currentNodeId = FSharpValueOption<int>.NewValueSome(a);
        currentNodeLabel = FSharpValueOption<NodeLabel>.NewValueSome(label);
    }

    /// <summary>
    /// Converts one property by name, casting value to the type that name implies, e.g. int for
    /// LocalKey and No and Guid for Id; a value of another type throws InvalidCastException, and
    /// names with no case here are ignored.
    /// </summary>
    void Vallavan.Graph.ICodeGraphWriter.WriteProperty(NodePropertyName name, object value)
    {
        switch (name)
        {
        case NodePropertyName.LocalKey:
        {
            properties.Add(ProceduralNodeProperty.NewLocalKey((int)value));
            return;
        }
        case NodePropertyName.Name:
        {
            // A Name is added only when TryFindNameIndex reports no existing name entry; otherwise
            // the earlier name is kept.
            FSharpValueOption<int> a = App.Comparison.PropertySearch.TryFindNameIndex(this, null);
            if (a.IsNone)
            {
                properties.Add(ProceduralNodeProperty.NewName((string)value));
                return;
            }

            return;
        }
        case NodePropertyName.No:
        {
            properties.Add(ProceduralNodeProperty.NewNo((int)value));
            return;
        }
        case NodePropertyName.Id:
        {
            properties.Add(ProceduralNodeProperty.NewId((Guid)value));
            return;
        }
        case NodePropertyName.ProcedureName:
        {
            // Unlike Name, ProcedureName overwrites the name entry at the index TryFindNameIndex
            // returns, and adds one only when none is found.
            FSharpValueOption<int> a = App.Comparison.PropertySearch.TryFindNameIndex(this, null);
            if (a.IsNone)
            {
                properties.Add(ProceduralNodeProperty.NewName((string)value));
                return;
            }

            properties[a.Item] = ProceduralNodeProperty.NewName((string)value);
            return;
        }
        case NodePropertyName.ProcedureKind:
        {
            // The string is converted with the parse function of the matching NodePropertyValues
            // module before it is stored.
            properties.Add(ProceduralNodeProperty.NewProcedureKind(NodePropertyValues.ProcedureKind.parse((string)value)));
            return;
        }
        case NodePropertyName.CommitBehavior:
        {
            properties.Add(ProceduralNodeProperty.NewCommitBehavior(NodePropertyValues.CommitBehavior.parse((string)value)));
            return;
        }
        }
    }

    /// <summary>
    /// Snapshots the collected properties with ToImmutable before Clear so the stored node keeps
    /// them, then resets id and label so the next node starts empty, and returns the id so later
    /// edges can refer to it.
    /// </summary>
    int Vallavan.Graph.ICodeGraphWriter.StopWriteNode()
    {
        ProceduralGraphWriter a = this;
        int a2 = currentNodeId.Value;
        ImmutableArray<ProceduralNodeProperty> b = properties.ToImmutable();
        builder.AddNode(a2, a.asProcedural(currentNodeLabel.Value), b);
        currentNodeId = FSharpValueOption<int>.ValueNone;
        currentNodeLabel = FSharpValueOption<NodeLabel>.ValueNone;
        properties.Clear();
        return a2;
    }

    /// <summary>
    /// Flow edges go to the builder; labels in the subtype set make the target the child of the
    /// source by overwriting its Parent, which needs the target already stored; every other label
    /// is dropped.
    /// </summary>
    void Vallavan.Graph.ICodeGraphWriter.StartWriteEdge(int sourceId, EdgeLabel label, int targetId)
    {
        if (label == EdgeLabel.ProceduralFlow)
        {
            builder.AddFlow(sourceId, targetId);
            return;
        }

        if (SemanticMeta.containsSubtypeEdgeLabels.Contains(label))
        {
            ProceduralModelBuilder a = builder;
            a.nodeMap[targetId].Parent = FSharpOption<int>.Some(sourceId);
            return;
        }
    }
}
