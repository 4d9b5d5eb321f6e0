using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Tests.Mcp;

/// Every paging tool resolves the caller's optional limit and offset through McpPagination: the
/// limit lands in 1..500 (the default too), a missing or negative offset is 0.
public class McpPaginationTests
{
    [Theory]
    [InlineData(null, null, 1000, 500, 0)]
    [InlineData(0, -5, 200, 1, 0)]
    [InlineData(501, null, 200, 500, 0)]
    [InlineData(50, 10, 200, 50, 10)]
    public void LimitIsClampedAndOffsetNeverNegative(int? limit, int? offset, int defaultLimit, int expectedLimit, int expectedOffset)
    {
        var options = FSharpOption<McpPagination.PageOptions>.Some(new McpPagination.PageOptions(
            limit.HasValue ? FSharpOption<int>.Some(limit.Value) : null,
            offset.HasValue ? FSharpOption<int>.Some(offset.Value) : null));

        var range = McpPagination.resolveWith(defaultLimit, options);

        Assert.Equal(expectedLimit, range.Limit);
        Assert.Equal(expectedOffset, range.Offset);
    }
}
