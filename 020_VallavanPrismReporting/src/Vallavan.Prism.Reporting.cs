/*
 * Builds the contextualization phase of the OnPrem usages report as a chain of F# async
 * continuation objects, each holding what the later steps need. The outermost step,
 * ContextualizeBindStep, awaits a given computation and then reports progress stage 3. Next it
 * awaits the suspendResume checkpoint, has the code graph service contextualize node IDs read from
 * a channel, and gathers the resulting node paths. Those paths are merged into a forest, and stage
 * 4 and a second checkpoint follow. Then every procedure usage is mapped against that forest,
 * stage 5 is reported, and the usages are returned paired with the forest.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Serilog;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Prism.Reporting;

public static partial class OnPremUsagesReport
{
    [Serializable]
    public sealed partial class Options
    {
        /// <summary>
        /// Fields are internal so code in this assembly can set them, while other callers read them
        /// only through the getter-only properties below. DebuggerBrowsable Never hides each field
        /// so the debugger shows it only once, through its property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ICodeGraphService CodeGraph;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal WorkspaceSymbolIndex Symbols3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<Unit, Stream> OpenStream2;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpAsync<Unit> SuspendResume3;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IProgress<ProgressInfo> ProgressSink;

        /// <summary>
        /// LogSink has no public property, so the logger is reachable only from inside this
        /// assembly.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ILogger LogSink;

        public ICodeGraphService Service => CodeGraph;

        public WorkspaceSymbolIndex Symbols => Symbols3;

        /// <summary>
        /// This is a function from unit to Stream rather than a Stream, so a stream is obtained
        /// only when someone invokes it, and it is whatever the supplied function returns.
        /// </summary>
        public FSharpFunc<Unit, Stream> OpenStream => OpenStream2;

        /// <summary>
        /// This is an async of unit rather than a flag, so it has an effect only when a caller
        /// awaits it.
        /// </summary>
        public FSharpAsync<Unit> SuspendResume => SuspendResume3;

        public IProgress<ProgressInfo> Progress => ProgressSink;
    }

    internal sealed partial class ProcedureIdEnumerator : GeneratedSequenceBase<int>
    {
        /// <summary>
        /// A state machine for a two-item sequence. State 0, or any unknown value, yields
        /// Procedure.Usage and moves to 1. State 1 yields Procedure.Declaration and moves to 2.
        /// State 2 moves to 3 and ends, and state 3 stays ended. Returning 1 means current holds a
        /// new item, and returning 0 means the sequence is finished. Traced from a fresh
        /// enumerator, it gives Usage, then Declaration, then the end.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<int> next)
        {
            switch (ProgramCounter)
            {
                case 1:
                    ProgramCounter = 2;
                    current = Procedure.Declaration;
                    return 1;
                case 2:
                    ProgramCounter = 3;
                    break;
                case 3:
                    break;
                default:
                    ProgramCounter = 1;
                    current = Procedure.Usage;
                    return 1;
            }
            // Reached from states 2 and 3. Resetting current to 0 means LastGenerated stops
            // reporting Declaration once the sequence has ended.
            current = 0;
            return 0;
        }

        /// <summary>
        /// Jumps straight to the finished state, so any later GenerateNext returns 0 and yields
        /// nothing more.
        /// </summary>
        public override void Close()
        {
            ProgramCounter = 3;
        }

        public override bool CheckClose
        {
            get
            {
                // Every arm returns false, whatever the state, so this enumerator never reports
                // that a close is needed.
                return ProgramCounter switch
                {
                    2 or 3 or 1 => false,
                    _ => false,
                };
            }
        }

        public override int LastGenerated
        {
            [DebuggerNonUserCode]
            get
            {
                // Meaningful only after GenerateNext has returned 1; before the first item and
                // after the end it reads 0.
                return current;
            }
        }

        [DebuggerNonUserCode]
        public override IEnumerator<int> GetFreshEnumerator()
        {
            // Passes the same Procedure with the other two arguments zero, which the default arm
            // of GenerateNext treats as the start. Each fresh enumerator therefore yields both
            // items again, whatever this one's progress.
            return new ProcedureIdEnumerator(Procedure, 0, 0);
        }
    }

    /// <summary>
    /// The continuation that runs once ContextualizeBindStep's computation has finished. It reports
    /// stage 3 and then hands off to ContextualizeBindAll, passing its six captured fields on
    /// unchanged.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeAsyncStart
        : FSharpFunc<Unit, FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>>
    {
        public ICodeGraphService service;

        public FSharpAsync<Unit> suspendResume;

        public CancellationToken cancellationToken;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        /// <summary>
        /// The source of node IDs that NodePathsAsyncStep passes to ContextualizeNodesAsync; this
        /// chain reads from it and never writes to it.
        /// </summary>
        public Channel<int> nodeIdChannel;

        [DebuggerNonUserCode]
        internal ContextualizeAsyncStart(
            ICodeGraphService service,
            FSharpAsync<Unit> suspendResume,
            CancellationToken cancellationToken,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Channel<int> nodeIdChannel)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
            this.nodeIdChannel = nodeIdChannel;
        }

        public override FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> Invoke(
            Unit _arg6)
        {
            // Stage 3 is reported eagerly when this function is invoked, before the async built
            // below starts its first checkpoint.
            progress.GoTo(3u, "Contextualizing OnPrem usages");
            return AsyncPrimitives.MakeAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>(
                new ContextualizeBindAll(
                    service,
                    suspendResume,
                    cancellationToken,
                    progress,
                    usages,
                    nodeIdChannel));
        }
    }

    /// <summary>
    /// The outermost step. It awaits computation, discards its unit result, and only then runs
    /// ContextualizeAsyncStart, so stage 3 cannot be reported before computation completes. If
    /// computation throws or is cancelled, Bind passes that on and none of the later steps run.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeBindStep
        : FSharpFunc<AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>,
            AsyncReturn>
    {
        public ICodeGraphService service;

        public FSharpAsync<Unit> suspendResume;

        public CancellationToken cancellationToken;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        public Channel<int> nodeIdChannel;

        /// <summary>
        /// The prior work that must finish before contextualization starts; only this step holds
        /// it, and it is not passed further down the chain.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation;

        [DebuggerNonUserCode]
        internal ContextualizeBindStep(
            ICodeGraphService service,
            FSharpAsync<Unit> suspendResume,
            CancellationToken cancellationToken,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Channel<int> nodeIdChannel,
            FSharpAsync<Unit> computation)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
            this.nodeIdChannel = nodeIdChannel;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> ctxt)
        {
            // Bind starts computation on the same activation and calls ContextualizeAsyncStart
            // with its unit result.
            return AsyncPrimitives.Bind<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>, Unit>(
                ctxt,
                computation,
                new ContextualizeAsyncStart(
                    service,
                    suspendResume,
                    cancellationToken,
                    progress,
                    usages,
                    nodeIdChannel));
        }
    }

    /// <summary>
    /// The first checkpoint. It awaits suspendResume before any node ID is read from the channel,
    /// then continues with NodePathsAsyncStep using the same captured values.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeBindAll
        : FSharpFunc<AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>,
            AsyncReturn>
    {
        public ICodeGraphService service;

        public FSharpAsync<Unit> suspendResume;

        public CancellationToken cancellationToken;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        public Channel<int> nodeIdChannel;

        [DebuggerNonUserCode]
        internal ContextualizeBindAll(
            ICodeGraphService service,
            FSharpAsync<Unit> suspendResume,
            CancellationToken cancellationToken,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Channel<int> nodeIdChannel)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
            this.nodeIdChannel = nodeIdChannel;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> ctxt)
        {
            return AsyncPrimitives.Bind<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>, Unit>(
                ctxt,
                suspendResume,
                new NodePathsAsyncStep(
                    service,
                    suspendResume,
                    cancellationToken,
                    progress,
                    usages,
                    nodeIdChannel));
        }
    }

    /// <summary>
    /// Sets up the graph query. This is the last step that needs the service, the cancellation
    /// token and the channel; the steps after it capture only suspendResume, progress, usages and
    /// later the forest.
    /// </summary>
    [Serializable]
    internal sealed class NodePathsAsyncStep
        : FSharpFunc<Unit, FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>>
    {
        public ICodeGraphService service;

        public FSharpAsync<Unit> suspendResume;

        public CancellationToken cancellationToken;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        public Channel<int> nodeIdChannel;

        [DebuggerNonUserCode]
        internal NodePathsAsyncStep(
            ICodeGraphService service,
            FSharpAsync<Unit> suspendResume,
            CancellationToken cancellationToken,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Channel<int> nodeIdChannel)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
            this.nodeIdChannel = nodeIdChannel;
        }

        public override FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> Invoke(
            Unit _arg7)
        {
            // The service is called here with the channel's reader wrapped as a data stream and
            // with the run's cancellation token. toBlockAsync turns the result into an async that
            // yields one ImmutableArray of node paths. F# asyncs are cold, so that async runs only
            // when ProjectBindStep binds it.
            FSharpAsync<ImmutableArray<GraphNodePath>> computation =
                ChannelReader.toBlockAsync(service.ContextualizeNodesAsync(
                    DataStream<int>.Of(nodeIdChannel.Reader),
                    FSharpOption<CancellationToken>.Some(cancellationToken)));
            return AsyncPrimitives.MakeAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>(
                new ProjectBindStep(suspendResume, progress, usages, computation));
        }
    }

    /// <summary>
    /// Runs the node-path async and passes the array it produces to ProjectForestStep, carrying
    /// along the three values the remaining steps need.
    /// </summary>
    [Serializable]
    internal sealed class ProjectBindStep
        : FSharpFunc<AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>,
            AsyncReturn>
    {
        public FSharpAsync<Unit> suspendResume;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ImmutableArray<GraphNodePath>> computation;

        [DebuggerNonUserCode]
        internal ProjectBindStep(
            FSharpAsync<Unit> suspendResume,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            FSharpAsync<ImmutableArray<GraphNodePath>> computation)
        {
            this.suspendResume = suspendResume;
            this.progress = progress;
            this.usages = usages;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> ctxt)
        {
            return AsyncPrimitives
                .Bind<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>,
                    ImmutableArray<GraphNodePath>>(
                        ctxt,
                        computation,
                        new ProjectForestStep(suspendResume, progress, usages));
        }
    }

    /// <summary>
    /// Turns the gathered node paths into one forest, then moves progress to stage 4 before the
    /// second checkpoint.
    /// </summary>
    [Serializable]
    internal sealed class ProjectForestStep
        : FSharpFunc<ImmutableArray<GraphNodePath>,
            FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>>
    {
        public FSharpAsync<Unit> suspendResume;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        [DebuggerNonUserCode]
        internal ProjectForestStep(
            FSharpAsync<Unit> suspendResume,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages)
        {
            this.suspendResume = suspendResume;
            this.progress = progress;
            this.usages = usages;
        }

        public override FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> Invoke(
            ImmutableArray<GraphNodePath> nodePaths)
        {
            // ImmutableArray is a struct, so this conversion boxes it to fit toForest's sequence
            // parameter.
            IEnumerable<GraphNodePath> source = nodePaths;
            // The forest is built synchronously inside this function, before stage 4 is reported,
            // so time spent merging paths still shows as stage 3.
            Forest<int, GraphNode> forest = GraphNodePaths.toForest(source);
            progress.GoTo(4u, "Projecting OnPrem usages");
            return AsyncPrimitives.MakeAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>(
                new ProjectAsyncStep(suspendResume, progress, usages, forest));
        }
    }

    /// <summary>
    /// The second checkpoint. It awaits suspendResume after the forest is built and before any
    /// usage is mapped.
    /// </summary>
    [Serializable]
    internal sealed class ProjectAsyncStep
        : FSharpFunc<AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>,
            AsyncReturn>
    {
        public FSharpAsync<Unit> suspendResume;

        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        public Forest<int, GraphNode> forest;

        [DebuggerNonUserCode]
        internal ProjectAsyncStep(
            FSharpAsync<Unit> suspendResume,
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Forest<int, GraphNode> forest)
        {
            this.suspendResume = suspendResume;
            this.progress = progress;
            this.usages = usages;
            this.forest = forest;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> ctxt)
        {
            // Bind waits for suspendResume to finish before CompleteUsagesStep runs, so a
            // suspension here delays the mapping and stage 5.
            return AsyncPrimitives.Bind<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>, Unit>(
                ctxt,
                suspendResume,
                new CompleteUsagesStep(progress, usages, forest));
        }
    }

    /// <summary>
    /// Maps every usage against the forest, reports completion, and wraps the pair as an
    /// already-finished async.
    /// </summary>
    [Serializable]
    internal sealed class CompleteUsagesStep
        : FSharpFunc<Unit, FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>>
    {
        public ObservableProgressInfo progress;

        public ImmutableArray<OnPremProcedureUsage> usages;

        public Forest<int, GraphNode> forest;

        [DebuggerNonUserCode]
        internal CompleteUsagesStep(
            ObservableProgressInfo progress,
            ImmutableArray<OnPremProcedureUsage> usages,
            Forest<int, GraphNode> forest)
        {
            this.progress = progress;
            this.usages = usages;
            this.forest = forest;
        }

        public override FSharpAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> Invoke(
            Unit _arg9)
        {
            // One UsageContextualizer sharing the forest converts each usage. SeqModule.Map is
            // lazy, so the mapping actually runs inside CreateRange. The result keeps the order
            // and count of usages; for example, three usages give three contextualized usages in
            // the same order, and an empty array gives an empty one.
            ImmutableArray<ContextualizedGraphUsage> value =
                ImmutableArray.CreateRange<ContextualizedGraphUsage>(
                    SeqModule.Map<OnPremProcedureUsage, ContextualizedGraphUsage>(
                        new UsageContextualizer(forest),
                        usages));
            // Stage 5 is reported only after every usage has been mapped, so an exception thrown
            // during mapping leaves progress at stage 4.
            progress.GoTo(5u, "Completed");
            // The forest is returned next to the usages, so callers receive exactly the forest
            // those usages were mapped against.
            Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>> result =
                new Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>(value, forest);
            return AsyncPrimitives.MakeAsync<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>(
                new ResultReturnStep(result));
        }
    }

    /// <summary>
    /// The final continuation. It hands the precomputed tuple to the activation's success
    /// continuation and does no further async work.
    /// </summary>
    [Serializable]
    internal sealed class ResultReturnStep
        : FSharpFunc<AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>,
            AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>> value;

        [DebuggerNonUserCode]
        internal ResultReturnStep(
            Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(
            AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>> ctxt)
        {
            return AsyncActivation<Tuple<ImmutableArray<ContextualizedGraphUsage>, Forest<int, GraphNode>>>
                .Success(ctxt, value);
        }
    }

    [Serializable]
    internal sealed partial class UsageContextualizer
        : FSharpFunc<OnPremProcedureUsage, ContextualizedGraphUsage>
    {
        /// <summary>
        /// The forest every usage is resolved against; a single instance serves all usages in one
        /// mapping.
        /// </summary>
        public Forest<int, GraphNode> forest;

        [DebuggerNonUserCode]
        internal UsageContextualizer(Forest<int, GraphNode> forest)
        {
            this.forest = forest;
        }
    }
}
