/*
 * Checks that feedback about a tool the server does not offer is refused as an invalid request,
 * and that the refusal leaves the throttle untouched. The tool gets a throttle, a licence provider
 * with no hash and no features, and a logger that writes nothing. A second request about a known
 * tool then passes the same throttle.
 */
using Microsoft.FSharp.Core;
using Vallavan.License;
using Vallavan.Services.ModelContextProtocol.Apps;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

public class SubmitMcpFeedbackToolTests
{
    /// <summary>
    /// Builds a succeeded-outcome feedback request about the given subject, with fixed texts and
    /// every other field left empty.
    /// </summary>
    static SubmitMcpFeedbackRequest about(McpFeedbackSubjectKind kind, string name) =>
        new(kind, name, McpFeedbackOutcome.Succeeded, "find a table", "worked", null, null, null, null, null, null, null, null, null);

    /// Feedback about a tool this server does not offer is refused as an invalid request, before the
    /// throttle counts it or anything is sent.
    [Fact]
    public async Task Feedback_about_an_unknown_tool_is_refused_before_sending()
    {
        // No licence hash, and every feature reported as disabled.
        var licence = new McpLicenseProvider(
            FuncConvert.FromFunc<Unit, FSharpOption<string>>(_ => null), FuncConvert.FromFunc<PrismFeature, bool>(_ => false));
        var throttle = new FeedbackThrottle(TimeProvider.System);
        var tool = new SubmitMcpFeedbackTool(throttle, null, licence, Serilog.Core.Logger.None);

        var refused = (McpData.Result<string>.Failure)await tool.SubmitFeedbackAsync(about(McpFeedbackSubjectKind.Tool, "no_such_tool"), default);

        // The failure details name the unknown tool.
        Assert.Contains("no_such_tool", refused.errorDetails.Value);
        // The same throttle still accepts a request about a known tool, so the refused call left
        // no record in it.
        Assert.True(((IFeedbackThrottle)throttle).CheckAndRecord(about(McpFeedbackSubjectKind.Tool, "find_symbols")).IsOk);
    }
}
