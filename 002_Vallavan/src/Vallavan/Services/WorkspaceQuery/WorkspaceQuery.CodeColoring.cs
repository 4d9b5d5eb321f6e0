/*
 * Supplies function objects that a tree folder calls to merge already-folded child results into
 * one code-coloring token sequence per node. The finisher classes receive a node's context,
 * identifying values, folded body and positions, and pass on only the folded body's Result, so the
 * other values add no tokens. The chain starters take the first five folded parts of a node and
 * return a builder that holds them until the labels and procedures results are supplied. The token
 * builder then joins every present part in a fixed order.
 */
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Semantics;
using Syntax;
using Folder = Vallavan.Folder;
using Tokens = System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>;
using Procedures = System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using RequestPage = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using RequestPageExtension = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>;
using PageExtensionParts = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionActions>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionViews>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageExtensionAnalysisViews>>;
using ReportParts = System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.DataSet>, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Syntax.Property, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageLayout>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.PageActions>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, Vallavan.Syntax.Identifier, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Rendering>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Labels>, System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Syntax.EventDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>>;

/// <summary>
/// Converts the AST into a sequence of code-coloring tokens.
/// </summary>
public static partial class CodeColoring {

    /// <summary>
    /// Final step for a node whose body folds to properties, layout, actions, views and analysis
    /// views.
    /// </summary>
    [Serializable]
    internal sealed class TokenResultFinisher : OptimizedClosures.FSharpFunc<NodePath, string, ObjectReference, Folder.Folded<PageExtensionParts, Tokens>, ImmutableArray<Position>, Tokens> {
        internal TokenResultFinisher() {
        }

        /// <summary>
        /// Returns only the folded body's tokens. The context, name, object reference and positions
        /// are accepted to match the folder's signature, but they add nothing to the output.
        /// </summary>
        public override Tokens Invoke(NodePath ctx, string name, ObjectReference @ref, Folder.Folded<PageExtensionParts, Tokens> cbacc, ImmutableArray<Position> p) {
            return cbacc.Result;
        }

        /// <summary>
        /// The class keeps no per-call state, so one shared instance serves every call.
        /// </summary>
        internal static readonly TokenResultFinisher Instance = new TokenResultFinisher();
    }

    /// <summary>
    /// First stage of a two-stage, curried function. A caller applies properties, dataset, request
    /// page and rendering results here, then applies labels and procedures to the returned
    /// function.
    /// </summary>
    [Serializable]
    internal sealed class TokenChainStarter : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, FSharpOption<Folder.Folded<DataSet, Tokens>>, FSharpOption<Folder.Folded<RequestPage, Tokens>>, FSharpOption<Folder.Folded<Rendering, Tokens>>, FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, FSharpFunc<Folder.Folded<Procedures, Tokens>, Tokens>>> {
        internal TokenChainStarter() {
        }

        /// <summary>
        /// Captures the five arguments in a new builder instead of combining them now. No tokens
        /// are produced until the labels and procedures results arrive.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, FSharpFunc<Folder.Folded<Procedures, Tokens>, Tokens>> Invoke(NodePath ctx, Folder.Folded<Property, Tokens> pacc, FSharpOption<Folder.Folded<DataSet, Tokens>> dsacc, FSharpOption<Folder.Folded<RequestPage, Tokens>> rpacc, FSharpOption<Folder.Folded<Rendering, Tokens>> reacc) {
            return new TokenChainBuilder(this, ctx, pacc, dsacc, rpacc, reacc);
        }

