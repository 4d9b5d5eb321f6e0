using System;
using System.Threading;
using System.Threading.Tasks;
using ModelContextProtocol;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Progress notifications sent over one call's own MCP transport while a reload is awaited,
/// so a waiting client sees the reload advancing rather than a quiet wire. MCP's spec permits
/// withholding progress (https://modelcontextprotocol.io/specification/2025-11-25), so one lost
/// notification costs a log line and nothing more.
/// </summary>
internal static class ReloadNotifications
{
    /// <summary>
    /// Send one 'notifications/progress'. 'message' travels as the progress update's message;
    /// the progress is reported out of a total of 100.
    /// </summary>
    internal static async Task send(McpServer server, ProgressToken token, double progress, string message, CancellationToken ct)
    {
        // Progress travels as a float out of a fixed total of 100, so callers pass a percentage;
        // 37.5 goes out as 37.5 of 100.
        var parameters = new ProgressNotificationParams
        {
            ProgressToken = token,
            Progress = new ProgressNotificationValue { Progress = (float)progress, Total = 100f, Message = message }
        };
        // Passing ct lets a cancelled call stop the send; sendBestEffort logs that cancellation as
        // a failure too.
        await server.SendNotificationAsync(NotificationMethods.ProgressNotification, parameters, cancellationToken: ct);
    }

    /// <summary>
    /// 'send', but a failure writes a warning to the server's own log and ends there. The failure
    /// never propagates, so the result the call returns cannot be replaced by an error the reload
    /// did not cause.
    /// </summary>
    internal static async Task sendBestEffort(Serilog.ILogger logger, McpServer server, ProgressToken token, double progress, string message, CancellationToken ct)
    {
        // Every exception, cancellation included, is caught here, so awaiting this method never
        // throws.
        try
        {
            await send(server, token, progress, message, ct);
        }
        catch (Exception e)
        {
            // The exception goes into the warning so the lost update can still be traced in the
            // server log.
            logger.Warning(e, "MCP progress notification failed");
        }
    }
}
