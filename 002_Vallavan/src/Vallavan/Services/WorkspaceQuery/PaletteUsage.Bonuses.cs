namespace Vallavan.Services.WorkspaceQuery;

using Vallavan.Index.Symbol;

public sealed partial class PaletteObjectHit
{
    public ObjectSymbolIndexNode Node => this.ObjectNode;
}

public sealed partial class PaletteUsage
{
    /// <summary>How far the static values are set: 2 once every bonus below is set.</summary>
    internal static int InitializedCount;

    /// <summary>A bookmarked symbol earns the most, a recently opened one less the older it is, and no
    /// symbol's total passes <see cref="maxBonus"/>, so usage orders equal matches without outranking a better one.</summary>
    static PaletteUsage()
    {
        bookmarkBonus = 40;
        recentBonus = 30;
        maxBonus = 60;
        System.Threading.Volatile.Write(ref InitializedCount, 2);
    }
}
