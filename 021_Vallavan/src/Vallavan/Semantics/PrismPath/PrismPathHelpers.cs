/*
 * Finds the node path for a cursor offset inside an object's source. tryNodePathAtPosition tries
 * the cursor's own key first, then hands the keys of enclosing declarations to TryNodePathInKeys,
 * which stops at the first key that yields a path. The identifier helpers turn a context path into
 * a result only when the key falls inside an identifier's span. The nested function classes merge
 * the results from folding a node's children by keeping the first child result that holds a path,
 * in the order the children are passed. The constant-result functions return whatever value they
 * were built with.
 */
using System;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Semantics.PrismPath;

/// Computes the node path for the construct at a position in an object's
/// source, trying the position itself and then the declarations that
/// enclose it.
public static partial class PrismPathHelpers
{
    /// Tries the cursor position first, then each declaration on the object
    /// whose site encloses the cursor, and returns the first path found.
    /// <c>ValueNone</c> when nothing at the cursor has a path.
    public static FSharpValueOption<NodePath> tryNodePathAtPosition(
        int objectSymbol,
        int localKey,
        ModuleItem<AlObject> moduleObject,
        ObjectSymbolIndexNode node)
    {
        // The cursor key gets priority, so a path found directly at the cursor is never replaced
        // by one from an enclosing declaration, and the declaration lookup is only run when this
        // attempt comes back empty.
        if (tryNodePath(objectSymbol, localKey, moduleObject) is var d && d.IsSome)
            return FSharpValueOption<NodePath>.NewValueSome(d.Value);
        // The order of the returned keys decides which enclosing declaration wins, because
        // TryNodePathInKeys returns the first key that yields a path. An empty list gives
        // ValueNone.
        return TryNodePathInKeys(objectSymbol, moduleObject, node.DeclarationLocalKeysContaining(localKey));
    }

    /// <summary>
    /// The span check is inclusive at both ends and measured by Name.Length. For an identifier at
    /// StartIndex 10 named "Rec", keys 10 through 13 match, so a cursor just past the last
    /// character still counts, while keys 9 and 14 do not. On a match the caller's ctx path is
    /// returned unchanged, not a path built from the identifier.
    /// </summary>
    internal static FSharpValueOption<NodePath> NodePathIfInIdentifier(
        int localKey,
        Identifier id,
        NodePath ctx) =>
        localKey < id.Position.StartIndex || localKey > id.Position.StartIndex + id.Name.Length ? FSharpValueOption<NodePath>.ValueNone : FSharpValueOption<NodePath>.NewValueSome(ctx);

    /// <summary>NodePathIfInIdentifier, under the names the fold closures call it by.</summary>
    internal static FSharpValueOption<NodePath> coi(int localKey, Identifier id, NodePath ctx) => NodePathIfInIdentifier(localKey, id, ctx);
    /// <summary>
    /// Like the other forwarding members, this returns exactly what NodePathIfInIdentifier returns,
    /// so the inclusive span rule applies to every call site.
    /// </summary>
    internal static FSharpValueOption<NodePath> resolvePath(int localKey, Identifier id, NodePath ctx) => NodePathIfInIdentifier(localKey, id, ctx);
    internal static FSharpValueOption<NodePath> TestId(int localKey, Identifier id, NodePath ctx) => NodePathIfInIdentifier(localKey, id, ctx);
    internal static FSharpValueOption<NodePath> localPrismPathOf(int localKey, Identifier id, NodePath ctx) => NodePathIfInIdentifier(localKey, id, ctx);

    /// <summary>
    /// Uses the same inclusive span test as NodePathIfInIdentifier. An absent identifier is a null
    /// FSharpOption at runtime, so it fails the pattern match and yields ValueNone.
    /// </summary>
    internal static FSharpValueOption<NodePath> NodePathIfInOptionalIdentifier(
        int localKey,
        FSharpOption<Identifier> idOpt,
        NodePath ctx)
    { if (idOpt is { } some) { var id = some.Value; if (localKey >= id.Position.StartIndex && localKey <= id.Position.StartIndex + id.Name.Length) { return FSharpValueOption<NodePath>.NewValueSome(ctx); } } return FSharpValueOption<NodePath>.ValueNone; }

