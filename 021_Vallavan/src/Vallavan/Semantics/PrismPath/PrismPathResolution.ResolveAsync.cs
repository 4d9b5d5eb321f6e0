/*
 * Resolves prism paths against an AL object's node tree and builds extended prism paths.
 * getNodePaths and resolveLocalPath both drive iterNodePath, passing a callback that iterNodePath
 * calls once for each node path it visits. getNodePaths keeps every visited path in visit order.
 * resolveLocalPath instead hands the traversal a MatchCandidateNodePath callback, which shares a
 * mutable ref with it; the ref is read only after the traversal returns. The async entry points
 * wrap computation objects in a delayed F# async. The nested classes are F# function objects with
 * stateless Shared singletons: each returns unit, and a few forward a fold's Result.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using System.Collections.Frozen;
using System.Collections.Immutable;
using PrismStep = Vallavan.Syntax.PrismPath.PrismPath;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    /// <summary>
    /// Collects every NodePath that iterNodePath visits for the object into an immutable array, in
    /// visit order. 25 is only the builder's starting capacity, and the builder grows past it as
    /// needed.
    /// </summary>
    public static ImmutableArray<NodePath> getNodePaths(AlObject alObject, Guid moduleId, int objectSymbol, FSharpList<SystemField> systemFields)
    {
        ImmutableArray<NodePath>.Builder grammarNodes =
            ImmutableArray.CreateBuilder<NodePath>(25);
        // FuncConvert.FromAction adapts the C# lambda to the FSharpFunc<NodePath, Unit> that
        // iterNodePath expects. The lambda appends into the captured builder, so ToImmutable must
        // run only after the traversal has returned.
        iterNodePath(systemFields, FuncConvert.FromAction<NodePath>(ctx => grammarNodes.Add(ctx)), alObject, moduleId, objectSymbol);
        return grammarNodes.ToImmutable();
    }
    
    /// <summary>
    /// Returns a new path made of basePath's steps followed by one Lambda step named dispatchName.
    /// F# lists are immutable, so basePath itself is unchanged. For example, steps [a; b] become
    /// [a; b; Lambda dispatchName].
    /// </summary>
    public static PrismStep appendRuntimeStep(string dispatchName, PrismStep basePath)
    {
        PrismPathStep runtimeStep = 
            new PrismPathStep(PrismPathStepKind.Lambda,
                PrismPathStepValue.NewName(dispatchName));
        return new PrismStep(ListModule.Append(basePath.Steps, FSharpList<PrismPathStep>.Cons(runtimeStep, FSharpList<PrismPathStep>.Empty)));
    }
    
    /// <summary>
    /// Has three outcomes: Error when validateLocal reports problems, Ok(Some objectNode) for a
    /// path with no steps, and otherwise Ok of whatever the matcher recorded. The last case is None
    /// when no visited node matched.
    /// </summary>
    public static FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError> resolveLocalPath(
        PrismStep localPath, 
        int objectSymbol, 
        Guid moduleId, 
        AlObject alObject, 
        WorkspaceSymbolIndex symbols)
    {
        FSharpList<PrismPathValidationError> validationErrors = PrismPathModule.validateLocal(localPath);
        // An empty F# list has a null TailOrNull, so a non-null tail means at least one validation
        // error exists. Any error at all rejects the path.
        if (validationErrors.TailOrNull != null)
        {
            return FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewError(
                PrismPathResolutionError.NewValidationError(validationErrors));
        }

        // A null TailOrNull means Steps is the empty list. Such a path denotes the object itself,
        // so no traversal is needed.
        if (localPath.Steps.TailOrNull == null)
        {
            // The object node wraps alObject over a Top node that carries the module id and object
            // symbol. This is the same root form the traversal starts from for this object.
            NodePath objectStep = NodePath.NewObjectStep(new Step<AlObject>(alObject, NodePath.NewTop(new ObjectMetadataStep(moduleId, objectSymbol))));
            return FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk(FSharpOption<NodePath>.Some(objectStep));
        }

        // The matcher compares candidates against the path as returned by withoutFirstOverload,
        // not against localPath. PathMatchesTarget applies the same call on its side.
        PrismStep prismPath = PrismPathModule.withoutFirstOverload(localPath);
        // Starts as None, because null is the runtime form of an F# None option. The matcher holds
        // this same ref, and its contents after iterNodePath returns are the result.
        FSharpRef<FSharpOption<NodePath>> match = new FSharpRef<FSharpOption<NodePath>>((FSharpOption<NodePath>?) null);
        FSharpFunc<NodePath, Unit> iter = new MatchCandidateNodePath(symbols, prismPath, match);
        // iterNodePath takes an F# list, so the index's system fields for this object symbol are
        // turned into one before the traversal.
        FSharpList<SystemField> systemFields =
            SeqModule.ToList(symbols.SystemFields(objectSymbol));
        // Runs the traversal purely for the matcher's effect on match. The traversal's own return
        // value is not used.
        iterNodePath(systemFields, iter, alObject, moduleId, objectSymbol);
        return FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>.NewOk(match.contents);
    }
    
    /// <summary>
    /// Delay defers the work: ResolvePrismBody runs only when the returned async is started, and it
    /// runs again on each start. The other two resolve methods below follow the same pattern with a
    /// Uri or a string input.
    /// </summary>
    public static FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> resolveAsync(PrismStep path, WorkspaceSymbolIndex symbols)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>(
            new ResolvePrismBody(path, symbols));
    }
    
    public static FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> resolveUriAsync(Uri link, WorkspaceSymbolIndex symbols)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>(
            new ResolveUriComputation(link, symbols));
    }
    
    public static FSharpAsync<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>> resolveUriStringAsync(string link, WorkspaceSymbolIndex symbols)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<FSharpOption<NodePath>, PrismPathResolutionError>>(
            new ResolveStringComputation(link, symbols));
    }

    /// <summary>
    /// Compares with Equals after passing path.Localize through withoutFirstOverload. targetPath
    /// must already be in that localized, trimmed form, or it will not be equal.
    /// </summary>
    internal static bool PathMatchesTarget(PrismStep targetPath, PrismStep path)
    {
        PrismStep justUri = PrismPathModule.withoutFirstOverload(path.Localize);
        return justUri.Equals(targetPath);
    }

    /// <summary>
    /// Adapts containsOutOfDateSource into an F# exception predicate. It keeps no state, so the one
    /// Shared instance can be reused everywhere.
    /// </summary>
    internal sealed class OutOfDateSourceMatcher : FSharpFunc<Exception, bool>
    {
        internal OutOfDateSourceMatcher()
        {
        }

        public override bool Invoke(Exception ex)
        {
            return containsOutOfDateSource(ex);
        }

        internal static readonly OutOfDateSourceMatcher Shared = new OutOfDateSourceMatcher();
    }

    /// <summary>
    /// Fold callback that combines two statement accumulators with their positions. Its result type
    /// is Unit, and it returns unit without reading any argument.
    /// </summary>
    internal sealed class StatementSequenceFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal StatementSequenceFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> s1acc, Folded<Statement, Unit> s2acc, ImmutableArray<Position> p)
        {
            // null is the runtime form of F# unit, so this returns unit rather than a missing
            // value.
            return null!;
        }

        internal static readonly StatementSequenceFolder Shared = new StatementSequenceFolder();
    }

    /// <summary>
    /// Per-node callback that does nothing and returns unit.
    /// </summary>
    internal sealed class NodePathUnitAction : FSharpFunc<NodePath, Unit>
    {
        internal NodePathUnitAction()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null!;
        }

        internal static readonly NodePathUnitAction Shared = new NodePathUnitAction();
    }

    /// <summary>
    /// Fold callback for a single statement node. It passes the statement accumulator's Result
    /// through, which is itself Unit.
    /// </summary>
    internal sealed class StatementFoldResult : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal StatementFoldResult()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return sacc.Result;
        }

        internal static readonly StatementFoldResult Shared = new StatementFoldResult();
    }

    /// <summary>
    /// Fold callback for an assignment: left accumulator, operator, right accumulator and
    /// positions. It returns unit and reads none of them.
    /// </summary>
    internal sealed class AssignmentFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, AssignOperator, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        internal AssignmentFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, AssignOperator op, Folded<Expression, Unit> e2acc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly AssignmentFolder Shared = new AssignmentFolder();
    }

    /// <summary>
    /// Takes a node and an expression accumulator, with no positions, and returns that
    /// accumulator's Result.
    /// </summary>
    internal sealed class ExpressionResultSelector : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Unit>
    {
        internal ExpressionResultSelector()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc)
        {
            return eacc.Result;
        }

        internal static readonly ExpressionResultSelector Shared = new ExpressionResultSelector();
    }

    /// <summary>
    /// Fold callback for an expression followed by two statement accumulators. It returns unit.
    /// </summary>
    internal sealed class ExpressionStatementPairFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionStatementPairFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> s1acc, Folded<Statement, Unit> s2acc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionStatementPairFolder Shared = new ExpressionStatementPairFolder();
    }

    /// <summary>
    /// Fold callback for one expression accumulator and one statement accumulator. It returns unit.
    /// </summary>
    internal sealed class ExpressionStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionStatementFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionStatementFolder Shared = new ExpressionStatementFolder();
    }

    /// <summary>
    /// Fold callback for a case statement: selector expression, case accumulator, else-branch
    /// accumulator and positions. It returns unit.
    /// </summary>
    internal sealed class SelectCaseFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Case, Unit>, Folded<CaseElse, Unit>, ImmutableArray<Position>, Unit>
    {
        internal SelectCaseFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Case, Unit> cacc, Folded<CaseElse, Unit> ceacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly SelectCaseFolder Shared = new SelectCaseFolder();
    }

    /// <summary>
    /// Joins two case accumulators. It returns unit.
    /// </summary>
    internal sealed class CaseSequenceFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Case, Unit>, Folded<Case, Unit>, ImmutableArray<Position>, Unit>
    {
        internal CaseSequenceFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Case, Unit> c1acc, Folded<Case, Unit> c2acc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly CaseSequenceFolder Shared = new CaseSequenceFolder();
    }

    /// <summary>
    /// Another per-node callback that returns unit for any node.
    /// </summary>
    internal sealed class NodePathUnitFunction : FSharpFunc<NodePath, Unit>
    {
        internal NodePathUnitFunction()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null!;
        }

        internal static readonly NodePathUnitFunction Shared = new NodePathUnitFunction();
    }

    /// <summary>
    /// Takes the same argument shape as ExpressionStatementFolder and also returns unit.
    /// </summary>
    internal sealed class ExpressionStatementBlockFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionStatementBlockFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionStatementBlockFolder Shared = new ExpressionStatementBlockFolder();
    }

    /// <summary>
    /// Per-node callback that returns unit for any node.
    /// </summary>
    internal sealed class NodePathUnitHandler : FSharpFunc<NodePath, Unit>
    {
        internal NodePathUnitHandler()
        {
        }

        public override Unit Invoke(NodePath ctx)
        {
            return null!;
        }

        internal static readonly NodePathUnitHandler Shared = new NodePathUnitHandler();
    }

    /// <summary>
    /// Returns the statement accumulator's Result, the same as StatementFoldResult.
    /// </summary>
    internal sealed class StatementFoldOutput : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal StatementFoldOutput()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return sacc.Result;
        }

        internal static readonly StatementFoldOutput Shared = new StatementFoldOutput();
    }

    /// <summary>
    /// Expression-then-statement joiner that returns unit.
    /// </summary>
    internal sealed class ExpressionStatementJoiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionStatementJoiner()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionStatementJoiner Shared = new ExpressionStatementJoiner();
    }

    /// <summary>
    /// Statement-then-expression joiner, with the argument order reversed from
    /// ExpressionStatementJoiner. It returns unit.
    /// </summary>
    internal sealed class StatementExpressionJoiner : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, Unit>, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        internal StatementExpressionJoiner()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Statement, Unit> sacc, Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly StatementExpressionJoiner Shared = new StatementExpressionJoiner();
    }

    /// <summary>
    /// Curried callback for a for loop. Invoke takes the node, the three expression accumulators
    /// and the direction, then returns a ForLoopFolderClosure that still needs the statement
    /// accumulator and the positions. The split exists because OptimizedClosures supports at most
    /// five arguments in one call.
    /// </summary>
    internal sealed class ForLoopFolderFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, ForDirection, Folded<Expression, Unit>, FSharpFunc<Folded<Statement, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>>>
    {
        internal ForLoopFolderFactory()
        {
        }

        public override FSharpFunc<Folded<Statement, Unit>, FSharpFunc<ImmutableArray<Position>, Unit>> Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, ForDirection d, Folded<Expression, Unit> e3acc)
        {
            // Each call builds a new closure that captures this call's arguments, so closures made
            // by separate calls do not share state.
            return new ForLoopFolderClosure(this, ctx, e1acc, e2acc, d, e3acc);
        }

        internal static readonly ForLoopFolderFactory Shared = new ForLoopFolderFactory();
    }

    /// <summary>
    /// Second stage of the for-loop callback. It holds the first stage's arguments and returns unit
    /// once it gets the statement accumulator and positions.
    /// </summary>
    internal sealed class ForLoopFolderClosure : OptimizedClosures.FSharpFunc<Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        /// <summary>
        /// Back-reference to the factory that built this closure.
        /// </summary>
        public ForLoopFolderFactory Owner;
        public NodePath ctx;
        public Folded<Expression, Unit> e1acc;
        public Folded<Expression, Unit> e2acc;
        /// <summary>
        /// Loop direction captured from the first stage of the call.
        /// </summary>
        public ForDirection Direction;
        public Folded<Expression, Unit> e3acc;

        internal ForLoopFolderClosure(ForLoopFolderFactory owner, NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, ForDirection d, Folded<Expression, Unit> e3acc)
        {
            Owner = owner;
            this.ctx = ctx;
            this.e1acc = e1acc;
            this.e2acc = e2acc;
            Direction = d;
            this.e3acc = e3acc;
        }

        public override Unit Invoke(Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }
    }

    /// <summary>
    /// Fold callback for two expression accumulators and one statement accumulator. It returns
    /// unit.
    /// </summary>
    internal sealed class ExpressionPairStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionPairStatementFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> e1acc, Folded<Expression, Unit> e2acc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionPairStatementFolder Shared = new ExpressionPairStatementFolder();
    }

    /// <summary>
    /// Takes the same argument shape as ExpressionStatementFolder and returns unit.
    /// </summary>
    internal sealed class ExpressionStatementLeafFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, Folded<Statement, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionStatementLeafFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, Folded<Statement, Unit> sacc, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly ExpressionStatementLeafFolder Shared = new ExpressionStatementLeafFolder();
    }

    /// <summary>
    /// Callback for a node that carries only positions and no child accumulators. It returns unit.
    /// </summary>
    internal sealed class PositionOnlyFolder : OptimizedClosures.FSharpFunc<NodePath, ImmutableArray<Position>, Unit>
    {
        internal PositionOnlyFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, ImmutableArray<Position> p)
        {
            return null!;
        }

        internal static readonly PositionOnlyFolder Shared = new PositionOnlyFolder();
    }

    /// <summary>
    /// Takes a node, an expression accumulator and positions, ignores the positions, and returns
    /// the accumulator's Result.
    /// </summary>
    internal sealed class ExpressionResultFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, Unit>, ImmutableArray<Position>, Unit>
    {
        internal ExpressionResultFolder()
        {
        }

        public override Unit Invoke(NodePath ctx, Folded<Expression, Unit> eacc, ImmutableArray<Position> p)
        {
            return eacc.Result;
        }

        internal static readonly ExpressionResultFolder Shared = new ExpressionResultFolder();
    }
}
