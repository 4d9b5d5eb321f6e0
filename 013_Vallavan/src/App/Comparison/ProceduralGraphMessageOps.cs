/*
 * Computes structural hashes and two kinds of structural equality for a server message type whose
 * variants are told apart by an integer Tag and carry their own fields. It also wraps error
 * reporting for the graph server in a deferred async computation. GetMessageHashCode and
 * MessagesEqualWithComparer take the same IEqualityComparer and, for each variant, visit the same
 * set of fields, so messages they call equal also get equal hashes. MessagesEqual is the
 * comparer-free counterpart built on F# equivalence-relation equality. Both equality methods pick
 * the variant from the first argument alone, so callers must ensure both arguments share a Tag
 * before calling.
 */
using System.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace App.Comparison;

internal static class ProceduralGraphMessageOps
{
    /// <summary>
    /// Added at every Mix step, so each folded field shifts the running value by the same offset.
    /// Changing it changes every hash produced here but no equality result.
    /// </summary>
    private const int HashSeed = -1640531527;

    /// <summary>
    /// Folds one field hash into the running hash: the old value is shifted left by 6 and
    /// arithmetically right by 2, both parts are added, then the field value and the seed are
    /// added; int overflow wraps in an unchecked context. Example: Mix(1, 0) gives (1 &lt;&lt; 6) +
    /// (1 &gt;&gt; 2) = 64 + 0, plus 0, plus HashSeed, i.e. HashSeed + 64. Because the old hash is
    /// shifted each time, the order of Mix calls matters, and reordering the field steps changes
    /// the result.
    /// </summary>
    private static int Mix(int hash, int value) => HashSeed + (value + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// Starts from the variant's Tag value and folds in each of that variant's fields through Mix.
    /// Nested values are hashed by the comparer-aware generic hash or by their own
    /// GetHashCode(comp). Starting from the tag separates variants whose field hashes happen to
    /// match: a Stop begins at 1 and a Start at 0, so their first Mix already differs.
    /// </summary>
    internal static int GetMessageHashCode(IEqualityComparer comp, ProceduralGraphServerMessage @this, Unit unitVar)
    {
        int hash;
        // Each case's cast relies on Tag matching the runtime variant class; a mismatch would
        // throw InvalidCastException.
        switch (@this.Tag)
        {
            case 1:
            {
                var stop = (ProceduralGraphServerMessage.Stop)@this;
                hash = 1;
                // Reply and progress go through GenericHashWithComparerIntrinsic, so their hashing
                // follows comp, matching the GenericEqualityWithComparerIntrinsic checks on the
                // same fields in MessagesEqualWithComparer.
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, stop._reply));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, stop._progress));
                return hash;
            }
            case 2:
            {
                var findNodes = (ProceduralGraphServerMessage.FindNodes)@this;
                hash = 2;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._reply));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findNodes._limit));
                // Detail hashes itself with the same comparer, consistent with the
                // _detail.Equals(..., comp) check in the comparer-aware equality.
                hash = Mix(hash, findNodes._detail.GetHashCode(comp));
                // The direction enum is folded in by its integer value, and the int-compatible
                // origin node is used directly as its own hash. Both equality methods compare
                // these fields with ==.
                hash = Mix(hash, (int)findNodes._direction);
                hash = Mix(hash, findNodes._originNode);
                return hash;
            }
            case 3:
            {
                var findMinimalNodes = (ProceduralGraphServerMessage.FindMinimalNodes)@this;
                hash = 3;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._reply));
                hash = Mix(hash, (int)findMinimalNodes._closureDirection);
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findMinimalNodes._nodeIds));
                return hash;
            }
            case 4:
            {
                var contextualizeNodes = (ProceduralGraphServerMessage.ContextualizeNodes)@this;
                hash = 4;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, contextualizeNodes._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, contextualizeNodes._reply));
                hash = Mix(hash, contextualizeNodes._nodeStream.GetHashCode(comp));
                return hash;
            }
            case 5:
            {
                var findGraph = (ProceduralGraphServerMessage.FindGraphAsync)@this;
                hash = 5;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findGraph._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findGraph._reply));
                // maxDepth and limit are both hashed here, and both equality methods check the
                // same pair, so requests that differ only in depth compare unequal and usually
                // hash differently.
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findGraph._maxDepth));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findGraph._limit));
                hash = Mix(hash, (int)findGraph._direction);
                hash = Mix(hash, findGraph._originNode);
                return hash;
            }
            case 6:
            {
                var immediateInsights = (ProceduralGraphServerMessage.FindImmediateInsightsAsync)@this;
                hash = 6;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, immediateInsights._reply));
                // Only reply and baseObject take part, the same two fields that both equality
                // methods compare for this variant.
                hash = Mix(hash, immediateInsights._baseObject);
                return hash;
            }
            case 7:
            {
                var singleInsights = (ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)@this;
                hash = 7;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, singleInsights._reply));
                // The query hashes itself with comp, matching its Equals(..., comp) call in the
                // comparer-aware equality.
                hash = Mix(hash, singleInsights._query.GetHashCode(comp));
                return hash;
            }
            case 8:
            {
                var declarationInsights = (ProceduralGraphServerMessage.FindDeclarationInsightsAsync)@this;
                hash = 8;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, declarationInsights._reply));
                hash = Mix(hash, declarationInsights._declarations.GetHashCode(comp));
                return hash;
            }
            case 9:
            {
                var shortestPath = (ProceduralGraphServerMessage.FindShortestPathAsync)@this;
                hash = 9;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, shortestPath._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, shortestPath._reply));
                hash = Mix(hash, shortestPath._detail.GetHashCode(comp));
                // toNode and fromNode are mixed in that order. Because Mix is order-sensitive, a
                // request from A to B and one from B to A usually hash differently, and equality
                // also tells them apart.
                hash = Mix(hash, shortestPath._toNode);
                hash = Mix(hash, shortestPath._fromNode);
                return hash;
            }
            case 10:
            {
                var findCommits = (ProceduralGraphServerMessage.FindCommitsAsync)@this;
                hash = 10;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findCommits._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findCommits._reply));
                hash = Mix(hash, findCommits._originNode);
                return hash;
            }
            case 11:
            {
                var findRimd = (ProceduralGraphServerMessage.FindRimdAsync)@this;
                hash = 11;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findRimd._readerStopToken));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, findRimd._reply));
                // table and originNode are int-compatible values mixed directly, matching the ==
                // comparisons on both fields in the equality methods.
                hash = Mix(hash, findRimd._table);
                hash = Mix(hash, findRimd._originNode);
                return hash;
            }
            case 12:
            {
                var procedureUsages = (ProceduralGraphServerMessage.FindOnPremProcedureUsages)@this;
                hash = 12;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, procedureUsages._readerStopToken));
                // This variant carries only a stop token and a reply, so its hash depends on those
                // two and the starting value 12.
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, procedureUsages._reply));
                return hash;
            }
            // Tag 0 and any tag not listed above reach this branch, and the cast assumes the
            // message is a Start. Because the hash starts at 0, the first Mix is just HashSeed
            // plus the reply hash, with nothing carried from the shifted old value.
            default:
            {
                var start = (ProceduralGraphServerMessage.Start)@this;
                hash = 0;
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, start._reply));
                hash = Mix(hash, HashCompare.GenericHashWithComparerIntrinsic(comp, start._progress));
                hash = Mix(hash, start._detail.GetHashCode(comp));
                return hash;
            }
        }
    }

    internal static bool MessagesEqualWithComparer(ProceduralGraphServerMessage @this, ProceduralGraphServerMessage obj, IEqualityComparer comp, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 1:
            {
                var left = (ProceduralGraphServerMessage.Stop)@this;
                var right = (ProceduralGraphServerMessage.Stop)obj;
                return HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._progress, right._progress)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply);
            }
            case 2:
            {
                var left = (ProceduralGraphServerMessage.FindNodes)@this;
                var right = (ProceduralGraphServerMessage.FindNodes)obj;
                // Plain int and enum fields are compared first with ==, so cheap mismatches end
                // the check before the comparer-driven tests of detail, limit, reply and stop
                // token run.
                return left._originNode == right._originNode
                    && left._direction == right._direction
                    && left._detail.Equals(right._detail, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._limit, right._limit)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 3:
            {
                var left = (ProceduralGraphServerMessage.FindMinimalNodes)@this;
                var right = (ProceduralGraphServerMessage.FindMinimalNodes)obj;
                // Here the node id collection is tested before the enum. Since every term must
                // hold, the order affects only which check stops the chain, never the result.
                return HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._nodeIds, right._nodeIds)
                    && left._closureDirection == right._closureDirection
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 4:
            {
                var left = (ProceduralGraphServerMessage.ContextualizeNodes)@this;
                var right = (ProceduralGraphServerMessage.ContextualizeNodes)obj;
                return left._nodeStream.Equals(right._nodeStream, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 5:
            {
                var left = (ProceduralGraphServerMessage.FindGraphAsync)@this;
                var right = (ProceduralGraphServerMessage.FindGraphAsync)obj;
                return left._originNode == right._originNode
                    && left._direction == right._direction
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._limit, right._limit)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._maxDepth, right._maxDepth)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 6:
            {
                var left = (ProceduralGraphServerMessage.FindImmediateInsightsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindImmediateInsightsAsync)obj;
                return left._baseObject == right._baseObject
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply);
            }
            case 7:
            {
                var left = (ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)@this;
                var right = (ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)obj;
                return left._query.Equals(right._query, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply);
            }
            case 8:
            {
                var left = (ProceduralGraphServerMessage.FindDeclarationInsightsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindDeclarationInsightsAsync)obj;
                return left._declarations.Equals(right._declarations, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply);
            }
            case 9:
            {
                var left = (ProceduralGraphServerMessage.FindShortestPathAsync)@this;
                var right = (ProceduralGraphServerMessage.FindShortestPathAsync)obj;
                return left._fromNode == right._fromNode
                    && left._toNode == right._toNode
                    && left._detail.Equals(right._detail, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 10:
            {
                var left = (ProceduralGraphServerMessage.FindCommitsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindCommitsAsync)obj;
                return left._originNode == right._originNode
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 11:
            {
                var left = (ProceduralGraphServerMessage.FindRimdAsync)@this;
                var right = (ProceduralGraphServerMessage.FindRimdAsync)obj;
                return left._originNode == right._originNode
                    && left._table == right._table
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            case 12:
            {
                var left = (ProceduralGraphServerMessage.FindOnPremProcedureUsages)@this;
                var right = (ProceduralGraphServerMessage.FindOnPremProcedureUsages)obj;
                return HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._readerStopToken, right._readerStopToken);
            }
            default:
            {
                // Tag 0 and any unlisted tag land here with both sides cast to Start, so obj must
                // be a Start as well.
                var left = (ProceduralGraphServerMessage.Start)@this;
                var right = (ProceduralGraphServerMessage.Start)obj;
                return left._detail.Equals(right._detail, comp)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._progress, right._progress)
                    && HashCompare.GenericEqualityWithComparerIntrinsic(comp, left._reply, right._reply);
            }
        }
    }

    internal static bool MessagesEqual(ProceduralGraphServerMessage @this, ProceduralGraphServerMessage obj, Unit unitVar)
    {
        switch (@this.Tag)
        {
            case 1:
            {
                var left = (ProceduralGraphServerMessage.Stop)@this;
                var right = (ProceduralGraphServerMessage.Stop)obj;
                // Stop carries only progress and reply, so two Stop messages are equal exactly
                // when both pairs are ER-equal.
                return HashCompare.GenericEqualityERIntrinsic(left._progress, right._progress)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply);
            }
            case 2:
            {
                var left = (ProceduralGraphServerMessage.FindNodes)@this;
                var right = (ProceduralGraphServerMessage.FindNodes)obj;
                return left._originNode == right._originNode
                    && left._direction == right._direction
                    && left._detail.Equals(right._detail)
                    && HashCompare.GenericEqualityERIntrinsic(left._limit, right._limit)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 3:
            {
                var left = (ProceduralGraphServerMessage.FindMinimalNodes)@this;
                var right = (ProceduralGraphServerMessage.FindMinimalNodes)obj;
                return HashCompare.GenericEqualityERIntrinsic(left._nodeIds, right._nodeIds)
                    && left._closureDirection == right._closureDirection
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 4:
            {
                var left = (ProceduralGraphServerMessage.ContextualizeNodes)@this;
                var right = (ProceduralGraphServerMessage.ContextualizeNodes)obj;
                return left._nodeStream.Equals(right._nodeStream)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 5:
            {
                var left = (ProceduralGraphServerMessage.FindGraphAsync)@this;
                var right = (ProceduralGraphServerMessage.FindGraphAsync)obj;
                return left._originNode == right._originNode
                    && left._direction == right._direction
                    && HashCompare.GenericEqualityERIntrinsic(left._limit, right._limit)
                    && HashCompare.GenericEqualityERIntrinsic(left._maxDepth, right._maxDepth)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 6:
            {
                var left = (ProceduralGraphServerMessage.FindImmediateInsightsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindImmediateInsightsAsync)obj;
                return left._baseObject == right._baseObject
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply);
            }
            case 7:
            {
                var left = (ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)@this;
                var right = (ProceduralGraphServerMessage.FindImmediateInsightsSingleAsync)obj;
                return left._query.Equals(right._query)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply);
            }
            case 8:
            {
                var left = (ProceduralGraphServerMessage.FindDeclarationInsightsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindDeclarationInsightsAsync)obj;
                // Unlike the other nested values here, declarations are compared with
                // GenericEqualityERIntrinsic rather than their own Equals, so the result follows
                // F# generic ER equality for that value's type.
                return HashCompare.GenericEqualityERIntrinsic(left._declarations, right._declarations)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply);
            }
            case 9:
            {
                var left = (ProceduralGraphServerMessage.FindShortestPathAsync)@this;
                var right = (ProceduralGraphServerMessage.FindShortestPathAsync)obj;
                return left._fromNode == right._fromNode
                    && left._toNode == right._toNode
                    && left._detail.Equals(right._detail)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 10:
            {
                var left = (ProceduralGraphServerMessage.FindCommitsAsync)@this;
                var right = (ProceduralGraphServerMessage.FindCommitsAsync)obj;
                return left._originNode == right._originNode
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 11:
            {
                var left = (ProceduralGraphServerMessage.FindRimdAsync)@this;
                var right = (ProceduralGraphServerMessage.FindRimdAsync)obj;
                return left._originNode == right._originNode
                    && left._table == right._table
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            case 12:
            {
                var left = (ProceduralGraphServerMessage.FindOnPremProcedureUsages)@this;
                var right = (ProceduralGraphServerMessage.FindOnPremProcedureUsages)obj;
                return HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply)
                    && HashCompare.GenericEqualityERIntrinsic(left._readerStopToken, right._readerStopToken);
            }
            default:
            {
                // Tag 0 and unlisted tags reach here, and detail, progress and reply must all
                // match for two Start messages to be equal.
                var left = (ProceduralGraphServerMessage.Start)@this;
                var right = (ProceduralGraphServerMessage.Start)obj;
                return left._detail.Equals(right._detail)
                    && HashCompare.GenericEqualityERIntrinsic(left._progress, right._progress)
                    && HashCompare.GenericEqualityERIntrinsic(left._reply, right._reply);
            }
        }
    }

    /// <summary>
    /// Returns an async that has not been started, whose body is an ErrorStatusComputation closure
    /// holding the server and the optional exception. Nothing runs until the caller starts or
    /// awaits the result, and each start runs the closure again. The option type lets callers pass
    /// None when no exception is available.
    /// </summary>
    internal static FSharpAsync<Unit> ReportServerErrorAsync(ProceduralGraphServer @this, FSharpOption<Exception> error)
    {
        // Delay defers building the inner computation until the async runs, so any exception
        // raised while building it surfaces inside the async rather than when this method returns.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
            new GraphServerAsync.AsyncClosures.ErrorStatusComputation(@this, error));
    }
}
