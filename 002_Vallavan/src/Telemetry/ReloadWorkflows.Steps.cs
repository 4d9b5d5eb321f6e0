/*
 * Drives one reload_workspace call. runAsync sets up an F# resumable state machine on a task
 * builder, and ResumableMoveNext steps it, either publishing the result or registering for the
 * next await. HeldReload starts a progress poller when the caller gave a token and a server is
 * present, then waits for the reload or the hold delay, whichever ends first. HoldElapsed cancels
 * the poller, and PollerStopped awaits it before choosing an answer; FinalNote sends the last note
 * before the outcome goes to ReloadWorkspaceContinuation. All of these steps share one HeldReload,
 * and its stopProgress source is cancelled and then disposed, in that order.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using NamespaceListing;
using Vallavan.Services.ModelContextProtocol.Tools;
using ReloadResultData = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>;
using ReloadStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>;
using ReloadCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>,
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>;
using UnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>,
    Microsoft.FSharp.Core.Unit>;
using Outcome = Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.ModelContextProtocol.Tools.ReloadSummary, string>;

namespace Telemetry;

// The steps of reload_workspace after the reload is found or started: the hold, the progress
// poller, the final note and the answer (ReloadWorkspaceContinuation).
internal static partial class ReloadWorkflows
{
    /// <summary>Runs the reload_workspace state machine for one call of the tool.</summary>
    internal static Task<ReloadResultData> runAsync(ReloadWorkspaceTool tool, RequestContext<CallToolRequestParams> ctx, ReloadWorkspaceMcpData.Request request, CancellationToken ct)
    {
        // A token that is already cancelled returns a cancelled task before any state is built or
        // the reload is touched.
        if (ct.IsCancellationRequested)
            return Task.FromCanceled<ReloadResultData>(ct);
        // ctx or its Params may be null. Then there is no token, so no progress is reported.
        ProgressToken? token = ctx?.Params?.ProgressToken;
        // The nullable token becomes an F# option, with null meaning None.
        var start = new ReloadWorkspaceStateMachines.ReloadWorkspaceClosure(tool, ctx, ct, request,
            token.HasValue ? FSharpOption<ProgressToken>.Some(token.Value) : null);
        ReloadCode body = new ReloadCode(new ReloadWorkspaceStateMachines.GeneratorRunner(start).Invoke);
        // Exceptions thrown by the body go to the shared ExceptionHandler instead of going
        // straight to the task.
        ReloadCode guarded = new ReloadCode((ref ResumableStateMachine<ReloadStateData> sm) =>
            ResumableCode.TryWithDynamic(ref sm, body, ReloadWorkspaceStateMachines.ExceptionHandler.Instance));
        // The machine is a struct set up in place. Every field must be set before Start, because
        // Start runs the first step at once by ref.
        var machine = default(ResumableStateMachine<ReloadStateData>);
        machine.Data.CancellationToken = ct;
        machine.ResumptionDynamicInfo = new ResumableMoveNext(guarded.Invoke);
        // The returned Task belongs to the builder, and MoveNext completes it through SetResult or
        // SetException.
        machine.Data.MethodBuilder = AsyncTaskMethodBuilder<ReloadResultData>.Create();
        machine.Data.MethodBuilder.Start(ref machine);
        return machine.Data.MethodBuilder.Task;
    }

    /// <summary>A finished step publishes its Result, a suspended one hands its awaiter to the builder.</summary>
    internal sealed class ResumableMoveNext : ResumptionDynamicInfo<ReloadStateData>
    {
        internal ResumableMoveNext(ResumptionFunc<ReloadStateData> initial) : base(initial)
        {
        }

        public override void MoveNext(ref ResumableStateMachine<ReloadStateData> sm)
        {
            try
            {
                // Cleared first, so an awaiter left over from the previous suspension is not
                // awaited again.
                sm.ResumptionDynamicInfo.ResumptionData = null;
                // A true result means the step finished and left its value in Data.Result. A false
                // result with an ICriticalNotifyCompletion in ResumptionData means it suspended,
                // and the builder calls MoveNext again when that awaiter completes. A false result
                // with no awaiter registers nothing.
                if (ResumptionFunc.Invoke(ref sm))
                    sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    sm.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref sm);
            }
            catch (Exception ex)
            {
                // An exception from any step faults the task instead of escaping MoveNext.
                sm.Data.MethodBuilder.SetException(ex);
            }
        }

        public override void SetStateMachine(ref ResumableStateMachine<ReloadStateData> sm, IAsyncStateMachine state) =>
            sm.Data.MethodBuilder.SetStateMachine(state);
    }

    internal sealed partial class ResultAwaiterState
    {
        /// <summary>
        /// The awaiter of the reload's outcome, plus the function that builds the next step from
        /// that outcome.
        /// </summary>
        public TaskAwaiter<Outcome> awaiter;
        public FSharpFunc<Outcome, ReloadCode> continuation;

        public ResultAwaiterState(TaskAwaiter<Outcome> awaiter, FSharpFunc<Outcome, ReloadCode> continuation)
        {
            this.awaiter = awaiter;
            this.continuation = continuation;
        }
    }

    internal sealed class AwaitResultResumption
    {
        public FSharpFunc<Outcome, ReloadCode> continuation;
        /// <summary>
        /// The awaiter is read through this ref cell when resuming, so it sees whatever awaiter was
        /// stored there at suspension.
        /// </summary>
        public FSharpRef<TaskAwaiter<Outcome>> awaiter;

        public AwaitResultResumption(FSharpFunc<Outcome, ReloadCode> continuation, FSharpRef<TaskAwaiter<Outcome>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        /// <summary>
        /// GetResult returns the outcome or rethrows the task's exception. The continuation then
        /// builds the next step, which runs at once on the same machine.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm) => continuation.Invoke(awaiter.contents.GetResult()).Invoke(ref sm);
    }

    internal sealed partial class ResumeUnitContinuation
    {
        /// <summary>
        /// Pairs with UnitAwaitResume below: the step it returns marks that await as finished.
        /// </summary>
        public override UnitCode Invoke(Unit unitVar) => new UnitCode(UnitResumeDone.Invoke);
    }

    internal sealed partial class UnitContinuation
    {
        /// <summary>
        /// Pairs with UnitAwaitStart below: the step it returns marks that await as finished.
        /// </summary>
        public override UnitCode Invoke(Unit unitVar) => new UnitCode(ResumeDone.Invoke);
    }

    internal sealed partial class ReloadResultHolder
    {
        public ReloadResultHolder(ReloadResultData value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            // Stores the answer and reports completion, so MoveNext passes this value to
            // SetResult.
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Sequencing helper: first runs, then the code that next produces. next is wrapped in a
    /// GeneratorRunner rather than invoked here.
    /// </summary>
    internal static ReloadCode then(UnitCode first, FSharpFunc<Unit, ReloadCode> next) =>
        new ReloadCode(new ReloadWorkspaceStateMachines.ReloadTaskPair(first, new ReloadCode(new ReloadWorkspaceStateMachines.GeneratorRunner(next).Invoke)).Invoke);

    /// <summary>
    /// Awaits the task and yields F#'s unit, which is null at runtime. A faulted or cancelled task
    /// rethrows its exception here.
    /// </summary>
    internal static async Task<Unit> asUnit(Task task)
    {
        await task;
        return null;
    }

    /// <summary>The call's reload, and the progress poller that reports it to the caller's token.</summary>
    internal sealed class HeldReload
    {
        public ReloadWorkspaceTool Tool;
        public RequestContext<CallToolRequestParams> ctx;
        public CancellationToken ct;
        public ReloadWorkspaceMcpData.Request request;
        public FSharpOption<ProgressToken> progressToken;
        public WorkspaceReload reload;
        public CancellationTokenSource stopProgress;
        public Task<Unit> poller;

        internal HeldReload(ReloadWorkspaceTool tool, RequestContext<CallToolRequestParams> ctx, CancellationToken ct, ReloadWorkspaceMcpData.Request request, FSharpOption<ProgressToken> progressToken, WorkspaceReload reload)
        {
            Tool = tool;
            this.ctx = ctx;
            this.ct = ct;
            this.request = request;
            this.progressToken = progressToken;
            this.reload = reload;
            // Linked to the call's token, so cancelling the call also stops the poller. Cancelling
            // stopProgress does not cancel ct.
            stopProgress = CancellationTokenSource.CreateLinkedTokenSource(ct);
            McpServer server = ctx?.Server;
            // With no token or no server, the poller is an already completed task, so awaiting it
            // later does not wait.
            poller = progressToken != null && server != null
                ? tool.reportProgress(server, progressToken.Value, reload, stopProgress.Token)
                : Task.FromResult<Unit>(null);
        }

        /// <summary>Waits for the reload at most the tool's hold, then stops the poller.</summary>
        internal ReloadCode Run()
        {
            // WhenAny ends as soon as either task ends and does not rethrow their exceptions, so a
            // faulted reload or a cancelled delay simply ends the wait. For example, with a hold
            // of 5 seconds and a reload that finishes after 2 seconds, the wait ends at 2 seconds.
            Task<Unit> held = asUnit(Task.WhenAny(reload.Completion, Task.Delay(Tool.hold.hold, ct)));
            // The wait starts here, and HoldElapsed then runs with this same HeldReload.
            return then(new UnitCode(new UnitAwaitStart(held.GetAwaiter(), UnitContinuation.Instance).Invoke), new HoldElapsed(this));
        }
    }

    /// <summary>
    /// After the hold: the poller is stopped and awaited, so no progress note overtakes the answer;
    /// a reload still running answers 'running', a finished one goes on with its outcome.
    /// </summary>
    internal sealed class HoldElapsed : FSharpFunc<Unit, ReloadCode>
    {
        public HeldReload held;

        internal HoldElapsed(HeldReload held)
        {
            this.held = held;
        }

        public override ReloadCode Invoke(Unit unitVar)
        {
            // Cancelled before the poller is awaited, since the poller was given
            // stopProgress.Token as its stop signal.
            held.stopProgress.Cancel();
            return then(new UnitCode(new UnitAwaitResume(held.poller.GetAwaiter(), ResumeUnitContinuation.Instance).Invoke), new PollerStopped(held));
        }
    }

    internal sealed class PollerStopped : FSharpFunc<Unit, ReloadCode>
    {
        public HeldReload held;

        internal PollerStopped(HeldReload held)
        {
            this.held = held;
        }

        public override ReloadCode Invoke(Unit unitVar)
        {
            // Disposed only after the await has finished, so the token source outlives the poller.
            held.stopProgress.Dispose();
            // Checked after the poller has stopped, so a reload that ended during the hold or
            // during the stop takes the finished path.
            if (!held.reload.Completion.IsCompleted)
                return new ReloadCode(new ReloadResultHolder(ReloadResponseFactory.RunningReloadResult(held.Tool, held.Tool.hold, held.reload)).Invoke);
            // Completion has finished at this point, so its awaiter holds the outcome that
            // FinalNote receives.
            return new ReloadCode(new ResultAwaiterState(held.reload.Completion.GetAwaiter(), new FinalNote(held)).Invoke);
        }
    }

    /// <summary>With the outcome: the final progress note (completed or failed), then the answer.</summary>
    internal sealed class FinalNote : FSharpFunc<Outcome, ReloadCode>
    {
        public HeldReload held;

        internal FinalNote(HeldReload held)
        {
            this.held = held;
        }

        public override ReloadCode Invoke(Outcome outcome)
        {
            // Without a token or a server, no note is sent and SummaryAwaitDone's step is used
            // instead.
            McpServer server = held.ctx?.Server;
            UnitCode note = held.progressToken != null && server != null
                ? new UnitCode(new UnitAwaitStart(asUnit(ReloadNotifications.sendBestEffort(held.Tool.logger, server, held.progressToken.Value, 100.0,
                    outcome.IsOk ? "workspace reload completed" : "workspace reload failed", held.ct)).GetAwaiter(), UnitContinuation.Instance).Invoke)
                : new UnitCode(SummaryAwaitDone.Invoke);
            // The answer is built only after the note step, so the note goes out before the
            // response.
            return then(note, new ReloadWorkspaceContinuation(held.Tool, held.request, held.reload, outcome));
        }
    }
}
