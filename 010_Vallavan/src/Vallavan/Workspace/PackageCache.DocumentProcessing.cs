/*
 * Turns an asynchronously produced JSON document into symbol-reference partition output, and also
 * provides closures that run a computation and then a compensation step whatever its outcome.
 * DocumentBindStep waits for the document and hands it to DocumentProcessor, which wraps the rest
 * in a using block so the document is disposed once processing finishes. ProgressCountingProcessor
 * can count object symbols up front, then runs SymbolPartitionWriter with a progress index that
 * both steps share. CompensatedRunner reads the ambient cancellation token and starts the
 * computation with it. Success, error and cancellation are each tagged as one case of a three-way
 * choice and passed, with the compensation, to StartResultCompensation.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using FSharp.Control;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.SymbolReference.Parser;

namespace Vallavan.Workspace;

public static partial class PackageCache
{
    internal sealed partial class ChoiceExceptionHandler<TResult, TException, TCancel> : FSharpFunc<Exception, Unit> where TException : Exception
    {
        /// <summary>
        /// Tags the exception as the second (error) case of a three-way choice, so RouteUnitOutcome
        /// can handle success, failure and cancellation in one place.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            RouteUnitOutcome<TResult, TException, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Handles cancellation in the same routing scheme as ChoiceExceptionHandler, tagging the
    /// exception as the third case. The original result and the three continuations are kept so
    /// RouteUnitOutcome can pick which one to call.
    /// </summary>
    internal sealed class CancelHandler<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        public FSharpChoice<TResult, TError, TCancel> compResult;
        public FSharpFunc<TResult, Unit> tupledArg0;
        public FSharpFunc<Exception, Unit> tupledArg1;
        public FSharpFunc<TCancel, Unit> tupledArg2;

        internal CancelHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // The second type argument is OperationCanceledException, so the third case carries
            // the exact exception that was caught.
            RouteUnitOutcome<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    /// <summary>
    /// Success continuation for the compensated run: the computation finished normally, but the
    /// compensation still has to run before onNext is reached.
    /// </summary>
    internal sealed class SuccessContinuation : FSharpFunc<Unit, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal SuccessContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit x)
        {
            // The outcome is carried as a choice instead of calling onNext directly, so
            // StartResultCompensation can run the compensation first and then pick the matching
            // continuation.
            StartResultCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Error counterpart of SuccessContinuation: a failure in the computation still goes through
    /// the compensation before it reaches the caller.
    /// </summary>
    internal sealed class ErrorContinuation : FSharpFunc<Exception, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal ErrorContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // Tags the failure as the second case, so the exception survives the compensation step
            // and is then delivered through the routing.
            StartResultCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation counterpart: even a cancelled computation passes through the compensation
    /// before the outcome is routed.
    /// </summary>
    internal sealed class CancelContinuation : FSharpFunc<OperationCanceledException, Unit>
    {
        public FSharpAsync<Unit> compensation;
        public FSharpFunc<Unit, Unit> onNext;
        public FSharpFunc<Exception, Unit> onError;
        public FSharpFunc<OperationCanceledException, Unit> onCancel;

        internal CancelContinuation(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
        {
            this.compensation = compensation;
            this.onNext = onNext;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            StartResultCompensation<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// The callback given to FromContinuations. It receives the caller's three continuations as one
    /// tuple and starts the computation with continuations that run the compensation for every
    /// outcome.
    /// </summary>
    internal sealed class ContinuationBundle : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;
        public CancellationToken ct;

        internal ContinuationBundle(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
        {
            this.computation = computation;
            this.compensation = compensation;
            this.ct = ct;
        }

        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            FSharpFunc<Unit, Unit> onNext = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // Each of the three continuations gets its own copy of the compensation and the
            // caller's continuations, so each possible outcome reaches the compensation. The
            // captured token is passed on so cancelling the outer async also cancels the
            // computation.
            FSharpAsync.StartWithContinuations<Unit>(
                computation,
                new SuccessContinuation(compensation, onNext, onError, onCancel),
                new ErrorContinuation(compensation, onNext, onError, onCancel),
                new CancelContinuation(compensation, onNext, onError, onCancel),
                FSharpOption<CancellationToken>.Some(ct));
            return null;
        }
    }

    /// <summary>
    /// Given the token of the surrounding async, builds a new async that runs the computation and
    /// then the compensation.
    /// </summary>
    internal sealed class CompensatedAsyncFactory : FSharpFunc<CancellationToken, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedAsyncFactory(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(CancellationToken ct)
        {
            // FromContinuations lets the compensated run plug into ordinary async composition; the
            // continuation callback comes from BuildContinuations.
            return FSharpAsync.FromContinuations<Unit>(BuildContinuations(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Bind step that feeds the result of an async producing a cancellation token into a binder, so
    /// the binder receives the live token.
    /// </summary>
    internal sealed class CancellationTokenBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder;

        internal CancellationTokenBinder(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed entry point for a compensated run. The work is built only when Invoke is called, so
    /// each run reads the cancellation token current at that moment.
    /// </summary>
    internal sealed class CompensatedRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation;
        public FSharpAsync<Unit> compensation;

        internal CompensatedRunner(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken produces the token of whatever async runs this step,
            // not one fixed when the closure was created.
            FSharpAsync<CancellationToken> tokenStep = FSharpAsync.CancellationToken;
            FSharpFunc<CancellationToken, FSharpAsync<Unit>> binder = new CompensatedAsyncFactory(computation, compensation);
            // Reads the token first, then builds and runs the compensated async with it.
            return AsyncPrimitives.MakeAsync<Unit>(new CancellationTokenBinder(tokenStep, binder));
        }
    }

    /// <summary>
    /// Works on one parsed document: it may count object symbols for progress reporting, then
    /// writes the symbol-reference partition.
    /// </summary>
    internal sealed class ProgressCountingProcessor : FSharpFunc<JsonDocument, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FilePath symbolReferencePartitionPath;

        internal ProgressCountingProcessor(IFileProvider localFileProvider, FilePath globalScope, bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FilePath symbolReferencePartitionPath)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
            this.symbolReferencePartitionPath = symbolReferencePartitionPath;
        }

        public override FSharpAsync<Unit> Invoke(JsonDocument document)
        {
            // Indented output is fixed here and passed to SymbolPartitionWriter, so every
            // partition written from this document is formatted the same way.
            var writerOptions = new JsonWriterOptions { Indented = true };
            // A mutable reference instead of a plain value, so the count set below and any updates
            // made by SymbolPartitionWriter use the same index. It starts at index 0 with the
            // second field empty.
            var progressIndex = new FSharpRef<ProgressIndex>(new ProgressIndex(0u, FSharpValueOption<uint>.ValueNone));
            FSharpAsync<Unit> countStep;
            // When progress is off, the second field stays ValueNone and the document is not
            // parsed an extra time.
            if (calculateProgress)
            {
                // This parse is separate from the one the writer does. It happens eagerly in
                // Invoke, while the document is surely not yet disposed.
                IEnumerable<SymbolStructure> structures = JsonSymbolStructureParser.Parse(document, new JsonSymbolStructureParserOptions(true));
                // Length forces the whole filtered sequence. For example, 10 structures of which 3
                // pass ObjectSymbolPredicate give count 3, so the index becomes (0, ValueSome 3).
                // A count of zero is stored as ValueSome 0, not left empty.
                int count = SeqModule.Length<SymbolStructure>(SeqModule.Filter<SymbolStructure>(ObjectSymbolPredicate.Instance, structures));
                // Keeps the current Index and replaces only the second field.
                progressIndex.Value = new ProgressIndex(progressIndex.Value.Index, FSharpValueOption<uint>.NewValueSome((uint)count));
                // The counting has already happened synchronously, so the async step itself does
                // nothing. It exists only so both branches have the same shape to bind.
                countStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            else
            {
                countStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // Delay postpones building SymbolPartitionWriter's work until the bind below reaches
            // it, so it runs after countStep and sees the updated progressIndex.
            FSharpAsync<Unit> writeStep = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new SymbolPartitionWriter(localFileProvider, globalScope, progress, logger, symbolReferencePartitionPath, document, writerOptions, progressIndex));
            FSharpFunc<Unit, FSharpAsync<Unit>> next = new ReturnComputation(writeStep);
            // Runs countStep, then ReturnComputation hands back writeStep, giving the order count
            // then write.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(countStep, next));
        }
    }

    /// <summary>
    /// Takes ownership of the document: with the async Using, it is disposed after
    /// ProgressCountingProcessor's async completes, fails or is cancelled, and never before.
    /// </summary>
    internal sealed class DocumentProcessor : FSharpFunc<JsonDocument, FSharpAsync<Unit>>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FilePath symbolReferencePartitionPath;

        internal DocumentProcessor(IFileProvider localFileProvider, FilePath globalScope, bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FilePath symbolReferencePartitionPath)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
            this.symbolReferencePartitionPath = symbolReferencePartitionPath;
        }

        public override FSharpAsync<Unit> Invoke(JsonDocument document)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<JsonDocument, Unit>(document, new ProgressCountingProcessor(localFileProvider, globalScope, calculateProgress, progress, logger, symbolReferencePartitionPath));
        }
    }

    internal sealed class DocumentBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public IFileProvider localFileProvider;
        public FilePath globalScope;
        public bool calculateProgress;
        public FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress;
        public ILogger logger;
        public FilePath symbolReferencePartitionPath;
        public FSharpAsync<JsonDocument> computation;

        internal DocumentBindStep(IFileProvider localFileProvider, FilePath globalScope, bool calculateProgress, FSharpFunc<PackageCacheProcessingStatus, FSharpAsync<Unit>> progress, ILogger logger, FilePath symbolReferencePartitionPath, FSharpAsync<JsonDocument> computation)
        {
            this.localFileProvider = localFileProvider;
            this.globalScope = globalScope;
            this.calculateProgress = calculateProgress;
            this.progress = progress;
            this.logger = logger;
            this.symbolReferencePartitionPath = symbolReferencePartitionPath;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Waits for the async document load to finish and passes the document to
            // DocumentProcessor. If the load fails or is cancelled, nothing is processed or
            // disposed here.
            return AsyncPrimitives.Bind<Unit, JsonDocument>(ctxt, computation, new DocumentProcessor(localFileProvider, globalScope, calculateProgress, progress, logger, symbolReferencePartitionPath));
        }
    }

    /// <summary>
    /// Bind continuation that ignores its unit input and returns a stored async, which chains one
    /// unit-returning step after another.
    /// </summary>
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsync<Unit> computation2;

        internal ReturnComputation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }
}