        internal static readonly TokenChainStarter Instance = new TokenChainStarter();
    }

    /// <summary>
    /// Second stage of the chain started by TokenChainStarter. It takes both remaining arguments at
    /// once and holds the earlier five in the fields below.
    /// </summary>
    [Serializable]
    internal sealed class TokenChainBuilder : OptimizedClosures.FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, Folder.Folded<Procedures, Tokens>, Tokens> {
        /// <summary>
        /// Back-reference to the starter that created this builder, set by the constructor.
        /// </summary>
        public TokenChainStarter Owner;
        public NodePath ctx;
        public Folder.Folded<Property, Tokens> pacc;
        public FSharpOption<Folder.Folded<DataSet, Tokens>> dsacc;
        /// <summary>
        /// An F# None option is represented as null, so each optional part below is checked against
        /// null before its Result is read.
        /// </summary>
        public FSharpOption<Folder.Folded<RequestPage, Tokens>> rpacc;
        public FSharpOption<Folder.Folded<Rendering, Tokens>> reacc;

        internal TokenChainBuilder(TokenChainStarter owner, NodePath ctx, Folder.Folded<Property, Tokens> pacc, FSharpOption<Folder.Folded<DataSet, Tokens>> dsacc, FSharpOption<Folder.Folded<RequestPage, Tokens>> rpacc, FSharpOption<Folder.Folded<Rendering, Tokens>> reacc) {
            Owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.dsacc = dsacc;
            this.rpacc = rpacc;
            this.reacc = reacc;
        }

        /// <summary>
        /// Concatenates the parts in order: properties, dataset, request page, rendering, labels,
        /// then procedures. For example, with properties [a], no dataset, request page [b], no
        /// rendering, labels [c] and procedures [d], the result is a, b, c, d. SeqModule.Append
        /// builds a lazy concatenation, so no part is enumerated here.
        /// </summary>
        public override Tokens Invoke(FSharpOption<Folder.Folded<Labels, Tokens>> lsacc, Folder.Folded<Procedures, Tokens> cacc) {
            // Properties and procedures are not options and are always present, so they start and
            // end the sequence.
            Tokens tokens = pacc.Result;
            // A missing dataset is skipped rather than contributing an empty sequence, which keeps
            // the later parts in the same relative order.
            if (dsacc != null) {
                tokens = SeqModule.Append(tokens, dsacc.Value.Result);
            }
            if (rpacc != null) {
                tokens = SeqModule.Append(tokens, rpacc.Value.Result);
            }
            if (reacc != null) {
                tokens = SeqModule.Append(tokens, reacc.Value.Result);
            }
            if (lsacc != null) {
                tokens = SeqModule.Append(tokens, lsacc.Value.Result);
            }
            return SeqModule.Append(tokens, cacc.Result);
        }
    }

    /// <summary>
    /// Final step for a node identified by a numeric id and a name, whose body folds to the
    /// report-style part tuple.
    /// </summary>
    [Serializable]
    internal sealed class PageTokenFinisher : OptimizedClosures.FSharpFunc<NodePath, int, string, Folder.Folded<ReportParts, Tokens>, ImmutableArray<Position>, Tokens> {
        internal PageTokenFinisher() {
        }

        /// <summary>
        /// As in TokenResultFinisher, only the folded body's tokens are returned. The id, name,
        /// context and positions are ignored.
        /// </summary>
        public override Tokens Invoke(NodePath ctx, int id, string name, Folder.Folded<ReportParts, Tokens> rbacc, ImmutableArray<Position> p) {
            return rbacc.Result;
        }

        internal static readonly PageTokenFinisher Instance = new PageTokenFinisher();
    }

    /// <summary>
    /// Counterpart of TokenChainStarter for a node whose parts are dataset changes and a request
    /// page extension instead of a dataset and a request page. The properties, rendering, labels
    /// and procedures slots are the same.
    /// </summary>
    [Serializable]
    internal sealed class DataSetChangesChainStarter : OptimizedClosures.FSharpFunc<NodePath, Folder.Folded<Property, Tokens>, FSharpOption<Folder.Folded<DataSetChanges, Tokens>>, FSharpOption<Folder.Folded<RequestPageExtension, Tokens>>, FSharpOption<Folder.Folded<Rendering, Tokens>>, FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, FSharpFunc<Folder.Folded<Procedures, Tokens>, Tokens>>> {
        internal DataSetChangesChainStarter() {
        }

        /// <summary>
        /// Defers all combining by storing the five arguments in a builder that waits for the
        /// labels and procedures results.
        /// </summary>
        public override FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, FSharpFunc<Folder.Folded<Procedures, Tokens>, Tokens>> Invoke(NodePath ctx, Folder.Folded<Property, Tokens> pacc, FSharpOption<Folder.Folded<DataSetChanges, Tokens>> dscacc, FSharpOption<Folder.Folded<RequestPageExtension, Tokens>> rpeacc, FSharpOption<Folder.Folded<Rendering, Tokens>> reacc) {
            return new DataSetChangesChainBuilder(this, ctx, pacc, dscacc, rpeacc, reacc);
        }

        internal static readonly DataSetChangesChainStarter Instance = new DataSetChangesChainStarter();
    }

    [Serializable]
    internal sealed partial class DataSetChangesChainBuilder : OptimizedClosures.FSharpFunc<FSharpOption<Folder.Folded<Labels, Tokens>>, Folder.Folded<Procedures, Tokens>, Tokens> {
        public DataSetChangesChainStarter Owner;
        public NodePath ctx;
        public Folder.Folded<Property, Tokens> pacc;
        /// <summary>
        /// Dataset changes and request page extension results may each be None, stored as null, in
        /// the same way as the optional parts of TokenChainBuilder.
        /// </summary>
        public FSharpOption<Folder.Folded<DataSetChanges, Tokens>> dscacc;
        public FSharpOption<Folder.Folded<RequestPageExtension, Tokens>> rpeacc;
        public FSharpOption<Folder.Folded<Rendering, Tokens>> reacc;

        /// <summary>
        /// Only copies the arguments into fields. The context and each folded result are kept as
        /// given, with no combining at construction time.
        /// </summary>
        internal DataSetChangesChainBuilder(DataSetChangesChainStarter owner, NodePath ctx, Folder.Folded<Property, Tokens> pacc, FSharpOption<Folder.Folded<DataSetChanges, Tokens>> dscacc, FSharpOption<Folder.Folded<RequestPageExtension, Tokens>> rpeacc, FSharpOption<Folder.Folded<Rendering, Tokens>> reacc) {
            Owner = owner;
            this.ctx = ctx;
            this.pacc = pacc;
            this.dscacc = dscacc;
            this.rpeacc = rpeacc;
            this.reacc = reacc;
        }
    }
}
