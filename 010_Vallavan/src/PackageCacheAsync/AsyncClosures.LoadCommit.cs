/*
 * Loads a package commit from its commit file as an F# async and feeds the outcome into the
 * agent's state. LoadCommitFromFile opens the file stream and pairs the parse computation with a
 * compensation built over that same stream. LoadCommitComputation reads the running async's
 * cancellation token and, through CancellableComputation, hands the computation, the compensation
 * and the token to CompensationDispatch.CreateCompensatedWorkflow. ComputationStarter runs the
 * parse with result, error and cancel handlers. The error and cancel handlers tag their outcome as
 * one case of a three-way choice and pass it to CompensationDispatch.StartCompensatedAsync.
 * HandleLoadedCommit then logs, records the commit or a failure, and awaits a work-state update,
 * and small singleton closures finish each step with the unit value.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using App.PackageCacheMessages;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync;

static partial class AsyncClosures {

    internal sealed partial class ErrorCompletionHandler : FSharpFunc<Exception, Unit> {
        /// <summary>
        /// Tags the exception as the second case of the result/exception/cancellation choice, so
        /// StartCompensatedAsync gets it together with the compensation and the same three
        /// continuations; returning null is how the F# unit value appears in C#.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            CompensationDispatch.StartCompensatedAsync(this.compensation, FSharpChoice<FSharpResult<PackageCommit, Exception>, Exception, OperationCanceledException>.NewChoice2Of3(exn), this.onNext, this.onError, this.onCancel);
            return null;
        }
    }
    /// <summary>
    /// Cancellation counterpart of ErrorCompletionHandler: it captures the same compensation and
    /// continuations, and on cancellation forwards the OperationCanceledException instead of an
    /// ordinary exception.
    /// </summary>
    [Serializable]
    internal sealed class CancelContinuation : FSharpFunc<OperationCanceledException, Unit> {
        /// <summary>
        /// Async passed to StartCompensatedAsync along with the outcome; ComputationStarter gives
        /// the same instance to all three handlers it creates.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit> onNext;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpFunc<Exception, Unit> onError;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Choice3Of3 marks cancellation, so the dispatcher can tell it apart from a failure
        /// (Choice2Of3) and from the first case, which carries the parse result.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn)
        {
            CompensationDispatch.StartCompensatedAsync(this.compensation, FSharpChoice<FSharpResult<PackageCommit, Exception>, Exception, OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
            return null;
        }
    }
    /// <summary>
    /// Takes the caller's success, error and cancel continuations as one tuple, the shape
    /// FSharpAsync.FromContinuations passes to its argument, and starts the captured computation
    /// with them.
    /// </summary>
    [Serializable]
    internal sealed class ComputationStarter : FSharpFunc<Tuple<FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<FSharpResult<PackageCommit, Exception>> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public CancellationToken ct;

        [System.Diagnostics.DebuggerNonUserCode]
        internal ComputationStarter(FSharpAsync<FSharpResult<PackageCommit, Exception>> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            FSharpFunc<FSharpResult<PackageCommit, Exception>, Unit> item = tupledArg.Item1;
            FSharpFunc<Exception, Unit> item2 = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> item3 = tupledArg.Item3;
            // The three handlers share the same compensation and continuations, so the error and
            // cancel paths both go through CompensationDispatch. The token captured at
            // construction is passed explicitly, so the computation sees cancellation of that
            // token.
            FSharpAsync.StartWithContinuations(this.computation, new AsyncClosures.ResultCompletionHandler(this.compensation, item, item2, item3), new ErrorCompletionHandler(this.compensation, item, item2, item3), new CancelContinuation(this.compensation, item, item2, item3), FSharpOption<CancellationToken>.Some(this.ct));
            return null;
        }
    }
    /// <summary>
    /// Binder that runs once the ambient token is known. It turns the token into a
    /// FromContinuations async, so the compensated workflow uses the token of whoever runs the
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class CancellableComputation : FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<PackageCommit, Exception>>> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<FSharpResult<PackageCommit, Exception>> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerNonUserCode]
        internal CancellableComputation(FSharpAsync<FSharpResult<PackageCommit, Exception>> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<FSharpResult<PackageCommit, Exception>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.FromContinuations(CompensationDispatch.CreateCompensatedWorkflow(this.computation, this.compensation, ct));
        }
    }
    /// <summary>
    /// Async body that runs the token-reading async in the current activation and feeds its token
    /// to the binder, the C# shape of reading Async.CancellationToken with let!.
    /// </summary>
    [Serializable]
    internal sealed class BindToCancellationToken : FSharpFunc<AsyncActivation<FSharpResult<PackageCommit, Exception>>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<CancellationToken> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<PackageCommit, Exception>>> binder;

        [System.Diagnostics.DebuggerNonUserCode]
        internal BindToCancellationToken(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<PackageCommit, Exception>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// AsyncPrimitives.Bind continues in the same activation, so the binder's async inherits
        /// the caller's continuations and cancellation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FSharpResult<PackageCommit, Exception>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Body delayed by LoadCommitFromFile. Each run builds a fresh token-reading async, so the
    /// token comes from that run and not from when the closure was created.
    /// </summary>
    [Serializable]
    internal sealed class LoadCommitComputation : FSharpFunc<Unit, FSharpAsync<FSharpResult<PackageCommit, Exception>>> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<FSharpResult<PackageCommit, Exception>> computation;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerNonUserCode]
        internal LoadCommitComputation(FSharpAsync<FSharpResult<PackageCommit, Exception>> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<FSharpResult<PackageCommit, Exception>> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken yields the token of the computation that is running.
            // Reading it here lets the token of the code that starts this async reach
            // CreateCompensatedWorkflow.
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<FSharpResult<PackageCommit, Exception>>> binder = new AsyncClosures.CancellableComputation(this.computation, this.compensation);
            return AsyncPrimitives.MakeAsync(new AsyncClosures.BindToCancellationToken(cancellationToken, binder));
        }
    }
    [Serializable]
    internal sealed partial class LoadCommitFromFile : FSharpFunc<Unit, FSharpAsync<FSharpResult<PackageCommit, Exception>>> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public PackageCacheModuleAgent @this;

         /// <summary>
         /// Source of the commit file; a new read stream is opened from it on every Invoke.
         /// </summary>
         public IFileAccessor commitFileAccessor;

        /// <summary>
        /// The stream is opened as soon as this closure is invoked, before the returned async
        /// starts. The parse computation and the compensation closure capture the same stream
        /// object, so the compensation acts on the exact stream being read.
        /// </summary>
        public override FSharpAsync<FSharpResult<PackageCommit, Exception>> Invoke(Unit unitVar)
        {
            Stream stream = this.commitFileAccessor.OpenRead();
            FSharpAsync<FSharpResult<PackageCommit, Exception>> computation = PackageCache.tryLoadCommitFromStreamAsync(stream, this.@this.options.Logger);
            FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncClosures.StreamResourceClosure(stream));
            // Delay defers building the token-bound workflow until the returned async is actually
            // run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AsyncClosures.LoadCommitComputation(computation, compensation));
        }
    }
    [Serializable]
    internal sealed partial class HandleLoadedCommit : FSharpFunc<FSharpResult<PackageCommit, Exception>, FSharpAsync<Unit>> {
        /// <summary>
        /// Continuation after the commit load. A failed load logs the exception and moves the agent
        /// to Failed with a PackageCommitError. A successful load stores the commit on the agent
        /// and moves it to Ready.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public PackageCacheModuleAgent @this;

        public override FSharpAsync<Unit> Invoke(FSharpResult<PackageCommit, Exception> loaded)
        {
            FSharpAsync<Unit> async;
            if (loaded.IsError)
            {
                Exception errorValue = loaded.ErrorValue;
                Typex_ILogger.LogErrorSafely(this.@this.options.Logger, errorValue, "{agent:l} error reading package commit file", new object[] { this.@this.agentDescriptor });
                PackageCacheModuleAgentFailure error = PackageCacheModuleAgentFailure.NewPackageCommitError(errorValue);
                async = this.@this.updateWorkStateAsync(PackageCacheModuleAgentState.NewFailed(error));
                // Wrapping the update means the returned async ends with unit only after
                // updateWorkStateAsync completes, and the failed load itself raises nothing
                // further.
                return AsyncPrimitives.MakeAsync(new AwaitThenSucceed(async));
            }
            else
            {
                PackageCommit resultValue = loaded.ResultValue;
                PackageCommit packageCommit = resultValue;
                this.@this.options.Logger.Debug("{agent:l} package commit file is ok", this.@this.agentDescriptor);
                // The commit is stored before the Ready update async is even created, so it is
                // already set whenever that update runs.
                this.@this.commit = FSharpOption<PackageCommit>.Some(packageCommit);
                async = this.@this.updateWorkStateAsync(PackageCacheModuleAgentState.Ready);
                return AsyncPrimitives.MakeAsync(new AwaitThenComplete(async));
            }
        }
    }
    [Serializable]
    internal sealed partial class ContinueWithLoadedCommit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        /// <summary>
        /// Async body that binds the load computation to HandleLoadedCommit. The handler gets the
        /// load's result in the same activation, and its state update becomes part of this async.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public PackageCacheModuleAgent @this;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<FSharpResult<PackageCommit, Exception>> computation;

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, new AsyncClosures.HandleLoadedCommit(this.@this));
        }
    }
    /// <summary>
    /// Completes an activation successfully with null, the unit value. It holds no state, so one
    /// shared Instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal CompletedUnitActivation() {}

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

         internal static readonly CompletedUnitActivation Instance = new CompletedUnitActivation();
    }
    /// <summary>
    /// Binder that ignores the unit result of the previous step and returns an async that completes
    /// at once through CompletedUnitActivation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCompletedUnit : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal ReturnCompletedUnit() {}

        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            return AsyncPrimitives.MakeAsync(AsyncClosures.CompletedUnitActivation.Instance);
        }

         internal static readonly ReturnCompletedUnit Instance = new ReturnCompletedUnit();
    }
    /// <summary>
    /// Runs the captured unit async and then completes with unit. HandleLoadedCommit uses it to
    /// await the Ready update.
    /// </summary>
    [Serializable]
    internal sealed class AwaitThenComplete : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AwaitThenComplete(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, AsyncClosures.ReturnCompletedUnit.Instance);
        }
    }
    /// <summary>
    /// Behaves exactly like CompletedUnitActivation: it succeeds the activation with the unit
    /// value, through a single shared Instance.
    /// </summary>
    [Serializable]
    internal sealed class SucceedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal SucceedActivation() {}

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

         internal static readonly SucceedActivation Instance = new SucceedActivation();
    }
    /// <summary>
    /// Binder that discards the previous unit result and returns an async built on
    /// SucceedActivation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSucceedActivation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal ReturnSucceedActivation() {}

        public override FSharpAsync<Unit> Invoke(Unit _arg11)
        {
            return AsyncPrimitives.MakeAsync(AsyncClosures.SucceedActivation.Instance);
        }

         internal static readonly ReturnSucceedActivation Instance = new ReturnSucceedActivation();
    }
    /// <summary>
    /// HandleLoadedCommit uses this on the error path. Like AwaitThenComplete, it awaits the state
    /// update and then succeeds with unit.
    /// </summary>
    [Serializable]
    internal sealed class AwaitThenSucceed : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AwaitThenSucceed(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, AsyncClosures.ReturnSucceedActivation.Instance);
        }
    }
    /// <summary>
    /// A third stateless activation that succeeds with the unit value. It is shared through
    /// Instance and used by ReturnCompletedActivation.
    /// </summary>
    [Serializable]
    internal sealed class CompletedActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal CompletedActivation() {}

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

         internal static readonly CompletedActivation Instance = new CompletedActivation();
    }
    /// <summary>
    /// Binder that discards the previous unit result and returns an async built on
    /// CompletedActivation.
    /// </summary>
    [Serializable]
    internal sealed class ReturnCompletedActivation : FSharpFunc<Unit, FSharpAsync<Unit>> {
        [System.Diagnostics.DebuggerNonUserCode]
         internal ReturnCompletedActivation() {}

        public override FSharpAsync<Unit> Invoke(Unit _arg13)
        {
            return AsyncPrimitives.MakeAsync(AsyncClosures.CompletedActivation.Instance);
        }

         internal static readonly ReturnCompletedActivation Instance = new ReturnCompletedActivation();
    }
    /// <summary>
    /// Awaits the captured unit async and then finishes with unit through
    /// ReturnCompletedActivation. Its shape matches AwaitThenComplete and AwaitThenSucceed.
    /// </summary>
    [Serializable]
    internal sealed class AwaitThenReturnCompleted : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AwaitThenReturnCompleted(FSharpAsync<Unit> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, this.computation, AsyncClosures.ReturnCompletedActivation.Instance);
        }
    }
    [Serializable]
    internal sealed partial class PackageCommitLoadClosure : FSharpFunc<Unit, FSharpAsync<Unit>> {
        /// <summary>
        /// Captured state: the agent instance, the accessor for the package file, and the
        /// ChannelAgent that carries PackageCacheModuleAgentMessage values.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
         public PackageCacheModuleAgent @this;

         public IFileAccessor packageAccessor;

         public ChannelAgent<PackageCacheModuleAgentMessage> agent;
    }
}
