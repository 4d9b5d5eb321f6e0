/*
 * Builds the async workflows that save a name-resolution report to a CSV or XML file, expressed as
 * F# function objects that the async builder calls in turn. For CSV, CsvReportWorkflow opens a
 * SortedLineFile with the row header and hands it to Using, and CsvReportSaver builds the report
 * Options around a SortedNameResolutionWriter before running saveAsync. For XML, XmlReportWorkflow
 * opens a UTF-8 indented XmlWriter, builds the same kind of Options around an
 * XmlNameResolutionWriter, and pairs that save with a cleanup workflow through
 * CompensationWorkflow. CancellationAwareWorkflow, TokenBinder, CancellableComputation and
 * AsyncStartWithContinuations read the ambient cancellation token and start a computation whose
 * three handlers all carry a compensation. The three branch classes forward a stored outcome plus
 * one new success, error or cancellation choice to DispatchCompensatedChoice.
 */
using System;
using System.Text;
using System.Xml;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    /// <summary>
    /// Function that receives the success, error and cancellation callbacks as one tuple and starts
    /// computation with them under a fixed token; shaped to match what FromContinuations hands to
    /// its argument.
    /// </summary>
    [System.Serializable]
    internal sealed class AsyncStartWithContinuations : FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        /// <summary>
        /// Never run here; it is only passed on, unchanged, to each of the three handler objects.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;
        /// <summary>
        /// Passed as Some to StartWithContinuations, so cancelling this token, not the default one,
        /// sends computation to the cancellation handler.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public System.Threading.CancellationToken Token;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AsyncStartWithContinuations(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, System.Threading.CancellationToken ct) : base()
        {
            this.computation = computation;
            this.compensation = compensation;
            this.Token = ct;
        }

        /// <summary>
        /// Returns null because null is how Unit's only value is represented outside F#.
        /// </summary>
        public override Unit Invoke(Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
        {
            FSharpFunc<Unit, Unit> onSuccess = tupledArg.Item1;
            FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
            FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
            // StartWithContinuations starts computation at once; every handler gets the same
            // compensation and all three callbacks, so a success, failure or cancellation can each
            // still end in any of the callbacks.
            FSharpAsync.StartWithContinuations<Unit>(computation, new NameResolutionReport.UnitSuccessHandler(compensation, onSuccess, onError, onCancel), new NameResolutionReport.ExceptionHandler(compensation, onSuccess, onError, onCancel), new NameResolutionReport.CancellationHandler(compensation, onSuccess, onError, onCancel), FSharpOption<System.Threading.CancellationToken>.Some(Token));
            return null;
        }
    }

    /// <summary>
    /// Binder from the current cancellation token to an async whose callbacks come from
    /// CreateCompensatedWorkflow; a new instance is built for each run by
    /// CancellationAwareWorkflow.
    /// </summary>
    [System.Serializable]
    internal sealed class CancellableComputation : FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CancellableComputation(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation) : base()
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// FromContinuations turns a function over the three callbacks into an async; whoever
        /// awaits the returned async supplies those callbacks, and ct is the token read when the
        /// outer workflow ran.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(System.Threading.CancellationToken ct)
        {
            return FSharpAsync.FromContinuations<Unit>(NameResolutionReport.CreateCompensatedWorkflow(computation, compensation, ct));
        }
    }

    /// <summary>
    /// Async body that runs computation for a token and then continues with whatever async binder
    /// makes from it.
    /// </summary>
    [System.Serializable]
    internal sealed class TokenBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<System.Threading.CancellationToken> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>> binder;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal TokenBinder(FSharpAsync<System.Threading.CancellationToken> computation, FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Bind runs computation in ctxt, feeds its token to binder, and lets the resulting async
        /// finish in the same ctxt, so its result, error or cancellation reaches the caller.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, System.Threading.CancellationToken>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Delayed body that ties the compensated computation to the cancellation token of the run that
    /// executes it.
    /// </summary>
    [System.Serializable]
    internal sealed class CancellationAwareWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CancellationAwareWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation) : base()
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken is itself an async; nothing is read here, so the token
            // comes from the run that later binds it, not from whoever built this workflow.
            var token = FSharpAsync.CancellationToken;
            FSharpFunc<System.Threading.CancellationToken, FSharpAsync<Unit>> binder = new NameResolutionReport.CancellableComputation(computation, compensation);
            // MakeAsync wraps TokenBinder so the token read and the bind happen only when the
            // returned async runs.
            return AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.TokenBinder(token, binder));
        }
    }

    /// <summary>
    /// Async body that finishes at once with unit; it keeps no state, so one shared Instance serves
    /// every use.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitSuccessActivation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitSuccessActivation2() : base()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly NameResolutionReport.UnitSuccessActivation2 Instance = new NameResolutionReport.UnitSuccessActivation2();
    }

    /// <summary>
    /// Binder that ignores its unit input and returns an async that finishes at once, used to end a
    /// Bind with unit.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitAsyncFactory() : base()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg8)
        {
            return AsyncPrimitives.MakeAsync<Unit>(NameResolutionReport.UnitSuccessActivation2.Instance);
        }

        internal static readonly NameResolutionReport.UnitAsyncFactory Instance = new NameResolutionReport.UnitAsyncFactory();
    }

    /// <summary>
    /// Async body that runs computation and then UnitAsyncFactory, so it finishes with unit only
    /// after computation has finished, while errors and cancellation from computation pass straight
    /// through Bind.
    /// </summary>
    [System.Serializable]
    internal sealed class BindToUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindToUnitAsync(FSharpAsync<Unit> computation) : base()
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, NameResolutionReport.UnitAsyncFactory.Instance);
        }
    }

    /// <summary>
    /// Delayed body for the CSV save; the file is created only when this body runs, not when the
    /// workflow object is built.
    /// </summary>
    [System.Serializable]
    internal sealed class CsvReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public CsvFileOptions options;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CsvReportWorkflow(CsvFileOptions options) : base()
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Created before Using so that Using owns it: the file exists with its header before
            // the first row is written.
            SortedLineFile file = new SortedLineFile(options.fileName, SortedNameResolutionRow.headerLine);
            // Using disposes the file once the saver's async completes, fails or is cancelled, so
            // a save that throws midway still disposes the file.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<SortedLineFile, Unit>(file, new NameResolutionReport.CsvReportSaver(options));
        }
    }

    [System.Serializable]
    internal sealed class CsvReportSaver : FSharpFunc<SortedLineFile, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Source of the file name, symbol index, filter, profile name, suspend/resume flow and
        /// progress sink for one CSV save.
        /// </summary>
        public CsvFileOptions options;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CsvReportSaver(CsvFileOptions options) : base()
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(SortedLineFile sink)
        {
            // The writer writes its rows into sink, the file that Using owns, and is given the
            // same symbol index as the report Options.
            SortedNameResolutionWriter writer = new SortedNameResolutionWriter(sink, options.symbolIndex);
            // DateTimeOffset.Now is taken when the saver runs, so each run of the workflow stamps
            // its own time in the header, not the time the options were made.
            Options reportOptions = new NameResolutionReport.Options(options.symbolIndex, options.acceptFilter, writer, new PrismReportHeader(DateTimeOffset.Now, options.workspaceSource.Descriptor, options.profileName), options.suspendResumeFlow, options.progressSink);
            // saveAsync only builds the save here; no row is written until the returned async is
            // bound and run.
            FSharpAsync<Unit> save = saveAsync(reportOptions);
            // BindThenUnit runs the save and then finishes with unit, so Using sees completion
            // only after the whole report has been written.
            return AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.BindThenUnit(save));
        }
    }

    /// <summary>
    /// Async body that finishes at once with unit; stateless, so a single Instance is shared.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitSuccessStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitSuccessStep() : base()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly NameResolutionReport.UnitSuccessStep Instance = new NameResolutionReport.UnitSuccessStep();
    }

    /// <summary>
    /// Binder that drops its unit input and returns the immediate-unit async of UnitSuccessStep.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitPassThroughAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitPassThroughAsync() : base()
        {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg10)
        {
            return AsyncPrimitives.MakeAsync<Unit>(NameResolutionReport.UnitSuccessStep.Instance);
        }

        internal static readonly NameResolutionReport.UnitPassThroughAsync Instance = new NameResolutionReport.UnitPassThroughAsync();
    }

    /// <summary>
    /// Async body that runs computation, then UnitPassThroughAsync, ending with unit after
    /// computation has finished; errors and cancellation pass through Bind unchanged.
    /// </summary>
    [System.Serializable]
    internal sealed class BindThenUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal BindThenUnit(FSharpAsync<Unit> computation) : base()
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, NameResolutionReport.UnitPassThroughAsync.Instance);
        }
    }

    /// <summary>
    /// Delayed body for the XML save; the output file is opened each time this body runs.
    /// </summary>
    [System.Serializable]
    internal sealed class XmlReportWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public XmlFileOptions options;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal XmlReportWorkflow(XmlFileOptions options) : base()
        {
            this.options = options;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            XmlWriterSettings settings;
            // UTF-8 output with indented elements, so each element starts on its own line.
            XmlWriterSettings newSettings = new XmlWriterSettings();
            newSettings.Encoding = Encoding.UTF8;
            newSettings.Indent = true;
            settings = newSettings;
            // Opens the file at once; if this throws, no body or cleanup is built and the error
            // reaches whoever started the workflow.
            XmlWriter xmlWriter = XmlWriter.Create(options.fileName, settings);
            FSharpAsync<Unit> body;
            // Wraps the same xmlWriter that cleanup later receives, so the writer used for the
            // report and the one cleaned up are the same instance.
            XmlNameResolutionWriter writer = new XmlNameResolutionWriter(xmlWriter, options.symbolIndex);
            // Built as in the CSV path, with the header time taken when this body runs.
            Options reportOptions = new NameResolutionReport.Options(options.symbolIndex, options.acceptFilter, writer, new PrismReportHeader(DateTimeOffset.Now, options.workspaceSource.Descriptor, options.profileName), options.suspendResumeFlow, options.progressSink);
            FSharpAsync<Unit> save = saveAsync(reportOptions);
            // SequenceAsync wraps the save into the body whose outcome CompensationWorkflow
            // receives.
            body = AsyncPrimitives.MakeAsync<Unit>(new NameResolutionReport.SequenceAsync(save));

            // Delay keeps cleanup from touching xmlWriter until the cleanup async itself runs;
            // what it does with the writer is left to XmlWriterHolder.
            FSharpAsync<Unit> cleanup = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new NameResolutionReport.XmlWriterHolder(xmlWriter)
            );

            // The returned workflow is delayed, so CompensationWorkflow pairs body with cleanup
            // only when the save is started, not when this method returns.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new NameResolutionReport.CompensationWorkflow(body, cleanup)
            );
        }
    }

    /// <summary>
    /// Async body that finishes at once with unit; stateless, so one shared Instance is used.
    /// </summary>
    [System.Serializable]
    internal sealed class UnitCompletion : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal UnitCompletion() : base()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncActivation<Unit>.Success(ctxt, null);
        }

        internal static readonly NameResolutionReport.UnitCompletion Instance = new NameResolutionReport.UnitCompletion();
    }

    [System.Serializable]
    internal sealed partial class XmlWriterHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The writer opened by XmlReportWorkflow; held here so the cleanup step reaches the same
        /// instance the report was written through.
        /// </summary>
        public System.Xml.XmlWriter xmlWriter;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal XmlWriterHolder(System.Xml.XmlWriter xmlWriter) : base()
        {
            this.xmlWriter = xmlWriter;
        }
    }

    /// <summary>
    /// Unit callback that forwards compResult and a success choice to DispatchCompensatedChoice
    /// along with all three callbacks, which decide the final outcome.
    /// </summary>
    [System.Serializable]
    internal sealed class SuccessBranch<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        /// <summary>
        /// Outcome stored before this callback runs, as a three-way choice of result, error or
        /// cancellation.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SuccessBranch(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base()
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // NewChoice1Of3(null) stands for success carrying unit, since null is Unit's value.
            NameResolutionReport.DispatchCompensatedChoice<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Exception callback that wraps exn in the second case of the choice and forwards it with
    /// compResult and the three callbacks.
    /// </summary>
    [System.Serializable]
    internal sealed class ExceptionBranch2<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ExceptionBranch2(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base()
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(Exception exn)
        {
            // Exception is used for both the error and the cancellation type arguments, because
            // only the error case is built here.
            NameResolutionReport.DispatchCompensatedChoice<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }

    /// <summary>
    /// Cancellation callback that wraps exn in the third case of the choice and forwards it with
    /// compResult and the three callbacks.
    /// </summary>
    [System.Serializable]
    internal sealed class CancellationBranch2<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> onSuccess;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> onCancel;

        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal CancellationBranch2(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> onSuccess, FSharpFunc<Exception, Unit> onError, FSharpFunc<TCancel, Unit> onCancel) : base()
        {
            this.compResult = compResult;
            this.onSuccess = onSuccess;
            this.onError = onError;
            this.onCancel = onCancel;
        }

        public override Unit Invoke(OperationCanceledException exn)
        {
            // OperationCanceledException is the last type argument here, unlike in the other two
            // branches, so the third choice case can hold exn as it is.
            NameResolutionReport.DispatchCompensatedChoice<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), onSuccess, onError, onCancel);
            return null;
        }
    }
}
