/*
 * Runs an asynchronous search for OnPrem usages as a chain of function objects. Each object
 * captures the service, the pause hook and progress state, and builds the next one. The search
 * starts a trace activity, reads the ambient cancellation token, reports step 0 of 5 and awaits
 * suspendResume. It then collects every procedure usage into one array, reports step 2, awaits
 * suspendResume again, and hands the distinct ids from those usages, queued for an unbounded
 * channel, to ContextualizeBindStep. Because each step constructs its successor, the stage order
 * is fixed. FlatGraphNode's equality members compare nodes field by field.
 */
namespace Vallavan.Prism.Reporting;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using System.Threading.Channels;
using Basis;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

using Graph;
using Syntax;

using FindResult = System.Tuple<System.Collections.Immutable.ImmutableArray<Vallavan.Prism.Reporting.OnPremUsagesReport.ContextualizedGraphUsage>, Vallavan.Basis.Forest<int, Vallavan.Graph.GraphNode>>;
using String = System.String;
using Channel = System.Threading.Channels.Channel;

public static partial class OnPremUsagesReport
{
    internal sealed partial class FlatGraphNode : IEquatable<FlatGraphNode>, IStructuralEquatable, IComparable<FlatGraphNode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Plain hashing goes through the comparer-taking overload with F#'s generic equality
        /// comparer, so ordinary and structural hashing share one route.
        /// </summary>
        public sealed override int GetHashCode() =>
            GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Structural equality checks Index first, then Identifier through the supplied comparer,
        /// then Name, FilePath and Container with ordinal string equality, then ObjectTypeValue.
        /// Only when all of these match does FlatNodeEqualsWith decide the result. The first
        /// mismatch returns false at once, so the cheap integer test screens most pairs before any
        /// string is compared.
        /// </summary>
        internal bool Equals(FlatGraphNode obj, System.Collections.IEqualityComparer comp)
        {
            if (this is null)
                return (obj is null);
            else
                if (obj is null)
                    return false;
                else
                    if (this.Index == obj.Index)
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Guid>(comp, this.Identifier, obj.Identifier))
                            if (String.Equals(this.Name, obj.Name))
                                if (String.Equals(this.FilePath, obj.FilePath))
                                    if (String.Equals(this.Container, obj.Container))
                                        if (this.ObjectTypeValue == obj.ObjectTypeValue)
                                            return OnPremUsagesReport.FlatNodeEqualsWith(this, obj, comp, null);
                                        else
                                            return false;
                                    else
                                        return false;
                                else
                                    return false;
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
        }
        /// <summary>
        /// In the untyped structural overload, any argument that is not a FlatGraphNode, null
        /// included, is unequal.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp) =>
            obj is FlatGraphNode node && this.Equals(node, comp);
        /// <summary>
        /// The IEquatable path uses no external comparer. It compares Index, then Identifier with
        /// F#'s ER equality, then Name with ordinal equality, and then returns FlatNodeEquals'
        /// verdict.
        /// </summary>
        public bool Equals(FlatGraphNode obj)
        {
            if (this is null)
                return (obj is null);
            else
                if (obj is null)
                    return false;
                else
                    if (this.Index == obj.Index)
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Guid>(this.Identifier, obj.Identifier))
                            if (String.Equals(this.Name, obj.Name))
                                return OnPremUsagesReport.FlatNodeEquals(this, obj, null);
                            else
                                return false;
                        else
                            return false;
                    else
                        return false;
        }
        /// <summary>
        /// In the Object.Equals override, null or any non-FlatGraphNode argument gives false; every
        /// other argument goes to the typed overload.
        /// </summary>
        public sealed override bool Equals(object obj) =>
            obj is FlatGraphNode node && this.Equals(node);

    }

    /// <summary>
    /// Entry point of the chain. Invoking it with unit yields the whole search as an F# async whose
    /// FindResult pairs an array of contextualized usages with a forest of graph nodes keyed by
    /// int.
    /// </summary>
    [Serializable]
    internal sealed class FindClosure : FSharpFunc<Unit, FSharpAsync<FindResult>>
    {
        /// <summary>
        /// These three fields are copied unchanged into every later step, which is how the service,
        /// the raw progress sink and the pause hook reach the end of the chain.
        /// </summary>
        public ICodeGraphService service;
        public IProgress<ProgressInfo> progress;
        public FSharpAsync<Unit> suspendResume;

        internal FindClosure(ICodeGraphService service, IProgress<ProgressInfo> progress, FSharpAsync<Unit> suspendResume)
        {
            this.service = service;
            this.progress = progress;
            this.suspendResume = suspendResume;
        }

        /// <summary>
        /// Opens a "FindAsync" trace activity before any work starts. Using binds the activity to
        /// the async's lifetime, so it is disposed whether the search completes, throws or is
        /// cancelled.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(Unit unitVar)
        {
            ATrace trace = OnPremUsagesReport.trace;
            Activity activity = trace.Info("FindAsync");
            return DefaultAsyncBuilder.Using<Activity, FindResult>(
                activity,
                new FindUsagesTracedStep(service, progress, suspendResume)
                );
        }
    }

    [Serializable]
    internal sealed class FindUsagesTracedStep : FSharpFunc<Activity, FSharpAsync<FindResult>>
    {
        public ICodeGraphService service;
        public IProgress<ProgressInfo> progress;
        public FSharpAsync<Unit> suspendResume;

        internal FindUsagesTracedStep(ICodeGraphService service, IProgress<ProgressInfo> progress, FSharpAsync<Unit> suspendResume)
        {
            this.service = service;
            this.progress = progress;
            this.suspendResume = suspendResume;
        }

        /// <summary>
        /// The activity argument is not used here. This step exists to obtain the workflow's
        /// cancellation token.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(Activity _arg1)
        {
            // FSharpAsync.CancellationToken is itself an async computation, so it cannot be read
            // directly. It has to be bound, which AwaitCancellationToken does, and it yields the
            // token the workflow was started with.
            FSharpAsync<CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<FindResult>(
                new AwaitCancellationToken(service, progress, suspendResume, cancellationToken));
        }
    }

    [Serializable]
    internal sealed class FindUsagesProgressStep : FSharpFunc<CancellationToken, FSharpAsync<FindResult>>
    {
        public ICodeGraphService service;
        public IProgress<ProgressInfo> progress;
        public FSharpAsync<Unit> suspendResume;

        internal FindUsagesProgressStep(ICodeGraphService service, IProgress<ProgressInfo> progress, FSharpAsync<Unit> suspendResume)
        {
            this.service = service;
            this.progress = progress;
            this.suspendResume = suspendResume;
        }

        /// <summary>
        /// Receives the resolved token. It wraps the raw progress sink in an ObservableProgressInfo
        /// with a total of five and reports step 0 before anything is awaited, so the caller sees
        /// the search begin even if it is then held at the first pause.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(CancellationToken cancellationToken)
        {
            ObservableProgressInfo observableProgress = new ObservableProgressInfo
            {
                Progress = progress,
                Total = FSharpValueOption<uint>.NewValueSome((uint)5)
            };

            observableProgress.GoTo((uint)0, "Finding OnPrem usages");

            return AsyncPrimitives.MakeAsync<FindResult>(
                new BindSuspendResume(service, suspendResume, cancellationToken, observableProgress));
        }
    }

    [Serializable]
    internal sealed class AwaitCancellationToken : FSharpFunc<AsyncActivation<FindResult>, AsyncReturn>
    {
        public ICodeGraphService service;
        public IProgress<ProgressInfo> progress;
        public FSharpAsync<Unit> suspendResume;
        public FSharpAsync<CancellationToken> computation;

        internal AwaitCancellationToken(ICodeGraphService service, IProgress<ProgressInfo> progress, FSharpAsync<Unit> suspendResume, FSharpAsync<CancellationToken> computation)
        {
            this.service = service;
            this.progress = progress;
            this.suspendResume = suspendResume;
            this.computation = computation;
        }

        /// <summary>
        /// Binds the token computation and continues with FindUsagesProgressStep. MakeAsync in the
        /// traced step wraps this body so it runs in the caller's activation context.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FindResult> ctxt) =>
            AsyncPrimitives.Bind<FindResult, CancellationToken>(ctxt, computation,
                new FindUsagesProgressStep(service, progress, suspendResume));
    }

    [Serializable]
    internal sealed class FetchOnPremProcedureUsages : FSharpFunc<Unit, FSharpAsync<FindResult>>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;

        internal FetchOnPremProcedureUsages(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
        }

        /// <summary>
        /// The service is queried with the token as soon as this step runs.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(Unit _arg3)
        {
            // toBlockAsync turns the service's stream into one async that finishes with a single
            // ImmutableArray. Nothing later sees a usage until the whole stream has been
            // collected, and that wait happens in BindProcedureUsages.
            FSharpAsync<ImmutableArray<OnPremProcedureUsage>> usages = Basis.ChannelReader.toBlockAsync<OnPremProcedureUsage>(
                service.FindOnPremProcedureUsages(FSharpOption<CancellationToken>.Some(cancellationToken)));
            return AsyncPrimitives.MakeAsync<FindResult>(
                new BindProcedureUsages(service, suspendResume, cancellationToken, progress, usages));
        }
    }

    [Serializable]
    internal sealed class ParseOnPremUsages : FSharpFunc<ImmutableArray<OnPremProcedureUsage>, FSharpAsync<FindResult>>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;

        internal ParseOnPremUsages(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
        }

        /// <summary>
        /// Runs once the full usage array is available. It jumps the progress reporter straight to
        /// step 2; this chain reports no step 1.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(ImmutableArray<OnPremProcedureUsage> usages)
        {
            progress.GoTo((uint)2, "Parsing OnPrem usages");

            return AsyncPrimitives.MakeAsync<FindResult>(
                new BindStreamedProcedureIds(service, suspendResume, cancellationToken, progress, usages));
        }
    }

    [Serializable]
    internal sealed class BindProcedureUsages : FSharpFunc<AsyncActivation<FindResult>, AsyncReturn>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;
        public FSharpAsync<ImmutableArray<OnPremProcedureUsage>> computation;

        internal BindProcedureUsages(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress, FSharpAsync<ImmutableArray<OnPremProcedureUsage>> computation)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.computation = computation;
        }

        /// <summary>
        /// Awaits the collected usages and passes the finished array to ParseOnPremUsages, keeping
        /// the token and progress reporter with it.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FindResult> ctxt) =>
            AsyncPrimitives.Bind<FindResult, ImmutableArray<OnPremProcedureUsage>>(ctxt, computation,
                new ParseOnPremUsages(service, suspendResume, cancellationToken, progress));
    }

    [Serializable]
    internal sealed class BindSuspendResume : FSharpFunc<AsyncActivation<FindResult>, AsyncReturn>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;

        internal BindSuspendResume(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
        }

        /// <summary>
        /// This is the first pause point. The suspendResume computation must complete before the
        /// service is queried, so a caller holding the hook stops the search before any data is
        /// fetched.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FindResult> ctxt) =>
            AsyncPrimitives.Bind<FindResult, Unit>(ctxt, suspendResume,
                new FetchOnPremProcedureUsages(service, suspendResume, cancellationToken, progress));
    }

    [Serializable]
    internal sealed class StreamProcedureIdsToChannel : FSharpFunc<Unit, FSharpAsync<FindResult>>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;
        public ImmutableArray<OnPremProcedureUsage> usages;

        internal StreamProcedureIdsToChannel(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress, ImmutableArray<OnPremProcedureUsage> usages)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
        }

        /// <summary>
        /// Builds the id list for the contextualizing stage that follows.
        /// </summary>
        public override FSharpAsync<FindResult> Invoke(Unit _arg5)
        {
            // Each usage is flattened to its ids through the shared selector. Distinct drops
            // repeats while keeping first-seen order, and the result is materialized once. For
            // example, usages yielding [3, 7] and [7, 9] give [3, 7, 9].
            ImmutableArray<int> graphIds = ImmutableArray.CreateRange(
                SeqModule.Distinct(SeqModule.Collect<OnPremProcedureUsage, IEnumerable<int>, int>(ProcedureUsageIdSelector.Instance, (IEnumerable<OnPremProcedureUsage>)usages)));

            // Being unbounded, the channel never makes the writer wait on a slow reader; every
            // distinct id can sit in the buffer at once.
            Channel<int> channel = Channel.CreateUnbounded<int>();

            IAsyncEnumerable<int> ids = global::FSharp.Control.AsyncSeq.ofSeq<int>(graphIds);
            ChannelWriter<int> writer = channel.Writer;

            // An F# async is cold, so this only describes the write of all ids followed by the
            // writer's completion step. Nothing is written until the next stage runs it.
            FSharpAsync<Unit> writeToChannelAsync =
                Basis.ChannelWriter.withCompletion<int>(writer, Basis.AsyncSeq.writeToChannel<int>(writer, ids));

            // The usages, the channel and the pending write are handed on together, so
            // ContextualizeBindStep decides when to start writing and when to read.
            return AsyncPrimitives.MakeAsync<FindResult>(
                new ContextualizeBindStep(service, suspendResume, cancellationToken, progress, usages, channel, writeToChannelAsync));
        }
    }

    [Serializable]
    internal sealed class BindStreamedProcedureIds : FSharpFunc<AsyncActivation<FindResult>, AsyncReturn>
    {
        public ICodeGraphService service;
        public FSharpAsync<Unit> suspendResume;
        public CancellationToken cancellationToken;
        public ObservableProgressInfo progress;
        public ImmutableArray<OnPremProcedureUsage> usages;

        internal BindStreamedProcedureIds(ICodeGraphService service, FSharpAsync<Unit> suspendResume, CancellationToken cancellationToken, ObservableProgressInfo progress, ImmutableArray<OnPremProcedureUsage> usages)
        {
            this.service = service;
            this.suspendResume = suspendResume;
            this.cancellationToken = cancellationToken;
            this.progress = progress;
            this.usages = usages;
        }

        /// <summary>
        /// This is the second pause point. suspendResume is rerun after the step-2 report and
        /// before the ids are gathered and queued, so the caller can hold the search between
        /// parsing and streaming as well.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<FindResult> ctxt) =>
            AsyncPrimitives.Bind<FindResult, Unit>(ctxt, suspendResume,
                new StreamProcedureIdsToChannel(service, suspendResume, cancellationToken, progress, usages));
    }

    /// <summary>
    /// The selector is stateless; StreamProcedureIdsToChannel reuses its single shared Instance for
    /// every usage.
    /// </summary>
    [Serializable]
    internal sealed class ProcedureUsageIdSelector : FSharpFunc<OnPremProcedureUsage, IEnumerable<int>>
    {
        internal ProcedureUsageIdSelector()
        {
        }

        /// <summary>
        /// Each call returns a new ProcedureIdEnumerator with both state fields at 0, so
        /// enumerating one usage never shares state with another, even through the same selector.
        /// </summary>
        public override IEnumerable<int> Invoke(OnPremProcedureUsage x) =>
            new ProcedureIdEnumerator(x, 0, 0);

        internal static readonly ProcedureUsageIdSelector Instance = new ProcedureUsageIdSelector();
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ProcedureIdEnumerator : GeneratedSequenceBase<int>
    {
        /// <summary>
        /// Procedure is the usage this enumerator works from. ProgramCounter and current are state
        /// fields of the GeneratedSequenceBase subclass, and the selector always starts both at 0.
        /// </summary>
        public OnPremProcedureUsage Procedure;
        public int ProgramCounter;
        public int current;

        public ProcedureIdEnumerator(OnPremProcedureUsage procedure, int programCounter, int current)
        {
            this.Procedure = procedure;
            this.ProgramCounter = programCounter;
            this.current = current;
        }
    }
}
