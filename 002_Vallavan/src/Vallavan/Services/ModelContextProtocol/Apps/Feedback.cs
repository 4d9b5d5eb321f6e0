/*
 * Declares the contracts and wire enums for feedback that an MCP agent submits. IFeedbackThrottle
 * checks a SubmitMcpFeedbackRequest and returns Ok or an Error string, and IFeedbackSender
 * delivers a Feedback value as an F# async computation. Four enums fix the exact JSON strings that
 * each categorical feedback field accepts.
 */
namespace Vallavan.Services.ModelContextProtocol.Apps;

using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

public interface IFeedbackSender {
    /// <summary>
    /// Returns an F# Async, which only describes the work. Nothing is sent until the caller runs
    /// it, for example with Async.RunSynchronously or Async.StartAsTask.
    /// </summary>
    FSharpAsync<Unit> SendAsync(Services.Feedback.Feedback feedback);
}

public interface IFeedbackThrottle {
    /// <summary>
    /// Ok carries Unit and Error carries a string, so a rejection hands back only its message.
    /// </summary>
    FSharpResult<Unit, string> CheckAndRecord(SubmitMcpFeedbackRequest request);
    void ResetForTesting();
}

[Description("What a piece of feedback is about.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpFeedbackSubjectKind {
    [Description("A named MCP tool.")]
    [JsonStringEnumMemberName("tool")]
    Tool,
    [Description("A named MCP resource.")]
    [JsonStringEnumMemberName("resource")]
    Resource,
    [Description("The server as a whole, rather than one tool or resource.")]
    [JsonStringEnumMemberName("server")]
    Server,
}

[Description("The kind of AL project the agent is working in.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpFeedbackExtensionTarget {
    [Description("An extension built for the developer's own organisation.")]
    [JsonStringEnumMemberName("Internal")]
    Internal,
    [Description("A per-tenant extension.")]
    [JsonStringEnumMemberName("PTE")]
    PerTenantExtension,
    [Description("An extension published to AppSource.")]
    [JsonStringEnumMemberName("AppSource")]
    AppSource,
    [Description("An on-premises deployment.")]
    [JsonStringEnumMemberName("OnPrem")]
    OnPrem,
    [Description("Anything the other members do not cover.")]
    [JsonStringEnumMemberName("Other")]
    Other,
}

[Description("How well the tool or resource description supported tool selection.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpFeedbackDescriptionClarity {
    [Description("The description said what the tool does and when to reach for it.")]
    [JsonStringEnumMemberName("clear")]
    Clear,
    [Description("The description was open to more than one reading.")]
    [JsonStringEnumMemberName("ambiguous")]
    Ambiguous,
    [Description("The description omitted something needed to select or shape the call.")]
    [JsonStringEnumMemberName("missing")]
    Missing,
    [Description("Description quality did not bear on this attempt.")]
    [JsonStringEnumMemberName("na")]
    NotApplicable,
}

[Description("How the agent's attempt ended.")]
[JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
public enum McpFeedbackOutcome {
    [Description("The attempt achieved what the user asked for.")]
    [JsonStringEnumMemberName("succeeded")]
    Succeeded,
    [Description("The attempt succeeded, but only after the agent corrected a first call.")]
    [JsonStringEnumMemberName("succeeded_with_correction")]
    SucceededWithCorrection,
    [Description("Prism returned wrong or missing data.")]
    [JsonStringEnumMemberName("failed_prism")]
    FailedPrism,
    [Description("The agent misused a correct response.")]
    [JsonStringEnumMemberName("failed_agent")]
    FailedAgent,
    [Description("The agent did not attempt the call.")]
    [JsonStringEnumMemberName("did_not_try")]
    DidNotTry,
}
