/*
 * Finds a ReadyToRun manifest inside a package's zip archive using F# async workflows. It also
 * provides helpers that run a cleanup async after a main computation and merge both outcomes into
 * one callback. FindReadyToRunEntryWorkflow reads the cancellation token of the running async and
 * hands it to ManifestLoader. ManifestLoader searches the archive entries, opens the manifest
 * stream, starts JSON deserialization and pairs that body with a compensation that disposes the
 * stream. A main computation's outcome travels as a three-way choice of success, error or
 * cancellation, and StartWithCompensation carries that choice through the compensation so it is
 * resolved only after cleanup ends. HandleCompensationOutcome shows the merge rule: a failing or
 * cancelled compensation takes precedence over the main result.
 */
using System.IO.Compression;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks.Sources;

namespace Vallavan.Workspace
{
    public static partial class Package
    {
        /// <summary>
        /// Runs the compensation async and then passes the saved main outcome, together with how
        /// the compensation ended, to Package.ResolveThreeWayOutcome. Each continuation object
        /// encodes one ending: normal completion becomes Choice1Of3, a thrown exception Choice2Of3
        /// and a cancellation Choice3Of3. All three objects capture the same four values, so the
        /// resolver sees the same callbacks whichever way cleanup ends.
        /// </summary>
        internal static void StartWithCompensation<TResult, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
        {
            FSharpFunc<Unit, Unit> onCompleted = new CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            FSharpFunc<Exception, Unit> continuation = new CompensationFailureHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            FSharpFunc<OperationCanceledException, Unit> cancellationContinuation = new CancelContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            // A null option is None, so StartWithContinuations falls back to the default async
            // cancellation token and the token of the main computation is not passed on to the
            // cleanup.
            FSharpOption<CancellationToken> cancellationToken = null;
            FSharpAsync.StartWithContinuations<Unit>(compensation, onCompleted, continuation, cancellationContinuation, cancellationToken);
        }

        /// <summary>
        /// Wraps computation, compensation and ct in a StartWithContinuationsHandler. The returned
        /// function takes a tuple of a result callback, an error callback and a cancellation
        /// callback. The result is either a (Module, optional PackageSignature, string) tuple or an
        /// Exception.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateLoadWorkflow(FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation, FSharpAsync<Unit> compensation, CancellationToken ct) => new StartWithContinuationsHandler(computation, compensation, ct);

        /// <summary>
        /// Merges the main outcome with the compensation outcome and calls one of the three
        /// callbacks. A compensation failure or cancellation wins over a main success or
        /// cancellation. For example, a main success followed by a compensation that threw
        /// IOException ends in onError(IOException), and the result value is dropped. When both
        /// failed, neither error is lost.
        /// </summary>
        internal static void HandleCompensationOutcome<TResult, TError, TCancel, TCompError, TCompCancel>(FSharpChoice<TResult, TError, TCancel> outcome, FSharpChoice<Unit, TCompError, TCompCancel> compensationOutcome, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            // The main computation failed; what is reported depends on how cleanup ended.
            if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
                {
                    // Both errors go into one AggregateException, main error first, so the cleanup
                    // failure does not hide the original cause.
                    AggregateException exn = new AggregateException(failed.Item, compensationFailed.Item);
                    onError.Invoke(exn);
                }
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
                {
                    // A cancelled cleanup is reported as an error, not as a cancellation, with the
                    // cancellation value as the inner exception.
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    // Cleanup completed, so the original error surfaces unchanged.
                    onError.Invoke(failed.Item);
                }
            }
            else if (outcome is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                // The main computation was cancelled: a cleanup error replaces the cancellation,
                // so onCancel runs only when cleanup completed.
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
                {
                    onError.Invoke(compensationFailed.Item);
                }
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
                {
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onCancel.Invoke(cancelled.Item);
                }
            }
            else
            {
                // Error and cancellation are ruled out above, so the cast to Choice1Of3 relies on
                // the choice having exactly three cases.
                FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded = (FSharpChoice<TResult, TError, TCancel>.Choice1Of3)outcome;
                if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
                {
                    // A success followed by a failed cleanup is reported as that failure, and the
                    // result is never delivered.
                    onError.Invoke(compensationFailed.Item);
                }
                else if (compensationOutcome is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
                {
                    onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                }
                else
                {
                    onSuccess.Invoke(succeeded.Item);
                }
            }
        }

