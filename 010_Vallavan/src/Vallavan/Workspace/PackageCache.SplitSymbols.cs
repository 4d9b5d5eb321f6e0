/*
 * Splits a symbol file by chaining F# async steps built as function objects. SplitSymbolsStart
 * opens a trace activity and hands off to SplitSymbolsUsing, which fetches the ambient
 * cancellation token. BindCancellationToken binds that token into ReadSymbolFile, which opens the
 * symbol file, starts JSON parsing and passes the parsed document onward with a partition path.
 * Per-package results flow through PackageResultBinder into PackageResultHandler, which records
 * successful modules in a shared multimap keyed by module GUID and then runs ReportProgress to
 * advance a shared counter and report it. BindStep, DelayedComputation, EmptyAsyncThunk,
 * CompletedUnit, MapProvider and MapSuccess supply the bind, delay, empty and return pieces these
 * steps are assembled from.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    internal sealed partial class EmptyAsyncThunk : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Ignores the unit argument and returns the builder's empty computation, so binding to
        /// this thunk adds no work after the preceding step.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return DefaultAsyncBuilder.Zero();
        }

        /// <summary>
        /// The class has no state, so a single shared instance can be reused wherever an empty
        /// continuation is needed.
        /// </summary>
        internal static readonly EmptyAsyncThunk ZeroInstance = new EmptyAsyncThunk();
    }

    /// <summary>
    /// Turns an already-built computation into a continuation: whatever unit value arrives, the
    /// same stored computation2 is returned, and it only runs once the caller binds and starts it.
    /// </summary>
    internal sealed class DelayedComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal DelayedComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Async body that runs computation1 and then calls part2 with its unit result, continuing with
    /// the computation part2 returns. PackageResultHandler uses it to put module registration
    /// before progress reporting.
    /// </summary>
    internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindStep(FSharpAsync<Unit> computation1,
            FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind threads the activation context (continuations and cancellation) through both
            // stages, so an exception or cancellation in computation1 means part2 is never called.
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation for one package's load result: it registers the module on success, then reports
    /// progress whether or not loading succeeded.
    /// </summary>
    internal sealed class PackageResultHandler : FSharpFunc<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>,
    FSharpAsync<Unit>>
    {
        public IProgress<Tuple<FilePath, ProgressIndex>> progress;
        public IMultiMap<Guid, Tuple<FilePath, Module>> map;
        /// <summary>
        /// Mutable cell handed by reference to ReportProgress, so its increments are visible to
        /// every holder of the same ref.
        /// </summary>
        public FSharpRef<ProgressIndex> progressCounter;
        /// <summary>
        /// Package the result came from; it is stored in the map entry and sent with the progress
        /// report.
        /// </summary>
        public FilePath packagePath;

        [DebuggerNonUserCode]
        internal PackageResultHandler(IProgress<Tuple<FilePath, ProgressIndex>> progress,
            IMultiMap<Guid, Tuple<FilePath, Module>> map,
            FSharpRef<ProgressIndex> progressCounter, FilePath packagePath)
        {
            this.progress = progress;
            this.map = map;
            this.progressCounter = progressCounter;
            this.packagePath = packagePath;
        }

        public override FSharpAsync<Unit> Invoke(
            FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception> result)
        {
            FSharpAsync<Unit> registerModule;
            // Tag 0 is the Ok case of FSharpResult; only then does ResultValue hold the (module,
            // signature option, string) tuple.
            if (result.Tag == 0)
            {
                Module module = result.ResultValue.Item1;
                // Only Item1 is kept, keyed by its moduleGuid and paired with the package path;
                // the signature option and the string in the tuple are not stored.
                map.Add(module.moduleGuid, new Tuple<FilePath, Module>(packagePath, module));
                registerModule = DefaultAsyncBuilder.Zero();
            }
            else
            {
                // An Error result is dropped without inspecting or rethrowing the exception, and
                // the package still counts toward progress below.
                registerModule = DefaultAsyncBuilder.Zero();
            }

            // Delay defers the counter update until the bind reaches it, so progress is reported
            // only after the registration step has completed.
            FSharpAsync<Unit> reportProgress = DefaultAsyncBuilder.Delay<Unit>(new ReportProgress(progress, progressCounter, packagePath));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new DelayedComputation(reportProgress);
            // Registration runs first, then the delayed progress report. For example, with three
            // packages where one fails, the counter still advances three times.
            return AsyncPrimitives.MakeAsync(new BindStep(registerModule, next));
        }
    }

    /// <summary>
    /// Async body that waits for one package's load computation and feeds its result into a new
    /// PackageResultHandler carrying the same progress sink, map, counter and path.
    /// </summary>
    internal sealed class PackageResultBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public IProgress<Tuple<FilePath, ProgressIndex>> progress;
        public IMultiMap<Guid, Tuple<FilePath, Module>> map;
        public FSharpRef<ProgressIndex> progressCounter;
        public FilePath packagePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation;

        [DebuggerNonUserCode]
        internal PackageResultBinder(IProgress<Tuple<FilePath, ProgressIndex>> progress,
            IMultiMap<Guid, Tuple<FilePath, Module>> map,
            FSharpRef<ProgressIndex> progressCounter, FilePath packagePath,
            FSharpAsync<FSharpResult<Tuple<Module, FSharpOption<PackageSignature>, string>, Exception>> computation)
        {
            this.progress = progress;
            this.map = map;
            this.progressCounter = progressCounter;
            this.packagePath = packagePath;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Bind passes the result to the handler only if the computation completes normally; an
            // exception or cancellation goes to the context's other continuations.
            return AsyncPrimitives.Bind(ctxt, computation,
                new PackageResultHandler(progress, map, progressCounter, packagePath));
        }
    }

    internal sealed class ReportProgress : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IProgress<Tuple<FilePath, ProgressIndex>> progress;
        public FSharpRef<ProgressIndex> progressCounter;
        public FilePath packagePath;

        [DebuggerNonUserCode]
        internal ReportProgress(IProgress<Tuple<FilePath, ProgressIndex>> progress,
            FSharpRef<ProgressIndex> progressCounter, FilePath packagePath)
        {
            this.progress = progress;
            this.progressCounter = progressCounter;
            this.packagePath = packagePath;
        }

        /// <summary>
        /// Replaces the shared counter with its Increment value first, then reports that new value
        /// together with the package path, so each report carries the post-increment index.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            progressCounter.contents = progressCounter.contents.Increment;
            progress.Report(new Tuple<FilePath, ProgressIndex>(packagePath, progressCounter.contents));
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Delayed source of the map: it returns the map reference it was given, so callers see
    /// whatever entries were added to that same instance.
    /// </summary>
    internal sealed class MapProvider : FSharpFunc<Unit, FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>>>
    {
        public IMultiMap<Guid, Tuple<FilePath, Module>> map;

        [DebuggerNonUserCode]
        internal MapProvider(IMultiMap<Guid, Tuple<FilePath, Module>> map)
        {
            this.map = map;
        }

        public override FSharpAsync<IMultiMap<Guid, Tuple<FilePath, Module>>> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new MapSuccess(map));
        }
    }

    internal sealed class MapSuccess : FSharpFunc<AsyncActivation<IMultiMap<Guid, Tuple<FilePath, Module>>>, AsyncReturn>
    {
        public IMultiMap<Guid, Tuple<FilePath, Module>> map;

        [DebuggerNonUserCode]
        internal MapSuccess(IMultiMap<Guid, Tuple<FilePath, Module>> map)
        {
            this.map = map;
        }

        public override AsyncReturn Invoke(AsyncActivation<IMultiMap<Guid, Tuple<FilePath, Module>>> ctxt)
        {
            // Success hands the stored reference straight to the context's success continuation.
            return AsyncActivation<IMultiMap<Guid, Tuple<FilePath, Module>>>.Success(ctxt, map);
        }
    }

    /// <summary>
    /// Entry step of the split: it captures all inputs and, when invoked, starts a trace activity
    /// before building the rest of the chain.
    /// </summary>
    internal sealed class SplitSymbolsStart : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public string symbolFileName;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;

        [DebuggerNonUserCode]
        internal SplitSymbolsStart(IFileProvider localFileProvider, FilePath globalScope, string symbolFileName,
            bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.symbolFileName = symbolFileName;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            Activity? activity;
            ATrace tracer = trace;
            // The activity is typed as nullable. Using disposes it when the inner workflow
            // finishes, fails or is cancelled, so the trace span covers the whole split.
            activity = tracer.Info("splitSymbolObjectsIntoSeparateFilesAsync");
            return DefaultAsyncBuilder.Using(activity,
                new SplitSymbolsUsing(localFileProvider, globalScope, symbolFileName, calculateProgress, progress, logger));
        }
    }

    internal sealed class SplitSymbolsUsing : FSharpFunc<Activity, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public string symbolFileName;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;

        [DebuggerNonUserCode]
        internal SplitSymbolsUsing(IFileProvider localFileProvider, FilePath globalScope, string symbolFileName,
            bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.symbolFileName = symbolFileName;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
        }

        /// <summary>
        /// The activity argument is not used; the body only needs the token of the async run that
        /// executes it, which FSharpAsync.CancellationToken supplies when bound.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Activity _arg1)
        {
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync(
                new BindCancellationToken(localFileProvider, globalScope, symbolFileName, calculateProgress, progress, logger, cancellationToken));
        }
    }

    /// <summary>
    /// Continuation that receives the cancellation token and builds the file-reading and parsing
    /// stage around it.
    /// </summary>
    internal sealed class
        ReadSymbolFile : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public string symbolFileName;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;

        [DebuggerNonUserCode]
        internal ReadSymbolFile(IFileProvider localFileProvider, FilePath globalScope, string symbolFileName,
            bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.symbolFileName = symbolFileName;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken cancellationToken)
        {
            FilePath symbolFilePath = FilePath.New(symbolFileName);
            // The partition path is the symbol file name with ".partition" appended, so
            // "symbols.json" gives "symbols.json.partition". Only this path travels onward; the
            // symbol path is used just to open the file.
            FilePath partitionFilePath = FilePath.New(symbolFileName + "." + "partition");
            // The stream is opened as soon as the token arrives, before any JSON work starts, and
            // is kept for the compensation step built below.
            Stream symbolReferenceStream = localFileProvider.OpenRead(FileName.NewFile(symbolFilePath));
            FSharpAsync<Unit> body;
            // default gives the struct's standard settings. Only comment skipping and trailing
            // commas are relaxed, so a file containing comments or a trailing comma still parses
            // instead of throwing.
            JsonDocumentOptions options = default;
            options.CommentHandling = JsonCommentHandling.Skip;
            options.AllowTrailingCommas = true;
            FSharpAsync<JsonDocument> parseDocument =
                FSharpAsync.AwaitTask(JsonDocument.ParseAsync(symbolReferenceStream, options, cancellationToken));
            // Nothing runs yet: the parse task is wrapped, and the continuation receives the
            // partition path and the other inputs, but not the file name.
            body = AsyncPrimitives.MakeAsync(new DocumentBindStep(localFileProvider, globalScope, calculateProgress, progress, logger,
                partitionFilePath, parseDocument));
            // SymbolStreamHolder carries the open stream into the compensation computation that
            // CompensatedRunner pairs with the body.
            FSharpAsync<Unit> compensation = DefaultAsyncBuilder.Delay(new SymbolStreamHolder(symbolReferenceStream));
            // Delay keeps both the body and the compensation from starting until this computation
            // itself is run.
            return DefaultAsyncBuilder.Delay(new CompensatedRunner(body, compensation));
        }
    }

    /// <summary>
    /// Async body that obtains the current cancellation token and passes it into a ReadSymbolFile
    /// built from the captured inputs.
    /// </summary>
    internal sealed class
        BindCancellationToken : FSharpFunc<AsyncActivation<Unit>,
        AsyncReturn>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public string symbolFileName;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;

        [DebuggerNonUserCode]
        internal BindCancellationToken(IFileProvider localFileProvider, FilePath globalScope, string symbolFileName,
            bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger, FSharpAsync<CancellationToken> computation)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.symbolFileName = symbolFileName;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation,
                new ReadSymbolFile(localFileProvider, globalScope, symbolFileName, calculateProgress, progress, logger));
        }
    }

    /// <summary>
    /// Async body that completes immediately with unit, which F# represents as null.
    /// </summary>
    internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode]
        internal CompletedUnit()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        /// <summary>
        /// The class holds no state, so one shared instance serves every use.
        /// </summary>
        internal static readonly CompletedUnit SuccessInstance = new CompletedUnit();
    }

    internal sealed partial class
        SymbolStreamHolder : FSharpFunc
        <Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The stream opened by ReadSymbolFile; this object keeps the reference for the
        /// compensation computation.
        /// </summary>
        public Stream symbolReferenceStream;

        [DebuggerNonUserCode]
        internal SymbolStreamHolder(Stream symbolReferenceStream)
        {
            this.symbolReferenceStream = symbolReferenceStream;
        }
    }

    /// <summary>
    /// Closure over a three-way outcome (result, exception, cancellation) and one handler per case;
    /// invoking it passes the outcome and handlers to RouteUnitOutcome.
    /// </summary>
    internal sealed class
        ChoiceMatchRunner<TResult, TException,
            TCancel> : FSharpFunc<Unit,
            Unit> where TException : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TException, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal ChoiceMatchRunner(FSharpChoice<TResult, TException, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0,
            FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Passes a Choice1Of3 holding unit (null) as the second outcome argument, along with
            // the stored outcome and the three handlers.
            RouteUnitOutcome<TResult, TException, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1,
                tupledArg2);
            return null;
        }
    }

    internal sealed partial class ChoiceExceptionHandler<TResult, TException, TCancel> : FSharpFunc<Exception, Unit> where TException : Exception
    {
        /// <summary>
        /// Holds the same outcome and three handlers as ChoiceMatchRunner, but is typed as a
        /// function that takes an exception.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TException, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal ChoiceExceptionHandler(FSharpChoice<TResult, TException, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0,
            FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }
    }
}
