/*
 * Supplies the function objects and resumable-code steps for two cancellable tasks: one builds a
 * lookup from node id to a short URI string, the other a lookup from node id to a label with an
 * optional int. PathsAwaitMachine gets an awaiter for graph node paths using the state machine's
 * cancellation token. If the awaiter is already done it continues at once; otherwise it parks the
 * awaiter and a PathsAwaitStep on the machine's resumption info.
 * NodeIdentitiesResumptionInfo.MoveNext later runs that stored step and hands the outcome to the
 * async method builder. PathToUriMapper and PathLookupById turn paths into id/URI pairs and answer
 * lookups from a map, and the small step classes write the machine's final result.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.ModelContextProtocol.Tools;

using PathLookupData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<string>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<string>>>>;
using PathLookupStateMachine = ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<string>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<string>>>>>;
using PathLookupCode = ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<string>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<string>>>>, FSharpFunc<int, FSharpOption<string>>>;
using PathLookupResumption = ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<string>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<string>>>>>;
using NodeLabelLookup = FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>;
using NodeLabelData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>>;
using NodeLabelStateMachine = ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>>>;
using NodeLabelCode = ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>>, FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>;
using NodeLabelResumption = ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<Tuple<NodeLabel, FSharpValueOption<int>>>>>>>;

public static partial class InsightMcpData
{
    /// <summary>
    /// Resumption step for the URI-lookup machine, run once the paths awaiter has finished. It
    /// returns true when the continuation ran to the end and false when the continuation suspended
    /// again.
    /// </summary>
    internal sealed class PathsAwaitStep
    {
        public FSharpFunc<ImmutableArray<GraphNodePath>, PathLookupCode> continuation;
        public FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter;

        public PathsAwaitStep(FSharpFunc<ImmutableArray<GraphNodePath>, PathLookupCode> continuation, FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref PathLookupStateMachine sm)
        {
            // TaskAwaiter.GetResult rethrows the task's exception, or raises cancellation, if the
            // path task faulted or was cancelled.
            ImmutableArray<GraphNodePath> paths = awaiter.contents.GetResult();
            // The continuation turns the paths into further resumable code, which runs on the same
            // machine so its result and suspension state stay on one instance.
            return continuation.Invoke(paths).Invoke(ref sm);
        }
    }

    internal sealed class PathsAwaitMachine
    {
        public FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter;
        public FSharpFunc<ImmutableArray<GraphNodePath>, PathLookupCode> continuation;

        public PathsAwaitMachine(FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter, FSharpFunc<ImmutableArray<GraphNodePath>, PathLookupCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        /// <summary>
        /// Starts the path computation and either continues synchronously or suspends the machine
        /// until the awaiter completes.
        /// </summary>
        internal bool Invoke(ref PathLookupStateMachine sm)
        {
            // Cancellation is checked before any work starts, so a token that is already cancelled
            // never calls getAwaiter.
            sm.Data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter is boxed in a ref cell so that the step created next reads the same
            // awaiter instance that is checked and stored here.
            var awaiterRef = new FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            var resume = new PathLookupResumption(new PathsAwaitStep(continuation, awaiterRef).Invoke);
            // Fast path: a completed awaiter is consumed on the current call without scheduling
            // anything.
            if (awaiterRef.contents.IsCompleted)
            {
                return resume.Invoke(ref sm);
            }
            // MoveNext reads ResumptionData back as ICriticalNotifyCompletion and registers the
            // machine with the builder. The next MoveNext then invokes this stored ResumptionFunc.
            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiterRef.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resume;
            // False tells the caller the machine has suspended rather than finished.
            return false;
        }
    }

    internal sealed class AsyncPathsAwaiterFunc : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>>
    {
        public FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation;

        internal AsyncPathsAwaiterFunc(FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<ImmutableArray<GraphNodePath>> Invoke(CancellationToken ct)
        {
            // StartImmediateAsTask runs the F# async on the calling thread up to its first
            // asynchronous point and passes the token, so the async observes the same
            // cancellation.
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    internal sealed class PathToUriMapper : FSharpFunc<GraphNodePath, FSharpOption<Tuple<int, string>>>
    {
        public WorkspaceSymbolIndex symbols;
        public WorkspaceCodeGraphIndex graphIndex;

        internal PathToUriMapper(WorkspaceSymbolIndex symbols, WorkspaceCodeGraphIndex graphIndex)
        {
            this.symbols = symbols;
            this.graphIndex = graphIndex;
        }

        /// <summary>
        /// Maps a path to its bottom node id paired with the short form of the path's converted
        /// URI.
        /// </summary>
        public override FSharpOption<Tuple<int, string>> Invoke(GraphNodePath path)
        {
            // The id is computed outside the try block, so a failure here propagates instead of
            // becoming None.
            int id = GraphNodePathModule.bottomId(path);
            try
            {
                var prismPath = GraphNodePathHelper.convertGraphNodePathToPrismPath(path, graphIndex, symbols);
                return FSharpOption<Tuple<int, string>>.Some(new Tuple<int, string>(id, prismPath.Short.ToUriString(false)));
            }
            catch (Exception)
            {
                // Null is the F# None value, so any exception during conversion or URI formatting
                // drops this path and the error is not raised.
                return null;
            }
        }
    }

    internal sealed class PathLookupById : FSharpFunc<int, FSharpOption<string>>
    {
        public FSharpMap<int, string> pathByNodeId;

        internal PathLookupById(FSharpMap<int, string> pathByNodeId)
        {
            this.pathByNodeId = pathByNodeId;
        }

        public override FSharpOption<string> Invoke(int mcpNodeId)
        {
            // TryFind yields None for ids absent from the map rather than throwing.
            return MapModule.TryFind(mcpNodeId, pathByNodeId);
        }
    }

    internal sealed class GeneratorStepRunner
    {
        public FSharpFunc<Unit, NodeLabelCode> generator;

        public GeneratorStepRunner(FSharpFunc<Unit, NodeLabelCode> generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// Null stands for the unit argument. The generator builds the body code lazily, and that
        /// code then runs against the machine.
        /// </summary>
        internal bool Invoke(ref NodeLabelStateMachine sm)
        {
            return generator.Invoke(null).Invoke(ref sm);
        }
    }

    internal sealed partial class NodeIdentitiesResumptionInfo : ResumptionDynamicInfo<NodeLabelData>
    {
        public NodeLabelResumption initialResumptionFunc;

        /// <summary>
        /// Drives one step of the node-label machine. A true result completes the builder with
        /// sm.Data.Result. A false result with a stored awaiter schedules the next MoveNext. A
        /// false result with no stored awaiter schedules nothing.
        /// </summary>
        public override void MoveNext(ref NodeLabelStateMachine sm)
        {
            Exception error = null;
            try
            {
                // Cleared before each step so that an awaiter left over from an earlier suspension
                // is not registered again.
                sm.ResumptionDynamicInfo.ResumptionData = null;
                if (ResumptionFunc.Invoke(ref sm))
                {
                    sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                }
                else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                {
                    sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
                }
            }
            catch (Exception ex)
            {
                error = ex;
            }
            // The exception is reported through the builder after the try block, so the task
            // faults instead of the exception escaping MoveNext.
            if (error != null)
            {
                sm.Data.MethodBuilder.SetException(error);
            }
        }

        public override void SetStateMachine(ref NodeLabelStateMachine sm, IAsyncStateMachine state)
        {
            // Forwards the boxed machine to the builder, as IAsyncStateMachine requires.
            sm.Data.MethodBuilder.SetStateMachine(state);
        }
    }

    internal sealed partial class NodeIdentitiesBodyFactory : FSharpFunc<Unit, NodeLabelCode>
    {
        /// <summary>
        /// Captured inputs for the node-identities body: the graph service, the set of node ids to
        /// resolve and the token to honour.
        /// </summary>
        public ICodeGraphService graphService;
        public FSharpSet<int> allMcpNodeIds;
        public CancellationToken ct;

        internal NodeIdentitiesBodyFactory(ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct)
        {
            this.graphService = graphService;
            this.allMcpNodeIds = allMcpNodeIds;
            this.ct = ct;
        }
    }

    /// <summary>
    /// Lookup that answers None for every id. One shared instance exists per closed type T.
    /// </summary>
    internal sealed class NoneOptionFunc<T> : FSharpFunc<int, FSharpOption<T>>
    {
        internal NoneOptionFunc()
        {
        }

        public override FSharpOption<T> Invoke(int _arg1)
        {
            return null;
        }

        internal static readonly NoneOptionFunc<T> Instance = new NoneOptionFunc<T>();
    }

    internal static class ZeroResultStep
    {
        internal static bool Invoke(ref NodeLabelStateMachine sm)
        {
            // Completes the machine at once with the lookup from EmptyTupleLookup. Returning true
            // marks the step as finished.
            sm.Data.Result = EmptyTupleLookup<Tuple<NodeLabel, FSharpValueOption<int>>>();
            return true;
        }
    }

    internal sealed class IdentityIdFunc : FSharpFunc<int, int>
    {
        internal IdentityIdFunc()
        {
        }

        /// <summary>
        /// Returns its argument unchanged, for callers that need an int-to-int function value.
        /// </summary>
        public override int Invoke(int id)
        {
            return id;
        }

        internal static readonly IdentityIdFunc Instance = new IdentityIdFunc();
    }

    internal sealed class NodeIdValidator : FSharpFunc<int, bool>
    {
        public ICodeGraphService graphService;

        internal NodeIdValidator(ICodeGraphService graphService)
        {
            this.graphService = graphService;
        }

        public override bool Invoke(int id)
        {
            // Validity is decided entirely by PrismToolServiceHelper.isValidNodeId against the
            // captured graph service.
            return PrismToolServiceHelper.isValidNodeId(graphService, id);
        }
    }

    internal static class DefaultResultStep
    {
        internal static bool Invoke(ref NodeLabelStateMachine sm)
        {
            // Sets the same result as ZeroResultStep and completes synchronously.
            sm.Data.Result = EmptyTupleLookup<Tuple<NodeLabel, FSharpValueOption<int>>>();
            return true;
        }
    }

    internal sealed class ValueResultStep2
    {
        public NodeLabelLookup value;

        public ValueResultStep2(NodeLabelLookup value)
        {
            this.value = value;
        }

        /// <summary>
        /// Completes the machine with a lookup that was already built, with no further awaiting.
        /// </summary>
        internal bool Invoke(ref NodeLabelStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    internal sealed partial class NodeLabelLookupFactory : FSharpFunc<ImmutableArray<GraphNodePath>, NodeLabelCode>
    {
        /// <summary>
        /// Graph index used when turning the awaited node paths into the label lookup.
        /// </summary>
        public WorkspaceCodeGraphIndex graphIndex;
    }
}
