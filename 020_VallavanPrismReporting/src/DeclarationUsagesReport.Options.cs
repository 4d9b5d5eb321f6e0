/*
 * Holds the option records for the declaration usages report, the plumbing that runs an async
 * computation with a compensation step, and the code that turns folded procedure declarations into
 * reference sequences. The three option classes store their constructor arguments in internal
 * fields and expose them read-only. CsvOptions and XmlOptions carry the same six values, while
 * Options carries a writer and a header in place of a file, a profile and a workspace source.
 * RunWithCompensation2 starts the compensation once the primary outcome is already known, and
 * ResolveCompensatedOutcome chooses which continuation (success, error or cancellation) receives
 * the combined result. DeclarationReferenceFactory hands each procedure's folded header to a
 * ProcedureReferenceSequence, which yields the procedure itself before its nested references.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Folder;
using Vallavan.Index.Symbol;
using Vallavan.Semantics;
using Vallavan.Syntax;
using Vallavan.Workspace;
using String = System.String;

namespace Vallavan.Prism.Reporting;

/// <summary>Report for querying all declaration usages in the workspace.</summary>
public static partial class DeclarationUsagesReport
{
    /// <summary>
    /// Pairs the primary outcome with the compensation outcome and calls one continuation: k for a
    /// result, n for an error, tupledArg2 for cancellation. A compensation failure overrides a
    /// primary result or a primary cancellation, so a good primary value is dropped if the
    /// compensation throws. For example, a Choice1Of3 result paired with a Choice2Of3 compensation
    /// error reaches n with only the compensation error.
    /// </summary>
    internal static void ResolveCompensatedOutcome<a, b, c, d, e>(FSharpChoice<a, b, c> tupledArg0, FSharpChoice<Unit, d, e> tupledArg1, FSharpFunc<a, Unit> k, FSharpFunc<Exception, Unit> n, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
        where d : Exception
        where e : Exception
    {
        // When both the primary step and the compensation failed, neither error is lost: both go
        // to n in one AggregateException, with the primary error first.
        if (tupledArg0 is FSharpChoice<a, b, c>.Choice2Of3 primaryError)
        {
            if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice2Of3 compensationError)
            {
                n.Invoke(new AggregateException(new Exception[] { primaryError.Item, compensationError.Item }));
            }
            else if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
            {
                // A cancelled compensation is not passed on as a cancellation. It becomes the
                // inner exception of a plain error, so n runs rather than tupledArg2, and the same
                // rule repeats in the two branches below.
                n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else
            {
                // The compensation finished cleanly, so the primary error is reported unchanged.
                n.Invoke(primaryError.Item);
            }
        }
        else if (tupledArg0 is FSharpChoice<a, b, c>.Choice3Of3 primaryCancelled)
        {
            // A primary cancellation turns into an error when the compensation fails, and only the
            // compensation error is passed on.
            if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice2Of3 compensationError)
            {
                n.Invoke(compensationError.Item);
            }
            else if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
            {
                n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else
            {
                // Only a clean compensation lets the primary cancellation reach the cancellation
                // continuation.
                tupledArg2.Invoke(primaryCancelled.Item);
            }
        }
        else if (tupledArg0 is FSharpChoice<a, b, c>.Choice1Of3 primaryResult)
        {
            if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice2Of3 compensationError)
            {
                n.Invoke(compensationError.Item);
            }
            else if (tupledArg1 is FSharpChoice<Unit, d, e>.Choice3Of3 compensationCancelled)
            {
                n.Invoke(new Exception("Unexpected cancellation.", compensationCancelled.Item));
            }
            else
            {
                // The primary result is delivered only when the compensation ended in Choice1Of3.
                k.Invoke(primaryResult.Item);
            }
        }
    }

    /// <summary>Provides options for the report.</summary>
    [Serializable]
    public sealed class Options
    {
        internal WorkspaceSymbolIndex SymbolIndex;

        internal IUsageWriter WriterSink;

        internal PrismReportHeader HeaderValue;

        /// <summary>
        /// Stored as an async value that has not been started; nothing in this class runs it.
        /// </summary>
        internal FSharpAsync<Unit> ResumeGate;

        internal IProgress<ProgressInfo> ProgressSink;

        /// <summary>
        /// Stores each argument as given with no null checks, and the properties below read the
        /// same fields back.
        /// </summary>
        public Options(WorkspaceSymbolIndex symbols, IUsageWriter writer, PrismReportHeader header, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            this.SymbolIndex = symbols;
            this.WriterSink = writer;
            this.HeaderValue = header;
            this.ResumeGate = suspendResume;
            this.ProgressSink = progress;
        }

        /// <summary>The workspace symbol index.</summary>
        public WorkspaceSymbolIndex Symbols => this.SymbolIndex;

        /// <summary>The usage writer.</summary>
        public IUsageWriter Writer => this.WriterSink;

        /// <summary>The report header.</summary>
        public PrismReportHeader Header => this.HeaderValue;

        /// <summary>An async computation used to suspend and resume the report.</summary>
        public FSharpAsync<Unit> SuspendResume => this.ResumeGate;

        /// <summary>Reports progress on the usages fetch.</summary>
        public IProgress<ProgressInfo> Progress => this.ProgressSink;

        /// <inheritdoc />
        public override string ToString() => $"Options {{ Symbols = {this.Symbols}, Writer = {this.Writer}, Header = {this.Header}, SuspendResume = {this.SuspendResume}, Progress = {this.Progress} }}";
    }

    /// <summary>Provides options for the delimited text report.</summary>
    [Serializable]
    public sealed class CsvOptions
    {
        internal string TargetFile;

        internal string Profile;

        internal WorkspaceSourceRef SourceRef;

        internal WorkspaceSymbolIndex SymbolStore;

        internal FSharpAsync<Unit> ResumeGate;

        internal IProgress<ProgressInfo> ProgressTarget;

        /// <summary>
        /// Takes the same six values in the same order as XmlOptions, and validates neither the
        /// path nor the profile name.
        /// </summary>
        public CsvOptions(String fileName, String profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            this.TargetFile = fileName;
            this.Profile = profileName;
            this.SourceRef = workspaceSource;
            this.SymbolStore = symbols;
            this.ResumeGate = suspendResume;
            this.ProgressTarget = progress;
        }

        /// <summary>The path to the file to output to.</summary>
        public String FileName => this.TargetFile;

        /// <summary>The name of the profile to export.</summary>
        public String ProfileName => this.Profile;

        /// <summary>The workspace source.</summary>
        public WorkspaceSourceRef WorkspaceSource => this.SourceRef;

        /// <summary>The workspace symbol index.</summary>
        public WorkspaceSymbolIndex Symbols => this.SymbolStore;

        /// <summary>An async computation used to suspend and resume the report.</summary>
        public FSharpAsync<Unit> SuspendResume => this.ResumeGate;

        /// <summary>Reports progress on the usages fetch.</summary>
        public IProgress<ProgressInfo> Progress => this.ProgressTarget;

        /// <inheritdoc />
        public override string ToString() => $"CsvOptions {{ FileName = {this.FileName}, ProfileName = {this.ProfileName}, WorkspaceSource = {this.WorkspaceSource}, Symbols = {this.Symbols}, SuspendResume = {this.SuspendResume}, Progress = {this.Progress} }}";
    }

    /// <summary>Provides options for the Microsoft Excel workbook report.</summary>
    [Serializable]
    public sealed class XmlOptions
    {
        internal string TargetFile;

        internal string Profile;

        internal WorkspaceSourceRef SourceRef;

        internal WorkspaceSymbolIndex SymbolStore;

        internal FSharpAsync<Unit> ResumeGate;

        internal IProgress<ProgressInfo> ProgressTarget;

        /// <summary>
        /// Mirrors CsvOptions field for field; only the label in ToString differs.
        /// </summary>
        public XmlOptions(String fileName, String profileName, WorkspaceSourceRef workspaceSource, WorkspaceSymbolIndex symbols, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress)
        {
            this.TargetFile = fileName;
            this.Profile = profileName;
            this.SourceRef = workspaceSource;
            this.SymbolStore = symbols;
            this.ResumeGate = suspendResume;
            this.ProgressTarget = progress;
        }

        /// <summary>The path to the file to output to.</summary>
        public String FileName => this.TargetFile;

        /// <summary>The name of the profile to export.</summary>
        public String ProfileName => this.Profile;

        /// <summary>The workspace source.</summary>
        public WorkspaceSourceRef WorkspaceSource => this.SourceRef;

        /// <summary>The workspace symbol index.</summary>
        public WorkspaceSymbolIndex Symbols => this.SymbolStore;

        /// <summary>An async computation used to suspend and resume the report.</summary>
        public FSharpAsync<Unit> SuspendResume => this.ResumeGate;

        /// <summary>Reports progress on the usages fetch.</summary>
        public IProgress<ProgressInfo> Progress => this.ProgressTarget;

        /// <inheritdoc />
        public override string ToString() => $"XmlOptions {{ FileName = {this.FileName}, ProfileName = {this.ProfileName}, WorkspaceSource = {this.WorkspaceSource}, Symbols = {this.Symbols}, SuspendResume = {this.SuspendResume}, Progress = {this.Progress} }}";
    }

    /// <summary>
    /// Wraps the computation, its compensation and the token in a CompensatedAsync. It returns that
    /// object as a function that takes the success, error and cancellation continuations together
    /// as one tuple.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedTask(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) => new CompensatedAsync(computation, compensation, ct);

    /// <summary>
    /// Runs the compensation when the primary outcome compResult is already known. Each of the
    /// three handlers is built with that outcome and the same three continuations, so whichever
    /// handler the compensation triggers holds both outcomes. The final null is an F# None for the
    /// cancellation token, so the compensation starts under the default token.
    /// </summary>
    internal static void RunWithCompensation2<a, b, c>(FSharpAsync<Unit> compensation, FSharpChoice<a, b, c> compResult, FSharpFunc<a, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<c, Unit> tupledArg2)
        where b : Exception
    {
        FSharpAsync.StartWithContinuations(compensation, new CompensationSuccessHandler<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CompensationErrorHandler<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), new CompensationCancelHandler<a, b, c>(compResult, tupledArg0, tupledArg1, tupledArg2), null);
    }

    /// <summary>
    /// Builds the same CompensatedAsync from the same three arguments as CreateCompensatedTask.
    /// </summary>
    internal static FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit> CreateCompensatedComputation2(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation, CancellationToken ct) => new CompensatedAsync(computation, compensation, ct);

    /// <summary>
    /// A five-argument closure whose sequence is built from the folded header phacc alone.
    /// </summary>
    [Serializable]
    internal sealed class DeclarationReferenceFactory : OptimizedClosures.FSharpFunc<NodePath, ProcedureDeclaration, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<DeclarationReference>>, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<DeclarationReference>>>, ImmutableArray<Position>, IEnumerable<DeclarationReference>>
    {
        internal DeclarationReferenceFactory()
        {
        }

        /// <summary>
        /// Starts the sequence in state 0 with no current item, so nothing is read from phacc until
        /// enumeration begins.
        /// </summary>
        public override IEnumerable<DeclarationReference> Invoke(NodePath ctx, ProcedureDeclaration node, Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<DeclarationReference>> phacc, FSharpOption<Folded<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>, IEnumerable<DeclarationReference>>> pbacc, ImmutableArray<Position> p) =>
            new ProcedureReferenceSequence(phacc, 0, null);

        /// <summary>
        /// The closure holds no state, so one shared instance serves every call.
        /// </summary>
        internal static readonly DeclarationReferenceFactory Instance = new DeclarationReferenceFactory();
    }

    /// <summary>
    /// A state machine over GeneratedSequenceBase that yields a reference to the procedure, then
    /// every item of the folded header's Result, and then ends. StateIndex moves from 0 to 1, 2 and
    /// 3, and 3 means finished.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureReferenceSequence : GeneratedSequenceBase<DeclarationReference>
    {
        public Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<DeclarationReference>> phacc;
        public int StateIndex;
        public DeclarationReference current;

        public ProcedureReferenceSequence(Folded<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, IEnumerable<DeclarationReference>> phacc, int stateIndex, DeclarationReference current)
        {
            this.phacc = phacc;
            this.StateIndex = stateIndex;
            this.current = current;
        }

        /// <summary>
        /// The return codes follow GeneratedSequenceBase: 1 means current holds a new item, 2 means
        /// next holds a sequence to splice in, and 0 means done. For example, if phacc.Result holds
        /// two references, enumeration gives three items, and the procedure reference comes first.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<DeclarationReference> next)
        {
            switch (this.StateIndex)
            {
                // The second call hands back phacc.Result for the base class to enumerate in
                // place.
                case 1:
                    this.StateIndex = 2;
                    next = this.phacc.Result;
                    return 2;
                // Reached again after the spliced sequence is exhausted, and moves to the finished
                // state.
                case 2:
                    this.StateIndex = 3;
                    break;
                case 3:
                    break;
                // State 0 is the first call: the procedure itself is yielded from phacc.Source
                // before any nested reference.
                default:
                    this.StateIndex = 1;
                    this.current = DeclarationReference.NewProcedureDeclarationReference(this.phacc.Source);
                    return 1;
            }

            // Clearing current keeps LastGenerated from returning the last item after the sequence
            // ends.
            this.current = null;
            return 0;
        }

        /// <summary>
        /// Stopping early jumps straight to the finished state, since no step holds anything to
        /// release.
        /// </summary>
        public override void Close() => this.StateIndex = 3;

        /// <summary>
        /// No step of this machine has cleanup to run, so the base class gets false here.
        /// </summary>
        public override bool CheckClose => false;

        public override DeclarationReference LastGenerated => current;

        /// <summary>
        /// Each new enumeration gets its own machine in state 0 over the same phacc, so the
        /// sequence can be enumerated more than once.
        /// </summary>
        public override IEnumerator<DeclarationReference> GetFreshEnumerator() => new ProcedureReferenceSequence(phacc, 0, null);
    }
}
