using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol;

/// <summary>
/// A tool error result that carries the failure arm of the result envelope, built outside the
/// tool body (by the readiness gate, input validation and the exception filter):
/// <c>{"result": {"kind": "failure", ...}}</c> as structured content and as its text.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpFailureEnvelope
{
    public static CallToolResult buildDetailed(McpErrorModule.Retry retry, McpError error, string details)
    {
        McpData.Result<object> failure =
            McpErrorModule.failureDetailed<object>(retry, FSharpOption<string>.Some(details), error);
        var wrapper = new JsonObject { ["result"] = JsonSerializer.SerializeToNode(failure, McpExceptionFilter.serializerOptions) };
        return new CallToolResult
        {
            IsError = true,
            StructuredContent = JsonSerializer.SerializeToElement<JsonNode>(wrapper, McpExceptionFilter.serializerOptions),
            Content = [new TextContentBlock { Text = wrapper.ToJsonString(McpExceptionFilter.serializerOptions) }],
        };
    }

    /// <summary>A failure that the identical call cannot get past.</summary>
    public static CallToolResult build(McpError error, string details) =>
        buildDetailed(new McpErrorModule.Retry(true, null, null), error, details);
}
