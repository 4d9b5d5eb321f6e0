/*
 * Runs the per-object part of the name resolution report and the save's cleanup. Each step is an
 * F# function object that captures its state in public fields and continues into the next.
 * BindStep waits for the given computation, then ObjectNamesStep looks up the object's symbol and
 * either skips it or loads its module item for ObjectNamesWriter, which writes every accepted
 * name. All objects write through the one nameWriter held in Options, and each object increments
 * progress exactly once, whether it was skipped or written. CsvReportWriteStep builds the
 * tab-separated file writer and joins the save to a cleanup that disposes it. The remaining
 * classes dispose resources or route a result to its continuation after the compensation runs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.Data.SqlClient;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Prism.Reporting
{
    public static partial class NameResolutionReport
    {
        /// <summary>
        /// One object of the report: waits for the suspend/resume flow, then loads the object's
        /// syntax (objects without a source file have no code to resolve and are only counted),
        /// resolves its names and writes every accepted one.
        /// </summary>
        [Serializable]
        internal sealed class BindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public QualifiedObjectReference qoref;
            /// <summary>
            /// Only the completion of this async matters: its unit result is dropped, and the
            /// object's work starts after it.
            /// </summary>
            public FSharpAsync<Unit> computation;

            internal BindStep(Options options, ObservableProgressInfo progress, QualifiedObjectReference qoref, FSharpAsync<Unit> computation)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
                this.computation = computation;
            }

            /// <summary>
            /// F# async Bind runs computation on ctxt first; if it fails or is cancelled,
            /// ObjectNamesStep never runs and that object is neither written nor counted.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) =>
                AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ObjectNamesStep(options, progress, qoref));
        }

        [Serializable]
        internal sealed class ObjectNamesStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Options options;
            public ObservableProgressInfo progress;
            public QualifiedObjectReference qoref;

            internal ObjectNamesStep(Options options, ObservableProgressInfo progress, QualifiedObjectReference qoref)
            {
                this.options = options;
                this.progress = progress;
                this.qoref = qoref;
            }

            /// <summary>
            /// Returns an async instead of doing the work, so loading the module item stays inside
            /// the caller's async flow.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                WorkspaceSymbolIndex index = options.symbolIndex;
                FSharpValueOption<int> symbol = index.TryExactlyOneObjectSymbol(qoref);
                // An index with no single symbol for qoref, or a symbol with no AL object, ends
                // the object here and nothing is written for it.
                if (symbol.IsNone || index.TryAlObject(symbol.Item) == null)
                {
                    // This branch counts the object too, so the progress total still reaches the
                    // number of objects when some have no code.
                    progress.Increment();
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // qoref is not passed on because the loaded item carries its own ModuleId, which
                // ObjectNamesWriter hands to the resolver.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, symbol.Item), new ObjectNamesWriter(options, progress));
            }
        }

        [Serializable]
        internal sealed class ObjectNamesWriter : FSharpFunc<ModuleItem<AlObject>, FSharpAsync<Unit>>
        {
            public Options options;
            public ObservableProgressInfo progress;

            internal ObjectNamesWriter(Options options, ObservableProgressInfo progress)
            {
                this.options = options;
                this.progress = progress;
            }

            public override FSharpAsync<Unit> Invoke(ModuleItem<AlObject> item)
            {
                // Only results that pass options.acceptFilter come back from resolveObjectNames,
                // and they are written in the order it yields them.
                foreach (NameResolutionResult result in resolveObjectNames(item.ModuleId, item.Item, options.symbolIndex, options.acceptFilter))
                    options.nameWriter.WriteNameResolution(result);
                // Counted only after every name of the object is written; if a write throws, the
                // async fails and this object is not counted.
                progress.Increment();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs after every object is written: the trailer, then the progress is completed.
        /// </summary>
        [Serializable]
        internal sealed class WriteTrailerStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Options options;

            internal WriteTrailerStep(Options options)
            {
                this.options = options;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Must run after the last object's names, because the writer is shared and the
                // trailer closes its output.
                options.nameWriter.WriteTrailer();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// The unsorted CSV file: names are written as they are met; the writer is disposed (and
        /// the file closed) however the save ends.
        /// </summary>
        [Serializable]
        internal sealed class CsvReportWriteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public CsvFileOptions options;

            internal CsvReportWriteStep(CsvFileOptions options)
            {
                this.options = options;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The invariant culture keeps numbers and dates the same on every machine, and the
                // tab is the column separator.
                CsvConfiguration configuration = new CsvConfiguration(CultureInfo.InvariantCulture) { Delimiter = "\t" };
                // The file is opened when this step runs, not when it is built. Passing false for
                // append overwrites an existing file, and UTF8Encoding(false) writes no byte order
                // mark.
                CsvWriter csvWriter = new CsvWriter(new StreamWriter(options.fileName, false, new UTF8Encoding(false)), configuration);
                CsvNameResolutionWriter writer = new CsvNameResolutionWriter(csvWriter, options.symbolIndex);
                // The options are rebuilt around the CSV writer, and the header's timestamp is the
                // moment the save starts.
                Options reportOptions = new Options(options.symbolIndex, options.acceptFilter, writer, new PrismReportHeader(DateTimeOffset.Now, options.workspaceSource.Descriptor, options.profileName), options.suspendResumeFlow, options.progressSink);
                FSharpAsync<Unit> body = AsyncPrimitives.MakeAsync<Unit>(new BindThenUnit(saveAsync(reportOptions)));
                // The cleanup is delayed so the writer is disposed only when CompensatedWorkflow
                // runs it, after the body ends.
                FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CsvWriteStep(csvWriter));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new CompensatedWorkflow(body, cleanup));
            }
        }

        internal sealed partial class CsvWriteStep
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Disposing the CSV writer flushes its buffered rows. The Zero result lets the
                // cleanup compose as an async like the body.
                csvWriter.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class XmlWriterHolder
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Same cleanup shape as CsvWriteStep, for the XML output.
                xmlWriter.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// The SQL save's compensation: the connection (and an uncommitted transaction with it) is
        /// closed however the save ends.
        /// </summary>
        internal sealed partial class ConnectionOpener
        {
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Disposing the connection is the whole compensation, so nothing is committed
                // here.
                connection.Dispose();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class CompensationHandler
        {
            /// <summary>
            /// The compensation to run once the computation ends, then one continuation for each
            /// outcome: success, error or cancellation.
            /// </summary>
            internal FSharpAsync<Unit> compensation;
            internal FSharpFunc<Unit, Unit> onNext;
            internal FSharpFunc<Exception, Unit> onError;
            internal FSharpFunc<OperationCanceledException, Unit> onCancel;
        }

        /// <summary>
        /// The computation succeeded: the compensation runs, then the outcome is dispatched.
        /// </summary>
        [Serializable]
        internal sealed class CompletionStep : FSharpFunc<Unit, Unit>
        {
            internal FSharpAsync<Unit> compensation;
            internal FSharpFunc<Unit, Unit> onNext;
            internal FSharpFunc<Exception, Unit> onError;
            internal FSharpFunc<OperationCanceledException, Unit> onCancel;

            internal CompletionStep(FSharpAsync<Unit> compensation, FSharpFunc<Unit, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
            {
                this.compensation = compensation;
                this.onNext = onNext;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            /// <summary>
            /// The computation's success value is wrapped as the first choice, and
            /// RunCompensatedAsyncChoice runs the compensation before any continuation sees it.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                RunCompensatedAsyncChoice<Unit, Exception, OperationCanceledException>(compensation, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
                // F# unit is represented as null, so null is the only value these Unit-returning
                // functions return.
                return null;
            }
        }

        /// <summary>
        /// The compensation finished normally, so the saved outcome is dispatched with a successful
        /// compensation result.
        /// </summary>
        [Serializable]
        internal sealed class SuccessDispatch<a, b, c> : FSharpFunc<Unit, Unit> where b : Exception
        {
            /// <summary>
            /// The outcome of the main computation, kept while the compensation runs so it can be
            /// dispatched afterwards.
            /// </summary>
            internal FSharpChoice<a, b, c> compResult;
            internal FSharpFunc<a, Unit> onSuccess;
            internal FSharpFunc<Exception, Unit> onError;
            internal FSharpFunc<c, Unit> onCancel;

            internal SuccessDispatch(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Unit unitVar)
            {
                // The compensation's own result is the first choice with a null unit value.
                DispatchCompensatedResult<a, b, c, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// The compensation threw, so the exception goes to dispatch as the second choice next to
        /// the saved outcome.
        /// </summary>
        [Serializable]
        internal sealed class ErrorDispatch<a, b, c> : FSharpFunc<Exception, Unit> where b : Exception
        {
            internal FSharpChoice<a, b, c> compResult;
            internal FSharpFunc<a, Unit> onSuccess;
            internal FSharpFunc<Exception, Unit> onError;
            internal FSharpFunc<c, Unit> onCancel;

            internal ErrorDispatch(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(Exception exn)
            {
                DispatchCompensatedResult<a, b, c, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
                return null;
            }
        }

        /// <summary>
        /// The compensation was cancelled, so the cancellation exception goes to dispatch as the
        /// third choice.
        /// </summary>
        [Serializable]
        internal sealed class CancelDispatch<a, b, c> : FSharpFunc<OperationCanceledException, Unit> where b : Exception
        {
            internal FSharpChoice<a, b, c> compResult;
            internal FSharpFunc<a, Unit> onSuccess;
            internal FSharpFunc<Exception, Unit> onError;
            internal FSharpFunc<c, Unit> onCancel;

            internal CancelDispatch(FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<c, Unit> onCancel)
            {
                this.compResult = compResult;
                this.onSuccess = onSuccess;
                this.onError = onError;
                this.onCancel = onCancel;
            }

            public override Unit Invoke(OperationCanceledException exn)
            {
                DispatchCompensatedResult<a, b, c, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
                return null;
            }
        }
    }
}
