/*
 * Supplies the per-property callbacks for a fold over property syntax nodes, one class for each
 * shape a property can take, and each class keeps one shared Instance. The fold passes each
 * callback the NodePath context, the Property node, its key identifier, the property's raw value
 * or the Folded accumulator of its already folded children, and an ImmutableArray of positions.
 * Callbacks that take raw values (strings, integers, booleans, object references and lists of
 * these) return unit, which F# represents as null. Callbacks that take a Folded accumulator return
 * that accumulator's Result, so the child's outcome passes upward unchanged. The label and
 * expression callbacks are curried: a first call captures their arguments in a continuation
 * object, and the result is produced only when that continuation receives the positions.
 */
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using DebuggerBrowsableState = System.Diagnostics.DebuggerBrowsableState;
using CompilationMapping = Microsoft.FSharp.Core.CompilationMappingAttribute;
using DebuggerNonUserCodeAttribute = System.Diagnostics.DebuggerNonUserCodeAttribute;
using DebuggerBrowsableAttribute = System.Diagnostics.DebuggerBrowsableAttribute;
using RequireQualifiedAccess =
    Microsoft.FSharp.Core.RequireQualifiedAccessAttribute;

namespace Vallavan.Semantics.PrismPath

{
public static partial class PrismPathResolution
  {
    internal sealed partial class PropertyListVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property,global::Microsoft.FSharp.Core.Unit>,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { internal static readonly PropertyListVisitor Instance = new PropertyListVisitor();
// Two folded properties yield unit (null); nothing is combined.
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property,global::Microsoft.FSharp.Core.Unit> p1acc, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Property,global::Microsoft.FSharp.Core.Unit> p2acc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) { return null; } };
    /// <summary>
    /// Callback for a property that has a key but no value. It receives the context, the node, the
    /// key identifier k and the positions, and reads none of them. Because the class has no fields,
    /// calling it cannot change any shared state, and the outcome is the same for every input.
    /// </summary>
    [global::System.Serializable]internal sealed class EmptyPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal EmptyPropertyVisitor() { }
/// <summary>
/// This four-argument Invoke overrides the one declared by OptimizedClosures.FSharpFunc. A caller
/// that supplies all four arguments at once reaches this body directly. A caller that applies them
/// one at a time goes through the base class's curried path and still ends here.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
// F# unit has exactly one value, and compiled code represents it as null. Returning null here is
// therefore the proper unit result, not a missing value, and callers must not treat it as a
// failure.
return null; }
/// <summary>
/// One shared instance is enough because the class is stateless, so the fold can reuse
/// EmptyPropertyVisitor.Instance everywhere without allocating. The static readonly field is
/// assigned once, when the class is first initialised.
/// </summary>
internal static readonly EmptyPropertyVisitor Instance = new EmptyPropertyVisitor(); };
    /// <summary>
    /// Callback for a property whose value is a single string v. The string is never inspected, so
    /// an empty string, a null reference or any other text all give the same unit result.
    /// </summary>
    [global::System.Serializable]internal sealed class StringPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.String,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal StringPropertyVisitor() { }
/// <summary>
/// Five arguments arrive together through the optimized closure path: context, node, key, string
/// value and positions. None of them is read.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly StringPropertyVisitor Instance = new StringPropertyVisitor(); };
    /// <summary>
    /// Has the same shape and behaviour as StringPropertyVisitor: a key plus a string value, with a
    /// unit result. Because it is a separate class, it can be changed without affecting
    /// StringPropertyVisitor.
    /// </summary>
    [global::System.Serializable]internal sealed class AlternateStringPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.String,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal AlternateStringPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
