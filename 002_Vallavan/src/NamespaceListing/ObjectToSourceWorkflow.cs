/*
 * Implements one asynchronous, cancellable request as a resumable state machine built from small
 * closure classes: it resolves a reference to an object id, looks the object up in a symbol index,
 * reads its source text and turns that text into a Result for a response. ObjectToSourceEntry
 * wraps ObjectToSourceBody in a try/with whose handler converts exceptions, other than those
 * isCancel accepts, into failure results. The body runs its stages in a fixed order: resolve,
 * synchronous lookup, asynchronous lookup, source read, then fif. Any failing stage stores a
 * failure result and stops. Each await either continues inline or parks its awaiter and
 * continuation on the machine, and ResumptionMachine.MoveNext resumes from there.
 */
namespace NamespaceListing;

internal static partial class ObjectToSourceWorkflow {
    /// <summary>
    /// Terminal step for a failed symbol resolution. It holds a failure result built beforehand in
    /// ObjectToSourceBody and, when run, writes it into the machine's Result slot and reports
    /// completion, so no lookup or source read is started.
    /// </summary>
    internal sealed class ResolveFailureStep {
        /// <summary>
        /// The Result written as the request's outcome. It is supplied by the constructor and read
        /// only by Invoke.
        /// </summary>
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;
        public ResolveFailureStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value) {
            this.value = value;
        }

