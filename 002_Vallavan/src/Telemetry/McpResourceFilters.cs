using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Resources;

namespace Telemetry;

/// <summary>
/// Values behind McpResourceCaching and McpCacheHintFilter, built once on first use: the static
/// resources (whose content does not change while the server runs: the tool guide, its sections,
/// the tool-input enumerations and the vocabulary), how long answers may be cached, and the three
/// cache-hint filters.
/// </summary>
internal static class McpResourceFilters
{
    internal static readonly FSharpList<string> PathSegments =
        ListModule.OfArray(new[] { McpResourceConstants.ToolGuide, McpResourceConstants.ToolGuideSection, McpResourceConstants.ToolInputEnumerations, McpResourceConstants.Vocabulary });

    internal static readonly FSharpSet<string> ExcludedNames = SetModule.OfList(PathSegments);

    internal static readonly McpMetadata.ResourceInfo[] ResourceInfos =
        McpMetadata.Resources.Where(McpResourceCaching.StaticResourceMatcher.Instance.Invoke).ToArray();

    internal static readonly string[] ResourceUris = ResourceInfos.Select(r => r.Uri).ToArray();

    internal static readonly FSharpSet<string> ReservedNames = SetModule.OfArray(ResourceUris);

    internal static readonly int ResourceCount = ResourceInfos.Length;

    internal static readonly TimeSpan CacheDuration = TimeSpan.FromHours(1.0);

    internal static readonly McpRequestFilter<ReadResourceRequestParams, ReadResourceResult> ReadResourceFilter =
        McpCacheHintFilter.ReadResourceFilterFactory.Invoke;

    internal static readonly McpRequestFilter<ListResourcesRequestParams, ListResourcesResult> ListResourcesFilter =
        McpCacheHintFilter.ListResourcesFilterFactory.Invoke;

    internal static readonly McpRequestFilter<ListToolsRequestParams, ListToolsResult> ListToolsFilter =
        McpCacheHintFilter.ListToolsFilterFactory.Invoke;
}