/// <summary>
/// Like every visitor here, it is shared through a static Instance, so no per-property allocation
/// takes place.
/// </summary>
internal static readonly AlternateStringPropertyVisitor Instance = new AlternateStringPropertyVisitor(); };
    /// <summary>
    /// Callback for a property that holds an F# list of strings. The list is never walked, so an
    /// empty list, a one-element list and a long list all give unit, and the cost does not grow
    /// with the list's length.
    /// </summary>
    [global::System.Serializable]internal sealed class StringListPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<global::System.String>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal StringListPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::System.String> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly StringListPropertyVisitor Instance = new StringListPropertyVisitor(); };
    /// <summary>
    /// Curried callback for a label property. The first step takes five arguments: context, node,
    /// key, the label text v and an optional LabelAttributes. It returns another function that
    /// waits for the positions. The attributes are an FSharpOption, so None, which is null at
    /// runtime, is a normal input.
    /// </summary>
    [global::System.Serializable]internal sealed class LabelPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.String,global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes>,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>> { [global::System.Diagnostics.DebuggerNonUserCode]internal LabelPropertyVisitor() { }
/// <summary>
/// Invoke does no work of its own; it packs its five arguments, together with itself as owner, into
/// a new LabelPropertyContinuation. Each call therefore allocates one object, and the label's
/// result is decided only when the positions are applied.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes) {
return new LabelPropertyContinuation(this, ctx, node, k, v, attributes); }
/// <summary>
/// The visitor itself holds no fields, so this single instance serves every label property. Each
/// label still gets its own continuation object from Invoke.
/// </summary>
internal static readonly LabelPropertyVisitor Instance = new LabelPropertyVisitor(); };
    /// <summary>
    /// This closure handles the last, positions-only step of a label property. It keeps each
    /// earlier argument in a public field that only the constructor assigns. Its Invoke returns
    /// unit without reading those fields or the positions.
    /// </summary>
    [global::System.Serializable]internal sealed class LabelPropertyContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> {
      /// <summary>
      /// The owner field refers back to the LabelPropertyVisitor that created this closure.
      /// DebuggerBrowsable set to Never hides it from debugger variable views, so only the captured
      /// arguments show there.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Vallavan.Semantics.PrismPath.PrismPathResolution.LabelPropertyVisitor owner;
/// <summary>
/// The fields ctx, node, k, v and attributes hold the values given to LabelPropertyVisitor.Invoke,
/// in the same order. Code that needs them when the positions arrive can read them from here.
/// </summary>
public global::Vallavan.Semantics.NodePath ctx;
public global::Vallavan.Syntax.Property node;
public global::Vallavan.Syntax.Identifier k;
public global::System.String v;
public global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes;
 /// <summary>
 /// The constructor only copies its arguments into fields, in parameter order. DebuggerNonUserCode
 /// makes the debugger step over it.
 /// </summary>
 [global::System.Diagnostics.DebuggerNonUserCode]internal LabelPropertyContinuation(global::Vallavan.Semantics.PrismPath.PrismPathResolution.LabelPropertyVisitor owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.String v, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.LabelAttributes> attributes) {
this.owner = owner;
 this.ctx = ctx;
this.node = node;
this.k = k;
this.v = v;
this.attributes = attributes; }
/// <summary>
/// This is the final step of the label callback. Given any positions array, including an empty or
/// default one, it returns unit.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; } }
    /// <summary>
    /// Callback for a property whose option values have already been folded. Its valuesacc argument
    /// carries the result of folding a list of optional identifiers, so any Some or None entries
    /// were handled before this call.
    /// </summary>
    [global::System.Serializable]internal sealed class OptionValuesPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal OptionValuesPropertyVisitor() { }
/// <summary>
/// Returns valuesacc.Result directly, so the folded list's result passes up unchanged. The key, the
/// node and the positions are not consulted.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.Identifier>>,global::Microsoft.FSharp.Core.Unit> valuesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return valuesacc.Result; }
/// <summary>
/// The class is stateless, so one shared instance serves every option-values property.
/// </summary>
internal static readonly OptionValuesPropertyVisitor Instance = new OptionValuesPropertyVisitor(); };
    /// <summary>
    /// Callback for a property that holds a list of identifier-equals-string pairs (iess). Unlike
    /// the Folded visitors, it receives the raw FSharpList rather than a folded accumulator, and it
    /// returns unit without walking that list.
    /// </summary>
    [global::System.Serializable]internal sealed class IdentifierEqualsStringPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal IdentifierEqualsStringPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.IdentifierEqualsString> iess, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly IdentifierEqualsStringPropertyVisitor Instance = new IdentifierEqualsStringPropertyVisitor(); };
    /// <summary>
    /// Follows the same pattern for a list of qualified-name-equals-qualified-name pairs. The raw
    /// list v arrives unfolded and is not traversed, so the result is unit whether the list is
    /// empty or long.
    /// </summary>
    [global::System.Serializable]internal sealed class QualifiedNameEqualsPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal QualifiedNameEqualsPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.QualifiedNameEqualsQualifiedName> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly QualifiedNameEqualsPropertyVisitor Instance = new QualifiedNameEqualsPropertyVisitor(); };
    /// <summary>
    /// Callback for an integer-valued property. v is a plain Int32, so zero, negative values,
    /// Int32.MinValue and Int32.MaxValue all arrive unchanged, and none of them is range-checked
    /// here.
    /// </summary>
    [global::System.Serializable]internal sealed class IntegerPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.Int32,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal IntegerPropertyVisitor() { }
