/*
 * Pairs an object node from the symbol index with a score, and keeps a map from integer symbol
 * keys to bonus values. Bonus reads that map and gives zero for any key that is not in it.
 */
namespace Vallavan.Services.WorkspaceQuery;

using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

[Serializable]
public sealed partial class PaletteObjectHit
{
    internal ObjectSymbolIndexNode ObjectNode;
    internal int HitScore;
    public int Score => this.HitScore;
    public ObjectSymbolIndexNode Object => this.ObjectNode;
    public PaletteObjectHit(ObjectSymbolIndexNode @object, int score)
    {
        this.ObjectNode = @object;
        this.HitScore = score;
    }
    public override string ToString()
    {
        return $"PaletteObjectHit {{ Node = {this.Node}, Score = {this.Score}, Object = {this.Object} }}";
    }
}
[Serializable]
public sealed partial class PaletteUsage
{
    public static PaletteUsage None { get; } = new PaletteUsage();
    /// <summary>
    /// Starts empty, so the shared None instance gives 0 for every symbol until entries are added.
    /// </summary>
    internal Dictionary<int, int> bonuses = new Dictionary<int, int>(0);
    internal static int bookmarkBonus;
    internal static int recentBonus;
    internal static int maxBonus;
    public int Bonus(int symbol)
    {
        var bonus = 0;
        // A missing key falls through to 0; for example, Bonus(7) with no entry for 7 returns 0.
        if (this.bonuses.TryGetValue(symbol, out bonus))
        {
            return bonus;
        }
        else
        {
            return 0;
        }
    }
}
