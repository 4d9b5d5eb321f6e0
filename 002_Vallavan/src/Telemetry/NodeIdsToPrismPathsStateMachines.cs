/*
 * Resolves node ids to short Prism Path strings for the node_ids_to_prism_paths tool. ToolRunEntry
 * starts runAsync as an ordinary task and lets TaskAwaitStep hand it to the resumable machine,
 * which ResumableMoveNextInfo drives. runAsync keeps the ids the graph knows, asks the graph
 * service once for their context paths, and indexes the paths by node id. It then walks the
 * requested ids in order, and tryPrismPath decides for each whether the node can be named. The
 * call fails only when nothing resolved; a mix comes back as a success that lists its unresolved
 * ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Data = Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData;
using ToolResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>>>;
using StateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>>>>;
using ResultCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.NodeIdsToPrismPathsMcpData.Result>>;

namespace Telemetry
{
    /// <summary>
    /// State-machine steps of node_ids_to_prism_paths: the known ids are contextualized in the
    /// code graph and each context path is turned into a Prism Path; unknown ids and nodes that
    /// declare nothing come back as unresolved, in request order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class NodeIdsToPrismPathsStateMachines
    {
        internal sealed class ToolRunEntry : FSharpFunc<Unit, ResultCode>
        {
            public NodeIdsToPrismPathsTool tool;
            public Data.Request request;
            public CancellationToken ct;

            internal ToolRunEntry(NodeIdsToPrismPathsTool tool, Data.Request request, CancellationToken ct)
            {
                this.tool = tool;
                this.request = request;
                this.ct = ct;
            }

            /// <summary>
            /// Awaits the lookup; a non-cancellation exception becomes an UnknownError failure.
            /// </summary>
            public override ResultCode Invoke(Unit unitVar)
            {
                // Calling runAsync here starts the lookup at once; TaskAwaitStep then only waits
                // for its result inside the machine.
                return new ResultCode(new TaskAwaitStep(runAsync(tool, request, ct)).Invoke);
            }
        }

        internal static async Task<ToolResult> runAsync(NodeIdsToPrismPathsTool tool, Data.Request request, CancellationToken ct)
        {
            try
            {
                // From here on, every exception except a cancellation reaches the catch below and
                // becomes an UnknownError failure.
                ICodeGraphService graphService = PrismToolServiceHelper.requireGraphServiceFor(tool.graphProvider, tool.symbols);
                // A null id list counts as empty, which gives a success with no entries and no
                // unresolved ids, because the failure branch needs at least one unresolved id.
                FSharpList<int> nodeIds = request.NodeIds ?? FSharpList<int>.Empty;
                // The set drops duplicates and invalid ids, for example [5, 5, 9] with 9 unknown
                // sends only {5} to the graph.
                FSharpSet<int> validIds = new FSharpSet<int>(nodeIds.Where(id => PrismToolServiceHelper.isValidNodeId(graphService, id)));
                // With no valid id the graph service is never called.
                ImmutableArray<GraphNodePath> paths = validIds.IsEmpty
                    ? ImmutableArray<GraphNodePath>.Empty
                    : await FSharpAsync.StartAsTask(
                        Vallavan.Basis.ChannelReader.toBlockAsync(graphService.ContextualizeNodesAsync(DataStream<int>.Of(validIds), FSharpOption<CancellationToken>.Some(ct))),
                        null, FSharpOption<CancellationToken>.Some(ct));
                // The index lets each requested id look up its context path.
                FSharpMap<int, GraphNodePath> index = Analysis.NodeMapHelpers.CreateNodeIndex(paths);
                var entries = new List<Data.Entry>();
                var unresolved = new List<Data.Unresolved>();
                // The loop walks the original list, so the output keeps request order and
                // duplicates: [5, 5] gives two entries for 5.
                foreach (int id in nodeIds)
                {
                    FSharpOption<GraphNodePath> path = index.TryFind(id);
                    // An id with no path was not a valid node; a path that gives no Prism Path
                    // means the node declares nothing nameable.
                    string prismPath = path == null ? null : tryPrismPath(path.Value, graphService, tool);
                    if (prismPath != null)
                        entries.Add(new Data.Entry(id, prismPath));
                    else
                        unresolved.Add(new Data.Unresolved(id, path == null ? Data.UnresolvedReason.InvalidNodeId : Data.UnresolvedReason.NotAddressable));
                }
                // The call fails only when no id resolved: with InvalidNodeId when some id named no
                // node, otherwise every node was one that declares nothing.
                if (entries.Count == 0 && unresolved.Count > 0)
                {
                    // For example, ids [3, 4] with 3 unknown and 4 not addressable fail with
                    // InvalidNodeId; only when every id is NotAddressable does the error become
                    // NodeIdNotAddressable.
                    McpError error = unresolved.Any(u => u.Reason == Data.UnresolvedReason.InvalidNodeId) ? McpError.InvalidNodeId : McpError.NodeIdNotAddressable;
                    // The failure lists every unresolved id, not only the ones behind the chosen
                    // error.
                    return McpErrorModule.failureWith<Data.Result>(NodeIdsToPrismPathsTool.rawIds(unresolved.Select(u => u.NodeId)), error);
                }
                // Partial resolution still succeeds, with the entries and the unresolved ids in
                // separate lists.
                return ToolResult.NewSuccess(new Data.Result(ListModule.OfSeq(entries), ListModule.OfSeq(unresolved)));
            }
            catch (Exception ex) when (!Vallavan.Basis.Ex.isCancel(ex))
            {
                // Cancellations are kept out by the filter and leave the task as exceptions.
                return McpErrorModule.failureWith<Data.Result>(McpErrorModule.detailOf(ex), McpError.UnknownError);
            }
        }

        /// <summary>
        /// The short Prism Path of the node a context path ends in, or null when that node declares
        /// nothing a path can name (a module, a structure or code node).
        /// </summary>
        internal static string tryPrismPath(GraphNodePath path, ICodeGraphService graphService, NodeIdsToPrismPathsTool tool)
        {
            // Only the last node of the path decides whether it is addressable; the whole path is
            // still used to build the Prism Path.
            GraphNode node = GraphNodePathModule.bottom(path);
            // A runtime dispatch node that comes as a generic node gives no step of its own.
            bool dispatch = node.Tag == GraphNode.Tags.Generic && NodeKind.Of(node.Label).IsRuntime;
            // Object and Runtime nodes are always addressable; a Generic node is addressable only
            // when it is a declaration or a runtime dispatch, and every other tag is not.
            bool addressable = node.Tag switch
            {
                GraphNode.Tags.Object => true,
                GraphNode.Tags.Runtime => true,
                GraphNode.Tags.Generic => NodeKind.Of(node.Label).IsDeclaration || dispatch,
                _ => false,
            };
            // Without a graph index, a null option, no Prism Path can be built, so the node counts
            // as not addressable.
            if (!addressable || graphService.GraphIndex == null)
                return null;
            var prismPath = GraphNodePathHelper.convertGraphNodePathToPrismPath(path, graphService.GraphIndex.Value, tool.symbols);
            // A dispatch node gets a runtime step named by its label added to the path that came
            // from the graph path.
            if (dispatch)
                prismPath = Vallavan.Semantics.PrismPath.PrismPathResolution.appendRuntimeStep(node.Label.ToString(), prismPath);
            // A path with no steps names nothing and yields null; otherwise its short form is
            // rendered as a URI string.
            return prismPath.Steps.IsEmpty ? null : prismPath.Short.ToUriString(false);
        }

        /// <summary>Runs the lookup task inside the state machine, suspending until it is done.</summary>
        internal sealed class TaskAwaitStep
        {
            public Task<ToolResult> task;

            public TaskAwaitStep(Task<ToolResult> task)
            {
                this.task = task;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // GetResult rethrows any exception the task holds, and MoveNext then turns it into
                // a fault of the builder's task.
                TaskAwaiter<ToolResult> awaiter = task.GetAwaiter();
                if (awaiter.IsCompleted)
                {
                    // A finished task puts its value in Data.Result and reports the step as done.
                    sm.Data.Result = awaiter.GetResult();
                    return true;
                }
                // When the task has not finished, the awaiter is left for the driver and this same
                // method becomes the resumption, so the next MoveNext checks the task again and
                // finds it complete.
                sm.ResumptionDynamicInfo.ResumptionData = awaiter;
                sm.ResumptionDynamicInfo.ResumptionFunc = new ResumptionFunc<StateData>(Invoke);
                return false;
            }
        }

        internal sealed class GeneratorRunner
        {
            public FSharpFunc<Unit, ResultCode> generator;

            public GeneratorRunner(FSharpFunc<Unit, ResultCode> generator)
            {
                this.generator = generator;
            }

            internal bool Invoke(ref StateMachine sm)
            {
                // null is F#'s Unit value, so the generator builds its code, which then runs at
                // once on the same machine.
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Drives one resumption step: a finished step publishes its Result, a suspended one hands
        /// its awaiter to the builder, and an exception faults the task.
        /// </summary>
        internal sealed class ResumableMoveNextInfo : ResumptionDynamicInfo<StateData>
        {
            internal ResumableMoveNextInfo(ResumptionFunc<StateData> initial) : base(initial)
            {
            }

            public override void MoveNext(ref StateMachine sm)
            {
                Exception failure = null;
                try
                {
                    // The slot is cleared first, so an awaiter left over from an earlier step is
                    // never registered twice.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        // A step that finished publishes whatever sits in Data.Result as the
                        // task's result.
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                    {
                        // The builder resumes this machine when the awaiter completes; a false
                        // return with no awaiter registers nothing.
                        sm.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref sm);
                    }
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                // SetException is called outside the catch, once, after the step has fully
                // unwound.
                if (failure != null)
                {
                    sm.Data.MethodBuilder.SetException(failure);
                }
            }

            public override void SetStateMachine(ref StateMachine sm, IAsyncStateMachine state)
            {
                // Forwards to the builder, which uses the boxed machine on later resumptions.
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        internal sealed class IntToStringConverter : FSharpFunc<int, string>
        {
            internal IntToStringConverter()
            {
            }

            public override string Invoke(int id)
            {
                // The invariant culture gives the same digits on every machine, for example 42
                // becomes "42" and -7 becomes "-7".
                return id.ToString(null, CultureInfo.InvariantCulture);
            }

            /// <summary>
            /// The converter holds no state, so one shared instance is enough.
            /// </summary>
            internal static readonly IntToStringConverter Instance = new IntToStringConverter();
        }
    }
}
