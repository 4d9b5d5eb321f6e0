/*
 * Supplies the closing functions of folds over page syntax, each turning already computed
 * accumulators into a sequence of colored ranges. The three result selectors hand back the Result
 * of one folded node. PageColoringFactory and ColoringContext take a page's or a page extension's
 * folded parts and return a curried function of an identifier and positions. For pages, that
 * function is KeywordColoringClosure, which joins property, layout, action and procedure ranges in
 * a fixed order. Every type derives from OptimizedClosures.FSharpFunc so F# callers can apply
 * several arguments in one call, and the five types without fields are each shared through a
 * static Instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;
using ColoredRange = System.Tuple<Vallavan.Semantics.NodePath, System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

#nullable disable

namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring
{
    /// <summary>
    /// Passes on the ranges collected for a page control area.
    /// </summary>
    [Serializable]
    internal sealed class ControlAreaResultSelector
        : OptimizedClosures.FSharpFunc<NodePath, Folded<PageControlArea, IEnumerable<ColoredRange>>, ImmutableArray<Position>, IEnumerable<ColoredRange>>
    {
        internal ControlAreaResultSelector()
        {
        }

        /// <summary>
        /// The result depends only on the control area accumulator: it is pcaacc.Result as gathered
        /// by the fold, with no further filtering or copying.
        /// </summary>
        public override IEnumerable<ColoredRange> Invoke(
            NodePath ctx,
            Folded<PageControlArea, IEnumerable<ColoredRange>> pcaacc,
            ImmutableArray<Position> p) =>
            pcaacc.Result;

        /// <summary>
        /// The class holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly ControlAreaResultSelector Instance = new ControlAreaResultSelector();
    }

    /// <summary>
    /// Passes on the ranges collected for a list of page extension properties.
    /// </summary>
    [Serializable]
    internal sealed class PropertyListResultSelector
        : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<ColoredRange>>, IEnumerable<ColoredRange>>
    {
        internal PropertyListResultSelector()
        {
        }

        /// <summary>
        /// Yields exactly the ranges the fold already gathered for the property list, taken from
        /// pvlacc.Result.
        /// </summary>
        public override IEnumerable<ColoredRange> Invoke(
            NodePath ctx,
            Folded<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>, IEnumerable<ColoredRange>> pvlacc) =>
            pvlacc.Result;

        /// <summary>
        /// Shared singleton; the selector carries no state between calls.
        /// </summary>
        internal static readonly PropertyListResultSelector Instance = new PropertyListResultSelector();
    }

    /// <summary>
    /// Passes on the ranges collected for a list of analysis views.
    /// </summary>
    [Serializable]
    internal sealed class AnalysisViewResultSelector
        : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<AnalysisView>, IEnumerable<ColoredRange>>, IEnumerable<ColoredRange>>
    {
        internal AnalysisViewResultSelector()
        {
        }

        /// <summary>
        /// Yields the ranges gathered across all analysis views, read from avlacc.Result.
        /// </summary>
        public override IEnumerable<ColoredRange> Invoke(
            NodePath ctx,
            Folded<FSharpList<AnalysisView>, IEnumerable<ColoredRange>> avlacc) =>
            avlacc.Result;

        /// <summary>
        /// Shared singleton, safe to reuse because the class has no fields.
        /// </summary>
        internal static readonly AnalysisViewResultSelector Instance = new AnalysisViewResultSelector();
    }

    /// <summary>
    /// Captures the accumulators of a page and returns the function that joins them.
    /// </summary>
    [Serializable]
    internal sealed class PageColoringFactory
        : OptimizedClosures.FSharpFunc<
            NodePath,
            Folded<Property, IEnumerable<ColoredRange>>,
            FSharpOption<Folded<PageLayout, IEnumerable<ColoredRange>>>,
            FSharpOption<Folded<PageActions, IEnumerable<ColoredRange>>>,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>>,
            FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ColoredRange>>>>
    {
        internal PageColoringFactory()
        {
        }

        /// <summary>
        /// Creates a new closure on every call instead of returning a shared one, because each page
        /// has its own accumulators that must be kept until the identifier and positions are
        /// supplied.
        /// </summary>
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ColoredRange>>> Invoke(
            NodePath ctx,
            Folded<Property, IEnumerable<ColoredRange>> pacc,
            FSharpOption<Folded<PageLayout, IEnumerable<ColoredRange>>> placc,
            FSharpOption<Folded<PageActions, IEnumerable<ColoredRange>>> paacc,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>> cacc) =>
            new KeywordColoringClosure(this, ctx, pacc, placc, paacc, cacc);

        /// <summary>
        /// The factory itself has no fields, so a single instance is reused.
        /// </summary>
        internal static readonly PageColoringFactory Instance = new PageColoringFactory();
    }

    /// <summary>
    /// Joins the ranges of the page properties, the optional layout and actions, and the procedures.
    /// </summary>
    [Serializable]
    internal sealed class KeywordColoringClosure
        : OptimizedClosures.FSharpFunc<Identifier, ImmutableArray<Position>, IEnumerable<ColoredRange>>
    {
        /// <summary>
        /// Owner refers to the factory that created this closure; the other fields hold the
        /// arguments captured at creation and are read later by Invoke.
        /// </summary>
        public PageColoringFactory Owner;
        public NodePath ctx;
        public Folded<Property, IEnumerable<ColoredRange>> pacc;
        public FSharpOption<Folded<PageLayout, IEnumerable<ColoredRange>>> placc;
        public FSharpOption<Folded<PageActions, IEnumerable<ColoredRange>>> paacc;
        public Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>> cacc;

        internal KeywordColoringClosure(
            PageColoringFactory owner,
            NodePath ctx,
            Folded<Property, IEnumerable<ColoredRange>> pacc,
            FSharpOption<Folded<PageLayout, IEnumerable<ColoredRange>>> placc,
            FSharpOption<Folded<PageActions, IEnumerable<ColoredRange>>> paacc,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>> cacc)
        {
            Owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.placc = placc;
            this.paacc = paacc;
            this.cacc = cacc;
        }

        /// <summary>
        /// Builds the page's range sequence by appending the parts in a fixed order: properties,
        /// then layout, then actions, then procedures.
        /// </summary>
        public override IEnumerable<ColoredRange> Invoke(Identifier keywordId, ImmutableArray<Position> p)
        {
            // Property ranges always form the first part and are never optional.
            var properties = pacc.Result;

            // An F# None option is represented as null, so a null here means the page has no
            // layout and its ranges are left out.
            var withLayout = placc == null
                ? properties
                : SeqModule.Append(properties, placc.Value.Result);

            // Same None check for actions; with no layout but with actions, this appends the
            // action ranges directly after the property ranges.
            var withActions = paacc == null
                ? withLayout
                : SeqModule.Append(withLayout, paacc.Value.Result);

            // SeqModule.Append concatenates lazily, so nothing is enumerated until the caller
            // iterates. For a page with properties and actions but no layout, the result yields
            // property ranges, then action ranges, then the procedure and event ranges from cacc.
            return SeqModule.Append(withActions, cacc.Result);
        }
    }

    /// <summary>
    /// Captures the accumulators of a page extension and returns the function that joins them.
    /// </summary>
    [Serializable]
    internal sealed class ColoringContext
        : OptimizedClosures.FSharpFunc<
            NodePath,
            Folded<Property, IEnumerable<ColoredRange>>,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ColoredRange>>>,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ColoredRange>>>,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>>,
            FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ColoredRange>>>>
    {
        internal ColoringContext()
        {
        }

        /// <summary>
        /// Mirrors PageColoringFactory for page extensions, taking extension layout and extension
        /// actions, and passes every captured argument along with itself to a new
        /// PageSequenceBuilder.
        /// </summary>
        public override FSharpFunc<Identifier, FSharpFunc<ImmutableArray<Position>, IEnumerable<ColoredRange>>> Invoke(
            NodePath ctx,
            Folded<Property, IEnumerable<ColoredRange>> pacc,
            FSharpOption<Folded<PageExtensionLayout, IEnumerable<ColoredRange>>> pelacc,
            FSharpOption<Folded<PageExtensionActions, IEnumerable<ColoredRange>>> peaacc,
            Folded<Tuple<FSharpList<VariableDeclarations>, ProcedureDeclaration, EventDeclaration, ImmutableArray<Position>>, IEnumerable<ColoredRange>> cacc) =>
            new PageSequenceBuilder(this, ctx, pacc, pelacc, peaacc, cacc);

        /// <summary>
        /// Shared singleton, reusable because the class has no fields.
        /// </summary>
        internal static readonly ColoringContext Instance = new ColoringContext();
    }
}
