/*
 * Turns page action, action-area, action-change and control syntax trees into lists of OutlineTree
 * nodes, and rewrites existing outline nodes to record a move made by an extension. Binary
 * sequence nodes are flattened in one of two ways: by recursing on both halves, or by an explicit
 * stack whose pops are consed so that results still come out in source order. Each walk passes the
 * same optional source index into every node it creates. It relies on walkTriggers, modifySection
 * and actionLeaf from the rest of OutlineQuery for triggers, property changes and leaf actions.
 * Empty child lists suppress action groups, action areas and change sections, but page group
 * controls are emitted even when empty.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using System;

namespace Vallavan.Services.WorkspaceQuery
{
    public static partial class OutlineQuery
    {
        /// <summary>
        /// Flattens a page action tree into outline nodes in source order. Sequences concatenate
        /// the results of both halves. A group becomes a Group-shaped Action node whose children
        /// are its triggers followed by its nested actions. Every other concrete kind except tag 1
        /// goes through actionLeaf with its name and properties. src is passed to actionLeaf and
        /// placed on each group node built here.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
          1,
          1
        })]
        internal static FSharpList<OutlineTree> walkPageActions(global::Vallavan.Syntax.PageAction action, FSharpOption<int> src)
        {
            global::Vallavan.Syntax.PageAction pageAction = action;
            switch (pageAction)
            {
                case global::Vallavan.Syntax.PageAction.PageActionSequence pageActionSequence:
                    var tuple = pageActionSequence.Item;
                    // The left half is walked first, so a sequence (A, B) yields A's nodes before
                    // B's; recursion depth grows with how deeply sequences nest.
                    return ListModule.Append(walkPageActions(tuple.Item1, src), walkPageActions(tuple.Item2, src));
                case global::Vallavan.Syntax.PageAction._PageAction pageActionPageAction:
                    // Only the first tuple item, the concrete action, is used by this walk.
                    global::Vallavan.Syntax.ConcretePageAction concretePageAction = pageActionPageAction.Item.Item1;
                    switch (concretePageAction.Tag)
                    {
                        // Tag 1 adds nothing to the outline.
                        case 1:
                            return FSharpList<OutlineTree>.Empty;
                        case 2:
                            var pageActionGroup = (global::Vallavan.Syntax.ConcretePageAction.PageActionGroup)concretePageAction;
                            PageAction actions = pageActionGroup.Actions;
                            global::Vallavan.Syntax.Property properties = pageActionGroup.Properties;
                            // Triggers come before nested actions in the group's children.
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> children = ListModule.Append(walkTriggers(properties, src), walkPageActions(actions, src));
                            // TailOrNull is null only on the empty F# list, so a group with no
                            // triggers and no surviving actions is dropped entirely rather than
                            // shown as an empty node.
                            if (children.TailOrNull == null)
                                return FSharpList<OutlineTree>.Empty;
                            global::Vallavan.Syntax.Identifier name = pageActionGroup.Name;
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewAction(name.Name, ActionShape.Group, children, src), FSharpList<OutlineTree>.Empty);
                        case 3:
                            var actionRef = (global::Vallavan.Syntax.ConcretePageAction.ActionRef)concretePageAction;
                            // The reference, custom, system, file-upload and real page action
                            // kinds all share actionLeaf; they differ only in which case type the
                            // name and properties are read from.
                            return actionLeaf(src, actionRef.Name, actionRef.Properties);
                        case 4:
                            var customAction = (global::Vallavan.Syntax.ConcretePageAction.CustomAction)concretePageAction;
                            return actionLeaf(src, customAction.Name, customAction.Properties);
                        case 5:
                            var systemAction = (global::Vallavan.Syntax.ConcretePageAction.SystemAction)concretePageAction;
                            return actionLeaf(src, systemAction.Name, systemAction.Properties);
                        case 6:
                            var fileUploadAction = (global::Vallavan.Syntax.ConcretePageAction.FileUploadAction)concretePageAction;
                            return actionLeaf(src, fileUploadAction.Name, fileUploadAction.Properties);
                        // Any tag not matched above is cast to RealPageAction, so this branch
                        // assumes every remaining tag is a real page action.
                        default:
                            var realPageAction = (global::Vallavan.Syntax.ConcretePageAction.RealPageAction)concretePageAction;
                            return actionLeaf(src, realPageAction.Name, realPageAction.Properties);
                    }
            }
            // Reached only for PageAction cases other than a sequence or a concrete action, which
            // add nothing.
            return FSharpList<OutlineTree>.Empty;
        }

        /// <summary>
        /// Collects one Area-shaped Action node per action area, in source order, using an explicit
        /// stack instead of recursion so long sequence chains do not deepen the call stack. Areas
        /// whose actions flatten to an empty list are skipped.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
          1,
          1
        })]
        internal static FSharpList<OutlineTree> walkPageActionAreas(PageActionArea root, FSharpOption<int> src)
        {
            var stack = new global::System.Collections.Generic.Stack<global::Vallavan.Syntax.PageActionArea>();
            stack.Push(root);
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> result = FSharpList<OutlineTree>.Empty;
            while (stack.Count > 0)
            {
                global::Vallavan.Syntax.PageActionArea pageActionArea = stack.Pop();
                switch (pageActionArea)
                {
                    case global::Vallavan.Syntax.PageActionArea.PageActionAreaSequence pageActionAreaSequence:
                        var tuple = pageActionAreaSequence.Item;
                        // Item1 is pushed before Item2, so Item2 is popped first. Because each hit
                        // is consed to the front, the later area lands at the back. For ((A, B),
                        // C): popping C gives [C], then B gives [B; C], then A gives [A; B; C].
                        stack.Push(tuple.Item1);
                        stack.Push(tuple.Item2);
                        break;
                    case global::Vallavan.Syntax.PageActionArea._PageActionArea pageActionAreaPageActionArea:
                        var item = pageActionAreaPageActionArea.Item;
                        Identifier ident = item.Item1;
                        Microsoft.FSharp.Collections.FSharpList<OutlineTree> children = walkPageActions(item.Item2, src);
                        // An area with no surviving actions produces no node.
                        if (children.TailOrNull == null)
                            break;
                        result = FSharpList<OutlineTree>.Cons(OutlineTree.NewAction(ident.Name, ActionShape.Area, children, src), result);
                        break;
                    // Any other PageActionArea case contributes nothing.
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a copy of node that records a move given as (extension source, verb, anchor). A
        /// control gets the tuple appended to its extensionMoveList. Actions, sections and control
        /// groups keep their own fields and have each child rewritten by a mapper built from the
        /// same three values. Any other node kind is returned as is. Tags are compared as plain
        /// numbers, so these numbers have to line up with OutlineTree's case tags.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
          1,
          1,
          1,
          1
        })]
        internal static OutlineTree annotateMovedBy(int extSrc, ChangeVerb verb, string anchor, OutlineTree node)
        {
            switch (node.Tag)
            {
                case 14:
                    var action = (global::Vallavan.Services.WorkspaceQuery.OutlineTree.Action)node;
                    // The action's name, shape and source are kept; only the children go through
                    // ActionAnnotator.
                    return OutlineTree.NewAction(action._name, action._shape, ListModule.Map<OutlineTree, OutlineTree>(new ActionAnnotator(extSrc, verb, anchor), action._children), action._source);
                case 13:
                    var section = (global::Vallavan.Services.WorkspaceQuery.OutlineTree.Section)node;
                    return OutlineTree.NewSection(section._kind, ListModule.Map<OutlineTree, OutlineTree>(new AnnotateMovedByThird(extSrc, verb, anchor), section._children));
                case 5:
                    var control = (global::Vallavan.Services.WorkspaceQuery.OutlineTree.Control)node;
                    var item = control.item;
                    // Every OutlineControlInfo field is copied unchanged except the move list,
                    // which gains one entry at its end, so moves recorded earlier keep their
                    // order: a list [m1] becomes [m1; (extSrc, verb, anchor)].
                    return OutlineTree.NewControl(new OutlineControlInfo(item.controlName, item.controlKindText, item.sourceExprOption, item.relatedPageOption, item.captionOption, item.importanceOption, item.visibleOption, item.showMandatoryFlag, item.obsoleteInfoOption, item.propertyOverrideList, item.sourceIndexOption, ListModule.Append(item.extensionMoveList, FSharpList<Tuple<int, ChangeVerb, string>>.Cons(new Tuple<int, ChangeVerb, string>(extSrc, verb, anchor), FSharpList<Tuple<int, ChangeVerb, string>>.Empty))));
                case 15:
                    var controlGroup = (global::Vallavan.Services.WorkspaceQuery.OutlineTree.ControlGroup)node;
                    return OutlineTree.NewControlGroup(controlGroup._name, controlGroup._groupKind, ListModule.Map<OutlineTree, OutlineTree>(new AnnotateMovedByFirst(extSrc, verb, anchor), controlGroup._children), controlGroup._source);
            }
            // Leaves and other node kinds pass through unchanged, with no record of the move.
            return node;
        }

        /// <summary>
        /// Turns an action-change tree into outline nodes in source order. Each add becomes a
        /// ChangeSection over the added actions. Each modify contributes whatever modifySection
        /// returns. Each move becomes a ChangeSection whose children are built from the moved
        /// identifiers. Sections carry the verb derived from the positioning and are anchored on
        /// the target identifier's name. It uses the same stack-and-cons scheme as
        /// walkPageActionAreas, so later changes end up at the back.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
          1,
          1
        })]
        internal static FSharpList<OutlineTree> walkActionChanges(global::Vallavan.Syntax.ActionChange root, FSharpOption<int> src)
        {
            var stack = new global::System.Collections.Generic.Stack<global::Vallavan.Syntax.ActionChange>();
            stack.Push(root);
            Microsoft.FSharp.Collections.FSharpList<OutlineTree> result = FSharpList<OutlineTree>.Empty;
            while (stack.Count > 0)
            {
                global::Vallavan.Syntax.ActionChange actionChange = stack.Pop();
                switch (actionChange)
                {
                    case global::Vallavan.Syntax.ActionChange.ActionChangeSequence actionChangeSequence:
                        var tuple = actionChangeSequence.Item;
                        stack.Push(tuple.Item1);
                        stack.Push(tuple.Item2);
                        break;
                    case global::Vallavan.Syntax.ActionChange._ActionChange actionChangeActionChange:
                        // Only the concrete change is examined: it is an add, a modify, or,
                        // through the cast in the default branch, a move.
                        switch (actionChangeActionChange.Item.Item1)
                        {
                            case global::Vallavan.Syntax.ConcreteActionChange.Add add:
                                var item = add.Item;
                                Positioning positioning = item.Item1;
                                Identifier identifier = item.Item2;
                                PageAction pageAction = item.Item3;
                                ChangeVerb verb;
                                // Positioning tag 1 maps to before, 2 to first and 3 to last; any
                                // other tag is treated as after, so for example a tag of 2 gives
                                // AddFirst.
                                switch (positioning.Tag)
                                {
                                    case 1:
                                        verb = ChangeVerb.AddBefore;
                                        break;
                                    case 2:
                                        verb = ChangeVerb.AddFirst;
                                        break;
                                    case 3:
                                        verb = ChangeVerb.AddLast;
                                        break;
                                    default:
                                        verb = ChangeVerb.AddAfter;
                                        break;
                                }
                                Microsoft.FSharp.Collections.FSharpList<OutlineTree> children = walkPageActions(pageAction, src);
                                // An add whose actions flatten to nothing produces no section;
                                // continue goes straight on to the next popped change.
                                if (children.TailOrNull == null)
                                    continue;
                                result = FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(verb, FSharpOption<string>.Some(identifier.Name), children, src), result);
                                continue;
                            case global::Vallavan.Syntax.ConcreteActionChange.Modify modify:
                                var item1 = modify.Item;
                                Property properties = item1.Item2;
                                Identifier name = item1.Item1;
                                // modifySection's whole list is put in front of the accumulated
                                // result, which keeps source order just as consing a single node
                                // does.
                                result = ListModule.Append(modifySection(name, properties, src), result);
                                continue;
                            default:
                                // Any concrete change that is neither an add nor a modify is cast
                                // to Move.
                                var move = (global::Vallavan.Syntax.ConcreteActionChange.Move)actionChangeActionChange.Item.Item1;
                                var item2 = move.Item;
                                Positioning positioning1 = item2.Item1;
                                Identifier identifier1 = item2.Item2;
                                FSharpList<Identifier> identifiers = item2.Item3;
                                ChangeVerb verb1;
                                // Same positioning-to-verb mapping as for adds, but with the Move
                                // verbs.
                                switch (positioning1.Tag)
                                {
                                    case 1:
                                        verb1 = ChangeVerb.MoveBefore;
                                        break;
                                    case 2:
                                        verb1 = ChangeVerb.MoveFirst;
                                        break;
                                    case 3:
                                        verb1 = ChangeVerb.MoveLast;
                                        break;
                                    default:
                                        verb1 = ChangeVerb.MoveAfter;
                                        break;
                                }
                                // Each moved identifier becomes one child through
                                // MoveTargetMapper, which receives src; an empty identifier list
                                // yields no section.
                                Microsoft.FSharp.Collections.FSharpList<OutlineTree> children1 = ListModule.Map<Identifier, OutlineTree>(new MoveTargetMapper(src), identifiers);
                                if (children1.TailOrNull == null)
                                    continue;
                                result = FSharpList<OutlineTree>.Cons(OutlineTree.NewChangeSection(verb1, FSharpOption<string>.Some(identifier1.Name), children1, src), result);
                                continue;
                        }
                    // Any other ActionChange case contributes nothing.
                    default:
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens a page control tree into outline nodes, recursing on sequence halves left
        /// first. Each concrete control becomes a Control node carrying its kind text, any related
        /// object name, and whatever caption, importance, visibility and obsolete data its
        /// properties give. When a field, chart, system part, part or user control has triggers, it
        /// is wrapped in a ControlGroup of the same name, with the control first and the triggers
        /// after it. Page groups become a ControlGroup over triggers, nested controls and actions.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
        {
          1,
          1
        })]
        internal static FSharpList<OutlineTree> walkPageControls(PageControl ctrl, FSharpOption<int> src)
        {
            global::Vallavan.Syntax.PageControl pageControl = ctrl;
            switch (pageControl)
            {
                case global::Vallavan.Syntax.PageControl.PageControlSequence pageControlSequence:
                    var tuple = pageControlSequence.Item;
                    return ListModule.Append(walkPageControls(tuple.Item1, src), walkPageControls(tuple.Item2, src));
                case global::Vallavan.Syntax.PageControl._PageControl pageControlPageControl:
                    var concretePageControl = pageControlPageControl.Item.Item1;
                    switch (concretePageControl.Tag)
                    {
                        case 1:
                            var fieldControl = (global::Vallavan.Syntax.ConcretePageControl.FieldControl)concretePageControl;
                            global::Vallavan.Syntax.Property properties1 = fieldControl.Properties;
                            global::Vallavan.Syntax.Identifier name1 = fieldControl.Name;
                            Expression expression = fieldControl.Expression;
                            // When tryLiteralBoolean gives None, which is null here, the null
                            // check in the next line makes the mandatory flag false.
                            FSharpOption<bool> showMandatory = tryLiteralBoolean(properties1, "ShowMandatory");
                            // Field controls are the only kind with a source expression, formatted
                            // back to text by AlCode.formatExpression. Like every control built
                            // here, they start with empty patch and move lists, which
                            // annotateMovedBy later extends.
                            OutlineTree card1 = OutlineTree.NewControl(new OutlineControlInfo(name1.Name, "Field", FSharpOption<string>.Some(AlCode.formatExpression(expression)), null, tryLabelText(properties1, "Caption"), global::Vallavan.Syntax.Extensions.TryTextValue(properties1, "Importance"), tryLiteralBoolean(properties1, "Visible"), showMandatory != null && showMandatory.Value, tryObsolete(properties1), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> kids1 = walkTriggers(properties1, src);
                            // With no triggers the bare control is returned; otherwise it becomes
                            // the first child of a Field group so the triggers sit beside it.
                            if (kids1.TailOrNull == null)
                                return FSharpList<OutlineTree>.Cons(card1, FSharpList<OutlineTree>.Empty);
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(name1.Name, "Field", FSharpList<OutlineTree>.Cons(card1, kids1), src), FSharpList<OutlineTree>.Empty);
                        default:
                            // Every tag without a numbered case lands in this label branch; the
                            // position of the default label among the cases does not affect
                            // matching. Label controls carry caption, importance and visibility
                            // but never triggers or a mandatory flag.
                            var labelControl = (global::Vallavan.Syntax.ConcretePageControl.LabelControl)concretePageControl;
                            global::Vallavan.Syntax.Property properties = labelControl.Properties;
                            global::Vallavan.Syntax.Identifier name = labelControl.Name;
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControl(new OutlineControlInfo(name.Name, "Label", null, null, tryLabelText(properties, "Caption"), global::Vallavan.Syntax.Extensions.TryTextValue(properties, "Importance"), tryLiteralBoolean(properties, "Visible"), false, tryObsolete(properties), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty)), FSharpList<OutlineTree>.Empty);
                        case 2:
                            var chartPartControl = (global::Vallavan.Syntax.ConcretePageControl.ChartPartControl)concretePageControl;
                            properties = chartPartControl.Properties;
                            name = chartPartControl.Name;
                            Identifier chartPartType = chartPartControl.ChartPartType;
                            // Chart and system parts record their part type name as the related
                            // object and leave caption, importance and visibility empty.
                            OutlineTree card2 = OutlineTree.NewControl(new OutlineControlInfo(name.Name, "Chart", null, FSharpOption<string>.Some(chartPartType.Name), null, null, null, false, tryObsolete(properties), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> kids = walkTriggers(properties, src);
                            if (kids.TailOrNull == null)
                                return FSharpList<OutlineTree>.Cons(card2, FSharpList<OutlineTree>.Empty);
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(name.Name, "Chart", FSharpList<OutlineTree>.Cons(card2, kids), src), FSharpList<OutlineTree>.Empty);
                        case 3:
                            var systemPartControl = (global::Vallavan.Syntax.ConcretePageControl.SystemPartControl)concretePageControl;
                            Identifier systemPartType = systemPartControl.SystemPartType;
                            properties = systemPartControl.Properties;
                            name = systemPartControl.Name;
                            OutlineTree card = OutlineTree.NewControl(new OutlineControlInfo(name.Name, "SystemPart", null, FSharpOption<string>.Some(systemPartType.Name), null, null, null, false, tryObsolete(properties), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> kids2 = walkTriggers(properties, src);
                            if (kids2.TailOrNull == null)
                                return FSharpList<OutlineTree>.Cons(card, FSharpList<OutlineTree>.Empty);
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(name.Name, "SystemPart", FSharpList<OutlineTree>.Cons(card, kids2), src), FSharpList<OutlineTree>.Empty);
                        case 4:
                            var pagePart = (global::Vallavan.Syntax.ConcretePageControl.PagePart)concretePageControl;
                            properties = pagePart.Properties;
                            ObjectReference part = pagePart.Part;
                            name = pagePart.Name;
                            FSharpOption<string> labelText = tryLabelText(properties, "Caption");
                            // refName turns the part reference into the related object name;
                            // unlike chart and system parts, a page part also keeps its caption.
                            OutlineTree card3 = OutlineTree.NewControl(new OutlineControlInfo(name.Name, "Part", null, FSharpOption<string>.Some(refName(part.Reference)), labelText, null, null, false, tryObsolete(properties), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> kids3 = walkTriggers(properties, src);
                            if (kids3.TailOrNull == null)
                                return FSharpList<OutlineTree>.Cons(card3, FSharpList<OutlineTree>.Empty);
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(name.Name, "Part", FSharpList<OutlineTree>.Cons(card3, kids3), src), FSharpList<OutlineTree>.Empty);
                        case 5:
                            var userControl = (global::Vallavan.Syntax.ConcretePageControl.UserControl)concretePageControl;
                            properties = userControl.Properties;
                            name = userControl.Name;
                            ObjectReference control = userControl.Control;
                            // A user control records the referenced control's name and, like chart
                            // parts, has no caption, importance or visibility.
                            OutlineTree card4 = OutlineTree.NewControl(new OutlineControlInfo(name.Name, "UserControl", null, FSharpOption<string>.Some(refName(control.Reference)), null, null, null, false, tryObsolete(properties), FSharpList<OutlinePropertyPatch>.Empty, src, FSharpList<Tuple<int, ChangeVerb, string>>.Empty));
                            Microsoft.FSharp.Collections.FSharpList<OutlineTree> kids4 = walkTriggers(properties, src);
                            if (kids4.TailOrNull == null)
                                return FSharpList<OutlineTree>.Cons(card4, FSharpList<OutlineTree>.Empty);
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(name.Name, "UserControl", FSharpList<OutlineTree>.Cons(card4, kids4), src), FSharpList<OutlineTree>.Empty);
                        case 6:
                            var pageGroupControl = (global::Vallavan.Syntax.ConcretePageControl.PageGroupControl)concretePageControl;
                            properties = pageGroupControl.Properties;
                            name = pageGroupControl.Name;
                            PageGroupKind kind = pageGroupControl.Kind;
                            PageControl controls = pageGroupControl.Controls;
                            PageAction actions = pageGroupControl.Actions;
                            // Children are ordered triggers, then nested controls, then actions.
                            // There is no empty check, so a group with nothing inside still
                            // appears.
                            FSharpList<OutlineTree> groupKids = ListModule.Append(walkTriggers(properties, src), ListModule.Append(walkPageControls(controls, src), walkPageActions(actions, src)));
                            string str1 = name.Name;
                            global::Vallavan.Syntax.PageGroupKind pageGroupKind = kind;
                            // The group kind is turned into text with the invariant culture when
                            // it is IFormattable, so the label does not change with the current
                            // culture.
                            string str2 = (object)pageGroupKind is IFormattable formattable
                                ? formattable.ToString(null, global::System.Globalization.CultureInfo.InvariantCulture)
                                : pageGroupKind.ToString();
                            // A null ToString result becomes an empty string, so the group kind
                            // text is never null.
                            if (str2 == null)
                                str2 = "";
                            return FSharpList<OutlineTree>.Cons(OutlineTree.NewControlGroup(str1, str2, groupKids, src), FSharpList<OutlineTree>.Empty);
                    }
            }
            // Page control cases other than a sequence or a concrete control contribute nothing.
            return FSharpList<OutlineTree>.Empty;
        }
    }
}
