/*
 * Rearranges lists of outline trees according to change sections, and gathers trigger outlines for
 * database and page objects. The move helpers split children into a moved group and the rest, then
 * put the moved block first or last. ApplyToRemaining feeds change sections through a
 * caller-supplied apply function and retries the ones that fail until a pass makes no progress.
 * The trigger collectors join outlines built per enum event with outlines looked up by names taken
 * from existing trees. The nested classes are small F# function objects, such as selectors,
 * filters and formatters, plus an ObjectMods record holding property patch lists keyed by name.
 */
using I=Vallavan.Index;using S=Vallavan.Syntax;using M=Microsoft.FSharp.Core.ExtraTopLevelOperators;using L=Microsoft.FSharp.Core.LanguagePrimitives;using System.Runtime.CompilerServices;using System.Diagnostics.CodeAnalysis;using Microsoft.FSharp.Collections;using Microsoft.FSharp.Core;using Microsoft.FSharp.Core.CompilerServices;using System;using System.Collections;using System.Collections.Concurrent;using System.Collections.Generic;using System.ComponentModel;using System.Diagnostics;using System.Linq;using System.Reflection;using System.Threading.Tasks;namespace Vallavan.Services.WorkspaceQuery{
public static partial class OutlineQuery {
/// <summary>
/// Partitions ch with a filter built from moveNames. It returns None unless the moved group holds
/// exactly as many items as moveNames holds names, so a name that matches no child rejects the
/// whole move. The moved block is built by choosing over moveNames, so it follows the order of the
/// names rather than the order of the children. MoveFirst puts that block before the remaining
/// children, and every other verb appends it. For example, children [a;b;c] with names [c;a] and
/// MoveFirst give [c;a;b] when the chooser yields each match.
/// </summary>
internal static FSharpOption<FSharpList<OutlineTree>> ApplyMoveByNames(ChangeVerb verb,string anchor,FSharpList<string> moveNames,FSharpOption<int> extSrcOpt,FSharpList<OutlineTree> ch) 
{var (movedItems,rest) = ListModule.Partition<OutlineTree>(new MoveNameFilter2(moveNames),ch);if((movedItems.Length!=moveNames.Length)){return null;}
else {var moved = ListModule.Choose<string,OutlineTree>(new MoveInTarget(verb,anchor,extSrcOpt,movedItems),moveNames);var newChildren = ((verb.Equals(ChangeVerb.MoveFirst,L.GenericEqualityComparer))?(
(Operators.op_Append<OutlineTree>(moved,rest))):((
(Operators.op_Append<OutlineTree>(rest,moved)))));return FSharpOption<FSharpList<OutlineTree>>.Some(newChildren);
} }
/// <summary>
/// Passes sibs to tryMapFirstSome with a rewriter that carries verb, anchor, items and the apply
/// callback. The three Try helpers here differ only in which rewriter class they pass.
/// </summary>
internal static FSharpOption<FSharpList<OutlineTree>> TryApplyToSiblings(ChangeVerb verb,string anchor,FSharpList<OutlineTree> items,FSharpList<OutlineTree> sibs,FSharpFunc<ChangeVerb,FSharpFunc<string,FSharpFunc<FSharpList<OutlineTree>,FSharpFunc<FSharpList<OutlineTree>,FSharpOption<FSharpList<OutlineTree>>>>>> apply) 
{return tryMapFirstSome(new AreaSectionRewriter(verb,anchor,items,apply),sibs);
}
/// <summary>
/// Same shape as TryApplyToSiblings, but uses AreaChildRewriter.
/// </summary>
internal static FSharpOption<FSharpList<OutlineTree>> TryRelocateAmongSiblings(ChangeVerb verb,string anchor,FSharpList<OutlineTree> items,FSharpList<OutlineTree> sibs,FSharpFunc<ChangeVerb,FSharpFunc<string,FSharpFunc<FSharpList<OutlineTree>,FSharpFunc<FSharpList<OutlineTree>,FSharpOption<FSharpList<OutlineTree>>>>>> apply) 
{return tryMapFirstSome(new AreaChildRewriter(verb,anchor,items,apply),sibs);
}
/// <summary>
/// Same shape as TryApplyToSiblings, but uses ActionRewriter.
/// </summary>
internal static FSharpOption<FSharpList<OutlineTree>> TryChangeAmongSiblings(ChangeVerb verb,string anchor,FSharpList<OutlineTree> items,FSharpList<OutlineTree> sibs,FSharpFunc<ChangeVerb,FSharpFunc<string,FSharpFunc<FSharpList<OutlineTree>,FSharpFunc<FSharpList<OutlineTree>,FSharpOption<FSharpList<OutlineTree>>>>>> apply) 
{return tryMapFirstSome(new ActionRewriter(verb,anchor,items,apply),sibs);
}
/// <summary>
/// Applies change sections to sibs pass after pass. apply receives verb, anchor, the section's
/// children and the current list, and returns None when it cannot place them. A section that fails
/// can succeed in a later pass, after other sections have changed the list. When a whole pass makes
/// no progress, the sections that still fail are appended unchanged to the result.
/// </summary>
internal static FSharpList<OutlineTree> ApplyToRemaining(FSharpFunc<ChangeVerb,FSharpFunc<string,FSharpFunc<FSharpList<OutlineTree>,FSharpFunc<FSharpList<OutlineTree>,FSharpOption<FSharpList<OutlineTree>>>>>> apply,FSharpList<OutlineTree> sibs,FSharpList<OutlineTree> remaining) 
{while(true){
// When every section has been applied, the accumulated list is the result. An empty input returns
// sibs untouched.
if(remaining.IsEmpty){return sibs;}
// acc is threaded through the pass, so each section sees the effects of the sections applied
// before it, in list order.
var acc = sibs;var unmatched = FSharpList<OutlineTree>.Empty;
foreach(var tree in remaining){
// Only ChangeSection entries are processed, and their anchor is optional.
if(tree is OutlineTree.ChangeSection section){var verb1 = section.verb;var childItems = section.children;var matchValue = section.anchor;
FSharpOption<FSharpList<OutlineTree>> matchValue1;
// An anchored section goes to apply. Without an anchor, MoveFirst prepends the children to acc and
// MoveLast appends them. Any other unanchored verb counts as unmatched.
if(matchValue!=null){var anchor1 = matchValue.Value;matchValue1 = apply.Invoke(verb1).Invoke(anchor1).Invoke(childItems).Invoke(acc);}
else if(verb1.IsMoveFirst){matchValue1 = FSharpOption<FSharpList<OutlineTree>>.Some(Operators.op_Append<OutlineTree>(childItems,acc));}
else if(verb1.IsMoveLast){matchValue1 = FSharpOption<FSharpList<OutlineTree>>.Some(Operators.op_Append<OutlineTree>(acc,childItems));}
else {matchValue1 = null;}
// Failed sections are gathered in their original order for the next pass.
if(matchValue1!=null){acc = matchValue1.Value;}
else {unmatched = Operators.op_Append<OutlineTree>(unmatched,FSharpList<OutlineTree>.Cons(tree,FSharpList<OutlineTree>.Empty));}
}
}
// No section was applied in this pass, so the loop returns instead of repeating. The unplaced
// entries stay at the end, so three sections that all return None give acc followed by those three
// trees.
if(unmatched.Length==remaining.Length){return Operators.op_Append<OutlineTree>(acc,remaining);}
// At least one section was applied, so unmatched is strictly shorter than remaining and the loop
// must end. The next pass retries only the failures, against the updated list.
sibs = acc;remaining = unmatched;
} }

/// <summary>
/// Builds trigger outlines for a database object. Each DatabaseTriggerEvent value that passes
/// SharedNonDatabaseTrigger goes through DatabaseTriggerOutline, and values it yields nothing for
/// are dropped. Names gathered from trees by SharedSectionFieldNames are then resolved through
/// SymbolLookup against baseSym. Event outlines come first, followed by the name-based outlines.
/// </summary>
internal static FSharpList<OutlineTree> CollectDatabaseTriggerOutlines(I.Symbol.WorkspaceSymbolIndex symbols,int baseSym,FSharpList<OutlineTree> trees,I.ObjectDependencyGraph graph,Unit unitVar0) 
{var x = ArrayModule.Choose<I.DatabaseTriggerEvent,OutlineTree>(new DatabaseTriggerOutline(baseSym,graph),ArrayModule.Filter<I.DatabaseTriggerEvent>(DatabaseTriggerFilters.SharedNonDatabaseTrigger,Enum.GetValues<I.DatabaseTriggerEvent>()));var names = ListModule.Collect<OutlineTree,string>(SectionFieldNames.SharedSectionFieldNames,trees);var treeChildren = ListModule.Collect<string,OutlineTree>(new SymbolLookup(symbols,baseSym),names);return Operators.op_Append<OutlineTree>(ArrayModule.ToList<OutlineTree>(x),treeChildren);
}

/// <summary>
/// Page counterpart with two name sources. Field names gathered from trees are resolved by
/// FieldTriggerLookup, and action names by ActionTriggerLookup. The result lists page event
/// outlines, then field outlines, then action outlines.
/// </summary>
internal static FSharpList<OutlineTree> CollectPageTriggerOutlines(I.Symbol.WorkspaceSymbolIndex symbols,int baseSym,FSharpList<OutlineTree> trees,I.ObjectDependencyGraph graph,Unit unitVar0) 
{var pageTreeChildren = ArrayModule.Choose<I.PageTriggerEvent,OutlineTree>(new PageTriggerFilter2(baseSym,graph),ArrayModule.Filter<I.PageTriggerEvent>(PageTriggerFilter.SharedPageTriggerFilter,Enum.GetValues<I.PageTriggerEvent>()));FSharpFunc<OutlineTree,FSharpList<string>> trees_=FieldNameCollector.Instance;var names = ListModule.Collect<OutlineTree,string>(new FieldSectionCollector2(trees_),trees);var childTreeChildren = ListModule.Collect<string,OutlineTree>(new FieldTriggerLookup(symbols,baseSym),names);FSharpFunc<OutlineTree,FSharpList<string>> trees_1=ActionNameCollector.Instance;var names_1 = ListModule.Collect<OutlineTree,string>(new ActionSectionCollector(trees_1),trees);var viewTreeChildren = ListModule.Collect<string,OutlineTree>(new ActionTriggerLookup(symbols,baseSym),names_1);var treeChildren = Operators.op_Append<OutlineTree>(childTreeChildren,viewTreeChildren);return Operators.op_Append<OutlineTree>(ArrayModule.ToList<OutlineTree>(pageTreeChildren),treeChildren);
}

/// <summary>
/// Immutable record with three lists, for fields, controls and views. Each entry pairs a name
/// string with the property patches for it.
/// </summary>
[Serializable]
[NoComparison]
[CompilationMapping(SourceConstructFlags.RecordType|SourceConstructFlags.NonPublicRepresentation)]
internal sealed class ObjectMods
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> fieldMods;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> controlMods;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> viewMods;
    [CompilationMapping(SourceConstructFlags.Field,0)]
    [DebuggerNonUserCode]
    internal FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> FieldMods { get { return (fieldMods); } }
    [CompilationMapping(SourceConstructFlags.Field,1)]
    [DebuggerNonUserCode]
    internal FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> ControlMods { get { return (controlMods); } }
    [CompilationMapping(SourceConstructFlags.Field,2)]
    [DebuggerNonUserCode]
    internal FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> ViewMods { get { return (viewMods); } }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields|DynamicallyAccessedMemberTypes.NonPublicFields|DynamicallyAccessedMemberTypes.PublicProperties|DynamicallyAccessedMemberTypes.NonPublicProperties,typeof(OutlineQuery.ObjectMods))]
    internal ObjectMods(FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> fieldMods,FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> controlMods,FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> viewMods) { this.fieldMods = fieldMods; this.controlMods = controlMods; this.viewMods = viewMods; }
    /// <summary>
    /// Prints the record in F#'s %+A structured format, which includes field names.
    /// </summary>
    public override string ToString() { return M.PrintFormatToString<FSharpFunc<OutlineQuery.ObjectMods,string>>(new PrintfFormat<FSharpFunc<OutlineQuery.ObjectMods,string>,Unit,string,string,OutlineQuery.ObjectMods>("%+A")).Invoke(this); }
    /// <summary>
    /// Builds a new instance with three empty lists on every access.
    /// </summary>
    internal static OutlineQuery.ObjectMods Empty { get { return (new OutlineQuery.ObjectMods(FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty,FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty,FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty)); } }
}
[Serializable]
internal sealed class OptionMemberNames :FSharpFunc<FSharpOption<S.Identifier>,FSharpOption<string>>
{
    [DebuggerNonUserCode]
    internal OptionMemberNames() { }
    /// <summary>
    /// None stays None, and Some identifier becomes Some of its Name.
    /// </summary>
    public override FSharpOption<string> Invoke(FSharpOption<S.Identifier> option) 
    { if(option!=null){
    {var x = option.Value;return FSharpOption<string>.Some(x.Name);} }
    else {return null;}
 }
    internal static readonly OutlineQuery.OptionMemberNames SharedInstance = (new OutlineQuery.OptionMemberNames());
}
/// <summary>
/// Turns an analysis view change into at most one entry pairing an anchor name with its patches,
/// which here means a caption override.
/// </summary>
[Serializable]
internal sealed class CaptionPatchSelector :FSharpFunc<S.AnalysisViewChange,FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>>
{
    /// <summary>
    /// Source value attached to each patch produced. When it is None, no patches are produced at
    /// all.
    /// </summary>
    public readonly FSharpOption<int> srcOpt;
    [DebuggerNonUserCode]
    internal CaptionPatchSelector(FSharpOption<int> srcOpt) { this.srcOpt = srcOpt; }
    public override FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>> Invoke(S.AnalysisViewChange change) 
    {
// Only Modify changes can yield patches, and every other change kind gives an empty list.
if(change is S.AnalysisViewChange.Modify modification){var name = modification.modification;var anchorId = modification.anchor;
if((srcOpt!=null)){
// tryLabelText looks for a "Caption" label in the modification. If one is found, a single Caption
// patch tagged with src is collected.
var src = srcOpt.Value;var tmp = new ListCollector<OutlinePropertyPatch>();var matchValue = OutlineQuery.tryLabelText(name,"Caption");if(matchValue!=null){var caption = matchValue.Value;tmp.Add(new OutlinePropertyPatch(OutlinePropertyOverride.NewCaption(caption),src));}
// An empty collector means no caption was found, so nothing is emitted, rather than an anchor with
// an empty patch list.
var r = tmp.Close();if(r.IsEmpty){return (FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty);}
else {return (FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Cons(new Tuple<string,FSharpList<OutlinePropertyPatch>>(anchorId.Name,r),FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty));
}
 }
else {return (FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty);} }
else {return (FSharpList<Tuple<string,FSharpList<OutlinePropertyPatch>>>.Empty);
}
}

}
[Serializable]
internal sealed class IdentifierNameMapper :FSharpFunc<S.Identifier,string>
{
    [DebuggerNonUserCode]
    internal IdentifierNameMapper() { }
    /// <summary>
    /// Projects an identifier to its Name.
    /// </summary>
    public override string Invoke(S.Identifier _arg1) { return _arg1.Name; }
    /// <summary>
    /// The function object holds no state, so one shared instance is reused. The other
    /// SharedInstance fields follow the same pattern.
    /// </summary>
    internal static readonly OutlineQuery.IdentifierNameMapper SharedInstance = (new OutlineQuery.IdentifierNameMapper());
}
[Serializable]
internal sealed partial class AnnotationIndexSelector :FSharpFunc<S.Annotation,int>
{
    [DebuggerNonUserCode]
    internal AnnotationIndexSelector() { }
    /// <summary>
    /// Takes the start of the first recorded position. When Positions is default or empty, it falls
    /// back to the identifier's own start, so an annotation without positions still yields an
    /// index.
    /// </summary>
    public override int Invoke(S.Annotation a) { return a.Positions.IsDefaultOrEmpty ? a.Identifier.Position.StartIndex : a.Positions[0].StartIndex; }
    internal static readonly OutlineQuery.AnnotationIndexSelector SharedInstance = (new OutlineQuery.AnnotationIndexSelector());
}
[Serializable]
internal sealed class StartIndexSelector :FSharpFunc<S.Position,int>
{
    [DebuggerNonUserCode]
    internal StartIndexSelector() { }
    /// <summary>
    /// Start offset of the position.
    /// </summary>
    public override int Invoke(S.Position _arg1) { return _arg1.StartIndex; }
    internal static readonly OutlineQuery.StartIndexSelector SharedInstance = (new OutlineQuery.StartIndexSelector());
}
[Serializable]
internal sealed class PositiveValueCheck :FSharpFunc<int,bool>
{
    [DebuggerNonUserCode]
    internal PositiveValueCheck() { }
    /// <summary>
    /// Strictly positive, so 0 and negative values are rejected.
    /// </summary>
    public override bool Invoke(int i) { return (i>0); }
    internal static readonly OutlineQuery.PositiveValueCheck SharedInstance = (new OutlineQuery.PositiveValueCheck());
}
[Serializable]
internal sealed class StartIndexFilter :FSharpFunc<int,bool>
{
    public readonly int idStart;
    [DebuggerNonUserCode]
    internal StartIndexFilter(int idStart) { this.idStart = idStart; }
    /// <summary>
    /// Accepts s only when 0 &lt; s &lt; idStart. With idStart 40, both 0 and 40 are rejected while
    /// 12 passes.
    /// </summary>
    public override bool Invoke(int s) { if((s>0)){return (s<idStart);}
else {return false;} }
}
[Serializable]
internal sealed class ObsoleteAnnotationFilter :FSharpFunc<S.Annotation,bool>
{
    [DebuggerNonUserCode]
    internal ObsoleteAnnotationFilter() { }
    /// <summary>
    /// Case-insensitive ordinal match on the annotation's identifier name, so "obsolete" and
    /// "OBSOLETE" both count.
    /// </summary>
    public override bool Invoke(S.Annotation _arg1) 
    {{var isObsolete = _arg1.Identifier;return string.Equals((isObsolete.Name),"Obsolete",StringComparison.OrdinalIgnoreCase);} }
    internal static readonly OutlineQuery.ObsoleteAnnotationFilter SharedInstance = (new OutlineQuery.ObsoleteAnnotationFilter());
}
[Serializable]
internal sealed class AnnotationTextFormatter :FSharpFunc<S.Annotation,string>
{
    [DebuggerNonUserCode]
    internal AnnotationTextFormatter() { }
    /// <summary>
    /// Formatting is left entirely to formatAnnotation.
    /// </summary>
    public override string Invoke(S.Annotation a) { return OutlineQuery.formatAnnotation(a); }
    internal static readonly OutlineQuery.AnnotationTextFormatter SharedInstance = (new OutlineQuery.AnnotationTextFormatter());
}
[Serializable]
internal sealed class StopIndexSelector :FSharpFunc<S.Position,int>
{
    [DebuggerNonUserCode]
    internal StopIndexSelector() { }
    /// <summary>
    /// End offset of the position.
    /// </summary>
    public override int Invoke(S.Position _arg2) { return _arg2.StopIndex; }
    internal static readonly OutlineQuery.StopIndexSelector SharedInstance = (new OutlineQuery.StopIndexSelector());
}
[Serializable]
internal sealed class AnnotationLabelFormatter :FSharpFunc<S.Annotation,string>
{
    [DebuggerNonUserCode]
    internal AnnotationLabelFormatter() { }
    /// <summary>
    /// Delegates to formatAnnotation, the same as AnnotationTextFormatter.
    /// </summary>
    public override string Invoke(S.Annotation a) { return OutlineQuery.formatAnnotation(a); }
    internal static readonly OutlineQuery.AnnotationLabelFormatter SharedInstance = (new OutlineQuery.AnnotationLabelFormatter());
}
[Serializable]
internal sealed class EndIndexSelector :FSharpFunc<S.Position,int>
{
    [DebuggerNonUserCode]
    internal EndIndexSelector() { }
    /// <summary>
    /// Returns StopIndex, the same as StopIndexSelector.
    /// </summary>
    public override int Invoke(S.Position _arg1) { return _arg1.StopIndex; }
    internal static readonly OutlineQuery.EndIndexSelector SharedInstance = (new OutlineQuery.EndIndexSelector());
}
[Serializable]
internal sealed class OptionIdentifierNameMapper :FSharpFunc<FSharpOption<S.Identifier>,FSharpOption<string>>
{
    [DebuggerNonUserCode]
    internal OptionIdentifierNameMapper() { }
    /// <summary>
    /// None stays None, and Some identifier becomes Some of its Name.
    /// </summary>
    public override FSharpOption<string> Invoke(FSharpOption<S.Identifier> option) 
    { if(option!=null){
    {var x = option.Value;return FSharpOption<string>.Some(x.Name);} }
    else {return null;}
 }
    internal static readonly OutlineQuery.OptionIdentifierNameMapper SharedInstance = (new OutlineQuery.OptionIdentifierNameMapper());
}
}
}
