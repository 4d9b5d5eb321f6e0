/*
 * Implements start and stop of an MCP host service as chains of F# async steps, each step a small
 * function object that holds the service and, where needed, the port. Both paths first await
 * service.sync.LockAsync() through a FromContinuations handler and hold the returned releaser with
 * Using, so the status check and every later transition run before that releaser is disposed.
 * Starting sets Starting, awaits the HTTP server and records app, port and Started, or resets to
 * Stopped and rethrows on failure. Stopping sets Stopping, stops the app within drainTimeout,
 * disposes it, resets state in a finally, then sends usage and stopped telemetry.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Services.ModelContextProtocol.Tools;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Telemetry;

internal static partial class HostServiceContinuations
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal static int InitCounter;

	/// <summary>
	/// Sets the shared five-second drainTimeout before publishing InitializationToken with
	/// Volatile.Write, so a reader that sees the token through Volatile.Read also sees the timeout.
	/// DrainTimeoutHandler and DrainCancellationStep check the token before reading drainTimeout
	/// and fail static initialization if it is below the written value.
	/// </summary>
	static HostServiceContinuations()
	{
		Trace<McpHostService> trace = new Trace<McpHostService>(PrismActivitySources.activitySource);
		McpHostService.drainTimeout = TimeSpan.FromSeconds(5.0);
		Volatile.Write(ref McpHostService.InitializationToken, 7);
	}

	/// <summary>
	/// Wraps the provider as a unit-to-bool function that reads IsReloading on each call, so the
	/// answer reflects the provider at call time rather than when the function was made.
	/// </summary>
	[Serializable]
	internal sealed class ReloadingCheck : FSharpFunc<Unit, bool>
	{
		public IMcpWorkspaceProvider workspaceProvider;

		[DebuggerNonUserCode]
		internal ReloadingCheck(IMcpWorkspaceProvider workspaceProvider)
		{
			this.workspaceProvider = workspaceProvider;
		}

		public override bool Invoke(Unit unitVar)
		{
			return workspaceProvider.IsReloading;
		}
	}

	[Serializable]
	internal sealed partial class StartAsyncBody : FSharpFunc<IDisposable, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public ushort port;

		/// <summary>
		/// Runs while StartUsingWrapper holds the lock releaser. Tag 1 throws because a start is
		/// already in flight, tags 2 and 3 return a no-op so a repeated start succeeds quietly, and
		/// tag 0 falls through to start. The switch has no default, so any tag outside 1 to 3 also
		/// reaches the start path.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(IDisposable releaser)
		{
			switch (service.status.Tag)
			{
			case 0:
				break;
			case 1:
				throw new Exception("Service is starting");
			case 2:
			case 3:
				return DefaultAsyncBuilder.Zero();
			}
			service.status = McpHostServiceStatus.Starting;
			// Delay defers building the URL and calling the server until the async runs, so
			// exceptions from those calls are raised inside StartTryWithStep and reach
			// StopFailureHandler instead of escaping from this method.
			FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(new StartHttpServerStep(service, port));
			return AsyncPrimitives.MakeAsync(new StartTryWithStep(service, computation));
		}
	}

	[Serializable]
	internal sealed partial class StartUsingWrapper : FSharpFunc<IDisposable, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public ushort port;

		/// <summary>
		/// Using disposes the releaser once the body's async completes or fails, and that disposal
		/// is what lets the next lock waiter in; the body itself never touches the releaser.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(IDisposable a)
		{
			return DefaultAsyncBuilder.Using(a, new StartAsyncBody(service, port));
		}
	}

	[Serializable]
	internal sealed partial class StartBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		public ushort port;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<IDisposable> computation;

		/// <summary>
		/// Binds the lock acquisition to the Using wrapper, so nothing in the start body runs until
		/// the lock task has produced its releaser.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, new StartUsingWrapper(service, port));
		}
	}

	[Serializable]
	internal sealed partial class AcquireLockStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public ushort port;

		/// <summary>
		/// Entry of the start chain: calls LockAsync each time it is invoked and adapts the task's
		/// awaiter to F# continuations through LockAwaitHandler.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<IDisposable> computation = FSharpAsync.FromContinuations(new LockAwaitHandler(service.sync.LockAsync().GetAwaiter()));
			return AsyncPrimitives.MakeAsync(new StartBindStep(service, port, computation));
		}
	}

	/// <summary>
	/// Callback registered when the lock task is not yet complete; it captures the awaiter and both
	/// continuations so the result can be delivered on whichever thread completes the task.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class LockAwaitContinuation
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaskAwaiter<IDisposable> awaiter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<IDisposable, Unit> onNext;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Exception, Unit> onError;

		public LockAwaitContinuation(TaskAwaiter<IDisposable> awaiter, FSharpFunc<IDisposable, Unit> onNext, FSharpFunc<Exception, Unit> onError)
		{
			this.awaiter = awaiter;
			this.onNext = onNext;
			this.onError = onError;
		}

		/// <summary>
		/// GetResult either returns the releaser or rethrows the task's failure. A
		/// RuntimeWrappedException is replaced by its WrappedException, and an AggregateException
		/// with exactly one inner exception is reduced to that inner one, so onError sees the
		/// underlying error. An exception thrown by onNext itself is also routed to onError.
		/// </summary>
		internal void Invoke()
		{
			try
			{
				onNext.Invoke(awaiter.GetResult());
			}
			catch (Exception e)
			{
				Exception exceptionValue = ((!(e is RuntimeWrappedException ex)) ? e : ((Exception)ex.WrappedException));
				if (exceptionValue is AggregateException e2 && e2.InnerExceptions.Count == 1)
				{
					onError.Invoke(e2.InnerExceptions[0]);
				}
				else
				{
					onError.Invoke(exceptionValue);
				}
			}
		}
	}

	[Serializable]
	internal sealed class LockAwaitHandler : FSharpFunc<Tuple<FSharpFunc<IDisposable, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaskAwaiter<IDisposable> awaiter;

		[DebuggerNonUserCode]
		internal LockAwaitHandler(TaskAwaiter<IDisposable> awaiter)
		{
			this.awaiter = awaiter;
		}

		public override Unit Invoke(Tuple<FSharpFunc<IDisposable, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
		{
			FSharpFunc<IDisposable, Unit> onNext = tupledArg.Item1;
			FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
			// Fast path: when the lock task has already finished, the continuation runs
			// synchronously on the current thread without registering a callback.
			if (awaiter.IsCompleted)
			{
				try
				{
					onNext.Invoke(awaiter.GetResult());
				}
				catch (Exception e)
				{
					Exception exceptionValue = ((!(e is RuntimeWrappedException ex)) ? e : ((Exception)ex.WrappedException));
					if (exceptionValue is AggregateException e2 && e2.InnerExceptions.Count == 1)
					{
						onError.Invoke(e2.InnerExceptions[0]);
					}
					else
					{
						onError.Invoke(exceptionValue);
					}
				}
				return null;
			}
			// Otherwise the callback is registered with UnsafeOnCompleted, which does not flow the
			// ExecutionContext; the handler returns at once and the async resumes when the lock
			// task completes.
			Action action = new LockAwaitContinuation(awaiter, onNext, onError).Invoke;
			TaskAwaiter<IDisposable> taskAwaiter = awaiter;
			taskAwaiter.UnsafeOnCompleted(action);
			return null;
		}
	}

	[Serializable]
	internal sealed partial class StopFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		public McpHostService service;

		/// <summary>
		/// TryWith handler for the start body: a failure anywhere in server start puts status back
		/// to Stopped, then ExceptionDispatchInfo rethrows it with its original stack trace. It
		/// never returns Some, so the error always propagates to whoever awaited the start.
		/// </summary>
		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
		{
			service.status = McpHostServiceStatus.Stopped;
			ExceptionDispatchInfo.Capture(ex).Throw();
			throw new Exception("Unreachable code detected.");
		}
	}

	[Serializable]
	internal sealed partial class StartTryWithStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		/// <summary>
		/// Runs the delayed start computation under TryWith, so exceptions from URL creation, the
		/// server start and MarkStartedStep all reach StopFailureHandler alike.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith(ctxt, computation, new StopFailureHandler(service));
		}
	}

	[Serializable]
	internal sealed partial class StartHttpServerStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public ushort port;

		/// <summary>
		/// Builds the URL from the port with service.createUrl, then starts the HTTP server with
		/// the service's providers, update check and logger; the returned task becomes an async
		/// that BindStartedAppStep binds to MarkStartedStep.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			string url = service.createUrl(port);
			FSharpAsync<WebApplication> firstStarted = IcedTasks.AsyncEx.AwaitTask(McpHost.startHttpServerAsync(service.workspaceProvider, service.graphProvider, url, service.codeGraphProvider, service.licenseProvider, service.updateCheck, service.logger));
			return AsyncPrimitives.MakeAsync(new BindStartedAppStep(service, port, firstStarted));
		}
	}

	[Serializable]
	internal sealed partial class MarkStartedStep : FSharpFunc<WebApplication, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public ushort port;

		/// <summary>
		/// Runs only after the server task has produced its app. app and activePort are written
		/// before status becomes Started, and the stop path reads service.app once it proceeds.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(WebApplication startedApp)
		{
			service.app = startedApp;
			service.activePort = FSharpValueOption<ushort>.NewValueSome(port);
			service.status = McpHostServiceStatus.Started;
			return DefaultAsyncBuilder.Zero();
		}
	}

	[Serializable]
	internal sealed partial class BindStartedAppStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		public ushort port;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<WebApplication> computation;

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, new MarkStartedStep(service, port));
		}
	}

	[Serializable]
	internal sealed partial class StopAsyncBody : FSharpFunc<IDisposable, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// Runs under the stop lock. Tag 1 throws while a start is in progress, tag 2 proceeds, and
		/// every other tag returns a no-op, so stopping from any other state does nothing.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(IDisposable releaser)
		{
			switch (service.status.Tag)
			{
			case 1:
				throw new Exception("Service is starting");
			case 2:
				break;
			default:
				return DefaultAsyncBuilder.Zero();
			}
			service.status = McpHostServiceStatus.Stopping;
			// The telemetry session is resolved from app.Services here, before DisposeAppStep
			// disposes the app and ResetStateStep clears service.app, so the later telemetry step
			// still holds a session.
			McpTelemetrySession mcpTelemetrySession = service.app.Services.GetRequiredService<McpTelemetrySession>();
			FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(new DrainBody(service));
			// TryFinally makes ResetStateStep run after DrainBody whether the drain and disposal
			// succeed or throw.
			FSharpAsync<Unit> stopComputation = AsyncPrimitives.MakeAsync(new StopFinallyStep(service, computation));
			computation = DefaultAsyncBuilder.Delay(new TelemetryDrainStep(mcpTelemetrySession));
			FSharpFunc<Unit, FSharpAsync<Unit>> part = new ComputationPassthrough(computation);
			// The telemetry steps are bound after stopComputation, so they run only after the
			// reset and only when nothing escaped DrainBody; an escaping exception propagates
			// after the reset and skips telemetry.
			return AsyncPrimitives.MakeAsync(new SequenceStep(stopComputation, part));
		}
	}

	[Serializable]
	internal sealed partial class StopUsingWrapper : FSharpFunc<IDisposable, FSharpAsync<Unit>>
	{
		public McpHostService service;

		public override FSharpAsync<Unit> Invoke(IDisposable a)
		{
			// Same role as StartUsingWrapper on the stop path: the releaser from
			// service.sync.LockAsync is disposed when StopAsyncBody's async ends.
			return DefaultAsyncBuilder.Using(a, new StopAsyncBody(service));
		}
	}

	[Serializable]
	internal sealed partial class StopBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<IDisposable> computation;

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, new StopUsingWrapper(service));
		}
	}

	[Serializable]
	internal sealed partial class AcquireStopLockStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// Entry of the stop chain; mirrors AcquireLockStep but continues into StopBindStep and the
		/// stop body.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<IDisposable> computation = FSharpAsync.FromContinuations(new StopAwaitHandler(service.sync.LockAsync().GetAwaiter()));
			return AsyncPrimitives.MakeAsync(new StopBindStep(service, computation));
		}
	}

	/// <summary>
	/// Same delivery logic as LockAwaitContinuation, used by StopAwaitHandler when the stop lock
	/// task is still pending.
	/// </summary>
	[Serializable]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[SpecialName]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed class StopAwaitContinuation
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaskAwaiter<IDisposable> awaiter;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<IDisposable, Unit> onNext;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Exception, Unit> onError;

		public StopAwaitContinuation(TaskAwaiter<IDisposable> awaiter, FSharpFunc<IDisposable, Unit> onNext, FSharpFunc<Exception, Unit> onError)
		{
			this.awaiter = awaiter;
			this.onNext = onNext;
			this.onError = onError;
		}

		internal void Invoke()
		{
			try
			{
				onNext.Invoke(awaiter.GetResult());
			}
			catch (Exception e)
			{
				Exception exceptionValue = ((!(e is RuntimeWrappedException ex)) ? e : ((Exception)ex.WrappedException));
				if (exceptionValue is AggregateException e2 && e2.InnerExceptions.Count == 1)
				{
					onError.Invoke(e2.InnerExceptions[0]);
				}
				else
				{
					onError.Invoke(exceptionValue);
				}
			}
		}
	}

	/// <summary>
	/// Same synchronous-or-deferred delivery as LockAwaitHandler, used by AcquireStopLockStep.
	/// </summary>
	[Serializable]
	internal sealed class StopAwaitHandler : FSharpFunc<Tuple<FSharpFunc<IDisposable, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public TaskAwaiter<IDisposable> awaiter;

		[DebuggerNonUserCode]
		internal StopAwaitHandler(TaskAwaiter<IDisposable> awaiter)
		{
			this.awaiter = awaiter;
		}

		public override Unit Invoke(Tuple<FSharpFunc<IDisposable, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
		{
			FSharpFunc<IDisposable, Unit> onNext = tupledArg.Item1;
			FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
			if (awaiter.IsCompleted)
			{
				try
				{
					onNext.Invoke(awaiter.GetResult());
				}
				catch (Exception e)
				{
					Exception exceptionValue = ((!(e is RuntimeWrappedException ex)) ? e : ((Exception)ex.WrappedException));
					if (exceptionValue is AggregateException e2 && e2.InnerExceptions.Count == 1)
					{
						onError.Invoke(e2.InnerExceptions[0]);
					}
					else
					{
						onError.Invoke(exceptionValue);
					}
				}
				return null;
			}
			Action action = new StopAwaitContinuation(awaiter, onNext, onError).Invoke;
			TaskAwaiter<IDisposable> taskAwaiter = awaiter;
			taskAwaiter.UnsafeOnCompleted(action);
			return null;
		}
	}

	[Serializable]
	internal sealed partial class StopFinallyStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryFinally(ctxt, computation, new ResetStateStep(service));
		}
	}

	/// <summary>
	/// Ignores its unit argument and returns an async that was already built, which lets
	/// SequenceStep use Bind to run two computations one after the other.
	/// </summary>
	[Serializable]
	internal sealed class ComputationPassthrough : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;

		[DebuggerNonUserCode]
		internal ComputationPassthrough(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return computation2;
		}
	}

	/// <summary>
	/// Binds computation1 to part2: part2 is invoked only after computation1 succeeds, and an
	/// exception from computation1 skips it.
	/// </summary>
	[Serializable]
	internal sealed class SequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal SequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed partial class DrainTimeoutHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
	{
		public McpHostService service;

		/// <summary>
		/// Handles any exception that reaches it from the bounded StopAsync call: it logs the
		/// exception as a warning together with drainTimeout and returns Some(Zero), so the error
		/// is swallowed and DrainBody goes on to dispose the app.
		/// </summary>
		public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception ex)
		{
			// Guards against reading drainTimeout before the static constructor has published it.
			if (Volatile.Read(ref McpHostService.InitializationToken) < 7)
			{
				LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
			}
			service.logger.Warning(ex, "MCP server did not shut down gracefully within {DrainTimeout}", McpHostService.drainTimeout);
			return FSharpOption<FSharpAsync<Unit>>.Some(DefaultAsyncBuilder.Zero());
		}
	}

	[Serializable]
	internal sealed partial class DrainTryWithStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		public McpHostService service;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.TryWith(ctxt, computation, new DrainTimeoutHandler(service));
		}
	}

	[Serializable]
	internal sealed class DrainPassthrough : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;

		[DebuggerNonUserCode]
		internal DrainPassthrough(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return computation2;
		}
	}

	[Serializable]
	internal sealed class DrainSequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal DrainSequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed partial class DrainBody : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// Two ordered phases: a StopAsync bounded by drainTimeout whose errors DrainTimeoutHandler
		/// logs and swallows, then disposal of the app. Because those shutdown errors are
		/// swallowed, disposal still runs when graceful shutdown fails, and a disposal failure
		/// passes through the finally to the caller.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> computation = DefaultAsyncBuilder.Delay(new DrainCancellationStep(service));
			FSharpAsync<Unit> computation2 = AsyncPrimitives.MakeAsync(new DrainTryWithStep(service, computation));
			computation = DefaultAsyncBuilder.Delay(new DisposeAppStep(service));
			FSharpFunc<Unit, FSharpAsync<Unit>> part = new DrainPassthrough(computation);
			return AsyncPrimitives.MakeAsync(new DrainSequenceStep(computation2, part));
		}
	}

	[Serializable]
	internal sealed partial class DrainCancellationStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// Creates a token source that cancels itself after drainTimeout, so the token is signalled
		/// if StopAsync is still running five seconds after this point. Using disposes the source
		/// once ShutdownStep's async ends, so its timer does not outlive the stop.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			if (Volatile.Read(ref McpHostService.InitializationToken) < 7)
			{
				LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
			}
			CancellationTokenSource cancellationTokenSource = new CancellationTokenSource(McpHostService.drainTimeout);
			return DefaultAsyncBuilder.Using(cancellationTokenSource, new ShutdownStep(service));
		}
	}

	[Serializable]
	internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal UnitSuccessStep()
		{
		}

		/// <summary>
		/// Completes the async with unit without doing any work; one shared instance is enough
		/// because it holds no state.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly UnitSuccessStep SuccessInstance = new UnitSuccessStep();
	}

	[Serializable]
	internal sealed class EmptyAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal EmptyAsyncStep()
		{
		}

		/// <summary>
		/// Continuation for EmptyBindStep that discards the unit result and finishes through the
		/// shared success step.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync(UnitSuccessStep.SuccessInstance);
		}

		internal static readonly EmptyAsyncStep EmptyInstance = new EmptyAsyncStep();
	}

	[Serializable]
	internal sealed class EmptyBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal EmptyBindStep(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		/// <summary>
		/// Runs the StopAsync computation and then finishes with unit, so ShutdownStep's async ends
		/// when the stop task does.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, EmptyAsyncStep.EmptyInstance);
		}
	}

	[Serializable]
	internal sealed partial class ShutdownStep : FSharpFunc<CancellationTokenSource, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// Passes the drain token to app.StopAsync so the stop gets a bounded time; the token
		/// source itself is owned and disposed by the enclosing Using in DrainCancellationStep.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(CancellationTokenSource cts)
		{
			FSharpAsync<Unit> computation = IcedTasks.AsyncEx.AwaitTask(service.app.StopAsync(cts.Token));
			return AsyncPrimitives.MakeAsync(new EmptyBindStep(computation));
		}
	}

	[Serializable]
	internal sealed class CompletedSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal CompletedSuccessStep()
		{
		}

		/// <summary>
		/// Same stateless success step as UnitSuccessStep, reached after the app has been disposed.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly CompletedSuccessStep CompletedInstance = new CompletedSuccessStep();
	}

	[Serializable]
	internal sealed class CompletedAsyncStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal CompletedAsyncStep()
		{
		}

		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return AsyncPrimitives.MakeAsync(CompletedSuccessStep.CompletedInstance);
		}

		internal static readonly CompletedAsyncStep CompletedAsyncInstance = new CompletedAsyncStep();
	}

	[Serializable]
	internal sealed class CompletedBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation;

		[DebuggerNonUserCode]
		internal CompletedBindStep(FSharpAsync<Unit> computation)
		{
			this.computation = computation;
		}

		/// <summary>
		/// Sequences the disposal computation and then completes with unit.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation, CompletedAsyncStep.CompletedAsyncInstance);
		}
	}

	[Serializable]
	internal sealed partial class DisposeAppStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpHostService service;

		/// <summary>
		/// DisposeAsync returns a ValueTask. When it has already completed successfully the step
		/// finishes at once without allocating a Task; otherwise AsTask converts it and the async
		/// awaits it, so a faulted disposal propagates. A ValueTask may be consumed only once, and
		/// each path consumes it exactly once.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			ValueTask disposal = service.app.DisposeAsync();
			FSharpAsync<Unit> computation;
			if (disposal.IsCompletedSuccessfully)
			{
				computation = AsyncPrimitives.MakeAsync(DisposedSuccessStep.DisposedInstance);
			}
			else
			{
				computation = IcedTasks.AsyncEx.AwaitTask(disposal.AsTask());
			}
			return AsyncPrimitives.MakeAsync(new CompletedBindStep(computation));
		}
	}

	[Serializable]
	internal sealed class DisposedSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerNonUserCode]
		internal DisposedSuccessStep()
		{
		}

		/// <summary>
		/// Stateless success used for the fast path where DisposeAsync completed synchronously.
		/// </summary>
		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncActivation<Unit>.Success(ctxt, null);
		}

		internal static readonly DisposedSuccessStep DisposedInstance = new DisposedSuccessStep();
	}

	[Serializable]
	internal sealed partial class ResetStateStep : FSharpFunc<Unit, Unit>
	{
		public McpHostService service;

		/// <summary>
		/// Finally step of the stop chain: clears app and activePort and sets Stopped whether the
		/// drain and disposal succeeded or threw, so the service is left stopped even after a
		/// failed disposal.
		/// </summary>
		public override Unit Invoke(Unit unitVar)
		{
			service.app = null;
			service.activePort = FSharpValueOption<ushort>.ValueNone;
			service.status = McpHostServiceStatus.Stopped;
			return null;
		}
	}

	[Serializable]
	internal sealed class TelemetryPassthrough : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation2;

		[DebuggerNonUserCode]
		internal TelemetryPassthrough(FSharpAsync<Unit> computation2)
		{
			this.computation2 = computation2;
		}

		/// <summary>
		/// Returns the prepared stopped-event async so TelemetrySequenceStep can bind it after the
		/// summary step.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			return computation2;
		}
	}

	[Serializable]
	internal sealed class TelemetrySequenceStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpAsync<Unit> computation1;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

		[DebuggerNonUserCode]
		internal TelemetrySequenceStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
		{
			this.computation1 = computation1;
			this.part2 = part2;
		}

		public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
		{
			return AsyncPrimitives.Bind(ctxt, computation1, part2);
		}
	}

	[Serializable]
	internal sealed class TelemetryDrainStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		public McpTelemetrySession session;

		[DebuggerNonUserCode]
		internal TelemetryDrainStep(McpTelemetrySession session)
		{
			this.session = session;
		}

		/// <summary>
		/// Drain returns an option where null means None: nothing is reported in that case, and
		/// Some carries a UsageSummary sent as an McpUsageSummary event. Either way the
		/// McpServerStopped event follows through TelemetrySequenceStep, so it comes after any
		/// summary.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FSharpAsync<Unit> computation;
			FSharpOption<UsageSummary> fSharpOption = session.Drain();
			if (fSharpOption == null)
			{
				computation = DefaultAsyncBuilder.Zero();
			}
			else
			{
				UsageSummary value = fSharpOption.Value;
				FeatureTelemetry.Trigger(TelemetryEventKind.McpUsageSummary, null, null, FSharpOption<object>.Some(value));
				computation = DefaultAsyncBuilder.Zero();
			}
			FSharpAsync<Unit> stoppedComputation = DefaultAsyncBuilder.Delay(ServerStoppedTelemetryStep.ServerStoppedInstance);
			FSharpFunc<Unit, FSharpAsync<Unit>> part = new TelemetryPassthrough(stoppedComputation);
			return AsyncPrimitives.MakeAsync(new TelemetrySequenceStep(computation, part));
		}
	}

	[Serializable]
	internal sealed class ServerStoppedTelemetryStep : FSharpFunc<Unit, FSharpAsync<Unit>>
	{
		[DebuggerNonUserCode]
		internal ServerStoppedTelemetryStep()
		{
		}

		/// <summary>
		/// Sends the McpServerStopped event with no payload; one shared instance serves every stop
		/// because it holds no state.
		/// </summary>
		public override FSharpAsync<Unit> Invoke(Unit unitVar)
		{
			FeatureTelemetry.Trigger(TelemetryEventKind.McpServerStopped, null, null, null);
			return DefaultAsyncBuilder.Zero();
		}

		internal static readonly ServerStoppedTelemetryStep ServerStoppedInstance = new ServerStoppedTelemetryStep();
	}

	[Serializable]
	internal sealed partial class StopAsTaskAdapter : FSharpFunc<Unit, Task>
	{
		public McpHostService service;

		/// <summary>
		/// Exposes the interface's StopAsync as a Task. StartImmediateAsTask begins running it on
		/// the calling thread up to its first asynchronous wait, and the null argument supplies no
		/// cancellation token.
		/// </summary>
		public override Task Invoke(Unit unitVar)
		{
			return FSharpAsync.StartImmediateAsTask(((IMcpHostService)service).StopAsync(), null);
		}
	}
}
