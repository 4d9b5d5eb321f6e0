/*
 * Builds the cancellable task steps that wait for an async list of graph node paths and turn it
 * into a lookup from node id to a label and an optional reverse-indexed object id, plus the driver
 * pieces for a similar namespace-name task. AwaiterStep checks cancellation, starts the async
 * through CancellableAwaiterFunc, and either continues inline or parks the awaiter and a
 * resumption in the state machine. AwaitContinuation later reads the paths and hands them to
 * NodeLabelLookupFactory, which calls BuildNodeLabelLookup. NodeLabelMapper and
 * ObjectNodeIdSelector derive each path's entry, and IdentityLookup answers queries from the
 * finished map.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using NodeIdentity = System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>;
using LabelLookupFunc = Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>;
using LabelTaskCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>>>,
    Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>>;
using LabelTaskMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>>>>;
using LabelTaskResumption = Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<System.Tuple<Vallavan.Graph.NodeLabel, Microsoft.FSharp.Core.FSharpValueOption<int>>>>>>>;
using PathsAwaiter = System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.GraphNodePath>>;
using NamespaceTaskData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
    Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>,
    System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>>;
using NamespaceTaskCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>>,
    Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>;
using NamespaceTaskMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>>>;
using NamespaceTaskResumption = Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<
    IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<
        Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>,
        System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpOption<Vallavan.Syntax.NamespaceName>>>>>;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static partial class InsightMcpData
    {
        internal sealed partial class NodeLabelLookupFactory : FSharpFunc<ImmutableArray<GraphNodePath>, LabelTaskCode>
        {
            /// <summary>
            /// The index is kept so the lookup can be built once the awaited paths arrive.
            /// </summary>
            internal NodeLabelLookupFactory(WorkspaceCodeGraphIndex graphIndex)
            {
                this.graphIndex = graphIndex;
            }

            /// <summary>
            /// Called with the awaited paths; builds the lookup and wraps it in a ValueResultStep2
            /// step as the next piece of resumable code, so no lookup exists before the paths are
            /// known.
            /// </summary>
            public override LabelTaskCode Invoke(ImmutableArray<GraphNodePath> paths)
            {
                LabelLookupFunc lookup = InsightMcpData.BuildNodeLabelLookup(graphIndex, paths);
                return new LabelTaskCode(new InsightMcpData.ValueResultStep2(lookup).Invoke);
            }
        }

        /// <summary>
        /// Resumption that runs after the paths awaiter has finished, either inline or after
        /// suspension.
        /// </summary>
        internal sealed class AwaitContinuation
        {
            public FSharpFunc<ImmutableArray<GraphNodePath>, LabelTaskCode> continuation;

            /// <summary>
            /// A ref cell, so the resumption reads the same awaiter that AwaiterStep stored when it
            /// started the async.
            /// </summary>
            public FSharpRef<PathsAwaiter> awaiter;

            public AwaitContinuation(FSharpFunc<ImmutableArray<GraphNodePath>, LabelTaskCode> continuation, FSharpRef<PathsAwaiter> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            /// <summary>
            /// GetResult rethrows any exception or cancellation from the finished task, so failures
            /// surface here instead of reaching the continuation. The bool from the continuation is
            /// passed through unchanged.
            /// </summary>
            internal bool Invoke(ref LabelTaskMachine sm)
            {
                ImmutableArray<GraphNodePath> paths = awaiter.Value.GetResult();
                return continuation.Invoke(paths).Invoke(ref sm);
            }
        }

        /// <summary>
        /// First step of the label task: starts the path computation with the machine's token and
        /// chains the continuation after it.
        /// </summary>
        internal sealed class AwaiterStep
        {
            public FSharpFunc<CancellationToken, PathsAwaiter> getAwaiter;

            public FSharpFunc<ImmutableArray<GraphNodePath>, LabelTaskCode> continuation;

            public AwaiterStep(FSharpFunc<CancellationToken, PathsAwaiter> getAwaiter, FSharpFunc<ImmutableArray<GraphNodePath>, LabelTaskCode> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref LabelTaskMachine sm)
            {
                // Checked before any work starts, so an already cancelled token throws without
                // launching the async computation.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                FSharpRef<PathsAwaiter> awaiterRef = new FSharpRef<PathsAwaiter>(getAwaiter.Invoke(sm.Data.CancellationToken));
                LabelTaskResumption resume = new LabelTaskResumption(new InsightMcpData.AwaitContinuation(continuation, awaiterRef).Invoke);
                // Fast path: a finished awaiter continues on the current stack with no suspension
                // or scheduling.
                if (awaiterRef.Value.IsCompleted)
                {
                    return resume.Invoke(ref sm);
                }
                // Suspend: the awaiter and resumption are stored, and false reports the step as
                // unfinished. In the namespace MoveNext below, false with an
                // ICriticalNotifyCompletion in ResumptionData leads to AwaitOnCompleted, and this
                // step keeps the same contract.
                sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiterRef.Value;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                return false;
            }
        }

        /// <summary>
        /// Adapts an F# async to a TaskAwaiter by starting it with the token the machine supplies.
        /// </summary>
        internal sealed class CancellableAwaiterFunc : FSharpFunc<CancellationToken, PathsAwaiter>
        {
            public FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation;

            internal CancellableAwaiterFunc(FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            public override PathsAwaiter Invoke(CancellationToken ct)
            {
                // StartImmediateAsTask runs the async's synchronous start on the calling thread
                // and ties it to the given token.
                return FSharpAsync.StartImmediateAsTask<ImmutableArray<GraphNodePath>>(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Maps one path to a keyed entry: the bottom node id paired with the bottom node's label
        /// and an optional reverse-indexed object id.
        /// </summary>
        internal sealed class NodeLabelMapper : FSharpFunc<GraphNodePath, FSharpOption<Tuple<int, NodeIdentity>>>
        {
            public WorkspaceCodeGraphIndex graphIndex;

            internal NodeLabelMapper(WorkspaceCodeGraphIndex graphIndex)
            {
                this.graphIndex = graphIndex;
            }

            public override FSharpOption<Tuple<int, NodeIdentity>> Invoke(GraphNodePath path)
            {
                // The key comes from bottomId, not from the Object node chosen below.
                int nodeId = GraphNodePathModule.bottomId(path);
                IEnumerable<GraphNode> nodes = GraphNodePathModule.bottomUp(path);
                FSharpOption<GraphNode> head = SeqModule.TryHead<GraphNode>(nodes);
                // A null option is F# None, so a path with no nodes yields no entry rather than
                // throwing.
                if (head == null)
                {
                    return null;
                }
                GraphNode bottom = head.Value;
                // TryPick returns the first Object node in bottom-up order, so the nearest Object
                // above the bottom wins.
                FSharpOption<int> objectNodeId = SeqModule.TryPick<GraphNode, int>(InsightMcpData.ObjectNodeIdSelector.Instance, nodes);
                // Stays ValueNone when there is no Object node or the reverse index has no entry
                // for it. For example, an Object with id 7 that ReverseObjectIndex maps to 42
                // gives ValueSome 42.
                FSharpValueOption<int> mappedId = FSharpValueOption<int>.ValueNone;
                if (objectNodeId != null && graphIndex.ReverseObjectIndex.TryGetValue(objectNodeId.Value, out int reverseId))
                {
                    mappedId = FSharpValueOption<int>.NewValueSome(reverseId);
                }
                return FSharpOption<Tuple<int, NodeIdentity>>.Some(new Tuple<int, NodeIdentity>(nodeId, new NodeIdentity(bottom.Label, mappedId)));
            }
        }

        /// <summary>
        /// Stateless chooser, so the single shared Instance is used everywhere.
        /// </summary>
        internal sealed class ObjectNodeIdSelector : FSharpFunc<GraphNode, FSharpOption<int>>
        {
            internal ObjectNodeIdSelector()
            {
            }

            public override FSharpOption<int> Invoke(GraphNode node)
            {
                if (node is GraphNode.Object objectNode)
                {
                    // Only Object nodes yield an id; every other kind returns None so TryPick
                    // keeps scanning.
                    return FSharpOption<int>.Some(objectNode.nodeId);
                }
                return null;
            }

            internal static readonly ObjectNodeIdSelector Instance = new ObjectNodeIdSelector();
        }

        /// <summary>
        /// Reads from an immutable F# map, so an id missing from the map gives None instead of
        /// throwing.
        /// </summary>
        internal sealed class IdentityLookup : FSharpFunc<int, FSharpOption<NodeIdentity>>
        {
            public FSharpMap<int, NodeIdentity> identityByNodeId;

            internal IdentityLookup(FSharpMap<int, NodeIdentity> identityByNodeId)
            {
                this.identityByNodeId = identityByNodeId;
            }

            public override FSharpOption<NodeIdentity> Invoke(int mcpNodeId)
            {
                return MapModule.TryFind<int, NodeIdentity>(mcpNodeId, identityByNodeId);
            }
        }

        /// <summary>
        /// Defers building the namespace task's code until the step runs, invoking the generator
        /// with unit (null).
        /// </summary>
        internal sealed class NamespaceNameGeneratorStep
        {
            public FSharpFunc<Unit, NamespaceTaskCode> generator;

            public NamespaceNameGeneratorStep(FSharpFunc<Unit, NamespaceTaskCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref NamespaceTaskMachine sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        internal sealed partial class NamespaceNameResumption : ResumptionDynamicInfo<NamespaceTaskData>
        {
            /// <summary>
            /// Resumption code the machine starts from when the namespace task first runs.
            /// </summary>
            public NamespaceTaskResumption initialResumptionFunc;

            /// <summary>
            /// Drives one resume of the namespace task and either completes it, schedules the next
            /// wait, or faults it.
            /// </summary>
            public override void MoveNext(ref NamespaceTaskMachine sm)
            {
                Exception error = null;
                try
                {
                    // Cleared before each resume so an awaiter from an earlier suspension is never
                    // registered a second time.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    // True means the code ran to its end and Data.Result holds the value. False
                    // with no awaiter stored does nothing further here.
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    {
                        sm.Data.MethodBuilder.AwaitOnCompleted<ICriticalNotifyCompletion, NamespaceTaskMachine>(ref awaiter, ref sm);
                    }
                }
                catch (Exception ex)
                {
                    // Non-Exception objects thrown from other languages arrive wrapped; unwrapping
                    // gives the builder the real payload.
                    error = ex is RuntimeWrappedException wrapped ? (Exception)wrapped.WrappedException : ex;
                }
                if (error == null)
                {
                    return;
                }
                // The fault is set outside the catch block, and only when an exception was caught.
                sm.Data.MethodBuilder.SetException(error);
            }

            /// <summary>
            /// Forwards the boxed machine to the builder so later resumes run on the same instance.
            /// </summary>
            public override void SetStateMachine(ref NamespaceTaskMachine sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        [Serializable]
        internal sealed partial class NamespaceNameSource : FSharpFunc<Unit, NamespaceTaskCode>
        {
            /// <summary>
            /// Symbol index captured for the namespace task.
            /// </summary>
            public WorkspaceSymbolIndex symbols;

            /// <summary>
            /// Graph service captured for the namespace task.
            /// </summary>
            public ICodeGraphService graphService;

            /// <summary>
            /// Immutable set of node ids captured for the namespace task.
            /// </summary>
            public FSharpSet<int> allMcpNodeIds;

            /// <summary>
            /// Token captured when the source is created.
            /// </summary>
            public CancellationToken ct;
        }
    }
}
