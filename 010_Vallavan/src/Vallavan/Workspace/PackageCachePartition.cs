/*
 * Holds the closure objects behind PackageCache's asynchronous workflows, written directly against
 * the F# async primitives. One group runs a computation under the running workflow's cancellation
 * token. It hands that computation's success, error or cancellation to continuation objects that
 * also carry a compensation workflow. A second group runs a step and then advances a shared
 * progress counter, reporting symbol-file partitioning status when the counter says it has
 * completed. A third wraps writing a commit to a stream in a trace activity that Using disposes
 * when the write ends, and fetches the ambient cancellation token for the writer; small singletons
 * and Choice handlers supply the unit-returning steps and the outcome routing these chains end
 * with.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.FileSystem;
using System.Threading;
using System.IO;
using System.Diagnostics;
using System.Text.Json;
using System.Runtime.CompilerServices;
using Vallavan.Basis;
namespace Vallavan.Workspace
{
    public static partial class PackageCache
    {
        internal partial class CompensationArgs : FSharpFunc<Tuple<FSharpFunc<Unit,Unit>,FSharpFunc<Exception,Unit>,FSharpFunc<OperationCanceledException,Unit>>,Unit>
        {
            /// <summary>
            /// Captures the work to run, the compensation handed to each continuation object, and
            /// the token the work is started with; the outer continuations arrive later through
            /// Invoke.
            /// </summary>
            [DebuggerNonUserCode]
            internal CompensationArgs(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
            {
                this.computation = computation;
                this.compensation = compensation;
                this.ct = ct;
            }

            /// <summary>
            /// Called by FSharpAsync.FromContinuations with the awaiting workflow's success, error
            /// and cancellation continuations. Rather than calling them directly, it wraps each
            /// together with the compensation in a continuation object, so whichever way
            /// computation ends, that object decides what runs next and which outer continuation
            /// finally fires.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<Unit,Unit>,FSharpFunc<Exception,Unit>,FSharpFunc<OperationCanceledException,Unit>> tupledArg)
            {
                FSharpFunc<Unit,Unit> onSuccess = tupledArg.Item1;
                FSharpFunc<Exception,Unit> onError = tupledArg.Item2;
                FSharpFunc<OperationCanceledException,Unit> onCancel = tupledArg.Item3;
                // Passing ct explicitly ties the started computation to the outer workflow's
                // cancellation; with no token, StartWithContinuations would fall back to the
                // default cancellation token.
                FSharpAsync.StartWithContinuations<Unit>(computation, new CompleteOnNext(compensation, onSuccess, onError, onCancel), new CompleteOnError(compensation, onSuccess, onError, onCancel), new CompleteOnCancel(compensation, onSuccess, onError, onCancel), FSharpOption<CancellationToken>.Some(ct));
                // F# represents the unit value as null, so this is the normal result; the real
                // outcome travels through the continuations.
                return null;
            }
        }

        /// <summary>
        /// Function from a cancellation token to an async that runs computation with compensation
        /// under that token; CompensatedWorkflow2 applies it to the token read from the running
        /// workflow.
        /// </summary>
        [Serializable]
        internal class CompensatedAsync2 : FSharpFunc<CancellationToken,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Both fields are unstarted asyncs, so one instance can be invoked with different
            /// tokens and yields a separate async each time.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CompensatedAsync2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(CancellationToken ct)
            {
                // FromContinuations suspends the caller until one of the three continuations it
                // hands to the function from PrepareCancellableComputation is invoked, so this
                // async finishes only when that function reports an outcome.
                return FSharpAsync.FromContinuations<Unit>(PackageCache.PrepareCancellableComputation(computation, compensation, ct));
            }
        }

        /// <summary>
        /// Activation equivalent of let! token = computation followed by the async that binder
        /// returns for that token.
        /// </summary>
        [Serializable]
        internal class TokenBinder : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken,FSharpAsync<Unit>> binder;

            [DebuggerNonUserCode]
            internal TokenBinder(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken,FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind runs computation under ctxt and, on success, runs the async binder returns
                // in the same activation.
                return AsyncPrimitives.Bind<Unit,CancellationToken>(ctxt, computation, binder);
            }
        }

        /// <summary>
        /// Deferred builder: nothing starts until Invoke, and each call yields a fresh async that
        /// reads the token and then runs computation with compensation under it.
        /// </summary>
        [Serializable]
        internal class CompensatedWorkflow2 : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;

            [DebuggerNonUserCode]
            internal CompensatedWorkflow2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
            {
                this.computation = computation;
                this.compensation = compensation;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Async.CancellationToken is read when the async runs, not here, so the token used
                // belongs to whichever workflow eventually awaits this async.
                FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken,FSharpAsync<Unit>> binder = new CompensatedAsync2(computation, compensation);
                // MakeAsync turns the activation function into an FSharpAsync without running it.
                return AsyncPrimitives.MakeAsync<Unit>(new TokenBinder(tokenAsync, binder));
            }
        }

        /// <summary>
        /// Continuation run after a partition step finishes; its fields are the ones passed in by
        /// the ProgressReportingWorkflow that creates it.
        /// </summary>
        [Serializable]
        internal class PartitionProgressReporter : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            public FSharpFunc<PackageCacheProcessingStatus,FSharpAsync<Unit>> progress;

            /// <summary>
            /// A mutable cell, so reporters built over the same cell advance one common counter
            /// rather than their own copies.
            /// </summary>
            public FSharpRef<ProgressIndex> progressIndex;

            /// <summary>
            /// Named in the status message; not read or changed here.
            /// </summary>
            public FilePath objectPath;

            [DebuggerNonUserCode]
            internal PartitionProgressReporter(FSharpFunc<PackageCacheProcessingStatus,FSharpAsync<Unit>> progress, FSharpRef<ProgressIndex> progressIndex, FilePath objectPath)
            {
                this.progress = progress;
                this.progressIndex = progressIndex;
                this.objectPath = objectPath;
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg10)
            {
                // The counter moves before the check, so the status carries the incremented index:
                // an index at step 4 becomes 5 and, if HasCompleted holds for it, 5 is what is
                // sent.
                progressIndex.contents = progressIndex.Value.Increment;
                // Progress is invoked only when HasCompleted is true for the new index; other
                // steps finish without any message.
                if (progressIndex.Value.HasCompleted)
                {
                    // The progress async is only built here; it runs when the AsyncSequenceStep is
                    // awaited, and its unit result is discarded.
                    FSharpAsync<Unit> report = progress.Invoke(PackageCacheProcessingStatus.NewPartitioningSymbolFile(objectPath, progressIndex.contents));
                    return AsyncPrimitives.MakeAsync<Unit>(new AsyncSequenceStep(report));
                }
                // Zero completes with unit at once without calling progress.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs computation and then PartitionProgressReporter, so the counter moves only after the
        /// step succeeds; a failing or cancelled step never reaches the reporter and leaves the
        /// counter unchanged.
        /// </summary>
        [Serializable]
        internal class ProgressReportingWorkflow : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            public FSharpFunc<PackageCacheProcessingStatus,FSharpAsync<Unit>> progress;

            public FSharpRef<ProgressIndex> progressIndex;

            public FilePath objectPath;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ProgressReportingWorkflow(FSharpFunc<PackageCacheProcessingStatus,FSharpAsync<Unit>> progress, FSharpRef<ProgressIndex> progressIndex, FilePath objectPath, FSharpAsync<Unit> computation)
            {
                this.progress = progress;
                this.progressIndex = progressIndex;
                this.objectPath = objectPath;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, new PartitionProgressReporter(progress, progressIndex, objectPath));
            }
        }

        /// <summary>
        /// Activation that completes at once with unit; it holds no state, so the single
        /// SuccessInstance is reused.
        /// </summary>
        [Serializable]
        internal class ReturnUnitContinuation2 : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal ReturnUnitContinuation2()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Success passes unit straight to ctxt's success continuation.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly ReturnUnitContinuation2 SuccessInstance = new ReturnUnitContinuation2();
        }

        /// <summary>
        /// Continuation of type unit to async that ignores its argument and returns an async
        /// completing with unit; used to discard a preceding result.
        /// </summary>
        [Serializable]
        internal class EmptyAsyncStep : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal EmptyAsyncStep()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit _arg11)
            {
                return AsyncPrimitives.MakeAsync<Unit>(ReturnUnitContinuation2.SuccessInstance);
            }

            internal static readonly EmptyAsyncStep EmptyInstance = new EmptyAsyncStep();
        }

        /// <summary>
        /// Runs computation and then ends with unit, like a do! at the end of an async block;
        /// PartitionProgressReporter uses it to await the progress report.
        /// </summary>
        [Serializable]
        internal class AsyncSequenceStep : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal AsyncSequenceStep(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit,Unit>(ctxt, computation, EmptyAsyncStep.EmptyInstance);
            }
        }

        /// <summary>
        /// Entry point of the commit-saving workflow: Invoke opens a trace activity and runs the
        /// save inside it.
        /// </summary>
        [Serializable]
        internal class CommitStreamSaver : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            public PackageCommit commit;

            public Stream stream;

            [DebuggerNonUserCode]
            internal CommitStreamSaver(PackageCommit commit, Stream stream)
            {
                this.commit = commit;
                this.stream = stream;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Activity activity;
                ATrace tracer = PackageCache.trace;
                // Created on each call to Invoke, so each run of the save gets its own activity.
                activity = tracer.Info("saveCommitToStreamAsync");
                // Using disposes the activity once the inner async completes, fails or is
                // cancelled, so the activity spans the whole save.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity,Unit>(activity, new ActivityCommitSaver(commit, stream));
            }
        }

        /// <summary>
        /// Body of the Using block; the activity it receives is not used here and exists only to be
        /// disposed by Using.
        /// </summary>
        [Serializable]
        internal class ActivityCommitSaver : FSharpFunc<Activity,FSharpAsync<Unit>>
        {
            public PackageCommit commit;

            public Stream stream;

            [DebuggerNonUserCode]
            internal ActivityCommitSaver(PackageCommit commit, Stream stream)
            {
                this.commit = commit;
                this.stream = stream;
            }

            public override FSharpAsync<Unit> Invoke(Activity _arg1)
            {
                // As in CompensatedWorkflow2, the token is read when the async runs, so the writer
                // sees the cancellation token of the workflow running the save.
                FSharpAsync<CancellationToken> tokenAsync = FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<Unit>(new CommitWriteWorkflow(commit, stream, tokenAsync));
            }
        }

        [Serializable]
        internal partial class CancellableCommitWriter : FSharpFunc<CancellationToken,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Closure over the commit to save and the destination stream; CommitWriteWorkflow
            /// invokes it with the running workflow's cancellation token.
            /// </summary>
            public PackageCommit commit;

            public Stream stream;

            [DebuggerNonUserCode]
            internal CancellableCommitWriter(PackageCommit commit, Stream stream)
            {
                this.commit = commit;
                this.stream = stream;
            }
        }

        /// <summary>
        /// Activation that reads the token through computation and hands it to a
        /// CancellableCommitWriter built inside Invoke, giving each run its own instance.
        /// </summary>
        [Serializable]
        internal class CommitWriteWorkflow : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            public PackageCommit commit;
            public Stream stream;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [DebuggerNonUserCode]
            internal CommitWriteWorkflow(PackageCommit commit, Stream stream, FSharpAsync<CancellationToken> computation)
            {
                this.commit = commit;
                this.stream = stream;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit,CancellationToken>(ctxt, computation, new CancellableCommitWriter(commit, stream));
            }
        }

        /// <summary>
        /// Same shape as ReturnUnitContinuation2: completes at once with unit, through one shared
        /// instance.
        /// </summary>
        [Serializable]
        internal class CommitCompletionReturn : FSharpFunc<AsyncActivation<Unit>,AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal CommitCompletionReturn()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly CommitCompletionReturn CommitSuccessInstance = new CommitCompletionReturn();
        }

        [Serializable]
        internal partial class Utf8WriterWorkflow : FSharpFunc<Unit,FSharpAsync<Unit>>
        {
            /// <summary>
            /// Closure over a Utf8JsonWriter for a step invoked with unit; the writer is held by
            /// reference and is not disposed by this class.
            /// </summary>
            public Utf8JsonWriter writer;

            [DebuggerNonUserCode]
            internal Utf8WriterWorkflow(Utf8JsonWriter writer)
            {
                this.writer = writer;
            }
        }

        /// <summary>
        /// One of three handlers with the same four fields. Each serves as one continuation of an
        /// async, and whichever fires passes compResult, a stored earlier outcome, together with
        /// that async's own outcome to RouteUnitOutcomeChecked; this one covers success.
        /// </summary>
        [Serializable]
        internal class ChoiceCompletionHandler<TSuccess, TError, TCancel> : FSharpFunc<Unit,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess,TError,TCancel> compResult;

            /// <summary>
            /// The outer continuations, in the order success, error, cancellation; they are passed
            /// on untouched and RouteUnitOutcomeChecked chooses which runs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceCompletionHandler(FSharpChoice<TSuccess,TError,TCancel> compResult, FSharpFunc<TSuccess,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Success carries no value, so it is encoded as Choice1Of3 of unit; the two
                // Exception type arguments only fill the choice's other slots.
                PackageCache.RouteUnitOutcomeChecked<TSuccess,TError,TCancel,Exception,Exception>(compResult, FSharpChoice<Unit,Exception,Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Error counterpart of ChoiceCompletionHandler with the same fields and routing.
        /// </summary>
        [Serializable]
        internal class ChoiceErrorHandler<TSuccess, TError, TCancel> : FSharpFunc<Exception,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess,TError,TCancel> compResult;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal ChoiceErrorHandler(FSharpChoice<TSuccess,TError,TCancel> compResult, FSharpFunc<TSuccess,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(Exception exn)
            {
                // The exception is passed on as received, unwrapped, as Choice2Of3.
                PackageCache.RouteUnitOutcomeChecked<TSuccess,TError,TCancel,Exception,Exception>(compResult, FSharpChoice<Unit,Exception,Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }

        /// <summary>
        /// Cancellation counterpart: the last type argument is OperationCanceledException rather
        /// than Exception, so the cancellation case reaches RouteUnitOutcomeChecked with its
        /// specific type.
        /// </summary>
        [Serializable]
        internal class CancellationCompletionHandler<TSuccess, TError, TCancel> : FSharpFunc<OperationCanceledException,Unit> where TError : Exception
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpChoice<TSuccess,TError,TCancel> compResult;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TSuccess,Unit> tupledArg0;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception,Unit> tupledArg1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel,Unit> tupledArg2;

            [DebuggerNonUserCode]
            internal CancellationCompletionHandler(FSharpChoice<TSuccess,TError,TCancel> compResult, FSharpFunc<TSuccess,Unit> tupledArg0, FSharpFunc<Exception,Unit> tupledArg1, FSharpFunc<TCancel,Unit> tupledArg2)
            {
                this.compResult = compResult;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                // Encoded as Choice3Of3, the slot the routing reads as cancellation.
                PackageCache.RouteUnitOutcomeChecked<TSuccess,TError,TCancel,Exception,OperationCanceledException>(compResult, FSharpChoice<Unit,Exception,OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
                return null;
            }
        }
    }
}
