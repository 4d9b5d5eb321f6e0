using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol {
  public static partial class McpTelemetryFilters {

    /// <summary>
    /// Runs one tool call through <paramref name="next"/> and records it: the call counter and
    /// duration histogram (tagged by tool name and outcome), the activity's outcome tags, and the
    /// session's usage. An error result counts as ToolError; an exception is classified and
    /// rethrown.
    /// </summary>
    internal static async Task<CallToolResult> RunCallToolAsync
      ( McpTelemetrySession session
      , McpRequestHandler<CallToolRequestParams, CallToolResult> next
      , RequestContext<CallToolRequestParams> ctx
      , CancellationToken ct
      , Unit _
      ) {
      string name = ctx.Params?.Name ?? "(unknown)";
      using Activity activity = startActivity("tool", name);
      long started = Stopwatch.GetTimestamp();
      Outcome outcome = Outcome.Success;
      try {
        CallToolResult result = await next(ctx, ct);
        if (result?.IsError == true)
          outcome = Outcome.ToolError;
        return result;
      }
      catch (Exception ex) {
        outcome = classifyException(ex, ct);
        throw;
      }
      finally {
        double elapsedMs = Stopwatch.GetElapsedTime(started).TotalMilliseconds;
        recordCounter(toolCalls, "tool", name, outcome);
        recordHistogram(toolDuration, "tool", name, outcome, elapsedMs);
        tagActivity(activity, outcome);
        session.RecordTool(name, outcome.Tag != Outcome.Success.Tag, elapsedMs);
      }
    }

    /// <summary>
    /// Runs one resource read through <paramref name="next"/> and records it under the resource's
    /// registered template (not the requested URI), as <see cref="RunCallToolAsync"/> does for tools.
    /// </summary>
    internal static async Task<ReadResourceResult> RunReadResourceAsync
      ( McpTelemetrySession session
      , McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next
      , RequestContext<ReadResourceRequestParams> ctx
      , CancellationToken ct
      , Unit _
      ) {
      string template = resourceTemplateOf(ctx);
      using Activity activity = startActivity("resource", template);
      long started = Stopwatch.GetTimestamp();
      Outcome outcome = Outcome.Success;
      try {
        return await next(ctx, ct);
      }
      catch (Exception ex) {
        outcome = classifyException(ex, ct);
        throw;
      }
      finally {
        double elapsedMs = Stopwatch.GetElapsedTime(started).TotalMilliseconds;
        recordCounter(resourceReads, "resource", template, outcome);
        recordHistogram(resourceDuration, "resource", template, outcome, elapsedMs);
        tagActivity(activity, outcome);
        session.RecordResource(template, outcome.Tag != Outcome.Success.Tag, elapsedMs);
      }
    }
  }
}
