/*
 * Exposes an MCP tool that forwards one user-written feedback submission to a feedback sender. The
 * request first passes subject validation, then the throttle, and only after both is it packed
 * into a Feedback record. That record holds the product name and version, the formatted payload,
 * an optional email and the licence hash. Either check's failure returns an InvalidRequest error
 * result and nothing is sent. A completed send is logged by subject kind and outcome, and the tool
 * answers with a fixed success message.
 */
using System.Collections.Immutable;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Server;
using Microsoft.FSharp.Control;
using Serilog;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Apps;

/// <summary>
/// Marks the class so the ModelContextProtocol server library can discover its tool methods.
/// </summary>
[McpServerToolType]
public sealed class SubmitMcpFeedbackTool
{
    /// <summary>
    /// The four dependencies are set once by the constructor and never reassigned.
    /// </summary>
    private readonly IFeedbackThrottle throttle;
    private readonly IFeedbackSender sender;
    private readonly McpLicenseProvider license;
    private readonly ILogger logger;

    public SubmitMcpFeedbackTool(IFeedbackThrottle throttle, IFeedbackSender sender, McpLicenseProvider license, ILogger logger)
    {
        this.throttle = throttle;
        this.sender = sender;
        this.license = license;
        this.logger = logger;
    }

    /// <summary>
    /// Not idempotent and open-world, since each accepted call goes through the throttle and sends
    /// to an outside service.
    /// </summary>
    [McpServerTool(Name = "submit_mcp_feedback",
                   IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMy41IDJDMi4xMTkyOSAyIDEgMy4xMTkyOSAxIDQuNVY5LjVDMSAxMC44ODA3IDIuMTE5MjkgMTIgMy41IDEySDRWMTMuOTQyMkM0IDE0Ljc4NDIgNC45OTE2OCAxNS4yMzQyIDUuNjI1MzMgMTQuNjc5N0w4LjY4Nzg3IDEySDEyLjVDMTMuODgwNyAxMiAxNSAxMC44ODA3IDE1IDkuNVY0LjVDMTUgMy4xMTkyOSAxMy44ODA3IDIgMTIuNSAySDMuNVoiIGZpbGw9IiM5MkMzNTMiLz48L3N2Zz4=",
                   Destructive = false,
                   Idempotent = false,
                   OpenWorld = true,
                   ReadOnly = false)]
    [Description(
        "Submits one piece of qualitative feedback about a Prism MCP tool, resource, or the server overall. " +
        "Call this only after the user has explicitly authored feedback — either by filling in the Prism MCP Feedback App (preferred), or by stating in chat that they want feedback sent (including in response to an offer). Do NOT call autonomously, in a loop, or to log agent-side observations. " +
        "When a problem with the Prism MCP server is being reported, you MAY offer to include a short tail of the server log (its path is in the 'context' field's description) in 'context', but read or attach it only after the user has explicitly agreed in this turn. " +
        "Submissions are rate-limited per server session and identical resubmissions are suppressed. " +
        "Feedback is sent to Vallavan's feedback service with the active licence's hash. " +
        "Write the feedback in English, translating what the user wrote; quote error text, code and log lines verbatim.")]
    public async Task<Result<string>> SubmitFeedbackAsync(SubmitMcpFeedbackRequest request, CancellationToken ct)
    {
        // An already-cancelled call throws before any validation or throttle bookkeeping happens.
        ct.ThrowIfCancellationRequested();

        // The subject must name a tool or resource of this server.
        var subject = SubmitMcpFeedbackHelpers.validateSubject(request.SubjectKind, request.SubjectName);
        // Returning here means a request with a bad subject never reaches the throttle, so it is
        // never recorded there.
        if (subject.IsError)
            return McpErrorModule.failureWith<string>(subject.ErrorValue, McpError.InvalidRequest);

        // Runs only after the subject is valid, and before anything is sent.
        var registered = throttle.CheckAndRecord(request);
        if (registered.IsError)
            return McpErrorModule.failureWith<string>(registered.ErrorValue, McpError.InvalidRequest);

        // The feedback carries the licence hash, so it travels with every accepted submission.
        var feedback = new Feedback.Feedback(
            PrismEnv.ProductName, PrismEnv.ProductVersion, SubmitMcpFeedbackHelpers.formatPayload(request),
            ImmutableArray<byte>.Empty, null, ImmutableArray<byte>.Empty, ImmutableArray<byte>.Empty,
            request.Email?.Value, license.LicenseHash?.Value);

        // A failed send throws; the exception filter turns it into the tool's error result.
        await FSharpAsync.StartAsTask(sender.SendAsync(feedback), null, ct);

        // Logs only the subject kind and outcome, not the payload text or the email.
        logger.Information(
            "MCP App 'submit_mcp_feedback' sent ({Kind}/{Outcome}) -> feedback service says ok.",
            request.SubjectKind,
            request.Outcome);

        // Reached only when SendAsync completed without throwing.
        return Result<string>.NewSuccess("Feedback submitted (feedback service: ok).");
    }
}