    /// <summary>
    /// Walks the F# list front to back and calls tryNodePath once per key until one succeeds. Later
    /// keys are not evaluated after a hit. For keys [40; 12], if key 40 yields nothing and key 12
    /// yields a path, the result is key 12's path.
    /// </summary>
    internal static FSharpValueOption<NodePath> TryNodePathInKeys(
        int objectSymbol,
        ModuleItem<AlObject> moduleObject,
        FSharpList<int> keys)
    {
        while (true)
        {
            // An F# list ends in an empty node whose TailOrNull is null. This check therefore
            // stops the loop at the end of the list and also handles an empty list on entry.
            if (keys.TailOrNull is not { } t0) break;
            // The head is only read after the empty check above, so HeadOrDefault always returns a
            // real element here rather than a default.
            var tl1 = keys;
            var tl = tl1.TailOrNull;
            var key = tl1.HeadOrDefault;
            if (tryNodePath(objectSymbol, key, moduleObject) is var r && r.IsSome) return FSharpValueOption<NodePath>.NewValueSome(r.Value);
            // Advancing to the tail is what guarantees the loop ends, since each pass consumes one
            // list cell.
            keys = tl;
        }

        return FSharpValueOption<NodePath>.ValueNone;
    }

    /// <summary>
    /// Merges the results of two folded statements. The first statement's path wins whenever it has
    /// one. The context path and position array are accepted to fit the fold's signature but do not
    /// affect the result.
    /// </summary>
    [Serializable]
    internal sealed class StatementResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal StatementResultMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Statement, FSharpValueOption<NodePath>> s1acc, Folded<Statement, FSharpValueOption<NodePath>> s2acc, ImmutableArray<Position> p)
        {
            var first = s1acc.Result;
            var second = s2acc.Result;
            // Choosing the first Some keeps source order. If the cursor path was found in the
            // first statement, the second statement's result is ignored even when it also holds a
            // path.
            return first.IsSome ? first : second;
        }

        /// <summary>
        /// The merger holds no state, so a single shared instance can serve every fold.
        /// </summary>
        internal static readonly StatementResultMerger StatementResultMergerSingleton = new StatementResultMerger();
    }

    /// <summary>
    /// Returns the stored value for any context path. This lets a node with no children contribute
    /// a fixed result to the fold.
    /// </summary>
    [Serializable]
    internal sealed class InitialResultFunction : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
    {
        /// <summary>
        /// The value is fixed at construction and returned as-is from every Invoke call.
        /// </summary>
        public FSharpValueOption<NodePath> initial;

        internal InitialResultFunction(FSharpValueOption<NodePath> initial)
        {
            this.initial = initial;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Passes a single folded statement's result straight up, ignoring the context path and
    /// positions.
    /// </summary>
    [Serializable]
    internal sealed class StatementResultPicker : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal StatementResultPicker()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p) => sacc.Result;

        internal static readonly StatementResultPicker StatementResultPickerSingleton = new StatementResultPicker();
    }

    /// <summary>
    /// Merges the two sides of an assignment, checking the left expression before the right. The
    /// assignment operator has no effect on which path is chosen.
    /// </summary>
    [Serializable]
    internal sealed class AssignmentResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, AssignOperator, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal AssignmentResultMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, AssignOperator op, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ImmutableArray<Position> p)
        {
            var first = e1acc.Result;
            var second = e2acc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly AssignmentResultMerger AssignmentResultMergerSingleton = new AssignmentResultMerger();
    }

    /// <summary>
    /// Passes one folded expression's result through unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionResultPicker : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, FSharpValueOption<NodePath>>
    {
        internal ExpressionResultPicker()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc) => eacc.Result;

        internal static readonly ExpressionResultPicker ExpressionResultPickerSingleton = new ExpressionResultPicker();
    }

    /// <summary>
    /// Merges an if construct in source order: condition, then-branch, then else-branch.
    /// </summary>
    [Serializable]
    internal sealed class IfResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal IfResultMerger()
        {
        }

        /// <summary>
        /// Example: when the cursor sits in the else-branch, the condition and then-branch results
        /// are ValueNone. The first step yields ValueNone and the second step returns the
        /// else-branch result.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Statement, FSharpValueOption<NodePath>> s1acc, Folded<Statement, FSharpValueOption<NodePath>> s2acc, ImmutableArray<Position> p)
        {
            var condition = eacc.Result;
            var thenBranch = s1acc.Result;
            var first = condition.IsSome ? condition : thenBranch;
            var elseBranch = s2acc.Result;
            return first.IsSome ? first : elseBranch;
        }

        internal static readonly IfResultMerger IfResultMergerSingleton = new IfResultMerger();
    }

    /// <summary>
    /// Merges an expression with a following statement, preferring the expression's result.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal ExpressionStatementResultMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
        {
            var first = eacc.Result;
            var second = sacc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly ExpressionStatementResultMerger ExpressionStatementResultMergerSingleton = new ExpressionStatementResultMerger();
    }

    /// <summary>
    /// Merges a case construct in source order: the selector expression, then the folded cases,
    /// then the else part.
    /// </summary>
    [Serializable]
    internal sealed class CaseResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Case, FSharpValueOption<NodePath>>, Folded<CaseElse, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal CaseResultMerger()
        {
        }

        /// <summary>
        /// The selector is checked before any case, so a path found in the selector hides any path
        /// found inside the cases or the else part.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Case, FSharpValueOption<NodePath>> cacc, Folded<CaseElse, FSharpValueOption<NodePath>> ceacc, ImmutableArray<Position> p)
        {
            var selector = eacc.Result;
            var cases = cacc.Result;
            var first = selector.IsSome ? selector : cases;
            var caseElse = ceacc.Result;
            return first.IsSome ? first : caseElse;
        }

        internal static readonly CaseResultMerger CaseResultMergerSingleton = new CaseResultMerger();
    }

    /// <summary>
    /// Chains neighbouring case results, keeping the earlier case's path when both have one.
    /// Applied repeatedly across the list, this yields the first matching case.
    /// </summary>
    [Serializable]
    internal sealed class CaseListResultMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Case, FSharpValueOption<NodePath>>, Folded<Case, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal CaseListResultMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Case, FSharpValueOption<NodePath>> c1acc, Folded<Case, FSharpValueOption<NodePath>> c2acc, ImmutableArray<Position> p)
        {
            var first = c1acc.Result;
            var second = c2acc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly CaseListResultMerger CaseListResultMergerSingleton = new CaseListResultMerger();
    }

    /// <summary>
    /// Behaves exactly like InitialResultFunction: it always returns the value it was constructed
    /// with.
    /// </summary>
    [Serializable]
    internal sealed class SeedResultFunction : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
    {
        public FSharpValueOption<NodePath> initial;

        internal SeedResultFunction(FSharpValueOption<NodePath> initial)
        {
            this.initial = initial;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Prefers the expression's result over the statement's, like the other
    /// expression-then-statement mergers.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementPairMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal ExpressionStatementPairMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
        {
            var first = eacc.Result;
            var second = sacc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly ExpressionStatementPairMerger ExpressionStatementPairMergerSingleton = new ExpressionStatementPairMerger();
    }

    /// <summary>
    /// A constant-result function with the same behaviour as InitialResultFunction and
    /// SeedResultFunction.
    /// </summary>
    [Serializable]
    internal sealed class ResultSeedFunction : FSharpFunc<NodePath, FSharpValueOption<NodePath>>
    {
        public FSharpValueOption<NodePath> initial;

        internal ResultSeedFunction(FSharpValueOption<NodePath> initial)
        {
            this.initial = initial;
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx) => initial;
    }

    /// <summary>
    /// Returns the single folded statement's result unchanged.
    /// </summary>
    [Serializable]
    internal sealed class StatementListResultPicker : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal StatementListResultPicker()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p) => sacc.Result;

        internal static readonly StatementListResultPicker StatementListResultPickerSingleton = new StatementListResultPicker();
    }

    /// <summary>
    /// Expression result first, statement result second; the context path and positions play no
    /// part.
    /// </summary>
    [Serializable]
    internal sealed class ExpressionStatementFirstSomeMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal ExpressionStatementFirstSomeMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> eacc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
        {
            var first = eacc.Result;
            var second = sacc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly ExpressionStatementFirstSomeMerger ExpressionStatementFirstSomeMergerSingleton = new ExpressionStatementFirstSomeMerger();
    }

    /// <summary>
    /// Reverses the usual order: the statement's result is checked before the expression's,
    /// matching a construct whose statement comes first in source.
    /// </summary>
    [Serializable]
    internal sealed class StatementExpressionFirstSomeMerger : OptimizedClosures.FSharpFunc<NodePath, Folded<Statement, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal StatementExpressionFirstSomeMerger()
        {
        }

        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Statement, FSharpValueOption<NodePath>> sacc, Folded<Expression, FSharpValueOption<NodePath>> eacc, ImmutableArray<Position> p)
        {
            var first = sacc.Result;
            var second = eacc.Result;
            return first.IsSome ? first : second;
        }

        internal static readonly StatementExpressionFirstSomeMerger StatementExpressionFirstSomeMergerSingleton = new StatementExpressionFirstSomeMerger();
    }

    /// <summary>
    /// Takes the loop header parts and returns a function that waits for the body's folded result
    /// and the positions. All header results are captured in a ForLoopCombiner until then.
    /// </summary>
    [Serializable]
    internal sealed class ForLoopCombinerFactory : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, ForDirection, Folded<Expression, FSharpValueOption<NodePath>>, FSharpFunc<Folded<Statement, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>>>
    {
        internal ForLoopCombinerFactory()
        {
        }

        /// <summary>
        /// A new combiner is allocated per call because it carries this call's header results,
        /// unlike the stateless singletons.
        /// </summary>
        public override FSharpFunc<Folded<Statement, FSharpValueOption<NodePath>>, FSharpFunc<ImmutableArray<Position>, FSharpValueOption<NodePath>>> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ForDirection d, Folded<Expression, FSharpValueOption<NodePath>> e3acc) =>
            new ForLoopCombiner(this, ctx, e1acc, e2acc, d, e3acc);

        internal static readonly ForLoopCombinerFactory ForLoopCombinerFactorySingleton = new ForLoopCombinerFactory();
    }

    /// <summary>
    /// Holds the header results captured by ForLoopCombinerFactory and completes the merge once the
    /// body result arrives.
    /// </summary>
    [Serializable]
    internal sealed class ForLoopCombiner : OptimizedClosures.FSharpFunc<Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        public ForLoopCombinerFactory Factory;
        public NodePath ctx;
        public Folded<Expression, FSharpValueOption<NodePath>> FirstExpressionAcc;
        public Folded<Expression, FSharpValueOption<NodePath>> SecondExpressionAcc;
        public ForDirection Direction;
        public Folded<Expression, FSharpValueOption<NodePath>> ThirdExpressionAcc;

        internal ForLoopCombiner(ForLoopCombinerFactory factory, NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, ForDirection d, Folded<Expression, FSharpValueOption<NodePath>> e3acc)
        {
            Factory = factory;
            this.ctx = ctx;
            FirstExpressionAcc = e1acc;
            SecondExpressionAcc = e2acc;
            Direction = d;
            ThirdExpressionAcc = e3acc;
        }

        /// <summary>
        /// Checks the three header expressions in order (first, second, third) and then the body.
        /// Example: when only the body result holds a path, bounds, header and the return all fall
        /// through to it. The stored direction is not consulted.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
        {
            var start = FirstExpressionAcc.Result;
            var end = SecondExpressionAcc.Result;
            // The first two expressions are merged before the third so that, when both hold a
            // path, the earlier one in the header is kept.
            var bounds = start.IsSome ? start : end;
            var step = ThirdExpressionAcc.Result;
            var header = bounds.IsSome ? bounds : step;
            var body = sacc.Result;
            return header.IsSome ? header : body;
        }
    }

    [Serializable]
    internal sealed partial class ExpressionPairStatementFolder : OptimizedClosures.FSharpFunc<NodePath, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Expression, FSharpValueOption<NodePath>>, Folded<Statement, FSharpValueOption<NodePath>>, ImmutableArray<Position>, FSharpValueOption<NodePath>>
    {
        internal ExpressionPairStatementFolder()
        {
        }

        /// <summary>
        /// The first path found, in source order: the two expressions, then the statement.
        /// </summary>
        public override FSharpValueOption<NodePath> Invoke(NodePath ctx, Folded<Expression, FSharpValueOption<NodePath>> e1acc, Folded<Expression, FSharpValueOption<NodePath>> e2acc, Folded<Statement, FSharpValueOption<NodePath>> sacc, ImmutableArray<Position> p)
        {
            // The second expression's result is only read when the first has no path, and the
            // statement's result only when neither expression does.
            var first = e1acc.Result;
            var second = first.IsSome ? first : e2acc.Result;
            return second.IsSome ? second : sacc.Result;
        }
    }
}