/// <summary>
/// The integer value is not read, so no overflow or conversion can happen in this body.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Int32 v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly IntegerPropertyVisitor Instance = new IntegerPropertyVisitor(); };
    /// <summary>
    /// Callback for a boolean property. True and false both give unit, since v is not branched on.
    /// </summary>
    [global::System.Serializable]internal sealed class BooleanPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::System.Boolean,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal BooleanPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::System.Boolean v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly BooleanPropertyVisitor Instance = new BooleanPropertyVisitor(); };
    /// <summary>
    /// Callback for a property that names one object reference v. The reference is not looked up or
    /// resolved here, so this step never reports a reference that cannot be found.
    /// </summary>
    [global::System.Serializable]internal sealed class ObjectReferencePropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Syntax.ObjectReference,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal ObjectReferencePropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Syntax.ObjectReference v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly ObjectReferencePropertyVisitor Instance = new ObjectReferencePropertyVisitor(); };
    /// <summary>
    /// Behaves like ObjectReferencePropertyVisitor but takes an F# list of references. An empty
    /// list is accepted, and the list is not traversed.
    /// </summary>
    [global::System.Serializable]internal sealed class ObjectReferenceListPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal ObjectReferenceListPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.ObjectReference> v, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return null; }
internal static readonly ObjectReferenceListPropertyVisitor Instance = new ObjectReferenceListPropertyVisitor(); };
    /// <summary>
    /// Callback for a permission property. permacc is the Folded accumulator for a Permission, so
    /// the permission was folded before this callback runs.
    /// </summary>
    [global::System.Serializable]internal sealed class PermissionPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal PermissionPropertyVisitor() { }
/// <summary>
/// Returning permacc.Result makes this visitor a pass-through: whatever the permission fold
/// produced becomes this property's result. The key and the positions play no part.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Permission,global::Microsoft.FSharp.Core.Unit> permacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return permacc.Result; }
internal static readonly PermissionPropertyVisitor Instance = new PermissionPropertyVisitor(); };
    /// <summary>
    /// Curried callback for an expression property. The first application takes the context, the
    /// node, the key, the folded expression eacc and a single Position, epos. It returns a closure
    /// that still needs the positions array.
    /// </summary>
    [global::System.Serializable]internal sealed class ExpressionPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit>,global::Vallavan.Syntax.Position,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>> { [global::System.Diagnostics.DebuggerNonUserCode]internal ExpressionPropertyVisitor() { }
/// <summary>
/// Like the label visitor, Invoke only allocates an ExpressionPropertyContinuation that holds its
/// arguments. The expression's result is read later, when that closure receives the positions.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCode]
public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Syntax.Position epos) {
return new ExpressionPropertyContinuation(this, ctx, node, k, eacc, epos); }
/// <summary>
/// One shared visitor instance serves every expression property, while each expression gets its own
/// continuation object.
/// </summary>
internal static readonly ExpressionPropertyVisitor Instance = new ExpressionPropertyVisitor(); };
    /// <summary>
    /// This closure handles the positions step of an expression property, and its fields mirror the
    /// arguments of ExpressionPropertyVisitor.Invoke. Its Invoke returns eacc.Result, so the folded
    /// expression's result is what the whole curried call yields.
    /// </summary>
    [global::System.Serializable]internal sealed class ExpressionPropertyContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Vallavan.Semantics.PrismPath.PrismPathResolution.ExpressionPropertyVisitor owner;
