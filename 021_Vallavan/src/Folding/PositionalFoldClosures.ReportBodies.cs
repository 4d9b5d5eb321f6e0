/*
 * Combines the separately folded parts of a body into one flat sequence of PositionalNode values.
 * azc takes the node path, the folded properties and the optional folded dataset, page tuple and
 * rendering, and stores them in a new azd. azd then takes the optional labels result and the
 * code-section result and appends every present part in a fixed order. aze returns a whole body's
 * already-folded sequence unchanged. azf does the same job as azc for the variant with
 * DataSetChanges and page-extension layout and actions, and stores its inputs in an azg. Each
 * stateless function is kept as one shared static instance.
 */
#pragma warning disable 1591

namespace Folding
{
    internal static partial 
  class PositionalFoldClosures
  {





    /// <summary>
    /// A five-argument function over the first parts of a body fold: the node path, the folded
    /// properties, and the optional folded dataset, page tuple and rendering. Because it derives
    /// from the optimized closure base, a caller can pass all five arguments at once through the
    /// Invoke override below. That call returns another function, which still needs the labels
    /// result and the code result. azc holds no fields, so one instance serves every call.
    /// </summary>
    [System.Serializable]internal sealed class azc : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Folder.Folded<Vallavan.Syntax.Property,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSet,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.
    Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.
    Syntax.Position>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
		Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,Vallavan.Syntax.ProcedureDeclaration,
		Vallavan.Syntax.EventDeclaration,
		System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
		System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>>
    {
    // Empty constructor, used only to build the shared instance duf.
    [System.Diagnostics.DebuggerNonUserCode]internal azc()
    {
    }

    // Stores the five inputs, plus this instance as owner, in a new azd without reading any of
    // them. No node sequence is touched until the labels and code results arrive. Each call makes
    // its own azd, so two calls with different properties never share captured state.
    [System.Diagnostics.DebuggerNonUserCode]public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
    Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    Invoke(Vallavan.Semantics.NodePath ctx,Vallavan.Folder.Folded<Vallavan.Syntax.Property,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    pacc,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSet,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    dsacc,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    rpacc,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    reacc)
    {return new azd(this,ctx,pacc,dsacc,rpacc,reacc);}

    // A single shared instance works because azc carries no per-call data.
    internal static readonly azc duf = new azc();}



    /// <summary>
    /// The second stage of the body fold. It holds the five values taken by azc and, once it
    /// receives the optional labels result and the code-section result, builds the combined node
    /// sequence. Its public fields are set once, in the constructor.
    /// </summary>
    [System.Serializable]internal sealed class azd : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
      Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,Vallavan.Syntax.ProcedureDeclaration,
      Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
      {
      /// <summary>
      /// Points back to the azc that created this stage; the attribute hides it from debugger
      /// variable views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]public azc owner;
      /// <summary>
      /// The node path passed to the first stage, stored together with the folded parts.
      /// </summary>
      public Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// The folded properties. This part is not optional, and its Result always opens the output
      /// sequence.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
      /// <summary>
      /// The optional folded dataset. A null value stands for F# None, and that is what Invoke
      /// tests for.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSet,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> dsacc;
      /// <summary>
      /// The optional folded page tuple: property, optional layout, optional actions, code tuple,
      /// identifier and positions. When it is present, only its Result sequence is used.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
      System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.
      Position>>,Vallavan.Syntax.Identifier,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.
      Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      rpacc;
      /// <summary>
      /// The optional folded rendering. When present, it is appended after the page tuple and
      /// before the labels.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      reacc;







      /// <summary>
      /// Copies each argument into the field of the same name, with no checks. A null pacc would
      /// only show up as an exception when Invoke reads pacc.Result.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]internal azd(azc owner, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSet,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> dsacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
      System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      rpacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      reacc)
      {this.owner = owner;this.ctx = ctx;this.pacc = pacc;this.dsacc = dsacc;
      this.rpacc = rpacc;this.reacc = reacc;}

      /// <summary>
      /// Joins the node sequences in a fixed order: properties, dataset, page tuple, rendering,
      /// labels, then code. For example, say pacc gives [a], dsacc is None, rpacc gives [b, c],
      /// reacc is None, lsacc gives [d] and cacc gives [e]. The result then enumerates a, b, c, d,
      /// e. A missing optional part adds nothing and keeps the rest in the same order.
      /// </summary>
      public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>
      Invoke(Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> lsacc,
      Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.ProcedureDeclaration,
      Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
      cacc)
      {System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> nodes = pacc.Result;
      // FSharpOption represents None as null, so the cast to object followed by the null test is
      // the Some check. Seq.append only wraps the two sequences lazily, so the dataset nodes are
      // not enumerated at this point.
      if ((object)dsacc != null) nodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>
      (nodes,dsacc.Value.Result);
      // The page tuple nodes follow the dataset nodes, or follow the properties directly when
      // there is no dataset.
      if ((object)rpacc != null) nodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>
      (nodes,rpacc.Value.Result);
      // The rendering nodes go after everything gathered so far and before the labels.
      if ((object)reacc != null) nodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>
      (nodes,reacc.Value.Result);
      // Labels arrive as the first argument of this stage, yet their nodes come after the
      // rendering and before the code.
      if ((object)lsacc != null) nodes = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>
      (nodes,lsacc.Value.Result);
      // The code-section result is required and always ends the sequence. Every step used
      // Seq.append, so the returned value is a chain of nested lazy appends. The part sequences
      // are read only when a caller enumerates the result, and they are read again on each new
      // enumeration.
      return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>
      (nodes,
      cacc.Result);}}



