/*
 * Combines the outcome of a computation with the outcome of a compensation workflow that runs
 * after it, and sends the pair to one of three continuations: success, exception or cancellation.
 * It also defines immutable record types that carry the inputs for a report run. Each of these
 * bundles a symbol index, a declaration filter, a suspend/resume workflow and a progress sink.
 * Options adds a writer and a header, the CSV and XML records add a file name, a profile name and
 * a workspace source, and SqlOptions holds a connection string in place of the file name.
 * RunWithCompensation starts the compensation workflow with handlers that capture the earlier
 * outcome, and RouteCompensatedOutcome holds the decision table for a finished pair of outcomes.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Workspace;
using Unit = Microsoft.FSharp.Core.Unit;

namespace Vallavan.Prism.Reporting;

public static partial class NameResolutionReport
{
    /// <summary>
    /// Decides which continuation receives a pair of outcomes: tupledArg0 is the core result
    /// (value, exception or cancellation), and tupledArg1 is the compensation result (completed,
    /// failed or cancelled). A compensation failure always wins over a core success or a core
    /// cancellation. When both fail, the two exceptions are joined. A cancelled compensation goes
    /// to n whatever the core did. Only when the compensation completes does the core outcome reach
    /// its own continuation: k for a value, n for its exception, or tupledArg2 for its
    /// cancellation.
    /// </summary>
    internal static void RouteCompensatedOutcome<TCore, TCompensation, TCommand, TCompensationError, TCompensationCancel>
        (FSharpChoice<TCore, TCompensation, TCommand>                  tupledArg0,
         FSharpChoice<Unit, TCompensationError, TCompensationCancel>   tupledArg1,
         FSharpFunc<TCore, Unit>                                       k,
         FSharpFunc<Exception, Unit>                                   n,
         FSharpFunc<TCommand, Unit>                                    tupledArg2)
        where TCompensation : Exception
        where TCompensationError : Exception
        where TCompensationCancel : Exception
    {
        // Set only on the three branches where the compensation was cancelled; each of them falls
        // through to the shared call at the end of the method instead of returning.
        Exception unexpectedCancellation;
        if (tupledArg0 is FSharpChoice<TCore, TCompensation, TCommand>.Choice1Of3 coreResult)
        {
            // The core succeeded but the compensation threw, so the value is dropped and the
            // compensation's exception is reported to n.
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                n.Invoke(compensationError.Item);
                return;
            }
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel)
                unexpectedCancellation = compensationCancel.Item;
            else
            {
                // Both steps completed normally, so the core value goes to the success
                // continuation.
                k.Invoke(coreResult.Item);
                return;
            }
        }
        else if (tupledArg0 is FSharpChoice<TCore, TCompensation, TCommand>.Choice2Of3 originalError)
        {
            // Both steps failed, so neither exception is lost. For example, a core error E1 and a
            // compensation error E2 reach n as one AggregateException whose inner exceptions are
            // E1 and then E2.
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                n.Invoke(new AggregateException(originalError.Item, compensationError.Item));
                return;
            }
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel)
                unexpectedCancellation = compensationCancel.Item;
            else
            {
                // The compensation completed, so the core failure is reported unchanged.
                n.Invoke(originalError.Item);
                return;
            }
        }
        else
        {
            // Reached when the core outcome is neither a value nor an exception, which leaves only
            // the third case, the core cancellation.
            var cancellation = (FSharpChoice<TCore, TCompensation, TCommand>.Choice3Of3)tupledArg0;
            // Even when the core was cancelled, a compensation failure goes to n rather than to
            // the cancellation continuation.
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice2Of3 compensationError)
            {
                n.Invoke(compensationError.Item);
                return;
            }
            if (tupledArg1 is FSharpChoice<Unit, TCompensationError, TCompensationCancel>.Choice3Of3 compensationCancel)
                unexpectedCancellation = compensationCancel.Item;
            else
            {
                // Only a cancelled core with a completed compensation reaches the cancellation
                // continuation, which receives the core's own cancellation item.
                tupledArg2.Invoke(cancellation.Item);
                return;
            }
        }

        // Shared end for the three compensation-cancelled branches. The cancellation is wrapped as
        // the inner exception of a plain Exception and sent to n, so tupledArg2 is never used for
        // it.
        n.Invoke(new Exception("Unexpected cancellation.", unexpectedCancellation));
    }

    /// <summary>
    /// Starts the compensation workflow at once. The three handler objects are each built with the
    /// same earlier core outcome and the same three continuations, so whichever way the
    /// compensation ends, the continuation it reaches can take that earlier outcome into account.
    /// The final null is the F# None for the optional cancellation token, so the library's default
    /// token is used.
    /// </summary>
    internal static void RunWithCompensation<TCore, TCompensation, TCommand>
        (FSharpAsync<Unit>        compensation,
         FSharpChoice<TCore, TCompensation, TCommand> compResult,
         FSharpFunc<TCore, Unit>  tupledArg0,
         FSharpFunc<Exception, Unit>          tupledArg1,
         FSharpFunc<TCommand, Unit> tupledArg2)
        where TCompensation : Exception =>
        FSharpAsync.StartWithContinuations(
            compensation,
            new ChoiceSuccessHandler<TCore, TCompensation, TCommand>(compResult, tupledArg0, tupledArg1, tupledArg2),
            new ChoiceErrorHandler<TCore, TCompensation, TCommand>(compResult, tupledArg0, tupledArg1, tupledArg2),
            new CancelledContinuation<TCore, TCompensation, TCommand>(compResult, tupledArg0, tupledArg1, tupledArg2),
            null);

    /// <summary>
    /// Returns a function that takes a tuple of success, exception and cancellation continuations.
    /// The computation, the compensation and the token are captured in the CompensatedComputation
    /// instance that serves as that function.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
        BuildCompensatedComputation(FSharpAsync<Unit> computation,
            FSharpAsync<Unit> compensation,
            CancellationToken ct) =>
        new CompensatedComputation(computation, compensation, ct);

    /// <summary>
    /// An F# record compiled to a class: its six fields are readonly, set once in the constructor
    /// and exposed through get-only properties. The field index in each CompilationMapping
    /// attribute gives the record's field order.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Options
    {
        /// <summary>
        /// Holds the per-declaration predicate. The field is hidden from the debugger, and its
        /// value is shown through the matching property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSymbolIndex                         symbolIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<DeclarationReference, bool>        acceptFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly INameResolutionWriter                                  nameWriter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly PrismReportHeader                                    reportHeader;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpAsync<Unit>                                         suspendResumeFlow;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IProgress<ProgressInfo>                                        progressSink;

        /// <summary>
        /// Properties return the stored fields unchanged, so null passed to the constructor comes
        /// back as null; nothing is checked here.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public WorkspaceSymbolIndex Symbols => symbolIndex;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<DeclarationReference, bool> Accept => acceptFilter;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public INameResolutionWriter Writer => nameWriter;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public PrismReportHeader Header => reportHeader;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpAsync<Unit> SuspendResume => suspendResumeFlow;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public IProgress<ProgressInfo> Progress => progressSink;

        /// <summary>
        /// DynamicDependency keeps all fields and properties of this type when the assembly is
        /// trimmed, so that reflection-based printing such as the %+A in ToString still finds them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Options))]
        public Options(WorkspaceSymbolIndex symbols, FSharpFunc<DeclarationReference, bool> accept, INameResolutionWriter writer, PrismReportHeader header, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            // Constructor parameters map one-to-one onto the fields in record order, with no
            // validation or copying.
            symbolIndex = symbols;
            acceptFilter = accept;
            nameWriter = writer;
            reportHeader = header;
            suspendResumeFlow = suspendResume;
            progressSink = progress;
        }

        /// <summary>
        /// Formats the whole record with F#'s %+A structured printer, which lists the field names
        /// and their values.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Options, string>, Unit, string, string, Options>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Same shape as Options, but with a file name, a profile name and a workspace source in place
    /// of the writer and the header; seven fields in the order that the CompilationMapping indices
    /// give.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CsvFileOptions
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         fileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         profileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSourceRef                             workspaceSource;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSymbolIndex                                symbolIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<DeclarationReference, bool>        acceptFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpAsync<Unit>                                         suspendResumeFlow;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IProgress<ProgressInfo>                                        progressSink;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string FileName => fileName;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ProfileName => profileName;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public WorkspaceSourceRef WorkspaceSource => workspaceSource;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public WorkspaceSymbolIndex Symbols => symbolIndex;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpFunc<DeclarationReference, bool> Accept => acceptFilter;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpAsync<Unit> SuspendResume => suspendResumeFlow;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public IProgress<ProgressInfo> Progress => progressSink;

        /// <summary>
        /// Same trimming guard as Options, here for the CSV record's fields and properties.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(CsvFileOptions))]
        public CsvFileOptions(string fileName, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols, FSharpFunc<DeclarationReference, bool> accept, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            // this. is needed here because these parameter names match the field names; the other
            // fields differ from their parameters.
            this.fileName = fileName;
            this.profileName = profileName;
            this.workspaceSource = workspaceSource;
            symbolIndex = symbols;
            acceptFilter = accept;
            suspendResumeFlow = suspendResume;
            progressSink = progress;
        }

        /// <summary>
        /// Prints the record by the same %+A rule as Options.ToString.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<CsvFileOptions, string>, Unit, string, string, CsvFileOptions>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Field-for-field the same as CsvFileOptions; the two differ only by type name.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class XmlFileOptions
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         fileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         profileName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSourceRef                             workspaceSource;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSymbolIndex                                symbolIndex;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<DeclarationReference, bool>        acceptFilter;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpAsync<Unit>                                         suspendResumeFlow;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IProgress<ProgressInfo>                                        progressSink;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string FileName => fileName;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ProfileName => profileName;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public WorkspaceSourceRef WorkspaceSource => workspaceSource;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public WorkspaceSymbolIndex Symbols => symbolIndex;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpFunc<DeclarationReference, bool> Accept => acceptFilter;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpAsync<Unit> SuspendResume => suspendResumeFlow;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public IProgress<ProgressInfo> Progress => progressSink;

        /// <summary>
        /// Same trimming guard, here for the XML record.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(XmlFileOptions))]
        public XmlFileOptions(string fileName, string profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols, FSharpFunc<DeclarationReference, bool> accept, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            // Assigns the fields in record order, exactly as the CSV constructor does.
            this.fileName = fileName;
            this.profileName = profileName;
            this.workspaceSource = workspaceSource;
            symbolIndex = symbols;
            acceptFilter = accept;
            suspendResumeFlow = suspendResume;
            progressSink = progress;
        }

        /// <summary>
        /// Structured %+A printing, as in the other records.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<XmlFileOptions, string>, Unit, string, string, XmlFileOptions>("%+A")).Invoke(this);
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class SqlOptions
    {
        /// <summary>
        /// Backing fields here end in 2 so that they do not clash with the property names. Field
        /// and property meanings follow the CSV and XML records, except that a connection string
        /// stands in for the file name.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         ConnectionString2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string                                         ProfileName2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSourceRef                             WorkspaceSource2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly WorkspaceSymbolIndex                                Symbols2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpFunc<DeclarationReference, bool>        Accept2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpAsync<Unit>                                         SuspendResume2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly IProgress<ProgressInfo>                                        Progress2;

        /// <summary>
        /// The property indices 0 to 6 fix the record field order, with ConnectionString first,
        /// just as FileName is first in the file records.
        /// </summary>
        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ConnectionString => ConnectionString2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ProfileName => ProfileName2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public WorkspaceSourceRef WorkspaceSource => WorkspaceSource2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public WorkspaceSymbolIndex Symbols => Symbols2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpFunc<DeclarationReference, bool> Accept => Accept2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpAsync<Unit> SuspendResume => SuspendResume2;

        [DebuggerNonUserCode]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public IProgress<ProgressInfo> Progress => Progress2;
    }
}
