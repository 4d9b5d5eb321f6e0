/*
 * Builds the callbacks that a syntax fold calls while collecting code-coloring entries. Each entry
 * pairs a NodePath with an optional VariableDeclarations, a Statement and an array of positions.
 * ColoringFolder takes its first five arguments in one call and returns a PageFoldClosure that
 * holds them, so the remaining analysis-views and procedure/event arguments can be supplied in
 * later calls. ObjectFoldContinuation and ObjectFoldSelector hand back the Result of one nested
 * fold accumulator. AppendFoldFunction joins the property and procedure accumulators into one
 * sequence. The stateless callbacks are shared through static Instance fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;
public static partial class CodeColoring
{
    /// <summary>
    /// Curried callback for a page-level node: it takes the node path and the property, layout,
    /// actions and views accumulators, and returns a function that still needs the analysis-views
    /// option and the procedure/event accumulator. The layout, actions and views inputs are
    /// FSharpOption values, so a page without one of those sections passes None rather than an
    /// empty accumulator.
    /// </summary>
    [Serializable]
    internal sealed class ColoringFolder : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, FSharpOption<Folder.Folded<PageLayout, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpOption<Folder.Folded<PageActions, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpOption<Folder.Folded<PageViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<FSharpOption<Folder.Folded<AnalysisViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ColoringFolder() { }

      /// <summary>
      /// Applies the first five arguments together, as the OptimizedClosures base allows, and
      /// returns the partial application rather than a final sequence.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public override FSharpFunc<FSharpOption<Folder.Folded<AnalysisViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, FSharpFunc<Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> Invoke(
      NodePath ctx, 
      Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc, 
      FSharpOption<Folder.Folded<PageLayout, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> placc, 
      FSharpOption<Folder.Folded<PageActions, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> paacc, 
      FSharpOption<Folder.Folded<PageViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> pvacc)
      {
        // Passes this instance as the factory, so the returned closure can still reach the
        // callback that created it.
        return new PageFoldClosure(this, ctx, pacc, placc, paacc, pvacc);
      }

      /// <summary>
      /// ColoringFolder has no fields, so one shared instance serves every fold and nothing is
      /// allocated per call.
      /// </summary>
      internal static readonly ColoringFolder Instance = new ColoringFolder();
    }

    [Serializable]
    internal sealed partial class PageFoldClosure : OptimizedClosures.FSharpFunc<FSharpOption<Folder.Folded<AnalysisViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>>, Folder.Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Back-reference to the ColoringFolder that built this closure; it is hidden from the
      /// debugger's variable view.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)] public ColoringFolder Factory;
      /// <summary>
      /// Path of the page node whose accumulators this closure holds.
      /// </summary>
      public NodePath ctx;
      /// <summary>
      /// Folded properties of the page; this one is not optional, unlike the three accumulators
      /// that follow.
      /// </summary>
      public Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc;
      /// <summary>
      /// None when the page has no layout section; otherwise the folded layout results.
      /// </summary>
      public FSharpOption<Folder.Folded<PageLayout, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> placc;
      public FSharpOption<Folder.Folded<PageActions, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> paacc;
      public FSharpOption<Folder.Folded<PageViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> pvacc;

      /// <summary>
      /// Stores the captured arguments unchanged, so each later invocation of this closure sees the
      /// same page context.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal PageFoldClosure(
        ColoringFolder factory, 
        NodePath ctx, 
        Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc, 
        FSharpOption<Folder.Folded<PageLayout, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> placc, 
        FSharpOption<Folder.Folded<PageActions, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> paacc, 
        FSharpOption<Folder.Folded<PageViews, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>> pvacc) { 
          Factory = factory;
          this.ctx = ctx;
          this.pacc = pacc;
          this.placc = placc;
          this.paacc = paacc;
          this.pvacc = pvacc;
         }
    }

    /// <summary>
    /// Continuation for an object node that takes a position array as its last argument. Before
    /// that, it has captured the scope, node path, id, name, interfaces and the combined
    /// property/procedure/event accumulator.
    /// </summary>
    [Serializable]
    internal sealed class ObjectFoldContinuation : FSharpFunc<ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
    {
      /// <summary>
      /// Coloring scope in effect at the object node; it is hidden from the debugger's variable
      /// view.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)] public ColoringScope Scope;
      public NodePath ctx;
      public int id;
      public string name;
      public FSharpList<ObjectReference> interfaces;
      /// <summary>
      /// Accumulator over pairs of a property and a tuple of variable-declaration list, procedure,
      /// event and positions; its Result is what this continuation yields.
      /// </summary>
      public Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cbacc;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ObjectFoldContinuation(
        ColoringScope scope, 
        NodePath ctx, 
        int id, 
        string name, 
        FSharpList<ObjectReference> interfaces, 
        Folder.Folded<Tuple<Property, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> cbacc) { 
          Scope = scope;
          this.ctx = ctx;
          this.id = id;
          this.name = name;
          this.interfaces = interfaces;
          this.cbacc = cbacc;
         }

      /// <summary>
      /// Returns the sequence already folded into cbacc, so the result is the same for any position
      /// array passed as p.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(ImmutableArray<Position> p) { 
            return cbacc.Result;
      }

    }

    /// <summary>
    /// Callback for an object node with a string, a list of ObjectReference and an accumulator over
    /// property/procedure pairs. The string and list parameters are called extends and name as they
    /// stand.
    /// </summary>
    [Serializable]
    internal sealed class ObjectFoldSelector : OptimizedClosures.FSharpFunc<NodePath, string, FSharpList<ObjectReference>, Folder.Folded<Tuple<Property, ProcedureDeclaration>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, ImmutableArray<Position>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal ObjectFoldSelector() { }

      /// <summary>
      /// Returns ibacc.Result directly, so the entries come only from the inner property/procedure
      /// fold.
      /// </summary>
      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, string extends, FSharpList<ObjectReference> name, Folder.Folded<Tuple<Property, ProcedureDeclaration>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> ibacc, ImmutableArray<Position> p) { 
        return ibacc.Result;
      }

      /// <summary>
      /// ObjectFoldSelector has no fields, so a single shared instance is enough.
      /// </summary>
      internal static readonly ObjectFoldSelector Instance = new ObjectFoldSelector();
    }

    /// <summary>
    /// Callback that merges the separately folded property and procedure results of one node into a
    /// single entry sequence.
    /// </summary>
    [Serializable]
    internal sealed class AppendFoldFunction : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, Folder.Folded<ProcedureDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      internal AppendFoldFunction() { }

      public override IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>> Invoke(NodePath ctx, Folder.Folded<Property, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pacc, Folder.Folded<ProcedureDeclaration, IEnumerable<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>> pdacc) { 
        // Seq.append yields every property entry before any procedure entry and reads lazily, so
        // neither input is enumerated until the result is. For example, property entries a, b and
        // procedure entry c give a, b, c.
        return SeqModule.Append<Tuple<NodePath, Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>>(pacc.Result, pdacc.Result);
      }

      /// <summary>
      /// AppendFoldFunction has no fields, so one shared instance can be reused by every fold.
      /// </summary>
      internal static readonly AppendFoldFunction Instance = new AppendFoldFunction();
    }
}
