using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace AgentRuntime;

// Constructors and bodies of the clean-up closures in DisposeHelpers.ba.cs.
static partial class DisposeHelpers
{
	internal sealed partial class ActionDisposable
	{
		internal ActionDisposable(FSharpFunc<Unit, Unit> action, FSharpRef<int> disposed)
		{
			this.action = action;
			this.disposed = disposed;
		}
	}

	internal sealed partial class ResetActionsFunc
	{
		internal ResetActionsFunc(AdHocCleanup @this)
		{
			this.@this = @this;
		}
	}

	internal sealed partial class ClearActionsFunc
	{
		internal ClearActionsFunc(AdHocCleanup @this)
		{
			this.@this = @this;
		}
	}

	internal sealed partial class RunCleanupAsyncFunc
	{
		internal RunCleanupAsyncFunc(AdHocCleanup @this, FSharpOption<bool> ensureSuccess)
		{
			this.@this = @this;
			this.ensureSuccess = ensureSuccess;
		}
	}

	internal sealed partial class CancelSourceAction
	{
		/// <summary>Cancels the source first when asked to, then disposes it.</summary>
		public override Unit Invoke(Unit unitVar)
		{
			if (this.cancel)
			{
				this.cts.Cancel();
			}
			this.cts.Dispose();
			return null;
		}
	}

	internal sealed partial class CleanupClosure
	{
		internal CleanupClosure(AdHocCleanup @this, FSharpOption<bool> ensureSuccess)
		{
			this.@this = @this;
			this.ensureSuccess = ensureSuccess;
		}

		/// <summary>
		/// Runs every step in the order added, then forgets them; a failure raises unless
		/// ensureSuccess is false.
		/// </summary>
		public override Unit Invoke(Unit unitVar)
		{
			CleanupResult<string> result;
			try
			{
				result = Cleanup.executeSync(this.@this.buildUnguarded());
			}
			finally
			{
				new ResetActionsFunc(this.@this).Invoke(null);
			}
			if (this.ensureSuccess == null || this.ensureSuccess.Value)
			{
				Cleanup.ensureSuccess(result);
			}
			return null;
		}
	}

	internal partial struct CleanupStateMachine
	{
		/// <summary>
		/// The asynchronous clean-up: with the step list cleared when it ends (resource), run every
		/// step in the order added, then raise a failure unless ensureSuccess is false.
		/// </summary>
		void IAsyncStateMachine.MoveNext()
		{
			try
			{
				if (this.ResumptionPoint == 0)
				{
					this.resource = Vallavan.Basis.Cleanup.Disposable.Sync(new ClearActionsFunc(this.@this));
					this.awaiter = FSharpAsync.StartAsTask(Cleanup.executeMany(this.@this.buildUnguarded()), null, null).GetAwaiter();
					if (!this.awaiter.IsCompleted)
					{
						this.ResumptionPoint = 1;
						this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
						return;
					}
				}
				CleanupResult<string> result = this.awaiter.GetResult();
				this.resource.Dispose();
				if (this.ensureSuccess == null || this.ensureSuccess.Value)
				{
					Cleanup.ensureSuccess(result);
				}
			}
			catch (Exception ex)
			{
				this.resource?.Dispose();
				this.Data.MethodBuilder.SetException(ex);
				return;
			}
			this.Data.MethodBuilder.SetResult(null);
		}
	}
}
