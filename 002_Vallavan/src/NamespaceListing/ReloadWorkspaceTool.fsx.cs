/*
 * Runs the later steps of a cancellable task that reloads a workspace, as step objects that each
 * act on a shared state machine passed by reference. SnapshotAwaitContinuation reads a finished
 * snapshot result and hands it to a continuation such as ReloadWorkspaceResume. That continuation
 * calls ecg with the tool, the earlier snapshot and that result, then awaits the returned task
 * through AwaitTaskStep. AwaitTaskStep either continues at once through AwaiterContinuation or
 * parks the awaiter in the machine's resumption info and suspends. The final outcome reaches
 * sm.Data.Result through IdentityContinuation and SetResultCopyStep.
 */
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using ReloadOutcome = global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>;
using ReloadStateMachineData = global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>;
using ReloadStateMachine = global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>>;
using ReloadCode = global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>;
using ReloadResumption = global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>>;
using SnapshotResult = global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>;
using WorkspaceSnapshot = global::Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot;
using ReloadWorkspaceTool = global::Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceTool;

namespace NamespaceListing {
  internal static partial class ReloadWorkspaceStateMachines {
    /// <summary>
    /// Finishes at once without touching the machine; true tells the caller this step ran to
    /// completion rather than suspending.
    /// </summary>
    internal static class NoOpResumption {
      internal static bool Invoke(ref ReloadStateMachine sm) {
        return true;
      }
    }

    /// <summary>
    /// Behaves exactly like NoOpResumption.
    /// </summary>
    internal static class NoOpResumptionAlt {
      internal static bool Invoke(ref ReloadStateMachine sm) {
        return true;
      }
    }

    /// <summary>
    /// Holds an outcome chosen up front and, when run, writes it as the machine's result and
    /// completes without suspending.
    /// </summary>
    internal sealed class ReloadFailureStep {
      public ReloadOutcome value;

      public ReloadFailureStep(ReloadOutcome value) {
        this.value = value;
      }

      internal bool Invoke(ref ReloadStateMachine sm) {
        sm.Data.Result = this.value;
        return true;
      }
    }

    /// <summary>
    /// Writes the captured outcome into the machine's result; IdentityContinuation creates one of
    /// these per awaited value.
    /// </summary>
    internal sealed class SetResultCopyStep {
      public ReloadOutcome Value;

      public SetResultCopyStep(ReloadOutcome value) {
        this.Value = value;
      }

      internal bool Invoke(ref ReloadStateMachine sm) {
        sm.Data.Result = this.Value;
        return true;
      }
    }

    /// <summary>
    /// Shared stateless continuation that makes the awaited outcome the task's result unchanged.
    /// </summary>
    internal sealed class IdentityContinuation : FSharpFunc<ReloadOutcome, ReloadCode> {
      internal static readonly IdentityContinuation Identity = new IdentityContinuation();

      internal IdentityContinuation() {
      }

      public override ReloadCode Invoke(ReloadOutcome v) {
        return new ReloadCode(new SetResultCopyStep(v).Invoke);
      }
    }

    /// <summary>
    /// The awaiter sits in an FSharpRef cell so this object reads the same awaiter that
    /// AwaitTaskStep stored, whether it runs at once or after resuming.
    /// </summary>
    internal sealed class AwaiterContinuation {
      public FSharpFunc<ReloadOutcome, ReloadCode> continuation;
      public FSharpRef<TaskAwaiter<ReloadOutcome>> awaiter;

      public AwaiterContinuation(FSharpFunc<ReloadOutcome, ReloadCode> continuation, FSharpRef<TaskAwaiter<ReloadOutcome>> awaiter) {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }

      internal bool Invoke(ref ReloadStateMachine sm) {
        // GetResult rethrows the task's exception or cancellation, so a failed inner task fails
        // this one too.
        ReloadOutcome a = this.awaiter.contents.GetResult();
        // The continuation's code runs on the same machine, and its return value decides whether
        // the machine suspends again.
        return this.continuation.Invoke(a).Invoke(ref sm);
      }
    }

    internal sealed class AwaitTaskStep {
      public TaskAwaiter<ReloadOutcome> awaiter;
      public FSharpFunc<ReloadOutcome, ReloadCode> continuation;

      public AwaitTaskStep(TaskAwaiter<ReloadOutcome> awaiter, FSharpFunc<ReloadOutcome, ReloadCode> continuation) {
        this.awaiter = awaiter;
        this.continuation = continuation;
      }

      /// <summary>
      /// Returns true when the step ran to completion and false when it suspended and left
      /// resumption info for the driver.
      /// </summary>
      internal bool Invoke(ref ReloadStateMachine sm) {
        ref ReloadStateMachineData builder_ = ref sm.Data;
        // Checked before awaiting, so a cancelled token throws OperationCanceledException even if
        // the task has already finished.
        builder_.CancellationToken.ThrowIfCancellationRequested();
        FSharpRef<TaskAwaiter<ReloadOutcome>> awaiter2_ = new FSharpRef<TaskAwaiter<ReloadOutcome>>(this.awaiter);
        ReloadResumption resumption = new ReloadResumption(new AwaiterContinuation(this.continuation, awaiter2_).Invoke);
        // Fast path: a completed task is consumed synchronously, with no suspension or callback.
        if (awaiter2_.contents.IsCompleted) {
          return resumption.Invoke(ref sm);
        }
        // The driver uses this ICriticalNotifyCompletion to register for completion, then calls
        // the stored resumption, which reads the same awaiter cell.
        sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter2_.contents;
        sm.ResumptionDynamicInfo.ResumptionFunc = resumption;
        // False reports a suspension; the result is produced later by the resumption.
        return false;
      }
    }

    /// <summary>
    /// Continuation after the snapshot step that carries the tool and the optional earlier
    /// snapshot.
    /// </summary>
    internal sealed class ReloadWorkspaceResume : FSharpFunc<SnapshotResult, ReloadCode> {
      public ReloadWorkspaceTool Tool;
      public FSharpOption<WorkspaceSnapshot> beforeSnapshot;

      internal ReloadWorkspaceResume(ReloadWorkspaceTool tool, FSharpOption<WorkspaceSnapshot> beforeSnapshot) {
        this.Tool = tool;
        this.beforeSnapshot = beforeSnapshot;
      }

      public override ReloadCode Invoke(SnapshotResult reloadResult) {
        // The task is started here and only its awaiter is kept; AwaitTaskStep decides whether to
        // wait.
        TaskAwaiter<ReloadOutcome> awaiter = ecg(this.Tool, this.beforeSnapshot, reloadResult).GetAwaiter();
        FSharpFunc<ReloadOutcome, ReloadCode> continuation = IdentityContinuation.Identity;
        return new ReloadCode(new AwaitTaskStep(awaiter, continuation).Invoke);
      }
    }

    /// <summary>
    /// Same pattern as AwaiterContinuation, but for the awaiter that yields the snapshot result,
    /// whose success or error value then goes to the continuation.
    /// </summary>
    internal sealed class SnapshotAwaitContinuation {
      public FSharpFunc<SnapshotResult, ReloadCode> continuation;
      public FSharpRef<TaskAwaiter<SnapshotResult>> awaiter;

      public SnapshotAwaitContinuation(FSharpFunc<SnapshotResult, ReloadCode> continuation, FSharpRef<TaskAwaiter<SnapshotResult>> awaiter) {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }

      internal bool Invoke(ref ReloadStateMachine sm) {
        SnapshotResult a = this.awaiter.contents.GetResult();
        return this.continuation.Invoke(a).Invoke(ref sm);
      }
    }
  }
}
