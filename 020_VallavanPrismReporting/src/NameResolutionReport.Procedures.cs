/*
 * Builds the name-resolution results for procedure, parameter, variable and event declarations by
 * combining the result sequences of the parts of each node. Each class is an F# function value
 * with no logic of its own beyond picking which part results to keep and in what order to join
 * them with Seq.append. No closure reads the node path, identifiers, scopes or positions it
 * receives. The Constant* and OptionalVariableResolver classes wrap a fixed starting sequence, and
 * the rest are stateless singletons. Two of them, ResolutionClosureFactory and
 * ProcedureHeaderFactory, take their arguments in two stages: the first call captures its inputs
 * in a thunk, and the joining happens only when the thunk gets its last argument.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// A five-argument F# function whose result is another function still waiting for the
        /// positions array, so the caller can supply positions in a separate, later call.
        /// </summary>
        [Serializable]
        internal sealed class ResolutionClosureFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>>, Identifier, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, VariableScope, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>
        {
            /// <summary>
            /// The class has no fields, so this one shared instance can serve every call.
            /// </summary>
            internal static readonly ResolutionClosureFactory FactoryInstance = new ResolutionClosureFactory();

            internal ResolutionClosureFactory()
            {
            }

            /// <summary>
            /// Computes nothing yet and stores all five arguments in a new thunk. Only annosacc and
            /// tacc are read later, when the thunk is given positions.
            /// </summary>
            public override FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annosacc, Identifier id, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tacc, VariableScope scope)
            {
                return new BlockResolutionThunk(this, ctx, annosacc, id, tacc, scope);
            }
        }

        /// <summary>
        /// The second stage of ResolutionClosureFactory, holding the captured arguments in public
        /// fields until it is invoked with positions.
        /// </summary>
        [Serializable]
        internal sealed class BlockResolutionThunk : FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// Back-reference to the factory that created this thunk; Invoke does not read it.
            /// </summary>
            public ResolutionClosureFactory OwnerFactory;
            public NodePath ctx;
            public Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annosacc;
            public Identifier id;
            public Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tacc;
            public VariableScope scope;

            internal BlockResolutionThunk(ResolutionClosureFactory owner, NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annosacc, Identifier id, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tacc, VariableScope scope)
            {
                OwnerFactory = owner;
                this.ctx = ctx;
                this.annosacc = annosacc;
                this.id = id;
                this.tacc = tacc;
                this.scope = scope;
            }

            /// <summary>
            /// Ignores the positions and yields the annotation results followed by the type
            /// results. If annosacc.Result yields [a] and tacc.Result yields [t1, t2], the result
            /// yields a, t1, t2. Seq.append is lazy, so neither part is enumerated until the caller
            /// consumes the result.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(ImmutableArray<Position> p)
            {
                return SeqModule.Append<NameResolutionResult>(annosacc.Result, tacc.Result);
            }
        }

        /// <summary>
        /// Passes the variable declaration's results through unchanged, so the optional access
        /// modifier adds no results of its own.
        /// </summary>
        [Serializable]
        internal sealed class VariableAccessResolver : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<VariableAccessModifier>, Folded<VariableDeclaration, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly VariableAccessResolver VariableAccessInstance = new VariableAccessResolver();

            internal VariableAccessResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, FSharpOption<VariableAccessModifier> vam, Folded<VariableDeclaration, IEnumerable<NameResolutionResult>> vacc, ImmutableArray<Position> p)
            {
                return vacc.Result;
            }
        }

        /// <summary>
        /// Joins the results of one declarations group, first, with the results of a list of
        /// groups, second, keeping that order in the output.
        /// </summary>
        [Serializable]
        internal sealed class VariableDeclarationsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<VariableDeclarations, IEnumerable<NameResolutionResult>>, Folded<FSharpList<VariableDeclarations>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly VariableDeclarationsAppender DeclarationsAppendInstance = new VariableDeclarationsAppender();

            internal VariableDeclarationsAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<VariableDeclarations, IEnumerable<NameResolutionResult>> vdsacc, Folded<FSharpList<VariableDeclarations>, IEnumerable<NameResolutionResult>> vdssacc)
            {
                return SeqModule.Append<NameResolutionResult>(vdsacc.Result, vdssacc.Result);
            }
        }

        /// <summary>
        /// Wraps a fixed sequence that is returned whatever path is passed in.
        /// </summary>
        [Serializable]
        internal sealed class ConstantPathResolution : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            /// <summary>
            /// The same sequence object is returned on every call, so every consumer enumerates
            /// this one instance.
            /// </summary>
            public IEnumerable<NameResolutionResult> initial;

            internal ConstantPathResolution(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two parameter declaration results, the first one before the second, and discards
        /// the positions.
        /// </summary>
        [Serializable]
        internal sealed class ParameterDeclarationsAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>>, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly ParameterDeclarationsAppender ParameterAppendInstance = new ParameterDeclarationsAppender();

            internal ParameterDeclarationsAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> d1acc, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> d2acc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<NameResolutionResult>(d1acc.Result, d2acc.Result);
            }
        }

        /// <summary>
        /// Keeps only the type results. The evaluation kind and the identifier are dropped, so the
        /// parameter name adds no result here.
        /// </summary>
        [Serializable]
        internal sealed class ParameterEvaluationResolver : OptimizedClosures.FSharpFunc<NodePath, ParameterEvaluation, Identifier, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly ParameterEvaluationResolver TypeOnlyInstance = new ParameterEvaluationResolver();

            internal ParameterEvaluationResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ParameterEvaluation pe, Identifier id, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tacc, ImmutableArray<Position> p)
            {
                return tacc.Result;
            }
        }

        /// <summary>
        /// Starts from a captured initial sequence, then adds the optional variable declarations
        /// and the statement results, in that order.
        /// </summary>
        [Serializable]
        internal sealed class OptionalVariableResolver : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Folded<VariableDeclarations, IEnumerable<NameResolutionResult>>>, Folded<Statement, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal OptionalVariableResolver(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, FSharpOption<Folded<VariableDeclarations, IEnumerable<NameResolutionResult>>> vacc, Folded<Statement, IEnumerable<NameResolutionResult>> sacc, ImmutableArray<Position> p)
            {
                // An F# None option is represented as null, so this checks for absent
                // declarations. For initial [i] and statement results [s], None gives i, s, and
                // Some yielding [v] gives i, v, s.
                IEnumerable<NameResolutionResult> declared = vacc == null
                    ? initial
                    : SeqModule.Append<NameResolutionResult>(initial, vacc.Value.Result);
                // The statement results always come last, after the initial sequence and any
                // declaration results.
                return SeqModule.Append<NameResolutionResult>(declared, sacc.Result);
            }
        }

        /// <summary>
        /// Ignores the optional identifier, whether or not it is present, and returns the type
        /// definition results unchanged.
        /// </summary>
        [Serializable]
        internal sealed class OptionalTypeResolver : OptimizedClosures.FSharpFunc<NodePath, FSharpOption<Identifier>, Folded<TypeDefinition, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly OptionalTypeResolver OptionalTypeInstance = new OptionalTypeResolver();

            internal OptionalTypeResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, FSharpOption<Identifier> idOpt, Folded<TypeDefinition, IEnumerable<NameResolutionResult>> tdacc)
            {
                return tdacc.Result;
            }
        }

        /// <summary>
        /// Takes five arguments and returns a function of the return-type result and then the
        /// positions. The thunk is a two-argument optimized closure, so a caller can pass both at
        /// once or one at a time.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureHeaderFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>>, ProcedureScope, Identifier, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>>, FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>>>
        {
            internal static readonly ProcedureHeaderFactory ProcedureHeaderInstance = new ProcedureHeaderFactory();

            internal ProcedureHeaderFactory()
            {
            }

            public override FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, FSharpFunc<ImmutableArray<Position>, IEnumerable<NameResolutionResult>>> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annoacc, ProcedureScope ps, Identifier id, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> pdacc)
            {
                // Captures the arguments. The scope and identifier are stored but the thunk never
                // reads them.
                return new ProcedureHeaderThunk(this, ctx, annoacc, ps, id, pdacc);
            }
        }

        /// <summary>
        /// The deferred half of ProcedureHeaderFactory. Its Invoke receives the return-type result
        /// and the positions together.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureHeaderThunk : OptimizedClosures.FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            public ProcedureHeaderFactory OwnerHeaderFactory;
            public NodePath ctx;
            public Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annoacc;
            public ProcedureScope ps;
            public Identifier id;
            public Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> pdacc;

            internal ProcedureHeaderThunk(ProcedureHeaderFactory owner, NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annoacc, ProcedureScope ps, Identifier id, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> pdacc)
            {
                OwnerHeaderFactory = owner;
                this.ctx = ctx;
                this.annoacc = annoacc;
                this.ps = ps;
                this.id = id;
                this.pdacc = pdacc;
            }

            /// <summary>
            /// Nests two appends, so the order is annotations, then parameters, then return type.
            /// Annotations [a], parameters [p1] and return type [r] yield a, p1, r.
            /// </summary>
            public override IEnumerable<NameResolutionResult> Invoke(Folded<FSharpOption<ReturnType>, IEnumerable<NameResolutionResult>> rtoacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<NameResolutionResult>(SeqModule.Append<NameResolutionResult>(annoacc.Result, pdacc.Result), rtoacc.Result);
            }
        }

        /// <summary>
        /// Like ConstantPathResolution: the captured sequence is returned as is, whatever path is
        /// given.
        /// </summary>
        [Serializable]
        internal sealed class ConstantProcedureResolution : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal ConstantProcedureResolution(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two procedure declarations' results, the first one before the second.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureDeclarationResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>>, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly ProcedureDeclarationResolver ProcedureAppendInstance = new ProcedureDeclarationResolver();

            internal ProcedureDeclarationResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>> pd1acc, Folded<ProcedureDeclaration, IEnumerable<NameResolutionResult>> pd2acc)
            {
                return SeqModule.Append<NameResolutionResult>(pd1acc.Result, pd2acc.Result);
            }
        }

        /// <summary>
        /// Combines a procedure's header results with its optional body results. The declaration
        /// node itself and the positions are ignored.
        /// </summary>
        [Serializable]
        internal sealed class ProcedureBodyResolver : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly ProcedureBodyResolver ProcedureBodyInstance = new ProcedureBodyResolver();

            internal ProcedureBodyResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, ProcedureDeclaration node, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> phacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>> pbacc, ImmutableArray<Position> p)
            {
                IEnumerable<NameResolutionResult> header = phacc.Result;
                // A null option means no body result was supplied. In that case the header results
                // are returned alone, with nothing appended.
                if (pbacc == null)
                {
                    return header;
                }
                // When a body result is present, its results follow the header's.
                return SeqModule.Append<NameResolutionResult>(header, pbacc.Value.Result);
            }
        }

        /// <summary>
        /// Yields the annotation results followed by the parameter results. The identifier and the
        /// positions add nothing.
        /// </summary>
        [Serializable]
        internal sealed class AnnotationParameterAppender : OptimizedClosures.FSharpFunc<NodePath, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>>, Identifier, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>>, ImmutableArray<Position>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly AnnotationParameterAppender AnnotationAppendInstance = new AnnotationParameterAppender();

            internal AnnotationParameterAppender()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<FSharpList<Annotation>, IEnumerable<NameResolutionResult>> annosacc, Identifier id, Folded<ParameterDeclaration, IEnumerable<NameResolutionResult>> pdacc, ImmutableArray<Position> p)
            {
                return SeqModule.Append<NameResolutionResult>(annosacc.Result, pdacc.Result);
            }
        }

        /// <summary>
        /// Returns the same captured sequence for any path, as the other Constant* classes do.
        /// </summary>
        [Serializable]
        internal sealed class ConstantEventResolution : FSharpFunc<NodePath, IEnumerable<NameResolutionResult>>
        {
            public IEnumerable<NameResolutionResult> initial;

            internal ConstantEventResolution(IEnumerable<NameResolutionResult> initial)
            {
                this.initial = initial;
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx)
            {
                return initial;
            }
        }

        /// <summary>
        /// Joins two event declarations' results, the first one before the second.
        /// </summary>
        [Serializable]
        internal sealed class EventDeclarationResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<EventDeclaration, IEnumerable<NameResolutionResult>>, Folded<EventDeclaration, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly EventDeclarationResolver EventAppendInstance = new EventDeclarationResolver();

            internal EventDeclarationResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<EventDeclaration, IEnumerable<NameResolutionResult>> ed1acc, Folded<EventDeclaration, IEnumerable<NameResolutionResult>> ed2acc)
            {
                return SeqModule.Append<NameResolutionResult>(ed1acc.Result, ed2acc.Result);
            }
        }

        /// <summary>
        /// Returns the folded event-header results unchanged. The annotations, identifier and
        /// parameters inside the header have already been combined into that single Result.
        /// </summary>
        [Serializable]
        internal sealed class EventHeaderResolver : OptimizedClosures.FSharpFunc<NodePath, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>>, IEnumerable<NameResolutionResult>>
        {
            internal static readonly EventHeaderResolver EventHeaderInstance = new EventHeaderResolver();

            internal EventHeaderResolver()
            {
            }

            public override IEnumerable<NameResolutionResult> Invoke(NodePath ctx, Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>, IEnumerable<NameResolutionResult>> ehacc)
            {
                return ehacc.Result;
            }
        }
    }
}
