/*
 * Provides the F# function objects that the OutlineQuery outline code hands to list functions such
 * as Collect, Choose, Filter and Map. Some wrap procedure and event info as outline nodes. One
 * merges repeated listing sections, keeping each one where its kind first appears. Others pull
 * field and item nodes out of sections whose kind tag is 0, or drop such sections from a list. The
 * rest pick a patch list from an ObjectMods record, or apply name-keyed property patches to field
 * nodes and to control nodes nested anywhere under sections and control groups. Stateless mappers
 * share one static instance, while SectionDeduplicator mutates its shared seen set, so its result
 * depends on the order in which it is called.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.WorkspaceQuery
{
public static partial class OutlineQuery
{
internal sealed partial class ProcedureMark : FSharpFunc<OutlineProcInfo, OutlineTree>
{
    /// <summary>
    /// Wraps one procedure record as a Procedure outline node, with no filtering or changes.
    /// </summary>
    public override OutlineTree Invoke(OutlineProcInfo Item)
    {
        return OutlineTree.NewProcedure(Item);
    }
    
    /// <summary>
    /// Single shared instance: the mapper holds no state, so every caller can reuse it.
    /// </summary>
    internal static readonly ProcedureMark ProcedureTreeMapperInstance = new ProcedureMark();
}

/// <summary>
/// Wraps one event record as an Event outline node; like ProcedureMark, it is stateless and used
/// through its static instance.
/// </summary>
[Serializable]
internal sealed class EventTreeMapper : FSharpFunc<OutlineEventInfo, OutlineTree>
{
    internal EventTreeMapper()
    {
    }
    
    public override OutlineTree Invoke(OutlineEventInfo Item)
    {
        return OutlineTree.NewEvent(Item);
    }
    
    internal static readonly EventTreeMapper EventTreeMapperInstance = new EventTreeMapper();
}

/// <summary>
/// Chooser that merges every listing section of one kind into a single node placed where that kind
/// first occurs. Example: for [Section(A,[x]); n; Section(A,[y])], where A is a listing kind other
/// than Requestpage, mapping with Choose yields [Section(A,[x;y]); n].
/// </summary>
[Serializable]
internal sealed class SectionDeduplicator : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
{
    /// <summary>
    /// The whole list being processed; each merge searches all of it, not just the nodes seen so
    /// far.
    /// </summary>
    public FSharpList<OutlineTree> trees;
    /// <summary>
    /// Kinds already emitted, shared across calls, so one instance serves exactly one pass over one
    /// list.
    /// </summary>
    public System.Collections.Generic.HashSet<SectionKind> seen;
    
    public override FSharpOption<OutlineTree> Invoke(OutlineTree _arg2)
    {
        SectionKind kind;
        FSharpList<OutlineTree> kids0;
        FSharpList<OutlineTree> kids;
        // Tag 13 is the Section case; sections that fail IsListingSection fall to the pass-through
        // branch unchanged.
        if ((_arg2.Tag == 13) && (OutlineQuery.IsListingSection(((OutlineTree.Section)_arg2)._kind)))
        {
            kind = ((OutlineTree.Section)_arg2)._kind;
            // HashSet.Add returns true only on the first sighting, so only the first section of
            // each kind does the merge.
            if (seen.Add(kind))
            {
                // Concatenates the children of every section of this kind, in list order,
                // including this one.
                kids0 = ListModule.Collect<OutlineTree, OutlineTree>(new SectionChildrenSelector(kind), trees);
                SectionKind x = SectionKind.Requestpage;
                // Only Requestpage sections get a further pass through collapseKindDuplicates;
                // every other kind keeps all merged children.
                if (kind.Equals(x, LanguagePrimitives.GenericEqualityComparer))
                {
                    kids = OutlineQuery.collapseKindDuplicates(kids0);
                }
                else
                {
                    kids = kids0;
                }
                return FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(kind, kids));
            }
            else
            {
                // A null option is F# None, so the later section of an already-merged kind is
                // dropped from the output.
                return null;
            }
        }
        else
        {
            // Nodes that are not listing sections keep their place and value.
            OutlineTree t = _arg2;
            return FSharpOption<OutlineTree>.Some(t);
        }
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SectionDeduplicator(FSharpList<OutlineTree> trees, System.Collections.Generic.HashSet<SectionKind> seen)
    {
        this.trees = trees;
        this.seen = seen;
    }
}

/// <summary>
/// Returns a section's children when its kind equals the captured kind, and an empty list
/// otherwise, so that Collect over a list joins the children of all matching sections.
/// </summary>
[Serializable]
internal sealed class SectionChildrenSelector : FSharpFunc<OutlineTree, FSharpList<OutlineTree>>
{
    public SectionKind kind;
    
    public override FSharpList<OutlineTree> Invoke(OutlineTree _arg3)
    {
        FSharpList<OutlineTree> kids;
        if (_arg3.Tag == 13)
        {
            OutlineTree.Section _sec1 = (OutlineTree.Section)_arg3;
            if (_sec1._kind.Equals(kind, LanguagePrimitives.GenericEqualityComparer))
            {
                kids = _sec1._children;
            }
            else
            {
                // A section of another kind contributes nothing.
                kids = FSharpList<OutlineTree>.Empty;
            }
        }
        else
        {
            // Non-section nodes contribute nothing.
            kids = FSharpList<OutlineTree>.Empty;
        }
        return kids;
    }

    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal SectionChildrenSelector(SectionKind kind)
    {
        this.kind = kind;
    }
}

/// <summary>
/// Reads the field patch list, pairs of a name and its patches, from an ObjectMods record.
/// </summary>
[Serializable]
internal sealed class ObjectPropertyPatchSelector : FSharpFunc<OutlineQuery.ObjectMods, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>>
{
    internal ObjectPropertyPatchSelector()
    {
    }
    
    public override FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> Invoke(OutlineQuery.ObjectMods _arg1)
    {
        return _arg1.fieldMods;
    }
    
    internal static readonly ObjectPropertyPatchSelector ObjectPropertyPatchSelectorInstance = new ObjectPropertyPatchSelector();
}

/// <summary>
/// Takes a (group source, children) pair and returns the nodes with tag 18 found inside its kind-0
/// sections. The result depends only on the children list, not on the first item.
/// </summary>
[Serializable]
internal sealed class ChildrenFlattener : FSharpFunc<Tuple<FSharpOption<int>, FSharpList<OutlineTree>>, FSharpList<OutlineTree>>
{
    internal ChildrenFlattener()
    {
    }
    
    public override FSharpList<OutlineTree> Invoke(Tuple<FSharpOption<int>, FSharpList<OutlineTree>> tupledArg)
    {
        FSharpOption<int> groupSrc = tupledArg.Item1;
        FSharpList<OutlineTree> children = tupledArg.Item2;
        return ListModule.Collect<OutlineTree, OutlineTree>(SectionItemSelector.SectionItemSelectorInstance, children);
    }
    
    internal static readonly ChildrenFlattener ChildrenFlattenerInstance = new ChildrenFlattener();
}

/// <summary>
/// For a section whose kind tag is 0, returns its children with tag 18, in order. It yields an
/// empty list for any other node, so Collect skips those.
/// </summary>
[Serializable]
internal sealed class SectionItemSelector : FSharpFunc<OutlineTree, FSharpList<OutlineTree>>
{
    internal SectionItemSelector()
    {
    }
    
    public override FSharpList<OutlineTree> Invoke(OutlineTree _arg2)
    {
        if (_arg2.Tag == 13)
        {
            OutlineTree.Section _sec99 = (OutlineTree.Section)_arg2;
            // Only direct children of a kind-0 section are examined; nested sections are not
            // searched.
            if (_sec99._kind.Tag == 0)
            {
                FSharpList<OutlineTree> xs = _sec99._children;
                return ListModule.Filter<OutlineTree>(IsTrailingNode.IsTrailingNodeInstance, xs);
            }
        }
        return FSharpList<OutlineTree>.Empty;
    }
    
    internal static readonly SectionItemSelector SectionItemSelectorInstance = new SectionItemSelector();
}

/// <summary>
/// Predicate that is true for nodes whose tag is 18.
/// </summary>
[Serializable]
internal sealed class IsTrailingNode : FSharpFunc<OutlineTree, bool>
{
    internal IsTrailingNode()
    {
    }
    
    public override bool Invoke(OutlineTree _arg3)
    {
        return _arg3.Tag == 18;
    }
    
    internal static readonly IsTrailingNode IsTrailingNodeInstance = new IsTrailingNode();
}

/// <summary>
/// Takes a (group source, children) pair and returns, in order, a (field info, nested nodes) pair
/// for each field found directly inside the kind-0 sections among the children. Only the children
/// list affects the result.
/// </summary>
[Serializable]
internal sealed class FieldCollector : FSharpFunc<Tuple<FSharpOption<int>, FSharpList<OutlineTree>>, FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>>
{
    internal FieldCollector()
    {
    }
    
    public override FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>> Invoke(Tuple<FSharpOption<int>, FSharpList<OutlineTree>> tupledArg)
    {
        FSharpOption<int> groupSrc = tupledArg.Item1;
        FSharpList<OutlineTree> children = tupledArg.Item2;
        return ListModule.Collect<OutlineTree, Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>(FieldSectionCollector.FieldSectionCollectorInstance, children);
    }
    
    internal static readonly FieldCollector FieldCollectorInstance = new FieldCollector();
}

/// <summary>
/// Returns the field pairs that FieldItemExtractor picks from a kind-0 section's children. Every
/// other node gives an empty list.
/// </summary>
[Serializable]
internal sealed class FieldSectionCollector : FSharpFunc<OutlineTree, FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>>
{
    internal FieldSectionCollector()
    {
    }
    
    public override FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>> Invoke(OutlineTree t)
    {
        if (t.Tag == 13)
        {
            OutlineTree.Section _sec99 = (OutlineTree.Section)t;
            if (_sec99._kind.Tag == 0)
            {
                FSharpList<OutlineTree> xs = _sec99._children;
                return ListModule.Choose<OutlineTree, Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>(FieldItemExtractor.FieldItemExtractorInstance, xs);
            }
        }
        return FSharpList<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>.Empty;
    }
    
    internal static readonly FieldSectionCollector FieldSectionCollectorInstance = new FieldSectionCollector();
}

/// <summary>
/// Chooser that turns a field-like node into a (field info, kept children) pair, or None for any
/// other node.
/// </summary>
[Serializable]
internal sealed class FieldItemExtractor : FSharpFunc<OutlineTree, FSharpOption<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>>
{
    internal FieldItemExtractor()
    {
    }
    
    public override FSharpOption<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>> Invoke(OutlineTree c)
    {
        switch (c.Tag)
        {
        // A plain Field node has no children, so it is paired with an empty list.
        case 0:
        {
            OutlineTree.Field _f = (OutlineTree.Field)c;
            OutlineFieldInfo info0 = _f.item;
            return FSharpOption<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>.Some(new Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>(info0, FSharpList<OutlineTree>.Empty));
        }
        // A FieldBlock keeps only the children with tag 2 (see IsFieldNode); its other children
        // are discarded.
        case 16:
        {
            OutlineTree.FieldBlock _fb = (OutlineTree.FieldBlock)c;
            OutlineFieldInfo info0_1 = _fb._field;
            FSharpList<OutlineTree> fieldKids = _fb._children;
            return FSharpOption<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>>.Some(new Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>(info0_1, ListModule.Filter<OutlineTree>(IsFieldNode.IsFieldNodeInstance, fieldKids)));
        }
        // Null is None, so Choose leaves out nodes of any other kind.
        default:
        {
            return null;
        }
        }
    }
    
    internal static readonly FieldItemExtractor FieldItemExtractorInstance = new FieldItemExtractor();
}

/// <summary>
/// Predicate that is true only for nodes whose tag is 2.
/// </summary>
[Serializable]
internal sealed class IsFieldNode : FSharpFunc<OutlineTree, bool>
{
    internal IsFieldNode()
    {
    }
    
    public override bool Invoke(OutlineTree _arg4)
    {
        return _arg4.Tag == 2;
    }
    
    internal static readonly IsFieldNode IsFieldNodeInstance = new IsFieldNode();
}

/// <summary>
/// Returns the field's fieldNumber from a (field info, children) pair as an integer key; the
/// children play no part.
/// </summary>
[Serializable]
internal sealed class FieldOrderKeySelector : FSharpFunc<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>, int>
{
    internal FieldOrderKeySelector()
    {
    }
    
    public override int Invoke(Tuple<OutlineFieldInfo, FSharpList<OutlineTree>> tupledArg)
    {
        OutlineFieldInfo info = tupledArg.Item1;
        FSharpList<OutlineTree> kids = tupledArg.Item2;
        return info.fieldNumber;
    }
    
    internal static readonly FieldOrderKeySelector FieldOrderKeySelectorInstance = new FieldOrderKeySelector();
}

/// <summary>
/// Rebuilds a field pair as an outline node after applying any patches listed under the field's
/// name.
/// </summary>
[Serializable]
internal sealed class FieldPatchApplier : FSharpFunc<Tuple<OutlineFieldInfo, FSharpList<OutlineTree>>, OutlineTree>
{
    /// <summary>
    /// Patch lists keyed by field name, as looked up through FindPatches.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> fieldPatchMap;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal FieldPatchApplier(System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> fieldPatchMap)
    {
        this.fieldPatchMap = fieldPatchMap;
    }
    
    public override OutlineTree Invoke(Tuple<OutlineFieldInfo, FSharpList<OutlineTree>> tupledArg)
    {
        OutlineFieldInfo info = tupledArg.Item1;
        FSharpList<OutlineTree> kids = tupledArg.Item2;
        OutlineFieldInfo patchedInfo;
        // The lookup is by fieldName alone; the field number and children are not used to match.
        FSharpOption<FSharpList<OutlinePropertyPatch>> matchValue = OutlineQuery.FindPatches(info.fieldName, this.fieldPatchMap);
        OutlineFieldInfo patchedInfo_1;
        // Null means no patches were found, so the field info is used as it is.
        if (matchValue == null)
        {
            patchedInfo_1 = info;
        }
        else
        {
            // Passes the found option as it stands, with null (F# None) as the third argument.
            patchedInfo_1 = OutlineQuery.ApplyFieldPatches(info, matchValue, null);
        }
        patchedInfo = patchedInfo_1;
        // Kids keep their original order and content; only the field info may change.
        return OutlineQuery.fieldNode(patchedInfo, kids);
    }
}

/// <summary>
/// Takes a (group source, children) pair and returns whatever FindSectionChildren yields for the
/// children list.
/// </summary>
[Serializable]
internal sealed class ChildrenOptionSelector : FSharpFunc<Tuple<FSharpOption<int>, FSharpList<OutlineTree>>, FSharpOption<FSharpList<OutlineTree>>>
{
    internal ChildrenOptionSelector()
    {
    }
    
    public override FSharpOption<FSharpList<OutlineTree>> Invoke(Tuple<FSharpOption<int>, FSharpList<OutlineTree>> tupledArg)
    {
        FSharpOption<int> groupSrc = tupledArg.Item1;
        FSharpList<OutlineTree> children = tupledArg.Item2;
        return OutlineQuery.FindSectionChildren(children);
    }
    
    internal static readonly ChildrenOptionSelector ChildrenOptionSelectorInstance = new ChildrenOptionSelector();
}

/// <summary>
/// Takes a (group source, children) pair and keeps, in order, every child that IsVisibleSection
/// accepts. This drops the kind-0 sections that ChildrenFlattener and FieldCollector read from.
/// </summary>
[Serializable]
internal sealed class SectionNodeFilter : FSharpFunc<Tuple<FSharpOption<int>, FSharpList<OutlineTree>>, FSharpList<OutlineTree>>
{
    internal SectionNodeFilter()
    {
    }
    
    public override FSharpList<OutlineTree> Invoke(Tuple<FSharpOption<int>, FSharpList<OutlineTree>> tupledArg)
    {
        FSharpOption<int> groupSrc = tupledArg.Item1;
        FSharpList<OutlineTree> children = tupledArg.Item2;
        return ListModule.Filter<OutlineTree>(IsVisibleSection.IsVisibleSectionInstance, children);
    }
    
    internal static readonly SectionNodeFilter SectionNodeFilterInstance = new SectionNodeFilter();
}

/// <summary>
/// False only for sections whose kind tag is 0 or 4; all non-section nodes and all other sections
/// pass.
/// </summary>
[Serializable]
internal sealed class IsVisibleSection : FSharpFunc<OutlineTree, bool>
{
    internal IsVisibleSection()
    {
    }
    
    public override bool Invoke(OutlineTree _arg6)
    {
        if (_arg6.Tag == 13)
        {
            OutlineTree.Section _sec99 = (OutlineTree.Section)_arg6;
            switch (_sec99._kind.Tag)
            {
            // Kind tags 0 and 4 are filtered out together.
            case 0:
            case 4:
            {
                return false;
            }
            
            default:
            {
                return true;
            }
            }
        }
        else
        {
            return true;
        }
    }
    
    internal static readonly IsVisibleSection IsVisibleSectionInstance = new IsVisibleSection();
}

/// <summary>
/// Reads the control patch list, pairs of a name and its patches, from an ObjectMods record.
/// </summary>
[Serializable]
internal sealed class ObjectControlPatchSelector : FSharpFunc<OutlineQuery.ObjectMods, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>>
{
    internal ObjectControlPatchSelector()
    {
    }
    
    public override FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> Invoke(OutlineQuery.ObjectMods _arg7)
    {
        return _arg7.controlMods;
    }
    
    internal static readonly ObjectControlPatchSelector ObjectControlPatchSelectorInstance = new ObjectControlPatchSelector();
}

/// <summary>
/// Maps an outline tree, applying name-keyed patches to every Control node reachable through
/// sections and control groups. Nodes under any other node type are not visited.
/// </summary>
[Serializable]
internal sealed class ControlTreePatcher : FSharpFunc<OutlineTree, OutlineTree>
{
    /// <summary>
    /// Patch lists keyed by control name, as looked up through FindPatches.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> patchMap;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ControlTreePatcher(System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> patchMap)
    {
        this.patchMap = patchMap;
    }
    
    public override OutlineTree Invoke(OutlineTree other)
    {
        switch (other.Tag)
        {
        case 5:
        {
            OutlineTree.Control _c = (OutlineTree.Control)other;
            OutlineControlInfo info = _c.item;
            // Controls are matched by controlName only.
            FSharpOption<FSharpList<OutlinePropertyPatch>> matchValue = OutlineQuery.FindPatches(info.controlName, this.patchMap);
            if (matchValue != null)
            {
                FSharpOption<FSharpList<OutlinePropertyPatch>> patchOption = matchValue;
                FSharpList<OutlinePropertyPatch> cp = patchOption.Value;
                OutlineControlInfo updInfo;
                OutlineControlInfo info_1 = info;
                FSharpList<OutlinePropertyPatch> xs = cp;
                // Walks the F# list cell by cell: an empty list's tail is null, so the loop runs
                // once per patch and never runs for an empty list.
                FSharpList<OutlinePropertyPatch> xs_1 = xs.TailOrNull;
                while (xs_1 != null)
                {
                    OutlinePropertyPatch p = xs.HeadOrDefault;
                    OutlineControlInfo ui = info_1;
                    OutlinePropertyOverride tupledArg = p.propertyOverride;
                    OutlineControlInfo updInfo_1;
                    // Each patch rebuilds the info with one property replaced, and later patches
                    // win. Example: [Caption "A"; Visible false; Caption "B"] gives caption Some
                    // "B" and visible Some false.
                    switch (tupledArg.Tag)
                    {
                    case 0:
                    {
                        OutlinePropertyOverride.Caption _caption_ = (OutlinePropertyOverride.Caption)tupledArg;
                        string c = _caption_.item;
                        updInfo_1 = new OutlineControlInfo(ui.controlName, ui.controlKindText, ui.sourceExprOption, ui.relatedPageOption, FSharpOption<string>.Some(c), ui.importanceOption, ui.visibleOption, ui.showMandatoryFlag, ui.obsoleteInfoOption, ui.propertyOverrideList, ui.sourceIndexOption, ui.extensionMoveList);
                        break;
                    }
                    
                    case 4:
                    {
                        OutlinePropertyOverride.Importance _importance_ = (OutlinePropertyOverride.Importance)tupledArg;
                        string cx = _importance_.item;
                        updInfo_1 = new OutlineControlInfo(ui.controlName, ui.controlKindText, ui.sourceExprOption, ui.relatedPageOption, ui.captionOption, FSharpOption<string>.Some(cx), ui.visibleOption, ui.showMandatoryFlag, ui.obsoleteInfoOption, ui.propertyOverrideList, ui.sourceIndexOption, ui.extensionMoveList);
                        break;
                    }
                    
                    case 3:
                    {
                        OutlinePropertyOverride.Visible _visible_ = (OutlinePropertyOverride.Visible)tupledArg;
                        bool cxx = _visible_.item;
                        updInfo_1 = new OutlineControlInfo(ui.controlName, ui.controlKindText, ui.sourceExprOption, ui.relatedPageOption, ui.captionOption, ui.importanceOption, FSharpOption<bool>.Some(cxx), ui.showMandatoryFlag, ui.obsoleteInfoOption, ui.propertyOverrideList, ui.sourceIndexOption, ui.extensionMoveList);
                        break;
                    }
                    
                    case 1:
                    {
                        OutlinePropertyOverride.Obsolete _obsolete_ = (OutlinePropertyOverride.Obsolete)tupledArg;
                        ObsoleteInfo c_1 = _obsolete_.item;
                        updInfo_1 = new OutlineControlInfo(ui.controlName, ui.controlKindText, ui.sourceExprOption, ui.relatedPageOption, ui.captionOption, ui.importanceOption, ui.visibleOption, ui.showMandatoryFlag, FSharpOption<ObsoleteInfo>.Some(c_1), ui.propertyOverrideList, ui.sourceIndexOption, ui.extensionMoveList);
                        break;
                    }
                    
                    // Override kinds other than Caption, Obsolete, Visible and Importance leave
                    // the control info unchanged here.
                    default:
                    {
                        updInfo_1 = ui;
                        break;
                    }
                    }
                    info_1 = updInfo_1;
                    xs = xs_1;
                    xs_1 = xs.TailOrNull;
                }
                updInfo = info_1;
                OutlineControlInfo updItem;
                OutlineControlInfo patched = updInfo;
                FSharpList<OutlinePropertyPatch> og = cp;
                // After folding, the whole patch list is stored as propertyOverrideList, including
                // patches the switch ignored.
                updItem = new OutlineControlInfo(patched.controlName, patched.controlKindText, patched.sourceExprOption, patched.relatedPageOption, patched.captionOption, patched.importanceOption, patched.visibleOption, patched.showMandatoryFlag, patched.obsoleteInfoOption, og, patched.sourceIndexOption, patched.extensionMoveList);
                return OutlineTree.NewControl(updItem);
            }
            else
            {
                // A control with no matching patches keeps its info unchanged.
                return OutlineTree.NewControl(info);
            }
        }
        
        // Recurses into a control group with this same patcher, keeping the group's name, kind
        // text and source.
        case 15:
        {
            OutlineTree.ControlGroup _cg = (OutlineTree.ControlGroup)other;
            FSharpOption<int> od = _cg._source;
            string c_2 = _cg._name;
            string t = _cg._groupKind;
            FSharpList<OutlineTree> ch = _cg._children;
            return OutlineTree.NewControlGroup(c_2, t, ListModule.Map<OutlineTree, OutlineTree>(this, ch), od);
        }
        
        // Recurses into section children, keeping the section kind.
        case 13:
        {
            OutlineTree.Section _sec99 = (OutlineTree.Section)other;
            SectionKind o = _sec99._kind;
            FSharpList<OutlineTree> q = _sec99._children;
            return OutlineTree.NewSection(o, ListModule.Map<OutlineTree, OutlineTree>(this, q));
        }
        
        // Any other node, including its children, is returned as it is.
        default:
        {
            return other;
        }
        }
    }
}

/// <summary>
/// Reads the viewMods patch list from an ObjectMods record.
/// </summary>
[Serializable]
internal sealed class ObjectGroupPatchSelector : FSharpFunc<OutlineQuery.ObjectMods, FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>>>
{
    internal ObjectGroupPatchSelector()
    {
    }
    
    public override FSharpList<Tuple<string, FSharpList<OutlinePropertyPatch>>> Invoke(OutlineQuery.ObjectMods _arg9)
    {
        return _arg9.viewMods;
    }
    
    internal static readonly ObjectGroupPatchSelector ObjectGroupPatchSelectorInstance = new ObjectGroupPatchSelector();
}

[Serializable]
internal sealed partial class OutlineChangeMapper : FSharpFunc<OutlineTree, OutlineTree>
{
    /// <summary>
    /// Patch lists keyed by name, given when the mapper is built.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> patchMap;
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal OutlineChangeMapper(System.Collections.Generic.Dictionary<string, FSharpList<OutlinePropertyPatch>> patchMap)
    {
        this.patchMap = patchMap;
    }
}
}
}
