/*
 * Declares the request and answer records of read_resource; the attributes fix the JSON names and
 * field order and supply the descriptions shown to clients of the tool.
 */
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>MCP tool data definitions for read_resource.</summary>
[RequireQualifiedAccess]
public static class ReadResourceMcpData
{
  /// <summary>
  /// The parameter is named uri in lowercase, unlike the answer's Uri, but both serialize as "uri".
  /// </summary>
  [Description("Request to read an MCP resource by its URI.")]
  public sealed record Request(
    [property: Description("URI of the resource to read, e.g. 'mcp://tools/guide' or 'mcp://workspace/diagnostics/detail/errors'. Call list_resources to discover the URIs."),
     JsonPropertyName("uri"), JsonPropertyOrder(0)] string uri);

  [Description("The content of an MCP resource.")]
  public sealed record ReadResourceResult(
    [property: Description("The URI that was read."), JsonPropertyName("uri"), JsonPropertyOrder(0)] string Uri,
    [property: Description("MIME type of the content."), JsonPropertyName("mimeType"), JsonPropertyOrder(1)] string MimeType,
    [property: Description("The resource's text."), JsonPropertyName("text"), JsonPropertyOrder(2)] string Text);
}
