using System.Linq;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.ModelContextProtocol.Data;

public static partial class McpPagination
{
    /// <summary>The page of items: offset items skipped, then at most limit taken.</summary>
    public static FSharpList<T> apply<T>(int limit, int offset, FSharpList<T> items) =>
        ListModule.OfSeq(items.Skip(offset).Take(limit));

    /// <summary>The metadata of a page of a result set of totalCount items; more remain past offset + limit.</summary>
    public static PageResult result(int totalCount, int limit, int offset) =>
        new PageResult(totalCount, limit, offset, (long)offset + limit < totalCount);

    /// <summary>The metadata of a result served whole: one page holding every item.</summary>
    public static PageResult unpaged(int totalCount) =>
        new PageResult(totalCount, totalCount, 0, false);
}
