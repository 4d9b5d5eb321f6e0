#nullable enable
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Threading;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using ModelContextProtocol.Server;
using ModelContextProtocol.Protocol;
using IcedTasks;

namespace NamespaceListing {
    internal static partial class ReloadWorkspaceStateMachines {
        internal sealed partial class ReloadTaskPair { 
        public ReloadTaskPair(ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,Unit> task1, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> task2) {
        this.task1 = task1;
        this.task2 = task2;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
        return ResumableCode.CombineDynamic<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>(ref sm, this.task1, this.task2);
        }
        
        }
        
        [Serializable ()]
        internal sealed partial class ReloadWorkspaceClosure : FSharpFunc<Unit,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> {
        public ReloadWorkspaceTool Tool;
        public RequestContext<CallToolRequestParams> ctx;
        public CancellationToken ct;
        public ReloadWorkspaceMcpData.Request request;
        public FSharpOption<ProgressToken> progressToken;
        [DebuggerNonUserCode ()]
        internal ReloadWorkspaceClosure(ReloadWorkspaceTool tool, RequestContext<CallToolRequestParams> ctx, CancellationToken ct, ReloadWorkspaceMcpData.Request request, FSharpOption<ProgressToken> progressToken) {
        this.Tool = tool;
        this.ctx = ctx;
        this.ct = ct;
        this.request = request;
        this.progressToken = progressToken;
        }
        }
        
        [Serializable ()]
        [CompilationMapping (SourceConstructFlags.Closure)]
        internal sealed class GeneratorRunner { 
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> generator;
        public GeneratorRunner(FSharpFunc<Unit,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> generator) {
        this.generator = generator;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
        return this.generator.Invoke(null!).Invoke(ref sm);
        }
        
        }
        
        [Serializable ()]
        [CompilationMapping (SourceConstructFlags.Closure)]
        internal sealed class SetResultState { 
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public McpData.Result<ReloadWorkspaceMcpData.ReloadResult> Result;
        public SetResultState(McpData.Result<ReloadWorkspaceMcpData.ReloadResult> result) {
        this.Result = result;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
        sm.Data.Result = this.Result;
        return true;
        }
        
        }
        
        [Serializable ()]
        internal sealed class ResultContinuation : FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> {
            [DebuggerNonUserCode ()]
            internal ResultContinuation() {
            }
            public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> Invoke(McpData.Result<ReloadWorkspaceMcpData.ReloadResult> result) {
            return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>(new SetResultState(result).Invoke);
            }
            internal static readonly ResultContinuation Instance = new ResultContinuation();
        }
        
        [Serializable ()]
        [CompilationMapping (SourceConstructFlags.Closure)]
        internal sealed class AwaiterContinuation2 {
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> continuation;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> awaiter;
        public AwaiterContinuation2(FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> continuation, FSharpRef<TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> awaiter) {
        this.continuation = continuation;
        this.awaiter = awaiter;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
            McpData.Result<ReloadWorkspaceMcpData.ReloadResult> result = this.awaiter.contents.GetResult();
            return this.continuation.Invoke(result).Invoke(ref sm);
        }
        
        }
        
        [Serializable ()]
        [CompilationMapping (SourceConstructFlags.Closure)]
        internal sealed class AwaitResultState { 
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> awaiter;
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> continuation;
        public AwaitResultState(TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> awaiter, FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> continuation) {
        this.awaiter = awaiter;
        this.continuation = continuation;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
            ref CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> data = ref sm.Data;
            data.CancellationToken.ThrowIfCancellationRequested();
            FSharpRef<TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> awaiterRef = new FSharpRef<TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>(this.awaiter);
            ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> resumption = new ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>>(new AwaiterContinuation2(this.continuation, awaiterRef).Invoke);
            if (awaiterRef.contents.IsCompleted) {
            return resumption.Invoke(ref sm);
            }
            else {
            sm.ResumptionDynamicInfo.ResumptionData = ((ICriticalNotifyCompletion)awaiterRef.contents);
            sm.ResumptionDynamicInfo.ResumptionFunc = resumption;
            return false;
            }
        }
        
        }
        
        [Serializable ()]
        [CompilationMapping (SourceConstructFlags.Closure)]
        internal sealed class ReturnValueState { 
        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        public McpData.Result<ReloadWorkspaceMcpData.ReloadResult> value;
        public ReturnValueState(McpData.Result<ReloadWorkspaceMcpData.ReloadResult> value) {
        this.value = value;
        }
        internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>> sm) {
        sm.Data.Result = this.value;
        return true;
        }
        
        }
        
        [Serializable ()]
        internal sealed class ExceptionHandler : FSharpFunc<Exception,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> {
        [DebuggerNonUserCode ()]
        internal ExceptionHandler() {
        }
        public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> Invoke(Exception exception) {
            OperationCanceledException? canceled = exception as OperationCanceledException;
            if (canceled != null) {
            TaskAwaiter<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>> awaiter = Task.FromException<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>((Exception)canceled).GetAwaiter();
            FSharpFunc<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>> continuation = ResultContinuation.Instance;
            return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>(new AwaitResultState(awaiter, continuation).Invoke);
            }
            McpData.Result<ReloadWorkspaceMcpData.ReloadResult> failure = McpErrorModule.failureWith<ReloadWorkspaceMcpData.ReloadResult>(McpErrorModule.detailOf(exception), McpError.UnknownError);
            return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>,AsyncTaskMethodBuilder<McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>>,McpData.Result<ReloadWorkspaceMcpData.ReloadResult>>(new ReturnValueState(failure).Invoke);
        }
        internal static readonly ExceptionHandler Instance = new ExceptionHandler();
        }
    }
}