        /// <summary>
        /// Same shape as StartWithCompensation but uses CompletionContinuation,
        /// ExceptionContinuation2 and CancellationContinuation2 as the three continuations. The
        /// compensation again starts under the default token because the token option is None.
        /// </summary>
        internal static void StartWithCompensationFallback<TResult, TError, TCancel>(FSharpAsync<Unit> compensation, FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) where TError : Exception
        {
            FSharpFunc<Unit, Unit> onCompleted = new CompletionContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            FSharpFunc<Exception, Unit> continuation = new ExceptionContinuation2<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            FSharpFunc<OperationCanceledException, Unit> cancellationContinuation = new CancellationContinuation2<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel);
            FSharpOption<CancellationToken> cancellationToken = null;

            FSharpAsync.StartWithContinuations<Unit>(compensation, onCompleted, continuation, cancellationContinuation, cancellationToken);
        }

        /// <summary>
        /// Builds the same handler type, from the same three arguments, as CreateLoadWorkflow.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedLoadWorkflow(FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation, FSharpAsync<Unit> compensation, CancellationToken ct) => new StartWithContinuationsHandler(computation, compensation, ct);

        /// <summary>
        /// Body run once the current token is known. The archive field holds the package whose zip
        /// entries are searched.
        /// </summary>
        [Serializable]
        internal sealed class ManifestLoader : FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>>
        {
            public PackageArchive archive;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ManifestLoader(PackageArchive archive) => this.archive = archive;
            public override FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> Invoke(CancellationToken cancellationToken)
            {
                // The match uses the entry Name, which is the file name without its folder. This
                // ignores case under invariant culture, so an upper-case manifest name in any
                // folder matches. TryFind keeps the first match in entry order.
                StringComparer comparer = StringComparer.InvariantCultureIgnoreCase;
                FSharpOption<ZipArchiveEntry> manifestEntry = SeqModule.TryFind<ZipArchiveEntry>(new ManifestEntryNameMatcher(comparer), archive.archive.Entries);
                FSharpOption<ReadyToRunArchiveEntry> ok;
                // No manifest entry: the workflow finishes at once with None and opens no stream,
                // so there is nothing to dispose.
                if (manifestEntry == null)
                {
                    ok = null;
                    return AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new CompletedManifestResult(ok));
                }

