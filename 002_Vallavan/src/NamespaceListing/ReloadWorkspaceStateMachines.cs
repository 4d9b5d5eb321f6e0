/*
 * Runs the last part of a workspace reload tool call as resumable steps over a cancellable task
 * state machine. When the reload result arrives, ReloadResultContinuation waits on the poller task
 * through AwaitUnitStep. AwaitUnitResume, the resume half of that step, rethrows any poller
 * failure and then runs CallToolState. CallToolState picks a completed or failed progress message
 * from the result's case and pairs that progress step with the step that builds the final
 * ReloadOutcome. AwaitResultStep and AwaitResultResume hold the same two roles for awaiting the
 * snapshot result itself.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Tools;
using ReloadOutcome = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>;
using ReloadMachineData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>;
using SnapshotResult = Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>;

namespace NamespaceListing;

internal static partial class ReloadWorkspaceStateMachines
{
    internal sealed partial class CallToolState : FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>>
    {
        /// <summary>
        /// Runs after the poller task has finished. FSharpResult marks Error with Tag 1, so an Ok
        /// snapshot takes the completed branch and an Error message takes the failed branch. Either
        /// way a 100.0 progress report goes through ctx's server with the request's progress token
        /// and ct.
        /// </summary>
        public override ResumableCode<ReloadMachineData, ReloadOutcome> Invoke(Unit _)
        {
            ResumableCode<ReloadMachineData, Unit> progressStep;
            if (reloadResult.Tag != 1)
            {
                var awaiter = ReloadProgress.sendBestEffort(Tool.logger, ((global::ModelContextProtocol.Server.MessageContext)ctx).Server, token, 100.0, "workspace reload completed", ct).GetAwaiter();
                // Each branch takes its follow-up continuation from a shared Instance rather than
                // building a new one per call.
                FSharpFunc<Unit, ResumableCode<ReloadMachineData, Unit>> continuation = CompletedContinuations.Instance;
                progressStep = new ResumableCode<ReloadMachineData, Unit>(new ReloadCompletedContinuation(awaiter, continuation).Invoke);
            }
            else
            {
                var awaiter2 = ReloadProgress.sendBestEffort(Tool.logger, ((global::ModelContextProtocol.Server.MessageContext)ctx).Server, token, 100.0, "workspace reload failed", ct).GetAwaiter();
                FSharpFunc<Unit, ResumableCode<ReloadMachineData, Unit>> continuation = FailedContinuations.Instance;
                progressStep = new ResumableCode<ReloadMachineData, Unit>(new ReloadFailedContinuation(awaiter2, continuation).Invoke);
            }
            var firstStep = progressStep;
            // The builder carries Tool, beforeSnapshot and reloadResult, so the final
            // ReloadOutcome is built from the snapshot held before the reload together with the
            // reload's own result.
            FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> outcomeBuilder = new ReloadOutcomeBuilder(Tool, beforeSnapshot, reloadResult);
            var outcomeStep = new ResumableCode<ReloadMachineData, ReloadOutcome>(new GeneratorStep(outcomeBuilder).Invoke);
            // The progress step is passed first and the outcome step second, and the pair is the
            // code the state machine runs next.
            var combined = new ResumableCode<ReloadMachineData, ReloadOutcome>(new CombinedStep(firstStep, outcomeStep).Invoke);
            return combined;
        }
    }

    /// <summary>
    /// Resume half of a Unit await: it finishes the wait and then hands control to the next piece
    /// of resumable code.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class AwaitUnitResume
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation;

        /// <summary>
        /// A ref cell shared with the AwaitUnitStep that created it, so this closure reads the same
        /// boxed copy of the struct awaiter that the step checked and parked.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Unit>> awaiter;

        public AwaitUnitResume(FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation, FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Unit>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        /// <summary>
        /// GetResult rethrows if the awaited task faulted or was cancelled, so the continuation
        /// runs only after a successful wait. Null is how the F# Unit value is passed. The return
        /// value is the continuation's: true when finished, false when it suspended again.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<ReloadMachineData> sm)
        {
            awaiter.contents.GetResult();
            return continuation.Invoke(null).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Suspend-or-continue half of awaiting a Task&lt;Unit&gt;, such as the poller in
    /// ReloadResultContinuation.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class AwaitUnitStep
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Runtime.CompilerServices.TaskAwaiter<Unit> awaiter;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation;

        public AwaitUnitStep(global::System.Runtime.CompilerServices.TaskAwaiter<Unit> awaiter, FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation)
        {
            this.awaiter = awaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadMachineData> sm)
        {
            ref ReloadMachineData reference = ref sm.Data;
            // If the machine's token is already cancelled, this throws OperationCanceledException
            // before any awaiting happens.
            reference.CancellationToken.ThrowIfCancellationRequested();
            var awaiter = new FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Unit>>(this.awaiter);
            var resumption = new ResumptionFunc<ReloadMachineData>(new AwaitUnitResume(continuation, awaiter).Invoke);
            // Fast path: a task that has already finished continues inline on the same stack, with
            // no suspension.
            if (awaiter.contents.IsCompleted)
            {
                return resumption.Invoke(ref sm);
            }
            // Otherwise the awaiter and resume closure are parked in the machine's dynamic
            // resumption info. Returning false tells the machine this step has not finished, and
            // it calls the stored ResumptionFunc once the awaiter completes.
            sm.ResumptionDynamicInfo.ResumptionData = awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumption;
            return false;
        }
    }

    /// <summary>
    /// Receives the reload's outcome, an Ok snapshot or Error text, and delays the final progress
    /// report until the poller task is done. Every captured field is passed on to CallToolState
    /// unchanged.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReloadResultContinuation : FSharpFunc<SnapshotResult, ResumableCode<ReloadMachineData, ReloadOutcome>>
    {
        public ReloadWorkspaceTool Tool;

        public global::ModelContextProtocol.Server.RequestContext<global::ModelContextProtocol.Protocol.CallToolRequestParams> ctx;

        public global::System.Threading.CancellationToken ct;

        /// <summary>
        /// Snapshot from before the reload, or None. It is passed through for building the outcome.
        /// </summary>
        public FSharpOption<WorkspaceSnapshot> beforeSnapshot;

        public global::ModelContextProtocol.Protocol.ProgressToken token;

        /// <summary>
        /// The task awaited before the final progress report. A fault in it surfaces through
        /// AwaitUnitResume's GetResult, and CallToolState is then skipped.
        /// </summary>
        public global::System.Threading.Tasks.Task<Unit> poller;

        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ReloadResultContinuation(ReloadWorkspaceTool tool, global::ModelContextProtocol.Server.RequestContext<global::ModelContextProtocol.Protocol.CallToolRequestParams> ctx, global::System.Threading.CancellationToken ct, FSharpOption<WorkspaceSnapshot> beforeSnapshot, global::ModelContextProtocol.Protocol.ProgressToken token, global::System.Threading.Tasks.Task<Unit> poller)
        {
            this.Tool = tool;
            this.ctx = ctx;
            this.ct = ct;
            this.beforeSnapshot = beforeSnapshot;
            this.token = token;
            this.poller = poller;
        }

        public override ResumableCode<ReloadMachineData, ReloadOutcome> Invoke(SnapshotResult reloadResult)
        {
            var awaiter = poller.GetAwaiter();
            // CallToolState is built now, holding reloadResult, but its code runs only after the
            // poller await resumes.
            FSharpFunc<Unit, ResumableCode<ReloadMachineData, ReloadOutcome>> next = new CallToolState(Tool, ctx, ct, beforeSnapshot, token, reloadResult);
            return new ResumableCode<ReloadMachineData, ReloadOutcome>(new AwaitUnitStep(awaiter, next).Invoke);
        }
    }

    /// <summary>
    /// Resume half of awaiting the reload's snapshot result, matching AwaitUnitResume but passing
    /// the value on.
    /// </summary>
    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class AwaitResultResume
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<SnapshotResult, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation;

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<SnapshotResult>> awaiter;

        public AwaitResultResume(FSharpFunc<SnapshotResult, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation, FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<SnapshotResult>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadMachineData> sm)
        {
            // Yields the Ok snapshot or Error message, or rethrows if the producing task faulted.
            SnapshotResult result = awaiter.contents.GetResult();
            // The continuation's code runs on the same machine, so any further suspension it makes
            // is reported back through this return value.
            return continuation.Invoke(result).Invoke(ref sm);
        }
    }

    [global::System.Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed partial class AwaitResultStep
    {
        /// <summary>
        /// Awaiter for the task that produces the reload's snapshot result.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::System.Runtime.CompilerServices.TaskAwaiter<SnapshotResult> awaiter;

        /// <summary>
        /// Receives that result once available, with a signature matching ReloadResultContinuation.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<SnapshotResult, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation;

        public AwaitResultStep(global::System.Runtime.CompilerServices.TaskAwaiter<SnapshotResult> awaiter, FSharpFunc<SnapshotResult, ResumableCode<ReloadMachineData, ReloadOutcome>> continuation)
        {
            this.awaiter = awaiter;
            this.continuation = continuation;
        }
    }
}
