/*
 * Builds and edits outline trees, which are F# lists of OutlineTree, for request pages and
 * request-page extensions, and supplies helpers that patch and search them. The two Build methods
 * split the code block into procedures and events, walk layout, actions and triggers, and wrap
 * whatever sections result under a single Requestpage section. BuildPatchMap groups property
 * patches by name, ignoring case; FindPatches looks them up and ApplyFieldPatches folds them into
 * an OutlineFieldInfo. The remaining methods scan top-level lists: they find a section's children
 * or a control's source index, replace the first node a function accepts, and grow a node's
 * children. F# None is represented as null throughout, so the null checks stand for option tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;

using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class OutlineQuery
    {
        /// <summary>
        /// rpOpt must be Some, because its Value is read with no None check. The result is either
        /// empty or a one-element list holding a Requestpage section, so a caller can append it
        /// directly to a parent's children.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> BuildPageOutline(Microsoft.FSharp.Core.FSharpOption<int> src, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>> rpOpt, Microsoft.FSharp.Core.Unit unitVar)
        {
            var requestPage = rpOpt;
            var prop = requestPage.Value.Item1;
            var code = requestPage.Value.Item4;
            var layout = requestPage.Value.Item2;
            var actions = requestPage.Value.Item3;
            // splitCode partitions the code tuple into procedure infos (Item1) and event nodes
            // (Item2). Both feed sections below, so this call must run before the children are
            // assembled.
            var split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
            var procs = split.Item1;
            var events = split.Item2;
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> layoutChildren;
            // An F# None option is null, so this test means the layout is present. Without a
            // layout, MakeSection is never called for it, so no Layout node can appear.
            if ((object)(layout) != null)
            {
                var l = layout.Value;
                var area = l.Item;
                layoutChildren = MakeSection(SectionKind.Layout, walkPageControlArea(area.Item1, src));
            }
            else
            {
                layoutChildren = Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> actionChildren;
            if ((object)(actions) != null)
            {
                var action = actions.Value;
                var actionArea = action.Item;
                actionChildren = MakeSection(SectionKind.Actions, walkPageActionAreas(actionArea.Item1, src));
            }
            else
            {
                actionChildren = Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            // This line fixes the order of sections in the result: Layout, Actions, Triggers,
            // Procedures, Events. Triggers, Procedures and Events are always passed to their
            // section builders, even when layout and actions are absent. MakeProcedureSection gets
            // OutlineNodeMapper.Instance here, while the extension variant passes
            // OutlineChangeNodeMapper.Instance.
            var children = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(layoutChildren, Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(actionChildren, Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(MakeSection(SectionKind.Triggers, walkTriggers(prop, src)), Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(MakeProcedureSection<OutlineProcInfo>(SectionKind.Procedures, procs, OutlineQuery.OutlineNodeMapper.Instance), MakeSection(SectionKind.Events, events)))));
            // An F# list is empty exactly when TailOrNull is null. If every section builder
            // produced nothing, the page gets no Requestpage node at all rather than an empty one.
            if ((object)children.TailOrNull == null)
            {
                return Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            else
            {
                return Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(OutlineTree.NewSection(SectionKind.Requestpage, children), Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty);
            }
        }

        /// <summary>
        /// This method has the same shape as BuildPageOutline, with three differences. Layout and
        /// actions hold change values, which are walked with walkControlChanges and
        /// walkActionChanges. Procedures use OutlineChangeNodeMapper. The wrapper is still a
        /// Requestpage section, and rpOpt must again be Some.
        /// </summary>
        internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> BuildPageExtensionOutline(Microsoft.FSharp.Core.FSharpOption<int> src, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>> rpOpt, Microsoft.FSharp.Core.Unit unitVar)
        {
            var requestPage = rpOpt;
            var prop = requestPage.Value.Item1;
            var code = requestPage.Value.Item4;
            var layout = requestPage.Value.Item2;
            var actions = requestPage.Value.Item3;
            var split = splitCode(code.Item1, code.Item2, code.Item3, code.Item4, src);
            var procs = split.Item1;
            var events = split.Item2;
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> layoutChildren;
            if ((object)(layout) != null)
            {
                var l = layout.Value;
                var controlChange = l.Item;
                // Unlike the page variant, the whole change value is passed to the walker, not
                // just its Item1.
                layoutChildren = MakeSection(SectionKind.Layout, walkControlChanges(controlChange, src));
            }
            else
            {
                layoutChildren = Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> actionChildren;
            if ((object)(actions) != null)
            {
                var action = actions.Value;
                var actionChange = action.Item;
                actionChildren = MakeSection(SectionKind.Actions, walkActionChanges(actionChange, src));
            }
            else
            {
                actionChildren = Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            var children = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(layoutChildren, Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(actionChildren, Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(MakeSection(SectionKind.Triggers, walkTriggers(prop, src)), Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(MakeProcedureSection<OutlineProcInfo>(SectionKind.Procedures, procs, OutlineQuery.OutlineChangeNodeMapper.Instance), MakeSection(SectionKind.Events, events)))));
            if ((object)children.TailOrNull == null)
            {
                return Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty;
            }
            else
            {
                return Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(OutlineTree.NewSection(SectionKind.Requestpage, children), Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty);
            }
        }

        /// <summary>
        /// Returns true for SectionKind tags 1–3 and 5–10. Tag 0, tag 4 (the kind
        /// FindSectionChildren looks for) and any tag above 10 give false. Union tags follow the
        /// declaration order of the SectionKind cases, so reordering those cases changes this
        /// result.
        /// </summary>
        internal static bool IsListingSection(SectionKind kind)
        {
            switch (kind.Tag)
            {
                case 1:
                case 2:
                case 3:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 10:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a name-to-patches lookup whose keys compare with OrdinalIgnoreCase, so "Name" and
        /// "NAME" share one entry. Example: [("Name",[a]); ("NAME",[b]); ("Other",[c])] gives Name
        /// → [a; b] and Other → [c]. Patches for a repeated name are concatenated in input order.
        /// An empty mods list gives an empty map.
        /// </summary>
        internal static System.Collections.Generic.Dictionary<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> BuildPatchMap(Microsoft.FSharp.Collections.FSharpList<System.Tuple<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>>> mods)
        {
            var map = new System.Collections.Generic.Dictionary<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>>((System.Collections.Generic.IEqualityComparer<string>)System.StringComparer.OrdinalIgnoreCase);
            var current = mods;
            var rest = current.TailOrNull;
            // rest is the tail of current and is null only when current is the empty list, so the
            // loop visits each element exactly once.
            while ((object)(rest) != null)
            {
                var arg = current.HeadOrDefault;
                var patches = arg.Item2;
                var name = arg.Item1;
                Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch> existing = null;
                if (map.TryGetValue(name, out existing))
                {
                    // Appending keeps the earlier patches first. This matters because
                    // ApplyFieldPatches lets later patches overwrite earlier ones.
                    map[name] = Microsoft.FSharp.Core.Operators.op_Append<OutlinePropertyPatch>(existing, patches);
                }
                else
                {
                    map[name] = patches;
                }
                current = rest;
                rest = current.TailOrNull;
            }
            return map;
        }

        /// <summary>
        /// Wraps the lookup as an F# option: Some with the stored list, or None (null) when the
        /// name is absent. Matching uses the map's own comparer, which ignores case for maps built
        /// by BuildPatchMap.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> FindPatches(string name, System.Collections.Generic.Dictionary<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> patchMap)
        {
            Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch> value;
            if (patchMap.TryGetValue(name, out value))
            {
                return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>>.Some(value);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Folds the patches left to right over f, rebuilding the immutable record once per patch
        /// with one property replaced. matchValue must be Some. Later patches win: [Caption "A";
        /// Caption "B"] yields captionOption Some "B". Override tags 3 and 4, and any tag above 8,
        /// leave the field unchanged.
        /// </summary>
        internal static OutlineFieldInfo ApplyFieldPatches(OutlineFieldInfo f, Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> matchValue, Microsoft.FSharp.Core.Unit unitVar)
        {
            var patches_1 = matchValue.Value;
            var acc = f;
            var remaining = patches_1;
            var rest = remaining.TailOrNull;
            while ((object)(rest) != null)
            {
                var o = remaining.HeadOrDefault;
                var acc_1 = acc;
                OutlineFieldInfo patternInput;
                // Each branch passes all thirteen constructor arguments by position, and only one
                // of them differs from acc_1. Adding a property to OutlineFieldInfo means updating
                // every branch and the final constructor call, keeping the same argument order.
                if (o.propertyOverride.Tag == 0)
                {
                    var caption = (OutlinePropertyOverride.Caption)o.propertyOverride;
                    var x = caption.item;
                    patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, acc_1.calcFormulaOption, FSharpOption<string>.Some(x), acc_1.tableRelationOption, acc_1.optionMemberList, acc_1.editableOption, acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                }
                else
                {
                    if (o.propertyOverride.Tag == 1)
                    {
                        var v = ((OutlinePropertyOverride.Obsolete)o.propertyOverride).item;
                        patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, acc_1.calcFormulaOption, acc_1.captionOption, acc_1.tableRelationOption, acc_1.optionMemberList, acc_1.editableOption, acc_1.dataClassificationValue, FSharpOption<ObsoleteInfo>.Some(v), acc_1.propertyOverrideList, acc_1.sourceOption);
                    }
                    else
                    {
                        if (o.propertyOverride.Tag == 2)
                        {
                            var editable = (OutlinePropertyOverride.Editable)o.propertyOverride;
                            var v_1 = editable.item;
                            patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, acc_1.calcFormulaOption, acc_1.captionOption, acc_1.tableRelationOption, acc_1.optionMemberList, FSharpOption<bool>.Some(v_1), acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                        }
                        else
                        {
                            if (o.propertyOverride.Tag == 5)
                            {
                                var v_2 = ((OutlinePropertyOverride.OptionMembers)o.propertyOverride).item;
                                patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, acc_1.calcFormulaOption, acc_1.captionOption, acc_1.tableRelationOption, FSharpOption<Microsoft.FSharp.Collections.FSharpList<string>>.Some(v_2), acc_1.editableOption, acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                            }
                            else
                            {
                                if (o.propertyOverride.Tag == 6)
                                {
                                    var tableRelation = (OutlinePropertyOverride.TableRelation)o.propertyOverride;
                                    var x_1 = tableRelation.item;
                                    patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, acc_1.calcFormulaOption, acc_1.captionOption, FSharpOption<string>.Some(x_1), acc_1.optionMemberList, acc_1.editableOption, acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                                }
                                else
                                {
                                    if (o.propertyOverride.Tag == 7)
                                    {
                                        var calcFormula = (OutlinePropertyOverride.CalcFormula)o.propertyOverride;
                                        var x_2 = calcFormula.item;
                                        patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, acc_1.fieldClassOption, FSharpOption<Vallavan.Syntax.CalcFormula>.Some(x_2), acc_1.captionOption, acc_1.tableRelationOption, acc_1.optionMemberList, acc_1.editableOption, acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                                    }
                                    else
                                    {
                                        if (o.propertyOverride.Tag == 8)
                                        {
                                            var fieldClass = (OutlinePropertyOverride.FieldClass)o.propertyOverride;
                                            var x_3 = fieldClass.item;
                                            patternInput = new OutlineFieldInfo(acc_1.fieldNumber, acc_1.fieldName, acc_1.typeName, FSharpOption<Vallavan.Syntax.FieldClass>.Some(x_3), acc_1.calcFormulaOption, acc_1.captionOption, acc_1.tableRelationOption, acc_1.optionMemberList, acc_1.editableOption, acc_1.dataClassificationValue, acc_1.obsoleteInfo, acc_1.propertyOverrideList, acc_1.sourceOption);
                                        }
                                        else
                                        {
                                            // Override kinds not handled above change nothing
                                            // here, but they are still recorded, because the final
                                            // record stores the whole patch list.
                                            patternInput = acc_1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                acc = patternInput;
                remaining = rest;
                rest = remaining.TailOrNull;
            }
            var result_1 = acc;
            // propertyOverrideList is replaced with the full patch list, not merged with it. The
            // list includes patches whose kind changed nothing above, and any list already on f is
            // dropped.
            return new OutlineFieldInfo(result_1.fieldNumber, result_1.fieldName, result_1.typeName, result_1.fieldClassOption, result_1.calcFormulaOption, result_1.captionOption, result_1.tableRelationOption, result_1.optionMemberList, result_1.editableOption, result_1.dataClassificationValue, result_1.obsoleteInfo, patches_1, result_1.sourceOption);
        }

        /// <summary>
        /// Returns the children of the first top-level Section whose kind tag is 4, or None. Only
        /// the given list is scanned, so children of other nodes are not searched. An empty list
        /// gives None.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> FindSectionChildren(Microsoft.FSharp.Collections.FSharpList<OutlineTree> list)
        {
            while (true)
            {
                if (((object)(list.TailOrNull) == null))
                {
                    return null;
                }
                else
                {
                    var current = list;
                    var rest = current.TailOrNull;
                    var node = current.HeadOrDefault;
                    Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> found;
                    // Tag 13 is the Section case of OutlineTree, and the cast below is valid only
                    // after this check.
                    if (node.Tag == 13)
                    {
                        var section = (OutlineTree.Section)node;
                        if (section._kind.Tag == 4)
                        {
                            var children = section._children;
                            found = Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>>.Some(children);
                        }
                        else
                        {
                            found = null;
                        }
                    }
                    else
                    {
                        found = null;
                    }
                    if ((object)(found) != null)
                    {
                        return found;
                    }
                    else
                    {
                        list = rest;
                        continue;
                    }
                }
            }
        }

        internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> ApplyPatchesToTrees(System.Collections.Generic.Dictionary<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> patchMap, Microsoft.FSharp.Collections.FSharpList<OutlineTree> trees)
        {
            // ControlTreePatcher is an F# function object built around patchMap. ListModule.Map
            // calls it once per top-level tree and keeps the list's length and order.
            Microsoft.FSharp.Core.FSharpFunc<OutlineTree, OutlineTree> mapper = new OutlineQuery.ControlTreePatcher(patchMap);
            return Microsoft.FSharp.Collections.ListModule.Map<OutlineTree, OutlineTree>(mapper, trees);
        }

        internal static Microsoft.FSharp.Collections.FSharpList<OutlineTree> ApplyChangesToTrees(System.Collections.Generic.Dictionary<string, Microsoft.FSharp.Collections.FSharpList<OutlinePropertyPatch>> patchMap, Microsoft.FSharp.Collections.FSharpList<OutlineTree> trees)
        {
            // Maps the trees the same way as ApplyPatchesToTrees, but through OutlineChangeMapper
            // instead of ControlTreePatcher.
            Microsoft.FSharp.Core.FSharpFunc<OutlineTree, OutlineTree> mapper = new OutlineQuery.OutlineChangeMapper(patchMap);
            return Microsoft.FSharp.Collections.ListModule.Map<OutlineTree, OutlineTree>(mapper, trees);
        }

        /// <summary>
        /// Replaces the first node for which f returns Some and leaves the rest unchanged. acc
        /// holds the visited nodes in reverse, so a non-empty acc passed in is reversed and placed
        /// in front. Trace: with acc = [], remaining = [a; b; c] and f accepting only b as b′, a
        /// moves to acc = [a]; then b matches and the result is Some [a; b′; c]. f is never called
        /// on c. If nothing matches, the result is None and the visited nodes are discarded.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>> ReplaceFirstMatch(Microsoft.FSharp.Core.FSharpFunc<OutlineTree, Microsoft.FSharp.Core.FSharpOption<OutlineTree>> f, Microsoft.FSharp.Collections.FSharpList<OutlineTree> acc, Microsoft.FSharp.Collections.FSharpList<OutlineTree> remaining)
        {
            while (true)
            {
                if (((object)(remaining.TailOrNull) == null))
                {
                    return null;
                }
                else
                {
                    var current = remaining;
                    var rest = current.TailOrNull;
                    var node = current.HeadOrDefault;
                    // f is invoked exactly once for each visited node, up to and including the
                    // first match.
                    var patternInput = f.Invoke(node);
                    if ((object)(patternInput) != null)
                    {
                        var x = patternInput;
                        var tree = x.Value;
                        return Microsoft.FSharp.Core.FSharpOption<Microsoft.FSharp.Collections.FSharpList<OutlineTree>>.Some(Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(Microsoft.FSharp.Collections.ListModule.Reverse<OutlineTree>(acc), Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(tree, Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Empty), rest)));
                    }
                    else
                    {
                        // Rebinding the parameters and continuing turns the tail call into a loop,
                        // so long lists do not grow the stack.
                        var f_1 = f;
                        var acc_1 = Microsoft.FSharp.Collections.FSharpList<OutlineTree>.Cons(node, acc);
                        remaining = rest;
                        acc = acc_1;
                        f = f_1;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a copy of node with items added to its children. It returns None for any tag
        /// other than 13, 14, 15 and 17. prepend puts items before the existing children, otherwise
        /// after them. Example: a Section with children [x; y], items [z] and prepend true gives
        /// [z; x; y]. This Some/None result has the shape ReplaceFirstMatch expects of its f.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<OutlineTree> AddChildrenToNode(Microsoft.FSharp.Collections.FSharpList<OutlineTree> items, bool prepend, OutlineTree node, Microsoft.FSharp.Core.Unit unitVar)
        {
            switch (node.Tag)
            {
                case 13:
                    {
                        var section = (OutlineTree.Section)node;
                        var kind = section._kind;
                        var children = section._children;
                        SectionKind kind_1;
                        Microsoft.FSharp.Collections.FSharpList<OutlineTree> children_1;
                        if (prepend)
                        {
                            kind_1 = kind;
                            children_1 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(items, children);
                        }
                        else
                        {
                            kind_1 = kind;
                            children_1 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(children, items);
                        }
                        // The kind is carried over unchanged; only the children list differs from
                        // the input section.
                        return Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewSection(kind_1, children_1));
                    }
                case 14:
                    {
                        var action = (OutlineTree.Action)node;
                        var shape = action._shape;
                        var name = action._name;
                        var src = action._source;
                        var children_2 = action._children;
                        Microsoft.FSharp.Collections.FSharpList<OutlineTree> children_3;
                        if (prepend)
                        {
                            children_3 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(items, children_2);
                        }
                        else
                        {
                            children_3 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(children_2, items);
                        }
                        // NewAction takes name before shape, the reverse of the order in which the
                        // fields are read above. Keep this argument order when editing.
                        return Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewAction(name, shape, children_3, src));
                    }
                case 15:
                    {
                        var group = (OutlineTree.ControlGroup)node;
                        var name_4 = group._name;
                        var src_1 = group._source;
                        var anchor = group._groupKind;
                        var children_4 = group._children;
                        Microsoft.FSharp.Collections.FSharpList<OutlineTree> children_5;
                        if (prepend)
                        {
                            children_5 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(items, children_4);
                        }
                        else
                        {
                            children_5 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(children_4, items);
                        }
                        // The argument order is name, group kind, children, source.
                        return Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewControlGroup(name_4, anchor, children_5, src_1));
                    }
                // DataItem nodes ignore prepend: items always go after the existing children.
                case 17:
                    {
                        var dataItem = (OutlineTree.DataItem)node;
                        var table = dataItem._tableName;
                        var name_8 = dataItem._name;
                        var src_2 = dataItem._source;
                        var children_6 = dataItem._children;
                        var children_7 = Microsoft.FSharp.Core.Operators.op_Append<OutlineTree>(children_6, items);
                        return Microsoft.FSharp.Core.FSharpOption<OutlineTree>.Some(OutlineTree.NewDataItem(name_8, table, children_7, src_2));
                    }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Converts an F# value option to a reference option. ValueSome (tag 1) becomes Some, and
        /// ValueNone becomes None, which is null.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<string> StringOptionFromValue(Microsoft.FSharp.Core.FSharpValueOption<string> voption)
        {
            if (voption.Tag == 1)
            {
                return Microsoft.FSharp.Core.FSharpOption<string>.Some(voption.Item);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Scans the top-level nodes for the first Control (tag 5) whose sourceIndexOption is Some
        /// and returns that index. Controls without an index are skipped rather than ending the
        /// search, so a later control can still supply the value. Nested nodes are not visited, and
        /// an empty list gives None.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> FindControlId(Microsoft.FSharp.Collections.FSharpList<OutlineTree> list)
        {
            while (true)
            {
                if (((object)(list.TailOrNull) == null))
                {
                    return null;
                }
                else
                {
                    var current = list;
                    var rest = current.TailOrNull;
                    var node = current.HeadOrDefault;
                    Microsoft.FSharp.Core.FSharpOption<int> found;
                    if (node.Tag == 5)
                    {
                        var control = (OutlineTree.Control)node;
                        found = control.item.sourceIndexOption;
                    }
                    else
                    {
                        found = null;
                    }
                    if ((object)(found) != null)
                    {
                        return found;
                    }
                    else
                    {
                        list = rest;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when any string in list names n according to nameEq, which takes the string
        /// first and the node second. The scan stops at the first hit. An empty list gives false,
        /// and n stays the same on every iteration.
        /// </summary>
        internal static bool ListContainsName(OutlineTree n, Microsoft.FSharp.Collections.FSharpList<string> list)
        {
            while (true)
            {
                if (((object)(list.TailOrNull) == null))
                {
                    return false;
                }
                else
                {
                    var current = list;
                    var rest = current.TailOrNull;
                    var other = current.HeadOrDefault;
                    if (OutlineQuery.nameEq(other, n))
                    {
                        return true;
                    }
                    else
                    {
                        var n_1 = n;
                        list = rest;
                        n = n_1;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same conversion as StringOptionFromValue: ValueSome (tag 1) maps to Some,
        /// and anything else maps to None.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<string> StringOptionFromValueOrNull(Microsoft.FSharp.Core.FSharpValueOption<string> voption)
        {
            if (voption.Tag == 1)
            {
                return Microsoft.FSharp.Core.FSharpOption<string>.Some(voption.Item);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Performs the same search as FindControlId: it returns the index of the first top-level
        /// Control (tag 5) with a Some sourceIndexOption, or None.
        /// </summary>
        internal static Microsoft.FSharp.Core.FSharpOption<int> FindControlSource(Microsoft.FSharp.Collections.FSharpList<OutlineTree> list)
        {
            while (true)
            {
                if (((object)(list.TailOrNull) == null))
                {
                    return null;
                }
                else
                {
                    var current = list;
                    var rest = current.TailOrNull;
                    var node = current.HeadOrDefault;
                    Microsoft.FSharp.Core.FSharpOption<int> found;
                    if (node.Tag == 5)
                    {
                        var control = (OutlineTree.Control)node;
                        found = control.item.sourceIndexOption;
                    }
                    else
                    {
                        found = null;
                    }
                    if ((object)(found) != null)
                    {
                        return found;
                    }
                    else
                    {
                        list = rest;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Performs the same test as ListContainsName: it stops at the first string for which
        /// nameEq(string, n) holds and returns false for an empty list.
        /// </summary>
        internal static bool ListHasNodeName(OutlineTree n, Microsoft.FSharp.Collections.FSharpList<string> list)
        {
            while (true)
            {
                if (((object)(list.TailOrNull) == null))
                {
                    return false;
                }
                else
                {
                    var current = list;
                    var rest = current.TailOrNull;
                    var other = current.HeadOrDefault;
                    if (OutlineQuery.nameEq(other, n))
                    {
                        return true;
                    }
                    else
                    {
                        var n_1 = n;
                        list = rest;
                        n = n_1;
                        continue;
                    }
                }
            }
        }
    }
}
