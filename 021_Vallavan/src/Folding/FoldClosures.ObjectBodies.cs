/*
 * Provides the callbacks a fold over object bodies uses to combine results that have already been
 * computed for a node's children. Each child arrives as a Folded value, and its Result is a
 * sequence of PositionalNode. Every callback builds its answer only from those Results: it either
 * passes a single Result through or concatenates several with Seq.append, in a fixed order of
 * properties, then sections such as schema, layout, query elements or enum values, then code.
 * Callbacks that also take an ImmutableArray<Position> receive it in one of two ways. Some take it
 * as their last argument. Others are factories whose Invoke takes the leading arguments and
 * returns a one-argument FSharpFunc over the positions, so the caller applies the factory first
 * and then the function it returned. The factories and the callbacks that hold no state each
 * expose a single static Instance, while the bound closures keep their captured arguments in
 * public fields.
 */
namespace Folding
{
  using B  = System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>;
  using C  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using D  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, string, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using F  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Syntax.ObjectReference, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>;
  using G  = Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using H  = System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>;
  using I  = Microsoft.FSharp.Collections.SeqModule;
  using M  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.QueryElements, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using O  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElements, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using P  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference>, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>;
  using Q  = System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>;
  using S  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.XmlPortSchema, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using T  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using U  = Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, int, string, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.XmlPortSchema>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  
  using V = Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>;
  using System;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Core;
  
  static partial class FoldClosures
  {
    
    internal
    sealed
    partial
    class TypeAndSystemFieldsFold
    : FSharpFunc<H, Q>
    {
      /// <summary>
      /// One-argument function over positions that yields the nodes of a type body followed by the
      /// nodes of its system fields. Its fields are set once by the constructor and are read only
      /// through Invoke.
      /// </summary>
      public object Host;
      public Vallavan.Semantics.NodePath ctx;
      public int id;
      public string name;
      /// <summary>
      /// Already-folded body made of properties, fields, keys, optional field groups and code. Its
      /// Result supplies the first part of the combined sequence.
      /// </summary>
      public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc;
      /// <summary>
      /// Already-folded list of system fields. Its Result is appended after the body's nodes, so
      /// system-field nodes always come last.
      /// </summary>
      public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> SystemFieldsResult;

      /// <summary>
      /// Copies each argument into the matching field. The parameter sfsacc is stored as
      /// SystemFieldsResult.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TypeAndSystemFieldsFold(object host, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.SystemField>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> sfsacc)
      {
        this.Host = host;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.tbacc = tbacc;
        this.SystemFieldsResult = sfsacc;
      }
      
      /// <summary>
      /// Applies the positions argument p, but the result depends only on the two stored Results
      /// and not on p.
      /// </summary>
      public
      override
      B
      Invoke(H p)
      {
        // Seq.append is lazy: neither stored sequence is enumerated here, only when the caller
        // walks the result, and each walk enumerates both again. For example, a body Result of [a,
        // b] and a system-fields Result of [s] enumerate as a, b, s.
        return I.Append<Vallavan.Semantics.PositionalNode>(this.tbacc.Result, this.SystemFieldsResult.Result);
      }
    }
    
    /// <summary>
    /// Five-argument callback for a type-like object. It takes a path, an int id, a name, an object
    /// reference and the folded body, and returns a function that still waits for the positions.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class TypeFoldBinderFactory
    : F
    {
      internal TypeFoldBinderFactory()
      {
      }
      
      /// <summary>
      /// Completes the first stage of a two-stage call. The caller passes the five leading
      /// arguments here, then invokes the returned FSharpFunc with the position array to get the
      /// sequence.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      public
      override
      G
      Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference objectBinding, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc)
      {
        // Passes itself as the binder and captures every argument, so the second stage has
        // everything it needs without calling back into the factory.
        return new FoldClosures.TypeFoldBound(this, ctx, id, name, objectBinding, tbacc);
      }
      
      /// <summary>
      /// The factory holds no per-call state, so this one Instance can be handed out wherever this
      /// callback is expected.
      /// </summary>
      internal static readonly FoldClosures.TypeFoldBinderFactory Instance = new FoldClosures.TypeFoldBinderFactory();
    }
    
