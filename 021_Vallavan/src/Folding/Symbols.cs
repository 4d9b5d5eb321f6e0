/*
 * Supplies the callbacks that a fold over the syntax tree uses to turn each node into a sequence
 * of PositionalNode values, each written as an F# function object deriving from FSharpFunc. Many
 * of these callbacks just pass on the Result of one child accumulator. PropertyAssemblyAppender
 * joins two accumulators. The type-definition, parameter-evaluation and variable-statement folders
 * hand ctx and the node's positions to PositionFolder.SpanningNodes. Callbacks that take all their
 * arguments at once are shared static singletons. Each factory instead takes its leading arguments
 * first and returns an application object holding them, which the fold later invokes with the
 * positions array (procedures take the return-type accumulator too).
 */
namespace Folding {
internal static partial class FoldClosures {
/// <summary>
/// Callback for a node with an index, a name, an object reference and a folded (Property,
/// EnumValue) pair. It is curried: Invoke takes those five values and returns a
/// TupleFolderApplication that still waits for the node's positions. The value finally produced is
/// the pair accumulator's Result, and the other four values are only carried along.
/// </summary>
[System.Serializable]
internal sealed class TupleFolderFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,int,string,Vallavan.Syntax.ObjectReference,Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.EnumValue>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
/// <summary>
/// Marked DebuggerNonUserCode, so the debugger steps over this constructor; the factory holds no
/// fields, so construction does nothing.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
internal TupleFolderFactory() {
}
/// <summary>
/// Each call allocates a new application object and copies the five arguments into it. bacc.Result
/// is not read here, only later when the returned function receives positions, so evaluation of the
/// accumulator is deferred to that second step.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.EnumValue>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc) {
return new FoldClosures.TupleFolderApplication(this, ctx, id, name, oref, bacc);
}
/// <summary>
/// The factory has no state, so this one instance can serve every node of this kind instead of
/// allocating a factory per call.
/// </summary>
internal static readonly FoldClosures.TupleFolderFactory TupleFolderSingleton = new FoldClosures.TupleFolderFactory();
}
/// <summary>
/// Second stage of TupleFolderFactory: holds the values captured by the factory's Invoke and
/// produces the node sequence once positions arrive.
/// </summary>
[System.Serializable]
internal sealed class TupleFolderApplication : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
/// <summary>
/// Hidden from debugger variable windows; it refers back to the stateless factory that created this
/// object.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public FoldClosures.TupleFolderFactory Factory;
public Vallavan.Semantics.NodePath ctx;
public int id;
public string name;
public Vallavan.Syntax.ObjectReference oref;
/// <summary>
/// The only captured value that the result of Invoke is built from.
/// </summary>
public Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.EnumValue>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc;
[System.Diagnostics.DebuggerNonUserCode()]
internal TupleFolderApplication(FoldClosures.TupleFolderFactory factory, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.EnumValue>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc) {
this.Factory = factory;
this.ctx = ctx;
this.id = id;
this.name = name;
this.oref = oref;
this.bacc = bacc;
}
/// <summary>
/// Returns the captured bacc.Result unchanged and ignores p, so this node contributes no
/// position-derived nodes of its own. For example, a bacc whose Result holds two nodes yields
/// exactly those two, whatever p contains, including an empty array.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
FoldClosures.TupleFolderFactory _ = this.Factory;
Vallavan.Semantics.NodePath ctx = this.ctx;
int id = this.id;
string name = this.name;
Vallavan.Syntax.ObjectReference oref = this.oref;
Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.EnumValue>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc = this.bacc;
return bacc.Result;
}
}
/// <summary>
/// Four-argument callback that returns the property accumulator's Result as is. Because the fold
/// passes ctx, name, pracc and p in a single Invoke, no application class or captured state is
/// needed.
/// </summary>
[System.Serializable]
internal sealed class PropertyAccumulatorSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,string,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal PropertyAccumulatorSelector() {
}
/// <summary>
/// The output is the same object as pracc.Result, so nothing is copied or enumerated here; ctx,
/// name and p do not change it.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, string name, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
return pracc.Result;
}
/// <summary>
/// Stateless, so one shared instance is enough for every call.
/// </summary>
internal static readonly FoldClosures.PropertyAccumulatorSelector PropertyAccumulatorSingleton = new FoldClosures.PropertyAccumulatorSelector();
}
/// <summary>
/// Same pass-through as PropertyAccumulatorSelector, for a named property that also carries an
/// object reference; all five arguments arrive in one Invoke.
/// </summary>
[System.Serializable]
internal sealed class ObjectReferencePropertySelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,string,Vallavan.Syntax.ObjectReference,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal ObjectReferencePropertySelector() {
}
/// <summary>
/// Only pracc.Result reaches the output; oref, ctx, name and the positions leave it unchanged.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
return pracc.Result;
}
internal static readonly FoldClosures.ObjectReferencePropertySelector ObjectReferencePropertySingleton = new FoldClosures.ObjectReferencePropertySelector();
}
/// <summary>
/// Pass-through for a property identified by an integer index and a name, taking all five arguments
/// in one call.
/// </summary>
[System.Serializable]
internal sealed class IndexedPropertySelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,int,string,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal IndexedPropertySelector() {
}
/// <summary>
/// Returns pracc.Result; the index id plays no part in the result, so two calls differing only in
/// id give the same sequence object.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
return pracc.Result;
}
/// <summary>
/// Single shared instance; the class holds no fields, so sharing it across calls is harmless.
/// </summary>
internal static readonly FoldClosures.IndexedPropertySelector IndexedPropertySingleton = new FoldClosures.IndexedPropertySelector();
}
/// <summary>
/// Curried counterpart of ObjectReferencePropertySelector that also receives an index. Invoke takes
/// the first five arguments and returns an ObjectReferenceFolderApplication; the positions are
/// supplied in a second call.
/// </summary>
[System.Serializable]
internal sealed class ObjectReferenceFolderFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,int,string,Vallavan.Syntax.ObjectReference,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal ObjectReferenceFolderFactory() {
}
/// <summary>
/// Captures the arguments without reading pracc.Result; the read happens only when the returned
/// function is invoked.
/// </summary>
[System.Diagnostics.DebuggerNonUserCode()]
public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc) {
return new FoldClosures.ObjectReferenceFolderApplication(this, ctx, id, name, oref, pracc);
}
/// <summary>
/// Stateless factory shared by all callers.
/// </summary>
internal static readonly FoldClosures.ObjectReferenceFolderFactory ObjectReferenceFolderSingleton = new FoldClosures.ObjectReferenceFolderFactory();
}
/// <summary>
/// Holds the five values captured by ObjectReferenceFolderFactory until the positions are supplied.
/// </summary>
[System.Serializable]
internal sealed class ObjectReferenceFolderApplication : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
/// <summary>
/// Not shown in debugger variable windows; points back to the factory that created this object.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public FoldClosures.ObjectReferenceFolderFactory Factory;
public Vallavan.Semantics.NodePath ctx;
public int id;
public string name;
public Vallavan.Syntax.ObjectReference oref;
/// <summary>
/// The captured property accumulator whose Result becomes the output.
/// </summary>
public Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc;
[System.Diagnostics.DebuggerNonUserCode()]
internal ObjectReferenceFolderApplication(FoldClosures.ObjectReferenceFolderFactory factory, Vallavan.Semantics.NodePath ctx, int id, string name, Vallavan.Syntax.ObjectReference oref, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc) {
this.Factory = factory;
this.ctx = ctx;
this.id = id;
this.name = name;
this.oref = oref;
this.pracc = pracc;
}
/// <summary>
/// Ignores p and returns the captured pracc.Result, so the node sequence is fixed once the factory
/// step has run.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
FoldClosures.ObjectReferenceFolderFactory _ = this.Factory;
Vallavan.Semantics.NodePath ctx = this.ctx;
int id = this.id;
string name = this.name;
Vallavan.Syntax.ObjectReference oref = this.oref;
Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc = this.pracc;
return pracc.Result;
}
}
/// <summary>
/// Same signature and same behaviour as PropertyAccumulatorSelector, kept as a separate class with
/// its own singleton instance.
/// </summary>
[System.Serializable]
internal sealed class NamedPropertySelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,string,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal NamedPropertySelector() {
}
/// <summary>
/// Returns pracc.Result unchanged; name and p do not influence the output.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, string name, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pracc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
return pracc.Result;
}
/// <summary>
/// One shared instance, since the callback keeps no state between calls.
/// </summary>
internal static readonly FoldClosures.NamedPropertySelector NamedPropertySingleton = new FoldClosures.NamedPropertySelector();
}
/// <summary>
/// Joins the nodes of a property accumulator and a .NET assembly accumulator into one sequence,
/// taking ctx and both accumulators in a single Invoke.
/// </summary>
[System.Serializable]
internal sealed class PropertyAssemblyAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal PropertyAssemblyAppender() {
}
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.Property,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pacc, Vallavan.Folder.Folded<Vallavan.Syntax.DotNetAssembly,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> dnaacc) {
// Seq.append is lazy: both Result values are read now, but neither sequence is enumerated until
// the caller does so. Order is kept, all of pacc's nodes first: with two property nodes and one
// assembly node the caller sees three nodes, the assembly node last.
return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Semantics.PositionalNode>(pacc.Result, dnaacc.Result);
}
/// <summary>
/// Stateless, so a single instance serves all calls.
/// </summary>
internal static readonly FoldClosures.PropertyAssemblyAppender PropertyAssemblySingleton = new FoldClosures.PropertyAssemblyAppender();
}
/// <summary>
/// Pass-through for a named node whose accumulator folds a (Property, DotNetAssembly) pair; all
/// four arguments come in one Invoke.
/// </summary>
[System.Serializable]
internal sealed class AssemblyTupleSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,string,Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.DotNetAssembly>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal AssemblyTupleSelector() {
}
/// <summary>
/// Returns bacc.Result as is; name, ctx and p do not alter it.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, string name, Vallavan.Folder.Folded<System.Tuple<Vallavan.Syntax.Property,Vallavan.Syntax.DotNetAssembly>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> bacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
return bacc.Result;
}
internal static readonly FoldClosures.AssemblyTupleSelector AssemblyTupleSingleton = new FoldClosures.AssemblyTupleSelector();
}
/// <summary>
/// Curried callback for a type definition. The first stage takes ctx, the annotations accumulator,
/// the identifier, the type-definition accumulator and the scope, and returns a
/// TypeDefinitionFolderApplication that still needs the positions.
/// </summary>
[System.Serializable]
internal sealed class TypeDefinitionFolderFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Vallavan.Syntax.Identifier,Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Vallavan.Syntax.VariableScope,Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal TypeDefinitionFolderFactory() {
}
[System.Diagnostics.DebuggerNonUserCode()]
public override Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc, Vallavan.Syntax.VariableScope globl) {
// Only captures the five values; no nodes are computed until the returned function is called with
// positions.
return new FoldClosures.TypeDefinitionFolderApplication(this, ctx, annos, id, tdacc, globl);
}
/// <summary>
/// Shared stateless factory instance.
/// </summary>
internal static readonly FoldClosures.TypeDefinitionFolderFactory TypeDefinitionFolderSingleton = new FoldClosures.TypeDefinitionFolderFactory();
}
/// <summary>
/// Second stage of TypeDefinitionFolderFactory, holding the captured values until the positions
/// arrive.
/// </summary>
[System.Serializable]
internal sealed class TypeDefinitionFolderApplication : Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
/// <summary>
/// Hidden from debugger variable windows; refers back to the creating factory.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public FoldClosures.TypeDefinitionFolderFactory Factory;
public Vallavan.Semantics.NodePath ctx;
public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos;
public Vallavan.Syntax.Identifier id;
public Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc;
public Vallavan.Syntax.VariableScope globl;
[System.Diagnostics.DebuggerNonUserCode()]
internal TypeDefinitionFolderApplication(FoldClosures.TypeDefinitionFolderFactory factory, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc, Vallavan.Syntax.VariableScope globl) {
this.Factory = factory;
this.ctx = ctx;
this.annos = annos;
this.id = id;
this.tdacc = tdacc;
this.globl = globl;
}
/// <summary>
/// A new empty child sequence is created on every call, so repeated invocations do not share any
/// accumulated state.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> xs;
FoldClosures.TypeDefinitionFolderFactory _ = this.Factory;
Vallavan.Semantics.NodePath ctx = this.ctx;
Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos = this.annos;
Vallavan.Syntax.Identifier id = this.id;
Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc = this.tdacc;
Vallavan.Syntax.VariableScope globl = this.globl;
// Starting from an empty sequence means PositionFolder.SpanningNodes sees no child nodes. The output
// therefore depends only on ctx and p.
xs = Microsoft.FSharp.Collections.SeqModule.Empty<Vallavan.Semantics.PositionalNode>();
// Casting the ImmutableArray to IEnumerable<Position> boxes the struct, giving SpanningNodes an
// ordinary sequence of positions to read.
return Helpers.PositionFolder.SpanningNodes(ctx, (System.Collections.Generic.IEnumerable<Vallavan.Syntax.Position>)p, xs);
}
}
/// <summary>
/// Produces nodes for a parameter evaluation from its own positions only. The evaluation kind,
/// identifier and type-definition accumulator do not reach PositionFolder.SpanningNodes.
/// </summary>
[System.Serializable]
internal sealed class ParameterEvaluationFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Syntax.ParameterEvaluation,Vallavan.Syntax.Identifier,Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal ParameterEvaluationFolder() {
}
/// <summary>
/// Unlike TypeDefinitionFolderFactory there is no two-stage step here: all five arguments arrive
/// together, a fresh empty child sequence is built, and it is passed with ctx and p.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.ParameterEvaluation pe, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> tdacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> xs;
xs = Microsoft.FSharp.Collections.SeqModule.Empty<Vallavan.Semantics.PositionalNode>();
// The positions array is boxed by the cast to IEnumerable<Position>, as in
// TypeDefinitionFolderApplication.
return Helpers.PositionFolder.SpanningNodes(ctx, (System.Collections.Generic.IEnumerable<Vallavan.Syntax.Position>)p, xs);
}
/// <summary>
/// Shared instance; the folder keeps no state between calls.
/// </summary>
internal static readonly FoldClosures.ParameterEvaluationFolder ParameterEvaluationSingleton = new FoldClosures.ParameterEvaluationFolder();
}
/// <summary>
/// Folds a variable statement. The optional declarations fold supplies the child nodes, and the
/// statement's own positions are added through PositionFolder.SpanningNodes.
/// </summary>
[System.Serializable]
internal sealed class VariableStatementFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>,Vallavan.Folder.Folded<Vallavan.Syntax.Statement,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal VariableStatementFolder() {
}
/// <summary>
/// Turns the optional declarations accumulator into a list of zero or one entries, maps each entry
/// to its Result, flattens the outcome into one child sequence and passes that with ctx and p to
/// SpanningNodes.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Semantics.NodePath ctx, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> vacc, Vallavan.Folder.Folded<Vallavan.Syntax.Statement,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> sacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
// Shared identity-style function that maps a folded declarations value to its Result; used as the
// mapping function below.
FoldClosures.VariableDeclarationsIdentity selector = FoldClosures.VariableDeclarationsIdentity.VariableDeclarationsSingleton;
Microsoft.FSharp.Collections.FSharpList<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> xs;
// F# represents None as null, so this branch covers a statement with no declarations and leaves
// the list empty.
if (vacc == null) {
xs = Microsoft.FSharp.Collections.FSharpList<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>.Empty;
} else {
Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> _v = vacc;
// Some(d) becomes the one-element list [d], so the rest of the method handles both cases through
// the same list operations.
xs = Microsoft.FSharp.Collections.FSharpList<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>.Cons(_v.Value, Microsoft.FSharp.Collections.FSharpList<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>.Empty);
}
Microsoft.FSharp.Collections.FSharpList<System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> vars;
// Maps each entry to its Result: [d] gives [d.Result], and an empty list stays empty.
vars = Microsoft.FSharp.Collections.ListModule.Map<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>((Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>)selector, xs);
System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> xs_1;
// Flattens the zero or one inner sequence into one child sequence. If d.Result holds three nodes,
// those three come out in their original order; with no declarations the sequence is empty.
xs_1 = Microsoft.FSharp.Collections.SeqModule.Concat<System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>,Vallavan.Semantics.PositionalNode>((System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>)vars);
// The child sequence comes from vacc alone; sacc's Result is not added to it.
return Helpers.PositionFolder.SpanningNodes(ctx, (System.Collections.Generic.IEnumerable<Vallavan.Syntax.Position>)p, xs_1);
}
/// <summary>
/// Single shared instance of the stateless folder.
/// </summary>
internal static readonly FoldClosures.VariableStatementFolder VariableStatementSingleton = new FoldClosures.VariableStatementFolder();
}
/// <summary>
/// Maps a folded VariableDeclarations value to its Result; VariableStatementFolder passes it to
/// List.map as the per-entry function.
/// </summary>
[System.Serializable]
internal sealed class VariableDeclarationsIdentity : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal VariableDeclarationsIdentity() {
}
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> declarations) {
// Returns the declarations' Result as is, without copying or enumerating it.
return declarations.Result;
}
/// <summary>
/// Stateless, so one instance is shared by every VariableStatementFolder call.
/// </summary>
internal static readonly FoldClosures.VariableDeclarationsIdentity VariableDeclarationsSingleton = new FoldClosures.VariableDeclarationsIdentity();
}
/// <summary>
/// Curried callback for a procedure. The first stage takes ctx, the annotations accumulator, the
/// procedure scope, the identifier and the parameter-declaration accumulator. It returns a function
/// that still needs the return-type accumulator and then the positions.
/// </summary>
[System.Serializable]
internal sealed class ProcedureFolderFactory : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath,Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Vallavan.Syntax.ProcedureScope,Vallavan.Syntax.Identifier,Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>>> {
[System.Diagnostics.DebuggerNonUserCode()]
internal ProcedureFolderFactory() {
}
[System.Diagnostics.DebuggerNonUserCode()]
public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pdacc) {
// Captures the five values in a new ProcedureFolderApplication; no accumulator Result is read at
// this stage.
return new FoldClosures.ProcedureFolderApplication(this, ctx, annos, ps, id, pdacc);
}
/// <summary>
/// Shared stateless factory instance.
/// </summary>
internal static readonly FoldClosures.ProcedureFolderFactory ProcedureFolderSingleton = new FoldClosures.ProcedureFolderFactory();
}
/// <summary>
/// Derives from the two-argument optimized closure type, so a caller holding both rtoacc and p can
/// pass them in one Invoke instead of applying them one after the other.
/// </summary>
[System.Serializable]
internal sealed class ProcedureFolderApplication : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>,System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> {
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
public FoldClosures.ProcedureFolderFactory Factory;
public Vallavan.Semantics.NodePath ctx;
public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos;
public Vallavan.Syntax.ProcedureScope ps;
public Vallavan.Syntax.Identifier id;
public Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pdacc;
[System.Diagnostics.DebuggerNonUserCode()]
internal ProcedureFolderApplication(FoldClosures.ProcedureFolderFactory factory, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pdacc) {
this.Factory = factory;
this.ctx = ctx;
this.annos = annos;
this.ps = ps;
this.id = id;
this.pdacc = pdacc;
}
/// <summary>
/// Receives the return-type accumulator and the positions together and completes the procedure's
/// fold from the values captured by the factory.
/// </summary>
public override System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode> Invoke(Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> rtoacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
FoldClosures.ProcedureFolderFactory _ = this.Factory;
Vallavan.Semantics.NodePath ctx = this.ctx;
Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> annos = this.annos;
Vallavan.Syntax.ProcedureScope ps = this.ps;
Vallavan.Syntax.Identifier id = this.id;
Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>> pdacc = this.pdacc;
// Returns a delayed sequence. ProcedureNodesGenerator is constructed here with ctx, annos, ps,
// pdacc, rtoacc and p. Seq.delay calls it only when the sequence is enumerated, and again each
// time a new enumerator is requested, so nothing runs until the caller starts reading.
return Microsoft.FSharp.Core.Operators.CreateSequence<Vallavan.Semantics.PositionalNode>(Microsoft.FSharp.Collections.SeqModule.Delay<Vallavan.Semantics.PositionalNode>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,System.Collections.Generic.IEnumerable<Vallavan.Semantics.PositionalNode>>)(new FoldClosures.ProcedureNodesGenerator(ctx, annos, ps, pdacc, rtoacc, p))));
}
}
}
}