    /// <summary>
    /// A five-argument function over a whole body fold: node path, an int, a string, the folded
    /// body tuple and a position array. It returns the body's already-folded node sequence as it
    /// is, and adds no node for the int, the string or the positions.
    /// </summary>
    [System.Serializable]internal sealed class aze : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,int,string,Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSet>,
    Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.
    Position>>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    {
    /// <summary>
    /// Empty constructor, used only to build the shared instance duh.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode]internal aze()
    {
    }

    /// <summary>
    /// Returns rbacc.Result without wrapping it. Enumerating the output therefore enumerates the
    /// body fold's own sequence, with the same laziness and the same re-enumeration behaviour.
    /// </summary>
    public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>
    Invoke(Vallavan.Semantics.NodePath ctx,int id,string name,
    Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSet>,
    Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    rbacc,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p)
    {return rbacc.Result;}

    /// <summary>
    /// Shared instance; aze holds no state, so one object is enough.
    /// </summary>
    internal static readonly aze duh = new aze();}



    /// <summary>
    /// The counterpart of azc for bodies whose second part is folded DataSetChanges and whose page
    /// tuple holds an optional PageExtensionLayout and an optional PageExtensionActions. Its
    /// five-argument Invoke also returns a function that still needs the labels result and the code
    /// result.
    /// </summary>
    [System.Serializable]internal sealed class azf : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Folder.Folded<Vallavan.Syntax.Property,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChanges,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
		Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,Vallavan.Syntax.ProcedureDeclaration,
		Vallavan.Syntax.EventDeclaration,
		System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
		System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>>
    {
    // Empty constructor, used only to build the shared instance dui.
    [System.Diagnostics.DebuggerNonUserCode]internal azf()
    {
    }

    // Stores the node path and the four folded parts, together with this instance, in a new azg.
    // Nothing is enumerated or combined at this stage.
    [System.Diagnostics.DebuggerNonUserCode]public override Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
    Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    Invoke(Vallavan.Semantics.NodePath ctx,Vallavan.Folder.Folded<Vallavan.Syntax.Property,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
    pacc,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChanges,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    dscacc,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
    System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
    Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
    System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
    System.Collections.
    Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    rpeacc,
    Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
    System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
    reacc)
    {return new azg(this,ctx,pacc,dscacc,rpeacc,reacc);}

    // Shared instance; azf carries no per-call data, so one object serves every call.
    internal static readonly azf dui = new azf();}



    [System.Serializable]internal sealed partial class azg : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Labels,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,
      Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,Vallavan.Syntax.ProcedureDeclaration,
      Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>
      {
      /// <summary>
      /// Set from the constructor's owner argument, so it refers to the azf that created this azg;
      /// it is hidden from debugger views.
      /// </summary>
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]public azf duj;
      /// <summary>
      /// The node path passed to azf, stored unchanged.
      /// </summary>
      public Vallavan.Semantics.NodePath ctx;
      /// <summary>
      /// The folded properties. This part is not optional, unlike the three fields that follow.
      /// </summary>
      public Vallavan.Folder.Folded<Vallavan.Syntax.Property,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc;
      /// <summary>
      /// The optional folded DataSetChanges. As with the other options, a null value means F# None.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChanges,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      dscacc;
      /// <summary>
      /// The optional folded page tuple with extension layout and actions; only its Result sequence
      /// carries nodes.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
      System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      rpeacc;
      /// <summary>
      /// The optional folded rendering, stored the same way as the rendering in azd.
      /// </summary>
      public Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      reacc;






      /// <summary>
      /// Copies each argument into its field with no checks; the owner parameter goes into duj.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode]internal azg(azf owner,
      Vallavan.Semantics.NodePath ctx,
      Vallavan.Folder.Folded<Vallavan.Syntax.Property,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.DataSetChanges,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      dscacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>,
      System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>,
      Vallavan.Syntax.ProcedureDeclaration,Vallavan.Syntax.EventDeclaration,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,Vallavan.Syntax.Identifier,
      System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      rpeacc,
      Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.Rendering,
      System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>
      reacc)
      {duj = owner;this.ctx = ctx;this.pacc = pacc;this.dscacc = dscacc;
      // The constructor ends with both remaining captured parts assigned, so every field azf
      // passed in is set before the azg is returned.
      this.rpeacc = rpeacc;this.reacc = reacc;}}}
}
