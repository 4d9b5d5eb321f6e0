/*
 * Runs a unit async computation and then a compensation computation under the caller's
 * cancellation token, and reads a module definition result into a shared reference cell, using F#
 * function objects. WithCompensation.Invoke reads the ambient token through
 * FSharpAsync.CancellationToken. BindCancellationToken passes that token to
 * CancellableCompensatedAsync, which wraps CreateCompensatedComputation in FromContinuations.
 * StartWithContinuationsRunner starts the main computation, and each of its three continuations
 * tags the outcome as a three-way choice and hands it, with the compensation, to
 * StartWithCompensation; the Choice*Handler classes likewise pair a stored choice with a second
 * one for ReportCombinedOutcome. BindModuleDefinition and ModuleDefinitionCapture write into the
 * moduleDefinitionOpt cell that NewPackageAgentStep also holds.
 */
namespace PackageCacheAsync
{
    using System;
    using System.Diagnostics;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Control;
    using App.PackageCacheMessages;
    using Option = Microsoft.FSharp.Core.FSharpOption<Vallavan.Workspace.Module>;

    internal static partial class PackageCacheAgentClosures
    {
        internal sealed partial class ChoiceResultHandler<TResult, TError, TCancel> : FSharpFunc<Unit, Unit>
            where TError : System.Exception
        {
            /// <summary>
            /// Stores a choice already produced (compResult) together with the three outcome
            /// callbacks, so a later unit signal can report it without recomputing.
            /// </summary>
            [DebuggerNonUserCode]
            internal ChoiceResultHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            /// <summary>
            /// Success-side handler: it reports the stored choice paired with Choice1Of3 of unit,
            /// meaning the second step finished normally.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // The second choice is typed Choice<Unit, Exception, Exception>, so its first case
                // is the only one that can occur here; the three callbacks receive whatever
                // ReportCombinedOutcome routes to them.
                PackageCacheMessageOps.ReportCombinedOutcome<TResult, TError, TCancel, System.Exception, System.Exception>(this.compResult, FSharpChoice<Unit, System.Exception, System.Exception>.NewChoice1Of3((Unit)null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                // F# represents the unit value as null, so returning null is the normal way to end
                // a unit-returning Invoke.
                return null;
            }
        }

        /// <summary>
        /// Exception-side counterpart of ChoiceResultHandler: it keeps the same four fields and is
        /// invoked with the exception raised by the second step.
        /// </summary>
        [System.Serializable]
        internal sealed class ChoiceExceptionHandler<TResult, TError, TCancel> : FSharpFunc<System.Exception, Unit>
            where TError : System.Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TResult, TError, TCancel> compResult;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TResult, Unit> tupledArg0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.Exception, Unit> tupledArg1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceExceptionHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(System.Exception exn)
            {
                // Wraps the incoming exception as Choice2Of3 so ReportCombinedOutcome can tell a
                // failure of the second step from its success, while the stored compResult is
                // passed through unchanged.
                PackageCacheMessageOps.ReportCombinedOutcome<TResult, TError, TCancel, System.Exception, System.Exception>(this.compResult, FSharpChoice<Unit, System.Exception, System.Exception>.NewChoice2Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Cancellation-side counterpart that is invoked with an OperationCanceledException instead
        /// of a general exception.
        /// </summary>
        [System.Serializable]
        internal sealed class ChoiceCancellationHandler<TResult, TError, TCancel> : FSharpFunc<System.OperationCanceledException, Unit>
            where TError : System.Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TResult, TError, TCancel> compResult;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TResult, Unit> tupledArg0;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.Exception, Unit> tupledArg1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceCancellationHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(System.OperationCanceledException exn)
            {
                // Unlike the other two handlers, the second choice here is typed with
                // OperationCanceledException as its third case, so the cancellation keeps its
                // specific type when passed on as Choice3Of3.
                PackageCacheMessageOps.ReportCombinedOutcome<TResult, TError, TCancel, System.Exception, System.OperationCanceledException>(this.compResult, FSharpChoice<Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), this.tupledArg0, this.tupledArg1, this.tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Continuation for normal completion of the main computation; it keeps the compensation
        /// and the caller's three callbacks so the compensation can still run after success.
        /// </summary>
        [System.Serializable]
        internal sealed class SuccessContinuation : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal SuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<System.Exception, Unit> onError, FSharpFunc<System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit
              Invoke(Unit x)
            {
                // Tags the unit result as Choice1Of3 and hands it, with the compensation and the
                // callbacks, to StartWithCompensation instead of calling onNext directly.
                PackageCacheMessageOps.StartWithCompensation<Unit, System.Exception, System.OperationCanceledException>(this.compensation, FSharpChoice<Unit, System.Exception, System.OperationCanceledException>.NewChoice1Of3(x), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }

        /// <summary>
        /// Continuation for a failed main computation; it carries the same four fields as
        /// SuccessContinuation.
        /// </summary>
        [System.Serializable]
        internal sealed class ExceptionContinuation : FSharpFunc<System.Exception, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal ExceptionContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<System.Exception, Unit> onError, FSharpFunc<System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit
              Invoke(System.Exception exn)
            {
                // The exception is wrapped as Choice2Of3 rather than passed to onError, so the
                // compensation still gets its turn in StartWithCompensation before any callback
                // sees the error.
                PackageCacheMessageOps.StartWithCompensation<Unit, System.Exception, System.OperationCanceledException>(this.compensation, FSharpChoice<Unit, System.Exception, System.OperationCanceledException>.NewChoice2Of3(exn), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }

        /// <summary>
        /// Continuation for a cancelled main computation, built with the same fields as the other
        /// two.
        /// </summary>
        [System.Serializable]
        internal sealed class CancellationContinuation : FSharpFunc<System.OperationCanceledException, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> onNext;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.Exception, Unit> onError;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<System.OperationCanceledException, Unit> onCancel;

            [DebuggerNonUserCode]
            internal CancellationContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<System.Exception, Unit> onError, FSharpFunc<System.OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            public override Unit
              Invoke(System.OperationCanceledException exn)
            {
                // Cancellation becomes Choice3Of3, so all three outcomes reach the same
                // StartWithCompensation call and differ only in the choice case.
                PackageCacheMessageOps.StartWithCompensation<Unit, System.Exception, System.OperationCanceledException>(this.compensation, FSharpChoice<Unit, System.Exception, System.OperationCanceledException>.NewChoice3Of3(exn), this.onNext, this.onError, this.onCancel);
                return null;
            }
        }

        /// <summary>
        /// Starts the main computation once the three callbacks for success, error and cancellation
        /// are known; it has the shape of the tuple FromContinuations supplies.
        /// </summary>
        [System.Serializable]
        internal sealed class StartWithContinuationsRunner : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<System.Exception, Unit>, FSharpFunc<System.OperationCanceledException, Unit>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal StartWithContinuationsRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            /// <summary>
            /// Unpacks the callback triple and builds one continuation object per outcome, all
            /// sharing the same compensation and callbacks.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<System.Exception, Unit>, FSharpFunc<System.OperationCanceledException, Unit>> tupledArg)
            {
                FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
                FSharpFunc<System.Exception, Unit> onError = tupledArg.Item2;
                FSharpFunc<System.OperationCanceledException, Unit> onCancel = tupledArg.Item3;
                // Passing Some(ct) runs the computation under the token captured when the async
                // was built, so cancelling that token triggers CancellationContinuation rather
                // than the success path.
                FSharpAsync.StartWithContinuations<Unit>(this.computation, new SuccessContinuation(this.compensation, onNext, onError, onCancel), new ExceptionContinuation(this.compensation, onNext, onError, onCancel), new CancellationContinuation(this.compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(this.ct));
                return null;
            }
        }

        /// <summary>
        /// Binder that turns a cancellation token into the combined async; it holds the main
        /// computation and the compensation.
        /// </summary>
        [System.Serializable]
        internal sealed class CancellableCompensatedAsync : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CancellableCompensatedAsync(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // FromContinuations turns the callback-style starter returned by
                // CreateCompensatedComputation into an FSharpAsync that completes through
                // whichever callback is called.
                return FSharpAsync.FromContinuations<Unit>(PackageCacheMessageOps.CreateCompensatedComputation(this.computation, this.compensation, ct));
            }
        }

        /// <summary>
        /// Async step body that first obtains a cancellation token and then continues with the
        /// binder built from it.
        /// </summary>
        [System.Serializable]
        internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

            [DebuggerNonUserCode]
            internal BindCancellationToken(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind runs computation in the current activation and feeds its token to binder,
                // so the combined async sees the same token as the surrounding workflow.
                return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, this.computation, this.binder);
            }
        }

        /// <summary>
        /// Delayed factory for the compensated async: nothing is built until Invoke is called with
        /// unit.
        /// </summary>
        [System.Serializable]
        internal sealed class WithCompensation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal WithCompensation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }
            /// <summary>
            /// Builds a new async on each call, so every run reads the token that is current at
            /// that moment.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // FSharpAsync.CancellationToken is itself an async that yields the token of the
                // running workflow, not a fixed value.
                FSharpAsync<CancellationToken> fSharpAsync = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CancellableCompensatedAsync(this.computation, this.compensation);
                // MakeAsync wraps the bind step so it behaves as an ordinary FSharpAsync<Unit>
                // that callers can bind or start.
                return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationToken(fSharpAsync, binder));
            }
        }

        /// <summary>
        /// Function that discards its input and returns an async doing nothing; the single Instance
        /// is shared for each TInput because it holds no state.
        /// </summary>
        [System.Serializable]
        internal sealed class DelayedAsyncIgnoringInput<TInput> : FSharpFunc<TInput, FSharpAsync<Unit>>
        {
            internal static readonly DelayedAsyncIgnoringInput<TInput> Instance = new DelayedAsyncIgnoringInput<TInput>();

            [DebuggerNonUserCode]
            internal DelayedAsyncIgnoringInput()
            {
            }
            public override FSharpAsync<Unit>
              Invoke(TInput _arg41)
            {
                // Delay over ZeroAsync postpones building the empty async until the returned async
                // is run.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(ZeroAsync.Instance);
            }
        }

        /// <summary>
        /// Stateless body for that delay; Instance is reused wherever an empty unit async is
        /// needed.
        /// </summary>
        [System.Serializable]
        internal sealed class ZeroAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            internal static readonly ZeroAsync Instance = new ZeroAsync();

            [DebuggerNonUserCode]
            internal ZeroAsync()
            {
            }
            public override FSharpAsync<Unit>
              Invoke(Unit unitVar)
            {
                // Zero yields an async that completes at once with unit.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Continuation that receives the result of reading a package: on success it records the
        /// module, on error it stops the workflow.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleDefinitionCapture : FSharpFunc<FSharpResult<Tuple<Vallavan.Workspace.Module, string>, System.Exception>, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Reference cell shared with BindModuleDefinition and NewPackageAgentStep; writes
            /// through it are seen by every holder of the same cell.
            /// </summary>
            public FSharpRef<FSharpOption<Vallavan.Workspace.Module>> moduleDefinitionOpt;

            [DebuggerNonUserCode]
            internal ModuleDefinitionCapture(FSharpRef<FSharpOption<Vallavan.Workspace.Module>> moduleDefinitionOpt)
            {
                this.moduleDefinitionOpt = moduleDefinitionOpt;
            }
            public override FSharpAsync<Unit>
              Invoke(FSharpResult<Tuple<Vallavan.Workspace.Module, string>, System.Exception> result)
            {
                System.Exception exn;
                // Tag 0 is the Ok case of FSharpResult; the empty branch lets control fall through
                // to the code after the if.
                if (result.Tag == 0)
                {
                }
                else
                {
                    exn = result.ErrorValue;
                    // Throwing here makes the enclosing async fail with this message and the
                    // original error as InnerException, and the reference cell is left unchanged.
                    throw new System.Exception("Unable to extract package manifest.", exn);
                }
                // Only the Module half of the Ok tuple is kept; the string in Item2 is dropped.
                Vallavan.Workspace.Module moduleDefinition = result.ResultValue.Item1;
                // The cell is set to Some only on this success path, so a holder that still sees
                // None knows no module was extracted.
                this.moduleDefinitionOpt.contents = FSharpOption<Vallavan.Workspace.Module>.Some(moduleDefinition);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Async step body that runs the module-reading computation and hands its result to
        /// ModuleDefinitionCapture.
        /// </summary>
        [System.Serializable]
        internal sealed class BindModuleDefinition : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpRef<FSharpOption<Vallavan.Workspace.Module>> moduleDefinitionOpt;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpResult<Tuple<Vallavan.Workspace.Module, string>, System.Exception>> computation;

            [DebuggerNonUserCode]
            internal BindModuleDefinition(FSharpRef<FSharpOption<Vallavan.Workspace.Module>> moduleDefinitionOpt, FSharpAsync<FSharpResult<Tuple<Vallavan.Workspace.Module, string>, System.Exception>> computation)
            {
                this.moduleDefinitionOpt = moduleDefinitionOpt;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // A new ModuleDefinitionCapture is created per run, but it wraps the same
                // reference cell, so the result lands where the other holders of the cell can read
                // it.
                return AsyncPrimitives.Bind<Unit, FSharpResult<Tuple<Vallavan.Workspace.Module, string>, System.Exception>>(ctxt, this.computation, new ModuleDefinitionCapture(this.moduleDefinitionOpt));
            }
        }

        [System.Serializable]
        internal sealed partial class NewPackageAgentStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Fields below are the state the next step of the workflow works on, including the
            /// reply target and the file access objects used for the package.
            /// </summary>
            public Vallavan.Workspace.PackageCacheAgent @this;
            public Vallavan.Basis.Agent.Reply<Vallavan.Workspace.IPackageCacheModuleAgent> reply;
            public Vallavan.FileSystem.IFileAccessor packageAccessor;
            public FSharpOption<Vallavan.Workspace.PackageSignature> signature;
            public Vallavan.FileSystem.FilePath pathToPackageDirectory;
            public Vallavan.FileSystem.IFileProvider restrictedProvider;
            /// <summary>
            /// Same reference cell that ModuleDefinitionCapture fills on success; it stays None if
            /// reading the module failed or has not yet run.
            /// </summary>
            public FSharpRef<FSharpOption<Vallavan.Workspace.Module>> moduleDefinitionOpt;
        }
    }
}
