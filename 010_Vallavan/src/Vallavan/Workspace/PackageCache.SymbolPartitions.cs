/*
 * Turns a parsed symbol partition document into asynchronous write work, with each step expressed
 * as an F# function object. SymbolPartitionWriter parses the document into symbol structures and
 * loops over them one at a time with SymbolObjectWriter. Every iteration gets the same file
 * provider, progress callback, progress reference cell and name dictionary. ObjectFileWriter opens
 * a stream for one SymbolReferenceObject, serializes it into a Utf8JsonWriter, and returns a
 * workflow in which the flush and progress report sit inside two nested compensation layers, one
 * for the writer and one for the stream. The TryFinally types wrap a success, exception or
 * cancellation as a three-way choice, either for RunCompensationWithFallback or paired with a
 * stored outcome for ResolveOutcomesChecked.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.SymbolReference.Parser;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    // Sequences two async units.
    [Serializable] internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// The first workflow to run; its unit result is what part2 receives.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        /// <summary>
        /// Builds the second workflow from the first one's result; Bind calls it only after
        /// computation1 succeeds, so an exception or cancellation there skips it entirely.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal AsyncBindStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Bind starts computation1 in ctxt and, when it succeeds, continues in the same activation
        /// with the workflow part2 returns, so the two units always run in sequence rather than
        /// side by side.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncPrimitives.Bind(ctxt, this.computation1, this.part2);
    }

    [Serializable] internal sealed class ObjectSymbolPredicate : FSharpFunc<SymbolStructure, bool>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ObjectSymbolPredicate() { }

        /// <summary>
        /// A type test on the union case: true only for SymbolStructure.Object and false for every
        /// other case. A null argument also gives false, because an is pattern never matches null.
        /// </summary>
        public override bool Invoke(SymbolStructure x) =>
            x is SymbolStructure.Object;

        /// <summary>
        /// The predicate holds no state, so one shared instance is reused instead of allocating a
        /// new one per use.
        /// </summary>
        internal static readonly ObjectSymbolPredicate Instance = new ObjectSymbolPredicate();
    }

    // Parses the partition document and writes each symbol structure.
    [Serializable] internal sealed class SymbolPartitionWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        /// <summary>
        /// Progress callback forwarded unchanged to the per-symbol writer.
        /// </summary>
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FilePath symbolReferencePartitionPath;
        /// <summary>
        /// Read only here, by the parser; it is not passed on to SymbolObjectWriter.
        /// </summary>
        public System.Text.Json.JsonDocument document;
        public System.Text.Json.JsonWriterOptions jsonWriterOptions;
        /// <summary>
        /// A reference cell, so every writer built from this object reads and updates the same
        /// ProgressIndex rather than its own copy.
        /// </summary>
        public FSharpRef<ProgressIndex> progressIndex;

        /// <summary>
        /// Only captures values; no parsing or I/O happens until Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal SymbolPartitionWriter(
            IFileProvider localFileProvider,
            FilePath globalScope,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            ILogger logger,
            FilePath symbolReferencePartitionPath,
            System.Text.Json.JsonDocument document,
            System.Text.Json.JsonWriterOptions jsonWriterOptions,
            FSharpRef<ProgressIndex> progressIndex)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.progress = progress;
            this.logger = logger;
            this.symbolReferencePartitionPath = symbolReferencePartitionPath;
            this.document = document;
            this.jsonWriterOptions = jsonWriterOptions;
            this.progressIndex = progressIndex;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // A fresh dictionary for each call, shared by every iteration of the loop below.
            // Entries made for one symbol are therefore visible to later symbols of the same
            // document, but never to another Invoke. The default string comparer is ordinal and
            // case-sensitive, so "Foo" and "foo" are separate keys.
            System.Collections.Generic.IDictionary<string, int> usedNames =
                new System.Collections.Generic.Dictionary<string, int>(System.Collections.Generic.EqualityComparer<string>.Default);
            // Parse is called as soon as Invoke runs, while the loop over its sequence only runs
            // once the returned async is started.
            System.Collections.Generic.IEnumerable<SymbolStructure> symbols =
                JsonSymbolStructureParser.Parse(this.document, new JsonSymbolStructureParserOptions(true));
            // The builder's For runs the body for one symbol and waits for it before taking the
            // next. Writes and progress reports therefore follow the parser's order, and no two
            // symbols are processed at once. If one iteration throws, the loop stops there and
            // later symbols are not reached. An empty sequence gives a workflow that completes at
            // once with unit.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<SymbolStructure>(
                symbols,
                new SymbolObjectWriter(
                    this.localFileProvider, this.globalScope, this.progress, this.logger,
                    this.symbolReferencePartitionPath, this.jsonWriterOptions, this.progressIndex, usedNames));
        }
    }

    [Serializable] internal sealed partial class CharFilter : FSharpFunc<char, bool>
    {
        /// <summary>
        /// There are no fields, so construction does nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal CharFilter() { }

        /// <summary>
        /// A single shared instance; nothing in this type varies between calls.
        /// </summary>
        internal static readonly CharFilter Instance = new CharFilter();
    }

    // Processes a single SymbolStructure.
    [Serializable] internal sealed partial class SymbolObjectWriter : FSharpFunc<SymbolStructure, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FilePath symbolReferencePartitionPath;
        public System.Text.Json.JsonWriterOptions jsonWriterOptions;
        /// <summary>
        /// The same reference cell the parent writer holds, not a copy.
        /// </summary>
        public FSharpRef<ProgressIndex> progressIndex;
        /// <summary>
        /// The dictionary created in SymbolPartitionWriter.Invoke. Every SymbolObjectWriter from
        /// one call holds this same instance.
        /// </summary>
        public System.Collections.Generic.IDictionary<string, int> usedNames;

        /// <summary>
        /// Stores what SymbolPartitionWriter captured, plus usedNames. The JsonDocument is not
        /// kept, because each call receives one already-parsed SymbolStructure.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal SymbolObjectWriter(
            IFileProvider localFileProvider, FilePath globalScope,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger,
            FilePath symbolReferencePartitionPath, System.Text.Json.JsonWriterOptions jsonWriterOptions,
            FSharpRef<ProgressIndex> progressIndex, System.Collections.Generic.IDictionary<string, int> usedNames)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.progress = progress;
            this.logger = logger;
            this.symbolReferencePartitionPath = symbolReferencePartitionPath;
            this.jsonWriterOptions = jsonWriterOptions;
            this.progressIndex = progressIndex;
            this.usedNames = usedNames;
        }
    }

    // Writes one symbol reference object to its own file.
    [Serializable] internal sealed class ObjectFileWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public System.Text.Json.JsonWriterOptions jsonWriterOptions;
        public FSharpRef<ProgressIndex> progressIndex;
        public SymbolReferenceObject symObj;
        /// <summary>
        /// Destination of the object; it is used both to open the stream and for the progress
        /// workflow.
        /// </summary>
        public FilePath objectPath;

        /// <summary>
        /// Only captures values; the stream is not opened until Invoke.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        internal ObjectFileWriter(
            IFileProvider localFileProvider,
            FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress,
            System.Text.Json.JsonWriterOptions jsonWriterOptions,
            FSharpRef<ProgressIndex> progressIndex,
            SymbolReferenceObject symObj,
            FilePath objectPath)
        {
            this.localFileProvider = localFileProvider;
            this.progress = progress;
            this.jsonWriterOptions = jsonWriterOptions;
            this.progressIndex = progressIndex;
            this.symObj = symObj;
            this.objectPath = objectPath;
        }

        /// <summary>
        /// Opening the stream and serializing the object happen eagerly, during Invoke itself. Only
        /// the flush, the progress step and the two cleanup layers are deferred into the returned
        /// workflow.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // The path is wrapped in the NewFile case of FileName before it is handed to the
            // provider.
            System.IO.Stream stream = this.localFileProvider.OpenWrite(FileName.NewFile(this.objectPath));
            // Utf8JsonWriter buffers its output, so nothing written below reaches the stream until
            // the writer is flushed.
            System.Text.Json.Utf8JsonWriter writer = new System.Text.Json.Utf8JsonWriter(stream, this.jsonWriterOptions);
            // Serializes the whole object into the writer's buffer synchronously, before any async
            // step runs.
            PackageCache.writeSymbolReferenceObject(writer, this.symObj);
            // The flush pushes the buffered JSON into the stream. AwaitTask turns the Task into an
            // async, and the default token means the flush is not tied to any cancellation token.
            FSharpAsync<Unit> flush = FSharpAsync.AwaitTask(writer.FlushAsync(default(System.Threading.CancellationToken)));
            // Combines the flush with the progress callback, the shared progressIndex cell and
            // objectPath into one workflow built through MakeAsync.
            FSharpAsync<Unit> flushAndReport = AsyncPrimitives.MakeAsync<Unit>(
                new ProgressReportingWorkflow(this.progress, this.progressIndex, this.objectPath, flush));
            // Delay keeps the writer step from running until the workflow reaches it, rather than
            // at construction.
            FSharpAsync<Unit> writerCleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new JsonWriterStep(writer));
            // Inner layer: the writer step is paired with the flush-and-report workflow.
            FSharpAsync<Unit> writeBody = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new CompensatedWorkflow2(flushAndReport, writerCleanup));
            // Stream step, delayed in the same way and holding the stream opened above.
            FSharpAsync<Unit> streamCleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new PartitionStreamDelay(stream));
            // Outer layer: the whole writer layer is nested inside the stream layer. Keep this
            // order if you change it, because the writer writes into that stream.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(writeBody, streamCleanup));
        }
    }

    // Completes with unit.
    [Serializable] internal sealed class ReturnUnitContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCode]
        internal ReturnUnitContinuation() { }

        /// <summary>
        /// Completes the activation successfully at once; null is the runtime value of unit, so no
        /// result is carried.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
            AsyncActivation<Unit>.Success(ctxt, null);

        /// <summary>
        /// Stateless, so a single shared instance serves every caller.
        /// </summary>
        internal static readonly ReturnUnitContinuation Instance = new ReturnUnitContinuation();
    }

    // Inner callback capturing the partition segment stream.
    [Serializable] internal sealed partial class PartitionStreamDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The same stream instance ObjectFileWriter opened and wrapped its JSON writer around.
        /// </summary>
        public System.IO.Stream partitionSegmentStream;

        [System.Diagnostics.DebuggerNonUserCode]
        internal PartitionStreamDelay(System.IO.Stream partitionSegmentStream)
        {
            this.partitionSegmentStream = partitionSegmentStream;
        }
    }

    // Success case of the try/finally body.
    [Serializable] internal sealed class TryFinallySuccess<TSuccess, TException, TCancel> : FSharpFunc<Unit, Unit> where TException : Exception
    {
        /// <summary>
        /// The stored first outcome, holding a success value, an exception or a cancellation.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TSuccess, TException, TCancel> compResult;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TSuccess, Unit> tupledArg0;

        /// <summary>
        /// Typed as a handler of Exception rather than TException, so it accepts any exception
        /// passed to it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallySuccess(
            FSharpChoice<TSuccess, TException, TCancel> compResult,
            FSharpFunc<TSuccess, Unit> tupledArg0,
            FSharpFunc<Exception, Unit> tupledArg1,
            FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Runs when the second outcome is a success.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            // Pairs the stored compResult with a successful second outcome (Choice1Of3 carrying
            // the unit value null) and passes both, with the three handlers, to
            // ResolveOutcomesChecked. The second choice's last two slots are both typed Exception,
            // because only its first case is ever built here.
            PackageCache.ResolveOutcomesChecked<TSuccess, TException, TCancel, Exception, Exception>(
                this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null),
                this.tupledArg0, this.tupledArg1, this.tupledArg2);
            // null is the runtime value of unit.
            return null;
        }
    }

    // Exception case of the try/finally body.
    [Serializable] internal sealed class TryFinallyException<TSuccess, TException, TCancel> : FSharpFunc<Exception, Unit> where TException : Exception
    {
        /// <summary>
        /// The stored first outcome, in the same three-way shape as in the success variant.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TSuccess, TException, TCancel> compResult;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TSuccess, Unit> tupledArg0;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallyException(
            FSharpChoice<TSuccess, TException, TCancel> compResult,
            FSharpFunc<TSuccess, Unit> tupledArg0,
            FSharpFunc<Exception, Unit> tupledArg1,
            FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Runs when the second outcome is an exception.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            // Same pairing as the success variant, but the second outcome is Choice2Of3 holding
            // exn as is, with no wrapping.
            PackageCache.ResolveOutcomesChecked<TSuccess, TException, TCancel, Exception, Exception>(
                this.compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn),
                this.tupledArg0, this.tupledArg1, this.tupledArg2);
            return null;
        }
    }

    // Operation-cancelled case of the try/finally body.
    [Serializable] internal sealed class TryFinallyCancel<TSuccess, TException, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TException : Exception
    {
        /// <summary>
        /// The stored first outcome, in the same three-way shape as in the other two variants.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TSuccess, TException, TCancel> compResult;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TSuccess, Unit> tupledArg0;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallyCancel(
            FSharpChoice<TSuccess, TException, TCancel> compResult,
            FSharpFunc<TSuccess, Unit> tupledArg0,
            FSharpFunc<Exception, Unit> tupledArg1,
            FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Runs when the second outcome is a cancellation.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn)
        {
            // The fifth type argument here is OperationCanceledException, because Choice3Of3 must
            // carry the cancellation in a slot of that type. The success and exception variants
            // never fill that slot, so they type it as Exception.
            PackageCache.ResolveOutcomesChecked<TSuccess, TException, TCancel, Exception, OperationCanceledException>(
                this.compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                this.tupledArg0, this.tupledArg1, this.tupledArg2);
            return null;
        }
    }

    // Runs the compensation after a successful result.
    [Serializable] internal sealed class TryFinallySuccessStep : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Workflow handed to RunCompensationWithFallback together with the outcome.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        /// <summary>
        /// This handler and the two below are passed on unchanged to RunCompensationWithFallback.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallySuccessStep(
            FSharpAsync<Unit> compensation,
            FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Runs with the success value, which is always unit here.
        /// </summary>
        public override Unit Invoke(Unit x)
        {
            // Re-wraps the unit value as Choice1Of3, so RunCompensationWithFallback sees one
            // three-way outcome type from all three step classes.
            PackageCache.RunCompensationWithFallback<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x),
                this.onNext, this.onError, this.onCancel);
            // null stands for unit.
            return null;
        }
    }

    // Runs the compensation after an error.
    [Serializable] internal sealed class TryFinallyExceptionStep : FSharpFunc<Exception, Unit>
    {
        /// <summary>
        /// Same role as in the success step: the workflow handed on with the outcome.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallyExceptionStep(
            FSharpAsync<Unit> compensation,
            FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Runs with the exception.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            // Wraps the exception as Choice2Of3; the three step classes differ only in which case
            // of the choice they build.
            PackageCache.RunCompensationWithFallback<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn),
                this.onNext, this.onError, this.onCancel);
            return null;
        }
    }

    // Runs the compensation after cancellation.
    [Serializable] internal sealed class TryFinallyCancelStep : FSharpFunc<OperationCanceledException, Unit>
    {
        /// <summary>
        /// Same role as in the other two steps.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCode]
        internal TryFinallyCancelStep(
            FSharpAsync<Unit> compensation,
            FSharpFunc<Unit, Unit> onNext,
            FSharpFunc<Exception, Unit> onError,
            FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        /// <summary>
        /// Runs with the cancellation.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn)
        {
            // Wraps the cancellation as Choice3Of3, keeping its OperationCanceledException type
            // instead of widening it to Exception.
            PackageCache.RunCompensationWithFallback<Unit, Exception, OperationCanceledException>(
                this.compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn),
                this.onNext, this.onError, this.onCancel);
            // null stands for unit.
            return null;
        }
    }
}
