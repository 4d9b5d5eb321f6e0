/*
 * Builds the list_resources answer by reflection over this assembly: every public method of a
 * resource type that carries a resource attribute with a URI template becomes one entry, and the
 * entries are sorted by URI.
 */
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>MCP Data Transfer Objects for the list_resources tool.</summary>
[RequireQualifiedAccess]
public static class ListResourcesMcpData
{
  [Description("An MCP resource: its URI (or URI template), name, title, description and MIME type.")]
  public sealed record ResourceEntry(
    [property: JsonPropertyName("uri")] string Uri,
    [property: JsonPropertyName("name")] string Name,
    [property: JsonPropertyName("title")] string Title,
    [property: JsonPropertyName("description")] string Description,
    [property: JsonPropertyName("mimeType")] string MimeType);

  [Description("The MCP resources the server offers, ordered by URI.")]
  public sealed record ListResourcesResult(
    [property: JsonPropertyName("resources")] FSharpList<ResourceEntry> Resources,
    [property: JsonPropertyName("count")] int Count);

  /// <summary>
  /// Every resource method of this assembly's resource types (the same attributes the SDK
  /// registers them by), ordered by URI.
  /// </summary>
  public static McpData.Result<ListResourcesResult> fetch()
  {
    var entries = typeof(ListResourcesMcpData).Assembly.GetTypes()
      .Where(t => t.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerResourceTypeAttribute>() != null)
      .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static))
      .Select(m => (m, a: m.GetCustomAttribute<global::ModelContextProtocol.Server.McpServerResourceAttribute>()))
      .Where(p => p.a?.UriTemplate != null)
      .Select(p => new ResourceEntry(
        p.a.UriTemplate,
        p.a.Name ?? p.m.Name,
        p.a.Title ?? p.a.Name ?? p.m.Name,
        p.m.GetCustomAttribute<DescriptionAttribute>()?.Description ?? "",
        p.a.MimeType))
      .OrderBy(e => e.Uri, System.StringComparer.Ordinal)
      .ToList();
    // The count is the length of the same list the answer carries.
    return McpData.Result<ListResourcesResult>.NewSuccess(new ListResourcesResult(ListModule.OfSeq(entries), entries.Count));
  }
}
