/*
 * Builds the page layout and page action parts of the syntax tree while parsing, one small rule
 * class per grammar production. Each class is a stateless FSharpFunc whose Invoke reads the values
 * already reduced for the production's symbols through IParseState.GetInput, which counts symbols
 * from 1. It casts them and returns a new node as object for the parser tables to push. Leaf rules
 * (controls, areas, actions) build nodes that the sequence rules pair up and that the layout and
 * actions rules finally wrap in an option. Every class exposes one shared Instance, and none keeps
 * state between calls.
 */
namespace Vallavan.Syntax
{
    using System;
    using System.Linq;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    using Vallavan.Basis;
    using IParseState = FSharp.Text.Parsing.IParseState;

    using System.Collections.Immutable;

    public static partial class Parser
    {
        /// <summary>
        /// Serializable so the parser tables that hold these function objects can be serialized
        /// with them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class MoveAfterRule2 : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MoveAfterRule2()
            {
            }

            /// <summary>
            /// Reads symbol 3 as the identifier and symbol 5 as a list of identifiers, and tags
            /// them with Positioning.After; the three other move rules below repeat these steps
            /// with a different Positioning. The null-forgiving operator only silences compiler
            /// warnings, so a null on the value stack passes through unchecked.
            /// </summary>
            public override object Invoke(IParseState  parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                FSharpList<Identifier> c = (FSharpList<Identifier>)parseState.GetInput(5)!;
                // The tuple order is (positioning, identifier, list), so the anchor identifier
                // from symbol 3 always comes before the list from symbol 5.
                return ConcreteActionChange.NewMove((Positioning.After, b, c));
            }

            /// <summary>
            /// One shared instance per rule is enough because Invoke reads everything from its
            /// argument and writes no fields.
            /// </summary>
            internal static readonly MoveAfterRule2 Instance = new MoveAfterRule2();
        }

        [global::System.Serializable]
        internal sealed class MoveBeforeRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MoveBeforeRule()
            {
            }

