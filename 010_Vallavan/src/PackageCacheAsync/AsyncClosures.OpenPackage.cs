/*
 * Opens a package archive and, when it opens, runs a locked staged extract while making sure the
 * archive is disposed afterwards; when it fails to open, it records a failed work state instead.
 * Each class is a function object that the F# async machinery calls with either a continuation
 * context or a value. OpenPackageBind runs the open step and passes its result to
 * OpenPackageResultHandler, which picks one of the two paths. The Choice continuations carry the
 * main computation's outcome through its compensation step, then hand both outcomes to a single
 * dispatcher along with the caller's three handlers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using App.PackageCacheMessages;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        internal sealed partial class CompensatedComputation : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Stores a main computation and a compensation for Invoke to pair together each time
            /// the function is called.
            /// </summary>
            [DebuggerNonUserCode]
            internal CompensatedComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            /// <summary>
            /// Builds an async that reads the ambient cancellation token first, then continues with
            /// the stored computation and compensation through CancellationTokenContinuation.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The token is read as an async value, so it is the token of whichever run starts
                // the returned async, not the token present when Invoke is called.
                FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken,FSharpAsync<Unit>> continuation = new AsyncClosures.CancellationTokenContinuation(computation, compensation);
                return AsyncPrimitives.MakeAsync(new AsyncClosures.AsyncActivationRunner(tokenAsync, continuation));
            }
        }
        /// <summary>
        /// Callback for package processing progress that turns each status report into a deferred
        /// async step bound to the owning agent.
        /// </summary>
        [Serializable]
        internal sealed class PackageProgressHandler : FSharpFunc<PackageProcessingStatus,FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PackageCacheModuleAgent @this;

            /// <summary>
            /// Because of Delay, nothing is forwarded to the agent until the returned async is
            /// started; calling Invoke alone has no effect.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(PackageProcessingStatus status)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.PackageProgressAsyncStep(@this, status));
            }
        }
        /// <summary>
        /// Continuation that completes the current activation with the unit value; it takes no
        /// state, so a single shared instance is reused.
        /// </summary>
        [Serializable]
        internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal UnitSuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Null is how the unit value is passed here, so this reports success and carries
                // no data.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly UnitSuccessContinuation SuccessInstance = new AsyncClosures.UnitSuccessContinuation();
        }
        /// <summary>
        /// Function from unit to an async that completes at once with unit, used as the last step
        /// of a bind when the first computation's result is discarded.
        /// </summary>
        [Serializable]
        internal sealed class UnitAsyncReturner : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal UnitAsyncReturner()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitValue)
            {
                // Wraps the shared success continuation, so no new object is created on each call.
                return AsyncPrimitives.MakeAsync(AsyncClosures.UnitSuccessContinuation.SuccessInstance);
            }

            internal static readonly UnitAsyncReturner UnitAsyncInstance = new AsyncClosures.UnitAsyncReturner();
        }
        /// <summary>
        /// Continuation that runs a stored unit async and then finishes with unit by way of
        /// UnitAsyncReturner.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindUnitContinuation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Binding through the unit returner lets the caller's context complete only after
                // the stored computation finishes, and errors or cancellation from it flow to that
                // same context.
                return AsyncPrimitives.Bind(ctxt, computation, AsyncClosures.UnitAsyncReturner.UnitAsyncInstance);
            }
        }
        [Serializable]
        internal sealed partial class PackageProgressAsyncStep : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Agent whose progress handler receives the wrapped status.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PackageCacheModuleAgent @this;

            public PackageProcessingStatus status;

            /// <summary>
            /// Wraps the raw status in the PackageProcessing case before handing it to the agent,
            /// so the agent sees it as one kind of cache processing status.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> progressAsync = @this.handlePackageProgressAsync(PackageCacheProcessingStatus.NewPackageProcessing(status));
                // Progress handling is bound as a step rather than returned directly, so the
                // result is a unit async that completes once the agent's handler has completed.
                return AsyncPrimitives.MakeAsync(new AsyncClosures.BindUnitContinuation(progressAsync));
            }
        }
        [Serializable]
        internal sealed partial class OpenPackageResultHandler : FSharpFunc<FSharpResult<PackageArchive, Exception>,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Agent whose options, logger, file provider and work state this handler uses.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PackageCacheModuleAgent @this;

            public IFileAccessor packageAccessor;

            /// <summary>
            /// Channel agent and signature are not used here and are passed unchanged to the locked
            /// extract step.
            /// </summary>
            public ChannelAgent<PackageCacheModuleAgentMessage> agent;

            public PackageSignature signature;

            /// <summary>
            /// Chooses between two paths: an opened archive leads to a guarded extract, and a
            /// failed open leads to a logged error and a Failed work state.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FSharpResult<PackageArchive, Exception> result)
            {
                if (result.IsOk)
                {
                    PackageArchive packageArchive = result.ResultValue;
                    @this.options.Logger.Debug("{agent:l} opened package {package}...", @this.agentDescriptor, packageAccessor.Path.Name);
                    string packageName;
                    // The package name is the last segment of the configured local path, and it is
                    // also the key passed to the lock acquire call below.
                    ReadOnlySpan<char> lastName = @this.options.LocalPath.LastName;
                    packageName = lastName.ToString();
                    // Makes sure a "temp" directory exists under the local path before the
                    // physical location is resolved.
                    FilePath stageBase = @this.options.LocalPath.Combine(["temp"]);
                    Vallavan.FileSystem.Typex_IFileProvider.EnsureDirectory(@this.options.FileProvider, stageBase, ".");
                    string realCacheDir;
                    // The provider must map the local path to a real directory; a provider that
                    // has none (None here) cannot stage an extract, so the handler throws instead
                    // of going on.
                    FSharpOption<FileName> cacheLocationOption = Vallavan.FileSystem.Typex_IFileProvider.TryResolveName(@this.options.FileProvider, FileName.NewDirectory(@this.options.LocalPath));
                    if (cacheLocationOption != null)
                    {
                        FileName fileName = cacheLocationOption.Value;
                        realCacheDir = fileName.Path.Name;
                    }
                    else
                    {
                        // This throw happens inside the bind continuation, so it surfaces as a
                        // failure of the async, not as a Failed work state.
                        throw new PackageCacheLocks.UnsupportedCacheLocationException("Package cache provider has no physical mapping for the package directory; staged extract requires a real directory.");
                    }
                    // Path.GetDirectoryName gives the parent of the resolved cache directory, for
                    // example "/data/cache/pkg" gives "/data/cache"; it returns null for a root
                    // path.
                    string temporaryExtractDirectory = Path.GetDirectoryName(realCacheDir);
                    // The marker file path is inside the resolved cache directory itself, not
                    // inside its parent.
                    string promotionMarkerPath = Path.Combine(realCacheDir, ".prism-commit");
                    // The same fifteen minute span goes to the lock acquire call and to the
                    // extract step, so both work to one time limit.
                    TimeSpan maxDuration = TimeSpan.FromMinutes(15d);
                    // Only the acquire async is built here; no lock is taken until the extract
                    // step runs it, and a None result from it is handled inside that step.
                    FSharpAsync<FSharpOption<IDisposable>> extractLock = PackageCacheLocks.tryAcquirePackageAsyncLogged(@this.options.FileProvider, packageName, maxDuration, @this.options.Logger);
                    // Every value the extract needs is captured in the activation, and the opened
                    // archive travels with it so the extract can read entries from it.
                    FSharpAsync<Unit> locked = AsyncPrimitives.MakeAsync(new AsyncClosures.LockedExtractActivation(@this, packageAccessor, agent, signature, packageArchive, packageName, temporaryExtractDirectory, promotionMarkerPath, maxDuration, extractLock));
                    // Delay keeps the disposal from running now; the archive is disposed only when
                    // the compensation async is executed.
                    FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.PackageArchiveHolder(packageArchive));
                    // The extract runs first and the archive holder supplies the cleanup, so both
                    // paths must stay wired through WithCompensation or the opened archive
                    // is left open.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PackageCacheAgentClosures.WithCompensation(locked, cleanup));
                }
                // Error path: nothing was opened, so there is no archive to dispose and no lock is
                // attempted.
                Exception ex = result.ErrorValue;
                // Logs through a wrapper that does not throw, and passes the agent descriptor and
                // file name as structured arguments.
                Typex_ILogger.LogErrorSafely(@this.options.Logger, ex, "{agent:l} failed opening package zip archive for package file {package}...", [@this.agentDescriptor, packageAccessor.Path.Name]);
                // Records the exception in the agent's state as an open package failure, so later
                // checks of the state see why the work stopped.
                FSharpAsync<Unit> computation2 = @this.updateWorkStateAsync(PackageCacheModuleAgentState.NewFailed(PackageCacheModuleAgentFailure.NewOpenPackageError(ex)));
                // The state update is bound and followed by a unit return, so the handler's async
                // completes only after the state has been written.
                return AsyncPrimitives.MakeAsync(new AsyncClosures.PackageBindUnitContinuation(computation2));
            }
        }
        /// <summary>
        /// Entry step for opening a package: runs the open computation and sends its Ok or Error
        /// result to a new OpenPackageResultHandler that captures the same agent, accessor, channel
        /// and signature.
        /// </summary>
        [Serializable]
        internal sealed class OpenPackageBind : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public PackageCacheModuleAgent @this;

            public IFileAccessor packageAccessor;

            public ChannelAgent<PackageCacheModuleAgentMessage> agent;

            public PackageSignature signature;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpResult<PackageArchive, Exception>> computation;

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // A new handler is created on each run, so captured values are never shared
                // between separate opens.
                return AsyncPrimitives.Bind(ctxt, computation, new AsyncClosures.OpenPackageResultHandler(@this, packageAccessor, agent, signature));
            }
        }
        /// <summary>
        /// A second stateless unit success continuation that behaves like UnitSuccessContinuation
        /// and is kept separate for the open package path.
        /// </summary>
        [Serializable]
        internal sealed class PackageSuccessContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal PackageSuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly PackageSuccessContinuation PackageSuccessInstance = new AsyncClosures.PackageSuccessContinuation();
        }
        /// <summary>
        /// Returns an async that completes at once with unit through the shared package success
        /// continuation.
        /// </summary>
        [Serializable]
        internal sealed class PackageUnitAsyncReturner : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal PackageUnitAsyncReturner()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitValue)
            {
                return AsyncPrimitives.MakeAsync(AsyncClosures.PackageSuccessContinuation.PackageSuccessInstance);
            }

            internal static readonly PackageUnitAsyncReturner PackageUnitAsyncInstance = new AsyncClosures.PackageUnitAsyncReturner();
        }
        /// <summary>
        /// Runs a stored unit async and then completes with unit; the error path of the open
        /// handler uses it to wait for the work state update.
        /// </summary>
        [Serializable]
        internal sealed class PackageBindUnitContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal PackageBindUnitContinuation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, AsyncClosures.PackageUnitAsyncReturner.PackageUnitAsyncInstance);
            }
        }
        /// <summary>
        /// A third stateless continuation that completes the activation with unit; it keeps one
        /// shared instance.
        /// </summary>
        [Serializable]
        internal sealed class CompletionSuccessContinuation : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CompletionSuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly CompletionSuccessContinuation CompletionSuccessInstance = new AsyncClosures.CompletionSuccessContinuation();
        }
        /// <summary>
        /// Holds the opened archive so it can be disposed after the extract, whatever the outcome.
        /// </summary>
        [Serializable]
        internal sealed class PackageArchiveHolder : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            public PackageArchive packageArchive;

            [DebuggerNonUserCode]
            internal PackageArchiveHolder(PackageArchive packageArchive)
            {
                this.packageArchive = packageArchive;
            }
            /// <summary>
            /// Disposal runs synchronously when Invoke is called, and Zero then returns an async
            /// that does nothing more, so any exception from disposal is thrown during Invoke.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { new PackageDiagnostics.PackageArchiveDisposer(packageArchive).Invoke(null); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }
        /// <summary>
        /// Success continuation of a compensation: it receives the original outcome and the three
        /// caller handlers so it can forward them once the compensation has finished.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceUnitContinuation<TOk, TError, TCancel> : FSharpFunc<Unit,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceUnitContinuation(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The compensation finished normally, so it is reported as Choice1Of3 with unit,
                // next to the original outcome; the dispatcher then decides which handler to call.
                CompensationDispatch.DispatchCompensatedOutcome<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit,Exception,Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Error continuation of a compensation, holding the same four values as the success
        /// version.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceErrorContinuation<TOk, TError, TCancel> : FSharpFunc<Exception,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceErrorContinuation(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                // The compensation's exception is passed as Choice2Of3 so the dispatcher can weigh
                // it against the original outcome.
                CompensationDispatch.DispatchCompensatedOutcome<TOk, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit,Exception,Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Cancellation continuation of a compensation, holding the same four values as the other
        /// two.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceCancelContinuation<TOk, TError, TCancel> : FSharpFunc<OperationCanceledException,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TOk, TError, TCancel> compResult;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TOk,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceCancelContinuation(FSharpChoice<TOk, TError, TCancel> compResult, FSharpFunc<TOk,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                // Cancellation of the compensation is passed as Choice3Of3, typed as
                // OperationCanceledException and not as a general exception.
                CompensationDispatch.DispatchCompensatedOutcome<TOk, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit,Exception,OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
        /// <summary>
        /// Continuation for a successful main computation: it starts the compensation and keeps the
        /// success result for later dispatch.
        /// </summary>
        [Serializable]
        internal sealed class ChoiceCompensatingContinuation : FSharpFunc<Unit,Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit,Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException,Unit> onCancel;

            [DebuggerNonUserCode]
            internal ChoiceCompensatingContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit,Unit> onNext, FSharpFunc<Exception,Unit> onError, FSharpFunc<OperationCanceledException,Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            /// <summary>
            /// Called with the main computation's unit result; it does not call onNext directly but
            /// first starts the compensation async.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                // The success is recorded as Choice1Of3 and passed to the compensation start, so
                // onNext, onError or onCancel is called only after the compensation has run.
                CompensationDispatch.StartUnitCompensatedAsync<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit,Exception,OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                return null;
            }
        }
    }
}
