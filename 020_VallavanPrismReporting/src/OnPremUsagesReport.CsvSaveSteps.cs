/*
 * Builds the asynchronous workflow that finds code-graph usages, flattens them, sorts them and
 * writes them to a CSV stream, all inside a traced "SaveCsvAsync" activity. Each stage is a small
 * function object that holds the shared Options and, after the search, one ObservableProgressInfo.
 * The Bind classes chain the stages: each one first awaits Options.SuspendResume3 as a checkpoint
 * and then hands its captured state to the next stage. Steps run in a fixed order: gate, find,
 * flatten, sort, write. Progress is reported against a fixed total of four.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;

using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Serilog;

namespace Vallavan.Prism.Reporting {
	public static partial class OnPremUsagesReport {

		public sealed partial class Options {

			/// <summary>Get the value of the Logger field.</summary>
			[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
			public ILogger Logger {
				[System.Diagnostics.DebuggerNonUserCode()]
				get { return this.LogSink; }
			}

			/// <summary>
			/// The DynamicDependency attribute keeps all public and non-public fields and
			/// properties of Options from being removed by trimming. The constructor only stores
			/// its arguments; nothing is validated, so null arguments surface later when a stage
			/// uses them.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Vallavan.Prism.Reporting.OnPremUsagesReport.Options))]
			public Options (ICodeGraphService service, WorkspaceSymbolIndex symbols, FSharpFunc<Unit, System.IO.Stream> openStream, FSharpAsync<Unit> suspendResume, IProgress<ProgressInfo> progress, ILogger logger) {
				this.CodeGraph = service;
				this.Symbols3 = symbols;
				this.OpenStream2 = openStream;
				this.SuspendResume3 = suspendResume;
				this.ProgressSink = progress;
				this.LogSink = logger;
			}

			/// <summary>
			/// Reads through the public properties rather than the backing fields, so the text
			/// shows whatever those properties return.
			/// </summary>
			public override string ToString () {
				return $"Options {{ Logger = {this.Logger}, Service = {this.Service}, Symbols = {this.Symbols}, OpenStream = {this.OpenStream}, SuspendResume = {this.SuspendResume}, Progress = {this.Progress} }}";
			}

		}

		/// <summary>
		/// Entry stage: invoking it with unit starts the trace activity at once, and returns an
		/// async that disposes that activity when the rest of the workflow finishes or fails.
		/// </summary>
		[Serializable()]
		internal sealed class CsvSaveScope : FSharpFunc<Unit, FSharpAsync<Unit>> {

			public Options options;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal CsvSaveScope (Options options) {
				this.options = options;
			}

			public override FSharpAsync<Unit> Invoke (Unit unitVar) {
				ATrace b;
	b = trace;
				Activity a;
	a = b.Info("SaveCsvAsync");
				// Using ties the Activity's lifetime to the whole SuspendResumeGate workflow, so
				// the trace span covers every later stage.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(a, new SuspendResumeGate(options));
			}

		}

		/// <summary>
		/// Receives the live Activity from Using but ignores it; its job is to put a SuspendResume3
		/// checkpoint before the search starts.
		/// </summary>
		[Serializable()]
		internal sealed class SuspendResumeGate : FSharpFunc<Activity, FSharpAsync<Unit>> {

			public Options options;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal SuspendResumeGate (Options options) {
				this.options = options;
			}

			public override FSharpAsync<Unit> Invoke (Activity _arg1) {
				FSharpAsync<Unit> a;
				a = options.SuspendResume3;
				// MakeAsync defers the bind until the workflow is run, so the checkpoint is not
				// awaited at construction time.
				return AsyncPrimitives.MakeAsync<Unit>(new BindSuspendResume2(options, a));
			}

		}

		/// <summary>
		/// Starts the usage search and creates the progress object that all later stages share.
		/// </summary>
		[Serializable()]
		internal sealed class FindUsagesStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

			public Options options;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal FindUsagesStep (Options options) {
				this.options = options;
			}

			public override FSharpAsync<Unit> Invoke (Unit _arg2) {
				ObservableProgressInfo b;
					ObservableProgressInfo a;
						a = new ObservableProgressInfo();
						a.Progress = options.ProgressSink;
						// The step count is fixed at four; this file advances it to 1 before
						// flattening and to 3 before writing.
						a.Total = FSharpValueOption<uint>.NewValueSome(4u);
					b = a;
				FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> m;
	// The search reports into its own Progress<ProgressInfo>, whose callback copies only the title
	// into the shared progress, so inner search progress never moves the outer step counter.
	// System.Progress posts callbacks to the SynchronizationContext captured here, or to the
	// thread pool if there is none.
	m = findAsync(options.CodeGraph, new System.Progress<ProgressInfo>(new TitleUpdater(b).Invoke), options.SuspendResume3);
				// The search result, a pair of usages and a node forest, flows into FlattenResults
				// through BindFindResults.
				return AsyncPrimitives.MakeAsync<Unit>(new BindFindResults(options, b, m));
			}

		}

		/// <summary>
		/// Runs the captured computation and, when it succeeds with unit, continues with
		/// FindUsagesStep using the same Options.
		/// </summary>
		[Serializable()]
		internal sealed class BindSuspendResume2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

			public Options options;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal BindSuspendResume2 (Options options, FSharpAsync<Unit> computation) {
				this.options = options;
				this.computation = computation;
			}
			public override AsyncReturn Invoke (AsyncActivation<Unit> ctxt) {
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new FindUsagesStep(this.options));
			}
		}

		/// <summary>
		/// Callback target for the search's progress reports; it holds the shared progress object
		/// it writes into.
		/// </summary>
		[Serializable()]
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet=System.Runtime.InteropServices.CharSet.Auto), System.Runtime.CompilerServices.SpecialName()]
		[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
		internal sealed class TitleUpdater {

			public ObservableProgressInfo progress;

			public TitleUpdater (ObservableProgressInfo progress) {
				this.progress = progress;
			}
			internal void Invoke (ProgressInfo x) {
				// Only Title is forwarded; any other data in the report is dropped.
				this.progress.Title = x.Title;
			}
		}

		/// <summary>
		/// Receives the search result, marks step 1, and passes both parts of the result on to
		/// FlattenState after another checkpoint.
		/// </summary>
		[Serializable()]
		internal sealed class FlattenResults : FSharpFunc<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>, FSharpAsync<Unit>> {

			public Options options;

			public ObservableProgressInfo progress;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal FlattenResults (Options options, ObservableProgressInfo progress) {
				this.options = options;
				this.progress = progress;
			}

			public override FSharpAsync<Unit> Invoke (Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>> _arg3) {
				ImmutableArray<ContextualizedGraphUsage> b;
				Forest<int, GraphNode> a;
	b = _arg3.Item1; a = _arg3.Item2;
				// Step 1 of 4: the counter moves before the checkpoint is awaited, so a paused
				// workflow already shows the flattening title.
				this.progress.GoTo(1u, "Flattening contextual results");
					FSharpAsync<Unit> c;
					c = options.SuspendResume3;
				return AsyncPrimitives.MakeAsync<Unit>(new BindFlattenState(this.options, this.progress, b, a, c));
			}

		}

		/// <summary>
		/// Binds the search computation's pair result to FlattenResults, carrying the shared
		/// progress along.
		/// </summary>
		[Serializable()]
		internal sealed class BindFindResults : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

			public Options options;

			public ObservableProgressInfo progress;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> computation;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal BindFindResults (Options options, ObservableProgressInfo progress, FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> computation) {
				this.options = options;
				this.progress = progress;
				this.computation = computation;
			}
			public override AsyncReturn Invoke (AsyncActivation<Unit> ctxt) {
				return AsyncPrimitives.Bind<Unit, Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>(ctxt, this.computation, new FlattenResults(this.options, this.progress));
			}
		}

		[Serializable()]
		internal sealed partial class FlattenState : FSharpFunc<Unit, FSharpAsync<Unit>> {

			public Options options;

			public ObservableProgressInfo progress;

			/// <summary>
			/// The contextualized usages returned by the search, carried unchanged from
			/// FlattenResults.
			/// </summary>
			public ImmutableArray<ContextualizedGraphUsage> results;

			/// <summary>
			/// The node forest from the same search result, paired with results.
			/// </summary>
			public Forest<int, GraphNode> forest;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal FlattenState (Options options, ObservableProgressInfo progress, ImmutableArray<ContextualizedGraphUsage> results, Forest<int, GraphNode> forest) {
				this.options = options;
				this.progress = progress;
				this.results = results;
				this.forest = forest;
			}
		}

		/// <summary>
		/// Awaits the checkpoint computation, then continues with a FlattenState built from the
		/// same four values.
		/// </summary>
		[Serializable()]
		internal sealed class BindFlattenState : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

			public Options options;

			public ObservableProgressInfo progress;

			public ImmutableArray<ContextualizedGraphUsage> results;

			public Forest<int, GraphNode> forest;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal BindFlattenState (Options options, ObservableProgressInfo progress, ImmutableArray<ContextualizedGraphUsage> results, Forest<int, GraphNode> forest, FSharpAsync<Unit> computation) {
				this.options = options;
				this.progress = progress;
				this.results = results;
				this.forest = forest;
				this.computation = computation;
			}
			public override AsyncReturn Invoke (AsyncActivation<Unit> ctxt) {
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new FlattenState(this.options, this.progress, this.results, this.forest));
			}
		}

		/// <summary>
		/// Sorts the flattened usage/declaration rows in place, marks step 3, and passes the same
		/// array on toward CSV writing.
		/// </summary>
		[Serializable()]
		internal sealed class SortUsages : FSharpFunc<Unit, FSharpAsync<Unit>> {

			public Options options;

			public ObservableProgressInfo progress;

			public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal SortUsages (Options options, ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray) {
				this.options = options;
				this.progress = progress;
				this.usageXdeclArray = usageXdeclArray;
			}

			public override FSharpAsync<Unit> Invoke (Unit _arg5) {
				FSharpFunc<Tuple<FlatGraphNode, FlatGraphNode, bool>, Tuple<bool, int, string, string, ObjectType, string, FSharpValueOption<int>>> c;
	c = UsageRowProjector.Instance;
				Tuple<FlatGraphNode, FlatGraphNode, bool>[] a;
	a = this.usageXdeclArray;
				// The array is reordered in place, so every holder of this array reference sees
				// the sorted order. The key is an F# tuple and compares element by element; for
				// example, all rows whose flag is false come before rows whose flag is true, and
				// ties then go to the smaller Index.
				Microsoft.FSharp.Collections.ArrayModule.SortInPlaceBy<Tuple<FlatGraphNode, FlatGraphNode, bool>, Tuple<bool, int, string, string, ObjectType, string, FSharpValueOption<int>>>(c, a);
				// Step 3 of 4 is announced once sorting is complete and before writing begins.
				this.progress.GoTo(3u, "Writing sorted resuls");
					FSharpAsync<Unit> d;
					d = options.SuspendResume3;
				// The sorted array itself, not a copy, is passed on after the checkpoint.
				return AsyncPrimitives.MakeAsync<Unit>(new BindCsvWrite(this.options, this.progress, a, d));
			}

		}

		/// <summary>
		/// Awaits the checkpoint computation and then runs SortUsages on the captured array.
		/// </summary>
		[Serializable()]
		internal sealed class BindSortUsages : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {

			public Options options;

			public ObservableProgressInfo progress;

			public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpAsync<Unit> computation;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal BindSortUsages (Options options, ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray, FSharpAsync<Unit> computation) {
				this.options = options;
				this.progress = progress;
				this.usageXdeclArray = usageXdeclArray;
				this.computation = computation;
			}
			public override AsyncReturn Invoke (AsyncActivation<Unit> ctxt) {
				return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, new SortUsages(this.options, this.progress, this.usageXdeclArray));
			}
		}

		/// <summary>
		/// Stateless sort-key projector, shared through a single static instance.
		/// </summary>
		[Serializable()]
		internal sealed class UsageRowProjector : FSharpFunc<Tuple<FlatGraphNode, FlatGraphNode, bool>, Tuple<bool, int, string, string, ObjectType, string, FSharpValueOption<int>>> {
			internal static readonly UsageRowProjector Instance = new UsageRowProjector();

			[System.Diagnostics.DebuggerNonUserCode()]
			internal UsageRowProjector () {
			}

			public override Tuple<bool, int, string, string, ObjectType, string, FSharpValueOption<int>> Invoke (Tuple<FlatGraphNode, FlatGraphNode, bool> tupledArg) {
				FlatGraphNode a;
				FlatGraphNode c;
				bool b;
	a = tupledArg.Item1; c = tupledArg.Item2; b = tupledArg.Item3;
				// The key is built from the flag and fields of the first node only. The second
				// node in each row never affects order, so rows that differ only in it keep an
				// arbitrary relative order.
				return new Tuple<bool, int, string, string, ObjectType, string, FSharpValueOption<int>>(b, a.Index, a.Name, a.FilePath, a.ObjectTypeValue, a.ObjectNameValue, a.NodePositionOption);
			}
		}

		/// <summary>
		/// Opens the output and assembles the write workflow: header, rows with progress, then the
		/// scoped teardown of writer and stream.
		/// </summary>
		[Serializable()]
		internal sealed class CsvWriteStep : FSharpFunc<Unit, FSharpAsync<Unit>> {

			public Options options;

			public ObservableProgressInfo progress;

			public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal CsvWriteStep (Options options, ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray) {
				this.options = options;
				this.progress = progress;
				this.usageXdeclArray = usageXdeclArray;
			}

			public override FSharpAsync<Unit> Invoke (Unit _arg6) {
				System.IO.Stream a;
	// The stream is opened, and the writer created, when Invoke is called, not when the returned
	// async runs. An exception from OpenStream2 therefore escapes Invoke directly, before any
	// disposal scope exists.
	a = options.OpenStream2.Invoke(null);
				System.IO.StreamWriter writer;
	// The StreamWriter(Stream) constructor writes UTF-8 without a byte-order mark.
	writer = new System.IO.StreamWriter(a);
				FSharpAsync<Unit> header, body, closeWriter, writing, closeStream;
					// The header task is started here, when the task is created, rather than when
					// the async is awaited. It is passed into ProgressWorkflowBinder, which runs
					// the header async before the rows.
					header = FSharpAsync.AwaitTask<Unit>(WriteHeaderAsync(writer, null));
					// The row writing receives the sorted array, the writer and the shared
					// progress object.
					body = AsyncPrimitives.MakeAsync<Unit>(new ProgressWorkflowBinder(this.progress, this.usageXdeclArray, writer, header));
					closeWriter = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriterDisposer(writer));
					// Pairs the body with the writer teardown, so closeWriter belongs to the inner
					// scope.
					writing = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new WriterDisposalScope(body, closeWriter));
					closeStream = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StreamHolder(a));
				// The writer scope is nested inside the stream scope, with closeStream on the
				// outside. Delay means none of these inner functions run until the returned async
				// is started.
				return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StreamDisposalScope(writing, closeStream));
			}

		}

		/// <summary>
		/// An async body that completes immediately with unit, shared through a single static
		/// instance.
		/// </summary>
		[Serializable()]
		internal sealed class CompletedStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
			internal static readonly CompletedStep Instance = new CompletedStep();

			[System.Diagnostics.DebuggerNonUserCode()]
			internal CompletedStep () {
			}

			public override AsyncReturn Invoke (AsyncActivation<Unit> ctxt) {
				// Unit is represented as null, so this signals success with no value.
				return AsyncActivation<Unit>.Success(ctxt, null);
			}
		}

		[Serializable()]
		internal sealed partial class StreamHolder : FSharpFunc<Unit, FSharpAsync<Unit>> {

			/// <summary>
			/// The stream opened in CsvWriteStep; closeStream is built around it.
			/// </summary>
			public System.IO.Stream stream;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal StreamHolder (System.IO.Stream stream) {
				this.stream = stream;
			}
		}

		/// <summary>
		/// Holds a three-way outcome and one handler per case, for use as a deferred unit callback.
		/// </summary>
		[Serializable()]
		internal sealed class ChoiceContinuation<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : System.Exception {

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpChoice<TResult, TError, TCancel> compResult;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<TResult, Unit> tupledArg0;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<System.Exception, Unit> tupledArg1;

			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
			public FSharpFunc<TCancel, Unit> tupledArg2;

			[System.Diagnostics.DebuggerNonUserCode()]
			internal ChoiceContinuation (FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<System.Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2) {
				this.compResult = compResult;
				this.tupledArg0 = tupledArg0;
				this.tupledArg1 = tupledArg1;
				this.tupledArg2 = tupledArg2;
			}
			public override Unit Invoke (Unit unitVar0) {
				// Passes the stored outcome, a Choice1Of3 unit outcome and the three handlers to
				// ReportCompensationOutcome, then returns unit.
				ReportCompensationOutcome<TResult, TError, TCancel, System.Exception, System.Exception>(this.compResult, FSharpChoice<Unit, System.Exception, System.Exception>.NewChoice1Of3(null), this.tupledArg0, this.tupledArg1, this.tupledArg2);
				return null;
			}
		}
	}
}
