/*
 * Scores palette members against a parsed query and keeps the best few hits, scanning the member
 * array in parallel ranges. search splits the work, and each ScanRange keeps its own bounded
 * priority queue of top hits, adds them to a shared bag and adds its match count atomically.
 * search then sorts the merged survivors and takes the limit. It can also return the matched
 * member indices in scan order, so a later, longer query can rescan only those.
 */
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteMemberSearch
{
    internal const int DeclarationBonus = 20;

    /// <summary>
    /// Gives DeclarationBonus (20) when the kind's tag is 0, 1, 3, 4 or 6, and 0 for every other
    /// tag.
    /// </summary>
    internal static int kindBonus(PaletteMember item) => item.memberKind.Tag is 0 or 1 or 3 or 4 or 6 ? DeclarationBonus : 0;

    /// <summary>
    /// OfType checks the member's object type and then scores the inner query against the name. On
    /// a type mismatch it gives ValueNone. IdName matches give a flat score of 0.
    /// </summary>
    internal static FSharpValueOption<int> matchScore(ParsedQuery query, PaletteMember item) => query switch
    {
        ParsedQuery.Fuzzy { query: var q } => FuzzyScore.score(q, item.memberName),
        ParsedQuery.Contains { text: var text } => ParsedQueryModule.containsScore(text, item.memberName),
        ParsedQuery.IdName { filter: var filter } => filter.Accept(item.memberName) ? FSharpValueOption<int>.NewValueSome(0) : FSharpValueOption<int>.ValueNone,
        ParsedQuery.OfType { objectType: var objectType, rest: var rest } when item.symbolNode.ObjectType == objectType => matchScore(rest, item),
        _ => FSharpValueOption<int>.ValueNone
    };

    /// <summary>
    /// The final rank is the match score plus the usage bonus. Members that fail to match stay
    /// ValueNone rather than getting a bonus.
    /// </summary>
    public static FSharpValueOption<int> rankScore(PaletteUsage usage, ParsedQuery query, PaletteMember item) => matchScore(query, item) is { IsValueSome: true } score ? FSharpValueOption<int>.NewValueSome(score.Item + bonus(usage, item)) : FSharpValueOption<int>.ValueNone;

    internal static (FSharpList<PaletteMemberHit> hits, int matched, int[] indices) search
    (
        PaletteMember[] members,
        PaletteUsage usage,
        FSharpValueOption<int[]> candidates,
        bool collect,
        FSharpFunc<PaletteMember, bool> accept,
        ParsedQuery query,
        int limit,
        CancellationToken ct
    )
    {
        var survivors = new ConcurrentBag<PaletteMemberHit>();
        var matchedIndices = new ConcurrentBag<(int from, int[] indices)>();
        var matched = new StrongBox<int>(0);
        // With a candidate list, only those indices are scanned, so positions 0..size-1 index into
        // candidates, not into members.
        int size = candidates.IsValueSome ? candidates.Item.Length : members.Length;
        // The fuzzy query's headroom is computed once here, not per member, and lets ScanRange
        // skip full scoring for hits that cannot make the cut.
        FSharpValueOption<(FuzzyQuery query, int headroom)> fuzzy = query is ParsedQuery.Fuzzy x
            ? FSharpValueOption<(FuzzyQuery query, int headroom)>.NewValueSome((x.query, FuzzyScore.headroom(x.query)))
            : FSharpValueOption<(FuzzyQuery query, int headroom)>.ValueNone;
        if (size > 0)
        {
            // Aims for about two chunks per processor, clamped to 1024–16384 items. For example,
            // 100000 members on 8 processors gives 100000/16 = 6250 per chunk, while 1000 members
            // give 62, which is raised to 1024, so one range does the whole scan.
            int chunk = Math.Clamp(size / (2 * Environment.ProcessorCount), 1024, 16384);
            System.Collections.Concurrent.OrderablePartitioner<Tuple<int, int>> partitioner = Partitioner.Create(0, size, chunk);
            ParallelOptions opts = new ParallelOptions() { CancellationToken = ct };
            Parallel.ForEach(partitioner, opts, range => ScanRange(members, usage, candidates, collect, accept, query, limit, ct, survivors, matchedIndices, matched, fuzzy, range.Item1, range.Item2));
        }
        // Each range only keeps its local top hits, so they are ranked again here: highest score
        // first, then shorter member name, then symbol name in ordinal order, with at most limit
        // taken.
        FSharpList<PaletteMemberHit> orderedFinalists = ListModule.OfSeq(survivors
            .OrderByDescending(hit => hit.hitScore)
            .ThenBy(hit => hit.hitMember.memberName.Length)
            .ThenBy(hit => hit.hitMember.symbolNode.Name, StringComparer.Ordinal)
            .Take(limit));
        // Ranges finish in any order, so index blocks are sorted by start position before
        // flattening. This keeps the matched indices in ascending scan order. When collect is
        // false an empty array is returned.
        return (orderedFinalists, matched.Value, !collect ? System.Array.Empty<int>() : matchedIndices.ToArray().OrderBy(range => range.from).SelectMany(range => range.indices).ToArray());
    }

    public static (FSharpList<PaletteMemberHit> hits, int matched) runCounted(PaletteMember[] members, PaletteUsage usage, FSharpFunc<PaletteMember, bool> accept, ParsedQuery query, int limit, CancellationToken ct)
    {
        (FSharpList<PaletteMemberHit>, int, int[]) _arg1 = search(members, usage, FSharpValueOption<int[]>.ValueNone, false, accept, query, limit, ct);
        return (_arg1.Item1, _arg1.Item2);
    }

    public static FSharpList<PaletteMemberHit> run(PaletteMember[] members, PaletteUsage usage, FSharpFunc<PaletteMember, bool> accept, ParsedQuery query, int limit, CancellationToken ct)
    {
        (FSharpList<PaletteMemberHit>, int) _arg1 = runCounted(members, usage, accept, query, limit, ct);
        return _arg1.Item1;
    }

    /// <summary>
    /// PriorityQueue dequeues the smallest priority first, so the peeked entry is the worst kept
    /// rank. A rank gets in while the queue is below limit, or when its (score, negative length)
    /// tuple beats the worst. A ties-losing rank is rejected.
    /// </summary>
    internal static bool CanAdmitRank(int limit, PriorityQueue<PaletteMemberHit, (int, int)> best, (int rank, int lengthCost) rank)
    {
        if (best.Count < limit)
        {
            return true;
        }
        if (best.TryPeek(out _, out (int, int) worst))
        {
            return rank.CompareTo(worst) > 0;
        }
        return false;
    }

    internal static void ScanRange
    (
        PaletteMember[] members,
        PaletteUsage usage,
        FSharpValueOption<int[]> candidates,
        bool collect,
        FSharpFunc<PaletteMember, bool> accept,
        ParsedQuery query,
        int limit,
        CancellationToken ct,
        ConcurrentBag<PaletteMemberHit> survivors,
        ConcurrentBag<(int from, int[] indices)> matchedIndices,
        StrongBox<int> matched,
        FSharpValueOption<(FuzzyQuery query, int headroom)> fuzzy,
        int from,
        int until
    )
    {
        PriorityQueue<PaletteMemberHit, (int, int)> best = new();
        List<int>? indices = collect ? new List<int>() : null;
        int count = 0;
        for (int i = from; i <= until - 1; i++)
        {
            // Checks for cancellation only every 4096 indices, to keep the per-item loop cheap.
            if (i % 4096 == 0)
            {
                ct.ThrowIfCancellationRequested();
            }
            int index = candidates.IsValueSome ? candidates.Item[i] : i;
            PaletteMember item = members[index];
            bool isMatch = false;
            if (accept.Invoke(item))
            {
                if (fuzzy.IsValueSome)
                {
                    (FuzzyQuery fuzzyQuery, int headroom) = fuzzy.Item;
                    FSharpValueOption<int> termScore = FuzzyScore.termScore(fuzzyQuery, item.memberName);
                    if (termScore.IsValueSome)
                    {
                        int usageBonus = bonus(usage, item);
                        // Full fuzzy scoring runs only when the term score plus headroom could
                        // still beat the worst kept hit. The bound is paired with the negated name
                        // length, so among equal scores the shorter name wins.
                        if (CanAdmitRank(limit, best, (usageBonus + termScore.Item + headroom, -item.memberName.Length)))
                        {
                            pushRankAndDiscardWorst(limit, best, item, usageBonus + FuzzyScore.scoreFrom(fuzzyQuery, item.memberName, termScore.Item));
                        }
                        // Even a member that fails to enter the top-limit queue still counts as
                        // matched, so the total and the collected indices cover every match, not
                        // just those kept.
                        isMatch = true;
                    }
                }
                else if (rankScore(usage, query, item) is { IsValueSome: true } rank)
                {
                    pushRankAndDiscardWorst(limit, best, item, rank.Item);
                    isMatch = true;
                }
            }
            if (isMatch)
            {
                count++;
                if (collect)
                {
                    indices!.Add(index);
                }
            }
        }
        // Only this range's surviving top hits are passed on, so the shared bag holds at most
        // limit hits per range.
        using var enumerator = best.UnorderedItems.GetEnumerator();
        while (enumerator.MoveNext())
        {
            survivors.Add(enumerator.Current.Element);
        }
        if (collect)
        {
            matchedIndices.Add((from, indices!.ToArray()));
        }
        // Ranges run at once, so their counts are added atomically to the shared total.
        Interlocked.Add(ref matched.Value, count);
    }
}
