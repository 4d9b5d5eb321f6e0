/*
 * Checks fuzzy matching: every query term must match in order, consecutive and word-start matches
 * score higher, and positions plus a split score stay consistent with the full score.
 */
using Vallavan.Basis;

namespace Vallavan.Tests.Basis;

public class FuzzyScoreTests
{
    /// <summary>
    /// Turns the F# value option into a nullable int; null means no match.
    /// </summary>
    static int? Score(string query, string candidate)
    {
        var score = FuzzyScore.score(FuzzyQuery.Parse(query), candidate);
        return score.IsValueSome ? score.Item : null;
    }

    [Fact]
    public void Matches_need_every_term_in_order_and_rank_word_starts_above_scattered_letters()
    {
        Assert.Null(Score("xyz", "fooBar"));
        Assert.Null(Score("fb zz", "fooBar"));
        Assert.NotNull(Score("FB", "fooBar"));
        // "fb" at the word starts f and B of fooBar outranks the same letters scattered through
        // xfxxxbxx.
        Assert.True(Score("fb", "fooBar") > Score("fb", "xfxxxbxx"));
        Assert.True(Score("customer", "Customer") > Score("customer", "CustomerLedgerEntry"));
        Assert.True(Score("cust ledger", "Cust. Ledger Entry") > Score("cust ledger", "Customer Entry Ledger Entry"));
    }

    [Fact]
    public void Positions_mark_the_matched_characters_and_the_split_score_adds_up()
    {
        var query = FuzzyQuery.Parse("fo ba");
        // Positions cover both terms: "fo" at 0 and 1, and "ba" at 3 and 4, matching B without
        // regard to case.
        Assert.Equal([0, 1, 3, 4], FuzzyScore.positions(query, "fooBar"));
        Assert.Empty(FuzzyScore.positions(query, "qux"));

        var termScore = FuzzyScore.termScore(query, "fooBar").Item;
        // Finishing from termScore must equal the one-step score and stay within termScore plus
        // headroom.
        var full = FuzzyScore.scoreFrom(query, "fooBar", termScore);
        Assert.Equal(Score("fo ba", "fooBar"), full);
        Assert.True(full <= termScore + FuzzyScore.headroom(query));
        Assert.True(FuzzyQuery.Parse("   ").IsEmpty);
    }
}
