/*
 * Drives the await steps of a cancellable workspace-reload task that ends in an MCP reload result.
 * Each await step checks the state machine's cancellation token and boxes its awaiter in a ref
 * cell. If the awaiter is already complete, the step runs the resume step at once. Otherwise it
 * parks the awaiter and resume step in the state machine's dynamic resumption info and returns
 * false to suspend. Each resume step calls GetResult, so a faulted or cancelled task rethrows
 * there, then passes unit to the next continuation. ReloadWorkspaceContinuation turns the reload
 * outcome into the response via ReloadResponseFactory and wraps it in ReloadResultHolder.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Analysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Tools;
using ReloadResultData = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>;
using ReloadStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReloadWorkspaceMcpData.ReloadResult>>>;

namespace Telemetry;

internal static partial class ReloadWorkflows
{
    internal sealed partial class ResultAwaiterState
    {
        /// <summary>
        /// Await step for the reload outcome task. It returns true when the rest of the chain
        /// finished synchronously and false when it suspended waiting on the awaiter.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            ref var data = ref sm.Data;
            // Checking cancellation before awaiting means a cancelled token stops the workflow
            // here with an OperationCanceledException, even if the awaited task has already
            // completed.
            data.CancellationToken.ThrowIfCancellationRequested();
            // The ref cell lets the resume step read the same awaiter instance that is stored for
            // later scheduling.
            FSharpRef<TaskAwaiter<FSharpResult<ReloadSummary, string>>> futureCode = new FSharpRef<TaskAwaiter<FSharpResult<ReloadSummary, string>>>(awaiter);
            ResumptionFunc<ReloadStateData> continuation = new AwaitResultResumption(this.continuation, futureCode).Invoke;
            // A completed awaiter resumes inline, with nothing scheduled.
            if (futureCode.contents.IsCompleted)
            {
                return continuation(ref sm);
            }
            else
            {
                // Storing the awaiter as ICriticalNotifyCompletion lets the state machine's driver
                // register the stored ResumptionFunc as its completion callback. Both assignments
                // must happen before returning false.
                sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)futureCode.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = continuation;
                return false;
            }
        }
    }

    /// <summary>
    /// Terminal step for the summary await. Returning true reports the code as complete with
    /// nothing left to run.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class SummaryAwaitDone
    {
        internal static bool Invoke(ref ResumableStateMachine<ReloadStateData> sm) => true;
    }

    [Serializable]
    internal sealed partial class ResumeUnitContinuation : FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>>
    {
        /// <summary>
        /// Stateless unit continuation shared through the single Instance, so no allocation is
        /// needed per use.
        /// </summary>
        [DebuggerNonUserCode]
        internal ResumeUnitContinuation()
        {
        }

        internal static readonly ResumeUnitContinuation Instance = new ResumeUnitContinuation();
    }

    /// <summary>
    /// Resume step for a unit-returning await, run once the awaiter has completed.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnitAwaitState
    {
        /// <summary>
        /// Next piece of the workflow, called with unit after the await.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation;

        /// <summary>
        /// Shared with the await step that created it, so both see the same awaiter.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<Unit>> awaiter;

        public UnitAwaitState(
            FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation,
            FSharpRef<TaskAwaiter<Unit>> awaiter
        )
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            // GetResult rethrows the awaited task's exception or cancellation. Its unit value is
            // discarded.
            awaiter.contents.GetResult();
            // F# represents unit as null, so null is the unit argument. The returned resumable
            // code runs against the same state machine, and its bool becomes this step's result.
            return continuation.Invoke(null).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Await step for a unit task, following the same pattern as ResultAwaiterState but resuming
    /// into UnitAwaitState.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnitAwaitResume
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TaskAwaiter<Unit> awaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation;

        public UnitAwaitResume(
            TaskAwaiter<Unit> awaiter,
            FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation
        )
        {
            this.awaiter = awaiter;
            this.continuation = continuation;
        }

        /// <summary>
        /// Returns true if the continuation ran to completion inline, and false if execution
        /// suspended until the task completes.
        /// </summary>
        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            ref var data = ref sm.Data;
            data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter is copied into a fresh ref cell on each invocation, so each await gets
            // its own resume state.
            FSharpRef<TaskAwaiter<Unit>> futureCode = new FSharpRef<TaskAwaiter<Unit>>(awaiter);
            ResumptionFunc<ReloadStateData> continuation = new UnitAwaitState(this.continuation, futureCode).Invoke;
            if (futureCode.contents.IsCompleted)
            {
                return continuation(ref sm);
            }
            else
            {
                sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)futureCode.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = continuation;
                return false;
            }
        }
    }

    /// <summary>
    /// Terminal no-op step; returning true means finished.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class UnitResumeDone
    {
        internal static bool Invoke(ref ResumableStateMachine<ReloadStateData> sm) => true;
    }

    [Serializable]
    internal sealed partial class UnitContinuation : FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>>
    {
        /// <summary>
        /// Another stateless shared continuation with one cached Instance.
        /// </summary>
        [DebuggerNonUserCode]
        internal UnitContinuation()
        {
        }

        internal static readonly UnitContinuation Instance = new UnitContinuation();
    }

    /// <summary>
    /// Resume step paired with UnitAwaitStart; it behaves the same as UnitAwaitState.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnitAwaitContinuation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<Unit>> awaiter;

        public UnitAwaitContinuation(
            FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation,
            FSharpRef<TaskAwaiter<Unit>> awaiter
        )
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            awaiter.contents.GetResult();
            return continuation.Invoke(null).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Second await step for a unit task. On suspension, the driver later invokes the stored
    /// UnitAwaitContinuation.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class UnitAwaitStart
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TaskAwaiter<Unit> awaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation;

        public UnitAwaitStart(
            TaskAwaiter<Unit> awaiter,
            FSharpFunc<Unit, ResumableCode<ReloadStateData, Unit>> continuation
        )
        {
            this.awaiter = awaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ResumableStateMachine<ReloadStateData> sm)
        {
            ref var data = ref sm.Data;
            data.CancellationToken.ThrowIfCancellationRequested();
            FSharpRef<TaskAwaiter<Unit>> futureCode = new FSharpRef<TaskAwaiter<Unit>>(awaiter);
            ResumptionFunc<ReloadStateData> continuation = new UnitAwaitContinuation(this.continuation, futureCode).Invoke;
            if (futureCode.contents.IsCompleted)
            {
                return continuation(ref sm);
            }
            else
            {
                sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)futureCode.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = continuation;
                return false;
            }
        }
    }

    /// <summary>
    /// Terminal step that only reports completion.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class ResumeDone
    {
        internal static bool Invoke(ref ResumableStateMachine<ReloadStateData> sm) => true;
    }

    /// <summary>
    /// Final continuation. It receives unit after the last await and builds the tool's response
    /// from the captured values.
    /// </summary>
    [Serializable]
    internal sealed class ReloadWorkspaceContinuation : FSharpFunc<Unit, ResumableCode<ReloadStateData, ReloadResultData>>
    {
        public ReloadWorkspaceTool Tool;

        public ReloadWorkspaceMcpData.Request request;

        public WorkspaceReload reload;

        /// <summary>
        /// Result of the reload: a ReloadSummary on success or an error string. BuildReloadResult
        /// receives it unchanged.
        /// </summary>
        public FSharpResult<ReloadSummary, string> outcome;

        [DebuggerNonUserCode]
        internal ReloadWorkspaceContinuation(
            ReloadWorkspaceTool tool,
            ReloadWorkspaceMcpData.Request request,
            WorkspaceReload reload,
            FSharpResult<ReloadSummary, string> outcome
        )
        {
            this.Tool = tool;
            this.request = request;
            this.reload = reload;
            this.outcome = outcome;
        }

        public override ResumableCode<ReloadStateData, ReloadResultData> Invoke(Unit unitVar)
        {
            // Only reload.id is taken from the reload object; the tool, request and outcome are
            // passed through as captured.
            ReloadResultData result = ReloadResponseFactory.BuildReloadResult(Tool, request, reload.id, outcome);
            // The response is computed before any resumable code runs. Its value is stored in a
            // ReloadResultHolder, whose Invoke becomes the code handed back to the state machine.
            return new ResumableCode<ReloadStateData, ReloadResultData>(new ReloadResultHolder(result).Invoke);
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ReloadResultHolder
    {
        /// <summary>
        /// Holds the built response until the step that returns it runs.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReloadResultData value;
    }
}
