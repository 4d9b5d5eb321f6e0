/*
 * Builds two parts of a translation-file scan: a lazily pulled sequence of file paths under a
 * translations directory, and a chain of async steps that yields an optional
 * TranslationFileMetadata. The sequence opens a trace span on the first pull and collects all
 * matching files into a list. It then yields them one by one and releases the enumerator and span
 * when it ends or is closed. The async chain feeds loaded metadata to a module id check, which
 * logs any mismatch and then wraps the metadata in Some. A separate wrapper starts a computation
 * under the running cancellation token and passes its outcomes, together with a compensation step,
 * to handler objects holding the caller's continuations.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.Security.Utilities;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using static Microsoft.FSharp.Core.LanguagePrimitives;
using IO = System.IO;
using Json = System.Text.Json;
namespace Vallavan.Workspace {
    public static partial class WorkspaceTranslationScanner {
        internal sealed partial class CancelContinuation : FSharpFunc<OperationCanceledException, Unit> {
            /// <summary>
            /// Stores the compensation step and the three outer continuations so that a
            /// cancellation can later be forwarded together with them.
            /// </summary>
            [DebuggerNonUserCode()]
            internal CancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel) {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }
            /// <summary>
            /// Wraps the cancellation as the third case of a three-way choice.
            /// RunCompensationOutcome then receives the same shape it would get for a value or an
            /// error, along with the compensation and all three continuations. The returned null is
            /// the unit result.
            /// </summary>
            public override Unit Invoke(OperationCanceledException exn) {
                RunCompensationOutcome<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>(compensation, FSharpChoice<FSharpOption<TranslationFileMetadata>, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
                return null;
            }
        }
        /// <summary>
        /// Callback given to FSharpAsync.FromContinuations. When the wrapper async runs, this
        /// callback receives the awaiting side's success, error and cancel continuations and starts
        /// the inner computation.
        /// </summary>
        [Serializable]
        internal sealed class ComputationStarter : FSharpFunc<Tuple<FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<TranslationFileMetadata>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            /// <summary>
            /// Token captured when the wrapper async was built. The inner computation is started
            /// with it, so cancelling this token cancels the inner run.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public CancellationToken cancellationToken2;
            [DebuggerNonUserCode()]
            internal ComputationStarter(FSharpAsync<FSharpOption<TranslationFileMetadata>> computation, FSharpAsync<Unit> compensation, CancellationToken ct) {
                this.computation = computation;
                this.compensation = compensation;
                this.cancellationToken2 = ct;
            }
            /// <summary>
            /// Unpacks the continuation triple. Each of the three handler objects gets the
            /// compensation and every outer continuation, so whichever outcome occurs can reach any
            /// of them.
            /// </summary>
            public override Unit Invoke(Tuple<FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg) {
                FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit> a = tupledArg.Item1;
                FSharpFunc<Exception, Unit> b = tupledArg.Item2;
                FSharpFunc<OperationCanceledException, Unit> c = tupledArg.Item3;
                // Passing the captured token explicitly as Some ties the inner run to that token
                // instead of a default one.
                FSharpAsync.StartWithContinuations(computation, (FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit>)new MetadataCompletionHandler(compensation, a, b, c), (FSharpFunc<Exception, Unit>)new MetadataErrorHandler(compensation, a, b, c), (FSharpFunc<OperationCanceledException, Unit>)new CancelContinuation(compensation, a, b, c), (FSharpOption<CancellationToken>)FSharpOption<CancellationToken>.Some(cancellationToken2));
                return null;
            }
        }
        /// <summary>
        /// Maps a cancellation token to an async that, when run, starts the inner computation
        /// through ComputationStarter with that token.
        /// </summary>
        [Serializable]
        internal sealed class CancellableComputation : FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<TranslationFileMetadata>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<TranslationFileMetadata>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerNonUserCode()]
            internal CancellableComputation(FSharpAsync<FSharpOption<TranslationFileMetadata>> computation, FSharpAsync<Unit> compensation) {
                this.computation = computation;
                this.compensation = compensation;
            }
            public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(CancellationToken ct) {
                return (FSharpAsync<FSharpOption<TranslationFileMetadata>>)FSharpAsync.FromContinuations((FSharpFunc<Tuple<FSharpFunc<FSharpOption<TranslationFileMetadata>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>)new ComputationStarter(computation, compensation, ct));
            }
        }
        /// <summary>
        /// Async step that takes the token produced by one computation and hands it to a binder,
        /// which returns the async to run next.
        /// </summary>
        [Serializable]
        internal sealed class BindCancellationToken2 : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<TranslationFileMetadata>>> binder;
            [DebuggerNonUserCode()]
            internal BindCancellationToken2(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<TranslationFileMetadata>>> binder) {
                this.computation = computation;
                this.binder = binder;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt) {
                return (AsyncReturn)AsyncPrimitives.Bind(ctxt, computation, binder);
            }
        }
        /// <summary>
        /// Entry point of the cancellation-aware wrapper. Invoking it builds, but does not start,
        /// an async that first asks the running async for its cancellation token and then starts
        /// the inner computation with it.
        /// </summary>
        [Serializable]
        internal sealed class DeferredScanAsync : FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<TranslationFileMetadata>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> compensation;
            [DebuggerNonUserCode()]
            internal DeferredScanAsync(FSharpAsync<FSharpOption<TranslationFileMetadata>> computation, FSharpAsync<Unit> compensation) {
                this.computation = computation;
                this.compensation = compensation;
            }
            public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(Unit unitVar) {
                // FSharpAsync.CancellationToken yields the token of whatever async is running this
                // step. The token is therefore picked up at run time, not when the wrapper is
                // built.
                FSharpAsync<CancellationToken> a = FSharpAsync.CancellationToken;
                FSharpFunc<CancellationToken, FSharpAsync<FSharpOption<TranslationFileMetadata>>> b = new CancellableComputation(computation, compensation);
                return (FSharpAsync<FSharpOption<TranslationFileMetadata>>)AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>((FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn>)new BindCancellationToken2(a, b));
            }
        }
        /// <summary>
        /// Ignores its unit argument and returns the async it was built with. It serves as the
        /// continuation after a step that produces unit.
        /// </summary>
        [Serializable]
        internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpOption<TranslationFileMetadata>> computation2;
            [DebuggerNonUserCode()]
            internal ReturnComputation(FSharpAsync<FSharpOption<TranslationFileMetadata>> computation2) {
                this.computation2 = computation2;
            }
            public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(Unit unitVar0) {
                return computation2;
            }
        }
        /// <summary>
        /// Runs a unit-producing async, then runs the async returned by part2 and hands that final
        /// value on to the context.
        /// </summary>
        [Serializable]
        internal sealed class SequencedScan : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> part2;
            [DebuggerNonUserCode()]
            internal SequencedScan(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt) {
                return (AsyncReturn)AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }
        /// <summary>
        /// Continuation run on a loaded TranslationFileMetadata. It compares the metadata's module
        /// id with the expected one and then passes the metadata on.
        /// </summary>
        [Serializable]
        internal sealed class ModuleIdValidator : FSharpFunc<TranslationFileMetadata, FSharpAsync<FSharpOption<TranslationFileMetadata>>> {
            public Guid moduleId;
            public ILogger logger;
            [DebuggerNonUserCode()]
            internal ModuleIdValidator(Guid moduleId, ILogger logger) {
                this.moduleId = moduleId;
                this.logger = logger;
            }
            public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(TranslationFileMetadata result) {
                FSharpAsync<Unit> a;
                Guid b = result.ModuleId;
                Guid c = moduleId;
                FSharpAsync<Unit> f;
                // Both branches produce the same empty step; the only difference is the error log,
                // so a mismatch does not stop the result. For example, expected id A and file id B
                // logs A, B and the file name, then still returns Some(metadata).
                if (!c.Equals(b)) {
                    logger.Error<Guid, Guid, string>("Unexpected different module id (expected = {ExpectedModuleId}; actual = {ActualModuleId}) for file {File}", moduleId, result.ModuleId, result.File.Name);
                    f = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                } else {
                    f = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                a = f;
                // Delayed so that the Some result is built only when the sequenced step reaches
                // it, after the check step has run.
                FSharpAsync<FSharpOption<TranslationFileMetadata>> d = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<TranslationFileMetadata>>(new WrapResultFunc(result));
                FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> e = new ReturnComputation(d);
                return (FSharpAsync<FSharpOption<TranslationFileMetadata>>)AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>((FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn>)new SequencedScan(a, e));
            }
        }
        /// <summary>
        /// Runs the metadata-loading computation and feeds its result into ModuleIdValidator.
        /// Whenever the load succeeds, the resulting optional metadata is Some.
        /// </summary>
        [Serializable]
        internal sealed class ValidateModuleIdBinder : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn> {
            public Guid moduleId;
            public ILogger logger;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<TranslationFileMetadata> computation;
            [DebuggerNonUserCode()]
            internal ValidateModuleIdBinder(Guid moduleId, ILogger logger, FSharpAsync<TranslationFileMetadata> computation) {
                this.moduleId = moduleId;
                this.logger = logger;
                this.computation = computation;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt) {
                return (AsyncReturn)AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<TranslationFileMetadata, FSharpAsync<FSharpOption<TranslationFileMetadata>>>)new ModuleIdValidator(moduleId, logger));
            }
        }
        /// <summary>
        /// Holds one metadata value and, when invoked, returns an async that completes with Some of
        /// it.
        /// </summary>
        [Serializable]
        internal sealed class WrapResultFunc : FSharpFunc<Unit, FSharpAsync<FSharpOption<TranslationFileMetadata>>> {
            public TranslationFileMetadata result;
            [DebuggerNonUserCode()]
            internal WrapResultFunc(TranslationFileMetadata result) {
                this.result = result;
            }
            public override FSharpAsync<FSharpOption<TranslationFileMetadata>> Invoke(Unit unitVar) {
                FSharpOption<TranslationFileMetadata> a = FSharpOption<TranslationFileMetadata>.Some(result);
                return (FSharpAsync<FSharpOption<TranslationFileMetadata>>)AsyncPrimitives.MakeAsync<FSharpOption<TranslationFileMetadata>>((FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn>)new SuccessReturn(a));
            }
        }
        /// <summary>
        /// Completes the async context with the stored option as its success result.
        /// </summary>
        [Serializable]
        internal sealed class SuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TranslationFileMetadata> value;
            [DebuggerNonUserCode()]
            internal SuccessReturn(FSharpOption<TranslationFileMetadata> value) {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt) {
                return AsyncActivation<FSharpOption<TranslationFileMetadata>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Behaves the same as SuccessReturn: it reports the stored option as the success value of
        /// the context.
        /// </summary>
        [Serializable]
        internal sealed class SomeValueReturn : FSharpFunc<AsyncActivation<FSharpOption<TranslationFileMetadata>>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TranslationFileMetadata> value;
            [DebuggerNonUserCode()]
            internal SomeValueReturn(FSharpOption<TranslationFileMetadata> value) {
                this.value = value;
            }
            public override AsyncReturn Invoke(AsyncActivation<FSharpOption<TranslationFileMetadata>> ctxt) {
                return AsyncActivation<FSharpOption<TranslationFileMetadata>>.Success(ctxt, value);
            }
        }
        /// <summary>
        /// Resumable state machine that yields translation file paths under translationsPath. State
        /// 0 is fresh and 1 means only the trace span is open. States 2 and 3 mean the file
        /// enumerator is open as well, with 3 meaning an item was just yielded. State 4 means
        /// finished, with everything released.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TranslationFileEnumerable : GeneratedSequenceBase<FilePath> {
            public IFileProvider fileProvider;
            public FilePath translationsPath;
            public LocationKind locationKind;
            public FSharpOption<PathRecursionDepth> overrideDepth;
            public Activity span;
            /// <summary>
            /// Enumerator over the file list built on the first pull; it is set only in states 2
            /// and 3.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<FilePath> @enum;
            /// <summary>
            /// Position in the state machine. GenerateNext, Close and CheckClose all switch on it,
            /// so any new state must be handled in all three.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int state;
            /// <summary>
            /// Last yielded path; it is reset to default when the sequence ends.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FilePath current;
            /// <summary>
            /// A fresh run is created with a null span and enumerator, state 0 and a default
            /// current; the remaining arguments carry the scan inputs.
            /// </summary>
            public TranslationFileEnumerable(IFileProvider fileProvider, FilePath translationsPath, LocationKind locationKind, FSharpOption<PathRecursionDepth> overrideDepth, Activity span, IEnumerator<FilePath> @enum, int state, FilePath current) {
                this.fileProvider = fileProvider;
                this.translationsPath = translationsPath;
                this.locationKind = locationKind;
                this.overrideDepth = overrideDepth;
                this.span = span;
                this.@enum = @enum;
                this.state = state;
                this.current = current;
            }
            /// <summary>
            /// Returns 1 with current set when a path is available, and 0 once finished. The
            /// moveNext flag makes the tail pull the next list item. The hasEnumerator flag makes
            /// the tail dispose the enumerator before finishing.
            /// </summary>
            public override int GenerateNext(ref IEnumerable<FilePath> next) {
                bool hasEnumerator = false;
                bool moveNext = false;
                // States 1 and 2 set no moveNext flag, so re-entering in either state runs only
                // the cleanup tail and ends the sequence. State 4 returns 0 without touching any
                // resources.
                switch (state) {
                    case 1:
                        break;
                    case 2:
                        hasEnumerator = true;
                        break;
                    case 3:
                        hasEnumerator = true;
                        moveNext = true;
                        break;
                    case 4:
                        current = default(FilePath);
                        return 0;
                    default:
                        // The first pull starts the span and tags it before any file system
                        // access, so a missing directory still produces a recorded span.
                        span = WorkspaceTranslationScanner.trace.Verbose("ScanTranslationFiles");
                        state = 1;
                        Typex_OTel.SetTag(span, "path.name", (object)translationsPath.Name);
                        Typex_OTel.SetTag(span, "location.kind", (object)locationKind);
                        // If the directory does not exist, no flags are set and control falls to
                        // the tail. The tail closes the span and returns 0, giving an empty
                        // sequence rather than an error.
                        if (fileProvider.Exists(FileName.NewDirectory(translationsPath))) {
                            // overrideDepth is an F# option, where null means None, so
                            // DefaultScanDepth applies unless a depth was supplied.
                            PathRecursionDepth depth = ((overrideDepth != null) ? overrideDepth.Value : WorkspaceTranslationScanner.DefaultScanDepth);
                            // A LocationKind with tag 1 is matched against LZ4XlfFilePathPattern,
                            // and every other kind against XlfFilePathPattern. ToList walks the
                            // whole directory tree here, so all paths are collected on the first
                            // pull and later pulls only read the list.
                            FSharpList<FilePath> files = locationKind.Tag == 1 ? SeqModule.ToList(Typex_IFileProvider.EnumerateFilePaths(fileProvider, translationsPath, depth, WorkspaceFilePatterns.LZ4XlfFilePathPattern)) : SeqModule.ToList(Typex_IFileProvider.EnumerateFilePaths(fileProvider, translationsPath, depth, WorkspaceFilePatterns.XlfFilePathPattern));
                            @enum = ((IEnumerable<FilePath>)files).GetEnumerator();
                            state = 2;
                            hasEnumerator = true;
                            moveNext = true;
                        }
                        break;
                }
                // Runs on the first pull and from state 3: it yields the next listed path and
                // parks in state 3. For a list of two paths, successive calls return 1, then 1,
                // then fall through to cleanup and return 0.
                if (moveNext && ((System.Collections.IEnumerator)@enum).MoveNext()) {
                    FilePath result = @enum.Current;
                    state = 3;
                    current = result;
                    return 1;
                }
                // The enumerator is released before the span, the reverse of the order in which
                // they were opened.
                if (hasEnumerator) {
                    state = 1;
                    IntrinsicFunctions.Dispose<IEnumerator<FilePath>>(@enum);
                    @enum = null;
                }
                // State is set to 4 before the span is disposed. If that Dispose throws, a later
                // Close still sees the sequence as finished and does not dispose the span again.
                state = 4;
                IntrinsicFunctions.Dispose<Activity>(span);
                span = null;
                state = 4;
                current = default(FilePath);
                return 0;
            }
            /// <summary>
            /// Releases whatever is still open when enumeration stops early. Each pass moves the
            /// state forward before each Dispose, so every resource is disposed at most once and
            /// the loop ends. For example, in state 3, if the enumerator's Dispose throws, the next
            /// pass starts at state 1, disposes only the span and reaches state 4.
            /// </summary>
            public override void Close() {
                Exception utilizedException = null;
                while (state != 4) {
                    try {
                        if (state != 0) {
                            if (state != 1) {
                                state = 1;
                                IntrinsicFunctions.Dispose<IEnumerator<FilePath>>(@enum);
                            }
                            state = 4;
                            IntrinsicFunctions.Dispose<Activity>(span);
                        }
                        state = 4;
                        current = default(FilePath);
                    } catch (Exception ex) {
                        // Non-Exception throw objects arrive wrapped in RuntimeWrappedException,
                        // so the wrapped object is taken out before it is stored.
                        object e = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex;
                        utilizedException = (Exception)e;
                    }
                }
                // Only the last caught exception is rethrown, after cleanup has finished. Any
                // earlier exception from the same Close is dropped.
                if (null != utilizedException) {
                    throw utilizedException;
                }
            }
            /// <summary>
            /// True in states 1 to 3, when a span or enumerator may still be open and Close has
            /// work to do.
            /// </summary>
            public override bool CheckClose {
                get {
                    switch (state) {
                        case 0:
                        case 4:
                            return false;
                        default:
                            return true;
                    }
                }
            }
            [DebuggerNonUserCode()]
            public override FilePath LastGenerated {
                get {
                    return current;
                }
            }
            /// <summary>
            /// Each new enumeration gets a fresh instance in state 0 with the same inputs. It
            /// therefore opens its own span and rescans the directory instead of sharing state.
            /// </summary>
            [DebuggerNonUserCode()]
            public override IEnumerator<FilePath> GetFreshEnumerator() {
                return new TranslationFileEnumerable(fileProvider, translationsPath, locationKind, overrideDepth, null, null, 0, default(FilePath));
            }
        }
    }
}
