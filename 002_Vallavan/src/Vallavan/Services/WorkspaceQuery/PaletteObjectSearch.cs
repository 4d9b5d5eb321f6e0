namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Ranks the objects of the workspace symbol index against a palette query.
/// </summary>
[RequireQualifiedAccess]
public static partial class PaletteObjectSearch
{
	/// <summary>
	/// Earned for matching the requested kind.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal const Int32 TypeMatchBonus = 1000;

	/// <summary>
	/// How well a node fits one match criterion, or none at all.
	/// </summary>
	internal static FSharpValueOption<Int32> matchScore(ParsedQuery query, ObjectSymbolIndexNode node)
	{
		// Only this switch decides a node's match score for the slower variants; the search loop
		// bypasses it for plain fuzzy queries and calls the term scorer directly.
		switch (query)
		{
			case ParsedQuery.Fuzzy fuzzy:
				return FuzzyScore.score(fuzzy.query, node.Name);
			case ParsedQuery.Contains contains:
				return ParsedQueryModule.containsScore(contains.text, node.Name);
			case ParsedQuery.IdName idName:
				return IdNameFilter.accept(idName.filter, node.Id, node.Name) ? FSharpValueOption<Int32>.NewValueSome(0) : FSharpValueOption<Int32>.ValueNone;
			case ParsedQuery.OfType ofType:
			{
				var typed = FSharpValueOption<Int32>.ValueNone;

				// The type bonus applies only when both the kind and the rest of the query match;
				// a wrong kind never earns it.
				if (node.ObjectType == ofType.objectType)
				{
					var restScore = matchScore(ofType.rest, node);

					if (restScore.IsSome)
					{
						typed = FSharpValueOption<Int32>.NewValueSome(restScore.Value + TypeMatchBonus);
					}
				}

				// The whole term ignores the type, so take the better of typed and untyped.
				var untyped = matchScore(ofType.whole, node);

				// With neither result present the node fails the whole criterion, since untyped is
				// then None.
				if (typed.IsNone)
				{
					return untyped;
				}

				if (untyped.IsNone)
				{
					return typed;
				}

				// Taking the larger score means a node of the requested kind gains up to
				// TypeMatchBonus over an untyped match, for example rest 200 plus 1000 gives 1200
				// against an untyped 300.
				return FSharpValueOption<Int32>.NewValueSome(Math.Max(typed.Value, untyped.Value));
			}
			case ParsedQuery.Exact exact:
				// The kind first, then the id, then the name.
				if (node.ObjectType == exact.objectType
					&& (exact.id is null || node.Id.Equals(FSharpValueOption<Int32>.NewValueSome(exact.id.Value)))
					&& (exact.name is null || node.Name.Equals(exact.name.Value, StringComparison.OrdinalIgnoreCase)))
				{
					return FSharpValueOption<Int32>.NewValueSome(0);
				}

				return FSharpValueOption<Int32>.ValueNone;
			// Any other query kind accepts every node with score zero, so only the boost orders
			// them.
			default:
				return FSharpValueOption<Int32>.NewValueSome(0);
		}
	}

	/// <summary>
	/// Context-free ranking of a symbol against the query: match plus boost.
	/// </summary>
	public static FSharpValueOption<Int32> rankScore(WorkspaceSymbolIndex symbols, PaletteUsage usage, ParsedQuery query, ObjectSymbolIndexNode node)
	{
		var match = matchScore(query, node);
		// The boost is added only to a real match; a node that fails the query gets None, never
		// just its boost.
		return match.IsSome ? FSharpValueOption<Int32>.NewValueSome(match.Value + boost(symbols, usage).Invoke(node)) : FSharpValueOption<Int32>.ValueNone;
	}

