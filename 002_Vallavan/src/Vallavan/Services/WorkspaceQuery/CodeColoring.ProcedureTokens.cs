/*
 * Supplies the per-node callbacks that a fold over the syntax tree uses to collect code-coloring
 * tokens for statements, procedures, parameters, events and type definitions. Every class derives
 * from an F# function type, and its Invoke receives a NodePath plus the already-folded results of
 * the node's children. It returns a token sequence made by joining those children's Result
 * sequences with Seq.append, sometimes after a fixed initial sequence stored in an instance field.
 * The classes that hold no fields expose one shared static Instance; those carrying an initial
 * sequence are built with that sequence per use. The procedure header needs seven inputs, so
 * ProcedureHeaderBuilder takes the first five and returns a ProcedureHeaderClosure that waits for
 * the return-type result and positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Folder;
using Microsoft.FSharp.Collections;
namespace Vallavan.Services.WorkspaceQuery;

public static partial class CodeColoring {
    internal sealed partial class OptionalStatementFold : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Joins an optional variable-declarations result with a statement result, after the
        /// initial tokens this instance holds. Only whether the option is present and the two
        /// Result sequences shape the output; the node path and positions do not change it.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<Vallavan.Syntax.VariableDeclarations, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> vacc, Vallavan.Folder.Folded<Vallavan.Syntax.Statement, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> sacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Holds the prefix built so far: the initial tokens alone, or the initial tokens
            // followed by the declaration tokens.
            System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> tokens;
            // An F# None option is represented as null, so this reference test is the None case.
            // The cast to object makes it a plain reference comparison.
            if ((object) vacc == null) {
                // With no declarations, the statement tokens will follow the initial tokens
                // directly, with nothing between them.
                tokens = this.initial;
            } else {
                // In the Some case, the declaration tokens sit between the initial tokens and the
                // statement tokens. Example: initial [k], declarations [v1, v2] and statement [s]
                // give [k, v1, v2, s].
                tokens = Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(this.initial, vacc.Value.Result);
            }
            // Seq.append is lazy, so no input is enumerated here. The statement's Result is
            // consumed only when the final sequence is walked, and it is walked again on each new
            // enumeration.
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(tokens, sacc.Result);
        }
    }

    /// <summary>
    /// Callback for a node that holds an optional identifier and a type definition. It forwards the
    /// type definition's accumulated tokens unchanged, so the identifier adds no tokens at this
    /// level, whether it is Some or None.
    /// </summary>
    [System.Serializable]
    internal sealed class TypeDefinitionTokenSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TypeDefinitionTokenSelector() {
            
        }
        /// <summary>
        /// The identifier arrives as a raw syntax value rather than a folded result, so it has no
        /// token sequence to contribute. The output is the same object as tdacc.Result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier> idOpt, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> tdacc) {
            return tdacc.Result;
        }
        /// <summary>
        /// One shared instance serves every call, because the class has no fields. The fold can
        /// reuse it without allocating.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.TypeDefinitionTokenSelector Instance;
        /// <summary>
        /// The static constructor runs before Instance is first read, so callers never see it
        /// unset.
        /// </summary>
        static TypeDefinitionTokenSelector() {
            Instance = new TypeDefinitionTokenSelector();
        }
    }
    
    /// <summary>
    /// First stage of the procedure-header callback. The optimized F# closure bases take at most
    /// five arguments, so this stage accepts the node path, annotations, scope, identifier and
    /// parameter result. It returns a function that still needs the return-type result and
    /// positions.
    /// </summary>
    [System.Serializable]
    internal sealed class ProcedureHeaderBuilder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Syntax.ProcedureScope, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ProcedureHeaderBuilder() {
            
        }
        /// <summary>
        /// No tokens are produced here. The call only captures its five arguments, and the work
        /// happens when the returned closure is invoked with the remaining two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override Microsoft.FSharp.Core.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annoacc, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pdacc) {
            // Each call makes a new closure. Partially applying the builder twice therefore yields
            // two independent objects, each holding its own captured arguments.
            return new Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureHeaderClosure(this, ctx, annoacc, ps, id, pdacc);
        }
        /// <summary>
        /// The builder itself is stateless, so this single instance is shared; the per-call state
        /// lives only in the closures it returns.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureHeaderBuilder Instance;
        static ProcedureHeaderBuilder() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureHeaderBuilder();
        }
    }
    
    /// <summary>
    /// Second stage of the procedure header. It holds the first five arguments from
    /// ProcedureHeaderBuilder and produces the header tokens once it is given the return-type
    /// result and positions.
    /// </summary>
    [System.Serializable]
    internal sealed class ProcedureHeaderClosure : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Reference to the builder that created this closure, hidden from debugger views.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureHeaderBuilder Factory;
        /// <summary>
        /// Captured node path of the header, kept with the other first-stage arguments so the
        /// closure carries the whole first call.
        /// </summary>
        public Vallavan.Semantics.NodePath ctx;
        /// <summary>
        /// Captured annotation result; its tokens open the header output.
        /// </summary>
        public Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annoacc;
        /// <summary>
        /// Captured scope and identifier of the procedure. They are stored as syntax values, not
        /// folded results, so they supply no tokens of their own.
        /// </summary>
        public Vallavan.Syntax.ProcedureScope ps;
        public Vallavan.Syntax.Identifier id;
        /// <summary>
        /// Captured parameter result; its tokens come right after the annotation tokens.
        /// </summary>
        public Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pdacc;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ProcedureHeaderClosure(Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureHeaderBuilder factory, Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annoacc, Vallavan.Syntax.ProcedureScope ps, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pdacc) {
            
            // Every field is assigned once here, and nothing in this class writes them afterwards.
            // Each closure therefore reflects exactly the call that made it.
            this.Factory = factory;
            this.ctx = ctx;
            this.annoacc = annoacc;
            this.ps = ps;
            this.id = id;
            this.pdacc = pdacc;
        }
        /// <summary>
        /// Completes the header from the captured accumulators plus the return-type result. The
        /// positions argument does not affect the output.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> rtoacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // The order is annotations, then parameters, then return type. Example: annotations
            // [a], parameters [b, c] and return type [d] yield [a, b, c, d]. An empty return-type
            // result leaves [a, b, c].
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(this.annoacc.Result, this.pdacc.Result), rtoacc.Result);
        }
    }
    
    /// <summary>
    /// Callback that takes only a node path and returns the sequence given to its constructor. The
    /// path never changes the result.
    /// </summary>
    [System.Serializable]
    internal sealed class ConstantTokenFunction : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Set once by the constructor and returned as the same reference on every call. If the
        /// sequence is lazy, it is re-evaluated each time a caller enumerates it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ConstantTokenFunction(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
            this.initial = initial;
        }
        /// <summary>
        /// Returns the stored object itself rather than a copy.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx) {
            return this.initial;
        }
    }
    
    /// <summary>
    /// Joins the folded results of two procedure declarations, first before second, and adds no
    /// tokens of its own between them.
    /// </summary>
    [System.Serializable]
    internal sealed class ProcedureDeclarationAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ProcedureDeclarationAppender() {
            
        }
        /// <summary>
        /// The node path is part of the signature shared by every handler, but the result here
        /// comes from the two accumulators alone.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pd1acc, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pd2acc) {
            // Example: a first declaration yielding [p1a, p1b] and a second yielding [p2] give
            // [p1a, p1b, p2].
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(pd1acc.Result, pd2acc.Result);
        }
        /// <summary>
        /// Stateless, so one shared instance serves every pair of declarations.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureDeclarationAppender Instance;
        static ProcedureDeclarationAppender() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureDeclarationAppender();
        }
    }
    
    /// <summary>
    /// Merges a procedure's header result with its optional body result. The header tuple covers
    /// annotations, scope, identifier, parameters, return type and positions. The body tuple covers
    /// optional declarations, a statement and positions.
    /// </summary>
    [System.Serializable]
    internal sealed class ProcedureBodyCombiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.ProcedureDeclaration, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.ProcedureScope, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ProcedureBodyCombiner() {
            
        }
        /// <summary>
        /// The raw ProcedureDeclaration node and the positions are available here, but the output
        /// is built only from the two folded results.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.ProcedureDeclaration node, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.ProcedureScope, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.ReturnType>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> phacc, Microsoft.FSharp.Core.FSharpOption<Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.VariableDeclarations>, Vallavan.Syntax.Statement, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>> pbacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Header tokens always come first. When there is no body result, they are the whole
            // output.
            System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> headerTokens = phacc.Result;
            // A null reference is F#'s None: there is no folded body for this procedure.
            if ((object) pbacc == null) {
                return headerTokens;
            }
            // When a body is present, its Result is appended lazily after the header. Example:
            // header [h1, h2] with body [b1] gives [h1, h2, b1].
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(headerTokens, pbacc.Value.Result);
        }
        /// <summary>
        /// Stateless singleton, set up by the static constructor before first use.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureBodyCombiner Instance;
        static ProcedureBodyCombiner() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ProcedureBodyCombiner();
        }
    }
    
    /// <summary>
    /// Callback for a parameter-declaration node that carries annotations, an identifier and a
    /// nested parameter declaration. It emits the annotation tokens, then the nested parameter
    /// tokens.
    /// </summary>
    [System.Serializable]
    internal sealed class ParameterTokenAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Syntax.Identifier, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ParameterTokenAppender() {
            
        }
        /// <summary>
        /// The identifier comes in as a syntax value, not a folded result, so it adds no tokens
        /// here.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> annosacc, Vallavan.Syntax.Identifier id, Vallavan.Folder.Folded<Vallavan.Syntax.ParameterDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pdacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Example: annotations [a] and nested parameters [p1, p2] give [a, p1, p2]. Empty
            // annotations give just [p1, p2].
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(annosacc.Result, pdacc.Result);
        }
        /// <summary>
        /// No fields, so one shared instance suffices.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.ParameterTokenAppender Instance;
        static ParameterTokenAppender() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.ParameterTokenAppender();
        }
    }
    
    /// <summary>
    /// Same shape as ConstantTokenFunction: the node path is ignored and the stored sequence comes
    /// back unchanged. Two instances built from one sequence behave identically.
    /// </summary>
    [System.Serializable]
    internal sealed class InitialTokenFunction : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Semantics.NodePath, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Sequence fixed at construction and hidden from debugger views; every Invoke returns this
        /// exact object.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal InitialTokenFunction(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
            this.initial = initial;
        }
        /// <summary>
        /// Only the node path is supplied, and it does not influence the result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx) {
            return this.initial;
        }
    }
    
    /// <summary>
    /// Joins the folded results of two event declarations, first then second, with nothing inserted
    /// between them.
    /// </summary>
    [System.Serializable]
    internal sealed class EventDeclarationAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EventDeclarationAppender() {
            
        }
        /// <summary>
        /// Example: first event tokens [e1] and second event tokens [e2a, e2b] give [e1, e2a, e2b].
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ed1acc, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ed2acc) {
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(ed1acc.Result, ed2acc.Result);
        }
        /// <summary>
        /// Stateless singleton, initialised before first access.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.EventDeclarationAppender Instance;
        static EventDeclarationAppender() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.EventDeclarationAppender();
        }
    }
    
    /// <summary>
    /// Passes through the event handler's folded tuple result unchanged, neither adding nor
    /// removing tokens. The tuple covers annotations, identifier, parameter and positions.
    /// </summary>
    [System.Serializable]
    internal sealed class EventHandlerTokenSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EventHandlerTokenSelector() {
            
        }
        /// <summary>
        /// The output is the same object as ehacc.Result; any ordering inside it was fixed when
        /// that tuple was folded.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<System.Tuple<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.Annotation>, Vallavan.Syntax.Identifier, Vallavan.Syntax.ParameterDeclaration, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> ehacc) {
            return ehacc.Result;
        }
        /// <summary>
        /// No fields, so one shared instance is reused.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.EventHandlerTokenSelector Instance;
        static EventHandlerTokenSelector() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.EventHandlerTokenSelector();
        }
    }
    
    /// <summary>
    /// Assembles a type's member tokens after a per-instance initial sequence, in a fixed order:
    /// initial tokens, variable declarations, procedures, then events.
    /// </summary>
    [System.Serializable]
    internal sealed class TypeMemberCombiner : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Prefix tokens set at construction; every Invoke result starts with them.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TypeMemberCombiner(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
            this.initial = initial;
        }
        /// <summary>
        /// Three folded member results and positions arrive together, but the output depends only
        /// on the prefix and the three Result sequences.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Vallavan.Syntax.VariableDeclarations>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> vdsacc, Vallavan.Folder.Folded<Vallavan.Syntax.ProcedureDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> pdacc, Vallavan.Folder.Folded<Vallavan.Syntax.EventDeclaration, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> edacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            // Three nested appends build initial, then variables, then procedures, then events,
            // lazily. Example: initial [t], variables [v], procedures [p1, p2] and events [] give
            // [t, v, p1, p2].
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(this.initial, vdsacc.Result), pdacc.Result), edacc.Result);
        }
    }
    
    /// <summary>
    /// For a type definition that refers to a qualified name, the output is exactly the tokens
    /// folded from that name. The TypeDefinition node itself adds none.
    /// </summary>
    [System.Serializable]
    internal sealed class QualifiedNameTokenSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal QualifiedNameTokenSelector() {
            
        }
        /// <summary>
        /// td and the positions do not change the output; it is the same object as qnacc.Result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td, Vallavan.Folder.Folded<Vallavan.Syntax.QualifiedName, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> qnacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            return qnacc.Result;
        }
        /// <summary>
        /// Shared instance of a fieldless class.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.QualifiedNameTokenSelector Instance;
        static QualifiedNameTokenSelector() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.QualifiedNameTokenSelector();
        }
    }
    
    /// <summary>
    /// For a type definition that lists optional identifiers, forwards the tokens folded from that
    /// list without change.
    /// </summary>
    [System.Serializable]
    internal sealed class EnumValueTokenSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal EnumValueTokenSelector() {
            
        }
        /// <summary>
        /// The output is valuesacc.Result as is, so the list's own fold decides what each entry
        /// contributes.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> valuesacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            return valuesacc.Result;
        }
        /// <summary>
        /// Shared instance, created once by the static constructor.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.EnumValueTokenSelector Instance;
        static EnumValueTokenSelector() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.EnumValueTokenSelector();
        }
    }
    
    /// <summary>
    /// Leaf callback for an option value: whatever the value is, the output is the sequence given
    /// at construction.
    /// </summary>
    [System.Serializable]
    internal sealed class OptionValueTokenFunction : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.OptionValue, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        /// <summary>
        /// Set once per instance; every call returns this same reference.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal OptionValueTokenFunction(System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> initial) {
            this.initial = initial;
        }
        /// <summary>
        /// The OptionValue argument is accepted but does not change the result, so different values
        /// produce the same tokens.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.OptionValue ov) {
            return this.initial;
        }
    }
    
    /// <summary>
    /// Combines the result for one optional identifier with the result for a list of them. The
    /// single identifier's tokens come first, then the list's.
    /// </summary>
    [System.Serializable]
    internal sealed class IdentifierListAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IdentifierListAppender() {
            
        }
        /// <summary>
        /// Example: an identifier result [x] and a list result [y, z] give [x, y, z]. An empty list
        /// result leaves just [x].
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Folder.Folded<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idacc, Vallavan.Folder.Folded<Microsoft.FSharp.Collections.FSharpList<Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.Identifier>>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> idsacc) {
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(idacc.Result, idsacc.Result);
        }
        /// <summary>
        /// Stateless singleton.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListAppender Instance;
        static IdentifierListAppender() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.IdentifierListAppender();
        }
    }
    
    /// <summary>
    /// For a dimensioned type definition, returns only the element type's tokens. The dimensions
    /// list is a plain int list, not a folded result, so [3; 4] and [] produce the same output.
    /// </summary>
    [System.Serializable]
    internal sealed class DimensionedTypeSelector : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, Microsoft.FSharp.Collections.FSharpList<int>, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DimensionedTypeSelector() {
            
        }
        /// <summary>
        /// td and the positions are also left out of the result, which is the same object as
        /// tdacc.Result.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td, Microsoft.FSharp.Collections.FSharpList<int> dimensions, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> tdacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            return tdacc.Result;
        }
        /// <summary>
        /// Shared instance of a fieldless class.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.DimensionedTypeSelector Instance;
        static DimensionedTypeSelector() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.DimensionedTypeSelector();
        }
    }
    
    /// <summary>
    /// For a type definition built from two inner type definitions, emits the first one's tokens,
    /// then the second one's.
    /// </summary>
    [System.Serializable]
    internal sealed class KeyValueTokenAppender : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<Vallavan.Semantics.NodePath, Vallavan.Syntax.TypeDefinition, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>>, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position>, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal KeyValueTokenAppender() {
            
        }
        /// <summary>
        /// The order is the key result, then the value result. Example: key [k] and value [v1, v2]
        /// give [k, v1, v2].
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken> Invoke(Vallavan.Semantics.NodePath ctx, Vallavan.Syntax.TypeDefinition td, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> keyacc, Vallavan.Folder.Folded<Vallavan.Syntax.TypeDefinition, System.Collections.Generic.IEnumerable<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>> valueacc, System.Collections.Immutable.ImmutableArray<Vallavan.Syntax.Position> p) {
            return Microsoft.FSharp.Collections.SeqModule.Append<Vallavan.Services.WorkspaceQuery.CodeColoring.CodeToken>(keyacc.Result, valueacc.Result);
        }
        /// <summary>
        /// Stateless singleton, set before first use.
        /// </summary>
        internal static readonly Vallavan.Services.WorkspaceQuery.CodeColoring.KeyValueTokenAppender Instance;
        static KeyValueTokenAppender() {
            Instance = new Vallavan.Services.WorkspaceQuery.CodeColoring.KeyValueTokenAppender();
        }
    }
}
