/*
 * Holds one shared tracer and a mutable trace depth counter, both set up once when the class is
 * first used.
 */
using System.Diagnostics;

using Vallavan.Basis;

namespace AgentRuntime
{
	internal static class TraceHolder
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly ATrace Tracer;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int TraceDepth;

		static TraceHolder()
		{
			Tracer = new ATrace(PrismActivitySources.activitySource, "CliWrapEx");
			// The result is discarded, so only the constructor's effects matter here.
			_ = new Trace<Vallavan.Basis.CliWrapEx.ProcessStartupDetector>(PrismActivitySources.activitySource);
		}
	}
}
