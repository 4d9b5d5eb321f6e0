/*
 * Runs a flow-finding request as a chain of resumable steps: the request's Path is checked as
 * required, parsed into a PrismPath, resolved to a graph node id, and then used as the root of a
 * graph search in the requested direction. Each step returns a ResumableCode that either writes an
 * RdfResult into the state machine's Data and returns true, or stores an awaiter and a resumption
 * function and returns false to suspend. The closures share only the state machine passed by
 * reference, its Data.Result and CancellationToken, plus the request, ct and graph service they
 * capture.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;

namespace Telemetry
{
    using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<RdfResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<RdfResult>>;

    internal static partial class FindFlowsWorkflow
    {
        internal sealed partial class FindFlowsStart : FSharpFunc<Unit, ResumableCode<StateData, RdfResult>>
        {
            public override ResumableCode<StateData, RdfResult> Invoke(Unit unitVar)
            {
                // Builds a quotation of the property access _arg1.Path so that
                // McpValidate.required gets the access as an expression together with the request,
                // not only its value.
                FSharpVar requestVar = new FSharpVar("_arg1", typeof(FlowMcpData.Request), null);
                FSharpExpr<FSharpFunc<FlowMcpData.Request, string>> pathQuotation = FSharpExpr.Cast<FSharpFunc<FlowMcpData.Request, string>>(
                    FSharpExpr.Lambda(
                        requestVar,
                        FSharpExpr.PropertyGet(
                            FSharpExpr.Var(requestVar),
                            typeof(FlowMcpData.Request).GetProperty(nameof(FlowMcpData.Request.Path)),
                            null)));

                FSharpResult<string, Tuple<McpError, string>> validated = McpValidate.@required<FlowMcpData.Request, string>(pathQuotation, request);
                // A failed check ends the run at once: the error and hint become the RdfResult,
                // and the returned code completes without awaiting anything.
                if (validated.IsError)
                {
                    McpError error = validated.ErrorValue.Item1;
                    string hint = validated.ErrorValue.Item2;
                    RdfResult failure = McpErrorModule.failureWith<McpData.RdfOutput>(hint, error);
                    return new ResumableCode<StateData, RdfResult>(new ValidationFailureResult(failure).Invoke);
                }

                // Parsing runs only once Path has passed the required check.
                McpData.Result<Vallavan.Syntax.PrismPath.PrismPath> parsed = PrismToolServiceHelper.tryParsePrismPath(request.Path);
                if (!(parsed is McpData.Result<Vallavan.Syntax.PrismPath.PrismPath>.Success success))
                {
                    // castFailure carries the parse failure over to a result typed for RdfOutput.
                    RdfResult failure = McpErrorModule.castFailure<Vallavan.Syntax.PrismPath.PrismPath, McpData.RdfOutput>(parsed);
                    return new ResumableCode<StateData, RdfResult>(new ParseFailureResult(failure).Invoke);
                }

                Vallavan.Syntax.PrismPath.PrismPath prismPath = success.data;
                // The graph service resolved here is handed to NodeIdContinuation, so the later
                // search uses the same service as the node-id lookup.
                ICodeGraphService graphService = PrismToolServiceHelper.requireGraphServiceFor(@this.graphProvider, @this.symbols);
                FSharpAsync<NodeIdResult> nodeIdAsync = PrismToolServiceHelper.getGraphNodeIdAsync(prismPath, @this.symbols, graphService);
                // The lookup is not started here; it is wrapped as a function of a
                // CancellationToken, which AwaitCancellableTask calls with the state machine's
                // token.
                FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter = new CancellableAsyncAwaiter(nodeIdAsync);
                FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>> continuation = new NodeIdContinuation(request, ct, graphService);
                return new ResumableCode<StateData, RdfResult>(new AwaitCancellableTask(getAwaiter, continuation).Invoke);
            }
        }

        /// <summary>
        /// Final step for the validation branch: stores the prepared failure as the machine's
        /// result and returns true to signal completion.
        /// </summary>
        internal sealed class ValidationFailureResult
        {
            public RdfResult value;

            public ValidationFailureResult(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Behaves exactly like ValidationFailureResult but is used for the parse-failure branch.
        /// </summary>
        internal sealed class ParseFailureResult
        {
            public RdfResult value;

            public ParseFailureResult(RdfResult value)
            {
                this.value = value;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Runs after the node id is known, and either ends with the lookup error or starts the
        /// graph search, capturing what that search needs.
        /// </summary>
        internal sealed class NodeIdContinuation : FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>>
        {
            public FlowMcpData.Request request;
            public CancellationToken ct;
            public ICodeGraphService graphService;

            internal NodeIdContinuation(FlowMcpData.Request request, CancellationToken ct, ICodeGraphService graphService)
            {
                this.request = request;
                this.ct = ct;
                this.graphService = graphService;
            }

            public override ResumableCode<StateData, RdfResult> Invoke(NodeIdResult nodeIdResult)
            {
                // The lookup error's hint is optional here, hence failureWithOpt rather than
                // failureWith.
                if (nodeIdResult.IsError)
                {
                    McpError error = nodeIdResult.ErrorValue.Item1;
                    FSharpOption<string> hint = nodeIdResult.ErrorValue.Item2;
                    RdfResult failure = McpErrorModule.failureWithOpt<McpData.RdfOutput>(hint, error);
                    return new ResumableCode<StateData, RdfResult>(new ResultSetter(failure).Invoke);
                }

                int rootId = nodeIdResult.ResultValue;
                Vallavan.License.FlowDirection direction;
                // Maps the request's direction onto the graph's FlowDirection; any value other
                // than In or Out throws MatchFailureException instead of falling back to a
                // default.
                switch (request.Direction)
                {
                    case FlowMcpData.FlowDirection.In:
                        direction = Vallavan.License.FlowDirection.In;
                        break;
                    case FlowMcpData.FlowDirection.Out:
                        direction = Vallavan.License.FlowDirection.Out;
                        break;
                    default:
                        throw new MatchFailureException("C:\\workspace\\repos\\vallavan-prism\\PrismForAL\\src\\Services\\ModelContextProtocol\\Tools\\FindFlowsTool.fs", 126, 42);
                }

                // The search starts at rootId, is capped by ActualMaxFlow and ActualMaxDepth, and
                // takes the captured ct; toBlockAsync turns what FindGraphAsync returns into one
                // async ImmutableArray of steps.
                FSharpAsync<ImmutableArray<GraphSearchStep>> stepsAsync = Vallavan.Basis.ChannelReader.toBlockAsync<GraphSearchStep>(
                    graphService.FindGraphAsync(
                        rootId,
                        direction,
                        FSharpOption<int>.Some(request.ActualMaxFlow),
                        FSharpOption<int>.Some(request.ActualMaxDepth),
                        FSharpOption<CancellationToken>.Some(ct)));
                FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphSearchStep>>> getStepsAwaiter = new StepsAwaiterFunc(stepsAsync);
                // rootId and direction are passed on so the steps continuation knows where the
                // search began and which way it ran.
                FSharpFunc<ImmutableArray<GraphSearchStep>, ResumableCode<StateData, RdfResult>> stepsContinuation = new FlowStepsContinuation(request, ct, graphService, rootId, direction);
                return new ResumableCode<StateData, RdfResult>(new AwaitStepsBinder(getStepsAwaiter, stepsContinuation).Invoke);
            }
        }

        /// <summary>
        /// Resumption step: reads the lookup result from the shared awaiter cell and runs the
        /// continuation's code on the same state machine; TaskAwaiter.GetResult rethrows if the
        /// lookup faulted.
        /// </summary>
        internal sealed class AwaiterResultContinuation
        {
            public FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>> continuation;
            /// <summary>
            /// A ref cell holding the awaiter that AwaitCancellableTask has already obtained and
            /// checked for completion.
            /// </summary>
            public FSharpRef<TaskAwaiter<NodeIdResult>> awaiter;

            public AwaiterResultContinuation(FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>> continuation, FSharpRef<TaskAwaiter<NodeIdResult>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                NodeIdResult result = awaiter.contents.GetResult();
                return continuation.Invoke(result).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Awaits the node-id lookup with the state machine's cancellation token, then hands its
        /// result to the continuation.
        /// </summary>
        internal sealed class AwaitCancellableTask
        {
            public FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter;
            public FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>> continuation;

            public AwaitCancellableTask(FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> getAwaiter, FSharpFunc<NodeIdResult, ResumableCode<StateData, RdfResult>> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                // Checking before the awaiter is requested means a cancelled run never starts the
                // lookup.
                sm.Data.CancellationToken.ThrowIfCancellationRequested();
                FSharpRef<TaskAwaiter<NodeIdResult>> awaiterRef = new FSharpRef<TaskAwaiter<NodeIdResult>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                ResumptionFunc<StateData> resume = new ResumptionFunc<StateData>(new AwaiterResultContinuation(continuation, awaiterRef).Invoke);
                // Fast path: if the lookup has already finished, the continuation runs
                // synchronously and its completion flag is returned directly.
                if (awaiterRef.contents.IsCompleted)
                {
                    return resume.Invoke(ref sm);
                }
                // Otherwise the awaiter and resume function are stored in ResumptionDynamicInfo
                // and false is returned, so the machine suspends and later resumes through resume
                // once the awaiter completes.
                sm.ResumptionDynamicInfo.ResumptionData = awaiterRef.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = resume;
                return false;
            }
        }
    }
}
