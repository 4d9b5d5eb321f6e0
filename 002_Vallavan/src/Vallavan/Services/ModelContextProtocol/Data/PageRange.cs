using System;
using Microsoft.FSharp.Core;

#nullable enable

/// <summary>
/// The resolved paging window {| Limit; Offset |} that McpPagination.resolveWith hands to the tools:
/// how many items a page holds and how many are skipped before it.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PageRange<TLimit, TOffset>
{
    public TLimit Limit { get; }

    public TOffset Offset { get; }

    public PageRange(TLimit limit, TOffset offset)
    {
        Limit = limit;
        Offset = offset;
    }
}