        /// <summary>
        /// Returning true tells the caller that this code finished without suspending. MoveNext
        /// then passes sm.Data.Result to the method builder as the task's result.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // The value must be stored before true is returned, because MoveNext reads this slot
            // immediately after a true return.
            sm.Data.Result = value;
            return true;
        }
    }
    /// <summary>
    /// Terminal step used when resolution produced an id but the synchronous TryAlObject lookup
    /// found nothing for it. It has the same shape as ResolveFailureStep and carries the
    /// AlObjectNotFound failure.
    /// </summary>
    internal sealed class ObjectNotFoundStep {
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;
        public ObjectNotFoundStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value) {
            this.value = value;
        }

        /// <summary>
        /// Completes the run with the stored failure. The asynchronous lookup below in
        /// ObjectToSourceBody is never reached on this path.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            sm.Data.Result = value;
            return true;
        }
    }
    /// <summary>
    /// Adapts an F# async lookup into a function from cancellation token to TaskAwaiter. The await
    /// step can then start the work with the machine's token at the moment it runs, instead of at
    /// the time the computation was built.
    /// </summary>
    internal sealed class ObjectLookupAwaiterFactory : Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> {
        /// <summary>
        /// The lookup computation returned by AlObjectInfoAsync. It is started only inside Invoke.
        /// </summary>
        public Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.ObjectLookupResult> asyncComputation;
        internal ObjectLookupAwaiterFactory(Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.ObjectLookupResult> asyncComputation) {
            this.asyncComputation = asyncComputation;
        }
        /// <summary>
        /// StartImmediateAsTask starts the computation on the calling thread and returns a Task. If
        /// the computation finishes without an asynchronous pause, the awaiter is already complete
        /// and the await step continues inline. Each call starts a separate run of the computation,
        /// so Invoke must be called once per await.
        /// </summary>
        public override System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult> Invoke(System.Threading.CancellationToken ct) {
            return Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<Vallavan.Workspace.ObjectLookupResult>(asyncComputation, Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
        }
    }
    /// <summary>
    /// Terminal step for a lookup result whose SourceCode is ValueNone. It reports
    /// AlObjectNotFound, built with the same call as in ObjectNotFoundStep's case, so the error
    /// kind alone does not tell the two cases apart.
    /// </summary>
    internal sealed class LookupNotFoundStep {
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;
        public LookupNotFoundStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value) {
            this.value = value;
        }

        /// <summary>
        /// Completes the run with the stored failure, so no source read is started for an object
        /// without source info.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            sm.Data.Result = value;
            return true;
        }
    }
    /// <summary>
    /// Same adapter as ObjectLookupAwaiterFactory, applied to the computation that reads an
    /// object's source text as a string. The token is supplied when the read starts.
    /// </summary>
    internal sealed class SourceTextAwaiterFactory : Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<string>> {
        public Microsoft.FSharp.Control.FSharpAsync<string> asyncComputation;
        internal SourceTextAwaiterFactory(Microsoft.FSharp.Control.FSharpAsync<string> asyncComputation) {
            this.asyncComputation = asyncComputation;
        }
        /// <summary>
        /// Starts the read through StartImmediateAsTask. A read that completes synchronously yields
        /// an awaiter that is already complete, and SourceTextAwaitStep then takes its inline path.
        /// </summary>
        public override System.Runtime.CompilerServices.TaskAwaiter<string> Invoke(System.Threading.CancellationToken ct) {
            return Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<string>(asyncComputation, Microsoft.FSharp.Core.FSharpOption<System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
        }
    }
    /// <summary>
    /// Function object that turns a QualifiedName into text by calling ToAlString with no optional
    /// character. It has no state, so one shared instance is enough.
    /// </summary>
    internal sealed class QualifiedNameFormatter : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Syntax.QualifiedName, string> {
        internal QualifiedNameFormatter() {
        }
        public override string Invoke(Vallavan.Syntax.QualifiedName name) {
            // A null FSharpOption is F#'s None, so ToAlString receives no optional character
            // argument here.
            return name.ToAlString((Microsoft.FSharp.Core.FSharpOption<char>)null);
        }
        /// <summary>
        /// Holds no state, so a single shared instance serves all callers.
        /// </summary>
        internal static readonly QualifiedNameFormatter Instance = new QualifiedNameFormatter();
    }
    /// <summary>
    /// Identity function over optional strings. It returns its argument unchanged, None (null)
    /// included, and is kept as a stateless shared instance.
    /// </summary>
    internal sealed class OptionalStringIdentity : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpOption<string>, Microsoft.FSharp.Core.FSharpOption<string>> {
        internal OptionalStringIdentity() {
        }
        public override Microsoft.FSharp.Core.FSharpOption<string> Invoke(Microsoft.FSharp.Core.FSharpOption<string> x) {
            return x;
        }
        /// <summary>
        /// Holds no state, so one instance can be shared.
        /// </summary>
        internal static readonly OptionalStringIdentity Instance = new OptionalStringIdentity();
    }
    /// <summary>
    /// Terminal step on the path where the source was read. It stores whatever Result fif produced
    /// from the text, success or failure, and reports completion.
    /// </summary>
    internal sealed class SourceResultStep {
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;
        public SourceResultStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value) {
            this.value = value;
        }

        /// <summary>
        /// Completes the run with fif's result, which MoveNext hands to the method builder.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            sm.Data.Result = value;
            return true;
        }
    }
    internal sealed partial class SourceContinuation : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> {
        /// <summary>
        /// Values captured from earlier stages: the tool, the original request, the compilation
        /// unit from TryAlObject and the source file info from the asynchronous lookup. All four go
        /// to fif together with the text.
        /// </summary>
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
        public Vallavan.Workspace.CompilationUnitInfo compilationUnit;
        public Vallavan.Workspace.SourceFileInfo sourceInfo;
        /// <summary>
        /// Runs after the source text has been read. fif is called synchronously with the text and
        /// its outcome is wrapped in a terminal step, so no further awaiting happens after this
        /// point.
        /// </summary>
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(string v) {
            // An exception thrown by fif surfaces inside the try/with that TryCatchStep set up, so
            // ExceptionHandler decides whether it becomes a failure result or is rethrown.
            Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> result = ObjectToSourceWorkflow.fif(@this, request, compilationUnit, sourceInfo, v);
            return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new SourceResultStep(result).Invoke);
        }
    }
    /// <summary>
    /// Resume point after the source read. It takes the string from the shared awaiter and runs the
    /// code the continuation builds from it on the same machine. It runs inline when the read
    /// finished at once, or later from MoveNext after a suspension.
    /// </summary>
    internal sealed class StringAwaitContinuation {
        /// <summary>
        /// Builds the next stage's code from the read text. In this file it is a
        /// SourceContinuation.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
        /// <summary>
        /// A ref cell rather than a plain TaskAwaiter copy, so this continuation and the await step
        /// that created it share one holder of the awaiter.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<string>> awaiter;
        public StringAwaitContinuation(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation, Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<string>> awaiter) {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // GetResult returns the text, or rethrows the read's exception or cancellation. Either
            // propagates into the surrounding try/with and reaches ExceptionHandler.
            string source = awaiter.contents.GetResult();
            // Running the built code with the same sm keeps Result and the resumption state in one
            // machine. Its completion flag is returned to the caller unchanged.
            return continuation.Invoke(source).Invoke(ref sm);
        }
    }
    /// <summary>
    /// Await step for the source read. It starts the read with the machine's token, then either
    /// continues inline or suspends by leaving the awaiter and a resume function on the machine for
    /// MoveNext.
    /// </summary>
    internal sealed class SourceTextAwaitStep {
        /// <summary>
        /// Factory that starts the read. In this file it is a SourceTextAwaiterFactory.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<string>> getAwaiter;
        /// <summary>
        /// Receives the text once it is available. In this file it is a SourceContinuation.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
        public SourceTextAwaitStep(Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<string>> getAwaiter, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation) {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // Cancellation is checked before the read starts, so no new work begins for a request
            // that is already cancelled. The exception thrown here goes to ExceptionHandler, which
            // rethrows it only if isCancel accepts it.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            // Invoking the factory starts the read. Wrapping the awaiter in an FSharpRef lets the
            // continuation created below read this same awaiter.
            Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<string>> awaiter = new Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<string>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            // The resume function is created before the completion check because both paths need
            // it: the inline path calls it now and the suspend path stores it.
            var cont = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>(new StringAwaitContinuation(continuation, awaiter).Invoke);
            // Fast path: when the read finished synchronously, nothing suspends and the text is
            // used at once. For example, text already in memory completes here without a trip
            // through MoveNext.
            if (awaiter.Value.IsCompleted) {
                return cont.Invoke(ref sm);
            }
            else {
                // Boxing the TaskAwaiter lets MoveNext recognise it as an
                // ICriticalNotifyCompletion and register its callback. Without it, MoveNext would
                // find nothing to wait on.
                sm.ResumptionDynamicInfo.ResumptionData = (object)awaiter.contents;
                // When the read completes, MoveNext calls this function, which resumes at
                // StringAwaitContinuation.
                sm.ResumptionDynamicInfo.ResumptionFunc = cont;
                // False signals suspension: no result is set yet, and MoveNext must register for
                // resumption instead of completing the task.
                return false;
            }
        }
    }
    internal sealed partial class LookupResultContinuation : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> {
        /// <summary>
        /// Values carried from ObjectToSourceBody: the tool, the request and the compilation unit
        /// found by TryAlObject. They are passed to SourceContinuation together with the looked-up
        /// source info.
        /// </summary>
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
        public Vallavan.Workspace.CompilationUnitInfo compilationUnit;
        /// <summary>
        /// Branches on the lookup result's SourceCode. With no source info, the request fails with
        /// AlObjectNotFound. Otherwise, reading the source text becomes the next await.
        /// </summary>
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(Vallavan.Workspace.ObjectLookupResult lookupResult) {
            Microsoft.FSharp.Core.FSharpValueOption<Vallavan.Workspace.SourceFileInfo> valueOption = lookupResult.SourceCode;
            // Tag 1 of an FSharpValueOption is ValueSome and falls through to the code below. Tag
            // 0, ValueNone, takes the else branch.
            if (valueOption.Tag == 1) {
            }
            else {
                // Returns a terminal step, so the source read below is never started for an object
                // without source info.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new LookupNotFoundStep(Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failure<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(Vallavan.Services.ModelContextProtocol.Data.McpError.AlObjectNotFound)).Invoke);
            }

            // Item is read only after the ValueSome check above, so it always holds a
            // SourceFileInfo here.
            Vallavan.Workspace.SourceFileInfo info = valueOption.Item;
            // ReadTextAsync provides the read computation. The factory starts it with
            // StartImmediateAsTask only when SourceTextAwaitStep invokes it with the machine's
            // cancellation token.
            var getAwaiter = new SourceTextAwaiterFactory(info.Source.ReadTextAsync());
            // Chains two stages: await the text, then hand it to SourceContinuation along with the
            // tool, request, compilation unit and info.
            return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new SourceTextAwaitStep(getAwaiter, new SourceContinuation(@this, request, compilationUnit, info)).Invoke);
        }
    }
    /// <summary>
    /// Resume point after the asynchronous lookup. It extracts the ObjectLookupResult from the
    /// shared awaiter and runs the code that LookupResultContinuation builds from it.
    /// </summary>
    internal sealed class ObjectLookupContinuation {
        public Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
        /// <summary>
        /// A shared ref cell holding the lookup awaiter. ObjectLookupAwaitStep fills it before this
        /// continuation can run.
        /// </summary>
        public Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> awaiter;
        public ObjectLookupContinuation(Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation, Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> awaiter) {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // GetResult rethrows a failed or cancelled lookup, so errors from AlObjectInfoAsync
            // reach ExceptionHandler instead of being read as a result.
            Vallavan.Workspace.ObjectLookupResult lookupResult = awaiter.contents.GetResult();
            // The continuation decides between a terminal not-found step and the source-read
            // stage, and runs that stage on the same machine.
            return continuation.Invoke(lookupResult).Invoke(ref sm);
        }
    }
    /// <summary>
    /// Await step for the asynchronous index lookup. It follows SourceTextAwaitStep's pattern:
    /// check cancellation, start the work, then either continue inline or suspend.
    /// </summary>
    internal sealed class ObjectLookupAwaitStep {
        public Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> getAwaiter;
        public Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
        public ObjectLookupAwaitStep(Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> getAwaiter, Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.ObjectLookupResult, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation) {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // Cancellation is checked before the lookup starts, so a request that is already
            // cancelled does not query the index.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            // Invoking the factory starts AlObjectInfoAsync's computation with the machine's
            // token. The ref cell shares the awaiter with ObjectLookupContinuation.
            Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>> awaiter = new Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Vallavan.Workspace.ObjectLookupResult>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            // The resume function is built first because both the inline path and the suspend path
            // below need it.
            var cont = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>(new ObjectLookupContinuation(continuation, awaiter).Invoke);
            // Fast path for a lookup that finished synchronously: the result is consumed at once
            // without suspending.
            if (awaiter.Value.IsCompleted) {
                return cont.Invoke(ref sm);
            }
            else {
                // The boxed TaskAwaiter is what MoveNext reads back as an
                // ICriticalNotifyCompletion to schedule resumption.
                sm.ResumptionDynamicInfo.ResumptionData = (object)awaiter.contents;
                // MoveNext calls this function when the lookup completes, which resumes at
                // ObjectLookupContinuation.
                sm.ResumptionDynamicInfo.ResumptionFunc = cont;
                // False leaves the task incomplete. MoveNext must register the callback instead of
                // calling SetResult.
                return false;
            }
        }
    }
    internal sealed partial class ObjectToSourceBody : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> {
        /// <summary>
        /// The tool supplies symbols, the index used for both resolution and lookup. The request
        /// supplies fhn, the reference to resolve.
        /// </summary>
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
        /// <summary>
        /// Runs the synchronous checks in order and returns the code for the first asynchronous
        /// stage. Any check that fails returns a terminal step holding a failure result, so the
        /// later checks and awaits are skipped.
        /// </summary>
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // resolveSymbol yields either an int object id (Ok) or a pair of an McpError and an
            // optional message (Error).
            Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>> matchValue = Vallavan.Services.ModelContextProtocol.Tools.McpObjectAddress.resolveSymbol(request.fhn, @this.symbols);
            // Tag 0 of an FSharpResult is Ok and falls through. Tag 1, Error, takes the else
            // branch.
            if (matchValue.Tag == 0) {
            }
            else {
                // failureWithOpt takes the optional message first and the McpError second, the
                // reverse of the tuple's layout. For example, Error (e, Some msg) becomes
                // failureWithOpt(Some msg, e).
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new ResolveFailureStep(Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWithOpt<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(matchValue.ErrorValue.Item2, matchValue.ErrorValue.Item1)).Invoke);
            }

            // ResultValue is valid only for Ok, which the check above guarantees here.
            int foundId = matchValue.ResultValue;
            // A second, synchronous lookup of the same id. A null FSharpOption is None and means
            // the index holds no object for an id that resolution accepted.
            Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Workspace.CompilationUnitInfo, Vallavan.Workspace.AlObjectInfo>> objectInfoOpt = @this.symbols.TryAlObject(foundId);
            // Non-null means Some, which falls through to the asynchronous stage.
            if ((object)objectInfoOpt != null) {
            }
            else {
                // Ends with AlObjectNotFound before any asynchronous work starts.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new ObjectNotFoundStep(Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failure<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(Vallavan.Services.ModelContextProtocol.Data.McpError.AlObjectNotFound)).Invoke);
            }

            Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Workspace.CompilationUnitInfo, Vallavan.Workspace.AlObjectInfo>> v = objectInfoOpt;
            // Only the compilation unit from the (CompilationUnitInfo, AlObjectInfo) pair is
            // carried forward. The source location comes from the asynchronous lookup instead.
            Vallavan.Workspace.CompilationUnitInfo compilationUnit = v.Value.Item1;
            // AlObjectInfoAsync is called with the same symbols and id. The factory starts its
            // computation only once ObjectLookupAwaitStep supplies the token.
            var getAwaiter = new ObjectLookupAwaiterFactory(Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.AlObjectInfoAsync(@this.symbols, foundId));
            // Chains the lookup await into LookupResultContinuation, which decides whether a
            // source read follows.
            return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new ObjectLookupAwaitStep(getAwaiter, new LookupResultContinuation(@this, request, compilationUnit)).Invoke);
        }
    }
    /// <summary>
    /// Delays building the body's code until the machine actually runs it. Because the generator is
    /// called only inside Invoke, exceptions thrown while building it, such as from resolveSymbol
    /// or TryAlObject, occur inside the try/with that wraps this step.
    /// </summary>
    internal sealed class GeneratorRunStep {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator;
        public GeneratorRunStep(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator) {
            this.generator = generator;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // Unit is represented as null, and the body ignores it. The built code runs
            // immediately on the same machine.
            return generator.Invoke((Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
        }
    }
    /// <summary>
    /// Terminal step holding the failure result that ExceptionHandler built from a caught
    /// exception. The task then completes normally with an error value.
    /// </summary>
    internal sealed class ExceptionResultStep {
        public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;
        public ExceptionResultStep(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value) {
            this.value = value;
        }

        /// <summary>
        /// Completes the run with the exception-derived failure, so a caught exception does not
        /// fault the task.
        /// </summary>
        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            sm.Data.Result = value;
            return true;
        }
    }
    /// <summary>
    /// Catch handler given to TryWithDynamic. Exceptions that isCancel accepts are rethrown and end
    /// the task through MoveNext's catch and SetException. Every other exception becomes a failure
    /// result from ofException, and the task completes normally.
    /// </summary>
    internal sealed class ExceptionHandler : Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> {
        internal ExceptionHandler() {
        }
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(System.Exception ex) {
            // The empty then-branch falls through to the rethrow below. The else branch returns
            // before reaching it.
            if (Vallavan.Basis.Ex.isCancel(ex)) {
            }
            else {
                // Converts the exception into a Result for the response type, so the caller
                // receives an error value instead of a faulted task.
                var result = Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.ofException<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(ex);
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new ExceptionResultStep(result).Invoke);
            }

            // ExceptionDispatchInfo rethrows the same exception object with its original stack
            // trace preserved, instead of starting a new trace at this handler.
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            // Throw never returns. This return only satisfies the method's return type.
            return null;
        }
        /// <summary>
        /// Holds no state, so every run shares this one instance.
        /// </summary>
        internal static readonly ExceptionHandler Instance = new ExceptionHandler();
    }
    /// <summary>
    /// Runs the computation under TryWithDynamic, with catchHandler as the with-clause.
    /// TryWithDynamic also covers code resumed after a suspension, so exceptions raised after the
    /// lookup or read awaits still reach the handler.
    /// </summary>
    internal sealed class TryCatchStep {
        public Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> computation;
        public Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> catchHandler;
        public TryCatchStep(Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> computation, Microsoft.FSharp.Core.FSharpFunc<System.Exception, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> catchHandler) {
            this.computation = computation;
            this.catchHandler = catchHandler;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // The returned flag is the computation's own, or the handler's if an exception was
            // caught. False still means suspended, and the try stays in force for the resumed
            // part.
            return Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(ref sm, computation, catchHandler);
        }
    }
    internal sealed partial class ObjectToSourceEntry : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> {
        /// <summary>
        /// The tool and request, passed straight to ObjectToSourceBody.
        /// </summary>
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
        public Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
        /// <summary>
        /// Assembles the full pipeline: the body's code, deferred through GeneratorRunStep and
        /// wrapped in TryCatchStep with the shared ExceptionHandler. Nothing runs until the
        /// returned code is invoked on a machine.
        /// </summary>
        public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new TryCatchStep(new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(new GeneratorRunStep(new ObjectToSourceBody(@this, request)).Invoke), ExceptionHandler.Instance).Invoke);
        }
    }
    /// <summary>
    /// Calls a unit-taking generator and runs the code it returns on the given machine, so the
    /// generator's work also starts only when the machine runs. Its behaviour matches
    /// GeneratorRunStep.
    /// </summary>
    internal sealed class GeneratorStartStep {
        public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator;
        public GeneratorStartStep(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator) {
            this.generator = generator;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // Unit is passed as null. The completion flag from the built code is returned
            // unchanged.
            return generator.Invoke((Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
        }
    }
    /// <summary>
    /// Wraps stored ResumableCode so it can be invoked as a step. It runs the code on the given
    /// machine and returns its completion flag unchanged.
    /// </summary>
    internal sealed class CodeRunStep {
        public Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> code;
        public CodeRunStep(Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> code) {
            this.code = code;
        }

        internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            return this.code.Invoke(ref sm);
        }
    }
    internal sealed partial class ResumptionMachine : Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> {
        public Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> initialResumptionFunc;
        /// <summary>
        /// Drives the machine each time it starts or an awaited operation completes. It runs the
        /// current ResumptionFunc, then completes the task, registers for resumption, or faults the
        /// task.
        /// </summary>
        public override void MoveNext(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm) {
            // Exceptions are recorded instead of being handled inside the try, so SetException is
            // called in one place, after the block.
            System.Exception error = null;
            // ResumptionData is cleared first so that a stale awaiter from an earlier suspension
            // is not mistaken for a new one after this run.
            try {
                (sm).ResumptionDynamicInfo.ResumptionData = null;
                // True from ResumptionFunc means the whole pipeline finished and Data.Result holds
                // the Result, success or failure, which becomes the task's value.
                if (ResumptionFunc.Invoke(ref sm)) {
                    (sm).Data.MethodBuilder.SetResult((sm).Data.Result);
                    // After SetResult the task is complete. Returning here skips the error
                    // handling below.
                    return;
                }
                else {
                    // A false return means a step has parked an awaiter here, as
                    // SourceTextAwaitStep and ObjectLookupAwaitStep do. The boxed TaskAwaiter
                    // implements ICriticalNotifyCompletion.
                    var d = (sm).ResumptionDynamicInfo.ResumptionData;
                    var d_aw = d as System.Runtime.CompilerServices.ICriticalNotifyCompletion;
                    // Before this call, ResumptionFunc was set to the stored continuation, so the
                    // next MoveNext resumes just after the await. AwaitOnCompleted registers
                    // MoveNext as the awaiter's continuation.
                    if (d_aw != null) {
                        (sm).Data.MethodBuilder.AwaitOnCompleted<System.Runtime.CompilerServices.ICriticalNotifyCompletion, Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>>(ref d_aw, ref sm);
                        // Returns with the task still pending. The awaiter's completion calls
                        // MoveNext again.
                        return;
                    }
                }
            }
            catch (System.Exception ex) {
                // Failure results never come through here, because they complete normally.
                // Exceptions land here when they escape ExceptionHandler, such as ones that
                // isCancel accepted, or when they are thrown outside the try/with.
                error = ex;
            }

            // AsyncTaskMethodBuilder decides the final state: an OperationCanceledException leaves
            // the task cancelled, and any other exception leaves it faulted.
            if (error != null) {
                (sm).Data.MethodBuilder.SetException(error);
            }
        }

        /// <summary>
        /// Forwards the boxed state machine to the method builder, which the IAsyncStateMachine
        /// contract requires when the machine is moved to the heap on its first suspension.
        /// </summary>
        public override void SetStateMachine(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm, System.Runtime.CompilerServices.IAsyncStateMachine state) {
            (sm).Data.MethodBuilder.SetStateMachine(state);
        }
    }
}