public global::Vallavan.Semantics.NodePath ctx;
public global::Vallavan.Syntax.Property node;
public global::Vallavan.Syntax.Identifier k;
/// <summary>
/// eacc is the already folded expression. It is the captured value that this closure's Invoke
/// reads.
/// </summary>
public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc;
/// <summary>
/// epos holds the single Position given in the first step, which is a separate value from the
/// positions array supplied later.
/// </summary>
public global::Vallavan.Syntax.Position epos;
 [global::System.Diagnostics.DebuggerNonUserCode]internal ExpressionPropertyContinuation(global::Vallavan.Semantics.PrismPath.PrismPathResolution.ExpressionPropertyVisitor owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Syntax.Position epos) {
this.owner = owner;
 this.ctx = ctx;
this.node = node;
this.k = k;
this.eacc = eacc;
this.epos = epos; }
/// <summary>
/// Given any positions array p, it returns the captured accumulator's Result without reading p. The
/// expression's result therefore does not depend on which positions are passed.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return eacc.Result; } }
    /// <summary>
    /// Twin of ExpressionPropertyVisitor for the alternate expression form. It takes the same
    /// arguments, has the same two-step shape and uses its own continuation class, so the two forms
    /// can be changed independently.
    /// </summary>
    [global::System.Serializable]internal sealed class AlternateExpressionPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit>,global::Vallavan.Syntax.Position,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>> { [global::System.Diagnostics.DebuggerNonUserCode]internal AlternateExpressionPropertyVisitor() { }
[global::System.Diagnostics.DebuggerNonUserCode]
public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Syntax.Position epos) {
return new AlternateExpressionPropertyContinuation(this, ctx, node, k, eacc, epos); }
internal static readonly AlternateExpressionPropertyVisitor Instance = new AlternateExpressionPropertyVisitor(); };
    /// <summary>
    /// This is the continuation for AlternateExpressionPropertyVisitor. Its fields and behaviour
    /// match ExpressionPropertyContinuation, and it returns eacc.Result once the positions arrive.
    /// </summary>
    [global::System.Serializable]internal sealed class AlternateExpressionPropertyContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public global::Vallavan.Semantics.PrismPath.PrismPathResolution.AlternateExpressionPropertyVisitor owner;
public global::Vallavan.Semantics.NodePath ctx;
public global::Vallavan.Syntax.Property node;
public global::Vallavan.Syntax.Identifier k;
public global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc;
public global::Vallavan.Syntax.Position epos;
 [global::System.Diagnostics.DebuggerNonUserCode]internal AlternateExpressionPropertyContinuation(global::Vallavan.Semantics.PrismPath.PrismPathResolution.AlternateExpressionPropertyVisitor owner, global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Expression,global::Microsoft.FSharp.Core.Unit> eacc, global::Vallavan.Syntax.Position epos) {
this.owner = owner;
 this.ctx = ctx;
this.node = node;
this.k = k;
this.eacc = eacc;
this.epos = epos; }
/// <summary>
/// The positions are accepted only to complete the curried call; the result comes entirely from the
/// captured accumulator.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return eacc.Result; } }
    /// <summary>
    /// Callback for a table relation property. trsacc is the folded result of a list of
    /// TableRelation values, so each relation in the list was handled by the fold before this call.
    /// </summary>
    [global::System.Serializable]internal sealed class TableRelationPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal TableRelationPropertyVisitor() { }
/// <summary>
/// Returns trsacc.Result unchanged; an empty relation list yields whatever Result its accumulator
/// holds.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.TableRelation>,global::Microsoft.FSharp.Core.Unit> trsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return trsacc.Result; }
internal static readonly TableRelationPropertyVisitor Instance = new TableRelationPropertyVisitor(); };
    /// <summary>
    /// Callback for a view expression property. Here the key identifier parameter is named s rather
    /// than k; it sits in the same position and is not read.
    /// </summary>
    [global::System.Serializable]internal sealed class ViewExpressionPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal ViewExpressionPropertyVisitor() { }
/// <summary>
/// Passes veacc.Result straight through, so the folded view expression decides this property's
/// result.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ViewExpression,global::Microsoft.FSharp.Core.Unit> veacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return veacc.Result; }
internal static readonly ViewExpressionPropertyVisitor Instance = new ViewExpressionPropertyVisitor(); };
    /// <summary>
    /// Callback for an order-by property. obesacc holds the folded list of order-by expressions,
    /// and Invoke returns its Result as it is.
    /// </summary>
    [global::System.Serializable]internal sealed class OrderByPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal OrderByPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.OrderByExpression>,global::Microsoft.FSharp.Core.Unit> obesacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return obesacc.Result; }
