/*
 * Supplies the reduction actions for the page-action and view rules of a parser built on
 * FSharp.Text.Parsing, each nested class being a one-argument F# function that reads the values of
 * a rule's right-hand-side symbols from the parse state and returns the syntax node they form as
 * an untyped object. Each class has an Instance field and no fields of its own, so one object can
 * serve every reduction of its rule. Lists of page views and analysis views are built
 * right-recursively from an empty case and a cons case, while view changes nest pairwise into a
 * ViewChange value. Optional sections come back wrapped in Some, and several rules return null,
 * which is the runtime form of None when it lands in an F# option slot. Source positions collected
 * through ParserHelper are stored alongside the nodes.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using FSharp.Text.Parsing;

namespace Vallavan.Syntax {
  public static partial class Parser {
    /// <summary>
    /// Wraps a concrete page action together with the positions of the symbol it came from, giving
    /// the PageAction type that PageActionGroupRule also reads at its input 7.
    /// </summary>
    [Serializable]
    internal sealed class PageActionWrapperRule: FSharpFunc<IParseState,object> {
      /// <summary>
      /// DebuggerNonUserCode marks the constructor as non-user code, so a debugger set to Just My
      /// Code steps over it.
      /// </summary>
      [DebuggerNonUserCode]
      internal PageActionWrapperRule() : base() { }
      /// <summary>
      /// Overriding Invoke makes the object callable as an F# function from IParseState to an
      /// untyped value; the result's real type must match what later rules cast the slot to.
      /// </summary>
      public override object Invoke(IParseState parseState) {
                                // GetInput takes a 1-based index into the rule's right-hand side;
                                // here index 1 holds the ConcretePageAction value already built by
                                // one of the rules below.
                                ConcretePageAction _1 = (ConcretePageAction) parseState.GetInput(1);
                                // The index and label tell ParserHelper which right-hand-side
                                // symbol to take positions from; the label names that symbol.
                                ImmutableArray<Position> functionLhsTokenPositions = ParserHelper.TokenPositions.Of(1, "ConcretePageAction", parseState);
                                // The union case carries one tuple-typed field, so the node and
                                // its positions are passed together as a single C# tuple.
                                return PageAction.NewPageAction((_1, functionLhsTokenPositions));
                            }
      /// <summary>
      /// Invoke reads only its argument, so this one shared object can be reused for every
      /// reduction of the rule.
      /// </summary>
      internal static readonly PageActionWrapperRule Instance = new PageActionWrapperRule();
    }
    /// <summary>
    /// Builds a real page action from its name at input 3, its property block at input 6 and its
    /// trigger list at input 7; positions 2, 4 and 5 are not read.
    /// </summary>
    [Serializable]
    internal sealed class RealPageActionRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal RealPageActionRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                FSharpList<Trigger> _7 = (FSharpList<Trigger>) parseState.GetInput(7);
                                // ParserHelper merges the property block and the trigger list into
                                // the one value the node stores; SystemActionRule and
                                // FileUploadActionRule do the same before building their cases.
                                var propertiesAndTriggers = ParserHelper.PropertiesAndTriggers(_6, _7);
                                return ConcretePageAction.NewRealPageAction(_3, propertiesAndTriggers);
                            }
      internal static readonly RealPageActionRule Instance = new RealPageActionRule();
    }
    /// <summary>
    /// Produces a separator entry; of the values read, only the identifier at input 3 goes into the
    /// node.
    /// </summary>
    [Serializable]
    internal sealed class ActionSeparatorRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ActionSeparatorRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                return ConcretePageAction.NewActionSeparator(_3);
                            }
      internal static readonly ActionSeparatorRule Instance = new ActionSeparatorRule();
    }
    /// <summary>
    /// Builds a group from its name at input 3, properties at input 6 and a PageAction at input 7;
    /// since a PageAction wraps a ConcretePageAction, which can itself be a group, groups can nest
    /// to any depth.
    /// </summary>
    [Serializable]
    internal sealed class PageActionGroupRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal PageActionGroupRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                PageAction _7 = (PageAction) parseState.GetInput(7);
                                return ConcretePageAction.NewPageActionGroup(_3, _6, _7);
                            }
      internal static readonly PageActionGroupRule Instance = new PageActionGroupRule();
    }
    /// <summary>
    /// Builds a reference from two identifiers, at inputs 3 and 5, and a property block at input 8,
    /// so this rule's right-hand side has at least eight symbols and positions 2, 4, 6 and 7 are
    /// not read.
    /// </summary>
    [Serializable]
    internal sealed class ActionRefRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ActionRefRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Identifier _5 = (Identifier) parseState.GetInput(5);
                                Property _8 = (Property) parseState.GetInput(8);
                                return ConcretePageAction.NewActionRef(_3, _5, _8);
                            }
      internal static readonly ActionRefRule Instance = new ActionRefRule();
    }
    /// <summary>
    /// A custom action keeps only a name and a property block; unlike the real, system and
    /// file-upload cases, no trigger list is read or merged.
    /// </summary>
    [Serializable]
    internal sealed class CustomActionRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal CustomActionRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                return ConcretePageAction.NewCustomAction(_3, _6);
                            }
      internal static readonly CustomActionRule Instance = new CustomActionRule();
    }
    /// <summary>
    /// Same shape as RealPageActionRule: name at 3, properties at 6, triggers at 7, merged before
    /// the node is built.
    /// </summary>
    [Serializable]
    internal sealed class SystemActionRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal SystemActionRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                FSharpList<Trigger> _7 = (FSharpList<Trigger>) parseState.GetInput(7);
                                var propertiesAndTriggers = ParserHelper.PropertiesAndTriggers(_6, _7);
                                return ConcretePageAction.NewSystemAction(_3, propertiesAndTriggers);
                            }
      internal static readonly SystemActionRule Instance = new SystemActionRule();
    }
    /// <summary>
    /// Same shape again, differing only in the union case chosen, so a file-upload action keeps its
    /// triggers through the same helper call.
    /// </summary>
    [Serializable]
    internal sealed class FileUploadActionRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal FileUploadActionRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                FSharpList<Trigger> _7 = (FSharpList<Trigger>) parseState.GetInput(7);
                                var propertiesAndTriggers = ParserHelper.PropertiesAndTriggers(_6, _7);
                                return ConcretePageAction.NewFileUploadAction(_3, propertiesAndTriggers);
                            }
      internal static readonly FileUploadActionRule Instance = new FileUploadActionRule();
    }
    /// <summary>
    /// Returns null instead of a node; whatever rule receives this value gets null in that slot,
    /// and a cast of null to a reference type succeeds without error.
    /// </summary>
    [Serializable]
    internal sealed class NullPageActionRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal NullPageActionRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return null;
                            }
      internal static readonly NullPageActionRule Instance = new NullPageActionRule();
    }
    /// <summary>
    /// Wraps the view list from input 3 in PageViews and then in Some, so a views section that is
    /// present, even with an empty list, is told apart from an absent section, which is None.
    /// </summary>
    [Serializable]
    internal sealed class PageViewsRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal PageViewsRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                // Each element holds a view's name, its property block, its
                                // optional layout and its token positions, in the order
                                // PageViewTupleRule builds them.
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _3 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(3);
                                PageViews _11 = PageViews.NewPageViews(_3);
                                return FSharpOption<PageViews>.Some(_11);
                            }
      internal static readonly PageViewsRule Instance = new PageViewsRule();
    }
    /// <summary>
    /// Base case of the right-recursive view list: the F# empty list, onto which
    /// ConsPageViewListRule prepends elements.
    /// </summary>
    [Serializable]
    internal sealed class EmptyPageViewListRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal EmptyPageViewListRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>.Empty;
                                
                            }
      internal static readonly EmptyPageViewListRule Instance = new EmptyPageViewListRule();
    }
    /// <summary>
    /// Prepends the view at input 1 to the already built tail at input 2; for views A then B, the
    /// tail reduces first to [], then B gives [B], then A gives [A; B], keeping source order.
    /// </summary>
    [Serializable]
    internal sealed class ConsPageViewListRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ConsPageViewListRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>> _1 = (Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>) parseState.GetInput(1);
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _2 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(2);
                                return FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>.Cons(_1, _2);
                            }
      internal static readonly ConsPageViewListRule Instance = new ConsPageViewListRule();
    }
    /// <summary>
    /// Builds one view tuple: values sit at inputs 3, 6 and 7, and the token positions recorded
    /// below fill the gaps at 1, 2, 4, 5 and 8.
    /// </summary>
    [Serializable]
    internal sealed class PageViewTupleRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal PageViewTupleRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                // The layout slot is an F# option, so a null value from a layout
                                // rule reaches here as None and passes the cast.
                                FSharpOption<PageExtensionLayout> _7 = (FSharpOption<PageExtensionLayout>) parseState.GetInput(7);
                                // Each number-and-label pair names a right-hand-side index and its
                                // token; the five positions go into the fourth tuple item beside
                                // the name, properties and layout.
                                ImmutableArray<Position> tokenPositions = ParserHelper.TokenPositions.Of(1, "T_VIEW", 2, "T_LPAR", 4, "R_LPAR", 5, "T_LCURLY", 8, "T_RCURLY", parseState);
                                return new Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>(_3, _6, _7, tokenPositions);
                            }
      internal static readonly PageViewTupleRule Instance = new PageViewTupleRule();
    }
    /// <summary>
    /// Returns null, which F# reads as None when the slot is option-typed, as the layout slot at
    /// input 7 of PageViewTupleRule is.
    /// </summary>
    [Serializable]
    internal sealed class NullPageLayoutRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal NullPageLayoutRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return null;
                            }
      internal static readonly NullPageLayoutRule Instance = new NullPageLayoutRule();
    }
    /// <summary>
    /// Same pattern as PageViewsRule: the list at input 3 is wrapped in AnalysisViews and then in
    /// Some, so a present but empty section still yields Some.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewsRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AnalysisViewsRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                FSharpList<AnalysisView> _3 = (FSharpList<AnalysisView>) parseState.GetInput(3);
                                AnalysisViews _7 = AnalysisViews.NewAnalysisViews(_3);
                                return FSharpOption<AnalysisViews>.Some(_7);
                            }
      internal static readonly AnalysisViewsRule Instance = new AnalysisViewsRule();
    }
    /// <summary>
    /// Empty case of the right-recursive analysis-view list, giving the F# empty list that the cons
    /// rule builds on.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAnalysisViewListRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal EmptyAnalysisViewListRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return FSharpList<AnalysisView>.Empty;
                                
                            }
      internal static readonly EmptyAnalysisViewListRule Instance = new EmptyAnalysisViewListRule();
    }
    /// <summary>
    /// Prepends the analysis view at input 1 to the tail at input 2, so elements come out in source
    /// order, as in ConsPageViewListRule.
    /// </summary>
    [Serializable]
    internal sealed class ConsAnalysisViewListRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ConsAnalysisViewListRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                AnalysisView _1 = (AnalysisView) parseState.GetInput(1);
                                FSharpList<AnalysisView> _2 = (FSharpList<AnalysisView>) parseState.GetInput(2);
                                return FSharpList<AnalysisView>.Cons(_1, _2);
                            }
      internal static readonly ConsAnalysisViewListRule Instance = new ConsAnalysisViewListRule();
    }
    /// <summary>
    /// Builds an analysis view from a name at input 3 and a property block at input 6; unlike a
    /// page view, no layout value is read.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AnalysisViewRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                // Tokens at 1, 2, 4, 5 and 7 are recorded, so the closing token
                                // sits at 7 rather than 8 as in a page view, because there is no
                                // layout symbol; AnalysisView is created with its constructor
                                // rather than a union case.
                                return new AnalysisView(_3, _6, ParserHelper.TokenPositions.Of(1, "T_ANASLYSISVIEW", 2, "T_LPAR", 4, "R_LPAR", 5, "T_LCURLY", 7, "T_RCURLY", parseState));
                            }
      internal static readonly AnalysisViewRule Instance = new AnalysisViewRule();
    }
    /// <summary>
    /// Returns null for a rule that yields no analysis-view value, so its slot holds null and not
    /// an AnalysisView object.
    /// </summary>
    [Serializable]
    internal sealed class NullAnalysisViewRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal NullAnalysisViewRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return null;
                            }
      internal static readonly NullAnalysisViewRule Instance = new NullAnalysisViewRule();
    }
    /// <summary>
    /// Wraps the single ViewChange from input 3, which may be a whole nested sequence, in
    /// PageExtensionViews and Some, marking the section as present.
    /// </summary>
    [Serializable]
    internal sealed class PageExtensionViewsRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal PageExtensionViewsRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string objectType = (string) parseState.GetInput(1);
                                ViewChange _3 = (ViewChange) parseState.GetInput(3);
                                PageExtensionViews _7 = PageExtensionViews.NewPageExtensionViews(_3);
                                return FSharpOption<PageExtensionViews>.Some(_7);
                            }
      internal static readonly PageExtensionViewsRule Instance = new PageExtensionViewsRule();
    }
    /// <summary>
    /// Yields the empty view change; F# exposes a case without fields as a static property, so
    /// every reduction of this rule returns that same ViewChangeEmpty value.
    /// </summary>
    [Serializable]
    internal sealed class EmptyViewChangeRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal EmptyViewChangeRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                return ViewChange.ViewChangeEmpty;
                            }
      internal static readonly EmptyViewChangeRule Instance = new EmptyViewChangeRule();
    }
    /// <summary>
    /// Both inputs are ViewChange values, so the result is a binary tree whose leaves are single
    /// changes or ViewChangeEmpty, and code reading it has to walk both sides.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeSequenceRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ViewChangeSequenceRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                ViewChange _1 = (ViewChange) parseState.GetInput(1);
                                ViewChange _2 = (ViewChange) parseState.GetInput(2);
                                return ViewChange.NewViewChangeSequence((_1, _2));
                            }
      internal static readonly ViewChangeSequenceRule Instance = new ViewChangeSequenceRule();
    }
    /// <summary>
    /// Pairs a concrete change with the positions of the symbol it came from, mirroring
    /// PageActionWrapperRule for page actions.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ViewChangeRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                // Input 1 holds the ConcreteViewChange built by one of the add,
                                // modify or move rules below.
                                ConcreteViewChange _1 = (ConcreteViewChange) parseState.GetInput(1);
                                ImmutableArray<Position> functionLhsTokenPositions = ParserHelper.TokenPositions.Of(1, "ConcreteViewChange", parseState);
                                return ViewChange.NewViewChange((_1, functionLhsTokenPositions));
                            }
      internal static readonly ViewChangeRule Instance = new ViewChangeRule();
    }
    /// <summary>
    /// Adds views after an anchor: the keyword text at input 1, the anchor name at input 3 and the
    /// list of view tuples at input 6.
    /// </summary>
    [Serializable]
    internal sealed class AddAfterRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AddAfterRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _6 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(6);
                                // Positioning.After goes with Some(anchor); the keyword string
                                // becomes an Identifier carrying the position of symbol 1, so the
                                // node records where the keyword appeared.
                                return ConcreteViewChange.NewAdd(Positioning.After, FSharpOption<Identifier>.Some(_3), _6, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
                            }
      internal static readonly AddAfterRule Instance = new AddAfterRule();
    }
    /// <summary>
    /// Same as AddAfterRule except for Positioning.Before; the anchor is at input 3 and the view
    /// list at input 6.
    /// </summary>
    [Serializable]
    internal sealed class AddBeforeRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AddBeforeRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _6 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(6);
                                return ConcreteViewChange.NewAdd(Positioning.Before, FSharpOption<Identifier>.Some(_3), _6, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
                            }
      internal static readonly AddBeforeRule Instance = new AddBeforeRule();
    }
    /// <summary>
    /// Adds views at the end, so there is no anchor and the view list sits at input 3 instead of 6.
    /// </summary>
    [Serializable]
    internal sealed class AddLastRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AddLastRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _3 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(3);
                                // Passing null for the FSharpOption<Identifier> parameter gives
                                // None, the anchor value for positions that need no anchor.
                                return ConcreteViewChange.NewAdd(Positioning.Last, null, _3, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
                            }
      internal static readonly AddLastRule Instance = new AddLastRule();
    }
    /// <summary>
    /// Same as AddLastRule with Positioning.First; the anchor is None and the view list is at input
    /// 3.
    /// </summary>
    [Serializable]
    internal sealed class AddFirstRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal AddFirstRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>> _3 = (FSharpList<Tuple<Identifier,Property,FSharpOption<PageExtensionLayout>,ImmutableArray<Position>>>) parseState.GetInput(3);
                                return ConcreteViewChange.NewAdd(Positioning.First, null, _3, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
                            }
      internal static readonly AddFirstRule Instance = new AddFirstRule();
    }
    /// <summary>
    /// Modifies an existing view named at input 3 with the property block at input 6; unlike the
    /// add and move rules, no keyword identifier is stored.
    /// </summary>
    [Serializable]
    internal sealed class ModifyViewChangeRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal ModifyViewChangeRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                Property _6 = (Property) parseState.GetInput(6);
                                return ConcreteViewChange.NewModify(_3, _6);
                            }
      internal static readonly ModifyViewChangeRule Instance = new ModifyViewChangeRule();
    }
    /// <summary>
    /// Moves views after an anchor: keyword at input 1, anchor name at input 3 and list of
    /// identifiers at input 5.
    /// </summary>
    [Serializable]
    internal sealed class MoveAfterRule: FSharpFunc<IParseState,object> {
      [DebuggerNonUserCodeAttribute]
      internal MoveAfterRule() : base() { }
      public override object Invoke(IParseState parseState) {
                                string keyword = (string) parseState.GetInput(1);
                                Identifier _3 = (Identifier) parseState.GetInput(3);
                                // This list holds only the names of the views to move, not full
                                // view tuples as the add rules take.
                                FSharpList<Identifier> _5 = (FSharpList<Identifier>) parseState.GetInput(5);
                                return ConcreteViewChange.NewMove(Positioning.After, FSharpOption<Identifier>.Some(_3), _5, new Identifier(keyword, ParserHelper.TokenPosition.Of(1, "keyword", parseState)));
                            }
      internal static readonly MoveAfterRule Instance = new MoveAfterRule();
    }
    [Serializable]
    internal sealed partial class ConcreteMoveBeforeAction: FSharpFunc<IParseState,object> {
      /// <summary>
      /// Takes no arguments and chains to the FSharpFunc base, as every rule class in this file
      /// does.
      /// </summary>
      [DebuggerNonUserCodeAttribute]
      internal ConcreteMoveBeforeAction() : base() { }
    }
  }
}
