/*
 * Wraps disposal and cleanup steps as F# unit functions so they can be stored and run later. The
 * single-resource wrappers either call Dispose directly, pass its exception to a handler, or log
 * it through an optional logger. DisposeAll disposes an array and reports all failures together.
 * ActionDisposable turns a unit function into an IDisposable that runs it at most once, guarded by
 * a shared ref cell. The AdHocCleanup-bound functions either empty its action list or start a
 * cleanup run on an async task state machine that carries the instance and the ensureSuccess
 * option.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Control;
using Vallavan.Basis.Cleanup;

namespace AgentRuntime;

static partial class DisposeHelpers
{
	[Serializable][StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal sealed partial class ActionDisposable : IDisposable
	{
		/// <summary>
		/// Cleanup to run on the first Dispose; it is invoked with null as the unit value.
		/// </summary>
		public FSharpFunc<Unit,Unit> action;
		/// <summary>
		/// Ref cell that serves as both the lock object and the flag: 0 means not yet disposed, 1
		/// means done.
		/// </summary>
		public FSharpRef<int> disposed;

		void IDisposable.Dispose()
		{
			bool first;
			// Test and set happen under the lock, so two concurrent Dispose calls cannot both see
			// 0. The action runs outside the lock, so a slow action does not hold it, and a nested
			// Dispose from inside the action sees 1 and returns.
			lock (@disposed)
			{
				first = @disposed.contents == 0;
				if (first)
				{
					@disposed.contents = 1;
				}
			}
			// Later calls fall through and do nothing. If the action throws, the exception reaches
			// the caller and the flag stays at 1, so the action is not retried.
			if (first)
			{
				@action.Invoke(null);
				return;
			}
		}
	}

	[Serializable]
	internal sealed class DisposeResourceFunc : FSharpFunc<Unit,Unit>
	{
		public IDisposable resource;

		internal DisposeResourceFunc(IDisposable resource)
		{
			this.resource = resource;
		}

		/// <summary>
		/// Any exception from Dispose propagates to whoever invokes this function.
		/// </summary>
		public override Unit Invoke(Unit unitVar)
		{
			@resource.Dispose();
			return null;
		}
	}

	[Serializable]
	internal sealed class DisposeWithHandler : FSharpFunc<Unit,Unit>
	{
		public IDisposable resource;
		public FSharpFunc<Exception,Unit> handler;

		internal DisposeWithHandler(IDisposable resource, FSharpFunc<Exception,Unit> handler)
		{
			this.resource = resource;
			this.handler = handler;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			try
			{
				// An exception from Dispose goes to handler and is not rethrown; an exception
				// thrown by handler itself does escape.
				@resource.Dispose();
			}
			catch (Exception _arg1)
			{
				Exception e = _arg1;
				@handler.Invoke(e);
			}
			return null;
		}
	}

	[Serializable]
	internal sealed class DisposeWithLogging : FSharpFunc<Unit,Unit>
	{
		public IDisposable resource;
		public FSharpOption<Microsoft.Extensions.Logging.ILogger> logger;

		internal DisposeWithLogging(IDisposable resource, FSharpOption<Microsoft.Extensions.Logging.ILogger> logger)
		{
			this.resource = resource;
			this.logger = logger;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			try
			{
				@resource.Dispose();
			}
			catch (Exception e)
			{
				// Both None (null) and Some null skip logging, so with no logger a disposal
				// failure is swallowed silently.
				if (@logger != null)
				{
					FSharpOption<Microsoft.Extensions.Logging.ILogger> option = @logger;
					Microsoft.Extensions.Logging.ILogger item = option.Value;
					if (item != null)
					{
						item.LogError(e, "Error disposing resource");
					}
				}
			}
			return null;
		}
	}

	[Serializable]
	internal sealed class DisposeAll<a> : FSharpFunc<Unit,Unit> where a : IDisposable
	{
		public a[] disposables;

		internal DisposeAll(a[] disposables)
		{
			this.disposables = disposables;
		}

		public override Unit Invoke(Unit unitVar0)
		{
			FSharpList<Exception> list = FSharpList<Exception>.Empty;
			// Failures are collected instead of ending the loop, so Dispose is called on every
			// element even after earlier ones throw.
			foreach (var disposable in disposables)
			{
				try
				{
					@disposable.Dispose();
				}
				catch (Exception e)
				{
					// Cons prepends, so exceptions end up in reverse order: if elements 0 and 2
					// fail, element 2's exception comes first in the AggregateException.
					FSharpList<Exception> list2 = FSharpList<Exception>.Cons(e, list);
					list = list2;
				}
			}
			// Throws only when at least one Dispose failed; an empty array or an all-success run
			// returns normally.
			if (list.Length > 0)
			{
				throw new AggregateException(list);
			}
			return null;
		}
	}

	[Serializable]
	internal sealed partial class ResetActionsFunc : FSharpFunc<Unit,Unit>
	{
		public AdHocCleanup @this;

		public override Unit Invoke(Unit _arg1)
		{
			// Drops every registered tagged action without running any of them.
			this.@this.actions = FSharpList<TaggedDisposeAction<string>>.Empty;
			return null;
		}
	}

	[Serializable]
	internal sealed partial class RunCleanupAsyncFunc : FSharpFunc<Unit,Task<Unit>>
	{
		public AdHocCleanup @this;
		public FSharpOption<bool> ensureSuccess;

		public override Task<Unit> Invoke(Unit unitVar0)
		{
			// The machine is a struct that is filled in before Start. Start runs its first step on
			// the calling thread, and the returned task completes when the cleanup body finishes.
			CleanupStateMachine machine = default(CleanupStateMachine);
			machine.@this = this.@this;
			machine.ensureSuccess = ensureSuccess;
			machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
			machine.Data.MethodBuilder.Start(ref machine);
			return machine.Data.MethodBuilder.Task;
		}
	}

	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.Closure)]
	internal partial struct CleanupStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
	{
		public TaskStateMachineData<Unit> Data;
		/// <summary>
		/// Marks where execution resumes after an await; it is exposed read-only through
		/// IResumableStateMachine.
		/// </summary>
		public int ResumptionPoint;
		public AdHocCleanup @this;
		public FSharpOption<bool> ensureSuccess;
		public IDisposable resource;
		/// <summary>
		/// Holds the pending CleanupResult await between resumptions, together with resource.
		/// </summary>
		public TaskAwaiter<CleanupResult<string>> awaiter;

		public void SetStateMachine(IAsyncStateMachine state)
		{
			// Lets the builder keep the boxed copy of this struct once the machine first suspends.
			Data.MethodBuilder.SetStateMachine(state);
		}

		int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

		TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
		{
			get => Data;
			set => Data = value;
		}
	}

	[Serializable]
	internal sealed partial class ClearActionsFunc : FSharpFunc<Unit,Unit>
	{
		public AdHocCleanup @this;

		public override Unit Invoke(Unit _arg2)
		{
			// Same effect as ResetActionsFunc: registered actions are discarded, not run.
			this.@this.actions = FSharpList<TaggedDisposeAction<string>>.Empty;
			return null;
		}
	}

	[Serializable]
	internal sealed partial class CancelSourceAction : FSharpFunc<Unit,Unit>
	{
		public CancellationTokenSource cts;
		public bool cancel;

		internal CancelSourceAction(CancellationTokenSource cts, bool cancel)
		{
			this.cts = cts;
			this.cancel = cancel;
		}
	}

	[Serializable]
	internal sealed partial class CleanupClosure : FSharpFunc<Unit,Unit>
	{
		public AdHocCleanup @this;
		public FSharpOption<bool> ensureSuccess;
	}
}
