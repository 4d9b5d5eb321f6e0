/*
 * Builds index entries for declarations inside an object: properties are handed to
 * CreatePropertyIndexSearch, while triggers, procedures and events each become an
 * ObjectIndexSearchResult that holds a symbol node tagged with Some(options.Context) and a (start,
 * stop) character span. Several types are multi-argument function objects that capture their
 * structural arguments and return a second function object. That second object does its work only
 * when the positions array is supplied. In the trigger, procedure and event paths, the span runs
 * from the first position's StartIndex to the last position's StopIndex, and a span whose start is
 * not below its stop throws. Trigger results come from a lazy one-element sequence, while
 * procedure and event results are built at once and wrapped in a singleton sequence.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Folder;
using Vallavan.Syntax;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;

namespace Vallavan.Index.Symbol;

public static partial class ObjectSymbolIndexer
{
    internal sealed partial class PermissionIndexDispatcher : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier,
        Folded<Permission, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, ImmutableArray<Position>,
        IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        /// <summary>
        /// The folded permission accumulator v is not read. The result comes only from
        /// CreatePropertyIndexSearch, which is given the options, context, property node,
        /// identifier and positions.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx, Property node,
            Identifier k, Folded<Permission, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> v,
            ImmutableArray<Position> p) =>
            CreatePropertyIndexSearch(options, ctx, node, k, p);
    }

    /// <summary>
    /// Takes five arguments and returns a function that still waits for the positions array.
    /// Splitting the call this way lets a caller apply the structural arguments first and supply
    /// positions later.
    /// </summary>
    internal sealed class ExpressionSearchClosure : OptimizedClosures.FSharpFunc<ContainerLevel, Property, Identifier,
        Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Position,
        FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
    {
        public Options options;

        internal ExpressionSearchClosure(Options options)
        {
            this.options = options;
        }

        /// <summary>
        /// Nothing is computed here. The arguments, together with this closure, are captured in a
        /// PositionSearchClosure, whose Invoke does the work once positions arrive.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(
            ContainerLevel ctx, Property node, Identifier k,
            Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc, Position epos) =>
            new PositionSearchClosure(options, this, ctx, node, k, eacc, epos);
    }

    /// <summary>
    /// The second stage of ExpressionSearchClosure: it holds the captured arguments until it is
    /// called with the positions array.
    /// </summary>
    internal sealed class PositionSearchClosure : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;
        /// <summary>
        /// Invoke reads options through this reference. ExpressionSearchClosure.Invoke passes its
        /// own options into the options field as well, so both paths lead to the same value.
        /// </summary>
        public ExpressionSearchClosure expressionClosure;
        public ContainerLevel ctx;
        public Property node;
        public Identifier identifier;
        /// <summary>
        /// The folded expression accumulator and its position are captured here. Invoke builds its
        /// result from the context, node, identifier and positions only.
        /// </summary>
        public Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc;
        public Position epos;

        internal PositionSearchClosure(Options options, ExpressionSearchClosure expressionClosure, ContainerLevel ctx,
            Property node, Identifier identifier,
            Folded<Expression, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> eacc, Position epos)
        {
            this.options = options;
            this.expressionClosure = expressionClosure;
            this.ctx = ctx;
            this.node = node;
            this.identifier = identifier;
            this.eacc = eacc;
            this.epos = epos;
        }

        /// <summary>
        /// Forwards to CreatePropertyIndexSearch, the same call that PermissionIndexDispatcher
        /// makes, so expression-valued and permission-valued properties are indexed the same way.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ImmutableArray<Position> p) =>
            CreatePropertyIndexSearch(expressionClosure.options, ctx, node, identifier, p);
    }

    /// <summary>
    /// Takes the property context, annotations, identifier and parameter accumulator, then returns
    /// a curried function that waits for the return-type accumulator, the body accumulator and
    /// finally the positions.
    /// </summary>
    internal sealed class ParameterSearchClosure : OptimizedClosures.FSharpFunc<ContainerLevel, Property,
        Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Identifier,
        Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
            FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
                    IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>>>
    {
        public Options options;

        internal ParameterSearchClosure(Options options)
        {
            this.options = options;
        }

        /// <summary>
        /// Captures the five arguments and this closure in a ReturnTypeSearchClosure, which
        /// receives the remaining three arguments.
        /// </summary>
        public override FSharpFunc<Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
            FSharpFunc<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
                    IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
                FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>> Invoke(
            ContainerLevel ctx, Property prop,
            Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos, Identifier id,
            Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paramsacc) =>
            new ReturnTypeSearchClosure(options, this, ctx, prop, annos, id, paramsacc);
    }

    /// <summary>
    /// The last stage of the parameter chain. Of everything captured, only the identifier and the
    /// creating closure's options affect the result.
    /// </summary>
    internal sealed class ReturnTypeSearchClosure : OptimizedClosures.FSharpFunc<
        Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
            IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;
        public ParameterSearchClosure parameterClosure;
        public ContainerLevel ctx;
        public Property prop;
        public Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos;
        public Identifier id;
        public Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paramsacc;

        internal ReturnTypeSearchClosure(Options options, ParameterSearchClosure parameterClosure, ContainerLevel ctx,
            Property prop, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos,
            Identifier id, Folded<ParameterDeclaration, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> paramsacc)
        {
            this.options = options;
            this.parameterClosure = parameterClosure;
            this.ctx = ctx;
            this.prop = prop;
            this.annos = annos;
            this.id = id;
            this.paramsacc = paramsacc;
        }

        /// <summary>
        /// The return-type and body accumulators are not read. The result is a fresh
        /// TriggerIndexSequence starting in state 0, so the position checks run only when the
        /// sequence is first enumerated, not here.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(
            Folded<FSharpOption<ReturnType>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> retOpt,
            Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>> pbacc,
            ImmutableArray<Position> p) =>
            new TriggerIndexSequence(parameterClosure.options, id, p, 0, null);
    }

    /// <summary>
    /// A hand-built state-machine sequence that yields exactly one trigger index result. Because
    /// its state lives in fields, each enumeration needs a fresh instance, which GetFreshEnumerator
    /// provides.
    /// </summary>
    internal sealed class TriggerIndexSequence : GeneratedSequenceBase<ObjectIndexSearchResult<SymbolContext>>
    {
        public Options options;
        public Identifier id;
        public ImmutableArray<Position> positions;
        /// <summary>
        /// The value 0 means nothing has been yielded yet, 1 means the single result has been
        /// yielded, and 2 means finished or closed.
        /// </summary>
        public int stateCode;
        public ObjectIndexSearchResult<SymbolContext> current;

        public TriggerIndexSequence(Options options, Identifier id, ImmutableArray<Position> positions, int stateCode,
            ObjectIndexSearchResult<SymbolContext> current)
        {
            this.options = options;
            this.id = id;
            this.positions = positions;
            this.stateCode = stateCode;
            this.current = current;
        }

        /// <summary>
        /// Returns 1 after placing the trigger result in current, and returns 0 to end the
        /// sequence. Only the call made in state 0 produces a value.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<ObjectIndexSearchResult<SymbolContext>> next)
        {
            if (stateCode == 0)
            {
                // Empty positions are rejected with a clear message; otherwise positions[0] would
                // fail with an index error.
                if (positions.Length == 0)
                    throw new Exception("Unexpected empty positions");
                // The span covers the whole declaration. For example, positions (5,12) and (14,40)
                // give start 5 and stop 40.
                int start = positions[0].StartIndex;
                int stop = positions[positions.Length - 1].StopIndex;
                // An empty or reversed span is rejected. For example, start 40 and stop 40 throws,
                // because the check is start >= stop.
                if (start >= stop)
                    throw new Exception("Invalid positions: start " + start.ToString(CultureInfo.InvariantCulture) +
                                        " must be less than stop " + stop.ToString(CultureInfo.InvariantCulture));
                // The state moves to 1 before returning, so the next call falls through to the end
                // branch instead of yielding the result again.
                stateCode = 1;
                current = ObjectIndexSearchResult<SymbolContext>.NewTriggerIndex(
                    new TriggerSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), id),
                    new ValueTuple<int, int>(start, stop));
                return 1;
            }

            // Reached in state 1 or 2: it marks the sequence finished and clears current, so
            // LastGenerated returns null after the end.
            stateCode = 2;
            current = null;
            return 0;
        }

        /// <summary>
        /// Close only marks the sequence finished. After this, GenerateNext returns 0 without
        /// producing anything.
        /// </summary>
        public override void Close()
        {
            stateCode = 2;
        }

        public override bool CheckClose => false;

        /// <summary>
        /// This is null before the first value and after the end, and holds the trigger result only
        /// between the yielding call and the next one.
        /// </summary>
        public override ObjectIndexSearchResult<SymbolContext> LastGenerated => current;

        /// <summary>
        /// Starts again from state 0 with the same captured data. Every enumeration therefore
        /// re-runs the position checks and yields one new, equal result.
        /// </summary>
        public override IEnumerator<ObjectIndexSearchResult<SymbolContext>> GetFreshEnumerator() =>
            new TriggerIndexSequence(options, id, positions, 0, null);
    }

    /// <summary>
    /// Builds the single procedure index entry from the folded header and the optional folded body.
    /// </summary>
    internal sealed class ProcedureDeclarationSearch : OptimizedClosures.FSharpFunc<ContainerLevel, ProcedureDeclaration,
        Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>,
            ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
            IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>,
        ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal ProcedureDeclarationSearch(Options options)
        {
            this.options = options;
        }

        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx,
            ProcedureDeclaration node,
            Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration,
                FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> phacc,
            FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>>> pbacc,
            ImmutableArray<Position> p)
        {
            // The header tuple holds annotations, scope, identifier, parameters, return type and
            // positions. The positions are Item6; Item1 is not read, because annotations are taken
            // from the node itself further down.
            var header = phacc.Source;
            ProcedureScope scope = header.Item2;
            ImmutableArray<Position> positions = header.Item6;
            Identifier identifier = header.Item3;
            // Parameters and the return type come from the folded result of the header, through
            // CollectParameters and FirstReturnType.
            FSharpList<ParameterSymbolNode<SymbolContext>> parameters = CollectParameters(phacc.Result);
            FSharpOption<ReturnTypeSymbolNode<SymbolContext>> returnType = FirstReturnType(phacc.Result);
            FSharpList<AnnotationSymbolNode<SymbolContext>> annotations =
                ListModule.Map(new AnnotationNodeMapper(options), Vallavan.Syntax.Extensions.Annotations(node));

            // Unlike the trigger and event paths, no empty-positions check comes first here, so
            // the header positions must hold at least one element.
            int start = positions[0].StartIndex;
            int stop = positions[positions.Length - 1].StopIndex;
            // A null option means there is no body accumulator. When a body exists and has
            // positions, the span is extended to the body's last stop. For example, header
            // (100,130) with a body ending at 420 gives the span (100,420).
            if (pbacc != null)
            {
                ImmutableArray<Position> bodyPositions = pbacc.Value.Source.Item3;
                if (bodyPositions.Length > 0)
                    stop = bodyPositions[bodyPositions.Length - 1].StopIndex;
            }

            // The check runs after the body extension, so it tests the final span.
            if (start >= stop)
                throw new Exception("Invalid positions: start " + start.ToString(CultureInfo.InvariantCulture) +
                                    " must be less than stop " + stop.ToString(CultureInfo.InvariantCulture));

            // This is true only when a body is present, the context is an Object context, and the
            // referenced object's type is Codeunit. With no body, or any other context or object
            // type, it is false.
            bool implementedInCodeunit = pbacc != null
                                         && options.Context is SymbolContext.Object objectContext
                                         && objectContext.qualifiedObjectRef.Object.Type == ObjectType.Codeunit;

            // The whole header tuple is kept inside the node next to the extracted parts, and the
            // result is wrapped as a one-element sequence.
            return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewProcedureIndex(
                new ProcedureSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context),
                    identifier, scope, annotations, parameters, returnType, header, implementedInCodeunit),
                new ValueTuple<int, int>(start, stop)));
        }
    }

    /// <summary>
    /// Used with ListModule.Map to turn each syntax annotation into a symbol node. Each node is
    /// tagged with Some(options.Context), like every other node built here.
    /// </summary>
    internal sealed class AnnotationNodeMapper : FSharpFunc<Annotation, AnnotationSymbolNode<SymbolContext>>
    {
        public Options options;

        internal AnnotationNodeMapper(Options options)
        {
            this.options = options;
        }

        public override AnnotationSymbolNode<SymbolContext> Invoke(Annotation a) =>
            new AnnotationSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), a);
    }

    /// <summary>
    /// Builds the event index entry from the folded event header, whose identifier is Item2 and
    /// positions are Item4.
    /// </summary>
    internal sealed class EventDeclarationSearch : OptimizedClosures.FSharpFunc<ContainerLevel,
        Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>,
            IEnumerable<ObjectIndexSearchResult<SymbolContext>>>,
        IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        public Options options;

        internal EventDeclarationSearch(Options options)
        {
            this.options = options;
        }

        /// <summary>
        /// Unlike the trigger sequence, the checks here run eagerly. An empty or reversed span
        /// throws when Invoke is called, not when the result is enumerated.
        /// </summary>
        public override IEnumerable<ObjectIndexSearchResult<SymbolContext>> Invoke(ContainerLevel ctx,
            Folded<Tuple<FSharpList<Annotation>, Identifier, ParameterDeclaration, ImmutableArray<Position>>,
                IEnumerable<ObjectIndexSearchResult<SymbolContext>>> ehacc)
        {
            var header = ehacc.Source;
            ImmutableArray<Position> positions = header.Item4;
            Identifier identifier = header.Item2;
            if (positions.Length == 0)
                throw new Exception("Unexpected empty positions");
            // The span runs from the first position's start to the last position's stop. For
            // example, (8,20) and (22,61) give (8,61).
            int start = positions[0].StartIndex;
            int stop = positions[positions.Length - 1].StopIndex;
            if (start >= stop)
                throw new Exception("Invalid positions: start " + start.ToString(CultureInfo.InvariantCulture) +
                                    " must be less than stop " + stop.ToString(CultureInfo.InvariantCulture));
            return SeqModule.Singleton(ObjectIndexSearchResult<SymbolContext>.NewEventIndex(
                new EventSymbolNode<SymbolContext>(FSharpOption<SymbolContext>.Some(options.Context), identifier),
                new ValueTuple<int, int>(start, stop)));
        }
    }

    /// <summary>
    /// Takes the context, annotations, identifier, type-definition accumulator and scope, then
    /// returns a PositionSearchClosure2 that waits for the positions array.
    /// </summary>
    internal sealed class SymbolContextSource : OptimizedClosures.FSharpFunc<ContainerLevel,
        Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, Identifier,
        Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>, VariableScope,
        FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>>
    {
        public Options options;

        internal SymbolContextSource(Options options)
        {
            this.options = options;
        }

        /// <summary>
        /// Nothing is computed here. The arguments, together with this closure, are captured for
        /// the positions stage.
        /// </summary>
        public override FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> Invoke(
            ContainerLevel ctx, Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos,
            Identifier id, Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc,
            VariableScope scope) =>
            new PositionSearchClosure2(options, this, ctx, annos, id, tdacc, scope);
    }

    internal sealed partial class PositionSearchClosure2 : FSharpFunc<ImmutableArray<Position>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>>
    {
        /// <summary>
        /// These fields are the arguments captured by SymbolContextSource.Invoke. Source refers
        /// back to the SymbolContextSource instance that created this closure.
        /// </summary>
        public Options options;
        public SymbolContextSource Source;
        public ContainerLevel ctx;
        public Folded<FSharpList<Annotation>, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> annos;
        public Identifier id;
        public Folded<TypeDefinition, IEnumerable<ObjectIndexSearchResult<SymbolContext>>> tdacc;
        public VariableScope scope;
    }
}
