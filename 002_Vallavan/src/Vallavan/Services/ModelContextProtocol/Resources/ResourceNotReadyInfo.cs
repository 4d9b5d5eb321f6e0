using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Resources;

/// <summary>
/// The <c>not_ready</c> envelope a workspace-backed resource answers with while no snapshot is
/// there: status, message, the resource to poll, and the load error when there is one.
/// </summary>
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ResourceNotReadyInfo
{
    public ResourceNotReadyInfo(ReadinessStatus status, string message, string revealCommand, FSharpOption<string> brief)
    {
        Status = status;
        Message = message;
        RevealCommand = revealCommand;
        Brief = brief;
    }

    [Description("Readiness of the workspace: 'loading' or 'failed'.")]
    [JsonPropertyOrder(0), JsonPropertyName("status")]
    public ReadinessStatus Status { get; }

    [Description("Why the resource cannot be served yet, and what to do.")]
    [JsonPropertyOrder(1), JsonPropertyName("message")]
    public string Message { get; }

    [Description("The resource to poll until the workspace is ready.")]
    [JsonPropertyOrder(2), JsonPropertyName("pollUri")]
    public string RevealCommand { get; }

    [Description("The load error. Present only when status is 'failed'.")]
    [JsonPropertyOrder(3), JsonPropertyName("error")]
    public FSharpOption<string> Brief { get; }
}
