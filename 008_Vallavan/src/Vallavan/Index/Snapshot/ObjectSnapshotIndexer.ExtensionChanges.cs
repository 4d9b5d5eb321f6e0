/*
 * Builds index nodes for request pages and for page-extension changes from syntax that has already
 * been folded into search results, using curried function objects that the indexer calls once per
 * matched construct. Each Invoke pulls typed lists out of its Folded arguments with helpers such
 * as findProperties, findTriggers and findPageControls. It wraps the context in Some and returns a
 * one-element sequence holding a single ObjectIndexSearchResult case. DataSetSearch takes five
 * arguments and returns a ReportExtensionRequestPageSearch, which keeps them in fields until the
 * keyword identifier and the positions arrive. Optional layout and action folds become empty lists
 * when absent, so every node gets a list even when that section is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Syntax;

namespace Vallavan.Index.Snapshot;

public static partial class ObjectSnapshotIndexer
{
    internal sealed partial class PageClosure<c> : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// Builds a request page node from the fields captured earlier. Properties and triggers
        /// both come from the same property fold. Control areas and action areas come from the
        /// optional layout and actions folds, and variables and procedures come from the code fold.
        /// Only keywordId is passed on into the node.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(Identifier keywordId, ImmutableArray<Position> pos)
        {
            c item = this.ctx;
            Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> folded = this.pacc;
            FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption = this.placcOpt;
            FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption2 = this.paaccOpt;
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> folded2 = this.cacc;
            // The options are copied into locals before testing, so each check and the Value read
            // below work on the same reference.
            FSharpOption<Folded<PageLayout, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption3 = fSharpOption;
            FSharpOption<Folded<PageActions, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption4 = fSharpOption2;
            FSharpList<PropertyIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findProperties(folded.Result);
            // A None option is null at runtime, so a request page without a layout gives an empty
            // list of control areas rather than an error.
            FSharpList<PageControlAreaIndexNode<c>> pccs = ((fSharpOption3 != null) ? ObjectSnapshotIndexer.findPageControlAreas(fSharpOption3.Value.Result) : FSharpList<PageControlAreaIndexNode<c>>.Empty);
            FSharpList<PageActionAreaIndexNode<c>> paas = ((fSharpOption4 != null) ? ObjectSnapshotIndexer.findPageActionAreas(fSharpOption4.Value.Result) : FSharpList<PageActionAreaIndexNode<c>>.Empty);
            // The result is a sequence of exactly one item, so a caller that concatenates results
            // from many constructs gets one request page entry per call.
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewRequestPageIndex(new RequestPageIndexNode<c>(FSharpOption<c>.Some(item), fSharpList, ObjectSnapshotIndexer.findTriggers(folded.Result), pccs, paas, ObjectSnapshotIndexer.findVariables(folded2.Result), ObjectSnapshotIndexer.findProcedures(folded2.Result), keywordId)));
        }
    }

    /// <summary>
    /// First stage of a two-step call. The indexer supplies the context and the four folds, and
    /// gets back a function that still needs the keyword identifier and the positions.
    /// </summary>
    [Serializable]
    internal sealed class DataSetSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>>, FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>>, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>>>
    {
        /// <summary>
        /// Shared instance, reused for every call with the same c because the class holds no
        /// fields.
        /// </summary>
        internal static readonly DataSetSearch<c> Instance = new DataSetSearch<c>();

        internal DataSetSearch()
        {
        }

        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>> Invoke(c ctx, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> pxlaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>> pxaaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> cacc)
        {
            // No lists are extracted yet. The five values are stored in the returned closure, and
            // all searching waits until that closure is invoked.
            return new ReportExtensionRequestPageSearch<c>(this, ctx, pacc, pxlaccOpt, pxaaccOpt, cacc);
        }
    }

    /// <summary>
    /// Second stage holding the values captured by DataSetSearch. Its Invoke builds the
    /// report-extension request page node once keywordId and the positions are supplied.
    /// </summary>
    [Serializable]
    internal sealed class ReportExtensionRequestPageSearch<c> : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        /// <summary>
        /// The DataSetSearch instance that created this closure.
        /// </summary>
        public DataSetSearch<c> Indexer;

        public c ctx;

        /// <summary>
        /// Property fold; its Result supplies the triggers of the request page node.
        /// </summary>
        public Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc;

        /// <summary>
        /// None when the request page extension has no layout section. Invoke then uses an empty
        /// list of control changes.
        /// </summary>
        public FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> pxlaccOpt;

        /// <summary>
        /// None when there is no actions section. Invoke then uses an empty list of action changes.
        /// </summary>
        public FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>> pxaaccOpt;

        /// <summary>
        /// Fold over variable, procedure and event declarations. Its Result feeds both
        /// findVariables and findProcedures.
        /// </summary>
        public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> cacc;


        /// <summary>
        /// Only stores the arguments; nothing is searched until Invoke runs.
        /// </summary>
        internal ReportExtensionRequestPageSearch(DataSetSearch<c> indexer, c ctx, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> pxlaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>> pxaaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> cacc)
        {
            this.Indexer = indexer;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pxlaccOpt = pxlaccOpt;
            this.pxaaccOpt = pxaaccOpt;
            this.cacc = cacc;
        }

        /// <summary>
        /// Unlike the node built in PageClosure, this node has no property list. The property fold
        /// contributes only triggers, and layout and actions yield change lists rather than area
        /// lists.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(Identifier keywordId, ImmutableArray<Position> p)
        {
            c item = this.ctx;
            Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> folded = this.pacc;
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption = this.pxlaccOpt;
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption2 = this.pxaaccOpt;
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<c>>> folded2 = this.cacc;
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption3 = fSharpOption;
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ObjectIndexSearchResult<c>>>> fSharpOption4 = fSharpOption2;
            // Example: a request page extension that only adds actions has a None layout, so pccs
            // is empty while paas holds the action changes.
            FSharpList<PageControlChangeIndexNode<c>> pccs = ((fSharpOption3 != null) ? ObjectSnapshotIndexer.findPageControlChanges(fSharpOption3.Value.Result) : FSharpList<PageControlChangeIndexNode<c>>.Empty);
            FSharpList<PageActionChangeIndexNode<c>> paas = ((fSharpOption4 != null) ? ObjectSnapshotIndexer.findPageActionChanges(fSharpOption4.Value.Result) : FSharpList<PageActionChangeIndexNode<c>>.Empty);
            // The context is always wrapped in Some, so the node carries the context it was found
            // in.
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewReportExtensionRequestPageIndex(new ReportExtensionRequestPageIndexNode<c>(FSharpOption<c>.Some(item), ObjectSnapshotIndexer.findTriggers(folded.Result), pccs, paas, ObjectSnapshotIndexer.findVariables(folded2.Result), ObjectSnapshotIndexer.findProcedures(folded2.Result), keywordId)));
        }
    }

    /// <summary>
    /// Records the addition of page controls: the anchor identifier, the positioning relative to
    /// it, and the controls being added.
    /// </summary>
    [Serializable]
    internal sealed class ControlChangeSetSearch<c> : OptimizedClosures.FSharpFunc<c, Positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ControlChangeSetSearch<c> Instance = new ControlChangeSetSearch<c>();

        internal ControlChangeSetSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Positioning p, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<PageControl, IEnumerable<ObjectIndexSearchResult<c>>> pcacc)
        {
            // The controls found in the folded control results become the node's list of added
            // controls.
            FSharpList<PageControlIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findPageControls(pcacc.Result);
            // The anchor comes from aidacc.Source rather than its Result, so the node stores the
            // identifier itself instead of search results beneath it.
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageControlChangeIndex(PageControlChangeIndexNode<c>.NewAdd(new AddControlChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, fSharpList, p))));
        }
    }

    /// <summary>
    /// Produces a Modify page control change for the identifier in aidacc. Its properties and
    /// triggers are both read from the single property fold.
    /// </summary>
    [Serializable]
    internal sealed class ActionChangeSetSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ActionChangeSetSearch<c> Instance = new ActionChangeSetSearch<c>();

        internal ActionChangeSetSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            // Properties and triggers are searched separately over the same pacc.Result, so one
            // fold feeds two lists.
            FSharpList<PropertyIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findProperties(pacc.Result);
            FSharpList<TriggerIndexNode<c>> fSharpList2 = ObjectSnapshotIndexer.findTriggers(pacc.Result);
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageControlChangeIndex(PageControlChangeIndexNode<c>.NewModify(new ModifyControlChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, fSharpList, fSharpList2))));
        }
    }

    /// <summary>
    /// Produces a Move page control change. No fold results are searched; the node takes the anchor
    /// identifier, the positioning, and the moved identifiers straight from the Source side of the
    /// folds.
    /// </summary>
    [Serializable]
    internal sealed class ViewChangeSetSearch<c> : OptimizedClosures.FSharpFunc<c, Positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ViewChangeSetSearch<c> Instance = new ViewChangeSetSearch<c>();

        internal ViewChangeSetSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Positioning psng, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> idsacc)
        {
            // idsacc.Source supplies the list of moved identifiers in the order they appear in the
            // syntax.
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageControlChangeIndex(PageControlChangeIndexNode<c>.NewMove(new MoveControlChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, psng, idsacc.Source))));
        }
    }

    /// <summary>
    /// Counterpart of ControlChangeSetSearch for actions. It produces an Add action change holding
    /// the page actions found in paacc.Result, placed by p relative to the anchor.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionLayoutSearch<c> : OptimizedClosures.FSharpFunc<c, Positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ExtensionLayoutSearch<c> Instance = new ExtensionLayoutSearch<c>();

        internal ExtensionLayoutSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Positioning p, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<PageAction, IEnumerable<ObjectIndexSearchResult<c>>> paacc)
        {
            // The actions found in the folded action results become the node's list of added
            // actions.
            FSharpList<PageActionIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findPageActions(paacc.Result);
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageActionChangeIndex(PageActionChangeIndexNode<c>.NewAdd(new AddActionChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, fSharpList, p))));
        }
    }

    /// <summary>
    /// Produces a Modify page action change for the identifier in aidacc. Properties and triggers
    /// are both taken from the same property fold.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionActionSearch<c> : OptimizedClosures.FSharpFunc<c, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ExtensionActionSearch<c> Instance = new ExtensionActionSearch<c>();

        internal ExtensionActionSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc)
        {
            FSharpList<PropertyIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findProperties(pacc.Result);
            // Triggers come from the same fold as the properties above, because trigger
            // definitions are folded together with the properties.
            FSharpList<TriggerIndexNode<c>> fSharpList2 = ObjectSnapshotIndexer.findTriggers(pacc.Result);
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageActionChangeIndex(PageActionChangeIndexNode<c>.NewModify(new ModifyActionChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, fSharpList, fSharpList2))));
        }
    }

    /// <summary>
    /// Produces a Move page action change from the anchor identifier, the positioning and the moved
    /// identifier list. All three are taken without any search.
    /// </summary>
    [Serializable]
    internal sealed class ExtensionViewSearch<c> : OptimizedClosures.FSharpFunc<c, Positioning, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>>, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly ExtensionViewSearch<c> Instance = new ExtensionViewSearch<c>();

        internal ExtensionViewSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Positioning psng, Folded<Identifier, IEnumerable<ObjectIndexSearchResult<c>>> aidacc, Folded<FSharpList<Identifier>, IEnumerable<ObjectIndexSearchResult<c>>> idsacc)
        {
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageActionChangeIndex(PageActionChangeIndexNode<c>.NewMove(new MoveActionChangeIndexNode<c>(FSharpOption<c>.Some(ctx), aidacc.Source, psng, idsacc.Source))));
        }
    }

    /// <summary>
    /// Builds a page view node from the view identifier vid, its properties, and any control
    /// changes in an optional extension layout. The positions p are not stored in the node.
    /// </summary>
    [Serializable]
    internal sealed class DataItemSearch<c> : OptimizedClosures.FSharpFunc<c, Identifier, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>>, FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>>, ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<c>>>
    {
        internal static readonly DataItemSearch<c> Instance = new DataItemSearch<c>();

        internal DataItemSearch()
        {
        }

        public override IEnumerable<ObjectIndexSearchResult<c>> Invoke(c ctx, Identifier vid, Folded<Property, IEnumerable<ObjectIndexSearchResult<c>>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<ObjectIndexSearchResult<c>>>> laccOpt, ImmutableArray<Position> p)
        {
            FSharpList<PropertyIndexNode<c>> fSharpList = ObjectSnapshotIndexer.findProperties(pacc.Result);
            // A None layout gives an empty list of control changes, so a view with properties only
            // still yields a node.
            FSharpList<PageControlChangeIndexNode<c>> item = ((laccOpt != null) ? ObjectSnapshotIndexer.findPageControlChanges(laccOpt.Value.Result) : FSharpList<PageControlChangeIndexNode<c>>.Empty);
            // The view identifier is stored as given, next to the property list and the list of
            // control changes.
            return SeqModule.Singleton(ObjectIndexSearchResult<c>.NewPageViewIndex(new PageViewIndexNode<c>(FSharpOption<c>.Some(ctx), vid, fSharpList, item)));
        }
    }

}
