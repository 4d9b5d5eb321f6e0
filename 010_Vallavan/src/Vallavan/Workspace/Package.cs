/*
 * Gathers the static helpers of Package for naming module folders, decoding URL text and reading
 * or checking package archives. Most public entry points do no work themselves: they wrap a
 * workflow object in a delayed F# async, or fill a struct state machine and start it through an
 * AsyncTaskMethodBuilder. The compensation helpers start a cleanup async and then settle the
 * overall outcome. They keep the computation's result and the success, error and cancel callbacks
 * until the cleanup finishes. Three identical resolvers hold the rule that the cleanup's failure
 * or cancellation outranks the computation's own result.
 */
using System;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class Package
    {
        public const long PackageZipHeaderOffset = 40L;

        public const long PackageZipheaderSearchOffset = 140L;

        /// <summary>
        /// Reads through to PackageDiagnostics.PackageTracer on each access rather than caching it
        /// in a field.
        /// </summary>
        internal static ATrace trace => PackageDiagnostics.PackageTracer;

        /// <summary>
        /// Returns PackageDiagnostics.DefaultTimeoutTicks on each access; its value does not come
        /// from the PackageZipheaderSearchOffset constant above.
        /// </summary>
        public static FSharpOption<long> packageZipheaderSearchOffsetOption => PackageDiagnostics.DefaultTimeoutTicks;

        /// <summary>
        /// Finds the first free folder name by probing the file provider, so the result depends on
        /// what exists at the moment of the call.
        /// </summary>
        public static FilePath generateShortUniqueModuleFilePath(Module moduleDef, IFileProvider fileProvider)
        {
            int n = 0;
            // The base candidate has no suffix; it is used as is when the provider does not report
            // it as existing.
            FileName fp = FileName.FromDirectoryName(string.Concat(moduleDef.publisherName, "-", moduleDef.moduleName, "-", moduleDef.versionText));
            while (fileProvider.Exists(fp))
            {
                // The counter starts at 1, so the first collision yields "_1" and never "_0".
                n = n + 1;
                // The suffix is rebuilt from the base name each pass rather than appended to the
                // last candidate: if "p-m-1.0" and "p-m-1.0_1" exist, the result is "p-m-1.0_2",
                // not "p-m-1.0_1_2". The invariant culture keeps the digits the same on every
                // machine locale.
                fp = FileName.FromDirectoryName(string.Concat(new string[]
                {
                    moduleDef.publisherName, "-", moduleDef.moduleName, "-", moduleDef.versionText, "_",
                    n.ToString(CultureInfo.InvariantCulture)
                }));
            }
            return fp.Path;
        }

        /// <summary>
        /// Unlike the short variant, this never consults the file system; uniqueness rests on the
        /// module's GUID being part of the name.
        /// </summary>
        public static FilePath generateUniqueModuleFilePath(Module moduleDef)
        {
            // Formats the GUID with the F# "%A" structured printer and applies the resulting
            // function to moduleGuid.
            string guidText = PrintfModule.PrintFormatToStringThen<FSharpFunc<Guid, string>>(
                new PrintfFormat<FSharpFunc<Guid, string>, Unit, string, string, Guid>("%A")).Invoke(moduleDef.moduleGuid);
            string name = string.Concat(new string[]
            {
                moduleDef.publisherName, "-", moduleDef.moduleName, "-", moduleDef.versionText, "-", guidText
            });
            // The whole joined name becomes a single path segment.
            return FilePath.New(new string[] { name });
        }

        /// <summary>
        /// Unescapes repeatedly until a fixed point, so multiply encoded text is fully decoded. For
        /// example, "%2520" becomes "%20" on the first pass and a space on the second; the third
        /// pass changes nothing and the loop stops. Uri.UnescapeDataString throws on a null
        /// argument.
        /// </summary>
        public static string decodeUrlString(string url)
        {
            string prev = url;
            bool cont = true;

            while (cont)
            {
                // An ordinal comparison is used so that only an exact character-for-character
                // match counts as "no change".
                string next = Uri.UnescapeDataString(prev);
                // Check if decoding no longer changes the string
                if (string.Equals(prev, next, StringComparison.Ordinal))
                {
                    cont = false;
                }
                else
                {
                    prev = next;
                }
            }

            return prev;
        }

        /// <summary>
        /// Delay defers creating the workflow's body until the returned async is started, and again
        /// on each start.
        /// </summary>
        public static FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> tryFindReadyToRunArchiveEntryAsync(PackageArchive archive)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<ReadyToRunArchiveEntry>>(
                new FindReadyToRunEntryWorkflow(archive));
        }

        /// <summary>
        /// Builds the async method by hand: the state machine is a struct, filled with its input
        /// and builder before Start is called by reference.
        /// </summary>
        public static Task<PackageFormatAnalysisResult> analysePackageFormatAsync(Stream packageStream)
        {
            var stateMachine = default(AnalysePackageFormatStateMachine);
            stateMachine.packageStream = packageStream;
            stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<PackageFormatAnalysisResult>.Create();
            // Start runs the state machine synchronously up to its first incomplete await. The
            // builder must be stored in Data before this call, because the state machine completes
            // the Task through it.
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            return stateMachine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Follows the same hand-built state-machine pattern as analysePackageFormatAsync,
        /// completing with Unit.
        /// </summary>
        public static Task<Unit> checkPackageAsync(FilePath path)
        {
            var stateMachine = default(CheckPackageStateMachine);
            stateMachine.path = path;
            stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            return stateMachine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Passes the stream, progress callback and level unchanged to OpenPackageRecWorkflow.
        /// Errors come back in the Result's error case rather than being thrown from this call.
        /// </summary>
        internal static FSharpAsync<FSharpResult<PackageArchive, Exception>> openPackageRecAsync(Stream packageStream, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress, int level)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<PackageArchive, Exception>>(
                new OpenPackageRecWorkflow(packageStream, progress, level));
        }

        /// <summary>
        /// The progress callback returns an async, so the workflow can await each status report.
        /// </summary>
        public static FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> parsePackageManifestFromArchiveAsync(ZipArchive archive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<Tuple<Module, string>, Exception>>(
                new ManifestParseUsing(archive, progress));
        }

        public static FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> extractPackageManifestFromStreamAsync(Stream packageStream, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<Tuple<Module, string>, Exception>>(
                new ExtractManifestFromStreamWorkflow(packageStream, progress));
        }

        /// <summary>
        /// Unlike the stream and zip variants, this result also carries an optional
        /// PackageSignature alongside the module and string.
        /// </summary>
        public static FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> extractPackageManifestFromAccessorAsync(IFileAccessor packageAccessor, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>>(
                new AccessorManifestExtraction(packageAccessor, progress));
        }

        public static FSharpAsync<FSharpResult<Module, Exception>> extractPackageManifestFromPackageZipArchiveAsync(ZipArchive packageZipArchive, FSharpFunc<PackageProcessingStatus, FSharpAsync<Unit>> progress)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpResult<Module, Exception>>(
                new ExtractManifestAsync(packageZipArchive, progress));
        }

        /// <summary>
        /// Settles the final outcome once both a computation and its compensation have finished,
        /// and invokes one of the three callbacks. The compensation's outcome is checked first, so
        /// a failing or cancelled cleanup can turn a successful computation into an error.
        /// </summary>
        internal static void ResolveThreeWayOutcome<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> computationResult,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            // A cancelled compensation is always reported through onError, never onCancel, wrapped
            // with the cancellation exception as its inner exception.
            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
            {
                // When both failed, both exceptions are kept, with the computation's first.
                // Otherwise the compensation error alone is reported, and any success or
                // cancellation of the computation is dropped.
                if (computationResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failedBoth)
                {
                    onError.Invoke(new AggregateException(new Exception[] { failedBoth.Item, compensationFailed.Item }));
                }
                else
                {
                    onError.Invoke(compensationFailed.Item);
                }
                return;
            }

            // Only reached when the compensation succeeded, so the computation's own choice
            // decides the callback.
            switch (computationResult)
            {
                case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
                    onSuccess.Invoke(succeeded.Item);
                    break;
            }
        }

        /// <summary>
        /// StartWithContinuations begins the compensation on the calling thread. Each continuation
        /// object receives the computation's result and all three callbacks, so the compensation's
        /// outcome can be combined with it. Passing null for the token leaves the default
        /// cancellation token in effect.
        /// </summary>
        internal static void RunCompensationThen<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(
                compensation,
                new CompensationSuccessHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new CompensationFailureHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new CancelContinuation<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Returns a function object that takes the success, error and cancel continuations as one
        /// tuple. It holds the find-entry computation, its compensation and the token for when it
        /// is invoked.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<FSharpOption<ReadyToRunArchiveEntry>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildCompensatedFindEntryStarter(
            FSharpAsync<FSharpOption<ReadyToRunArchiveEntry>> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct)
        {
            return new CompensatedFindEntryStarter(computation, compensation, ct);
        }

        /// <summary>
        /// Uses the same struct state-machine pattern as analysePackageFormatAsync, carrying the
        /// stream and the match position as its inputs.
        /// </summary>
        internal static Task<ImmutableArray<byte>> ReadMatchBytesAsync(Stream packageStream, long matchPos)
        {
            var stateMachine = default(ReadBufferStateMachine);
            stateMachine.packageStream = packageStream;
            stateMachine.matchPos = matchPos;
            stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<ImmutableArray<byte>>.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            return stateMachine.Data.MethodBuilder.Task;
        }

        /// <summary>
        /// Applies the same precedence as ResolveThreeWayOutcome: a cancelled compensation leads to
        /// an error, a failed compensation leads to an error or an aggregate of both errors, and
        /// otherwise the computation's result is dispatched.
        /// </summary>
        internal static void ResolveThreeWayOutcomeCopy<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> computationResult,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
            {
                if (computationResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failedBoth)
                {
                    onError.Invoke(new AggregateException(new Exception[] { failedBoth.Item, compensationFailed.Item }));
                }
                else
                {
                    onError.Invoke(compensationFailed.Item);
                }
                return;
            }

            switch (computationResult)
            {
                case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
                    onSuccess.Invoke(succeeded.Item);
                    break;
            }
        }

        /// <summary>
        /// Mirrors RunCompensationThen but routes the compensation's outcome through the
        /// OkBranchHandler, ErrorBranchHandler and CancelBranchHandler continuation classes.
        /// </summary>
        internal static void RunCompensationThenAlt<TResult, TError, TCancel>(
            FSharpAsync<Unit> compensation,
            FSharpChoice<TResult, TError, TCancel> compResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
        {
            FSharpAsync.StartWithContinuations<Unit>(
                compensation,
                new OkBranchHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new ErrorBranchHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                new CancelBranchHandler<TResult, TError, TCancel>(compResult, onSuccess, onError, onCancel),
                null);
        }

        /// <summary>
        /// Builds the manifest-parse counterpart of BuildCompensatedFindEntryStarter, whose success
        /// continuation receives the Result of module and string.
        /// </summary>
        internal static FSharpFunc<Tuple<FSharpFunc<FSharpResult<Tuple<Module, string>, Exception>, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> BuildCompensatedManifestStarter(
            FSharpAsync<FSharpResult<Tuple<Module, string>, Exception>> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct)
        {
            return new CompensatedManifestStarter(computation, compensation, ct);
        }

        /// <summary>
        /// Carries the same outcome rules as ResolveThreeWayOutcome. For example, if the
        /// computation succeeded but the compensation failed with an IOException, onError receives
        /// that IOException and onSuccess is not called.
        /// </summary>
        internal static void ResolveThreeWayOutcomeAlt<TResult, TError, TCancel, TCompError, TCompCancel>(
            FSharpChoice<TResult, TError, TCancel> computationResult,
            FSharpChoice<Unit, TCompError, TCompCancel> compensationResult,
            FSharpFunc<TResult, Unit> onSuccess,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<TCancel, Unit> onCancel)
            where TError : Exception
            where TCompError : Exception
            where TCompCancel : Exception
        {
            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 compensationCancelled)
            {
                onError.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
                return;
            }

            if (compensationResult is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 compensationFailed)
            {
                if (computationResult is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failedBoth)
                {
                    onError.Invoke(new AggregateException(new Exception[] { failedBoth.Item, compensationFailed.Item }));
                }
                else
                {
                    onError.Invoke(compensationFailed.Item);
                }
                return;
            }

            switch (computationResult)
            {
                case FSharpChoice<TResult, TError, TCancel>.Choice2Of3 failed:
                    onError.Invoke(failed.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice3Of3 cancelled:
                    onCancel.Invoke(cancelled.Item);
                    break;
                case FSharpChoice<TResult, TError, TCancel>.Choice1Of3 succeeded:
                    onSuccess.Invoke(succeeded.Item);
                    break;
            }
        }
    }
}
