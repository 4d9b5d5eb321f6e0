/*
 * Extends IFileProvider with convenience operations: deletion reported as a bool, text and byte
 * reads exposed as a Task or an F# Async, a truncating write open, URI building, size and
 * timestamp lookups, file or directory listings, and tree dumps to a log writer or to XML. The F#
 * Async reads are built by hand from the async builder. Each one opens the stream when the
 * workflow starts and passes the read to FromContinuations through a Create…Handler, which starts
 * the read, then always runs a disposal step through a Run…WithCompensation, then lets a
 * Dispatch…Completion call exactly one outer continuation based on both outcomes. The tree writers
 * list one level per call with DownTo(0), optionally sort by name, and recurse by hand while the
 * depth still allows it.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Xml;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;

namespace Vallavan.FileSystem
{
    /// <summary>
    /// Extension members for file providers.
    /// </summary>
    public static partial class Typex_IFileProvider
    {
        /// <summary>
        /// Attempts to delete a file or directory at the specified path.
        /// </summary>
        /// <param name="fileName">The name of the file to delete.</param>
        /// <param name="recursion">The recursion depth for directory deletion.</param>
        /// <returns>True if the file or directory was successfully deleted; otherwise, false.</returns>
        public static bool TryDelete(this IFileProvider _this, FileName fileName, PathRecursionDepth recursion)
        {
            // Every exception type from Delete is caught and turned into false, not only I/O
            // errors, so the caller cannot tell why the deletion did not happen.
            try {
                _this.Delete(fileName, recursion);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Asynchronously reads the content of a file at the specified path as a string.
        /// </summary>
        /// <param name="path">The path to the file to read.</param>
        /// <returns>A task representing the asynchronous operation containing the file content as a string.</returns>
        public static Task<string> ReadTextAsTask(this IFileProvider _this, FilePath path, FSharpOption<CancellationToken> cancellationToken = null)
        {
            // As an async local function, OpenRead runs synchronously up to the first await, and a
            // failure to open ends up as a faulted task instead of being thrown from
            // ReadTextAsTask.
            async Task<string> ReadText()
            {
                FileName fileName = FileName.NewFile(path);
                // Declared before the reader, so it is disposed after the reader when the local
                // function ends, whether the read succeeds, fails or is cancelled.
                await using var fstream = _this.OpenRead(fileName);
                using var reader = new StreamReader(fstream);
                // A null option means no token was supplied; CancellationToken.None then makes the
                // read impossible to cancel.
                return await reader.ReadToEndAsync(cancellationToken == null ? CancellationToken.None : cancellationToken.Value);
            }

            // With no synchronization context and the default scheduler, the awaits inside
            // ReadText have no caller context to resume on, so the task is returned directly with
            // no thread-pool hop.
            if (SynchronizationContext.Current == null && TaskScheduler.Current == TaskScheduler.Default) {
                return ReadText();
            }
            // Otherwise the work moves to the thread pool, so its awaits resume there instead of
            // on the caller's context, and a caller that blocks on the task does not wait on its
            // own context.
            return Task.Run(() => ReadText());
        }

        /// <summary>
        /// Builds an F# async that acts like opening the stream, reading it to the end inside a
        /// using for the reader, and disposing the stream in a finally step. Everything inside
        /// Delay runs only when the workflow is started, so each start opens a fresh stream, and an
        /// exception from OpenRead fails that run rather than this call. The reader uses
        /// StreamReader's default UTF-8 decoding with byte-order-mark detection.
        /// </summary>
        public static FSharpAsync<string> ReadTextAsync(this IFileProvider _this, FilePath path)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Delay(FuncConvert.FromFunc((Unit start) =>
                builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken cancellationToken) =>
                {
                    FileName fileName = FileName.NewFile(path);
                    // Opened before the read is built so that the read and the compensation
                    // closure both capture the same stream.
                    Stream fstream = _this.OpenRead(fileName);
                    // Using disposes the reader when the read ends; the token passed to
                    // ReadToEndAsync is the one bound from the started workflow.
                    FSharpAsync<string> read = builder.Using(new StreamReader(fstream), FuncConvert.FromFunc((StreamReader reader) =>
                        FSharpAsync.AwaitTask(reader.ReadToEndAsync(cancellationToken))));
                    // Cleanup step that the completion handler runs after the read, whatever its
                    // outcome; Delay makes Dispose happen only when this step is started, not
                    // while it is being built.
                    FSharpAsync<Unit> compensation = builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                    {
                        fstream.Dispose();
                        return builder.Return<Unit>(null);
                    }));
                    // FromContinuations passes the caller's three continuations to
                    // CreateStringCompletionHandler, which runs the read with ct, then the
                    // compensation, and only then calls one of them.
                    return builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                        builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                            FSharpAsync.FromContinuations(CreateStringCompletionHandler(read, compensation, ct))))));
                }))));
        }

        /// <summary>
        /// Asynchronously reads all the bytes from a file located at the specified path.
        /// </summary>
        public static FSharpAsync<byte[]> ReadBytesAsync(this IFileProvider _this, FilePath path)
        {
            // Copies the whole file into a MemoryStream and returns its contents as an array.
            // There are two nested cleanup layers: the inner one disposes the memory stream around
            // the copy, and the outer one disposes the file stream around that. On every outcome
            // the memory stream is therefore disposed first and the file stream second, like
            // nested try/finally blocks.
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Delay(FuncConvert.FromFunc((Unit start) =>
                builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken cancellationToken) =>
                {
                    FileName fileName = FileName.NewFile(path);
                    Stream fstream = _this.OpenRead(fileName);
                    // Grows with the file, so by the end the whole file is held twice: once in
                    // this buffer and once in the returned array.
                    MemoryStream mem = new MemoryStream();
                    // CopyToAsync is called here, while the workflow body is being built, so the
                    // copy is already running before body is started; AwaitTask only waits for
                    // that task, and the copy's cancellation comes from the token passed to
                    // CopyToAsync.
                    FSharpAsync<Unit> copy = FSharpAsync.AwaitTask(fstream.CopyToAsync(mem, cancellationToken));
                    FSharpAsync<byte[]> body = builder.Bind(copy, FuncConvert.FromFunc((Unit copied) =>
                        builder.Bind(FSharpAsync.AwaitTask(fstream.FlushAsync(cancellationToken)), FuncConvert.FromFunc((Unit flushed) =>
                        {
                            mem.Position = 0L;
                            // ToArray returns a new copy of every byte written, so an empty file
                            // gives an empty array, never null.
                            byte[] bytes = mem.ToArray();
                            return builder.Return(bytes);
                        }))));
                    // Inner cleanup, run once body has finished, failed or been cancelled.
                    FSharpAsync<Unit> memoryCompensation = builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                    {
                        mem.Dispose();
                        return builder.Return<Unit>(null);
                    }));
                    // body plus memory disposal, joined by CreateBytesCompletionHandler; its
                    // outcome already reflects both steps when the outer layer sees it.
                    FSharpAsync<byte[]> withMemory = builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                        builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                            FSharpAsync.FromContinuations(CreateBytesCompletionHandler(body, memoryCompensation, ct))))));
                    // Outer cleanup, run after withMemory and its memory disposal have fully
                    // completed.
                    FSharpAsync<Unit> streamCompensation = builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                    {
                        fstream.Dispose();
                        return builder.Return<Unit>(null);
                    }));
                    // Failures combine layer by layer. If the copy fails and both disposals fail
                    // as well, onError receives an AggregateException holding the inner
                    // AggregateException (copy error, memory error) followed by the file-stream
                    // error.
                    return builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                        builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                            FSharpAsync.FromContinuations(CreateBytesResultHandler(withMemory, streamCompensation, ct))))));
                }))));
        }

        /// <summary>
        /// Setting the length to 0 drops any bytes already in the file, so a 10-byte file rewritten
        /// with 4 bytes ends at 4 bytes instead of keeping the last 6 old ones.
        /// </summary>
        public static Stream OpenWriteTruncated(this IFileProvider _this, FileName fileName)
        {
            var fstream = _this.OpenWrite(fileName);
            // SetLength throws on a stream that cannot seek or write. In that case the stream is
            // disposed before rethrowing, so on failure the caller never gets a stream and never
            // has to close one; throw; keeps the original stack trace.
            try {
                fstream.SetLength(0);
            } catch (Exception) {
                fstream.Dispose();
                throw;
            }
            return fstream;
        }

        public static Uri GetFileUri(this IFileProvider _this, FileName fileName)
        {
            FSharpOption<FileName> absolute = TryGetAbsoluteName(_this, fileName);
            if (absolute != null) {
                FilePath path = absolute.Value.Path;
                return path.FileUri;
            } else {
                return new Uri($"{_this.Address.Scheme}://{fileName.Path.item}");
            }
        }

        /// <summary>
        /// Asynchronously retrieves the size, in bytes, of a file or directory at the specified path.
        /// </summary>
        public static Task<long> GetTotalSizeTask(this IFileProvider _this,
            FSharpOption<FilePath> path = null,
            FSharpOption<PathRecursionDepth> recursion = null,
            FSharpOption<CancellationToken> cancellationToken = null)
        {
            // A missing path means the provider root (the empty path), a missing depth means
            // Bottom, and a missing token means no cancellation.
            FilePath rootPath = (!(path is null)) ? path.Value : FilePath.NewFilePath("");
            PathRecursionDepth depth = (!(recursion is null)) ? recursion.Value : PathRecursionDepth.Bottom;
            CancellationToken token = (!(cancellationToken is null)) ? cancellationToken.Value : CancellationToken.None;
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // size is a local captured by the For body and read only after the loop has finished.
            // For runs the body for one path at a time, so the additions never overlap.
            FSharpAsync<long> computation = builder.Delay(FuncConvert.FromFunc((Unit start) =>
            {
                long size = 0L;
                // Only the entries kept by ListFilePaths are visited, so directories count only
                // through the files they contain, down to the chosen depth.
                FSharpAsync<Unit> accumulate = builder.For(ListFilePaths(_this, rootPath, depth), FuncConvert.FromFunc((FilePath filePath) =>
                {
                    // A path whose size lookup gives no value, for instance one that TryGet no
                    // longer finds, adds nothing instead of failing the total.
                    FSharpOption<long> fileSize = TryGetFileSize(_this, filePath);
                    if (fileSize != null)
                    {
                        size = size + fileSize.Value;
                    }
                    return builder.Zero();
                }));
                return builder.Bind(accumulate, FuncConvert.FromFunc((Unit done) => builder.Return(size)));
            }));
            // StartAsTask starts the computation at once on the thread pool with the resolved
            // token; cancelling that token ends the task as cancelled.
            return FSharpAsync.StartAsTask(computation, null, FSharpOption<CancellationToken>.Some(token));
        }

        /// <summary>
        /// Same shape as the overload without an encoding, but completion runs through
        /// CreateTextResultHandler. The reader decodes with the given encoding, although this
        /// StreamReader constructor still lets a byte order mark in the file override it.
        /// </summary>
        public static FSharpAsync<string> ReadTextAsync(this IFileProvider _this, FilePath path, System.Text.Encoding encoding)
        {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return builder.Delay(FuncConvert.FromFunc((Unit start) =>
                builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken cancellationToken) =>
                {
                    FileName fileName = FileName.NewFile(path);
                    Stream fstream = _this.OpenRead(fileName);
                    FSharpAsync<string> read = builder.Using(new StreamReader(fstream, encoding), FuncConvert.FromFunc((StreamReader reader) =>
                        FSharpAsync.AwaitTask(reader.ReadToEndAsync(cancellationToken))));
                    FSharpAsync<Unit> compensation = builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                    {
                        fstream.Dispose();
                        return builder.Return<Unit>(null);
                    }));
                    return builder.Delay(FuncConvert.FromFunc((Unit unused) =>
                        builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken ct) =>
                            FSharpAsync.FromContinuations(CreateTextResultHandler(read, compensation, ct))))));
                }))));
        }

        /// <summary>
        /// Returns None both when TryGet finds nothing and when the entry is a directory, so None
        /// alone does not say which case happened.
        /// </summary>
        public static FSharpOption<long> TryGetFileSize(this IFileProvider _this, FilePath path)
        {
            var fOpt = _this.TryGet(FileName.NewFile(path));
            if (fOpt is null) {
                return null;
            }
            var f = fOpt.Value;
            if (f is FileSystemInfo.File fd) {
                FileInfo info = fd.item;
                return FSharpOption<long>.Some(info.Size);
            }
            return null;
        }

        /// <summary>
        /// Files report LastWriteTimeUtc and directories report LastWriteTime. The result is None
        /// when nothing is found or the entry matches neither case.
        /// </summary>
        public static FSharpOption<DateTimeOffset> TryGetLastWriteTime(this IFileProvider _this, FilePath path)
        {
            var fOpt = _this.TryGet(FileName.NewFile(path));
            if (fOpt is null) {
                return null;
            }
            var f = fOpt.Value;
            if (f is FileSystemInfo.File fd) {
                FileInfo info = fd.item;
                return FSharpOption<DateTimeOffset>.Some(info.LastWriteTimeUtc);
            } else if (f is FileSystemInfo.Directory dd) {
                DirectoryInfo info = dd.item;
                return FSharpOption<DateTimeOffset>.Some(info.LastWriteTime);
            }
            return null;
        }

        /// <summary>
        /// Keeps the entries whose Tag is not 0, the complement of ListFilePaths, and maps each to
        /// its path. List is called immediately, but the filter and map run lazily each time the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<FilePath> ListDirectoryPaths(this IFileProvider _this, FilePath path, PathRecursionDepth recursion)
        {
            return SeqModule.Map(FuncConvert.FromFunc((FileName name) =>
                name.Path), SeqModule.Filter(FuncConvert.FromFunc((FileName name) =>
                name.Tag != 0), _this.List(path, recursion)));
        }

        /// <summary>
        /// Keeps only entries whose Tag is 0, the same case that FileName.NewFile builds, so this
        /// method and ListDirectoryPaths split one listing into two disjoint sets.
        /// </summary>
        public static IEnumerable<FilePath> ListFilePaths(this IFileProvider _this, FilePath path, PathRecursionDepth recursion)
        {
            return SeqModule.Map(FuncConvert.FromFunc((FileName name) =>
                name.Path), SeqModule.Filter(FuncConvert.FromFunc((FileName name) =>
                name.Tag == 0), _this.List(path, recursion)));
        }

        /// <summary>
        /// Settings are built only when the logger would emit at the given level, so a disabled
        /// level costs no directory listing. The tree starts at the empty root path with Bottom
        /// depth and both flag arguments set to true; a missing header is passed on as null.
        /// </summary>
        public static void LogFileTree(
            this IFileProvider _this,
            Serilog.ILogger logger,
            Serilog.Events.LogEventLevel level,
            FSharpOption<string> header = null)
        {
            if (logger.IsEnabled(level)) {
                var settings = new FileLayoutSettings(
                    FilePath.NewFilePath(""),
                    PathRecursionDepth.Bottom,
                    true,
                    true,
                    header is null ? null : header.Value);
                LogFileLayout(_this, logger, level, settings);
            }
        }

        /// <summary>
        /// Merges the computation's outcome with its cleanup's outcome and calls exactly one
        /// continuation. The order of precedence is: cleanup cancelled, then computation failed
        /// (combined with a cleanup failure if there is one), then cleanup failed, then computation
        /// cancelled, then success.
        /// </summary>
        internal static void DispatchCompletion<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception where TCompensationError : Exception where TCompensationCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                // A cancelled cleanup becomes an error that wraps the cancellation, and it takes
                // precedence over every computation outcome, even a success.
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    // Both failures are kept: an IOException from the read and an exception from
                    // Dispose reach onError as one AggregateException, with the read's exception
                    // first.
                    onError.Invoke(new AggregateException(failed.Item, compensationFailed.Item));
                }
                else
                {
                    onError.Invoke(failed.Item);
                }
            }
            else if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                // Reached only when the computation succeeded or was cancelled. The cleanup error
                // wins over both, so a successful result is dropped.
                onError.Invoke(compensationError.Item);
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                // Cancellation is forwarded only when cleanup finished without error.
                onCancel.Invoke(cancelled.Item);
            }
            else
            {
                // Every other combination has already been handled, so compResult can only be
                // Choice1Of3 here and the cast always succeeds.
                onNext.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult).Item);
            }
        }

        /// <summary>
        /// Starts the cleanup with no token, so cancelling the workflow does not stop it. Its
        /// success, error or cancellation is wrapped as a choice and handed, together with the
        /// earlier computation result, to DispatchCompletion.
        /// </summary>
        internal static void RunStringWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(compensation,
                FuncConvert.FromAction((Unit unit) => DispatchCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel)),
                FuncConvert.FromAction((Exception exn) => DispatchCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                FuncConvert.FromAction((OperationCanceledException exn) => DispatchCompletion(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                null);
        }

        /// <summary>
        /// Builds the function that FromContinuations calls for the string read of ReadTextAsync.
        /// It starts the computation under ct, and each of its three outcomes goes to
        /// RunStringWithCompensation, so the stream is always disposed before the caller's
        /// continuation runs.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<string, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateStringCompletionHandler(FSharpAsync<string> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return FuncConvert.FromAction((Tuple<FSharpFunc<string, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
            {
                FSharpFunc<string, Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                FSharpAsync.StartWithContinuations(computation,
                    FuncConvert.FromAction((string x) => RunStringWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel)),
                    FuncConvert.FromAction((Exception exn) => RunStringWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                    FuncConvert.FromAction((OperationCanceledException exn) => RunStringWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                    FSharpOption<CancellationToken>.Some(ct));
            });
        }

        /// <summary>
        /// Same precedence rules as DispatchCompletion; in this file it is called only from
        /// RunBytesWithCompensation.
        /// </summary>
        internal static void DispatchTextCompletion<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception where TCompensationError : Exception where TCompensationCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    onError.Invoke(new AggregateException(failed.Item, compensationFailed.Item));
                }
                else
                {
                    onError.Invoke(failed.Item);
                }
            }
            else if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                onError.Invoke(compensationError.Item);
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                onCancel.Invoke(cancelled.Item);
            }
            else
            {
                onNext.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult).Item);
            }
        }

        /// <summary>
        /// Runs the memory-stream cleanup of ReadBytesAsync's inner layer without a token and
        /// passes both outcomes to DispatchTextCompletion.
        /// </summary>
        internal static void RunBytesWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(compensation,
                FuncConvert.FromAction((Unit unit) => DispatchTextCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel)),
                FuncConvert.FromAction((Exception exn) => DispatchTextCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                FuncConvert.FromAction((OperationCanceledException exn) => DispatchTextCompletion(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                null);
        }

        /// <summary>
        /// Inner layer of ReadBytesAsync: starts the copy-and-flush body under ct, then memory
        /// disposal, and reports a single outcome to the outer layer.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<byte[], Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateBytesCompletionHandler(FSharpAsync<byte[]> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return FuncConvert.FromAction((Tuple<FSharpFunc<byte[], Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
            {
                FSharpFunc<byte[], Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                FSharpAsync.StartWithContinuations(computation,
                    FuncConvert.FromAction((byte[] x) => RunBytesWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel)),
                    FuncConvert.FromAction((Exception exn) => RunBytesWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                    FuncConvert.FromAction((OperationCanceledException exn) => RunBytesWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                    FSharpOption<CancellationToken>.Some(ct));
            });
        }

        /// <summary>
        /// Same precedence rules as DispatchCompletion; in this file it is called only from
        /// RunBytesResultWithCompensation.
        /// </summary>
        internal static void DispatchBytesCompletion<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception where TCompensationError : Exception where TCompensationCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    onError.Invoke(new AggregateException(failed.Item, compensationFailed.Item));
                }
                else
                {
                    onError.Invoke(failed.Item);
                }
            }
            else if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                onError.Invoke(compensationError.Item);
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                onCancel.Invoke(cancelled.Item);
            }
            else
            {
                onNext.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult).Item);
            }
        }

        /// <summary>
        /// Runs the file-stream cleanup of ReadBytesAsync's outer layer without a token and passes
        /// both outcomes to DispatchBytesCompletion.
        /// </summary>
        internal static void RunBytesResultWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(compensation,
                FuncConvert.FromAction((Unit unit) => DispatchBytesCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel)),
                FuncConvert.FromAction((Exception exn) => DispatchBytesCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                FuncConvert.FromAction((OperationCanceledException exn) => DispatchBytesCompletion(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                null);
        }

        /// <summary>
        /// Outer layer of ReadBytesAsync: the computation is withMemory, whose outcome already
        /// includes the memory cleanup, so the file stream is disposed last.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<byte[], Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateBytesResultHandler(FSharpAsync<byte[]> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return FuncConvert.FromAction((Tuple<FSharpFunc<byte[], Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
            {
                FSharpFunc<byte[], Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                FSharpAsync.StartWithContinuations(computation,
                    FuncConvert.FromAction((byte[] x) => RunBytesResultWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel)),
                    FuncConvert.FromAction((Exception exn) => RunBytesResultWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                    FuncConvert.FromAction((OperationCanceledException exn) => RunBytesResultWithCompensation(compensation, FSharpChoice<byte[], Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                    FSharpOption<CancellationToken>.Some(ct));
            });
        }

        /// <summary>
        /// Same precedence rules as DispatchCompletion; in this file it is called only from
        /// RunTextWithCompensation, for the encoded text read.
        /// </summary>
        internal static void DispatchWriteCompletion<TResult, TError, TCancel, TCompensationError, TCompensationCancel>(
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpChoice<Unit, TCompensationError, TCompensationCancel> compensationResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception where TCompensationError : Exception where TCompensationCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed)
            {
                if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationFailed)
                {
                    onError.Invoke(new AggregateException(failed.Item, compensationFailed.Item));
                }
                else
                {
                    onError.Invoke(failed.Item);
                }
            }
            else if (compensationResult is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                onError.Invoke(compensationError.Item);
            }
            else if (compResult is FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled)
            {
                onCancel.Invoke(cancelled.Item);
            }
            else
            {
                onNext.Invoke(((FSharpChoice<TResult, TError, TCancel>.Choice1Of3)compResult).Item);
            }
        }

        /// <summary>
        /// Runs the stream disposal of the encoded ReadTextAsync overload without a token and
        /// passes both outcomes to DispatchWriteCompletion.
        /// </summary>
        internal static void RunTextWithCompensation<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations(compensation,
                FuncConvert.FromAction((Unit unit) => DispatchWriteCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onNext, onError, onCancel)),
                FuncConvert.FromAction((Exception exn) => DispatchWriteCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                FuncConvert.FromAction((OperationCanceledException exn) => DispatchWriteCompletion(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                null);
        }

        /// <summary>
        /// Completion handler for the encoded ReadTextAsync overload: starts the read under ct,
        /// then disposal, then calls one of the caller's continuations.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<string, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateTextResultHandler(FSharpAsync<string> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            return FuncConvert.FromAction((Tuple<FSharpFunc<string, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> continuations) =>
            {
                FSharpFunc<string, Unit> onNext = continuations.Item1;
                FSharpFunc<Exception, Unit> onError = continuations.Item2;
                FSharpFunc<OperationCanceledException, Unit> onCancel = continuations.Item3;
                FSharpAsync.StartWithContinuations(computation,
                    FuncConvert.FromAction((string x) => RunTextWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel)),
                    FuncConvert.FromAction((Exception exn) => RunTextWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel)),
                    FuncConvert.FromAction((OperationCanceledException exn) => RunTextWithCompensation(compensation, FSharpChoice<string, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel)),
                    FSharpOption<CancellationToken>.Some(ct));
            });
        }

        /// <summary>
        /// When sorting is on, entries are ordered by their last path segment using F# structural
        /// comparison, which compares strings ordinally, so "B.txt" comes before "a.txt". SortBy is
        /// stable, so entries with equal names keep their listing order.
        /// </summary>
        internal static IEnumerable<FileName> SortFileEntries(FileLayoutSettings settings, IEnumerable<FileName> seq)
        {
            if (settings.sorted)
            {
                return SeqModule.SortBy(FuncConvert.FromFunc((FileName entry) => System.IO.Path.GetFileName(entry.Path.item.AsSpan()).ToString()), seq);
            }
            return seq;
        }

        /// <summary>
        /// Writes one line per entry at the current indentation. Each directory line is followed by
        /// its contents one indent deeper, for as long as the depth allows another level.
        /// </summary>
        internal static void LogDirectoryTree(IFileProvider _this, Vallavan.Basis.ILogWriter writer, FileLayoutSettings settings, FilePath path, PathRecursionDepth depth)
        {
            // Each call lists only one level with DownTo(0), and the recursion below decides
            // whether to go deeper. The listing is copied into an array so it is read only once.
            FileName[] entries = ArrayModule.OfSeq(SortFileEntries(settings, _this.List(path, PathRecursionDepth.NewDownTo(0u))));
            foreach (FileName entry in entries)
            {
                // Any entry whose Tag is not 1 is written as a file, using its last path segment.
                if (entry.Tag != 1)
                {
                    FilePath filePath = entry._filePath;
                    Vallavan.Basis.Typex_ILogWriter.AppendLine(writer, new Vallavan.Basis.LogInstr[]
                    {
                        Vallavan.Basis.LogVar.Of("fileName:l", (object)System.IO.Path.GetFileName(filePath.item.AsSpan()).ToString())
                    });
                    continue;
                }
                FilePath directoryPath = entry._directoryPath;
                Vallavan.Basis.Typex_ILogWriter.AppendLine(writer, new Vallavan.Basis.LogInstr[]
                {
                    Vallavan.Basis.LogInstr.NewText("📁 "),
                    Vallavan.Basis.LogVar.Of("directoryName:l", (object)System.IO.Path.GetFileName(directoryPath.item.AsSpan()).ToString())
                });
                PathRecursionDepth recursionDepth = depth;
                // Descends when the depth's Tag is 1 or its count is still above zero, passing
                // depth.Up to the next level. Indent and Unindent bracket the call so the
                // children's lines sit one level in.
                if (recursionDepth.Tag == 1 || recursionDepth.item != 0u)
                {
                    writer.Indent();
                    LogDirectoryTree(_this, writer, settings, directoryPath, depth.Up);
                    writer.Unindent();
                }
            }
        }

        /// <summary>
        /// Same name key and ordinal ordering as SortFileEntries; this one feeds the XML writer.
        /// </summary>
        internal static IEnumerable<FileName> SortDirectoryEntries(FileLayoutSettings settings, IEnumerable<FileName> seq)
        {
            if (settings.sorted)
            {
                return SeqModule.SortBy(FuncConvert.FromFunc((FileName entry) => System.IO.Path.GetFileName(entry.Path.item.AsSpan()).ToString()), seq);
            }
            return seq;
        }

        /// <summary>
        /// Must be called right after WriteStartElement, because XmlWriter accepts attributes only
        /// before any child content.
        /// </summary>
        internal static void WriteXmlFileName(XmlWriter writer, FilePath path)
        {
            writer.WriteAttributeString("name", System.IO.Path.GetFileName(path.item.AsSpan()).ToString());
        }

        internal static void WriteXmlDirectoryName(IFileProvider _this, XmlWriter writer, FileLayoutSettings settings, PathRecursionDepth depth, FilePath path)
        {
            // The name attribute is written before the recursion because the child elements that
            // follow close the element's start tag.
            writer.WriteAttributeString("name", System.IO.Path.GetFileName(path.item.AsSpan()).ToString());
            PathRecursionDepth recursionDepth = depth;
            // Same depth test as LogDirectoryTree; when it fails, the Directory element gets only
            // its name and no children.
            if (recursionDepth.Tag == 1 || recursionDepth.item != 0u)
            {
                WriteXmlEntries(_this, writer, settings, path, depth.Up);
            }
        }

        /// <summary>
        /// Writes one element per entry, named File or Directory, each carrying a name attribute. A
        /// directory's children are written inside its element before WriteEndElement, so src
        /// holding a.cs becomes &lt;Directory name="src"&gt;&lt;File name="a.cs"
        /// /&gt;&lt;/Directory&gt;.
        /// </summary>
        internal static void WriteXmlEntries(IFileProvider _this, XmlWriter writer, FileLayoutSettings settings, FilePath path, PathRecursionDepth depth)
        {
            // Lists a single level, and the materialized array is then walked once; going deeper
            // happens through WriteXmlDirectoryName.
            FileName[] entries = ArrayModule.OfSeq(SortDirectoryEntries(settings, _this.List(path, PathRecursionDepth.NewDownTo(0u))));
            foreach (FileName entry in entries)
            {
                // As in LogDirectoryTree, any Tag other than 1 is written as a File element.
                if (entry.Tag != 1)
                {
                    FilePath filePath = entry._filePath;
                    writer.WriteStartElement("File");
                    WriteXmlFileName(writer, filePath);
                    writer.WriteEndElement();
                    continue;
                }
                FilePath directoryPath = entry._directoryPath;
                // The start tag is opened here and closed only after WriteXmlDirectoryName has
                // written the name attribute and any nested entries.
                writer.WriteStartElement("Directory");
                WriteXmlDirectoryName(_this, writer, settings, depth, directoryPath);
                writer.WriteEndElement();
            }
        }
    }
}
