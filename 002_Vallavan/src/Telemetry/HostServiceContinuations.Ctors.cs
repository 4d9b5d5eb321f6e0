/*
 * Holds the constructors of the closure objects that make up the MCP host service's start and stop
 * workflows. Each constructor only stores the McpHostService, the port where the step needs it,
 * and for a bind or try step the F# async computation the step goes on from. The constructors
 * check nothing and run no side effect, so all the work happens when the closures are invoked.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol;

namespace Telemetry;

/// <summary>The constructors of the MCP host service's start/stop closures: each captures what its step reads.</summary>
internal static partial class HostServiceContinuations
{
	internal sealed partial class StartAsyncBody
	{
		/// <summary>
		/// The ushort type already limits the port to 0 through 65535; no other check is made here.
		/// </summary>
		internal StartAsyncBody(McpHostService service, ushort port) { this.service = service; this.port = port; }
	}
	internal sealed partial class StartUsingWrapper
	{
		internal StartUsingWrapper(McpHostService service, ushort port) { this.service = service; this.port = port; }
	}
	internal sealed partial class StartBindStep
	{
		/// <summary>
		/// The computation is kept unstarted; only the step's own invocation runs it.
		/// </summary>
		internal StartBindStep(McpHostService service, ushort port, FSharpAsync<IDisposable> computation) { this.service = service; this.port = port; this.computation = computation; }
	}
	internal sealed partial class AcquireLockStep
	{
		/// <summary>
		/// Captures the same service and port that the later start steps receive.
		/// </summary>
		internal AcquireLockStep(McpHostService service, ushort port) { this.service = service; this.port = port; }
	}
	internal sealed partial class StopFailureHandler
	{
		/// <summary>
		/// Needs only the service, with no port, as do all the stop steps below.
		/// </summary>
		internal StopFailureHandler(McpHostService service) { this.service = service; }
	}
	internal sealed partial class StartTryWithStep
	{
		/// <summary>
		/// Holds the Unit computation that this step guards.
		/// </summary>
		internal StartTryWithStep(McpHostService service, FSharpAsync<Unit> computation) { this.service = service; this.computation = computation; }
	}
	internal sealed partial class StartHttpServerStep
	{
		internal StartHttpServerStep(McpHostService service, ushort port) { this.service = service; this.port = port; }
	}
	internal sealed partial class MarkStartedStep
	{
		internal MarkStartedStep(McpHostService service, ushort port) { this.service = service; this.port = port; }
	}
	internal sealed partial class BindStartedAppStep
	{
		/// <summary>
		/// The computation yields the WebApplication that this step goes on with.
		/// </summary>
		internal BindStartedAppStep(McpHostService service, ushort port, FSharpAsync<WebApplication> computation) { this.service = service; this.port = port; this.computation = computation; }
	}
	internal sealed partial class StopAsyncBody
	{
		internal StopAsyncBody(McpHostService service) { this.service = service; }
	}
	internal sealed partial class StopUsingWrapper
	{
		internal StopUsingWrapper(McpHostService service) { this.service = service; }
	}
	internal sealed partial class StopBindStep
	{
		/// <summary>
		/// Like StartBindStep but without a port, because stopping does not depend on it.
		/// </summary>
		internal StopBindStep(McpHostService service, FSharpAsync<IDisposable> computation) { this.service = service; this.computation = computation; }
	}
	internal sealed partial class AcquireStopLockStep
	{
		internal AcquireStopLockStep(McpHostService service) { this.service = service; }
	}
	internal sealed partial class StopFinallyStep
	{
		/// <summary>
		/// Holds the Unit computation that this finally step wraps.
		/// </summary>
		internal StopFinallyStep(McpHostService service, FSharpAsync<Unit> computation) { this.service = service; this.computation = computation; }
	}
	internal sealed partial class DrainTimeoutHandler
	{
		internal DrainTimeoutHandler(McpHostService service) { this.service = service; }
	}
	internal sealed partial class DrainTryWithStep
	{
		/// <summary>
		/// Holds the computation that this drain step guards.
		/// </summary>
		internal DrainTryWithStep(McpHostService service, FSharpAsync<Unit> computation) { this.service = service; this.computation = computation; }
	}
	internal sealed partial class DrainBody
	{
		internal DrainBody(McpHostService service) { this.service = service; }
	}
	internal sealed partial class DrainCancellationStep
	{
		internal DrainCancellationStep(McpHostService service) { this.service = service; }
	}
	internal sealed partial class ShutdownStep
	{
		internal ShutdownStep(McpHostService service) { this.service = service; }
	}
	internal sealed partial class DisposeAppStep
	{
		internal DisposeAppStep(McpHostService service) { this.service = service; }
	}
	internal sealed partial class ResetStateStep
	{
		internal ResetStateStep(McpHostService service) { this.service = service; }
	}
	internal sealed partial class StopAsTaskAdapter
	{
		/// <summary>
		/// Captures only the service that the stop workflow acts on.
		/// </summary>
		internal StopAsTaskAdapter(McpHostService service) { this.service = service; }
	}
}