	/// <summary>
	/// Ranks candidates. <paramref name="candidates"/> is a set of indices into the object nodes;
	/// <c>None</c> scans every node. When <paramref name="collect"/> is <c>true</c> the returned index
	/// list contains every index that was accepted by <paramref name="accept"/> and matched, in scan order.
	/// </summary>
	internal static (FSharpList<PaletteObjectHit> Hits, Int32 Accepted, Int32[] Indices) search(WorkspaceSymbolIndex symbols, PaletteUsage usage, FSharpValueOption<Int32[]> candidates, Boolean collect, FSharpFunc<ObjectSymbolIndexNode, Boolean> accept, ParsedQuery query, Int32 limit, CancellationToken ct)
	{
		// The empty query returns before the scan, so accept is never called and the accepted
		// count is zero.
		if (query.Tag == ParsedQuery.Tags.Empty)
		{
			// The empty query proposes no objects.
			return (FSharpList<PaletteObjectHit>.Empty, 0, System.Array.Empty<Int32>());
		}

		var hits = new List<PaletteObjectHit>();
		var kept = new List<Int32>();
		var nodes = symbols.ObjectNodes;

		FSharpValueOption<FuzzyQuery> fuzzy = query is ParsedQuery.Fuzzy fuzzyQuery
			? FSharpValueOption<FuzzyQuery>.NewValueSome(fuzzyQuery.query)
			: FSharpValueOption<FuzzyQuery>.ValueNone;
		var frecency = boost(symbols, usage);
		Int32 total = candidates.IsSome ? candidates.Value.Length : nodes.Length;

		for (Int32 position = 0; position < total; position++)
		{
			// Cancellation is checked once every 1024 positions to keep the per-node cost low, so
			// a cancelled search may still scan up to 1023 more nodes.
			if (position % 1024 == 0)
			{
				ct.ThrowIfCancellationRequested();
			}

			// Candidate values are used as indices into the object nodes without a check, so each
			// must be within the array's range.
			Int32 index = candidates.IsSome ? candidates.Value[position] : position;
			var node = nodes[index];

			if (!accept.Invoke(node))
			{
				continue;
			}

			// For a fuzzy query this first pass uses the cheaper term score; the full score is
			// computed later, only for hits that survive the floor.
			var match = fuzzy.IsSome
				? FuzzyScore.termScore(fuzzy.Value, node.Name)
				: matchScore(query, node);

			if (match.IsNone)
			{
				continue;
			}

			// Indices are recorded only for matching, accepted nodes, so kept stays in scan order
			// and never holds duplicates unless candidates does.
			if (collect)
			{
				kept.Add(index);
			}

			hits.Add(new PaletteObjectHit(node, match.Value + frecency.Invoke(node)));
		}

		IEnumerable<PaletteObjectHit> survivors = hits;

		if (fuzzy.IsSome)
		{
			// Hits that cannot reach the score of the last place within the limit, even with the
			// query's headroom, are withheld; the rest are rescored.
			var fuzzy2 = fuzzy.Value;
			Int32 headroom = FuzzyScore.headroom(fuzzy2);
			// The floor is the limit-th best preliminary score. For example, with limit 3 and
			// scores 90, 80, 70, 60 the floor is 70, and with headroom 15 the 60 hit still
			// survives.
			Int32 floor = limit > 0 && hits.Count > limit
				? hits.Select(hit => hit.HitScore).OrderByDescending(score => score).ElementAt(limit - 1)
				: Int32.MinValue;

			survivors = hits
				.Where(hit => hit.HitScore + headroom >= floor)
				.Select(hit =>
				{
					Int32 bonus = frecency.Invoke(hit.Node);
					// The boost is taken out before rescoring and added back after, so scoreFrom
					// only ever sees the bare match score.
					return new PaletteObjectHit(hit.Node, bonus + FuzzyScore.scoreFrom(fuzzy2, hit.Node.Name, hit.HitScore - bonus));
				});
		}

		// Take with a limit of zero or less returns no hits, and the comparer's tie-breaks keep
		// the order stable when scores are equal.
		var result = ListModule.OfSeq(survivors
			.OrderBy(hit => hit, Comparer<PaletteObjectHit>.Create(compareHits))
			.Take(limit));

		// The accepted count is the number of hits that matched before the floor and the limit
		// were applied.
		return (result, hits.Count, kept.ToArray());
	}

	/// <summary>
	/// Orders hits by score (highest first), then by shorter name, then by kind, then by id.
	/// </summary>
	private static Int32 compareHits(PaletteObjectHit a, PaletteObjectHit b)
	{
		if (a.HitScore != b.HitScore)
		{
			return b.HitScore.CompareTo(a.HitScore);
		}

		if (a.Node.Name.Length != b.Node.Name.Length)
		{
			return a.Node.Name.Length.CompareTo(b.Node.Name.Length);
		}

		if (a.Node.ObjectType != b.Node.ObjectType)
		{
			return Comparer<ObjectType>.Default.Compare(a.Node.ObjectType, b.Node.ObjectType);
		}

		// A node without an id sorts as if its id were zero.
		Int32 idA = a.Node.Id.IsSome ? a.Node.Id.Value : 0;
		Int32 idB = b.Node.Id.IsSome ? b.Node.Id.Value : 0;
		return idA.CompareTo(idB);
	}

	/// <summary>
	/// The same ranking as <see cref="run"/>, additionally reporting how many hits matched
	/// before the score floor and the limit.
	/// </summary>
	public static (FSharpList<PaletteObjectHit> Hits, Int32 Accepted) runCounted(WorkspaceSymbolIndex symbols, PaletteUsage usage, FSharpFunc<ObjectSymbolIndexNode, Boolean> accept, ParsedQuery query, Int32 limit, CancellationToken ct)
	{
		var (hits, accepted, _) = search(symbols, usage, FSharpValueOption<Int32[]>.ValueNone, false, accept, query, limit, ct);
		return (hits, accepted);
	}

	public static FSharpList<PaletteObjectHit> run(WorkspaceSymbolIndex symbols, PaletteUsage usage, FSharpFunc<ObjectSymbolIndexNode, Boolean> accept, ParsedQuery query, Int32 limit, CancellationToken ct)
	{
		var (hits, _) = runCounted(symbols, usage, accept, query, limit, ct);
		return hits;
	}
}
