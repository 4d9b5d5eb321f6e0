namespace Vallavan.Services.WorkspaceQuery;

public static partial class PaletteMemberSearch
{
    /// <summary>The usage bonus of a member's object plus the member's own nearness bonus.</summary>
    internal static int bonus(PaletteUsage usage, PaletteMember item) => usage.Bonus(item.symbolNode.Symbol) + item.nearBonus;

    /// <summary>
    /// Keeps the hit among the best <paramref name="limit"/>: while the heap has room it goes in; once
    /// full, it replaces the worst only when it ranks above it (higher score, then shorter name).
    /// </summary>
    internal static void pushRankAndDiscardWorst(int limit, PriorityQueue<PaletteMemberHit, (int, int)> best, PaletteMember item, int score)
    {
        var rank = (score, -item.memberName.Length);
        if (limit <= 0 || !CanAdmitRank(limit, best, rank)) return;
        if (best.Count < limit) best.Enqueue(new PaletteMemberHit(item, score), rank);
        else best.DequeueEnqueue(new PaletteMemberHit(item, score), rank);
    }
}
