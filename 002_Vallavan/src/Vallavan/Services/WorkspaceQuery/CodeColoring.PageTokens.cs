/*
 * Builds the token stream for a page or page-extension node by joining token sequences that a fold
 * has already produced for each section of the node. Each factory is a shared, stateless F#
 * closure that takes the first group of folded results in one multi-argument call and returns an
 * object holding them. That object is then invoked with the remaining results and joins them all
 * with Seq.append. Optional sections arrive as F# options, where None is null, and are skipped
 * when absent. Seq.append is lazy, so no section is enumerated until the caller walks the final
 * sequence.
 */
namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Semantics;
using Vallavan.Syntax;
using static Vallavan.Folder;

public static partial class CodeColoring
{
    /// <summary>
    /// Curried closure over five arguments. Deriving from the optimized closure base lets F#
    /// callers pass all five at once instead of building an intermediate function per argument,
    /// while partial application still works through the base class.
    /// </summary>
    [Serializable]
    internal sealed class PageTokenFactory
        : OptimizedClosures.FSharpFunc<
            NodePath,
            Folded<Property, IEnumerable<CodeToken>>,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>>,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>>,
            FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>>,
            FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>>>
    {
        /// <summary>
        /// Holds no state, and every call creates a fresh appender, so this one instance serves any
        /// number of nodes.
        /// </summary>
        internal static readonly PageTokenFactory Instance = new PageTokenFactory();

        internal PageTokenFactory()
        {
        }

        /// <summary>
        /// Only captures the five first-stage results; nothing is read or joined until the returned
        /// appender receives the analysis views and the code section.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>, FSharpFunc<Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>>, IEnumerable<CodeToken>>> Invoke
            (NodePath ctx, Folded<Property, IEnumerable<CodeToken>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt)
            => new PageTokenAppender(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
    }

    /// <summary>
    /// Second stage of the page closure, which keeps the captured results until the last two
    /// arguments arrive.
    /// </summary>
    [Serializable]
    internal sealed class PageTokenAppender
        : OptimizedClosures.FSharpFunc<
            FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>>,
            IEnumerable<CodeToken>>
    {
        public PageTokenFactory Factory;
        public NodePath ctx;
        public Folded<Property, IEnumerable<CodeToken>> pacc;
        public FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt;
        public FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt;
        public FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt;

        internal PageTokenAppender
            (PageTokenFactory factory, NodePath ctx, Folded<Property, IEnumerable<CodeToken>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt)
        {
            Factory = factory;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pelaccOpt = pelaccOpt;
            this.peaaccOpt = peaaccOpt;
            this.pvaccOpt = pvaccOpt;
        }

        /// <summary>
        /// The output order is properties, layout, views, actions, analysis views, then the code
        /// section. For example, with properties [P], layout [L], actions [A] and code [C], and
        /// views and analysis views absent, the result enumerates P, L, A, C.
        /// </summary>
        public override IEnumerable<CodeToken> Invoke
            (FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>> peavaccOpt, Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<CodeToken>> cacc)
        {
            // Properties and the code section are not options, so their tokens are always part of
            // the result.
            IEnumerable<CodeToken> acc1 = pacc.Result;
            // An F# None option is represented as null, so this test selects Some; Value.Result is
            // the folded token sequence for that section.
            IEnumerable<CodeToken> acc2 = pelaccOpt is not null
                ? SeqModule.Append(acc1, pelaccOpt.Value.Result)
                : acc1;
            IEnumerable<CodeToken> acc3 = pvaccOpt is not null
                ? SeqModule.Append(acc2, pvaccOpt.Value.Result)
                : acc2;
            IEnumerable<CodeToken> acc4 = peaaccOpt is not null
                ? SeqModule.Append(acc3, peaaccOpt.Value.Result)
                : acc3;
            IEnumerable<CodeToken> acc5 = peavaccOpt is not null
                ? SeqModule.Append(acc4, peavaccOpt.Value.Result)
                : acc4;
            // The code section (variable, procedure and event declarations) is appended last,
            // after every optional section.
            return SeqModule.Append(acc5, cacc.Result);
        }
    }

    /// <summary>
    /// Closure over an object header (context, id, name, reference) and its folded body; the
    /// returned thunk waits for a position array before producing tokens.
    /// </summary>
    [Serializable]
    internal sealed class ObjectTokenFactory
        : OptimizedClosures.FSharpFunc<
            NodePath,
            int,
            string,
            ObjectReference,
            Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<CodeToken>>,
            FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>>
    {
        /// <summary>
        /// Shared stateless instance, as with the page factory.
        /// </summary>
        internal static readonly ObjectTokenFactory Instance = new ObjectTokenFactory();

        internal ObjectTokenFactory()
        {
        }

        /// <summary>
        /// Builds the thunk without evaluating the body's folded result.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>> Invoke
            (NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<CodeToken>> pebacc)
            => new ObjectTokenThunk(this, ctx, id, name, oref, pebacc);
    }

    [Serializable]
    internal sealed class ObjectTokenThunk : FSharpFunc<ImmutableArray<Position>, IEnumerable<CodeToken>>
    {
        public ObjectTokenFactory Factory;
        public NodePath ctx;
        public int id;
        public string name;
        public ObjectReference oref;
        public Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<CodeToken>> pebacc;

        internal ObjectTokenThunk
            (ObjectTokenFactory factory, NodePath ctx, int id, string name, ObjectReference oref, Folded<Tuple<Property, FSharpOption<PageExtensionLayout>, FSharpOption<PageExtensionActions>, FSharpOption<PageExtensionViews>, FSharpOption<PageExtensionAnalysisViews>, Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>>, IEnumerable<CodeToken>> pebacc)
        {
            Factory = factory;
            this.ctx = ctx;
            this.id = id;
            this.name = name;
            this.oref = oref;
            this.pebacc = pebacc;
        }

        /// <summary>
        /// The result comes entirely from the folded body held in pebacc.
        /// </summary>
        public override IEnumerable<CodeToken> Invoke(ImmutableArray<Position> p)
            => pebacc.Result;
    }

    /// <summary>
    /// Same two-stage shape as the page factory, but for a node with no code section, so the
    /// returned appender needs only the analysis views.
    /// </summary>
    [Serializable]
    internal sealed class ViewTokenFactory
        : OptimizedClosures.FSharpFunc<
            NodePath,
            Folded<Property, IEnumerable<CodeToken>>,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>>,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>>,
            FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>>,
            FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>, IEnumerable<CodeToken>>>
    {
        internal static readonly ViewTokenFactory Instance = new ViewTokenFactory();

        internal ViewTokenFactory()
        {
        }

        /// <summary>
        /// Defers all joining to the appender, just as the page factory does.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>, IEnumerable<CodeToken>> Invoke
            (NodePath ctx, Folded<Property, IEnumerable<CodeToken>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt)
            => new ViewTokenAppender(this, ctx, pacc, pelaccOpt, peaaccOpt, pvaccOpt);
    }

    /// <summary>
    /// Single-argument closure: the last step of the view pipeline, completed by the analysis-views
    /// result.
    /// </summary>
    [Serializable]
    internal sealed class ViewTokenAppender
        : FSharpFunc<FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>>, IEnumerable<CodeToken>>
    {
        public ViewTokenFactory Factory;
        public NodePath ctx;
        public Folded<Property, IEnumerable<CodeToken>> pacc;
        public FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt;
        public FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt;
        public FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt;

        internal ViewTokenAppender
            (ViewTokenFactory factory, NodePath ctx, Folded<Property, IEnumerable<CodeToken>> pacc, FSharpOption<Folded<PageExtensionLayout, IEnumerable<CodeToken>>> pelaccOpt, FSharpOption<Folded<PageExtensionActions, IEnumerable<CodeToken>>> peaaccOpt, FSharpOption<Folded<PageExtensionViews, IEnumerable<CodeToken>>> pvaccOpt)
        {
            Factory = factory;
            this.ctx = ctx;
            this.pacc = pacc;
            this.pelaccOpt = pelaccOpt;
            this.peaaccOpt = peaaccOpt;
            this.pvaccOpt = pvaccOpt;
        }

        /// <summary>
        /// Sections are emitted as properties, layout, actions, views, then analysis views, so
        /// actions come before views here, unlike the page appender.
        /// </summary>
        public override IEnumerable<CodeToken> Invoke(FSharpOption<Folded<PageExtensionAnalysisViews, IEnumerable<CodeToken>>> avsaccOpt)
        {
            IEnumerable<CodeToken> acc1 = pacc.Result;
            // Each absent (null) option passes the previous accumulator through unchanged, so
            // missing sections leave no gap and add no tokens.
            IEnumerable<CodeToken> acc2 = pelaccOpt is not null
                ? SeqModule.Append(acc1, pelaccOpt.Value.Result)
                : acc1;
            IEnumerable<CodeToken> acc3 = peaaccOpt is not null
                ? SeqModule.Append(acc2, peaaccOpt.Value.Result)
                : acc2;
            IEnumerable<CodeToken> acc4 = pvaccOpt is not null
                ? SeqModule.Append(acc3, pvaccOpt.Value.Result)
                : acc3;
            // The analysis-views result ends the sequence; with all four options null the output
            // is just the properties tokens.
            return avsaccOpt is not null
                ? SeqModule.Append(acc4, avsaccOpt.Value.Result)
                : acc4;
        }
    }
}
