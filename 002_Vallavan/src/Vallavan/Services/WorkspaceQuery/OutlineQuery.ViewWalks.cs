/*
 * Turns parsed change trees, view lists, query elements, XmlPort nodes and field groups into flat
 * F# lists of OutlineTree nodes. Binary sequence nodes are flattened in two ways: control changes,
 * view changes and field groups use an explicit stack, while query elements and XmlPort nodes use
 * recursion. Both ways keep source order in the result. Every walker passes the same optional src
 * value unchanged into each node it builds. Page-control and trigger children come from
 * walkPageControls and walkTriggers, and data references go through refName, so these walkers only
 * decide node shape and order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
    /// <summary>
    /// Flattens the change tree without recursion. A sequence pushes its left part before its
    /// right, so the right part is popped first; because each output is prepended to result, the
    /// finished list still reads left to right. Traced for ((A, B), C): C gives [C], then the inner
    /// pair is pushed, B gives [B; C], and A gives [A; B; C].
    /// </summary>
    internal static FSharpList<OutlineTree> walkControlChanges(ControlChange root, FSharpOption<int> src)
    {
        var stack = new Stack<ControlChange>();
        stack.Push(root);
        var result = FSharpList<OutlineTree>.Empty;

        while (stack.Count > 0)
        {
            var change = stack.Pop();
            switch (change)
            {
                case ControlChange.ControlChangeSequence sequence:
                    var pair = sequence.Item;
                    stack.Push(pair.Item1);
                    stack.Push(pair.Item2);
                    break;
                case ControlChange._ControlChange single:
                    // Only the concrete change is used; the second tuple item is discarded.
                    var (concrete, _) = single.Item;
                    switch (concrete)
                    {
                        case ConcreteControlChange.Add add:
                            var (positioning, target, subject) = add.Item;
                            // Before, First and Last each have their own verb; any other
                            // positioning tag falls back to AddAfter.
                            var verb = positioning.Tag switch
                            {
                                Positioning.Tags.Before => ChangeVerb.AddBefore,
                                Positioning.Tags.First => ChangeVerb.AddFirst,
                                Positioning.Tags.Last => ChangeVerb.AddLast,
                                _ => ChangeVerb.AddAfter,
                            };
                            // The added subject is expanded into page-control nodes by the shared
                            // page-control walker.
                            var pcs = walkPageControls(subject, src);
                            // An Add whose subject yields no page-control nodes produces no
                            // section, so an empty heading never reaches the outline.
                            if (!pcs.IsEmpty)
                                result = FSharpList<OutlineTree>.Cons(
                                    OutlineTree.NewChangeSection(verb, FSharpOption<string>.Some(target.Name), pcs, src),
                                    result);
                            break;
                        case ConcreteControlChange.Modify modify:
                            {
                                var (modTarget, prop) = modify.Item;
                                // A Modify can produce several nodes, so modifySection returns a
                                // list rather than one section.
                                var patch = modifySection(modTarget, prop, src);
                                // Append(patch, result) puts the patch nodes in front of what is
                                // already collected, which matches the prepend order used by the
                                // other cases; an empty patch leaves result unchanged.
                                result = ListModule.Append(patch, result);
                            }
                            break;
                        case ConcreteControlChange.Move move:
                            var (mPositioning, mTarget, mSubject) = move.Item;
                            // Same tag-to-verb mapping as Add, with MoveAfter as the fallback.
                            var mVerb = mPositioning.Tag switch
                            {
                                Positioning.Tags.Before => ChangeVerb.MoveBefore,
                                Positioning.Tags.First => ChangeVerb.MoveFirst,
                                Positioning.Tags.Last => ChangeVerb.MoveLast,
                                _ => ChangeVerb.MoveAfter,
                            };
                            // Each moved identifier becomes exactly one child, so the child count
                            // equals the subject count, and an empty subject list drops the
                            // section below.
                            var mChildren = ListModule.Map<Identifier, OutlineTree>(
                                new ControlMoveSubjectMapper(src),
                                mSubject);
                            if (!mChildren.IsEmpty)
                                result = FSharpList<OutlineTree>.Cons(
                                    OutlineTree.NewChangeSection(mVerb, FSharpOption<string>.Some(mTarget.Name), mChildren, src),
                                    result);
                            break;
                    }
                    // A concrete change that matches none of the cases above adds nothing.
                    break;
            }
        }
        return result;
    }

    /// <summary>
    /// Builds one node per view tuple with PageViewBuilder, in input order; an empty list gives an
    /// empty result.
    /// </summary>
    internal static FSharpList<OutlineTree> walkPageViews(
        FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> views,
        FSharpOption<int> src)
    {
        return ListModule.Map<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, OutlineTree>(
            new PageViewBuilder(src),
            views);
    }

    /// <summary>
    /// Uses the same stack walk and ordering as walkControlChanges. Here the anchor is optional and
    /// there is no Modify case.
    /// </summary>
    internal static FSharpList<OutlineTree> walkViewChanges(ViewChange root, FSharpOption<int> src)
    {
        var stack = new Stack<ViewChange>();
        stack.Push(root);
        var result = FSharpList<OutlineTree>.Empty;

        while (stack.Count > 0)
        {
            var change = stack.Pop();
            switch (change)
            {
                case ViewChange.ViewChangeSequence sequence:
                    var pair = sequence.Item;
                    stack.Push(pair.Item1);
                    stack.Push(pair.Item2);
                    break;
                case ViewChange._ViewChange single:
                    var (concrete, _) = single.Item;
                    switch (concrete)
                    {
                        case ConcreteViewChange.Add add:
                            // Before, First and Last map to their own verbs, and any other tag
                            // becomes AddAfter.
                            var verb = add.positioning.Tag switch
                            {
                                Positioning.Tags.Before => ChangeVerb.AddBefore,
                                Positioning.Tags.First => ChangeVerb.AddFirst,
                                Positioning.Tags.Last => ChangeVerb.AddLast,
                                _ => ChangeVerb.AddAfter,
                            };
                            // A missing anchor stays null, which is how F# represents None, so the
                            // section is built with no target name.
                            var anchorName = add.anchor != null ? FSharpOption<string>.Some(add.anchor.Value.Name) : null;
                            var pvs = walkPageViews(add.views, src);
                            // As for controls, an Add that yields no view nodes produces no
                            // section.
                            if (!pvs.IsEmpty)
                                result = FSharpList<OutlineTree>.Cons(
                                    OutlineTree.NewChangeSection(verb, anchorName, pvs, src),
                                    result);
                            break;
                        case ConcreteViewChange.Move move:
                            var mVerb = move.positioning.Tag switch
                            {
                                Positioning.Tags.Before => ChangeVerb.MoveBefore,
                                Positioning.Tags.First => ChangeVerb.MoveFirst,
                                Positioning.Tags.Last => ChangeVerb.MoveLast,
                                _ => ChangeVerb.MoveAfter,
                            };
                            // Same optional-anchor handling as Add: no anchor means a null (None)
                            // name.
                            var mAnchorName = move.anchor != null ? FSharpOption<string>.Some(move.anchor.Value.Name) : null;
                            // One child per moved subject, so an empty subject list yields no
                            // section.
                            var mChildren = ListModule.Map<Identifier, OutlineTree>(
                                new MoveSentinelMapper(src),
                                move.subjects);
                            if (!mChildren.IsEmpty)
                                result = FSharpList<OutlineTree>.Cons(
                                    OutlineTree.NewChangeSection(mVerb, mAnchorName, mChildren, src),
                                    result);
                            break;
                    }
                    break;
            }
        }
        return result;
    }

    internal static FSharpList<OutlineTree> walkAnalysisViews(
        FSharpList<AnalysisView> avs,
        FSharpOption<int> src)
    {
        // One node per analysis view, in input order.
        return ListModule.Map<AnalysisView, OutlineTree>(
            new AnalysisViewMapper(src),
            avs);
    }

    internal static FSharpList<OutlineTree> walkAnalysisViewChanges(
        FSharpList<AnalysisViewChange> changes,
        FSharpOption<int> src)
    {
        // Collect lets each change yield zero, one or many nodes and joins them in input order, so
        // a change that yields nothing simply disappears.
        return ListModule.Collect<AnalysisViewChange, OutlineTree>(
            new AnalysisViewChangeCollector(src),
            changes);
    }

    /// <summary>
    /// Recursive rather than stack-based. A sequence appends the left result before the right,
    /// which keeps source order, and recursion depth grows with how deeply sequences nest.
    /// </summary>
    internal static FSharpList<OutlineTree> walkQueryElements(QueryElement elem, FSharpOption<int> src)
    {
        switch (elem)
        {
            case QueryElement.QueryElementSequence sequence:
                var pair = sequence.Item;
                return ListModule.Append(
                    walkQueryElements(pair.Item1, src),
                    walkQueryElements(pair.Item2, src));
            case QueryElement._QueryElement single:
                var (absElem, _) = single.Item;
                switch (absElem)
                {
                    case AbstractQueryElement.QueryDataItem dataItem:
                        {
                            // The nested element and the filter properties of a data item become
                            // its children.
                            var (name, dataRef, elem2, filters) = dataItem.Item;
                            var nameStr = name.Name;
                            var refStr = dataRef.Reference;
                            // The children list puts trigger nodes from the filters first and the
                            // nested query elements after them.
                            var subFilters = walkTriggers(filters, src);
                            var subElem = walkQueryElements(elem2, src);
                            return FSharpList<OutlineTree>.Cons(
                                OutlineTree.NewDataItem(nameStr, FSharpOption<string>.Some(refName(refStr)),
                                    ListModule.Append(subFilters, subElem), src),
                                FSharpList<OutlineTree>.Empty);
                        }
                    case AbstractQueryElement.QueryColumn column:
                        {
                            var (columnName, method, _) = column.Item;
                            var cName = columnName.Name;
                            // The method is optional; null here is F# None, so a column without
                            // one carries no method name.
                            var method2 = method != null ? FSharpOption<string>.Some(method.Value.Name) : null;
                            return FSharpList<OutlineTree>.Cons(
                                OutlineTree.NewQueryColumn(new OutlineQueryColumnInfo(cName, method2, src)),
                                FSharpList<OutlineTree>.Empty);
                        }
                    // Filters produce no outline node of their own.
                    case AbstractQueryElement.QueryFilter:
                        return FSharpList<OutlineTree>.Empty;
                }
                break;
        }
        // Reached for any element that matches none of the cases above, which then contributes
        // nothing.
        return FSharpList<OutlineTree>.Empty;
    }

    /// <summary>
    /// Recursive like walkQueryElements, with the left part of each sequence appended before the
    /// right.
    /// </summary>
    internal static FSharpList<OutlineTree> walkXmlPortNodes(XmlPortNode node, FSharpOption<int> src)
    {
        switch (node)
        {
            case XmlPortNode.XmlPortNodeSequence sequence:
                var pair = sequence.Item;
                return ListModule.Append(
                    walkXmlPortNodes(pair.Item1, src),
                    walkXmlPortNodes(pair.Item2, src));
            case XmlPortNode._XmlPortNode single:
                var (absNode, _) = single.Item;
                switch (absNode)
                {
                    case AbstractXmlPortNode.TableElement te:
                        {
                            var (name, dataRef, elem2, prop) = te.Item;
                            var nameStr = name.Name;
                            var refStr = dataRef.Reference;
                            // Table elements list their trigger nodes first, then their nested
                            // nodes.
                            var subFilters = walkTriggers(prop, src);
                            var nodeChildren = ListModule.Append(
                                subFilters,
                                walkXmlPortNodes(elem2, src));
                            // A table element is shown as a data item whose reference goes through
                            // refName, the same way as a query data item.
                            return FSharpList<OutlineTree>.Cons(
                                OutlineTree.NewDataItem(nameStr, FSharpOption<string>.Some(refName(refStr)), nodeChildren, src),
                                FSharpList<OutlineTree>.Empty);
                        }
                    case AbstractXmlPortNode.TextElement te:
                        {
                            var (name, tableElem, prop) = te.Item;
                            var nameStr = name.Name;
                            var subFilters = walkTriggers(prop, src);
                            // Text elements order their children as table elements do, triggers
                            // first.
                            var nodeChildren = ListModule.Append(
                                subFilters,
                                walkXmlPortNodes(tableElem, src));
                            // A text element has no data reference, so the reference slot is null
                            // (None).
                            return FSharpList<OutlineTree>.Cons(
                                OutlineTree.NewDataItem(nameStr, null, nodeChildren, src),
                                FSharpList<OutlineTree>.Empty);
                        }
                    case AbstractXmlPortNode.FieldElement fe:
                        {
                            var (fieldProps, fieldChildren, fieldName, fieldSrcExpr) = (fe.Properties, fe.Children, fe.Name, fe.SourceExpression);
                            // Unlike table and text elements, a field element lists its nested
                            // nodes before its trigger nodes.
                            var children = ListModule.Append(
                                walkXmlPortNodes(fieldChildren, src),
                                walkTriggers(fieldProps, src));
                            // The source expression is rendered to text so that it can be shown
                            // next to the field name.
                            var exprStr = FSharpOption<string>.Some(AlCode.formatExpression(fieldSrcExpr));
                            var ctrl = OutlineTree.NewControl(new OutlineControlInfo(
                                fieldName.Name, "XmlPortField", exprStr,
                                null, null, null, null,
                                false, null, FSharpList<OutlinePropertyPatch>.Empty, src,
                                FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            // TailOrNull is null only for the empty F# list, so a field with no
                            // children becomes a bare control. Otherwise it is wrapped in a group
                            // whose first child is the field's own control; for example, one
                            // trigger yields a group holding [control; trigger].
                            return children.TailOrNull == null
                                ? FSharpList<OutlineTree>.Cons(ctrl, FSharpList<OutlineTree>.Empty)
                                : FSharpList<OutlineTree>.Cons(
                                    OutlineTree.NewControlGroup(fieldName.Name, "XmlPortField",
                                        FSharpList<OutlineTree>.Cons(ctrl, children), src),
                                    FSharpList<OutlineTree>.Empty);
                        }
                    case AbstractXmlPortNode.TextAttribute textAttr:
                        {
                            var (ident, _) = textAttr.Item;
                            var name = ident.Name;
                            // A text attribute has no source expression, so its expression slot is
                            // null (None).
                            var ctrl = OutlineTree.NewControl(new OutlineControlInfo(
                                name, "XmlPortTextAttr", null, null, null, null, null,
                                false, null, FSharpList<OutlinePropertyPatch>.Empty, src,
                                FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            return FSharpList<OutlineTree>.Cons(ctrl, FSharpList<OutlineTree>.Empty);
                        }
                    case AbstractXmlPortNode.FieldAttribute fa:
                        {
                            var (aName, aSrcExpr) = (fa.Name, fa.SourceExpression);
                            var name = aName.Name;
                            // A field attribute carries its formatted source expression, like a
                            // field element, but it never gets children or a group.
                            var exprStr = FSharpOption<string>.Some(AlCode.formatExpression(aSrcExpr));
                            var ctrl = OutlineTree.NewControl(new OutlineControlInfo(
                                name, "XmlPortFieldAttr", exprStr, null, null, null, null,
                                false, null, FSharpList<OutlinePropertyPatch>.Empty, src,
                                FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            return FSharpList<OutlineTree>.Cons(ctrl, FSharpList<OutlineTree>.Empty);
                        }
                }
                // Reached when the inner node matches none of the cases; the method then returns
                // an empty list.
                break;
        }
        return FSharpList<OutlineTree>.Empty;
    }

    /// <summary>
    /// Uses the same stack walk as walkControlChanges: right parts are popped first and outputs are
    /// prepended, so groups come out in source order.
    /// </summary>
    internal static FSharpList<OutlineTree> walkFieldGroups(FieldGroup root, FSharpOption<int> src)
    {
        var stack = new Stack<FieldGroup>();
        stack.Push(root);
        var result = FSharpList<OutlineTree>.Empty;

        while (stack.Count > 0)
        {
            var group = stack.Pop();
            switch (group)
            {
                case FieldGroup.FieldGroupSequence sequence:
                    var pair = sequence.Item;
                    stack.Push(pair.Item1);
                    stack.Push(pair.Item2);
                    break;
                case FieldGroup._FieldGroup fieldGroup:
                    // Each group produces one node named by its second item, with its third item's
                    // identifiers turned into plain names in the same order.
                    result = FSharpList<OutlineTree>.Cons(
                        OutlineTree.NewFieldGroup(new OutlineFieldGroupInfo(
                            fieldGroup.Item2.Name,
                            ListModule.Map<Identifier, string>(FieldGroupNameSelector.Instance, fieldGroup.Item3),
                            src)),
                        result);
                    break;
            }
        }
        return result;
    }
}
