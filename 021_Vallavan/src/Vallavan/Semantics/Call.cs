/*
 * Turns folded results for page, page extension, control and action syntax into sequences of
 * PositionalNode, as F# function objects that a fold can invoke. Each Invoke reads the Result of
 * one or more Folder.Folded accumulators for child parts. It either returns that result as is or
 * joins several with SeqModule.Append, which concatenates lazily in argument order. The stateless
 * combiners each expose one shared Instance. The page extension declaration combiner works in two
 * steps: it first captures the node path and child accumulators in a second object, which then
 * takes the keyword identifier and positions. The two NodePath classes return a sequence fixed at
 * construction, whatever path they receive.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Vallavan;
using Semantics = Vallavan.Semantics;
using Syntax = Vallavan.Syntax;

namespace Vallavan.Semantics
{
  internal static partial class Call
  {
    internal sealed partial class _ctxToPositionalNodesFromPageDeclarationAcc1 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Syntax.Identifier, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
    {
      internal global::Folding.PositionalFoldClosures.aun dql;
      /// <summary>
      /// Node path of the page declaration being folded; the sequence built by Invoke does not
      /// depend on it.
      /// </summary>
      internal Semantics.NodePath ctx;
      /// <summary>
      /// Folded properties of the page; their nodes always come first in the result.
      /// </summary>
      internal Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc;
      /// <summary>
      /// Optional folded layout; a null value is F# None, and then the layout adds nothing to the
      /// result.
      /// </summary>
      internal Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageLayout, IEnumerable<Semantics.PositionalNode>>> placc;
      /// <summary>
      /// Optional folded actions, placed after the layout; a null value is F# None, and then the
      /// actions add nothing.
      /// </summary>
      internal Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageActions, IEnumerable<Semantics.PositionalNode>>> paacc;
      /// <summary>
      /// Folded code part (variable declaration lists, procedure, event and positions). It is not
      /// optional and is always appended last.
      /// </summary>
      internal Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> cacc;

      /// <summary>
      /// Order of the result is properties, then layout if present, then actions if present, then
      /// code. For example, properties yielding n1, no layout, actions yielding n2, and code
      /// yielding n3 and n4 give n1, n2, n3, n4. The keyword identifier and positions do not change
      /// the result.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Syntax.Identifier keywordId, ImmutableArray<Syntax.Position> p)
      {
        var _ctxToPositionalNodesFromPageDeclarationAcc0 = this.dql;
        var ctx = this.ctx;
        var pacc = this.pacc;
        var placc = this.placc;
        var paacc = this.paacc;
        var cacc = this.cacc;
        // The property nodes start the chain, and each later step wraps the previous sequence, so
        // the order of these statements is the order of the output.
        var pab = pacc.Result;
        // F# represents None as null, so this test picks the Some case and only then reads the
        // folded layout result.
        var pa = placc != null ? Microsoft.FSharp.Collections.SeqModule.Append(pab, placc.Value.Result) : pab;
        // Same None check for the actions; without it, Value on a None option would fail.
        var paa = paacc != null ? Microsoft.FSharp.Collections.SeqModule.Append(pa, paacc.Value.Result) : pa;
        // Code nodes close the sequence whether or not layout or actions were present. Append
        // builds a lazy sequence, so nodes are produced only when the caller enumerates it.
        return Microsoft.FSharp.Collections.SeqModule.Append(paa, cacc.Result);
      }
    }

    /// <summary>
    /// First stage of the page extension declaration combiner. It takes the node path and the four
    /// folded child parts, then returns a function that still needs the keyword identifier and
    /// positions. The result is therefore curried over those last two arguments.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageExtensionDeclarationAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionLayout, IEnumerable<Semantics.PositionalNode>>>, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionActions, IEnumerable<Semantics.PositionalNode>>>, Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<Syntax.Identifier, Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageExtensionDeclarationAcc0()
      {
      }

      /// <summary>
      /// Shared instance used in place of new objects; the class has no fields, so one object
      /// serves every call.
      /// </summary>
      internal static readonly _ctxToPositionalNodesFromPageExtensionDeclarationAcc0 Instance = new _ctxToPositionalNodesFromPageExtensionDeclarationAcc0();

      /// <summary>
      /// Builds no sequence itself. It captures its five arguments, together with itself, in a new
      /// second-stage object and returns that object as the remaining function.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.FSharpFunc<Syntax.Identifier, Microsoft.FSharp.Core.FSharpFunc<ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionLayout, IEnumerable<Semantics.PositionalNode>>> pelacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionActions, IEnumerable<Semantics.PositionalNode>>> peaacc, Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> cacc)
      {
        // The returned object is also a two-argument optimized closure, so a caller passing both
        // remaining arguments at once reaches its Invoke directly.
        return new _ctxToPositionalNodesFromPageExtensionDeclarationAcc1(this, ctx, pacc, pelacc, peaacc, cacc);
      }
    }

    /// <summary>
    /// Second stage of the page extension combiner. It holds what the first stage captured, and
    /// when given the keyword identifier and positions it joins the captured folded results. The
    /// join works like the page declaration combiner, but with extension layout and extension
    /// actions.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageExtensionDeclarationAcc1 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Syntax.Identifier, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
    {
      /// <summary>
      /// Only called from the first stage, which passes the arguments it received unchanged.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageExtensionDeclarationAcc1(_ctxToPositionalNodesFromPageExtensionDeclarationAcc0 _ctxToPositionalNodesFromPageExtensionDeclarationAcc00, Semantics.NodePath ctx, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionLayout, IEnumerable<Semantics.PositionalNode>>> pelacc, Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionActions, IEnumerable<Semantics.PositionalNode>>> peaacc, Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> cacc)
      {
        // Back reference to the first stage that created this object.
        this._ctxToPositionalNodesFromPageExtensionDeclarationAcc00 = _ctxToPositionalNodesFromPageExtensionDeclarationAcc00;
        this.ctx = ctx;
        this.pacc = pacc;
        this.pelacc = pelacc;
        this.peaacc = peaacc;
        this.cacc = cacc;
      }

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public _ctxToPositionalNodesFromPageExtensionDeclarationAcc0 _ctxToPositionalNodesFromPageExtensionDeclarationAcc00;
      /// <summary>
      /// Node path captured from the first stage; the sequence built by Invoke does not depend on
      /// it.
      /// </summary>
      public Semantics.NodePath ctx;
      /// <summary>
      /// Folded properties of the extension; their nodes lead the result.
      /// </summary>
      public Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc;
      /// <summary>
      /// Null means F# None: there is no folded extension layout, and nothing is added for it.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionLayout, IEnumerable<Semantics.PositionalNode>>> pelacc;
      /// <summary>
      /// Null means F# None: there are no folded extension actions, and nothing is added for them.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Folder.Folded<Syntax.PageExtensionActions, IEnumerable<Semantics.PositionalNode>>> peaacc;
      /// <summary>
      /// Folded code part; its nodes always end the result.
      /// </summary>
      public Folder.Folded<Tuple<Microsoft.FSharp.Collections.FSharpList<Syntax.VariableDeclarations>, Syntax.ProcedureDeclaration, Syntax.EventDeclaration, ImmutableArray<Syntax.Position>>, IEnumerable<Semantics.PositionalNode>> cacc;

      /// <summary>
      /// Order is properties, extension layout if present, extension actions if present, then code.
      /// For example, empty properties, layout yielding x, actions None and code yielding y give x,
      /// y.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Syntax.Identifier keywordId, ImmutableArray<Syntax.Position> p)
      {
        var _ctxToPositionalNodesFromPageExtensionDeclarationAcc0 = this._ctxToPositionalNodesFromPageExtensionDeclarationAcc00;
        var ctx = this.ctx;
        var pacc = this.pacc;
        var pelacc = this.pelacc;
        var peaacc = this.peaacc;
        var cacc = this.cacc;
        // Property nodes begin the chain that the next steps extend.
        var pab = pacc.Result;
        // A null option is None, so the layout is appended only in the Some case.
        var pa = pelacc != null ? Microsoft.FSharp.Collections.SeqModule.Append(pab, pelacc.Value.Result) : pab;
        // Same check for the actions, which go after the layout.
        var paa = peaacc != null ? Microsoft.FSharp.Collections.SeqModule.Append(pa, peaacc.Value.Result) : pa;
        // Code nodes are appended last; the concatenation is lazy and runs only when enumerated.
        return Microsoft.FSharp.Collections.SeqModule.Append(paa, cacc.Result);
      }
    }

    /// <summary>
    /// Combiner for a concrete control. The folded change result already holds all the nodes, so it
    /// is returned unchanged; the path and positions do not affect it.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromConcreteControlAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ConcreteControlChange, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromConcreteControlAcc0()
      {
      }

      /// <summary>
      /// Single shared instance; no fields, so callers can reuse it freely.
      /// </summary>
      internal static readonly _ctxToPositionalNodesFromConcreteControlAcc0 Instance = new _ctxToPositionalNodesFromConcreteControlAcc0();

      /// <summary>
      /// The result is the same object as cccacc.Result, not a copy.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ConcreteControlChange, IEnumerable<Semantics.PositionalNode>> cccacc, ImmutableArray<Syntax.Position> p)
      {
        return cccacc.Result;
      }
    }

    /// <summary>
    /// Combiner for a page control: identifier nodes first, then the folded page control nodes. The
    /// path and positioning value do not enter the result.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageControlAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Positioning, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.PageControl, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageControlAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromPageControlAcc0 Instance = new _ctxToPositionalNodesFromPageControlAcc0();

      /// <summary>
      /// For example, an identifier yielding i and a control yielding c1 and c2 give i, c1, c2.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Positioning p, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Syntax.PageControl, IEnumerable<Semantics.PositionalNode>> pcacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, pcacc.Result);
      }
    }

    /// <summary>
    /// Combiner for a page extension control: the folded identifier nodes come first, then the
    /// folded property nodes.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageExtensionControlAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageExtensionControlAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromPageExtensionControlAcc0 Instance = new _ctxToPositionalNodesFromPageExtensionControlAcc0();

      /// <summary>
      /// The path argument has no effect; only the two Result sequences are appended.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, pacc.Result);
      }
    }

    /// <summary>
    /// Combiner for control changes: the identifier nodes, then the nodes folded from the
    /// identifier list. The path and positioning value do not enter the result.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromControlChangesAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Positioning, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromControlChangesAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromControlChangesAcc0 Instance = new _ctxToPositionalNodesFromControlChangesAcc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Positioning psng, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>> cidsacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, cidsacc.Result);
      }
    }

    /// <summary>
    /// Function from a node path to a sequence fixed when it is constructed. Every call, with any
    /// path, returns that same stored sequence object.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromNodePath1 : Microsoft.FSharp.Core.FSharpFunc<Semantics.NodePath, IEnumerable<Semantics.PositionalNode>>
    {
      /// <summary>
      /// Sequence given to the constructor and returned by every Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<Semantics.PositionalNode> initial;

      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromNodePath1(IEnumerable<Semantics.PositionalNode> initial)
      {
        this.initial = initial;
      }

      /// <summary>
      /// The path is not inspected; the result comes from the stored field alone.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx)
      {
        return initial;
      }
    }

    /// <summary>
    /// Joins two folded control changes, first then second. For example, a first change yielding a
    /// and a second yielding b and c give a, b, c.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromControlChanges2Acc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromControlChanges2Acc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromControlChanges2Acc0 Instance = new _ctxToPositionalNodesFromControlChanges2Acc0();

      /// <summary>
      /// Argument order sets output order, so swapping cc1acc and cc2acc would reverse the two
      /// groups.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>> cc1acc, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>> cc2acc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(cc1acc.Result, cc2acc.Result);
      }
    }

    /// <summary>
    /// Combiner for a single control change, which passes its folded nodes through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromControlChange0Acc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromControlChange0Acc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromControlChange0Acc0 Instance = new _ctxToPositionalNodesFromControlChange0Acc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ControlChange, IEnumerable<Semantics.PositionalNode>> ccacc)
      {
        return ccacc.Result;
      }
    }

    /// <summary>
    /// Combiner for action changes, returning the folded concrete action change result as is; the
    /// path and positions do not affect it.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromActionChangesAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ConcreteActionChange, IEnumerable<Semantics.PositionalNode>>, ImmutableArray<Syntax.Position>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromActionChangesAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromActionChangesAcc0 Instance = new _ctxToPositionalNodesFromActionChangesAcc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ConcreteActionChange, IEnumerable<Semantics.PositionalNode>> cacacc, ImmutableArray<Syntax.Position> p)
      {
        return cacacc.Result;
      }
    }

    /// <summary>
    /// Combiner for a page action: identifier nodes, then the folded page action nodes. The path
    /// and positioning value do not affect it.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageActionAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Positioning, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.PageAction, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageActionAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromPageActionAcc0 Instance = new _ctxToPositionalNodesFromPageActionAcc0();

      /// <summary>
      /// For example, an identifier yielding i and an action yielding a give i, a.
      /// </summary>
      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Positioning p, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Syntax.PageAction, IEnumerable<Semantics.PositionalNode>> paacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, paacc.Result);
      }
    }

    /// <summary>
    /// Combiner for a page extension action: identifier nodes first, then the folded property
    /// nodes.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromPageExtensionActionAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromPageExtensionActionAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromPageExtensionActionAcc0 Instance = new _ctxToPositionalNodesFromPageExtensionActionAcc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Syntax.Property, IEnumerable<Semantics.PositionalNode>> pacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, pacc.Result);
      }
    }

    /// <summary>
    /// Combiner for a table extension action: identifier nodes, then the nodes folded from the
    /// identifier list. The positioning value is not read.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromTableExtensionActionAcc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Syntax.Positioning, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromTableExtensionActionAcc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromTableExtensionActionAcc0 Instance = new _ctxToPositionalNodesFromTableExtensionActionAcc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Syntax.Positioning psng, Folder.Folded<Syntax.Identifier, IEnumerable<Semantics.PositionalNode>> aidacc, Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Syntax.Identifier>, IEnumerable<Semantics.PositionalNode>> idsacc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(aidacc.Result, idsacc.Result);
      }
    }

    /// <summary>
    /// Joins two folded action changes in order. For example, a first change yielding p and a
    /// second yielding q give p, q.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromActionChanges2Acc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>>, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromActionChanges2Acc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromActionChanges2Acc0 Instance = new _ctxToPositionalNodesFromActionChanges2Acc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>> ac1acc, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>> ac2acc)
      {
        return Microsoft.FSharp.Collections.SeqModule.Append(ac1acc.Result, ac2acc.Result);
      }
    }

    /// <summary>
    /// Combiner for a single action change, which returns its folded nodes unchanged.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromActionChange0Acc0 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Semantics.NodePath, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>>, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromActionChange0Acc0()
      {
      }

      internal static readonly _ctxToPositionalNodesFromActionChange0Acc0 Instance = new _ctxToPositionalNodesFromActionChange0Acc0();

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx, Folder.Folded<Syntax.ActionChange, IEnumerable<Semantics.PositionalNode>> acacc)
      {
        return acacc.Result;
      }
    }

    /// <summary>
    /// Function from a node path that returns the sequence stored at construction, whatever path it
    /// receives. It behaves the same as _ctxToPositionalNodesFromNodePath1.
    /// </summary>
    [Serializable]
    internal sealed class _ctxToPositionalNodesFromNodePath0 : Microsoft.FSharp.Core.FSharpFunc<Semantics.NodePath, IEnumerable<Semantics.PositionalNode>>
    {
      [System.Diagnostics.DebuggerNonUserCode]
      internal _ctxToPositionalNodesFromNodePath0(IEnumerable<Semantics.PositionalNode> initial)
      {
        this.initial = initial;
      }

      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public IEnumerable<Semantics.PositionalNode> initial;

      public override IEnumerable<Semantics.PositionalNode> Invoke(Semantics.NodePath ctx)
      {
        // Reading the field into a local leaves the result unchanged: the same stored object is
        // returned.
        var initial = this.initial;
        return initial;
      }
    }
  }
}
