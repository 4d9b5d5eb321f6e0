using Microsoft.FSharp.Core;

#nullable enable

namespace Vallavan.Services.ModelContextProtocol.Data;

public static partial class McpPagination
{
    /// <summary>
    /// Orders page results field by field in declaration order: total count, limit, offset, then
    /// hasMore (false before true); the first difference decides.
    /// </summary>
    internal static int CompareResults(PageResult @this, PageResult obj, Unit? unitVar)
    {
        int num = Sign(@this.totalCountValue, obj.totalCountValue);
        if (num != 0) return num;
        num = Sign(@this.limitValue, obj.limitValue);
        if (num != 0) return num;
        num = Sign(@this.offsetValue, obj.offsetValue);
        if (num != 0) return num;
        return (@this.hasMoreValue ? 1 : 0) - (obj.hasMoreValue ? 1 : 0);
    }

    /// <summary>
    /// The structural form: a null other sorts before this instance, as in CompareTo(PageResult).
    /// All fields are plain values, so the comparer passed to the structural CompareTo has no part.
    /// </summary>
    internal static int CompareResultsWith(PageResult @this, object obj, PageResult objTyped, Unit? unitVar)
    {
        return objTyped == null ? 1 : CompareResults(@this, objTyped, unitVar);
    }

    private static int Sign(int left, int right) => (left > right ? 1 : 0) - (left < right ? 1 : 0);
}
