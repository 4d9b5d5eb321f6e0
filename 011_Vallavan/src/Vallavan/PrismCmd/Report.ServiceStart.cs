/*
 * Feeds the code graph service's start-up progress into a Spectre.Console progress task and builds
 * the F# async steps that run around that start-up. ProgressUpdateHandler turns each progress
 * event into a title update and, where one is carried, a percentage update, both applied to the
 * handler's startingTask. BindServiceAsync runs a unit computation, then StartServiceAsync sets
 * the task value to 1.0 and yields the captured service. BindTranslationErrorsAsync then passes
 * that service to PrintTranslationErrors, which can log translation errors before handing the same
 * service on. BuildSymbolIndexAsync starts symbol loading, and the three outcome handlers send
 * success, failure or cancellation to one dispatcher.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;

namespace Vallavan.PrismCmd;

public static partial class Report
{
    internal sealed partial class ProgressUpdateHandler
    {
        /// <summary>
        /// Routes each progress event by its Tag. Tags 1, 2 and 3 (Provisioning2, Activating,
        /// Recovering) all carry a ProgressInfo and are handled the same way. The default branch
        /// casts straight to Provisioning1, so it expects every other tag to be that case.
        /// </summary>
        internal void Invoke(CodeGraphStartProgressInfo x)
        {
            switch (x.Tag)
            {
                case 1:
                {
                    CodeGraphStartProgressInfo.Provisioning2 provisioning2 = (CodeGraphStartProgressInfo.Provisioning2)x;
                    ProgressInfo item7 = provisioning2.Item;
                    // The title is applied first and the percentage second. Both go to the same
                    // startingTask, so later events simply overwrite earlier ones.
                    CreateTaskTitleUpdate(item7.Title).Invoke(startingTask);
                    ProgressIndex progress = item7.Progress;
                    CreateTaskValueUpdate(progress.Percentage).Invoke(startingTask);
                    return;
                }
                case 2:
                {
                    CodeGraphStartProgressInfo.Activating activating = (CodeGraphStartProgressInfo.Activating)x;
                    ProgressInfo item6 = activating.Item;
                    CreateTaskTitleUpdate(item6.Title).Invoke(startingTask);
                    ProgressIndex progressIndex2 = item6.Progress;
                    CreateTaskValueUpdate(progressIndex2.Percentage).Invoke(startingTask);
                    return;
                }
                case 3:
                {
                    CodeGraphStartProgressInfo.Recovering recovering = (CodeGraphStartProgressInfo.Recovering)x;
                    ProgressInfo item5 = recovering.Item;
                    CreateTaskTitleUpdate(item5.Title).Invoke(startingTask);
                    ProgressIndex progressIndex = item5.Progress;
                    CreateTaskValueUpdate(progressIndex.Percentage).Invoke(startingTask);
                    return;
                }
                default:
                {
                    // Provisioning1 wraps translator progress, which comes in three shapes: syntax
                    // translated, name resolution translated, and phase changed.
                    CodeGraphStartProgressInfo.Provisioning1 provisioning = (CodeGraphStartProgressInfo.Provisioning1)x;
                    WorkspaceCodeGraphTranslatorProgress item = provisioning.Item;
                    if (item is WorkspaceCodeGraphTranslatorProgress.SyntaxTranslated syntaxTranslated)
                    {
                        ProgressIndex item4 = syntaxTranslated.Item;
                        // Syntax and name-resolution progress use fixed titles. Only their
                        // percentages come from the event.
                        CreateTaskTitleUpdate("Syntax translated").Invoke(startingTask);
                        CreateTaskValueUpdate(item4.Percentage).Invoke(startingTask);
                        return;
                    }
                    if (item is WorkspaceCodeGraphTranslatorProgress.NameResolutionTranslated nameResolutionTranslated)
                    {
                        ProgressIndex item3 = nameResolutionTranslated.Item;
                        CreateTaskTitleUpdate("Name resolution translated").Invoke(startingTask);
                        CreateTaskValueUpdate(item3.Percentage).Invoke(startingTask);
                        return;
                    }
                    // Anything that is neither of the two tested shapes is cast to PhaseChanged.
                    // That cast throws if a further shape ever appears.
                    WorkspaceCodeGraphTranslatorProgress.PhaseChanged phaseChanged = (WorkspaceCodeGraphTranslatorProgress.PhaseChanged)item;
                    WorkspaceCodeGraphTranslatorPhase item2 = phaseChanged.Item;
                    // A phase change updates only the title, using the phase value's ToString. The
                    // bar keeps whatever percentage the previous event set.
                    CreateTaskTitleUpdate(((object)item2).ToString()).Invoke(startingTask);
                    return;
                }
            }
        }
    }

    [Serializable]
    internal sealed class SetDescriptionAction : FSharpFunc<ProgressTask, Unit>
    {
        /// <summary>
        /// Description text applied by Invoke. It is captured once, when the action is built.
        /// </summary>
        public string title;

        [DebuggerNonUserCode]
        internal SetDescriptionAction(string title)
        {
            this.title = title;
        }

        /// <summary>
        /// Leaves the task untouched when the title is null, empty or whitespace, or when the task
        /// is null. So a blank title never erases the existing description. Both paths return null,
        /// which is how F# Unit is represented.
        /// </summary>
        public override Unit Invoke(ProgressTask task)
        {
            if (!string.IsNullOrWhiteSpace(title) && task != null)
            {
                task.Description = title;
                return null;
            }

            return null;
        }
    }

    [Serializable]
    internal sealed class SetValueAction : FSharpFunc<ProgressTask, Unit>
    {
        /// <summary>
        /// Value written to the task as given, with no range check here.
        /// </summary>
        public double value;

        [DebuggerNonUserCode]
        internal SetValueAction(double value)
        {
            this.value = value;
        }

        /// <summary>
        /// A null task makes this a no-op. Otherwise the value is assigned directly, so a
        /// percentage such as 42.5 lands on the task unchanged.
        /// </summary>
        public override Unit Invoke(ProgressTask task)
        {
            if (task != null)
            {
                task.Value = value;
                return null;
            }

            return null;
        }
    }

    [Serializable]
    internal sealed class StartServiceAsync : FSharpFunc<Unit, FSharpAsync<ICodeGraphService>>
    {
        /// <summary>
        /// Task whose value is set once the preceding computation finishes.
        /// </summary>
        public ProgressTask startingTask;

        public ICodeGraphService service;

        [DebuggerNonUserCode]
        internal StartServiceAsync(ProgressTask startingTask, ICodeGraphService service)
        {
            this.startingTask = startingTask;
            this.service = service;
        }

        /// <summary>
        /// Runs only as the continuation of BindServiceAsync, so the value of 1.0 is written after
        /// the bound unit computation has completed. Unlike SetValueAction, it does not check
        /// startingTask for null.
        /// </summary>
        public override FSharpAsync<ICodeGraphService> Invoke(Unit unitVar)
        {
            startingTask.Value = 1.0;
            // Returns an async that succeeds at once with the captured service and does no further
            // work.
            return AsyncPrimitives.MakeAsync(new ServiceResultCapture(service));
        }
    }

    [Serializable]
    internal sealed class BindServiceAsync : FSharpFunc<AsyncActivation<ICodeGraphService>, AsyncReturn>
    {
        public ProgressTask startingTask;

        public ICodeGraphService service;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal BindServiceAsync(ProgressTask startingTask, ICodeGraphService service, FSharpAsync<Unit> computation)
        {
            this.startingTask = startingTask;
            this.service = service;
            this.computation = computation;
        }

        /// <summary>
        /// Binds the captured unit computation first. Its completion then invokes StartServiceAsync
        /// with the same task and service, so the task update always follows that computation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ICodeGraphService> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new StartServiceAsync(startingTask, service));
        }
    }

    [Serializable]
    internal sealed class ServiceResultCapture : FSharpFunc<AsyncActivation<ICodeGraphService>, AsyncReturn>
    {
        public ICodeGraphService service;

        [DebuggerNonUserCode]
        internal ServiceResultCapture(ICodeGraphService service)
        {
            this.service = service;
        }

        public override AsyncReturn Invoke(AsyncActivation<ICodeGraphService> ctxt)
        {
            // Completes the activation immediately with the service captured at construction.
            return AsyncActivation<ICodeGraphService>.Success(ctxt, service);
        }
    }

    [Serializable]
    internal sealed class ReturnComputation : FSharpFunc<Unit, FSharpAsync<ICodeGraphService>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ICodeGraphService> computation2;

        [DebuggerNonUserCode]
        internal ReturnComputation(FSharpAsync<ICodeGraphService> computation2)
        {
            this.computation2 = computation2;
        }

        /// <summary>
        /// Ignores its unit argument and returns the same async object on every call, so each
        /// caller gets one shared computation.
        /// </summary>
        public override FSharpAsync<ICodeGraphService> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    [Serializable]
    internal sealed class SequenceServiceAsync : FSharpFunc<AsyncActivation<ICodeGraphService>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<ICodeGraphService>> part2;

        [DebuggerNonUserCode]
        internal SequenceServiceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ICodeGraphService>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        /// <summary>
        /// Runs computation1 to completion and passes its unit result to part2, which supplies the
        /// async that produces the final service.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ICodeGraphService> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed class PrintTranslationErrors : FSharpFunc<ICodeGraphService, FSharpAsync<ICodeGraphService>>
    {
        public WorkspaceSymbolIndex symbols;

        public ILogger logger;

        /// <summary>
        /// When true, both translation-error printers are skipped.
        /// </summary>
        public bool isStrict;

        [DebuggerNonUserCode]
        internal PrintTranslationErrors(WorkspaceSymbolIndex symbols, ILogger logger, bool isStrict)
        {
            this.symbols = symbols;
            this.logger = logger;
            this.isStrict = isStrict;
        }

        /// <summary>
        /// Receives the started service. It prints syntax and then name-resolution translation
        /// errors, each from service.GraphIndex.Value, unless isStrict is set.
        /// </summary>
        public override FSharpAsync<ICodeGraphService> Invoke(ICodeGraphService service)
        {
            if (!isStrict)
            {
                printSyntaxGraphTranslationErrors(symbols, service.GraphIndex.Value, logger);
                printNameResolutionGraphTranslationErrors(symbols, service.GraphIndex.Value, logger);
            }
            // An empty Zero step followed by a delayed return builds an async that does nothing
            // and then yields the same service. The service therefore passes through unchanged
            // whether or not errors were printed.
            FSharpAsync<Unit> part = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            FSharpAsync<ICodeGraphService> item = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new DelayServiceAsync(service));
            FSharpFunc<Unit, FSharpAsync<ICodeGraphService>> part2 = new ReturnComputation(item);
            return AsyncPrimitives.MakeAsync(new SequenceServiceAsync(part, part2));
        }
    }

    [Serializable]
    internal sealed class BindTranslationErrorsAsync : FSharpFunc<AsyncActivation<ICodeGraphService>, AsyncReturn>
    {
        public WorkspaceSymbolIndex symbols;

        public ILogger logger;

        public bool isStrict;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ICodeGraphService> computation;

        [DebuggerNonUserCode]
        internal BindTranslationErrorsAsync(WorkspaceSymbolIndex symbols, ILogger logger, bool isStrict, FSharpAsync<ICodeGraphService> computation)
        {
            this.symbols = symbols;
            this.logger = logger;
            this.isStrict = isStrict;
            this.computation = computation;
        }

        /// <summary>
        /// Waits for the captured computation to produce the service, then continues into
        /// PrintTranslationErrors with the symbols, logger and strictness flag.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ICodeGraphService> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new PrintTranslationErrors(symbols, logger, isStrict));
        }
    }

    [Serializable]
    internal sealed class DelayServiceAsync : FSharpFunc<Unit, FSharpAsync<ICodeGraphService>>
    {
        public ICodeGraphService service;

        [DebuggerNonUserCode]
        internal DelayServiceAsync(ICodeGraphService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Called when the Delay wrapper runs, so the success step is only built at that point
        /// rather than when the delay is created.
        /// </summary>
        public override FSharpAsync<ICodeGraphService> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync(new ServiceResultReturn(service));
        }
    }

    [Serializable]
    internal sealed class ServiceResultReturn : FSharpFunc<AsyncActivation<ICodeGraphService>, AsyncReturn>
    {
        public ICodeGraphService service;

        [DebuggerNonUserCode]
        internal ServiceResultReturn(ICodeGraphService service)
        {
            this.service = service;
        }

        /// <summary>
        /// Finishes with the captured service; this is the last step of the chain that
        /// PrintTranslationErrors returns.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ICodeGraphService> ctxt)
        {
            return AsyncActivation<ICodeGraphService>.Success(ctxt, service);
        }
    }

    [Serializable]
    internal sealed class BuildSymbolIndexAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Report options; only strictMode is read here, and it is passed to symbol loading.
        /// </summary>
        public GenerateReportOptions options;

        public ILogger logger;

        public string fileLockedMessage;

        public WorkspaceSourceRef wsSrcRef;

        public FileInfo outputFile;

        [DebuggerNonUserCode]
        internal BuildSymbolIndexAsync(GenerateReportOptions options, ILogger logger, string fileLockedMessage, WorkspaceSourceRef wsSrcRef, FileInfo outputFile)
        {
            this.options = options;
            this.logger = logger;
            this.fileLockedMessage = fileLockedMessage;
            this.wsSrcRef = wsSrcRef;
            this.outputFile = outputFile;
        }

        /// <summary>
        /// Prints the progress line before any loading starts. It then builds the symbol-loading
        /// async without awaiting it and passes it, with all captured report inputs, to
        /// ReportGenerationActivation.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            PrintfModule.PrintFormatLineToTextWriter(Console.Out, new PrintfFormat<Unit, TextWriter, Unit, Unit, Unit>("Building workspace symbol index..."));
            // Only wsSrcRef, logger and strictMode are passed to loadSymbolsAsync, with null as
            // the final argument. The returned async has not been run yet at this point.
            FSharpAsync<LoadedSymbolIndex> symbolsTemp = loadSymbolsAsync(wsSrcRef, logger, options.strictMode, null);
            return AsyncPrimitives.MakeAsync(new ReportGenerationActivation(options, logger, fileLockedMessage, wsSrcRef, outputFile, symbolsTemp));
        }
    }

    [Serializable]
    internal sealed class UnitSuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        /// <summary>
        /// Captures nothing, so one shared instance serves every use.
        /// </summary>
        internal static readonly UnitSuccessContinuation Instance = new UnitSuccessContinuation();

        [DebuggerNonUserCode]
        internal UnitSuccessContinuation()
        {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            // Completes the activation with unit (null) and does no work.
            return AsyncActivation<Unit>.Success(ctxt, null);
        }
    }

    [Serializable]
    internal sealed partial class IndexedSymbolsContinuation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Loaded symbol index held for the step that continues after loading.
        /// </summary>
        public LoadedSymbolIndex symbolsTemp;

        [DebuggerNonUserCode]
        internal IndexedSymbolsContinuation(LoadedSymbolIndex symbolsTemp)
        {
            this.symbolsTemp = symbolsTemp;
        }
    }

    [Serializable]
    internal sealed class OnCompleteHandler<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
    {
        /// <summary>
        /// The earlier three-way outcome: a result, an error or a cancellation value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        /// <summary>
        /// Callbacks for the result, error and cancel cases, in that order. They are passed
        /// unchanged to DispatchCompensatedCompletion.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal OnCompleteHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Used when the compensation step finishes normally. It reports that as Choice1Of3 with
        /// unit, alongside the earlier outcome and the three callbacks.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            DispatchCompensatedCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    [Serializable]
    internal sealed class OnExceptionHandler<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal OnExceptionHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Used when the compensation step throws. The exception is wrapped as Choice2Of3, and the
        /// dispatcher decides which callback receives what.
        /// </summary>
        public override Unit Invoke(Exception exn)
        {
            DispatchCompensatedCompletion(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    [Serializable]
    internal sealed class OnCancelHandler<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpChoice<TResult, TError, TCancel> compResult;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TResult, Unit> tupledArg0;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> tupledArg1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<TCancel, Unit> tupledArg2;

        [DebuggerNonUserCode]
        internal OnCancelHandler(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
        {
            this.compResult = compResult;
            this.tupledArg0 = tupledArg0;
            this.tupledArg1 = tupledArg1;
            this.tupledArg2 = tupledArg2;
        }

        /// <summary>
        /// Used when the compensation step is cancelled. It passes Choice3Of3 with the cancellation
        /// exception; this is the only difference from the other two handlers.
        /// </summary>
        public override Unit Invoke(OperationCanceledException exn)
        {
            DispatchCompensatedCompletion(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
            return null;
        }
    }

    [Serializable]
    internal sealed partial class SuccessContinuation : FSharpFunc<Unit, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> compensation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, Unit> onNext;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, Unit> onError;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<OperationCanceledException, Unit> onCancel;
    }
}