            /// <summary>
            /// Same symbol positions as MoveAfterRule2; a value of another type at position 3 or 5
            /// makes the cast throw InvalidCastException during the reduction.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                FSharpList<Identifier> c = (FSharpList<Identifier>)(object)parseState.GetInput(5);
                // Positioning.Before is the only part that differs from the other move rules.
                return ConcreteActionChange.NewMove((Positioning.Before, b, c));
            }

            internal static readonly MoveBeforeRule Instance = new MoveBeforeRule();
        }

        [global::System.Serializable]
        internal sealed class MoveFirstRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MoveFirstRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                FSharpList<Identifier> c = (FSharpList<Identifier>)(object)parseState.GetInput(5);
                // Positioning.First is the only part that differs; symbols 3 and 5 are still read,
                // so the production must keep them at those positions.
                return ConcreteActionChange.NewMove((Positioning.First, b, c));
            }

            internal static readonly MoveFirstRule Instance = new MoveFirstRule();
        }

        [global::System.Serializable]
        internal sealed class MoveLastRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MoveLastRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                FSharpList<Identifier> c = (FSharpList<Identifier>)(object)parseState.GetInput(5);
                // Positioning.Last is the only part that differs from the three rules above.
                return ConcreteActionChange.NewMove((Positioning.Last, b, c));
            }

            internal static readonly MoveLastRule Instance = new MoveLastRule();
        }

        [global::System.Serializable]
        internal sealed class NullValueRule2 : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NullValueRule2()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns null without reading any symbol. F# represents None of an option as
                // null, so a consumer that reads this value as an FSharpOption sees None.
                return null;
            }

            internal static readonly NullValueRule2 Instance = new NullValueRule2();
        }

        [global::System.Serializable]
        internal sealed class PageLayoutRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageLayoutRule()
            {
            }

            /// <summary>
            /// Reads the control area tree from symbol 3 and wraps it as a page layout that is
            /// present.
            /// </summary>
            public override object Invoke(IParseState  parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                PageControlArea pageControlArea = (PageControlArea)(object)parseState.GetInput(3);
                // The position array is left empty here, unlike PageControlAreaRule, which records
                // token positions for its node.
                PageLayout c = PageLayout.NewPageLayout((pageControlArea, ImmutableArray<Position>.Empty));
                // Wrapped in Some so this result has the same shape as the value NullValueRule2
                // returns when there is no layout.
                return FSharpOption<PageLayout>.Some(c);
            }

            internal static readonly PageLayoutRule Instance = new PageLayoutRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlAreaEmptyRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlAreaEmptyRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Base case that reads no symbols; sequences of areas start from this shared empty
                // value.
                return PageControlArea.PageControlAreaEmpty;
            }

            internal static readonly PageControlAreaEmptyRule Instance = new PageControlAreaEmptyRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlAreaSequenceRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlAreaSequenceRule()
            {
            }

            /// <summary>
            /// Pairs two area subtrees that are already built, taken from symbols 1 and 2.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                PageControlArea a = (PageControlArea)parseState.GetInput(1)!;
                PageControlArea b = (PageControlArea)parseState.GetInput(2)!;
                // Keeps source order: the subtree from symbol 1 is the first element of the pair
                // and the one from symbol 2 the second, so swapping them would reorder areas in
                // the tree.
                return PageControlArea.NewPageControlAreaSequence((a, b));
            }

            internal static readonly PageControlAreaSequenceRule Instance = new PageControlAreaSequenceRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlAreaRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlAreaRule()
            {
            }

            /// <summary>
            /// Symbol 3 is the area name, symbol 6 its properties and symbol 7 its controls;
            /// positions 2, 4 and 5 are not read.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Property c = (Property)parseState.GetInput(6)!;
                PageControl d = (PageControl)parseState.GetInput(7)!;
                // Passes symbol indexes 1 and 8 together with the names T_AREA and T_RCURLY, so
                // the indexes must match where those tokens sit in the production.
                ImmutableArray<Position> e = ParserHelper.TokenPositions.Of(1, "T_AREA", 8, "T_RCURLY", parseState);
                // Argument order is (name, controls, properties, positions), not the order the
                // symbols were read in, so c and d must not be swapped when editing.
                return PageControlArea.NewPageControlArea((b, d, c, e));
            }

            internal static readonly PageControlAreaRule Instance = new PageControlAreaRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlEmptyRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlEmptyRule()
            {
            }

            public override object Invoke(IParseState  parseState)
            {
                // Empty base case for control sequences; it does not read the parse state.
                return PageControl.PageControlEmpty;
            }

            internal static readonly PageControlEmptyRule Instance = new PageControlEmptyRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlSequenceRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlSequenceRule()
            {
            }

            /// <summary>
            /// Joins two control subtrees from symbols 1 and 2 into one binary sequence node.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                PageControl a = (PageControl)parseState.GetInput(1)!;
                PageControl b = (PageControl)parseState.GetInput(2)!;
                // The left subtree stays first, which keeps the source order of controls.
                return PageControl.NewPageControlSequence((a, b));
            }

            internal static readonly PageControlSequenceRule Instance = new PageControlSequenceRule();
        }

        [global::System.Serializable]
        internal sealed class PageControlFromConcreteRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageControlFromConcreteRule()
            {
            }

            /// <summary>
            /// Lifts a concrete control into the general control tree so that it can take part in
            /// sequences.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                ConcretePageControl concretePageControl = (ConcretePageControl)parseState.GetInput(1)!;
                // Only one symbol is involved here, so positions are looked up for index 1 under
                // the name ConcretePageControl.
                ImmutableArray<Position> immutableArray = ParserHelper.TokenPositions.Of(1, "ConcretePageControl", parseState);
                // The concrete control and its positions travel together in one node, so later
                // stages get the source location from this node.
                PageControl b = PageControl.NewPageControl((concretePageControl, immutableArray));
                return b;
            }

            internal static readonly PageControlFromConcreteRule Instance = new PageControlFromConcreteRule();
        }

        [global::System.Serializable]
        internal sealed class LabelControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal LabelControlRule()
            {
            }

            /// <summary>
            /// Label controls carry only a name from symbol 3 and properties from symbol 6, with no
            /// expression or triggers.
            /// </summary>
            public override object Invoke(IParseState  parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                Property c = (Property)(object)parseState.GetInput(6);
                return ConcretePageControl.NewLabelControl(b, c);
            }

            internal static readonly LabelControlRule Instance = new LabelControlRule();
        }

        [global::System.Serializable]
        internal sealed class FieldControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FieldControlRule()
            {
            }

            /// <summary>
            /// Symbol 5 is the source expression, symbol 8 the properties and symbol 9 the trigger
            /// list.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Expression c = (Expression)parseState.GetInput(5)!;
                Property d = (Property)parseState.GetInput(8)!;
                FSharpList<Trigger> e = (FSharpList<Trigger>)parseState.GetInput(9)!;
                // The positions of symbol 5 are fetched under the name expression and passed
                // through Block.head to get the single Position handed to the helper.
                Position i = Block.head<Position>(ParserHelper.TokenPositions.Of(5, "expression", parseState));
                // Building the node is left to ParserHelper.CreateFieldControl, which receives the
                // expression's position as well as the parsed parts.
                return ParserHelper.CreateFieldControl(b, c, d, e, i);
            }

            internal static readonly FieldControlRule Instance = new FieldControlRule();
        }

        [global::System.Serializable]
        internal sealed class ChartPartControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ChartPartControlRule()
            {
            }

            /// <summary>
            /// Reads two identifiers from symbols 3 and 5 and properties from symbol 8, with no
            /// triggers.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Identifier c = (Identifier)parseState.GetInput(5)!;
                Property d = (Property)parseState.GetInput(8)!;
                // Identifier order is kept: symbol 3 first, then symbol 5.
                return ConcretePageControl.NewChartPartControl(b, c, d);
            }

            internal static readonly ChartPartControlRule Instance = new ChartPartControlRule();
        }

        [global::System.Serializable]
        internal sealed class SystemPartControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SystemPartControlRule()
            {
            }

            /// <summary>
            /// Same symbol layout as ChartPartControlRule; only the node constructor differs.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Identifier c = (Identifier)parseState.GetInput(5)!;
                Property d = (Property)parseState.GetInput(8)!;
                // Symbol 3 comes before symbol 5 in the node, as in the chart part rule.
                return ConcretePageControl.NewSystemPartControl(b, c, d);
            }

            internal static readonly SystemPartControlRule Instance = new SystemPartControlRule();
        }

        [global::System.Serializable]
        internal sealed class PagePartControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PagePartControlRule()
            {
            }

            /// <summary>
            /// Symbol 5 holds a Reference here, not an Identifier, because it names another object.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Reference c = (Reference)parseState.GetInput(5)!;
                Property d = (Property)parseState.GetInput(8)!;
                // The reference is always tagged with ObjectType.Page, so a page part can point
                // only at a page object.
                return ConcretePageControl.NewPagePart(b, new ObjectReference(ObjectType.Page, c), d);
            }

            internal static readonly PagePartControlRule Instance = new PagePartControlRule();
        }

        [global::System.Serializable]
        internal sealed class UserControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UserControlRule()
            {
            }

            /// <summary>
            /// Like the field rule, it reads triggers from symbol 9, but it reads a Reference at
            /// symbol 5 and passes no position.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Reference c = (Reference)parseState.GetInput(5)!;
                Property d = (Property)parseState.GetInput(8)!;
                FSharpList<Trigger> e = (FSharpList<Trigger>)parseState.GetInput(9)!;
                // Building the node is left to ParserHelper.CreateUserControl.
                return ParserHelper.CreateUserControl(b, c, d, e);
            }

            internal static readonly UserControlRule Instance = new UserControlRule();
        }

        [global::System.Serializable]
        internal sealed class CueGroupControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CueGroupControlRule()
            {
            }

            /// <summary>
            /// The cue group is the only group rule that reads an action tree, from symbol 8, in
            /// addition to name, properties and nested controls.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                Property c = (Property)(object)parseState.GetInput(6);
                PageControl d = (PageControl)(object)parseState.GetInput(7);
                PageAction e = (PageAction)(object)parseState.GetInput(8);
                // All five group rules share NewPageGroupControl and differ only in the
                // PageGroupKind and in where the action argument comes from.
                return ConcretePageControl.NewPageGroupControl(PageGroupKind.CueGroup, b, c, d, e);
            }

            internal static readonly CueGroupControlRule Instance = new CueGroupControlRule();
        }

        [global::System.Serializable]
        internal sealed class FixedGroupControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FixedGroupControlRule()
            {
            }

            /// <summary>
            /// Fixed groups read the same symbols 3, 6 and 7 as the other group rules.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Property c = (Property)parseState.GetInput(6)!;
                PageControl d = (PageControl)parseState.GetInput(7)!;
                // PageActionEmpty fills the action slot because this production supplies no
                // action.
                return ConcretePageControl.NewPageGroupControl(PageGroupKind.Fixed, b, c, d, PageAction.PageActionEmpty);
            }

            internal static readonly FixedGroupControlRule Instance = new FixedGroupControlRule();
        }

        [global::System.Serializable]
        internal sealed class GridGroupControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GridGroupControlRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                Property c = (Property)(object)parseState.GetInput(6);
                PageControl d = (PageControl)(object)parseState.GetInput(7);
                // Grid groups also get an empty action, so the slot is filled even when the
                // grammar has no action part.
                return ConcretePageControl.NewPageGroupControl(PageGroupKind.Grid, b, c, d, PageAction.PageActionEmpty);
            }

            internal static readonly GridGroupControlRule Instance = new GridGroupControlRule();
        }

        [global::System.Serializable]
        internal sealed class GroupControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GroupControlRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                Property c = (Property)(object)parseState.GetInput(6);
                PageControl d = (PageControl)(object)parseState.GetInput(7);
                // A plain group uses the same symbols as the fixed and grid rules, with
                // PageGroupKind.Group.
                return ConcretePageControl.NewPageGroupControl(PageGroupKind.Group, b, c, d, PageAction.PageActionEmpty);
            }

            internal static readonly GroupControlRule Instance = new GroupControlRule();
        }

        [global::System.Serializable]
        internal sealed class RepeaterControlRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RepeaterControlRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                Identifier b = (Identifier)(object)parseState.GetInput(3);
                Property c = (Property)(object)parseState.GetInput(6);
                PageControl d = (PageControl)(object)parseState.GetInput(7);
                // Repeater groups follow the same pattern, with PageGroupKind.Repeater and an
                // empty action.
                return ConcretePageControl.NewPageGroupControl(PageGroupKind.Repeater, b, c, d, PageAction.PageActionEmpty);
            }

            internal static readonly RepeaterControlRule Instance = new RepeaterControlRule();
        }

        [global::System.Serializable]
        internal sealed class EmptyPageActionRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyPageActionRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Gives PageActionEmpty when the optional action part is missing, so callers such
                // as the cue group rule always receive a PageAction and never null.
                return PageAction.PageActionEmpty;
            }

            internal static readonly EmptyPageActionRule Instance = new EmptyPageActionRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionRule()
            {
            }

            public override object Invoke(IParseState  parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                PageAction pageAction = (PageAction)(object)parseState.GetInput(3);
                // Returns the action tree from symbol 3 unchanged and adds no node around it.
                return pageAction;
            }

            internal static readonly PageActionRule Instance = new PageActionRule();
        }

        [global::System.Serializable]
        internal sealed class NullActionRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NullActionRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Returns null without reading input, just as NullValueRule2 does for the layout.
                return null;
            }

            internal static readonly NullActionRule Instance = new NullActionRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionsRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionsRule()
            {
            }

            /// <summary>
            /// Reads the action area tree from symbol 3 and wraps it as present page actions.
            /// </summary>
            public override object Invoke(IParseState  parseState)
            {
                string a = (string)(object)parseState.GetInput(1);
                PageActionArea pageActionArea = (PageActionArea)(object)parseState.GetInput(3);
                // As in PageLayoutRule, no token positions are recorded for this wrapper node.
                PageActions c = PageActions.NewPageActions((pageActionArea, ImmutableArray<Position>.Empty));
                // Wrapped in Some so that this result and the null from NullActionRule fit the
                // same option shape.
                return FSharpOption<PageActions>.Some(c);
            }

            internal static readonly PageActionsRule Instance = new PageActionsRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionAreaEmptyRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionAreaEmptyRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Empty base case for sequences of action areas; reads nothing from the parse
                // state.
                return PageActionArea.PageActionAreaEmpty;
            }

            internal static readonly PageActionAreaEmptyRule Instance = new PageActionAreaEmptyRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionAreaSequenceRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionAreaSequenceRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                PageActionArea a = (PageActionArea)parseState.GetInput(1)!;
                PageActionArea b = (PageActionArea)parseState.GetInput(2)!;
                // Pairs the action areas from symbols 1 and 2 in source order.
                return PageActionArea.NewPageActionAreaSequence((a, b));
            }

            internal static readonly PageActionAreaSequenceRule Instance = new PageActionAreaSequenceRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionAreaRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionAreaRule()
            {
            }

            /// <summary>
            /// Same symbol layout as PageControlAreaRule: name at 3, properties at 6, contents at
            /// 7, and tokens at 1 and 8 for positions.
            /// </summary>
            public override object Invoke(IParseState parseState)
            {
                string a = (string)parseState.GetInput(1);
                Identifier b = (Identifier)parseState.GetInput(3)!;
                Property c = (Property)parseState.GetInput(6)!;
                PageAction d = (PageAction)parseState.GetInput(7)!;
                ImmutableArray<Position> e = ParserHelper.TokenPositions.Of(1, "T_AREA", 8, "T_RCURLY", parseState);
                // The order (name, actions, properties, positions) matches the control area node,
                // so the two area kinds are built the same way.
                return PageActionArea.NewPageActionArea((b, d, c, e));
            }

            internal static readonly PageActionAreaRule Instance = new PageActionAreaRule();
        }

        [global::System.Serializable]
        internal sealed class DefaultPageActionRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DefaultPageActionRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                // Has the same body as EmptyPageActionRule and returns the shared empty action
                // value.
                return PageAction.PageActionEmpty;
            }

            internal static readonly DefaultPageActionRule Instance = new DefaultPageActionRule();
        }

        [global::System.Serializable]
        internal sealed class PageActionSequenceRule : FSharpFunc<IParseState, object>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PageActionSequenceRule()
            {
            }

            public override object Invoke(IParseState parseState)
            {
                PageAction a = (PageAction)parseState.GetInput(1)!;
                PageAction b = (PageAction)parseState.GetInput(2)!;
                // Builds a binary sequence node from symbols 1 and 2, keeping their source order.
                return PageAction.NewPageActionSequence((a, b));
            }

            internal static readonly PageActionSequenceRule Instance = new PageActionSequenceRule();
        }
    }
}
