/*
 * Supplies the combining functions for a fold that collects PositionalNode sequences from ordering
 * clauses, sort fields, page controls, page groups, control areas and page actions. Most closures
 * take the node path plus the already-folded results of child nodes, each exposing a Result
 * sequence, and return those sequences joined lazily with Seq.append in argument order. Other
 * arguments such as identifiers, positions, directions and flags are accepted to fit the fold's
 * signature but never affect the output. Stateless combiners are shared through a static instance,
 * while atd, atp, ats, atv and asz also return or prepend a sequence held in a field. The
 * page-group combiner works in two steps: PageGroupNodes takes five arguments and returns a
 * PageGroupNodesRest that waits for the folded page actions.
 */
namespace Folding
{
  using System;
  using System.CodeDom.Compiler;
  using System.Collections.Generic;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;

  internal static partial class PositionalFoldClosures
  {
    internal sealed partial class asz : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.CalcMethod, bool, Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Sequence that is placed ahead of both folded results. This part of the type declares no
      /// constructor, so the field has to be assigned before Invoke runs. Seq.append checks its
      /// arguments for null when it is called, so an unassigned field would make Invoke throw
      /// rather than fail later during enumeration.
      /// </summary>
      internal System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;

      /// <summary>
      /// The path, calc method and negation flag are accepted only so the closure matches the
      /// fold's five-argument shape. None of them is read, so two conditions that differ only in
      /// negation yield the same nodes.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.CalcMethod cm, bool neg, Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> destinationacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> conditionsacc)
      {
        // The inner append is built first, so enumeration yields initial, then the destination's
        // nodes, then the conditions' nodes. For example, initial [n1], destination [n2] and
        // conditions [n3, n4] give n1, n2, n3, n4. Seq.append is lazy, so no child sequence is
        // enumerated at this point.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(this.initial, destinationacc.Result), conditionsacc.Result);
      }
    }



