/*
 * Answers dependency questions over a graph whose edges run from integer source ids to
 * ObjectGraphNode targets, with each edge labelled by an ObjectDependencyKind.
 * ObjectDependencyGraph keeps the edges twice in frozen nested lookups: forward by source then
 * kind, and backward by target then kind. Lookups, set builders, degree counts, a topological sort
 * and transitive closures read whichever direction fits, and the walks are delegated to the
 * DependencyGraphSequences and GraphTraversal helpers. The two equality comparers decide when two
 * usings or two usages count as the same inside the sets those queries return.
 * ObjectDependencyGraphBuilderOptions bundles the node comparer, the reference comparer and the
 * node formatter as one record.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Graph;
using Vallavan.Syntax;
using App.NameResolution;
using App.Comparison;

namespace Vallavan.Index
{
  /// <summary>object graph using equality comparer value</summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::Microsoft.FSharp.Core.Sealed]
  public sealed partial class ObjectGraphUsingEqualityComparer : global::System.Collections.Generic.EqualityComparer<global::Vallavan.Index.ObjectGraphUsing>
  {
    /// <summary>
    /// Compares TargetNode values inside Equals and GetHashCode, so both methods stay consistent
    /// only if this comparer's own Equals and GetHashCode agree.
    /// </summary>
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> nodeComparer;

    /// <summary>object graph using equality comparer value</summary>
    internal static global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsing> instance;

    /// <summary>
    /// Read through Volatile.Read by Instance, which needs a value of at least 2 before it hands
    /// out the shared comparer.
    /// </summary>
    internal static int staticInitState;

    /// <summary>object graph using equality comparer value</summary>
    public static global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsing> Instance
    {
      // Reading Instance before the state reaches 2 goes to FailStaticInit instead of returning a
      // comparer that may not be ready.
      get
      {
       if (global::System.Threading.Volatile.Read(ref global::Vallavan.Index.ObjectGraphUsingEqualityComparer.staticInitState) < 2)
        {
         global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
       return global::Vallavan.Index.ObjectGraphUsingEqualityComparer.instance;
      }
    }

    /// <summary>object graph using equality comparer value</summary>
    public static global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsing> New([global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode>> nodeEqualityComparer)
    {
      // Each call builds a separate comparer; the optional node comparer is handed straight to the
      // constructor, and None arrives as a null FSharpOption.
      return new global::Vallavan.Index.ObjectGraphUsingEqualityComparer(nodeEqualityComparer);
    }

    /// <summary>
    /// Two usings are equal only when their UsageKind matches and nodeComparer treats their targets
    /// as equal; the kind test runs first, so targets are compared only when the kinds already
    /// agree.
    /// </summary>
    public override bool Equals(global::Vallavan.Index.ObjectGraphUsing x, global::Vallavan.Index.ObjectGraphUsing y)
    {
      if ((x.UsageKind == y.UsageKind))
       {
        return (this).nodeComparer.Equals(x.TargetNode, y.TargetNode);
       }
      else
       {
        return false;
       }
    }

    /// <summary>
    /// Hashes the same two parts that Equals checks, using the node comparer's hash for the target,
    /// so usings that are equal get equal hashes.
    /// </summary>
    public override int GetHashCode(global::Vallavan.Index.ObjectGraphUsing x)
    {
      return global::System.HashCode.Combine<global::Vallavan.Index.ObjectDependencyKind, int>(x.UsageKind, (this).nodeComparer.GetHashCode(x.TargetNode));
    }

    /// <summary>
    /// Loading this type writes 0 into the shared DependencyGraphSequences.Version and then reads
    /// it back, so the first use of either comparer class sets that value.
    /// </summary>
    static ObjectGraphUsingEqualityComparer()
    {
      global::App.NameResolution.DependencyGraphSequences.Version = 0;
      _ = global::App.NameResolution.DependencyGraphSequences.Version;
    }
  }

  /// <summary>object graph usage equality comparer value</summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::Microsoft.FSharp.Core.Sealed]
  public sealed class ObjectGraphUsageEqualityComparer : global::System.Collections.Generic.EqualityComparer<global::Vallavan.Index.ObjectGraphUsage>
  {
    /// <summary>object graph usage equality comparer value</summary>
    internal static global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsage> instance;

    /// <summary>
    /// Instance accepts any value of 1 or more, which is a lower bar than the value of 2 that the
    /// using comparer checks.
    /// </summary>
    internal static int staticInitState;

    /// <summary>object graph usage equality comparer value</summary>
    public static global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsage> Instance
    {
      get
      {
       if (global::System.Threading.Volatile.Read(ref global::Vallavan.Index.ObjectGraphUsageEqualityComparer.staticInitState) < 1)
        {
         global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
        }
       return global::Vallavan.Index.ObjectGraphUsageEqualityComparer.instance;
      }
    }

    /// <summary>
    /// Treats two usages as equal when their sourceId and dependencyKind match, so any other fields
    /// they hold play no part.
    /// </summary>
    public override bool Equals(global::Vallavan.Index.ObjectGraphUsage x, global::Vallavan.Index.ObjectGraphUsage y)
    {
      if ((x.sourceId == y.sourceId))
       {
        return (x.dependencyKind == y.dependencyKind);
       }
      else
       {
        return false;
       }
    }

    /// <summary>
    /// Combines the same two fields that Equals compares; for example, two usages from source 7
    /// with the same kind share one hash and one set slot.
    /// </summary>
    public override int GetHashCode(global::Vallavan.Index.ObjectGraphUsage x)
    {
      return global::System.HashCode.Combine<int, global::Vallavan.Index.ObjectDependencyKind>(x.sourceId, x.dependencyKind);
    }

    /// <summary>
    /// Does the same write and read of DependencyGraphSequences.Version as the other comparer's
    /// static constructor.
    /// </summary>
    static ObjectGraphUsageEqualityComparer()
    {
      global::App.NameResolution.DependencyGraphSequences.Version = 0;
      _ = global::App.NameResolution.DependencyGraphSequences.Version;
    }
  }

  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
  [global::Microsoft.FSharp.Core.Sealed]
  public sealed partial class ObjectDependencyGraph
  {
    /// <summary>
    /// Supplies nodeComparer for the node sets built by UsingsAsNodeSet, for the visited set in
    /// TopologicalSort and for the instance TransitiveClosure overloads.
    /// </summary>
    internal global::Vallavan.Index.ObjectDependencyGraphOptions options;

    /// <summary>
    /// Used by UsingsAsSet to merge usings that have the same kind and an equal target.
    /// </summary>
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsing> objectGraphUsingEqualityComparer;

    /// <summary>
    /// Used by UsagesAsSet to merge usages that have the same source id and kind.
    /// </summary>
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphUsage> objectGraphUsageEqualityComparer;

    /// <summary>
    /// Forward index from source id to dependency kind to the set of target nodes; Contains and
    /// every Usings query read it.
    /// </summary>
    internal global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>> usings;

    /// <summary>
    /// Reverse index from target node to dependency kind to the set of source ids, which lets the
    /// Usages queries and inbound counts work without scanning every source.
    /// </summary>
    internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectGraphNode, global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<int>>> usages;

    /// <summary>
    /// Returned as it is by Triples and mapped lazily by GeneralizedTriples, so both see the same
    /// sequence of edges.
    /// </summary>
    internal global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphTriple> usingsTriples;

    /// <summary>
    /// Does two dictionary lookups and then one set membership test; if the source or the kind is
    /// missing it returns false at once and never throws.
    /// </summary>
    public bool Contains(int source, global::Vallavan.Index.ObjectDependencyKind dependency, global::Vallavan.Index.ObjectGraphNode target)
    {
      global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>> matchValue;
      global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>> dependencies = null;
      matchValue = (this).usings.TryGetValue(source, out dependencies)
                 ? global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>>.NewValueSome(dependencies)
                 : global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>>.ValueNone;
      // Tag 1 is ValueSome, which means the source has at least one outgoing kind.
      if (matchValue.Tag == (1))
       {
        var tripleDependencies = matchValue.Item;
        global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>> matchValue_1;
        global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> targets = null;
        matchValue_1 = tripleDependencies.TryGetValue(dependency, out targets)
                      ? global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>.NewValueSome(targets)
                      : global::Microsoft.FSharp.Core.FSharpValueOption<global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode>>.ValueNone;
        // For example, with usings {5: {K: {n}}}, Contains(5, K, n) reaches this point and tests n
        // against the set, while Contains(6, K, n) or a kind other than K returns false earlier.
        if (matchValue_1.Tag == (1))
         {
          var targetSet = matchValue_1.Item;
          // Membership uses whatever comparer the frozen target set was built with.
          return targetSet.Contains(target);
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

    public global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphTriple> Triples
    {
      get
      {
        // Hands back the stored enumerable with no copy, so callers enumerate the graph's own
        // triples.
        return (this).usingsTriples;
      }
    }

    public global::System.Collections.Generic.IEnumerable<global::Vallavan.Basis.Graph.Triple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Index.ObjectDependencyKind>> GeneralizedTriples
    {
      get
      {
        // SeqModule.Map is lazy, so MapTripleToEdge runs again on each edge every time the result
        // is enumerated.
        return global::Microsoft.FSharp.Collections.SeqModule.Map<global::Vallavan.Index.ObjectGraphTriple, global::Vallavan.Basis.Graph.Triple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Index.ObjectDependencyKind>>(global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectGraphTriple, global::Vallavan.Basis.Graph.Triple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Index.ObjectDependencyKind>>.FromConverter(global::App.NameResolution.DependencyGraphSequences.MapTripleToEdge), (this).usingsTriples);
      }
    }

    public global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<int, int>> ObjectSymbolPairs
    {
      get
      {
        // Builds a new F# set on each access; that set orders and merges the id pairs by
        // structural comparison, so a repeated pair appears only once.
        return new global::Microsoft.FSharp.Collections.FSharpSet<global::System.Tuple<int, int>>(global::App.NameResolution.DependencyGraphSequences.EnumerateSymbolicEdges(this));
      }
    }

    public global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphUsing> Usings(int source)
    {
      // Passes the forward index and the source id to a helper sequence, and the result is
      // produced as the caller enumerates it.
      return global::App.NameResolution.DependencyGraphSequences.ObjectUsingSequence(this, source, (this).usings);
    }

    /// <summary>
    /// Unlike Usings, this fully enumerates the usings and returns a set in which entries with
    /// equal kind and target count once.
    /// </summary>
    public global::System.Collections.Generic.IReadOnlySet<global::Vallavan.Index.ObjectGraphUsing> UsingsAsSet(int source)
    {
      var objectGraphUsingEqualityComparer = (this).objectGraphUsingEqualityComparer;
      global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphUsing> xs = Usings(source);
      // CreateRange first builds the set with the default comparer, and WithComparer then rebuilds
      // it with the graph's using comparer, dropping entries that only now compare equal.
      return global::System.Collections.Immutable.ImmutableHashSet.CreateRange<global::Vallavan.Index.ObjectGraphUsing>(xs).WithComparer(objectGraphUsingEqualityComparer);
    }

    /// <summary>
    /// When dependencyType is None, passed as null, no kind is given to the helper sequence; the
    /// later default, null and zero arguments are only the helper's starting values.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode> UsingsAsNodes(int source, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.ObjectDependencyKind> dependencyType)
    {
      return new global::App.NameResolution.DependencyGraphSequences.FilteredNodeSequence(this, source, dependencyType, (this).usings, default(global::Vallavan.Index.ObjectDependencyKind), default(global::Vallavan.Index.ObjectDependencyKind), null, null, null, 0, null);
    }

    public global::System.Collections.Generic.IReadOnlySet<global::Vallavan.Index.ObjectGraphNode> UsingsAsNodeSet(int source, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.ObjectDependencyKind> dependencyType)
    {
      // The set uses the node comparer from the graph options, so two targets that comparer treats
      // as equal become one entry.
      var nodeEqualityComparer = (this).options.nodeComparer;
      // Reads the same forward index as UsingsAsNodes but through DependentNodeSequence rather
      // than FilteredNodeSequence.
      global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode> xs = new global::App.NameResolution.DependencyGraphSequences.DependentNodeSequence(this, source, dependencyType, (this).usings, default(global::Vallavan.Index.ObjectDependencyKind), default(global::Vallavan.Index.ObjectDependencyKind), null, null, null, 0, null);
      return global::System.Collections.Immutable.ImmutableHashSet.CreateRange<global::Vallavan.Index.ObjectGraphNode>(xs).WithComparer(nodeEqualityComparer);
    }

    /// <summary>
    /// Reads the reverse index for target and returns a lazy sequence.
    /// </summary>
    public global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphUsage> Usages(global::Vallavan.Index.ObjectGraphNode target)
    {
      return new global::App.NameResolution.DependencyGraphSequences.TargetUsageSequence(this, target, (this).usages, default(global::Vallavan.Index.ObjectDependencyKind), null, null, 0, default(global::Vallavan.Index.ObjectGraphUsage));
    }

    public global::System.Collections.Generic.IReadOnlySet<global::Vallavan.Index.ObjectGraphUsage> UsagesAsSet(global::Vallavan.Index.ObjectGraphNode target)
    {
      var objectGraphUsageEqualityComparer = (this).objectGraphUsageEqualityComparer;
      // Uses TargetUsageFilterSequence, not the TargetUsageSequence that Usages uses, before the
      // result is reduced to a set.
      global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphUsage> xs = new global::App.NameResolution.DependencyGraphSequences.TargetUsageFilterSequence(this, target, (this).usages, default(global::Vallavan.Index.ObjectDependencyKind), null, null, 0, default(global::Vallavan.Index.ObjectGraphUsage));
      // After WithComparer, usages with the same source id and kind count once, whatever else they
      // hold.
      return global::System.Collections.Immutable.ImmutableHashSet.CreateRange<global::Vallavan.Index.ObjectGraphUsage>(xs).WithComparer(objectGraphUsageEqualityComparer);
    }

    public global::System.Collections.Generic.IEnumerable<int> UsagesAsSymbols(global::Vallavan.Index.ObjectGraphNode target, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.ObjectDependencyKind> dependencyType)
    {
      // Reads the reverse index through DependentIdSequence; the optional kind is passed on to
      // that sequence in the same way as in UsingsAsNodes.
      return new global::App.NameResolution.DependencyGraphSequences.DependentIdSequence(this, target, dependencyType, (this).usages, default(global::Vallavan.Index.ObjectDependencyKind), default(global::Vallavan.Index.ObjectDependencyKind), null, null, null, 0, 0);
    }

    public global::System.Collections.Frozen.FrozenSet<int> UsagesAsSymbolSet(global::Vallavan.Index.ObjectGraphNode target, [global::Microsoft.FSharp.Core.OptionalArgument] global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Index.ObjectDependencyKind> dependencyType)
    {
      // The null comparer makes the frozen set use default int equality, so each source id appears
      // once; the whole sequence is enumerated here.
      return System.Collections.Frozen.FrozenSet.ToFrozenSet<int>(UsagesAsSymbols(target, dependencyType), (global::System.Collections.Generic.IEqualityComparer<int>)null);
    }

    /// <summary>
    /// Adds an inbound count taken from the reverse index to an outbound count taken from the
    /// forward index, and each count is kept or skipped by its flag.
    /// </summary>
    public int DependencyCount(global::Vallavan.Index.ObjectGraphNode node, bool inbound, bool outbound, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, bool> filter)
    {
      int num_output;
      // With inbound false this part is 0, and with both flags false the method returns 0.
      if (inbound)
       {
        var items = (this).usages;
        // SeqModule.Length walks the whole helper sequence, so the cost grows with the number of
        // entries it visits.
        num_output = global::Microsoft.FSharp.Collections.SeqModule.Length<global::Microsoft.FSharp.Core.Unit>(new global::App.NameResolution.DependencyGraphSequences.KindFilterSequence(node, filter, items, default(global::Vallavan.Index.ObjectDependencyKind), null, null, 0, null));
       }
      else
       {
        num_output = (0);
       }
      // Outbound edges are counted only for Symbolic nodes, because the forward index is keyed by
      // the integer they carry; any other kind of node gets an inbound count only.
      if (node is ObjectGraphNode.Symbolic symbolic && outbound)
       {
        var items_1 = (this).usings;
        // For example, a Symbolic node whose inbound sequence yields 2 items and whose outbound
        // sequence yields 3 returns 5 when both flags are set, and 3 when only outbound is set.
        return num_output + global::Microsoft.FSharp.Collections.SeqModule.Length<global::Microsoft.FSharp.Core.Unit>(new global::App.NameResolution.DependencyGraphSequences.FilteredSourceSequence(filter, symbolic.item, items_1, default(global::Vallavan.Index.ObjectDependencyKind), null, null, 0, null));
       }
      return num_output;
    }

    /// <summary>
    /// Has the same shape as the filter overload, but each direction uses a helper sequence that
    /// takes one dependency kind instead of a predicate.
    /// </summary>
    public int DependencyCount(global::Vallavan.Index.ObjectGraphNode node, bool inbound, bool outbound, global::Vallavan.Index.ObjectDependencyKind dependencyType)
    {
      int num_output;
      if (inbound)
       {
        var items = (this).usages;
        num_output = global::Microsoft.FSharp.Collections.SeqModule.Length<global::Microsoft.FSharp.Core.Unit>(new global::App.NameResolution.DependencyGraphSequences.NodeTargetsSequence(this, node, dependencyType, items, null, 0, null));
       }
      else
       {
        num_output = (0);
       }
      // As in the filter overload, only Symbolic nodes can add outbound edges.
      if (node is ObjectGraphNode.Symbolic symbolic && outbound)
       {
        var items_1 = (this).usings;
        return num_output + global::Microsoft.FSharp.Collections.SeqModule.Length<global::Microsoft.FSharp.Core.Unit>(new global::App.NameResolution.DependencyGraphSequences.SourceTargetsSequence(this, dependencyType, symbolic.item, items_1, null, 0, null));
       }
      return num_output;
    }

    public int DependencyCount(global::Vallavan.Index.ObjectGraphNode node, bool inbound, bool outbound)
    {
      var this_1 = this;
      // Passes AcceptAllKinds.Instance in place of a caller's filter and goes to the filter
      // overload.
      return this_1.DependencyCount(node, inbound, outbound, global::App.NameResolution.DependencyGraphSequences.AcceptAllKinds.Instance);
    }

    public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Index.ObjectGraphNode> TopologicalSort(global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode> nodesToSort, global::System.Collections.Generic.IComparer<global::Vallavan.Index.ObjectGraphNode> comparer)
    {
      // Receives nodes in the order the traversal appends them and becomes the basis of the
      // result.
      var list = new global::System.Collections.Generic.List<global::Vallavan.Index.ObjectGraphNode>();
      // Visited set shared with the traversal; it uses the options node comparer so equal nodes
      // are visited once.
      var distinctTargets = new global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>((this.options).nodeComparer);
      // Sorts the inputs with the caller's comparer so the traversal order does not depend on the
      // input order, and SeqModule.Cache makes the sort run only once even though the sequence is
      // read twice.
      global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode> sortedNodesToSort = global::Microsoft.FSharp.Collections.SeqModule.Cache<global::Vallavan.Index.ObjectGraphNode>(global::Microsoft.FSharp.Collections.SeqModule.SortWith<global::Vallavan.Index.ObjectGraphNode>(new global::App.NameResolution.DependencyGraphSequences.NodeXYComparisonFunction(comparer), nodesToSort));
      global::App.Comparison.GraphTraversal.VisitInTopologicalOrder(this, comparer, sortedNodesToSort, distinctTargets, list);
      // Membership in this set uses ObjectGraphNode's default equality and not the options
      // comparer.
      var nodesToSortHashSet = new global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>(sortedNodesToSort);
      // Keeps the traversal order but returns only nodes that were among the inputs, so any other
      // node the traversal appended is dropped.
      return global::System.Collections.Immutable.ImmutableArray.CreateRange<global::Vallavan.Index.ObjectGraphNode>(global::Microsoft.FSharp.Collections.SeqModule.Filter<global::Vallavan.Index.ObjectGraphNode>(new global::App.NameResolution.DependencyGraphSequences.NodeInSetPredicate(nodesToSortHashSet), list));
    }

    /// <summary>
    /// Explores outward from Symbolic(initial), asking transitions for the next nodes, and returns
    /// every node collected in closure.
    /// </summary>
    public static global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> TransitiveClosure(int initial, global::Microsoft.FSharp.Core.FSharpFunc<int, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode>> transitions, global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> equalityComparer)
    {
      // All three working sets use the same comparer, so nodes it treats as equal are handled
      // once.
      var closure = new global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>(equalityComparer);
      var readyToSearch = new global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>(equalityComparer);
      var discovered = new global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>(equalityComparer);
      global::App.Comparison.GraphTraversal.AddToSet(readyToSearch, ObjectGraphNode.NewSymbolic(initial));
      // The loop ends only when ExpandClosureStep leaves readyToSearch empty, so termination
      // depends on that step no longer adding nodes it has already seen.
      while (readyToSearch.Count > 0)
       {
        global::App.Comparison.GraphTraversal.ExpandClosureStep(transitions, closure, readyToSearch, discovered, null);
       }
      // The frozen copy keeps the same comparer, so lookups on the result match how nodes were
      // merged during the search.
      return System.Collections.Frozen.FrozenSet.ToFrozenSet<global::Vallavan.Index.ObjectGraphNode>(closure, equalityComparer);
    }

    public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> TransitiveClosure(int initial, global::Microsoft.FSharp.Core.FSharpFunc<int, global::System.Collections.Generic.IEnumerable<global::Vallavan.Index.ObjectGraphNode>> transitions)
    {
      // Uses the graph's options node comparer to merge nodes.
      return global::Vallavan.Index.ObjectDependencyGraph.TransitiveClosure(initial, transitions, this.options.nodeComparer);
    }

    public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> TransitiveClosure(int initial)
    {
      var this_1 = this;
      // The next step comes from UsingsAsNodesFunction built over this graph, so the search
      // follows the forward index.
      return this_1.TransitiveClosure(initial, new global::App.NameResolution.DependencyGraphSequences.UsingsAsNodesFunction(this));
    }

    public global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> TransitiveProcedureReturnObjectChaining(int initial)
    {
      var this_1 = this;
      // Does the same search as TransitiveClosure(initial), but the next step comes from
      // UsagesOfSymbolFunction built over this graph.
      return this_1.TransitiveClosure(initial, new global::App.NameResolution.DependencyGraphSequences.UsagesOfSymbolFunction(this));
    }

    public string Formatted
    {
      get
      {
        var formatReference = global::App.NameResolution.DependencyGraphSequences.ReferenceFormatter.Instance;
        var this_1 = this;
        // Builds a curried formatter with three string arguments; for example, the arguments a, k
        // and b give "[a]  ====(k)===>  [b]".
        var f = global::Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>>>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, global::Microsoft.FSharp.Core.FSharpFunc<string, string>>>, global::Microsoft.FSharp.Core.Unit, string, string, global::System.Tuple<string, string, string>>("[%s]  ====(%s)===>  [%s]"));
        // The graph's own FormatDependencyGraphAs receives that formatter wrapped in
        // StringFunctionCurryOuter together with the shared reference formatter.
        return this_1.FormatDependencyGraphAs(new global::App.NameResolution.DependencyGraphSequences.StringFunctionCurryOuter(f), formatReference);
      }
    }

    /// <summary>
    /// Returns true whatever arguments it is given.
    /// </summary>
    internal bool acceptsTriple<a, b, c>(a arg1, b arg2, c arg3)
    {
      return true;
    }

    internal global::System.Collections.Generic.IReadOnlySet<T> toReadOnlySet<T>(global::System.Collections.Generic.IEqualityComparer<T> comparer, global::System.Collections.Generic.IEnumerable<T> xs)
    {
      // Builds the set with the default comparer and then rebuilds it with the given comparer, the
      // same approach that UsingsAsSet and UsagesAsSet take.
      return System.Collections.Immutable.ImmutableHashSet.CreateRange<T>(xs).WithComparer(comparer);
    }
  }

  /// <summary>
  /// Immutable record of the three values passed to its constructor; no member shown here changes
  /// them afterwards.
  /// </summary>
  [global::System.Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
  public sealed class ObjectDependencyGraphBuilderOptions
  {
    /// <summary>
    /// Hidden from the debugger view; NodeEqualityComparer and bbq both return it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> nodeComparer;

    /// <summary>
    /// Comparer for ObjectReference values, available only through ObjectReferenceEqualityComparer.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Syntax.ObjectReference> referenceComparer;

    /// <summary>The node comparer (the frozen node sets of the graph use it).</summary>
    internal global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> bbq => this.nodeComparer;

    /// <summary>
    /// Takes a node paired with an optional flag and returns a formattable reference; FormatNode
    /// exposes it.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Microsoft.FSharp.Core.FSharpOption<bool>>, global::Vallavan.Syntax.IFormattableObjectReference> nodeFormatter;

    /// <summary>
    /// The mapping index 0 matches the first constructor parameter, and indexes 1 and 2 below
    /// follow the same constructor order.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> NodeEqualityComparer
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.nodeComparer;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
    public global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Syntax.ObjectReference> ObjectReferenceEqualityComparer
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.referenceComparer;
      }
    }

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
    public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Microsoft.FSharp.Core.FSharpOption<bool>>, global::Vallavan.Syntax.IFormattableObjectReference> FormatNode
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get
      {
        return this.nodeFormatter;
      }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Index.ObjectDependencyGraphBuilderOptions))]
    public ObjectDependencyGraphBuilderOptions(global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Index.ObjectGraphNode> nodeEqualityComparer, global::System.Collections.Generic.IEqualityComparer<global::Vallavan.Syntax.ObjectReference> objectReferenceEqualityComparer, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Microsoft.FSharp.Core.FSharpOption<bool>>, global::Vallavan.Syntax.IFormattableObjectReference> formatNode)
    {
      // Each argument is stored as it is given, with no null check.
      this.nodeComparer = nodeEqualityComparer;
      this.referenceComparer = objectReferenceEqualityComparer;
      this.nodeFormatter = formatNode;
    }

    public override string ToString()
    {
      // The %+A format prints the record's fields in F# structured form, and each call builds a
      // new string.
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyGraphBuilderOptions, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyGraphBuilderOptions, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Index.ObjectDependencyGraphBuilderOptions>("%+A")).Invoke(this);
    }
  }
}
