/*
 * Holds one curried callback for each kind of page syntax node, so a fold can turn a page, a
 * request page or a page extension into a value of type A without knowing what A is. A callback
 * receives its children's results already computed and wrapped in Folded, so results build from
 * the leaves up to the root, while the context C is supplied again at every call. Runs of nodes
 * use an Empty and Sequence pair, some lists use a head and a folded rest, and optional children
 * arrive as FSharpOption. Instances are immutable, because the constructor only stores the 63
 * callbacks it is given.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Folder;

/// <summary>
/// The fold callbacks for page controls, actions, areas, views and page-extension changes. Every callback takes the node's context first, then the
/// node's own parts, with each child replaced by its <see cref="Folded{S,R}"/> (the child and its
/// result), and returns the node's result.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PageCombiners<C, A>
{
    /// <summary>
    /// Called with only the context when a run of page controls has no elements, so it has to build
    /// a result of type A from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fPageControlEmpty { get; }
    /// <summary>
    /// Joins two folded page controls whose node type is the same as the result node, so
    /// arbitrarily long runs nest through this one callback; for example, with child results 2 and
    /// 3, a callback that adds them returns 5.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<PageControl, A>, A>>> fPageControlSequence { get; }
    /// <summary>
    /// Receives the concrete control with its result and the positions of the wrapping node, so
    /// position data is handled here rather than in the per-kind callbacks below, which get no
    /// positions array.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ConcretePageControl, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageControl { get; }
    /// <summary>
    /// Wraps a whole folded PageControl tree, which may itself be a Sequence, together with the
    /// positions of the enclosing controls block.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<PageControl, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageControls { get; }
    /// <summary>
    /// The label's name is passed as a plain Identifier rather than Folded, so no result is
    /// computed for it; only the property list has been folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fLabelControl { get; }
    /// <summary>
    /// This is the only control callback with a folded Expression and a single Position rather than
    /// an array; the arguments come in the order name, folded expression, folded properties, then
    /// position.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>> fFieldControl { get; }
    /// <summary>
    /// Both identifiers are raw, and fSystemPartControl has the same type, so the two can be
    /// swapped in the constructor without any compile error.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>>> fChartPartControl { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>>> fSystemPartControl { get; }
    /// <summary>
    /// The ObjectReference is passed unchanged, so only the properties contribute a computed
    /// result; fUserControl shares this exact type.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, A>>>> fPagePart { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, A>>>> fUserControl { get; }
    /// <summary>
    /// The group control is the only control whose callback gets both a folded nested PageControl
    /// and a folded PageAction, so a group's result can combine its controls and its actions;
    /// PageGroupKind and the name come first and are not folded.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<PageGroupKind, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<PageAction, A>, A>>>>>> fPageGroupControl { get; }
    /// <summary>
    /// Empty case for runs of control areas, again computed from the context alone.
    /// </summary>
    public FSharpFunc<C, A> fPageControlAreaEmpty { get; }
    /// <summary>
    /// Joins two folded control areas in the same way that fPageControlSequence joins controls.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<PageControlArea, A>, FSharpFunc<Folded<PageControlArea, A>, A>>> fPageControlAreaSequence { get; }
    /// <summary>
    /// An area gets its name raw, then its folded controls before its folded properties, which is
    /// the reverse of the order used by the control callbacks, followed by positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageControlArea { get; }
    /// <summary>
    /// Empty case for runs of page actions.
    /// </summary>
    public FSharpFunc<C, A> fPageActionEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<PageAction, A>, FSharpFunc<Folded<PageAction, A>, A>>> fPageActionSequence { get; }
    /// <summary>
    /// fRealPageAction, fCustomAction, fSystemAction and fFileUploadAction all share this type, so
    /// only their position in the constructor tells them apart.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fRealPageAction { get; }
    /// <summary>
    /// A separator gets nothing but its name, with no properties or children, so its result comes
    /// from the context and the raw Identifier alone.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, A>> fActionSeparator { get; }
    /// <summary>
    /// An action group folds its properties and then its nested actions, so groups can contain
    /// groups through fPageActionSequence.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<PageAction, A>, A>>>> fPageActionGroup { get; }
    /// <summary>
    /// Takes two identifiers: the first is passed raw, and the second has been folded and carries
    /// its own result; the properties follow.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>>> fActionRef { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fCustomAction { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fSystemAction { get; }
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fFileUploadAction { get; }
    /// <summary>
    /// Mirrors fPageControl for actions: the concrete action's folded result plus the wrapping
    /// positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ConcretePageAction, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageAction { get; }
    /// <summary>
    /// Empty case for runs of action areas.
    /// </summary>
    public FSharpFunc<C, A> fPageActionAreaEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<PageActionArea, A>, FSharpFunc<Folded<PageActionArea, A>, A>>> fPageActionAreaSequence { get; }
    /// <summary>
    /// Same argument shape as fPageControlArea, with folded actions in place of folded controls.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<PageAction, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageActionArea { get; }
    /// <summary>
    /// The layout is FSharpOption of Folded, so when a view has no layout the callback gets None
    /// and no layout result exists at all.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageView { get; }
    /// <summary>
    /// Folds a list of view tuples as its first element and the folded remainder; each tuple holds
    /// name, properties, optional layout and positions before folding, the same parts that
    /// fPageView receives individually.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, A>, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, A>>> fPageViewList { get; }
    /// <summary>
    /// An analysis view carries only its name, folded properties and positions, with no layout.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnalysisView { get; }
    /// <summary>
    /// Same head-and-rest shape as fPageViewList, applied to AnalysisView elements.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<AnalysisView, A>, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, A>>> fAnalysisViewList { get; }
    /// <summary>
    /// fPageActions and fPageLayout wrap a folded area and add positions, whereas fPageViews and
    /// fAnalysisViews below take only the folded list.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<PageActionArea, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageActions { get; }
    public FSharpFunc<C, FSharpFunc<Folded<PageControlArea, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageLayout { get; }
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, A>> fPageViews { get; }
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, A>> fAnalysisViews { get; }
    /// <summary>
    /// Takes seven arguments in total, including the context: folded properties, optional folded
    /// layout, optional folded actions, one folded tuple of variable declarations, procedure, event
    /// and positions, then a raw name and positions. The tuple is folded as one child, so its parts
    /// share a single result.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageLayout, A>>, FSharpFunc<FSharpOption<Folded<PageActions, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fRequestPage { get; }
    /// <summary>
    /// Has the same order as fRequestPage, but the layout and actions are the extension kinds,
    /// which are built from change lists rather than areas.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fRequestPageExtension { get; }
    /// <summary>
    /// Wraps a concrete control change with its result and positions, as fPageControl does for
    /// controls.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ConcreteControlChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fControlChange { get; }
    /// <summary>
    /// Positioning arrives raw, then a folded Identifier, then the folded PageControl tree that the
    /// change carries.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<PageControl, A>, A>>>> fControlAddChange { get; }
    /// <summary>
    /// A modify change has no Positioning; it gets only a folded Identifier and the folded
    /// properties.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fControlModifyChange { get; }
    /// <summary>
    /// A move change carries a folded list of identifiers in place of a control tree.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>>> fControlMoveChange { get; }
    /// <summary>
    /// Empty case for runs of control changes.
    /// </summary>
    public FSharpFunc<C, A> fControlChangeEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ControlChange, A>, FSharpFunc<Folded<ControlChange, A>, A>>> fControlChangeSequence { get; }
    /// <summary>
    /// Takes only the folded change run, with no positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ControlChange, A>, A>> fPageExtensionLayout { get; }
    /// <summary>
    /// The action change callbacks below mirror the control change ones one for one, with
    /// PageAction in place of PageControl.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ConcreteActionChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fActionChange { get; }
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<PageAction, A>, A>>>> fActionAddChange { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fActionModifyChange { get; }
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>>> fActionMoveChange { get; }
    /// <summary>
    /// Empty case for runs of action changes.
    /// </summary>
    public FSharpFunc<C, A> fActionChangeEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ActionChange, A>, FSharpFunc<Folded<ActionChange, A>, A>>> fActionChangeSequence { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ActionChange, A>, A>> fPageExtensionActions { get; }
    /// <summary>
    /// The view change callbacks differ from control and action changes because each one ends with
    /// a raw Identifier.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<ConcreteViewChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fViewChange { get; }
    /// <summary>
    /// Here the option sits inside Folded, so a result is computed even when no identifier is
    /// present, unlike fPageView, where the option wraps the Folded value; the folded view list
    /// comes next and the raw Identifier comes last.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, FSharpFunc<Identifier, A>>>>> fViewAddChange { get; }
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fViewModifyChange { get; }
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Identifier, A>>>>> fViewMoveChange { get; }
    /// <summary>
    /// Empty case for runs of view changes.
    /// </summary>
    public FSharpFunc<C, A> fViewChangeEmpty { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ViewChange, A>, FSharpFunc<Folded<ViewChange, A>, A>>> fViewChangeSequence { get; }
    public FSharpFunc<C, FSharpFunc<Folded<ViewChange, A>, A>> fPageExtensionViews { get; }
    /// <summary>
    /// Has the same shape as fViewAddChange but takes a folded list of AnalysisView.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, FSharpFunc<Identifier, A>>>>> fAnalysisViewAddChange { get; }
    /// <summary>
    /// Unlike fViewModifyChange, the analysis view modify callback also takes positions.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnalysisViewModifyChange { get; }
    public FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Identifier, A>>>>> fAnalysisViewMoveChange { get; }
    /// <summary>
    /// Analysis view changes have no Empty or Sequence pair; they are folded only as a head and a
    /// folded rest.
    /// </summary>
    public FSharpFunc<C, FSharpFunc<Folded<AnalysisViewChange, A>, FSharpFunc<Folded<FSharpList<AnalysisViewChange>, A>, A>>> fAnalysisViewChangeList { get; }
    public FSharpFunc<C, FSharpFunc<Folded<FSharpList<AnalysisViewChange>, A>, A>> fPageExtensionAnalysisViews { get; }

    /// <summary>
    /// Parameters follow the property order exactly, and many share a type, so the arguments must
    /// be passed positionally in that order, because a swapped pair still compiles.
    /// </summary>
    public PageCombiners(
        FSharpFunc<C, A> fPageControlEmpty,
        FSharpFunc<C, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<PageControl, A>, A>>> fPageControlSequence,
        FSharpFunc<C, FSharpFunc<Folded<ConcretePageControl, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageControl,
        FSharpFunc<C, FSharpFunc<Folded<PageControl, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageControls,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fLabelControl,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Expression, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<Position, A>>>>> fFieldControl,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>>> fChartPartControl,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>>> fSystemPartControl,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, A>>>> fPagePart,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<ObjectReference, FSharpFunc<Folded<Property, A>, A>>>> fUserControl,
        FSharpFunc<C, FSharpFunc<PageGroupKind, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<PageAction, A>, A>>>>>> fPageGroupControl,
        FSharpFunc<C, A> fPageControlAreaEmpty,
        FSharpFunc<C, FSharpFunc<Folded<PageControlArea, A>, FSharpFunc<Folded<PageControlArea, A>, A>>> fPageControlAreaSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<PageControl, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageControlArea,
        FSharpFunc<C, A> fPageActionEmpty,
        FSharpFunc<C, FSharpFunc<Folded<PageAction, A>, FSharpFunc<Folded<PageAction, A>, A>>> fPageActionSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fRealPageAction,
        FSharpFunc<C, FSharpFunc<Identifier, A>> fActionSeparator,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<Folded<PageAction, A>, A>>>> fPageActionGroup,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>>> fActionRef,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fCustomAction,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fSystemAction,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, A>>> fFileUploadAction,
        FSharpFunc<C, FSharpFunc<Folded<ConcretePageAction, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageAction,
        FSharpFunc<C, A> fPageActionAreaEmpty,
        FSharpFunc<C, FSharpFunc<Folded<PageActionArea, A>, FSharpFunc<Folded<PageActionArea, A>, A>>> fPageActionAreaSequence,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<PageAction, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageActionArea,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<ImmutableArray<Position>, A>>>>> fPageView,
        FSharpFunc<C, FSharpFunc<Folded<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>, A>, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, A>>> fPageViewList,
        FSharpFunc<C, FSharpFunc<Identifier, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnalysisView,
        FSharpFunc<C, FSharpFunc<Folded<AnalysisView, A>, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, A>>> fAnalysisViewList,
        FSharpFunc<C, FSharpFunc<Folded<PageActionArea, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageActions,
        FSharpFunc<C, FSharpFunc<Folded<PageControlArea, A>, FSharpFunc<ImmutableArray<Position>, A>>> fPageLayout,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, A>> fPageViews,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, A>> fAnalysisViews,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageLayout, A>>, FSharpFunc<FSharpOption<Folded<PageActions, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fRequestPage,
        FSharpFunc<C, FSharpFunc<Folded<Property, A>, FSharpFunc<FSharpOption<Folded<PageExtensionLayout, A>>, FSharpFunc<FSharpOption<Folded<PageExtensionActions, A>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, A>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, A>>>>>>> fRequestPageExtension,
        FSharpFunc<C, FSharpFunc<Folded<ConcreteControlChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fControlChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<PageControl, A>, A>>>> fControlAddChange,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fControlModifyChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>>> fControlMoveChange,
        FSharpFunc<C, A> fControlChangeEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ControlChange, A>, FSharpFunc<Folded<ControlChange, A>, A>>> fControlChangeSequence,
        FSharpFunc<C, FSharpFunc<Folded<ControlChange, A>, A>> fPageExtensionLayout,
        FSharpFunc<C, FSharpFunc<Folded<ConcreteActionChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fActionChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<PageAction, A>, A>>>> fActionAddChange,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fActionModifyChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, A>>>> fActionMoveChange,
        FSharpFunc<C, A> fActionChangeEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ActionChange, A>, FSharpFunc<Folded<ActionChange, A>, A>>> fActionChangeSequence,
        FSharpFunc<C, FSharpFunc<Folded<ActionChange, A>, A>> fPageExtensionActions,
        FSharpFunc<C, FSharpFunc<Folded<ConcreteViewChange, A>, FSharpFunc<ImmutableArray<Position>, A>>> fViewChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, A>, FSharpFunc<Identifier, A>>>>> fViewAddChange,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, A>>> fViewModifyChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Identifier, A>>>>> fViewMoveChange,
        FSharpFunc<C, A> fViewChangeEmpty,
        FSharpFunc<C, FSharpFunc<Folded<ViewChange, A>, FSharpFunc<Folded<ViewChange, A>, A>>> fViewChangeSequence,
        FSharpFunc<C, FSharpFunc<Folded<ViewChange, A>, A>> fPageExtensionViews,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<AnalysisView>, A>, FSharpFunc<Identifier, A>>>>> fAnalysisViewAddChange,
        FSharpFunc<C, FSharpFunc<Folded<Identifier, A>, FSharpFunc<Folded<Property, A>, FSharpFunc<ImmutableArray<Position>, A>>>> fAnalysisViewModifyChange,
        FSharpFunc<C, FSharpFunc<Positioning, FSharpFunc<Folded<FSharpOption<Identifier>, A>, FSharpFunc<Folded<FSharpList<Identifier>, A>, FSharpFunc<Identifier, A>>>>> fAnalysisViewMoveChange,
        FSharpFunc<C, FSharpFunc<Folded<AnalysisViewChange, A>, FSharpFunc<Folded<FSharpList<AnalysisViewChange>, A>, A>>> fAnalysisViewChangeList,
        FSharpFunc<C, FSharpFunc<Folded<FSharpList<AnalysisViewChange>, A>, A>> fPageExtensionAnalysisViews)
    {
        // Each callback is stored as given, with no null check, so a null argument is accepted
        // here and fails only when that callback is invoked.
        this.fPageControlEmpty = fPageControlEmpty;
        this.fPageControlSequence = fPageControlSequence;
        this.fPageControl = fPageControl;
        this.fPageControls = fPageControls;
        this.fLabelControl = fLabelControl;
        this.fFieldControl = fFieldControl;
        this.fChartPartControl = fChartPartControl;
        this.fSystemPartControl = fSystemPartControl;
        this.fPagePart = fPagePart;
        this.fUserControl = fUserControl;
        this.fPageGroupControl = fPageGroupControl;
        this.fPageControlAreaEmpty = fPageControlAreaEmpty;
        this.fPageControlAreaSequence = fPageControlAreaSequence;
        this.fPageControlArea = fPageControlArea;
        this.fPageActionEmpty = fPageActionEmpty;
        this.fPageActionSequence = fPageActionSequence;
        this.fRealPageAction = fRealPageAction;
        this.fActionSeparator = fActionSeparator;
        this.fPageActionGroup = fPageActionGroup;
        this.fActionRef = fActionRef;
        this.fCustomAction = fCustomAction;
        this.fSystemAction = fSystemAction;
        this.fFileUploadAction = fFileUploadAction;
        this.fPageAction = fPageAction;
        this.fPageActionAreaEmpty = fPageActionAreaEmpty;
        this.fPageActionAreaSequence = fPageActionAreaSequence;
        this.fPageActionArea = fPageActionArea;
        this.fPageView = fPageView;
        this.fPageViewList = fPageViewList;
        this.fAnalysisView = fAnalysisView;
        this.fAnalysisViewList = fAnalysisViewList;
        this.fPageActions = fPageActions;
        this.fPageLayout = fPageLayout;
        this.fPageViews = fPageViews;
        this.fAnalysisViews = fAnalysisViews;
        this.fRequestPage = fRequestPage;
        this.fRequestPageExtension = fRequestPageExtension;
        this.fControlChange = fControlChange;
        this.fControlAddChange = fControlAddChange;
        this.fControlModifyChange = fControlModifyChange;
        this.fControlMoveChange = fControlMoveChange;
        this.fControlChangeEmpty = fControlChangeEmpty;
        this.fControlChangeSequence = fControlChangeSequence;
        this.fPageExtensionLayout = fPageExtensionLayout;
        this.fActionChange = fActionChange;
        this.fActionAddChange = fActionAddChange;
        this.fActionModifyChange = fActionModifyChange;
        this.fActionMoveChange = fActionMoveChange;
        this.fActionChangeEmpty = fActionChangeEmpty;
        this.fActionChangeSequence = fActionChangeSequence;
        this.fPageExtensionActions = fPageExtensionActions;
        this.fViewChange = fViewChange;
        this.fViewAddChange = fViewAddChange;
        this.fViewModifyChange = fViewModifyChange;
        this.fViewMoveChange = fViewMoveChange;
        this.fViewChangeEmpty = fViewChangeEmpty;
        this.fViewChangeSequence = fViewChangeSequence;
        this.fPageExtensionViews = fPageExtensionViews;
        this.fAnalysisViewAddChange = fAnalysisViewAddChange;
        this.fAnalysisViewModifyChange = fAnalysisViewModifyChange;
        this.fAnalysisViewMoveChange = fAnalysisViewMoveChange;
        this.fAnalysisViewChangeList = fAnalysisViewChangeList;
        this.fPageExtensionAnalysisViews = fPageExtensionAnalysisViews;
    }
}
