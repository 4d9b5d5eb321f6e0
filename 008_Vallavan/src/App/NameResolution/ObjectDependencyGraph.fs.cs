/*
 * Supplies F# function objects and lazy sequences for working with an object dependency graph. The
 * small FSharpFunc classes wrap graph lookups, reference formatting, curried string functions and
 * triple mapping. Two resumable sequences do the traversal: one walks a frozen node→kind→ids map
 * for a single source and yields symbolic nodes reached through return-chain kinds; the other
 * flattens the builder's using map into (source, kind, target) triples. Each sequence stores its
 * position in pc and in its enumerator fields. GenerateNext resumes after the last yielded item,
 * Close disposes any open enumerators innermost first, and GetFreshEnumerator starts a new,
 * independent walk.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using App.Comparison;
using Vallavan.Index;
using Vallavan.Syntax;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace App.NameResolution
{
  internal static partial class DependencyGraphSequences
{
  #nullable disable
  internal sealed partial class NodeInSetPredicate : FSharpFunc<ObjectGraphNode, bool>
  {
    /// <summary>
    /// Tests membership in nodesToSortAsSet, which is declared in another part of this class, so
    /// the object can serve as a node filter.
    /// </summary>
    public override bool Invoke(ObjectGraphNode node)
    {
      return this.nodesToSortAsSet.Contains(node);
    }
  }

  [Serializable]
  internal sealed partial class UsingsAsNodesFunction : FSharpFunc<int, IEnumerable<ObjectGraphNode>>
  {
    /// <summary>
    /// The graph whose UsingsAsNodes answers each call; it is shared by every invocation of this
    /// function.
    /// </summary>
    public ObjectDependencyGraph @this;

    /// <summary>
    /// Passes the id unchanged with null as the second argument and returns whatever sequence
    /// UsingsAsNodes produces for it.
    /// </summary>
    public override IEnumerable<ObjectGraphNode> Invoke(int node)
    {
      return this.@this.UsingsAsNodes(node, null);
    }
  }

  /// <summary>
  /// Lazily yields ObjectGraphNode.NewSymbolic(id) for each id stored under source in graph, but
  /// only for kinds that GraphTraversal.IsReturnChainKind accepts. For example, source maps kindA
  /// to {1, 2} and kindB to {3}, with only kindA a return-chain kind: the sequence yields Symbolic
  /// 1 and Symbolic 2, in the frozen dictionary's enumeration order.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class DependentNodeSequence2 : GeneratedSequenceBase<ObjectGraphNode>
  {
    /// <summary>
    /// Read-only node→kind→ids map; this sequence only looks up source in it and enumerates the
    /// result.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectGraphNode source;
    /// <summary>
    /// Kind of the id set the inner enumerator is walking; it is reset to default once that set is
    /// exhausted.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectDependencyKind currentKind;
    /// <summary>
    /// Outer enumerator over the source's kind→ids entries; it stays open from the first
    /// GenerateNext until the end or Close.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<int> enum0;
    /// <summary>
    /// Resume state: 0 not started, 1 outer enumerator open, 2 inner enumerator just opened, 3
    /// paused after yielding an id, 4 finished.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int pc;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectGraphNode current;

    public DependentNodeSequence2(
      FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph,
      ObjectGraphNode source,
      ObjectDependencyKind currentKind,
      IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>> @enum,
      IEnumerator<int> enum0,
      int pc,
      ObjectGraphNode current)
    {
      this.graph = graph;
      this.source = source;
      this.currentKind = currentKind;
      this.@enum = @enum;
      this.enum0 = enum0;
      this.pc = pc;
      this.current = current;
    }

    public override int GenerateNext(ref IEnumerable<ObjectGraphNode> next)
    {
      int resumeAt = this.pc;
      // A finished sequence returns 0 again without touching enumerators that have already been
      // disposed.
      if (resumeAt == 4)
      {
        this.current = (ObjectGraphNode) null;
        return 0;
      }
      if (resumeAt < 1 || resumeAt > 4)
      {
        FrozenDictionary<ObjectDependencyKind, FrozenSet<int>> kinds;
        // A source missing from the graph gives an empty sequence; nothing was opened, so going
        // straight to 4 leaves nothing to dispose.
        if (!((IReadOnlyDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>>) this.graph).TryGetValue(this.source, out kinds))
        {
          this.pc = 4;
          this.current = (ObjectGraphNode) null;
          return 0;
        }
        this.@enum = ((IEnumerable<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>) kinds).GetEnumerator();
        this.pc = 1;
      }
      // These flags rebuild the loop position from pc, so resuming at 3 re-enters the inner loop
      // at the id after the one last yielded.
      bool outerActive = resumeAt != 1;
      bool innerOpen = resumeAt == 2 || resumeAt == 3;
      bool innerPending = resumeAt == 3;
      while (outerActive)
      {
        if (innerOpen)
        {
          // Ids under a kind that is not a return-chain kind are still consumed, but silently, so
          // the inner set is always drained before the next kind.
          while (innerPending && this.enum0.MoveNext())
          {
            int id = this.enum0.Current;
            if (GraphTraversal.IsReturnChainKind(this.currentKind))
            {
              this.pc = 3;
              this.current = ObjectGraphNode.NewSymbolic(id);
              return 1;
            }
          }
          // The inner set is exhausted, so its enumerator is disposed here; pc drops to 1 so Close
          // will only dispose the outer enumerator.
          this.pc = 1;
          LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.enum0);
          this.enum0 = (IEnumerator<int>) null;
          this.currentKind = default(ObjectDependencyKind);
          innerOpen = false;
        }
        if (this.@enum.MoveNext())
        {
          KeyValuePair<ObjectDependencyKind, FrozenSet<int>> kindIds = this.@enum.Current;
          this.currentKind = kindIds.Key;
          this.enum0 = ((IEnumerable<int>) kindIds.Value).GetEnumerator();
          this.pc = 2;
          innerOpen = true;
          innerPending = true;
        }
        else
          outerActive = false;
      }
      // pc is set before Dispose, so if disposal throws the sequence still counts as finished and
      // cannot be resumed.
      this.pc = 4;
      LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(this.@enum);
      this.@enum = (IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>) null;
      this.current = (ObjectGraphNode) null;
      return 0;
    }

    /// <summary>
    /// Disposes from the current state inward to outward. Each step changes pc before its Dispose,
    /// so a throwing Dispose is not retried, and the loop continues to the outer enumerator.
    /// </summary>
    public override void Close()
    {
      Exception exception = (Exception) null;
      while (this.pc != 4)
      {
        try
        {
          if (this.pc == 2 || this.pc == 3)
          {
            this.pc = 1;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.enum0);
          }
          if (this.pc == 1)
          {
            this.pc = 4;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>>(this.@enum);
          }
          this.pc = 4;
          this.current = (ObjectGraphNode) null;
        }
        catch (Exception ex)
        {
          // Exceptions that are not Exception-derived arrive wrapped and are unwrapped here; when
          // several disposals fail, only the last exception is kept and rethrown after cleanup.
          exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) (object) ex).WrappedException as Exception ?? ex : ex;
        }
      }
      Exception ex1 = exception;
      if (ex1 == null)
        return;
      throw ex1;
    }

    public override bool CheckClose
    {
      get
      {
        // True exactly in the states where an enumerator may be open and Close still has work to
        // do.
        return this.pc == 1 || this.pc == 2 || this.pc == 3;
      }
    }

    [DebuggerNonUserCode]
    public override ObjectGraphNode LastGenerated
    {
      get
      {
        return this.current;
      }
    }

    [DebuggerNonUserCode]
    public override IEnumerator<ObjectGraphNode> GetFreshEnumerator()
    {
      // Only graph and source carry over, with pc 0, so every enumeration starts a separate walk
      // and never shares enumerators with this instance.
      return (IEnumerator<ObjectGraphNode>) new DependentNodeSequence2(this.graph, this.source, default(ObjectDependencyKind), (IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>) null, (IEnumerator<int>) null, 0, (ObjectGraphNode) null);
    }
  }

  [Serializable]
  internal sealed partial class UsagesOfSymbolFunction : FSharpFunc<int, IEnumerable<ObjectGraphNode>>
  {
    public ObjectDependencyGraph @this;

    /// <summary>
    /// Captures the current usages map and the symbolic key at call time; no lookup happens until
    /// the returned sequence is enumerated.
    /// </summary>
    public override IEnumerable<ObjectGraphNode> Invoke(int symbol)
    {
      FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> usages = this.@this.usages;
      ObjectGraphNode key = ObjectGraphNode.NewSymbolic(symbol);
      FrozenDictionary<ObjectGraphNode, FrozenDictionary<ObjectDependencyKind, FrozenSet<int>>> graph = usages;
      ObjectGraphNode source = key;
      ObjectDependencyKind currentKind = default(ObjectDependencyKind);
      return (IEnumerable<ObjectGraphNode>) new DependentNodeSequence2(graph, source, currentKind, (IEnumerator<KeyValuePair<ObjectDependencyKind, FrozenSet<int>>>) null, (IEnumerator<int>) null, 0, (ObjectGraphNode) null);
    }
  }

  /// <summary>
  /// Stateless, so a single shared Instance serves every caller.
  /// </summary>
  [Serializable]
  internal sealed class ReferenceFormatter : FSharpFunc<IFormattableObjectReference, string>
  {
    [DebuggerNonUserCode]
    internal ReferenceFormatter()
    {
    }

    internal static readonly ReferenceFormatter Instance = new ReferenceFormatter();

    /// <summary>Graph dumps name each object in the default format (type, id, name, module).</summary>
    public override string Invoke(IFormattableObjectReference reference) => ObjectReferenceFormat.Default.ToString(reference);
  }

  /// <summary>
  /// Holds the last stage of a curried three-string function; Invoke applies the final argument.
  /// </summary>
  [Serializable]
  internal sealed class StringFunctionWrapper : FSharpFunc<string, string>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, string> innerFunction;

    [DebuggerNonUserCode]
    internal StringFunctionWrapper(FSharpFunc<string, string> innerFunction)
    {
      this.innerFunction = innerFunction;
    }

    public override string Invoke(string value)
    {
      return this.innerFunction.Invoke(value);
    }
  }

  /// <summary>
  /// Middle stage: it applies the second argument and wraps the resulting function, so each partial
  /// application stays an FSharpFunc of this family.
  /// </summary>
  [Serializable]
  internal sealed class StringFunctionCurry : FSharpFunc<string, FSharpFunc<string, string>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, string>> innerFunction;

    [DebuggerNonUserCode]
    internal StringFunctionCurry(FSharpFunc<string, FSharpFunc<string, string>> innerFunction)
    {
      this.innerFunction = innerFunction;
    }

    public override FSharpFunc<string, string> Invoke(string value)
    {
      return new StringFunctionWrapper(this.innerFunction.Invoke(value));
    }
  }

  /// <summary>
  /// Outer stage of the chain. outer.Invoke(a).Invoke(b).Invoke(c) evaluates
  /// innerFunction(a)(b)(c): each stage calls its inner function once and passes the result to the
  /// next wrapper.
  /// </summary>
  [Serializable]
  internal sealed class StringFunctionCurryOuter : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction;

    [DebuggerNonUserCode]
    internal StringFunctionCurryOuter(FSharpFunc<string, FSharpFunc<string, FSharpFunc<string, string>>> innerFunction)
    {
      this.innerFunction = innerFunction;
    }

    public override FSharpFunc<string, FSharpFunc<string, string>> Invoke(string value)
    {
      return new StringFunctionCurry(this.innerFunction.Invoke(value));
    }
  }

  /// <summary>
  /// Turns a triple whose source is a raw id into a graph triple with a symbolic source. For
  /// example, (5, k, N) becomes (Symbolic 5, k, N).
  /// </summary>
  [Serializable]
  internal sealed class SymbolicTripleMapper : FSharpFunc<ObjectGraphTriple, Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>>
  {
    [DebuggerNonUserCode]
    internal SymbolicTripleMapper()
    {
    }

    public override Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind> Invoke(ObjectGraphTriple t)
    {
      return new Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>(ObjectGraphNode.NewSymbolic(t.sourceId), t.dependencyKind, t.targetNode);
    }

    internal static readonly SymbolicTripleMapper Instance = new SymbolicTripleMapper();
  }

  /// <summary>
  /// Same mapping with the direction reversed, so the edge points from the target back to the
  /// symbolic source. For example, (5, k, N) becomes (N, k, Symbolic 5).
  /// </summary>
  [Serializable]
  internal sealed class ReversedSymbolicTripleMapper : FSharpFunc<ObjectGraphTriple, Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>>
  {
    [DebuggerNonUserCode]
    internal ReversedSymbolicTripleMapper()
    {
    }

    public override Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind> Invoke(ObjectGraphTriple t)
    {
      return new Vallavan.Basis.Graph.Triple<ObjectGraphNode, ObjectDependencyKind>(t.targetNode, t.dependencyKind, ObjectGraphNode.NewSymbolic(t.sourceId));
    }

    internal static readonly ReversedSymbolicTripleMapper Instance = new ReversedSymbolicTripleMapper();
  }

  /// <summary>
  /// Lazily flattens builder.usings, a map of id→kind→target nodes, into one ObjectGraphTriple per
  /// target. For example, {5: {k: {A, B}}} yields (5, k, A) and then (5, k, B). The inner
  /// Dictionary and HashSet enumerators read live data, so changing those collections during
  /// enumeration makes MoveNext throw.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class UsingTripleSequence : GeneratedSequenceBase<ObjectGraphTriple>
  {
    /// <summary>
    /// Shared builder; its usings are read only when enumeration starts, not when the sequence is
    /// built.
    /// </summary>
    public ObjectDependencyGraphBuilder builder;
    /// <summary>
    /// Key of the outer entry being flattened; it is reset to 0 once all of that key's kinds are
    /// done.
    /// </summary>
    public int source;
    /// <summary>
    /// Kind of the target set being walked; it is copied into each yielded triple.
    /// </summary>
    public ObjectDependencyKind prop;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>> @enum;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>> enum0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public IEnumerator<ObjectGraphNode> enum1;
    /// <summary>
    /// Resume state: 0 not started, 1 outer open, 2 middle open, 3 inner just opened, 4 paused
    /// after a yield, 5 finished.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int pc;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public ObjectGraphTriple current;

    public UsingTripleSequence(
      ObjectDependencyGraphBuilder builder,
      int source,
      ObjectDependencyKind prop,
      IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>> @enum,
      IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>> enum0,
      IEnumerator<ObjectGraphNode> enum1,
      int pc,
      ObjectGraphTriple current)
    {
      this.builder = builder;
      this.source = source;
      this.prop = prop;
      this.@enum = @enum;
      this.enum0 = enum0;
      this.enum1 = enum1;
      this.pc = pc;
      this.current = current;
    }

    public override int GenerateNext(ref IEnumerable<ObjectGraphTriple> next)
    {
      int resumeAt = this.pc;
      if (resumeAt == 5)
      {
        this.current = (ObjectGraphTriple) null;
        return 0;
      }
      if (resumeAt < 1 || resumeAt > 5)
      {
        this.@enum = ((IEnumerable<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>) this.builder.usings).GetEnumerator();
        this.pc = 1;
      }
      // These flags rebuild the nesting from pc, so a resume at 4 goes straight back to enum1
      // without reopening the outer or middle enumerators.
      bool outerActive = resumeAt != 1;
      bool middleOpen = resumeAt >= 2 && resumeAt <= 4;
      bool middleDone = resumeAt == 2;
      bool innerOpen = resumeAt == 3 || resumeAt == 4;
      bool innerPending = resumeAt == 4;
      while (outerActive)
      {
        if (middleOpen)
        {
          while (!middleDone)
          {
            if (innerOpen)
            {
              if (innerPending && this.enum1.MoveNext())
              {
                ObjectGraphNode target = this.enum1.Current;
                this.pc = 4;
                this.current = new ObjectGraphTriple(this.source, this.prop, target);
                return 1;
              }
              // Target set exhausted: dispose enum1 and clear prop before the next kind of the
              // same source is opened.
              this.pc = 2;
              LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>(this.enum1);
              this.enum1 = (IEnumerator<ObjectGraphNode>) null;
              this.prop = default(ObjectDependencyKind);
              innerOpen = false;
            }
            if (this.enum0.MoveNext())
            {
              KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>> kindTargets = this.enum0.Current;
              this.prop = kindTargets.Key;
              this.enum1 = ((IEnumerable<ObjectGraphNode>) kindTargets.Value).GetEnumerator();
              this.pc = 3;
              innerOpen = true;
              innerPending = true;
            }
            else
              middleDone = true;
          }
          // All kinds of this source are done; pc 1 means only the outer enumerator remains for
          // Close to dispose.
          this.pc = 1;
          LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>(this.enum0);
          this.enum0 = (IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>) null;
          this.source = 0;
          middleOpen = false;
        }
        if (this.@enum.MoveNext())
        {
          KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>> sourceKinds = this.@enum.Current;
          this.source = sourceKinds.Key;
          this.enum0 = ((IEnumerable<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>) sourceKinds.Value).GetEnumerator();
          this.pc = 2;
          middleOpen = true;
          middleDone = false;
        }
        else
          outerActive = false;
      }
      // pc is set to 5 before Dispose so that a throwing disposal still leaves the sequence
      // finished.
      this.pc = 5;
      LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>>(this.@enum);
      this.@enum = (IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>) null;
      this.pc = 5;
      this.current = (ObjectGraphTriple) null;
      return 0;
    }

    /// <summary>
    /// Unwinds inner, then middle, then outer. pc is lowered before each Dispose, so a failure
    /// moves on to the next level instead of repeating; from pc 0 the loop simply marks the
    /// sequence finished.
    /// </summary>
    public override void Close()
    {
      Exception exception = (Exception) null;
      while (this.pc != 5)
      {
        try
        {
          // States 3 and 4 are the only ones with enum1 open.
          if (this.pc != 0 && this.pc != 1 && this.pc != 2)
          {
            this.pc = 2;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<ObjectGraphNode>>((IEnumerator<ObjectGraphNode>) this.enum1);
          }
          if (this.pc == 2)
          {
            this.pc = 1;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>((IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>) this.enum0);
          }
          if (this.pc == 1)
          {
            this.pc = 5;
            LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>>((IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>) this.@enum);
          }
          this.pc = 5;
          this.current = (ObjectGraphTriple) null;
        }
        catch (Exception ex)
        {
          // Unwraps non-Exception throws; only the last failure is rethrown once every level has
          // been disposed.
          exception = ex is RuntimeWrappedException ? ((RuntimeWrappedException) (object) ex).WrappedException as Exception ?? ex : ex;
        }
      }
      Exception ex1 = exception;
      if (ex1 == null)
        return;
      throw ex1;
    }

    public override bool CheckClose
    {
      get
      {
        // Any state other than not started or finished may hold open enumerators.
        return this.pc != 0 && this.pc != 5;
      }
    }

    [DebuggerNonUserCode]
    public override ObjectGraphTriple LastGenerated
    {
      get
      {
        return this.current;
      }
    }

    [DebuggerNonUserCode]
    public override IEnumerator<ObjectGraphTriple> GetFreshEnumerator()
    {
      ObjectDependencyGraphBuilder builder = this.builder;
      int source = 0;
      ObjectDependencyKind prop = default(ObjectDependencyKind);
      // Keeps only the builder reference; source, prop and pc start from their initial values, so
      // each enumeration reads usings anew.
      return (IEnumerator<ObjectGraphTriple>) new UsingTripleSequence(builder, source, prop, (IEnumerator<KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>>>) null, (IEnumerator<KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>>>) null, (IEnumerator<ObjectGraphNode>) null, 0, (ObjectGraphTriple) null);
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class NodeKeySelector
  {
    /// <summary>
    /// Projects a node-keyed builder entry to its node, which fits as the key selector when that
    /// map is frozen.
    /// </summary>
    internal static ObjectGraphNode Invoke(
      KeyValuePair<ObjectGraphNode, Dictionary<ObjectDependencyKind, HashSet<int>>> entry)
    {
      return entry.Key;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class DependencyKindKeySelector
  {
    internal static ObjectDependencyKind Invoke(
      KeyValuePair<ObjectDependencyKind, HashSet<int>> entry)
    {
      return entry.Key;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class ValueToFrozenSetSelector
  {
    /// <summary>
    /// Copies the mutable set into a new FrozenSet with the default int comparer, so later changes
    /// to the HashSet do not reach the frozen copy.
    /// </summary>
    internal static FrozenSet<int> Invoke(KeyValuePair<ObjectDependencyKind, HashSet<int>> entry)
    {
      return entry.Value.ToFrozenSet<int>((IEqualityComparer<int>) null);
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class SymbolKeySelector
  {
    /// <summary>
    /// Projects an id-keyed using entry to its id.
    /// </summary>
    internal static int Invoke(
      KeyValuePair<int, Dictionary<ObjectDependencyKind, HashSet<ObjectGraphNode>>> entry)
    {
      return entry.Key;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal sealed class BuilderCapture
  {
    /// <summary>
    /// Single reference to the builder, held so that it can be passed around as one object.
    /// </summary>
    public ObjectDependencyGraphBuilder builder;

    public BuilderCapture(ObjectDependencyGraphBuilder builder)
    {
      this.builder = builder;
    }
  }

  [Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [CompilationMapping(SourceConstructFlags.Closure)]
  internal static class DependencyKindPairKeySelector
  {
    /// <summary>
    /// Projects a kind→target-nodes entry to its kind.
    /// </summary>
    internal static ObjectDependencyKind Invoke(
      KeyValuePair<ObjectDependencyKind, HashSet<ObjectGraphNode>> entry)
    {
      return entry.Key;
    }
  }
}
}