    /// <summary>
    /// Second stage produced by TypeFoldBinderFactory. It holds the captured arguments until the
    /// position array is applied.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class TypeFoldBound
    : G
    {
      /// <summary>
      /// Refers back to the factory that created this closure. It is hidden from debugger views and
      /// is not read by Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FoldClosures.TypeFoldBinderFactory Binder;
      public Vallavan.Semantics.NodePath ctx;
      public int id;
      public string name;
      /// <summary>
      /// The object reference passed to the first stage. It is stored as given and does not take
      /// part in the result.
      /// </summary>
      public Vallavan.Syntax.ObjectReference ObjectBinding;
      /// <summary>
      /// Already-folded type body. Its Result is the whole output of this closure.
      /// </summary>
      public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc;
      
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TypeFoldBound(FoldClosures.TypeFoldBinderFactory binder, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference objectBinding, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.Fields, Vallavan.Syntax.Keys, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.FieldGroups>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tbacc)
      {
        this.Binder = binder;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.ObjectBinding = objectBinding;
        this.tbacc = tbacc;
      }
      
      /// <summary>
      /// Receives the position array that completes the call, but the output does not depend on it.
      /// </summary>
      public
      override
      B
      Invoke(H p)
      {
        // Returns the body's sequence unchanged, with no copy and no appended nodes. Any laziness
        // in the body's Result therefore passes straight through to the caller.
        return this.tbacc.Result;
      }
    }
    
