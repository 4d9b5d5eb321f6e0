/*
 * Builds and runs the asynchronous steps of a report command on the F# async primitives, and holds
 * the command-line parts the command reads. GraphBoundReportAsync first awaits a computation that
 * yields an ICodeGraphService. It then hands that service to GraphReportBuilder, which prints a
 * start line, packs the service, symbol index, output-file opener and logger into
 * OnPremUsagesReport.Options, and returns the CSV save paired with a delayed GraphServiceHolder
 * step. Most of the small classes are stateless async pieces that run one computation and then
 * succeed with unit, each sharing a static Instance. Two writers print strict-mode error counts to
 * standard error, and ReportCommandHandler keeps the argument, options and report kind a report
 * command reads.
 */
namespace Vallavan.PrismCmd
{
    using System;
    using System.IO;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Serilog;
    using Vallavan.Basis;
    using Vallavan.Graph;
    using Vallavan.Index.Symbol;
    using Vallavan.Prism.Reporting;
    using Vallavan.Semantics;

    public static partial class Report
    {
        internal sealed partial class GraphReportBuilder
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.ICodeGraphService, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Runs as the continuation of the bind in GraphBoundReportAsync, so graphService is
            /// whatever the awaited graph computation produced; Bind then runs the async returned
            /// here in the same activation.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Graph.ICodeGraphService graphService)
            {
              // The format string has a %P() hole filled from the capture array, so with a
              // reportName of "usages" the console line reads "Generating usages report...".
              var format = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Generating %P() report...", new object[]{this.reportName}, null);
              // Prints synchronously when Invoke is called, before the returned workflow runs, so
              // the start line appears even if the save later fails.
              global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter(Console.Out, format);
              // Options receives a fresh OutputFileStreamFactory, so the output file is not opened
              // here but only when the factory is invoked; the Progress instance has no handler
              // attached, so progress reported to it reaches no subscriber.
              var options = new OnPremUsagesReport.Options(graphService, this.symbols, new OutputFileStreamFactory(this.outputFile), SuspendResumeTokenSource.ResumedToken, new global::System.Progress<ProgressInfo>(), this.logger);
              // Produces the async that writes the CSV from these options; it is wrapped and bound
              // below rather than started directly.
              var computation = OnPremUsagesReport.saveCsvAsync(options);
              // Wrapping in SequenceAfterAsync runs the save and then completes through
              // CompletedAsyncFactory2, so the workflow ends in a fresh unit success after the
              // save's effects.
              var saveReport = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new SequenceAfterAsync(computation));
              // Delay defers building the GraphServiceHolder step until the workflow reaches it;
              // that step holds the same graphService.
              var cleanup = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new GraphServiceHolder(graphService));
              // The outer Delay defers invoking the CompensatedWorkflow pairing of save and
              // cleanup until the returned async is run, so building this value starts neither
              // step.
              return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new CompensatedWorkflow(saveReport, cleanup));
            }
        }

        /// <summary>
        /// Async body that awaits the graph-service computation and then continues into a
        /// GraphReportBuilder made from the same four captured values, so the report cannot start
        /// before the graph service exists.
        /// </summary>
        [global::System.Serializable]
        internal sealed class GraphBoundReportAsync
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// These four values are passed unchanged into every GraphReportBuilder this body
            /// creates: logger and symbols go into the report options, outputFile names the file to
            /// open, and reportName fills the start message.
            /// </summary>
            public global::Serilog.ILogger logger;
            public global::System.IO.FileInfo outputFile;
            public WorkspaceSymbolIndex symbols;
            public string reportName;
            /// <summary>
            /// The async yielding the graph service; by F# async semantics it is re-run each time
            /// this body is invoked, so invoking the body twice runs the graph computation twice.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Graph.ICodeGraphService> computation;

            /// <summary>
            /// Only stores the arguments; nothing is checked or started here.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal GraphBoundReportAsync(global::Serilog.ILogger logger, global::System.IO.FileInfo outputFile, WorkspaceSymbolIndex symbols, string reportName, FSharpAsync<global::Vallavan.Graph.ICodeGraphService> computation)
            {
              this.logger = logger;
              this.outputFile = outputFile;
              this.symbols = symbols;
              this.reportName = reportName;
              this.computation = computation;
            }

            /// <summary>
            /// Bind runs computation under ctxt and, on success, passes the ICodeGraphService to a
            /// new GraphReportBuilder; an exception or cancellation from computation goes to ctxt's
            /// handlers and the builder is never created.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            { return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Graph.ICodeGraphService>(ctxt, this.computation, new GraphReportBuilder(this.logger, this.outputFile, this.symbols, this.reportName)); }
        }

        /// <summary>
        /// Deferred opener for the report output: a function from unit to Stream that
        /// OnPremUsagesReport.Options receives in place of an already open stream.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OutputFileStreamFactory
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::System.IO.Stream>
        {
            public global::System.IO.FileInfo outputFile;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OutputFileStreamFactory(global::System.IO.FileInfo outputFile)
            { this.outputFile = outputFile; }

            /// <summary>
            /// Each call goes to OpenOverwrite again with the same path; nothing is cached in this
            /// object.
            /// </summary>
            public override global::System.IO.Stream Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // FileInfo.FullName is the absolute path, resolved against the working directory
                // when the FileInfo was created, so a relative name is already absolute here.
                return global::Vallavan.Basis.Typex_IO_Types.OpenOverwrite(((global::System.IO.FileSystemInfo)(outputFile)).FullName);
            }
        }

        /// <summary>
        /// Async body that completes at once with unit; CompletedAsyncFactory2 wraps it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompletedAsyncActivation
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal CompletedAsyncActivation() { }

            /// <summary>
            /// Success hands unit to the activation's success continuation without doing any work
            /// first, so the enclosing bind finishes immediately.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
            }

            /// <summary>
            /// The type has no fields, so this one shared instance serves every use.
            /// </summary>
            internal static readonly CompletedAsyncActivation Instance = new CompletedAsyncActivation();
        }

        /// <summary>
        /// Continuation for SequenceAfterAsync: ignores the unit result of the bound computation
        /// and returns an async whose body is CompletedAsyncActivation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompletedAsyncFactory2
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal CompletedAsyncFactory2() { }

            /// <summary>
            /// Returns a new MakeAsync wrapper on each call around the same stateless body.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit result)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(CompletedAsyncActivation.Instance);
            }

            internal static readonly CompletedAsyncFactory2 Instance = new CompletedAsyncFactory2();
        }

        /// <summary>
        /// Runs one unit computation and then the CompletedAsyncFactory2 continuation, so the
        /// result is the computation's effects followed by a plain unit success; GraphReportBuilder
        /// puts it around the CSV save.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SequenceAfterAsync
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// The bound computation; it runs once for each invocation of this body.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SequenceAfterAsync(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            { this.computation = computation; }

            /// <summary>
            /// If computation fails or is cancelled, Bind never calls the continuation and the
            /// failure reaches ctxt's handlers unchanged.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            { return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, CompletedAsyncFactory2.Instance); }
        }

        /// <summary>
        /// Filter over DeclarationReference that accepts every declaration, so a filter built from
        /// it keeps all of them.
        /// </summary>
        [global::System.Serializable]
        internal sealed class AlwaysTruePredicate
            : global::Microsoft.FSharp.Core.FSharpFunc<DeclarationReference, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal AlwaysTruePredicate() { }

            /// <summary>
            /// The declaration is never read, so any argument, null included, yields true.
            /// </summary>
            public override bool Invoke(DeclarationReference declaration)
            { return true; }

            internal static readonly AlwaysTruePredicate Instance = new AlwaysTruePredicate();
        }

        /// <summary>
        /// Factory returning the async builder's Zero, an async that does nothing and completes
        /// with unit.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyAsyncFactory
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal EmptyAsyncFactory() { }

            /// <summary>
            /// The unit input is ignored; Zero is taken from the shared DefaultAsyncBuilder on each
            /// call.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }

            internal static readonly EmptyAsyncFactory Instance = new EmptyAsyncFactory();
        }

        /// <summary>
        /// Body of the same shape as CompletedAsyncActivation: it succeeds with unit at once and is
        /// wrapped by UnitSuccessAsyncFactory.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnitSuccessActivation
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal UnitSuccessActivation() { }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
            }

            internal static readonly UnitSuccessActivation Instance = new UnitSuccessActivation();
        }

        /// <summary>
        /// Continuation for ChainedUnitAsync; it discards the bound unit result and returns an
        /// async over UnitSuccessActivation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnitSuccessAsyncFactory
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal UnitSuccessAsyncFactory() { }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit result)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(UnitSuccessActivation.Instance);
            }

            internal static readonly UnitSuccessAsyncFactory Instance = new UnitSuccessAsyncFactory();
        }

        /// <summary>
        /// Runs its computation, then continues through UnitSuccessAsyncFactory, which ends with
        /// unit; apart from the continuation type it behaves like SequenceAfterAsync.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ChainedUnitAsync
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ChainedUnitAsync(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            { this.computation = computation; }

            /// <summary>
            /// The continuation runs only after computation succeeds; on failure or cancellation
            /// ctxt receives the outcome directly.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            { return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, UnitSuccessAsyncFactory.Instance); }
        }

        /// <summary>
        /// Filter over DeclarationReference that keeps only declarations whose Tag is 54.
        /// </summary>
        [global::System.Serializable]
        internal sealed class IsSpecificDeclarationKind
            : global::Microsoft.FSharp.Core.FSharpFunc<DeclarationReference, bool>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal IsSpecificDeclarationKind() { }

            /// <summary>
            /// Compares the Tag property with the fixed value 54, so any change in how
            /// DeclarationReference numbers its tags changes which declarations this keeps.
            /// </summary>
            public override bool Invoke(DeclarationReference declaration)
            { return declaration.Tag == 54; }

            internal static readonly IsSpecificDeclarationKind Instance = new IsSpecificDeclarationKind();
        }

        /// <summary>
        /// A second factory returning the builder's Zero, with the same effect as
        /// EmptyAsyncFactory.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyAsyncFactoryTwo
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal EmptyAsyncFactoryTwo() { }

            /// <summary>
            /// Ignores its unit input; the returned async does nothing and completes with unit.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            { return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero(); }

            internal static readonly EmptyAsyncFactoryTwo Instance = new EmptyAsyncFactoryTwo();
        }

        /// <summary>
        /// Body that succeeds with unit at once; PassThroughAsyncFactory wraps it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CompletedAsyncActivationTwo
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal CompletedAsyncActivationTwo() { }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
            }

            internal static readonly CompletedAsyncActivationTwo Instance = new CompletedAsyncActivationTwo();
        }

        /// <summary>
        /// Continuation for NameResolutionSaveAltStep: drops the bound unit and returns an async
        /// around CompletedAsyncActivationTwo.
        /// </summary>
        [global::System.Serializable]
        internal sealed class PassThroughAsyncFactory
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal PassThroughAsyncFactory() { }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit result)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(CompletedAsyncActivationTwo.Instance);
            }

            internal static readonly PassThroughAsyncFactory Instance = new PassThroughAsyncFactory();
        }

        /// <summary>
        /// Runs its computation and then PassThroughAsyncFactory, so the result is the
        /// computation's effects followed by a unit success.
        /// </summary>
        [global::System.Serializable]
        internal sealed class NameResolutionSaveAltStep
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal NameResolutionSaveAltStep(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            { this.computation = computation; }

            /// <summary>
            /// Bind passes ctxt through, so the caller's cancellation and exception continuations
            /// also apply to computation.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            { return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, PassThroughAsyncFactory.Instance); }
        }

        /// <summary>
        /// Body that succeeds with unit at once; SucceededAsyncFactory wraps it.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SucceededActivation
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SucceededActivation() { }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, (global::Microsoft.FSharp.Core.Unit)null);
            }

            internal static readonly SucceededActivation Instance = new SucceededActivation();
        }

        /// <summary>
        /// Continuation for ParseErrorsSaveStep; it ignores the unit result and returns an async
        /// over SucceededActivation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SucceededAsyncFactory
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal SucceededAsyncFactory() { }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit result)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(SucceededActivation.Instance);
            }

            internal static readonly SucceededAsyncFactory Instance = new SucceededAsyncFactory();
        }

        /// <summary>
        /// Runs its computation and then SucceededAsyncFactory, ending with unit after the
        /// computation's effects.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ParseErrorsSaveStep
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal ParseErrorsSaveStep(FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            { this.computation = computation; }

            /// <summary>
            /// The continuation is reached only when computation succeeds; otherwise the outcome
            /// goes straight to ctxt.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            { return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, computation, SucceededAsyncFactory.Instance); }
        }

        /// <summary>
        /// Unit-to-async step that reports where the output was written; it captures only
        /// outputFile.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OutputFileCleanupStep
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::System.IO.FileInfo outputFile;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OutputFileCleanupStep(global::System.IO.FileInfo outputFile)
            { this.outputFile = outputFile; }

            /// <summary>
            /// The message prints when this function is invoked, not when the returned async runs;
            /// the Zero it returns adds no further work.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The %s hole takes FullName, so for report.csv in /work the line reads "Report
                // saved to file: '/work/report.csv'".
                var format = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, string>("Report saved to file: '%s%P()'", new global::System.Object[]{((global::System.IO.FileSystemInfo)(outputFile)).FullName}, null);
                global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter(Console.Out, format);
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Turns a StrictSymbolIndexingException into a one-line message on standard error giving
        /// the count of compilation-unit errors.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StrictSymbolIndexingFailureWriter
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The exception whose symbols index supplies the error count.
            /// </summary>
            public StrictSymbolIndexingException ex;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal StrictSymbolIndexingFailureWriter(StrictSymbolIndexingException ex)
            { this.ex = ex; }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // The count is read from the exception's symbols when Invoke runs, not when the
                // writer is built.
                var errorCount = ex.symbols.CompilationUnitErrorCount;

                string s;

                // Chooses the plural suffix: a count of 1 gives no suffix, and every other value,
                // 0 included, gives "s".
                if (errorCount == 1)
                {
                  s = "";
                }
                else
                {
                  s = "s";
                }

                string suffix = s;
                // Holes fill in order, errorCount at %i and suffix at %s, so a count of 3 ends in
                // "parse errors" and a count of 1 ends in "parse error".
                var format = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::System.Tuple<int, string>>("Strict mode failure: %i%P() compilartion unit parse error%s%P()", new object[]{errorCount, suffix}, null);
                // Writes to Console.Error rather than Console.Out, keeping the failure apart from
                // the start and saved lines, and returns the unit result of the print.
                return global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter(Console.Error, format);
            }
        }

        /// <summary>
        /// Same message pattern for a StrictGraphTranslationException, counting graph translation
        /// errors.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StrictGraphTranslationFailureWriter
            : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The exception whose graphIndex holds the two error lists that are counted.
            /// </summary>
            public StrictGraphTranslationException ex;

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal StrictGraphTranslationFailureWriter(StrictGraphTranslationException ex)
            { this.ex = ex; }

            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                // Sums the two error lists of the exception's graph index; 2 syntax errors and 1
                // name-resolution error give a count of 3.
                var errorCount = ex.graphIndex.SyntaxTranslationErrors.Count + ex.graphIndex.NameResolutionTranslationErrors.Count;

                string s;

                // The singular form appears only for a total of exactly 1; a total of 0 prints as
                // "0 graph translation errors".
                if (errorCount == 1)
                {
                  s = "";
                }
                else
                {
                  s = "s";
                }

                string suffix = s;
                // Holes fill in order: errorCount at %i, then suffix at %s.
                var format = new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.Unit, global::System.IO.TextWriter, global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit, global::System.Tuple<int, string>>("Strict mode failure: %i%P() graph translation error%s%P()", new object[]{errorCount, suffix}, null);
                // Goes to standard error like the symbol-indexing writer, returning the unit
                // result of the print.
                return global::Microsoft.FSharp.Core.PrintfModule.PrintFormatLineToTextWriter(Console.Error, format);
            }
        }

        /// <summary>
        /// Check over a System.CommandLine ArgumentResult that returns false whatever the result
        /// holds; it reads nothing from result.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Serializable()]
        internal static class ArgumentErrorCheck
        {
            internal static bool Invoke(global::System.CommandLine.Parsing.ArgumentResult result)
            { return false; }
        }

        /// <summary>
        /// Second check of the same shape, also returning false for any input.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Serializable()]
        internal static class OptionalArgumentErrorCheck
        {
            /// <summary>
            /// No branch and no state: the result is a constant.
            /// </summary>
            internal static bool Invoke(global::System.CommandLine.Parsing.ArgumentResult result)
            { return false; }
        }

        [global::System.Runtime.CompilerServices.SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Serializable()]
        internal sealed partial class ReportCommandHandler
        {
            /// <summary>
            /// The positional workspace argument, read as a string.
            /// </summary>
            public global::System.CommandLine.Argument<string> workspace;
            /// <summary>
            /// Option giving the output file path as a string.
            /// </summary>
            public global::System.CommandLine.Option<string> outputFile;
            /// <summary>
            /// Option giving the log file path as a string.
            /// </summary>
            public global::System.CommandLine.Option<string> logFile;
            /// <summary>
            /// Option giving the minimum Serilog event level.
            /// </summary>
            public global::System.CommandLine.Option<global::Serilog.Events.LogEventLevel> logLevel;
            /// <summary>
            /// Flag options for strict mode and sorted output, both read as bool.
            /// </summary>
            public global::System.CommandLine.Option<bool> isStrict;
            public global::System.CommandLine.Option<bool> isSorted;
            /// <summary>
            /// The report kind is a fixed value passed to the constructor, not parsed from the
            /// command line, so each handler instance serves one kind of report.
            /// </summary>
            public global::Vallavan.Prism.Reporting.ReportKind report;

            /// <summary>
            /// Stores each argument unchanged; no value is parsed or checked in the constructor.
            /// </summary>
            public ReportCommandHandler(global::System.CommandLine.Argument<string> workspace, global::System.CommandLine.Option<string> outputFile, global::System.CommandLine.Option<string> logFile, global::System.CommandLine.Option<global::Serilog.Events.LogEventLevel> logLevel, global::System.CommandLine.Option<bool> isStrict, global::System.CommandLine.Option<bool> isSorted, global::Vallavan.Prism.Reporting.ReportKind report)
            {
                this.workspace = workspace;
                this.outputFile = outputFile;
                this.logFile = logFile;
                this.logLevel = logLevel;
                this.isStrict = isStrict;
                this.isSorted = isSorted;
                this.report = report;
            }
        }
    }
}