    /// <summary>
    /// Joins the result for a single OrderByExpression with the result for a list of
    /// OrderByExpression values, so the nodes for an ordering clause come out in the order the fold
    /// supplies them.
    /// </summary>
    [System.Serializable]
    internal sealed class OrderByListNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.OrderByExpression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Parameterless because the closure holds no state; the shared Instance below is created
      /// through it.
      /// </summary>
      [DebuggerNonUserCode]
      internal OrderByListNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.OrderByExpression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.OrderByExpression>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> csacc)
      {
        // Nodes of the single expression come before those of the list. If cacc yields [a] and
        // csacc yields [b, c], the result enumerates a, b, c. An empty list result leaves just the
        // single expression's nodes.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(cacc.Result, csacc.Result);
      }
      /// <summary>
      /// One shared object is enough because Invoke reads only its arguments and writes nothing.
      /// Being static readonly, it is created once when the type initializes and cannot be replaced
      /// later.
      /// </summary>
      internal static readonly OrderByListNodes Instance = new PositionalFoldClosures.OrderByListNodes();
    }



    /// <summary>
    /// Passes the folded sort-field list through unchanged. The sort direction is a plain value,
    /// not a folded child, so it contributes no nodes of its own.
    /// </summary>
    [System.Serializable]
    internal sealed class SortedFieldsNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.SortDirection, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal SortedFieldsNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.SortDirection sd, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc)
      {
        // Returns the same sequence object the field list produced. No new wrapper is made, so
        // anything enumerating the result enumerates the field nodes directly.
        return fieldsacc.Result;
      }
      /// <summary>
      /// Shared stateless instance, built once at type initialization.
      /// </summary>
      internal static readonly SortedFieldsNodes Instance = new PositionalFoldClosures.SortedFieldsNodes();
    }



    /// <summary>
    /// Joins sort-field nodes with condition nodes. The sort direction arrives as an F# option, and
    /// None is represented as null, but since the value is never read a missing direction causes no
    /// error here.
    /// </summary>
    [System.Serializable]
    internal sealed class SortFieldsAndConditionsNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.SortDirection>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal SortFieldsAndConditionsNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> fieldsacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.SortDirection> sd, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Condition>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> conditionsacc)
      {
        // Field nodes are yielded before condition nodes. With fields [f1, f2] and conditions [c1]
        // the result is f1, f2, c1. If both children are empty, the result is an empty sequence.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(fieldsacc.Result, conditionsacc.Result);
      }
      /// <summary>
      /// Shared stateless instance, reused for every call.
      /// </summary>
      internal static readonly SortFieldsAndConditionsNodes Instance = new PositionalFoldClosures.SortFieldsAndConditionsNodes();
    }



    /// <summary>
    /// Single-argument closure that returns the sequence given to its constructor for any path. It
    /// hands back the stored reference itself, so every call returns the same sequence object.
    /// </summary>
    [System.Serializable]
    internal sealed class atd : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Hidden from debugger views by the attribute. It is public, so code holding the closure can
      /// still read or replace it.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;
      /// <summary>
      /// Stores the reference only; the sequence is not enumerated or checked here.
      /// </summary>
      [DebuggerNonUserCode]
      internal atd(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial;}

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
      {
        // The path argument is ignored, so every node path maps to the same result.
        return initial;
      }
    }



    /// <summary>
    /// Joins the folded results of two PageControl nodes, keeping the first one's nodes ahead of
    /// the second's.
    /// </summary>
    [System.Serializable]
    internal sealed class PageControlPairNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Stateless, so the static Instance is the only object this type needs.
      /// </summary>
      [DebuggerNonUserCode]
      internal PageControlPairNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pc1acc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pc2acc)
      {
        // If pc1acc yields [x] and pc2acc yields [y, z], enumeration gives x, y, z. Swapping the
        // arguments would change the order of the combined nodes.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pc1acc.Result, pc2acc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PageControlPairNodes Instance = new PositionalFoldClosures.PageControlPairNodes();
    }



    /// <summary>
    /// Forwards the nodes of a concrete page control. The position array is accepted but not
    /// touched, so even a default ImmutableArray, whose contents cannot be read, causes no error
    /// here.
    /// </summary>
    [System.Serializable]
    internal sealed class ConcretePageControlNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ConcretePageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal ConcretePageControlNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ConcretePageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cpcacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Returns the child's sequence as is; positions add nothing to the result.
        return cpcacc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly ConcretePageControlNodes Instance = new PositionalFoldClosures.ConcretePageControlNodes();
    }



    /// <summary>
    /// Same pass-through as ConcretePageControlNodes, but for a PageControl child. The
    /// ImmutableArray of positions is ignored, so its length, including zero, never affects the
    /// output.
    /// </summary>
    [System.Serializable]
    internal sealed class PositionedPageControlNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal PositionedPageControlNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pcacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // The folded control's sequence is the whole result.
        return pcacc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PositionedPageControlNodes Instance = new PositionalFoldClosures.PositionedPageControlNodes();
    }



    /// <summary>
    /// Takes an identifier and folded properties, and returns only the property nodes. The
    /// identifier is not a folded child, so it adds nothing.
    /// </summary>
    [System.Serializable]
    internal sealed class ath : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal ath() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier lid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // Same sequence object as the property result, so empty properties yield an empty result.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance of ath.
      /// </summary>
      internal static readonly ath dpi = new PositionalFoldClosures.ath();
    }



    /// <summary>
    /// Combines the folded expression and the folded properties of a field. The field identifier
    /// and the single position are accepted but never read.
    /// </summary>
    [System.Serializable]
    internal sealed class FieldExpressionNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Syntax.Position, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal FieldExpressionNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier fid, Vallavan.Folder.Folded<Vallavan.Syntax.Expression, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Syntax.Position epos)
      {
        // Expression nodes come before property nodes. With an expression yielding [e1] and
        // properties yielding [p1, p2], enumeration gives e1, p1, p2.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(eacc.Result, pacc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly FieldExpressionNodes Instance = new PositionalFoldClosures.FieldExpressionNodes();
    }



    /// <summary>
    /// Has the same signature as atk and the same body: two identifiers are accepted and ignored,
    /// and only the folded property nodes are returned.
    /// </summary>
    [System.Serializable]
    internal sealed class atj : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal atj() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier pid, Vallavan.Syntax.Identifier typ, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // Only pacc contributes; pid and typ leave no trace in the output.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance of atj.
      /// </summary>
      internal static readonly atj dpk = new PositionalFoldClosures.atj();
    }



    /// <summary>
    /// Forwards folded property nodes; both identifiers are ignored.
    /// </summary>
    [System.Serializable]
    internal sealed class atk : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal atk() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier pid, Vallavan.Syntax.Identifier typ, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // Output is exactly pacc.Result.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance of atk.
      /// </summary>
      internal static readonly atk dpl = new PositionalFoldClosures.atk();
    }



    /// <summary>
    /// Takes an identifier, an ObjectReference and folded properties. The reference is not folded,
    /// so only the property nodes are returned.
    /// </summary>
    [System.Serializable]
    internal sealed class atl : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal atl() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier pid, Vallavan.Syntax.ObjectReference poref, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // The object reference is never read, so two nodes that differ only in their reference
        // give the same result.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance of atl.
      /// </summary>
      internal static readonly atl dpm = new PositionalFoldClosures.atl();
    }



    /// <summary>
    /// Same shape as atl, with the parameters named uid and cid. It too returns just the folded
    /// property nodes.
    /// </summary>
    [System.Serializable]
    internal sealed class atm : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal atm() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier uid, Vallavan.Syntax.ObjectReference cid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // uid and cid are unused; pacc.Result is the whole output.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance of atm.
      /// </summary>
      internal static readonly atm dpn = new PositionalFoldClosures.atm();
    }



    /// <summary>
    /// Entry point of the two-step page-group combiner. Its base takes five arguments and returns a
    /// function over the page-action result, so a full application means calling Invoke and then
    /// invoking the returned closure.
    /// </summary>
    [System.Serializable]
    internal sealed class PageGroupNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.PageGroupKind, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    {
      [DebuggerNonUserCode]
      internal PageGroupNodes() { }

      /// <summary>
      /// No concatenation happens in this call. It only gathers the five values into a new object,
      /// and the nodes are produced once the returned function receives the folded page actions.
      /// </summary>
      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.PageGroupKind kind, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pcacc)
      {
        // A page group needs a sixth folded argument, the page actions. That is one more than this
        // closure base takes, so the remaining argument is taken by a separate closure, PageGroupNodesRest,
        // instead of being folded here.
        return new PositionalFoldClosures.PageGroupNodesRest(this, ctx, kind, id, pacc, pcacc);
      }
      /// <summary>
      /// Shared instance. Since Invoke creates a fresh PageGroupNodesRest for each call, sharing
      /// this object mixes no state between groups.
      /// </summary>
      internal static readonly PageGroupNodes Instance = new PositionalFoldClosures.PageGroupNodes();
    }



    /// <summary>
    /// This is the second stage of the curried fold for a page group. It holds the five arguments
    /// that PageGroupNodes received until the page-action result arrives. Each call to PageGroupNodes creates a new
    /// instance, so these captured fields belong to that single group visit.
    /// </summary>
    [System.Serializable]
    internal sealed class PageGroupNodesRest : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// The PageGroupNodes that created this object, passed as this from its Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public PositionalFoldClosures.PageGroupNodes owner;
      /// <summary>
      /// The path, kind and identifier are kept alongside the folded values, but Invoke reads only
      /// pacc and pcacc from the captured state.
      /// </summary>
      public Vallavan.Semantics.NodePath ctx;
      public Vallavan.Syntax.PageGroupKind kind;
      public Vallavan.Syntax.Identifier id;
      /// <summary>
      /// Folded properties of the group; their nodes come first in the result.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
      /// <summary>
      /// Folded page controls of the group; their nodes follow the properties and precede the
      /// actions.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pcacc;
      /// <summary>
      /// Copies the arguments into fields and does nothing else; no folded result is read or
      /// enumerated here.
      /// </summary>
      [DebuggerNonUserCode]
      internal PageGroupNodesRest(PositionalFoldClosures.PageGroupNodes owner, Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.PageGroupKind kind, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pcacc)
      {
        this.owner = owner;
        this.ctx = ctx;
        this.kind = kind;
        this.id = id;
        this.pacc = pacc;
        this.pcacc = pcacc;
      }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> paacc)
      {
        // Reads the captured values into locals. The fields are not changed, so invoking the
        // closure again with the same page-action result builds an equal sequence.
        var pacc = this.pacc;
        var pcacc = this.pcacc;
        // The order is properties, then controls, then actions. With properties [p1], controls
        // [c1, c2] and actions [a1], enumeration gives p1, c1, c2, a1. As Seq.append is lazy, the
        // child sequences are walked only when the result is enumerated.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pacc.Result, pcacc.Result), paacc.Result);
      }
    }



    /// <summary>
    /// Another single-argument closure that returns its stored sequence for any node path, with the
    /// same behaviour as atd.
    /// </summary>
    [System.Serializable]
    internal sealed class atp : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Hidden from the debugger; set once by the constructor below.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;
      /// <summary>
      /// Keeps the reference without copying or enumerating it.
      /// </summary>
      [DebuggerNonUserCode]
      internal atp(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial;}

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
      {
        // Path is ignored, so the same sequence object comes back on every call.
        return initial;
      }
    }



    /// <summary>
    /// Joins the folded results of two PageControlArea nodes, keeping the first area's nodes ahead
    /// of the second's.
    /// </summary>
    [System.Serializable]
    internal sealed class PageControlAreaPairNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageControlArea, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageControlArea, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Stateless; the static Instance is the one object in use.
      /// </summary>
      [DebuggerNonUserCode]
      internal PageControlAreaPairNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.PageControlArea, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pca1acc, Vallavan.Folder.Folded<Vallavan.Syntax.PageControlArea, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pca2acc)
      {
        // With areas yielding [a1] and [a2, a3], the result enumerates a1, a2, a3.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pca1acc.Result, pca2acc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PageControlAreaPairNodes Instance = new PositionalFoldClosures.PageControlAreaPairNodes();
    }



    /// <summary>
    /// Combines a control area's folded controls and folded properties. The area identifier and the
    /// position array are ignored.
    /// </summary>
    [System.Serializable]
    internal sealed class PageControlAreaNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal PageControlAreaNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.PageControl, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pcacc, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> _p)
      {
        // Here controls come before properties, the reverse of PageGroupNodesRest, where
        // properties lead. Controls [c1] and properties [p1] yield c1, p1.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pcacc.Result, pacc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PageControlAreaNodes Instance = new PositionalFoldClosures.PageControlAreaNodes();
    }



    /// <summary>
    /// Single-argument closure that, like atd and atp, returns its stored sequence unchanged for
    /// any path.
    /// </summary>
    [System.Serializable]
    internal sealed class ats : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Hidden from the debugger and assigned only by the constructor in this type.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;
      /// <summary>
      /// Stores the given sequence reference as is.
      /// </summary>
      [DebuggerNonUserCode]
      internal ats(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial;}

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx)
      {
        // Path ignored; the stored reference is returned directly.
        return initial;
      }
    }



    /// <summary>
    /// Joins the folded results of two PageAction nodes, first then second.
    /// </summary>
    [System.Serializable]
    internal sealed class PageActionPairNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Stateless; the shared Instance is created through it.
      /// </summary>
      [DebuggerNonUserCode]
      internal PageActionPairNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pa1cc, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pa2cc)
      {
        // With actions yielding [x1, x2] and [y1], enumeration gives x1, x2, y1. An empty first
        // result leaves only the second's nodes.
        return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pa1cc.Result, pa2cc.Result);
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly PageActionPairNodes Instance = new PositionalFoldClosures.PageActionPairNodes();
    }



    /// <summary>
    /// Returns the folded property nodes of an action. The action identifier is not folded, so it
    /// adds no nodes.
    /// </summary>
    [System.Serializable]
    internal sealed class ActionPropertyNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      [DebuggerNonUserCode]
      internal ActionPropertyNodes() { }

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier aid, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc)
      {
        // Property nodes pass through as the same sequence object.
        return pacc.Result;
      }
      /// <summary>
      /// Shared stateless instance.
      /// </summary>
      internal static readonly ActionPropertyNodes Instance = new PositionalFoldClosures.ActionPropertyNodes();
    }



    /// <summary>
    /// Two-argument version of the stored-sequence closures: it takes a path and an identifier, and
    /// returns its stored sequence no matter what either holds.
    /// </summary>
    [System.Serializable]
    internal sealed class atv : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Hidden from the debugger; set by the constructor.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial;
      /// <summary>
      /// Keeps the reference without enumerating it.
      /// </summary>
      [DebuggerNonUserCode]
      internal atv(System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> initial) { this.initial = initial;}

      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.Identifier aid)
      {
        // Neither the path nor the identifier is read, so every call returns the same sequence
        // object.
        return initial;
      }
    }



    internal sealed partial class PropertyAndActionNodes : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.PageAction, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
      /// <summary>
      /// Parameterless constructor; this type's closure signature takes a path, an identifier,
      /// folded properties and folded page actions, and produces a PositionalNode sequence.
      /// </summary>
      [DebuggerNonUserCode]
      internal PropertyAndActionNodes() { }
    }
  };
};