internal static readonly OrderByPropertyVisitor Instance = new OrderByPropertyVisitor(); };
    /// <summary>
    /// Callback for a condition property. leacc is the folded list of Condition values, and its
    /// Result passes through without being combined with anything.
    /// </summary>
    [global::System.Serializable]internal sealed class ConditionPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal ConditionPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Condition>,global::Microsoft.FSharp.Core.Unit> leacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return leacc.Result; }
internal static readonly ConditionPropertyVisitor Instance = new ConditionPropertyVisitor(); };
    /// <summary>
    /// Callback for a calc formula property. cfacc carries the folded CalcFormula, and Invoke
    /// returns cfacc.Result.
    /// </summary>
    [global::System.Serializable]internal sealed class CalcFormulaPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal CalcFormulaPropertyVisitor() { }
/// <summary>
/// The context, the node, the key and the positions are all ignored, so the calc formula fold alone
/// determines what comes back.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier k, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.CalcFormula,global::Microsoft.FSharp.Core.Unit> cfacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return cfacc.Result; }
internal static readonly CalcFormulaPropertyVisitor Instance = new CalcFormulaPropertyVisitor(); };
    /// <summary>
    /// Callback for a field list property. fieldsacc is the folded list of identifiers, and an
    /// empty field list still yields whatever Result its accumulator holds.
    /// </summary>
    [global::System.Serializable]internal sealed class FieldListPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal FieldListPropertyVisitor() { }
/// <summary>
/// Returns fieldsacc.Result; the key, which is named s here, is not read.
/// </summary>
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Identifier>,global::Microsoft.FSharp.Core.Unit> fieldsacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return fieldsacc.Result; }
internal static readonly FieldListPropertyVisitor Instance = new FieldListPropertyVisitor(); };
    /// <summary>
    /// Callback for a property whose value is a single identifier. idacc is that identifier after
    /// folding, and its Result is returned unchanged.
    /// </summary>
    [global::System.Serializable]internal sealed class IdentifierPropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit> { [global::System.Diagnostics.DebuggerNonUserCode]internal IdentifierPropertyVisitor() { }
public override global::Microsoft.FSharp.Core.Unit Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.Identifier,global::Microsoft.FSharp.Core.Unit> idacc, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position> p) {
return idacc.Result; }
/// <summary>
/// Each visitor class in this group is reached through its own static Instance, so the fold passes
/// these shared objects instead of constructing visitors per property.
/// </summary>
internal static readonly IdentifierPropertyVisitor Instance = new IdentifierPropertyVisitor(); };
    [global::System.Serializable]internal sealed partial class ProcedurePropertyVisitor : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Semantics.NodePath,global::Vallavan.Syntax.Property,global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,global::Microsoft.FSharp.Core.Unit>,global::Vallavan.Syntax.Identifier,global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration,global::Microsoft.FSharp.Core.Unit>,global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>,global::Microsoft.FSharp.Core.Unit>,global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<
global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,
global::Vallavan.Syntax.Statement,
global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>
>,global::Microsoft.FSharp.Core.Unit>,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>>>> { [global::System.Diagnostics.DebuggerNonUserCode]internal ProcedurePropertyVisitor() { }
// A property holding a procedure: the fold waits for the return type, the body and the positions,
// and passes on the body's result.
public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>,global::Microsoft.FSharp.Core.Unit>,global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,global::Vallavan.Syntax.Statement,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>,global::Microsoft.FSharp.Core.Unit>,global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>>> Invoke(global::Vallavan.Semantics.NodePath ctx, global::Vallavan.Syntax.Property node, global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Syntax.Annotation>,global::Microsoft.FSharp.Core.Unit> aacc, global::Vallavan.Syntax.Identifier s, global::Vallavan.Folder.Folded<global::Vallavan.Syntax.ParameterDeclaration,global::Microsoft.FSharp.Core.Unit> pacc) =>
  global::Microsoft.FSharp.Core.FuncConvert.FromFunc<global::Vallavan.Folder.Folded<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.ReturnType>,global::Microsoft.FSharp.Core.Unit>,global::Vallavan.Folder.Folded<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Syntax.VariableDeclarations>,global::Vallavan.Syntax.Statement,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>>,global::Microsoft.FSharp.Core.Unit>,global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Syntax.Position>,global::Microsoft.FSharp.Core.Unit>((racc, bacc, p) => bacc.Result);
}
}
}