                ZipArchiveEntry entry = manifestEntry.Value;
                // The stream is opened here, before the async body runs, and only the compensation
                // built below disposes it.
                System.IO.Stream stream = entry.Open();
                // DeserializeAsync is called now with default options and the workflow's token.
                // AwaitTask only waits on that task, so deserialization is already under way when
                // the body runs.
                FSharpAsync<ReadyToRunManifest> manifest = FSharpAsync.AwaitTask<ReadyToRunManifest>(JsonSerializer.DeserializeAsync<ReadyToRunManifest>(stream, (JsonSerializerOptions)null, cancellationToken).AsTask());
                // BindManifestEntry receives the entry and the pending manifest.
                FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> body = AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new BindManifestEntry(entry, manifest));
                // Delay postpones the Dispose until the compensation async is itself run.
                FSharpAsync<Unit> compensation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ManifestStreamHolder(stream));
                // Body and compensation are handed to ComputeAsync together. The outer Delay
                // postpones building that combination until the returned async is started.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ReadyToRunArchiveEntry>>(new ComputeAsync(body, compensation));
            }
        }

        /// <summary>
        /// Binds computation and passes the CancellationToken it yields to a new ManifestLoader for
        /// the same archive. FindReadyToRunEntryWorkflow supplies FSharpAsync.CancellationToken as
        /// computation, so the loader receives the token of the async that is actually running it.
        /// </summary>
        [Serializable]
        internal sealed class ManifestCancellationBinder : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
        {
            public PackageArchive archive;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ManifestCancellationBinder(PackageArchive archive, FSharpAsync<CancellationToken> computation)
            {
                this.archive = archive;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt) => AsyncPrimitives.Bind<FSharpOption<ReadyToRunArchiveEntry>, CancellationToken>(ctxt, computation, new ManifestLoader(archive));
        }

        /// <summary>
        /// Entry point of the lookup: called with unit, it returns an async that first reads the
        /// current token and then runs ManifestLoader. The archive is only read when that async
        /// runs.
        /// </summary>
        [Serializable]
        internal sealed class FindReadyToRunEntryWorkflow : FSharpFunc<Unit, FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>>>
        {
            public PackageArchive archive;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FindReadyToRunEntryWorkflow(PackageArchive archive) => this.archive = archive;
            public override FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> Invoke(Unit unitVar) => AsyncPrimitives.MakeAsync<FSharpOption<ReadyToRunArchiveEntry>>(new ManifestCancellationBinder(archive, FSharpAsync.CancellationToken));
        }

        /// <summary>
        /// Predicate for SeqModule.TryFind. The comparer is passed in, so the caller sets the match
        /// rule; ManifestLoader uses InvariantCultureIgnoreCase.
        /// </summary>
        [Serializable]
        internal sealed class ManifestEntryNameMatcher : FSharpFunc<ZipArchiveEntry, bool>
        {
            public StringComparer comparer;

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ManifestEntryNameMatcher(StringComparer comparer) => this.comparer = comparer;
            public override bool Invoke(ZipArchiveEntry e) => comparer.Equals(e.Name, "readytorunappmanifest.json");
        }

        /// <summary>
        /// Async body that succeeds at once with a fixed value. ManifestLoader uses it with None
        /// when the archive has no manifest entry.
        /// </summary>
        [Serializable]
        internal sealed class CompletedManifestResult : FSharpFunc<AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>, AsyncReturn>
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<ReadyToRunArchiveEntry> value;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompletedManifestResult(FSharpOption<ReadyToRunArchiveEntry> value) => this.value = value;
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>> ctxt) => AsyncActivation<FSharpOption<ReadyToRunArchiveEntry>>.Success(ctxt, value);
        }

        /// <summary>
        /// Async body that succeeds at once with unit, which F# represents as null. One shared
        /// Instance is enough because the class holds no state.
        /// </summary>
        [Serializable]
        internal sealed class CompletedUnitResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            internal static readonly CompletedUnitResult Instance = new CompletedUnitResult();

            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompletedUnitResult()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// Compensation body that disposes the manifest stream. The ?. operator makes a null stream
        /// a no-op, and Zero returns an already-completed unit async.
        /// </summary>
        [Serializable]
        internal sealed class ManifestStreamHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public System.IO.Stream manifestStream;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ManifestStreamHolder(System.IO.Stream manifestStream) => this.manifestStream = manifestStream;
            public override FSharpAsync<Unit> Invoke(Unit unitVar) { manifestStream?.Dispose(); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }
        }

        /// <summary>
        /// Completion continuation for StartWithCompensation. The compensation finished normally,
        /// so it reports Choice1Of3 with a null unit value next to the stored main outcome.
        /// </summary>
        [Serializable]
        internal sealed class CompensationSuccessHandler<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
        {
            /// <summary>
            /// Outcome of the main computation, captured before the compensation starts and carried
            /// unchanged to the resolver.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TResult, TError, TCancel> compResult;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TResult, Unit> onSuccess;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> onCancel;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensationSuccessHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            { this.compResult = compResult; this.onSuccess = onSuccess; this.onError = onError; this.onCancel = onCancel; }
            public override Unit Invoke(Unit unitVar0) { Package.ResolveThreeWayOutcome<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel); return null; }
        }
        /// <summary>
        /// Error continuation: wraps the compensation's exception as Choice2Of3 so the resolver can
        /// weigh it against the stored main outcome.
        /// </summary>
        [Serializable]
        internal sealed class CompensationFailureHandler<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TResult, TError, TCancel> compResult;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TResult, Unit> onSuccess;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> onCancel;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompensationFailureHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            { this.compResult = compResult; this.onSuccess = onSuccess; this.onError = onError; this.onCancel = onCancel; }
            public override Unit Invoke(Exception exn) { Package.ResolveThreeWayOutcome<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel); return null; }
        }
        /// <summary>
        /// Cancellation continuation: passes the OperationCanceledException as Choice3Of3, which
        /// keeps a cancelled cleanup apart from a failed one.
        /// </summary>
        [Serializable]
        internal sealed class CancelContinuation<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
        {
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpChoice<TResult, TError, TCancel> compResult;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TResult, Unit> onSuccess;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<TCancel, Unit> onCancel;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CancelContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel)
            { this.compResult = compResult; this.onSuccess = onSuccess; this.onError = onError; this.onCancel = onCancel; }
            public override Unit Invoke(OperationCanceledException exn) { Package.ResolveThreeWayOutcome<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel); return null; }
        }
        [Serializable]
        internal sealed partial class ManifestResultObserver : FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit>
        {
            /// <summary>
            /// The constructor sets four values: a compensation async and three callbacks. onNext
            /// receives the optional ReadyToRunArchiveEntry, onError receives failures and onCancel
            /// receives OperationCanceledException.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, Unit> onError;
            [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<OperationCanceledException, Unit> onCancel;
            [System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ManifestResultObserver(FSharpAsync<Unit> compensation, FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            { this.compensation = compensation; this.onNext = onNext; this.onError = onError; this.onCancel = onCancel; }
        }
    }
}