    /// <summary>
    /// Three-part combiner for bodies made of properties, query elements and code. It takes all its
    /// inputs in one call and needs no second stage.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class PropertyQueryChainFold
    : O
    {
      internal PropertyQueryChainFold()
      {
      }
      
      /// <summary>
      /// The path argument ctx is accepted to fit the callback shape but does not affect the
      /// result. Only the three Results are combined.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.QueryElements, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> eacc, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cacc)
      {
        // The nesting fixes the order as properties, then query elements, then code. For example,
        // pacc [p1], eacc [e1, e2] and cacc [] enumerate as p1, e1, e2. An empty child sequence
        // just contributes nothing, and all three inputs are enumerated lazily when the result is
        // walked.
        return I.Append<Vallavan.Semantics.PositionalNode>(I.Append<Vallavan.Semantics.PositionalNode>(pacc.Result, eacc.Result), cacc.Result);
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.PropertyQueryChainFold Instance = new FoldClosures.PropertyQueryChainFold();
    }
    
    /// <summary>
    /// Callback for a query-like object. It takes the path, id, name, folded body and positions in
    /// a single five-argument call.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class QueryBodyFold
    : M
    {
      internal QueryBodyFold()
      {
      }
      
      /// <summary>
      /// Unlike the factory pattern used above, the positions p arrive directly as the last
      /// argument, so no intermediate closure is created.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.QueryElements, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> qbacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // The folded body already contains the properties, elements and code, so its Result is
        // returned unchanged. The other arguments do not influence the output.
        return qbacc.Result;
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.QueryBodyFold Instance = new FoldClosures.QueryBodyFold();
    }
    
    /// <summary>
    /// Combiner for a body with properties, an optional schema section, an optional
    /// layout-and-actions section and code. Either optional section may be absent.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class PageLayoutFold
    : S
    {
      internal PageLayoutFold()
      {
      }
      
      /// <summary>
      /// The schema and layout inputs are F# options, and the code input is always present. The
      /// result always begins with the property nodes and ends with the code nodes.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.XmlPortSchema, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> sacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> rpacc, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> cacc)
      {
        // Starts from the property nodes. Each present optional section is then appended in turn.
        B result = pacc.Result;
        // In F#, None is represented as null at runtime, so a non-null sacc means Some and Value
        // can be read.
        if (sacc != null)
        {
          // Schema nodes go after properties. When sacc is None, nothing is added and the order of
          // the remaining parts is kept.
          result = I.Append<Vallavan.Semantics.PositionalNode>(result, sacc.Value.Result);
        }
        // Same None-as-null test as for the schema section.
        if (rpacc != null)
        {
          // Layout nodes come after any schema nodes. For example, properties [a], schema None,
          // layout [l] and code [c] enumerate as a, l, c.
          result = I.Append<Vallavan.Semantics.PositionalNode>(result, rpacc.Value.Result);
        }
        // Code nodes are always appended last, whether or not either optional section was present.
        return I.Append<Vallavan.Semantics.PositionalNode>(result, cacc.Result);
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.PageLayoutFold Instance = new FoldClosures.PageLayoutFold();
    }
    
    /// <summary>
    /// Callback for an object whose folded body bundles properties, an optional schema, an optional
    /// nested page-style section and code. The body arrives already combined into one Folded value.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class XmlPortFold
    : U
    {
      internal XmlPortFold()
      {
      }
      
      /// <summary>
      /// Like QueryBodyFold, this takes the positions as a direct fifth argument rather than
      /// through a returned function.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.XmlPortSchema>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> xbacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Returns the single folded body's Result as is. The path, id, name and positions do not
        // change the output.
        return xbacc.Result;
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.XmlPortFold Instance = new FoldClosures.XmlPortFold();
    }
    
    /// <summary>
    /// Combiner for a body made of properties, a procedure declaration and an event declaration,
    /// taking all three folded parts in one call.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class ProcedureEventFold
    : T
    {
      internal ProcedureEventFold()
      {
      }
      
      /// <summary>
      /// The three Results are joined and ctx is not consulted.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pdacc, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> edacc)
      {
        // The order is properties, then procedures, then events. For example, pacc [p], pdacc [f,
        // g] and edacc [e] enumerate as p, f, g, e.
        return I.Append<Vallavan.Semantics.PositionalNode>(I.Append<Vallavan.Semantics.PositionalNode>(pacc.Result, pdacc.Result), edacc.Result);
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.ProcedureEventFold Instance = new FoldClosures.ProcedureEventFold();
    }
    
    /// <summary>
    /// Callback whose inputs are a path, a name, a folded body of properties, procedures and
    /// events, and positions. Unlike the other id-carrying callbacks, it takes no int id.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class ProcedureOnlyFold
    : D
    {
      internal ProcedureOnlyFold()
      {
      }
      
      /// <summary>
      /// The body tuple was combined before this call, so there is nothing left to append here.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
      {
        // Passes the body's sequence through unchanged, with name and p not affecting the result.
        return bacc.Result;
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.ProcedureOnlyFold Instance = new FoldClosures.ProcedureOnlyFold();
    }
    
    /// <summary>
    /// Combiner for an enum-like body made of properties followed by values.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class PropertyEnumFold
    : C
    {
      internal PropertyEnumFold()
      {
      }
      
      /// <summary>
      /// Only pacc and vacc contribute to the result, and ctx is ignored.
      /// </summary>
      public
      override
      B
      Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.EnumValue, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> vacc)
      {
        // Property nodes always precede value nodes. When there are no values, the result
        // enumerates just the property nodes.
        return I.Append<Vallavan.Semantics.PositionalNode>(pacc.Result, vacc.Result);
      }
      
      /// <summary>
      /// Stateless, so a single shared Instance serves every use.
      /// </summary>
      internal static readonly FoldClosures.PropertyEnumFold Instance = new FoldClosures.PropertyEnumFold();
    }
    
    /// <summary>
    /// Five-argument factory for an enum-like object that carries an F# list of object references.
    /// Like TypeFoldBinderFactory, it returns a function still waiting for the positions.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class EnumInterfacesFoldFactory
    : P
    {
      internal EnumInterfacesFoldFactory()
      {
      }
      
      /// <summary>
      /// The first stage of the call. The caller must invoke the returned FSharpFunc with the
      /// position array to obtain the sequence.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      public
      override
      V
      Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc)
      {
        // Captures all the arguments plus this factory in a new closure. Each call therefore
        // allocates one EnumInterfacesFold.
        return new FoldClosures.EnumInterfacesFold(this, ctx, id, name, interfaces, bacc);
      }
      
      /// <summary>
      /// The factory holds no per-call state, so one Instance is shared.
      /// </summary>
      internal static readonly FoldClosures.EnumInterfacesFoldFactory Instance = new FoldClosures.EnumInterfacesFoldFactory();
    }
    
    /// <summary>
    /// Second stage produced by EnumInterfacesFoldFactory. It holds the captured arguments until
    /// the positions are applied.
    /// </summary>
    [System.Serializable]
    internal
    sealed
    class EnumInterfacesFold
    : V
    {
      /// <summary>
      /// Refers back to the creating factory. It is hidden from debugger views and is not read by
      /// Invoke.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
      public FoldClosures.EnumInterfacesFoldFactory Host;
      public Vallavan.Semantics.NodePath ctx;
      public int id;
      public string name;
      /// <summary>
      /// The list of object references captured from the first stage. It is kept as given and is
      /// not added to the output.
      /// </summary>
      public Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference> interfaces;
      public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc;
      
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal EnumInterfacesFold(FoldClosures.EnumInterfacesFoldFactory host, Vallavan.Semantics.NodePath ctx, int id, string name, Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.ObjectReference> interfaces, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property, Vallavan.Syntax.EnumValue>, System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc)
      {
        this.Host = host;
        this.ctx = ctx;
        this.id = id;
        this.name = name;
        this.interfaces = interfaces;
        this.bacc = bacc;
      }
      
      /// <summary>
      /// Receives the position array that completes the two-stage call, but the array does not
      /// change the output.
      /// </summary>
      public
      override
      B
      Invoke(H p)
      {
        // Returns the folded properties-and-values body unchanged, so any nodes for the captured
        // object references must already be part of it.
        return this.bacc.Result;
      }
    }
  }
}
