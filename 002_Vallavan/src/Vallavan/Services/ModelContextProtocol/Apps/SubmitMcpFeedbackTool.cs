using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol.Server;
using Serilog;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using static Vallavan.Services.ModelContextProtocol.Data.McpData;

namespace Vallavan.Services.ModelContextProtocol.Apps;

/// <summary>
/// Tool that forwards user-authored feedback to the feedback service, throttled before any network
/// call is made.
/// </summary>
[McpServerToolType]
public sealed class SubmitMcpFeedbackTool
{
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
        // Cancellation before registering means a cancelled call never uses up a throttle slot.
        ct.ThrowIfCancellationRequested();

        // Registration happens before sending, so a submission that later fails to send has still
        // been counted against the rate limit and duplicate check.
        var fingerprint = throttle.Register(request);
        if (fingerprint.IsError)
            return Result<string>.NewError(fingerprint.ErrorValue);

        // The envelope carries the fingerprint produced by the throttle together with the licence
        // hash, so both travel with every accepted submission.
        var envelope = new FeedbackEnvelope(request, fingerprint.ResultValue, license.LicenceHash);

        // A send error is returned as a result value rather than thrown, and nothing is logged for
        // it here.
        var ack = await sender.Send(envelope, ct);
        if (ack.IsError)
            return Result<string>.NewError(ack.ErrorValue);

        logger.Information(
            "MCP App 'submit_mcp_feedback' sent ({Kind}/{Sentiment}) -> feedback service says {Status}. {Message}",
            envelope.Feedback.Feedback.Kind,
            envelope.Feedback.Feedback.Sentiment,
            ack.ResultValue.Status,
            ack.ResultValue.Message);

        // The service's message is appended only when non-empty, so an empty message leaves the
        // summary at just the status.
        var summary =
            string.IsNullOrEmpty(ack.ResultValue.Message)
                ? $"Feedback submitted (feedback service: {ack.ResultValue.Status})."
                : $"Feedback submitted (feedback service: {ack.ResultValue.Status}): {ack.ResultValue.Message}";

        return admit(summary);
    }
}
