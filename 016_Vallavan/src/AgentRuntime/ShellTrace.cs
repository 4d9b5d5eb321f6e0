/*
 * Holds a shared tracer on the common activity source named "Shell", plus a counter.
 */
using Vallavan.Basis;

namespace AgentRuntime;

internal static class ShellTrace {
  internal static readonly ATrace Tracer = new(PrismActivitySources.activitySource, "Shell");
  internal static int ActiveCount;
}
