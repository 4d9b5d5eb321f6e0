/*
 * Answers a reachability-set request as a cancellable task that returns a Result of
 * ReachabilitySetResult. ReachabilitySetComputation wraps the pipeline in a try-with.
 * ValidateAndResolveComputation checks the request, resolves a graph service and, for procedural
 * graphs, a minimal direction, then awaits the distance map. DistanceResultContinuation either
 * builds an empty result with a hint, or gets an optional minimal-node set, has the graph service
 * contextualize the chosen nodes into paths, and builds the final result. Each step is a closure
 * object producing ResumableCode: it either continues at once or parks an awaiter and a resumption
 * function for ResumableStateRunner.MoveNext to register with the method builder.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Quotations;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Syntax.PrismPath;
using ReachabilityOutcome = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>;
using ReachabilityStateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>>>;
using ReachabilityStateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>>>>;
using ReachabilityCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>>;
using ReachabilityResumption = Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilitySetResult>>>>;
using DistanceResult = Microsoft.FSharp.Core.FSharpResult<Microsoft.FSharp.Collections.FSharpMap<int, int>, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;
using ReachableNodeInfo = global::ReachableNode<int, Vallavan.Graph.GraphNodePath, Microsoft.FSharp.Core.FSharpOption<bool>, Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ResultKind, string, int>;

namespace Telemetry;

/// <summary>
/// Holds the closure types that make up the pipeline; the class keeps no state of its own, and each
/// object carries forward exactly the values its successor needs (tool, request, token, graph
/// service, distances and so on).
/// </summary>
internal static class ReachabilityAsyncHelpers
{
    /// <summary>
    /// Adapts a Unit-to-ResumableCode generator into a delegate taking the state machine by ref.
    /// The generator is called afresh on every Invoke, so the code it yields is rebuilt each time
    /// rather than cached.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class GeneratorCodeInvoker
    {
        /// <summary>
        /// The generator whose ResumableCode is produced and run on each Invoke.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ReachabilityCode> generator;

        public GeneratorCodeInvoker(FSharpFunc<Unit, ReachabilityCode> generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// Passing null as the Unit argument is how the F# unit value is represented; the returned
        /// code then runs against the same state machine and its bool means finished (true) or
        /// suspended (false).
        /// </summary>
        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            return generator.Invoke(null).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Moves the resumable state machine forward through the async method builder whenever the
    /// builder calls back, using whatever ResumptionFunc is current.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ResumableStateRunner : ResumptionDynamicInfo<ReachabilityStateData>
    {
        /// <summary>
        /// Kept alongside the base-class copy passed to the constructor; MoveNext itself reads the
        /// base ResumptionFunc, which suspending steps can replace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityResumption initialResumptionFunc;

        internal ResumableStateRunner(ReachabilityResumption initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }

        /// <summary>
        /// Each call clears ResumptionData, runs the current resumption function, and then does one
        /// of three things: a true return hands sm.Data.Result to the builder; a false return with
        /// an awaiter left in ResumptionData asks the builder to call back when that awaiter
        /// completes; a false return with nothing stored registers nothing. Any exception faults
        /// the builder's task instead.
        /// </summary>
        public override void MoveNext(ref ReachabilityStateMachine sm)
        {
            Exception error = null;
            try
            {
                // Cleared first so that an awaiter stored during an earlier suspension is not
                // registered a second time when this run completes without suspending.
                sm.ResumptionDynamicInfo.ResumptionData = null;
                // The awaiter-start steps below set ResumptionData and ResumptionFunc on
                // sm.ResumptionDynamicInfo right before returning false, which is the pairing this
                // branch relies on.
                if (ResumptionFunc.Invoke(ref sm))
                {
                    sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                }
                else if (sm.ResumptionDynamicInfo.ResumptionData is ICriticalNotifyCompletion awaiter)
                {
                    // The builder holds on to the state machine and calls MoveNext again once the
                    // awaiter finishes, which then runs the resumption function the suspending
                    // step stored.
                    sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
                }
            }
            catch (Exception ex)
            {
                // A RuntimeWrappedException carries a thrown object that is not an Exception;
                // unwrapping passes the wrapped object on rather than the wrapper.
                object unwrapped = ex is RuntimeWrappedException wrapped
                    ? wrapped.WrappedException
                    : ex;
                error = (Exception)unwrapped;
            }

            // SetException is called after the try block, so an exception thrown by the builder
            // itself is not caught here and fed back into the same path.
            if (error != null)
            {
                sm.Data.MethodBuilder.SetException(error);
            }
        }

        /// <summary>
        /// Forwards the boxed state machine to the builder, which needs that reference to resume
        /// the machine on later callbacks.
        /// </summary>
        public override void SetStateMachine(ref ReachabilityStateMachine sm, IAsyncStateMachine state)
        {
            sm.Data.MethodBuilder.SetStateMachine(state);
        }
    }

    /// <summary>
    /// Same shape as GeneratorCodeInvoker. ReachabilitySetComputation uses it so that
    /// ValidateAndResolveComputation is only invoked when the guarded code runs, which keeps even
    /// the validation work inside the try-with.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ResumableCodeInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, ReachabilityCode> generator;

        public ResumableCodeInvoker(FSharpFunc<Unit, ReachabilityCode> generator)
        {
            this.generator = generator;
        }

        /// <summary>
        /// The generator is evaluated at this point and not at construction, so exceptions it
        /// throws surface within TryWithCodeHandler's protection.
        /// </summary>
        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            return generator.Invoke(null).Invoke(ref sm);
        }
    }

    /// <summary>
    /// The catch side of the outer try-with. It turns ordinary exceptions into a failure Result and
    /// lets the remaining ones propagate out of the task.
    /// </summary>
    [Serializable]
    internal sealed class ExceptionToFailureHandler : FSharpFunc<Exception, ReachabilityCode>
    {
        [DebuggerNonUserCode]
        internal ExceptionToFailureHandler()
        {
        }

        /// <summary>
        /// When Ex.isCancel returns false, the exception becomes a failure carrying
        /// McpError.UnknownError and the detail text McpErrorModule.detailOf derives from it.
        /// Otherwise ExceptionDispatchInfo rethrows it with its original stack trace, so the task
        /// ends by throwing rather than yielding a failure value.
        /// </summary>
        public override ReachabilityCode Invoke(Exception ex)
        {
            if (!Ex.isCancel(ex))
            {
                ReachabilityOutcome failure =
                    McpErrorModule.failureWith<ReachabilityMcpData.ReachabilitySetResult>(
                        McpErrorModule.detailOf(ex), McpError.UnknownError);
                // The failure is stored through FinalResultStep, which writes sm.Data.Result and
                // reports completion.
                return new ReachabilityCode(new FinalResultStep(failure).Invoke);
            }

            ExceptionDispatchInfo.Capture(ex).Throw();
            // Never reached, because Throw does not return; it exists only to satisfy the method's
            // return type.
            return null;
        }

        /// <summary>
        /// The handler keeps no state, so one shared instance serves every request.
        /// </summary>
        internal static readonly ExceptionToFailureHandler Instance = new ExceptionToFailureHandler();
    }

    /// <summary>
    /// Pairs a body with an exception handler and runs both through ResumableCode.TryWithDynamic,
    /// so exceptions raised while the body runs are routed to catchHandler instead of escaping to
    /// ResumableStateRunner.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class TryWithCodeHandler
    {
        /// <summary>
        /// The guarded body; here it is the ResumableCodeInvoker that wraps
        /// ValidateAndResolveComputation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityCode computation;

        /// <summary>
        /// Maps an exception to replacement code; in this file it is
        /// ExceptionToFailureHandler.Instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Exception, ReachabilityCode> catchHandler;

        public TryWithCodeHandler(ReachabilityCode computation, FSharpFunc<Exception, ReachabilityCode> catchHandler)
        {
            this.computation = computation;
            this.catchHandler = catchHandler;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            return ResumableCode.TryWithDynamic<ReachabilityStateData, ReachabilityOutcome>(
                ref sm, computation, catchHandler);
        }
    }

    /// <summary>
    /// Entry closure for one request. It captures the tool, the request and its cancellation token,
    /// and on Invoke yields the guarded pipeline.
    /// </summary>
    [Serializable]
    internal sealed class ReachabilitySetComputation : FSharpFunc<Unit, ReachabilityCode>
    {
        public FindReachabilitySetTool Tool;

        public ReachabilityMcpData.Request request;

        public CancellationToken ct;

        [DebuggerNonUserCode]
        internal ReachabilitySetComputation(FindReachabilitySetTool tool, ReachabilityMcpData.Request request, CancellationToken ct)
        {
            this.Tool = tool;
            this.request = request;
            this.ct = ct;
        }

        /// <summary>
        /// Builds the body first, then wraps it with the shared handler. Nothing runs yet; the
        /// returned code only executes when the state machine invokes it.
        /// </summary>
        public override ReachabilityCode Invoke(Unit unitVar)
        {
            FSharpFunc<Unit, ReachabilityCode> generator = new ValidateAndResolveComputation(Tool, request, ct);
            ReachabilityCode computation = new ReachabilityCode(new ResumableCodeInvoker(generator).Invoke);
            FSharpFunc<Exception, ReachabilityCode> catchHandler = ExceptionToFailureHandler.Instance;
            return new ReachabilityCode(new TryWithCodeHandler(computation, catchHandler).Invoke);
        }
    }

    /// <summary>
    /// First real step. It validates the request, resolves the graph service and the optional
    /// minimal direction, then starts the distance evaluation. Any failure before that evaluation
    /// ends the pipeline here with a failure Result.
    /// </summary>
    [Serializable]
    internal sealed class ValidateAndResolveComputation : FSharpFunc<Unit, ReachabilityCode>
    {
        public FindReachabilitySetTool Tool;

        public ReachabilityMcpData.Request request;

        public CancellationToken ct;

        [DebuggerNonUserCode]
        internal ValidateAndResolveComputation(FindReachabilitySetTool tool, ReachabilityMcpData.Request request, CancellationToken ct)
        {
            this.Tool = tool;
            this.request = request;
            this.ct = ct;
        }

        /// <summary>
        /// The checks run in a fixed order: the required expression, then the graph service, then
        /// ReachabilityMcpData.validate, then direction resolution. The first check that fails
        /// decides the error reported.
        /// </summary>
        public override ReachabilityCode Invoke(Unit unitVar)
        {
            // A quoted function from Request to ReachabilityExpr is rebuilt from the embedded byte
            // table and the listed types, then cast to its typed form so McpValidate.required can
            // apply it to the request.
            FSharpExpr<FSharpFunc<ReachabilityMcpData.Request, ReachabilityMcpData.ReachabilityExpr>> expressionSelector =
                FSharpExpr.Cast<FSharpFunc<ReachabilityMcpData.Request, ReachabilityMcpData.ReachabilityExpr>>(
                    FSharpExpr.Deserialize40(
                        typeof(ReachabilityAsyncHelpers),
                        new Type[]
                        {
                            typeof(ReachabilityMcpData.Request), typeof(Tuple<,>), typeof(string),
                            typeof(Tuple<,,,,>), typeof(int)
                        },
                        System.Array.Empty<Type>(),
                        System.Array.Empty<FSharpExpr>(),
                        new byte[]
                        {
                            1, 5, 95, 97, 114, 103, 49, 1, 1, 48, 1, 0, 1, 10, 69, 120, 112, 114, 101, 115, 115, 105,
                            111, 110, 1, 1, 49, 1, 1, 50, 1, 1, 51, 1, 1, 52, 1, 10, 68, 101, 98, 117, 103, 82, 97, 110,
                            103, 101, 1, 111, 67, 58, 92, 119, 111, 114, 107, 115, 112, 97, 99, 101, 92, 114, 101, 112,
                            111, 115, 92, 115, 116, 97, 116, 105, 99, 97, 108, 45, 112, 114, 105, 115, 109, 92, 80, 114,
                            105, 115, 109, 70, 111, 114, 65, 76, 92, 115, 114, 99, 92, 83, 101, 114, 118, 105, 99, 101,
                            115, 92, 77, 111, 100, 101, 108, 67, 111, 110, 116, 101, 120, 116, 80, 114, 111, 116, 111,
                            99, 111, 108, 92, 84, 111, 111, 108, 115, 92, 70, 105, 110, 100, 82, 101, 97, 99, 104, 97,
                            98, 105, 108, 105, 116, 121, 83, 101, 116, 84, 111, 111, 108, 46, 102, 115, 0, 128, 188, 5,
                            2, 0, 1, 2, 1, 2, 0, 0, 0, 4, 1, 2, 3, 0, 1, 1, 0, 0, 1, 0, 8, 1, 1, 2, 4, 2, 1, 1, 2, 5, 2,
                            0, 1, 1, 2, 6, 2, 1, 1, 2, 5, 2, 0, 1, 1, 2, 7, 2, 0, 1, 1, 2, 7, 2, 0, 1, 1, 2, 7, 2, 0, 1,
                            1, 2, 7, 2, 0, 0, 0, 0, 1, 0, 12, 8, 1, 1, 2, 5, 2, 0, 0, 0, 1, 0, 8, 1, 1, 2, 6, 2, 1, 1, 2,
                            5, 2, 0, 1, 1, 2, 7, 2, 0, 1, 1, 2, 7, 2, 0, 1, 1, 2, 7, 2, 0, 1, 1, 2, 7, 2, 0, 0, 0, 1, 0,
                            12, 9, 1, 1, 2, 5, 2, 0, 0, 0, 1, 0, 20, 129, 203, 1, 1, 2, 7, 2, 0, 0, 0, 1, 0, 20, 57, 1,
                            1, 2, 7, 2, 0, 0, 0, 1, 0, 20, 129, 203, 1, 1, 2, 7, 2, 0, 0, 0, 1, 0, 20, 69, 1, 1, 2, 7, 2,
                            0, 0, 0, 0, 0, 0
                        }));
            // Yields either the selected expression or an (error, detail) pair whose detail is a
            // plain string, not an option.
            FSharpResult<ReachabilityMcpData.ReachabilityExpr, Tuple<McpError, string>> requiredResult =
                McpValidate.@required(expressionSelector, request);
            // For FSharpResult, Tag 0 is Ok, so a nonzero tag is an Error. The step stops with a
            // failure before the graph service is ever requested.
            if (requiredResult.Tag != 0)
            {
                Tuple<McpError, string> errorValue = requiredResult.ErrorValue;
                McpError error = errorValue.Item1;
                string detail = errorValue.Item2;
                ReachabilityOutcome failure =
                    McpErrorModule.failureWith<ReachabilityMcpData.ReachabilitySetResult>(detail, error);
                return new ReachabilityCode(new ResultStep(failure).Invoke);
            }

            // The service comes from the tool's graphProvider and symbols. Anything this call
            // throws lands in ExceptionToFailureHandler, since this code runs inside the try-with.
            ICodeGraphService graphService = PrismToolServiceHelper.requireGraphServiceFor(Tool.graphProvider, Tool.symbols);
            bool isProcedural;
            FSharpOption<CodeGraphDetail> detailOpt = graphService.Detail;
            CodeGraphDetail procedural = CodeGraphDetail.Procedural;
            // Structural equality on the options: isProcedural is true only when Detail is Some
            // Procedural. A None detail or any other detail value gives false.
            isProcedural = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(detailOpt,
                FSharpOption<CodeGraphDetail>.Some(procedural));
            FSharpResult<FSharpOption<FlowMcpData.FlowDirection>, Tuple<McpError, FSharpOption<string>>> directionResult;
            // Request validation runs first. If it fails, its error is kept and
            // resolveMinimalDirection is not called even for procedural graphs.
            FSharpResult<Unit, Tuple<McpError, FSharpOption<string>>> requestValidation =
                ReachabilityMcpData.validate(false, request.expression);
            if (requestValidation.Tag != 0)
            {
                directionResult = FSharpResult<FSharpOption<FlowMcpData.FlowDirection>, Tuple<McpError, FSharpOption<string>>>
                    .NewError(requestValidation.ErrorValue);
            }
            else if (isProcedural)
            {
                // Procedural graphs must resolve a minimal direction from the request. An error
                // from that resolution is reported the same way as a validation error.
                FSharpResult<FlowMcpData.FlowDirection, Tuple<McpError, FSharpOption<string>>> minimalDirection =
                    ReachabilityMcpData.resolveMinimalDirection(request);
                if (minimalDirection.Tag != 0)
                {
                    directionResult = FSharpResult<FSharpOption<FlowMcpData.FlowDirection>, Tuple<McpError, FSharpOption<string>>>
                        .NewError(minimalDirection.ErrorValue);
                }
                else
                {
                    FlowMcpData.FlowDirection direction = minimalDirection.ResultValue;
                    directionResult = FSharpResult<FSharpOption<FlowMcpData.FlowDirection>, Tuple<McpError, FSharpOption<string>>>
                        .NewOk(FSharpOption<FlowMcpData.FlowDirection>.Some(direction));
                }
            }
            else
            {
                // NewOk(null) is Ok None. For non-procedural graphs no minimal-node set is
                // computed later, so DistanceResultContinuation takes the EmptySetAsyncFactory
                // path.
                directionResult = FSharpResult<FSharpOption<FlowMcpData.FlowDirection>, Tuple<McpError, FSharpOption<string>>>
                    .NewOk(null);
            }

            // Both validation and direction errors carry an optional detail, hence failureWithOpt
            // rather than failureWith.
            if (directionResult.Tag != 0)
            {
                Tuple<McpError, FSharpOption<string>> errorValue = directionResult.ErrorValue;
                McpError error = errorValue.Item1;
                FSharpOption<string> detail = errorValue.Item2;
                ReachabilityOutcome failure =
                    McpErrorModule.failureWithOpt<ReachabilityMcpData.ReachabilitySetResult>(detail, error);
                return new ReachabilityCode(new ResultAssignStep(failure).Invoke);
            }

            // Some direction only for procedural graphs that passed validation; None in every
            // other successful case.
            FSharpOption<FlowMcpData.FlowDirection> minimalDirectionOpt = directionResult.ResultValue;
            // evaluateAsync receives the request's token, while AsyncTaskStarter starts the Async
            // with the state machine's token, so either token can cancel the evaluation.
            FSharpAsync<DistanceResult> evaluation =
                ReachabilityMcpData.evaluateAsync(Tool.symbols, graphService, ct, request.expression);
            // Building the starter does not run the Async; AwaiterStartState invokes it with the
            // machine's cancellation token.
            FSharpFunc<CancellationToken, TaskAwaiter<DistanceResult>> getAwaiter = new AsyncTaskStarter(evaluation);
            // The continuation captures this graphService, so every later step reuses the same
            // resolved service.
            FSharpFunc<DistanceResult, ReachabilityCode> continuation =
                new DistanceResultContinuation(Tool, request, ct, graphService, minimalDirectionOpt);
            return new ReachabilityCode(new AwaiterStartState(getAwaiter, continuation).Invoke);
        }
    }

    /// <summary>
    /// Terminal step for a failed required-expression check: it writes the outcome to
    /// sm.Data.Result and returns true to mark the machine finished.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ResultStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public ResultStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            // ResumableStateRunner passes this value to MethodBuilder.SetResult once the chain
            // returns true.
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Terminal step for validation or direction failures; it stores the outcome and reports
    /// completion exactly like the other result steps.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ResultAssignStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public ResultAssignStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Receives the awaited distance map, from node id to distance, and picks one of three
    /// branches: an error becomes a failure, an empty map becomes an empty result with an optional
    /// hint, and a non-empty map continues to minimal-set lookup and path building.
    /// </summary>
    [Serializable]
    internal sealed class DistanceResultContinuation : FSharpFunc<DistanceResult, ReachabilityCode>
    {
        public FindReachabilitySetTool Tool;

        public ReachabilityMcpData.Request request;

        public CancellationToken ct;

        public ICodeGraphService graphService;

        public FSharpOption<FlowMcpData.FlowDirection> minimalDirectionOpt;

        [DebuggerNonUserCode]
        internal DistanceResultContinuation(FindReachabilitySetTool tool, ReachabilityMcpData.Request request, CancellationToken ct,
            ICodeGraphService graphService, FSharpOption<FlowMcpData.FlowDirection> minimalDirectionOpt)
        {
            this.Tool = tool;
            this.request = request;
            this.ct = ct;
            this.graphService = graphService;
            this.minimalDirectionOpt = minimalDirectionOpt;
        }

        public override ReachabilityCode Invoke(DistanceResult distanceResult)
        {
            // Error tag: the (error, optional detail) pair from evaluation becomes the final
            // failure, and no further graph calls are made.
            if (distanceResult.Tag != 0)
            {
                McpError error = distanceResult.ErrorValue.Item1;
                FSharpOption<string> detail = distanceResult.ErrorValue.Item2;
                ReachabilityOutcome failure =
                    McpErrorModule.failureWithOpt<ReachabilityMcpData.ReachabilitySetResult>(detail, error);
                return new ReachabilityCode(new FailureResultStep(failure).Invoke);
            }

            // No reachable nodes. Paging is resolved from 200 and request.paging, a hint is
            // computed asynchronously, and PagingResultBuilder turns both into the empty result.
            if (distanceResult.ResultValue.IsEmpty)
            {
                PageRange<int, int> paging = McpPagination.resolveWith(200, request.paging);
                FSharpAsync<FSharpOption<string>> hintAsync =
                    ReachabilityMcpData.emptyResultHintAsync(Tool.symbols, graphService, request.expression, ct);
                FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getHintAwaiter =
                    new OptionAsyncTaskStarter(hintAsync);
                FSharpFunc<FSharpOption<string>, ReachabilityCode> hintContinuation = new PagingResultBuilder(paging);
                return new ReachabilityCode(new OptionAwaiterStart(getHintAwaiter, hintContinuation).Invoke);
            }

            FSharpMap<int, int> distances = distanceResult.ResultValue;
            // The node ids are the map's keys; for example, distances {3→0, 7→1, 9→2} give the set
            // {3, 7, 9}.
            FSharpSet<int> nodeIds = new(MapModule.Keys(distances));
            FSharpOption<bool> option = request.minimalOnly;
            // minimalOnly defaults to true when the request leaves it unset, and includePrismPaths
            // defaults to false.
            bool minimalOnly = option != null ? option.Value : true;
            option = request.includePrismPaths;
            bool includePrismPaths = option != null ? option.Value : false;
            FSharpAsync<FSharpOption<FSharpSet<int>>> minimalSetAsync;
            // With no direction, the minimal-set Async yields None. Later every node id is used,
            // and each item's IsMinimal stays None.
            if (minimalDirectionOpt == null)
            {
                minimalSetAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpSet<int>>>(
                    EmptySetAsyncFactory.Instance);
            }
            else
            {
                FlowMcpData.FlowDirection direction = minimalDirectionOpt.Value;
                // The request-level direction is converted to the graph-level FlowDirection that
                // FindMinimalNodesAsync expects.
                Vallavan.License.FlowDirection graphMinimalDirection = ReachabilityMcpData.toGraphDirection(direction);
                // Delay defers the service call until the Async starts, so
                // MinimalNodesDelayFactory's try-with covers it.
                minimalSetAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpSet<int>>>(
                    new MinimalNodesDelayFactory(ct, graphService, nodeIds, graphMinimalDirection));
            }

            FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<FSharpSet<int>>>> getSetAwaiter =
                new SetAsyncTaskStarter(minimalSetAsync);
            FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode> setContinuation =
                new ReachabilityResultContinuation(Tool, request, ct, graphService, distances, nodeIds, minimalOnly,
                    includePrismPaths);
            // Same suspend-or-continue pattern as the distance await, this time over an optional
            // node set.
            return new ReachabilityCode(new SetAwaiterStart(getSetAwaiter, setContinuation).Invoke);
        }
    }

    /// <summary>
    /// Resumption for the distance await: it reads the finished result through the shared ref cell
    /// and runs the continuation's code on the same state machine.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AwaiterResumeContinuation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<DistanceResult, ReachabilityCode> continuation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<DistanceResult>> awaiter;

        public AwaiterResumeContinuation(FSharpFunc<DistanceResult, ReachabilityCode> continuation,
            FSharpRef<TaskAwaiter<DistanceResult>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            // TaskAwaiter.GetResult rethrows a faulted task's exception, so evaluation failures
            // surface here and reach the outer try-with.
            DistanceResult result = awaiter.contents.GetResult();
            return continuation.Invoke(result).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Starts the distance evaluation and either continues at once or suspends. Returning false
    /// with ResumptionData and ResumptionFunc set is what lets ResumableStateRunner.MoveNext
    /// register the awaiter and later resume at the continuation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AwaiterStartState
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, TaskAwaiter<DistanceResult>> getAwaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<DistanceResult, ReachabilityCode> continuation;

        public AwaiterStartState(FSharpFunc<CancellationToken, TaskAwaiter<DistanceResult>> getAwaiter,
            FSharpFunc<DistanceResult, ReachabilityCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            ref ReachabilityStateData data = ref sm.Data;
            // Checks the machine's token before starting any work, so a cancelled request throws
            // here instead of launching the evaluation.
            data.CancellationToken.ThrowIfCancellationRequested();
            // The awaiter lives in a ref cell shared with the resumption closure, so the
            // resumption reads the same awaiter that gets registered.
            FSharpRef<TaskAwaiter<DistanceResult>> awaiter =
                new FSharpRef<TaskAwaiter<DistanceResult>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            ReachabilityResumption resumptionFunc =
                new ReachabilityResumption(new AwaiterResumeContinuation(continuation, awaiter).Invoke);
            // Fast path: if the task already finished, the resumption runs immediately on this
            // stack and its bool is returned directly.
            if (awaiter.contents.IsCompleted)
            {
                return resumptionFunc.Invoke(ref sm);
            }

            // Otherwise the awaiter and resumption are stored for MoveNext, and false signals
            // suspension.
            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
            return false;
        }
    }

    /// <summary>
    /// Turns the distance Async into a TaskAwaiter.
    /// </summary>
    [Serializable]
    internal sealed class AsyncTaskStarter : FSharpFunc<CancellationToken, TaskAwaiter<DistanceResult>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<DistanceResult> asyncComputation;

        [DebuggerNonUserCode]
        internal AsyncTaskStarter(FSharpAsync<DistanceResult> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        /// <summary>
        /// StartImmediateAsTask runs the Async on the current thread until its first asynchronous
        /// point, with the given token, and returns the task's awaiter.
        /// </summary>
        public override TaskAwaiter<DistanceResult> Invoke(CancellationToken ct)
        {
            return FSharpAsync
                   .StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
        }
    }

    /// <summary>
    /// Terminal step for a distance-evaluation error; it stores the failure and reports completion.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class FailureResultStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public FailureResultStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Terminal step for the empty-result branch, storing the value PagingResultBuilder built.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ValueResultStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public ValueResultStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Final continuation of the empty branch. It combines the resolved paging with the awaited
    /// hint, and the hint may be None.
    /// </summary>
    [Serializable]
    internal sealed class PagingResultBuilder : FSharpFunc<FSharpOption<string>, ReachabilityCode>
    {
        public PageRange<int, int> paging;

        [DebuggerNonUserCode]
        internal PagingResultBuilder(PageRange<int, int> paging)
        {
            this.paging = paging;
        }

        public override ReachabilityCode Invoke(FSharpOption<string> v)
        {
            // CreateEmptyResult receives the hint option unchanged, so a None hint yields an empty
            // result without one.
            ReachabilityOutcome value = Analysis.ReachabilityResults.CreateEmptyResult(paging, v);
            return new ReachabilityCode(new ValueResultStep(value).Invoke);
        }
    }

    /// <summary>
    /// Resumption for the hint await: GetResult either yields the optional hint or rethrows the
    /// hint task's exception.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class AwaitOptionContinuation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<string>, ReachabilityCode> continuation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter;

        public AwaitOptionContinuation(FSharpFunc<FSharpOption<string>, ReachabilityCode> continuation,
            FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            FSharpOption<string> result = awaiter.contents.GetResult();
            return continuation.Invoke(result).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Suspend-or-continue step for the hint Async. It checks the token, starts the task, and runs
    /// the continuation now or parks the awaiter and resumption for MoveNext.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class OptionAwaiterStart
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<string>, ReachabilityCode> continuation;

        public OptionAwaiterStart(FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> getAwaiter,
            FSharpFunc<FSharpOption<string>, ReachabilityCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            ref ReachabilityStateData data = ref sm.Data;
            // Cancellation is checked again here, since time may have passed since the distance
            // await.
            data.CancellationToken.ThrowIfCancellationRequested();
            FSharpRef<TaskAwaiter<FSharpOption<string>>> awaiter =
                new FSharpRef<TaskAwaiter<FSharpOption<string>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            ReachabilityResumption resumptionFunc =
                new ReachabilityResumption(new AwaitOptionContinuation(continuation, awaiter).Invoke);
            if (awaiter.contents.IsCompleted)
            {
                return resumptionFunc.Invoke(ref sm);
            }

            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
            return false;
        }
    }

    /// <summary>
    /// Starts the hint Async immediately with the given token and exposes the task's awaiter.
    /// </summary>
    [Serializable]
    internal sealed class OptionAsyncTaskStarter : FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<string>> asyncComputation;

        [DebuggerNonUserCode]
        internal OptionAsyncTaskStarter(FSharpAsync<FSharpOption<string>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<FSharpOption<string>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct))
                .GetAwaiter();
        }
    }

    /// <summary>
    /// Starts the minimal-set Async, whether it is the None-returning one or the guarded graph
    /// lookup, and exposes its awaiter.
    /// </summary>
    [Serializable]
    internal sealed class SetAsyncTaskStarter : FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<FSharpSet<int>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpSet<int>>> asyncComputation;

        [DebuggerNonUserCode]
        internal SetAsyncTaskStarter(FSharpAsync<FSharpOption<FSharpSet<int>>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<FSharpOption<FSharpSet<int>>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct))
                .GetAwaiter();
        }
    }

    /// <summary>
    /// Async body that completes its activation at once with the captured option.
    /// </summary>
    [Serializable]
    internal sealed class AsyncSuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<FSharpSet<int>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpSet<int>> value;

        [DebuggerNonUserCode]
        internal AsyncSuccessReturn(FSharpOption<FSharpSet<int>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpSet<int>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpSet<int>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Produces an Async that returns None at once, which marks that no minimal set exists for this
    /// request.
    /// </summary>
    [Serializable]
    internal sealed class EmptySetAsyncFactory : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpSet<int>>>>
    {
        [DebuggerNonUserCode]
        internal EmptySetAsyncFactory()
        {
        }

        public override FSharpAsync<FSharpOption<FSharpSet<int>>> Invoke(Unit unitVar)
        {
            // None here makes ReachabilityResultContinuation fall back to all node ids and leaves
            // every IsMinimal as None.
            FSharpOption<FSharpSet<int>> value = null;
            return AsyncPrimitives.MakeAsync(new AsyncSuccessReturn(value));
        }

        /// <summary>
        /// The factory keeps no state, so one shared instance is reused.
        /// </summary>
        internal static readonly EmptySetAsyncFactory Instance = new EmptySetAsyncFactory();
    }

    /// <summary>
    /// Exception handler for the minimal-set lookup. Returning Some for every exception means
    /// AsyncPrimitives.TryWith continues with CatchGraphServiceException's Async rather than
    /// passing the exception on unchanged.
    /// </summary>
    [Serializable]
    internal sealed class AsyncExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<FSharpOption<FSharpSet<int>>>>>
    {
        [DebuggerNonUserCode]
        internal AsyncExceptionHandler()
        {
        }

        public override FSharpOption<FSharpAsync<FSharpOption<FSharpSet<int>>>> Invoke(Exception x)
        {
            return FSharpOption<FSharpAsync<FSharpOption<FSharpSet<int>>>>.Some(
                Analysis.ReachabilityResults.CatchGraphServiceException(x));
        }

        internal static readonly AsyncExceptionHandler Instance = new AsyncExceptionHandler();
    }

    /// <summary>
    /// Async body that runs the minimal-set computation under AsyncPrimitives.TryWith with the
    /// shared AsyncExceptionHandler.
    /// </summary>
    [Serializable]
    internal sealed class AsyncTryWith : FSharpFunc<AsyncActivation<FSharpOption<FSharpSet<int>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpOption<FSharpSet<int>>> computation;

        [DebuggerNonUserCode]
        internal AsyncTryWith(FSharpAsync<FSharpOption<FSharpSet<int>>> computation)
        {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpSet<int>>> ctxt)
        {
            return AsyncPrimitives.TryWith(ctxt, computation, AsyncExceptionHandler.Instance);
        }
    }

    /// <summary>
    /// Builds the guarded minimal-set Async for procedural graphs. The service call is delayed
    /// inside the TryWith, so errors raised while starting it are also routed to
    /// AsyncExceptionHandler.
    /// </summary>
    [Serializable]
    internal sealed class MinimalNodesDelayFactory : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpSet<int>>>>
    {
        public CancellationToken ct;

        public ICodeGraphService graphService;

        public FSharpSet<int> nodeIds;

        public Vallavan.License.FlowDirection graphMinimalDirection;

        [DebuggerNonUserCode]
        internal MinimalNodesDelayFactory(CancellationToken ct, ICodeGraphService graphService, FSharpSet<int> nodeIds,
            Vallavan.License.FlowDirection graphMinimalDirection)
        {
            this.ct = ct;
            this.graphService = graphService;
            this.nodeIds = nodeIds;
            this.graphMinimalDirection = graphMinimalDirection;
        }

        /// <summary>
        /// The FindMinimalNodesComputation is created only when this factory is invoked, that is,
        /// when the outer Delay's Async starts running.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpSet<int>>> Invoke(Unit unitVar)
        {
            FSharpAsync<FSharpOption<FSharpSet<int>>> computation =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<FSharpSet<int>>>(
                    new FindMinimalNodesComputation(ct, graphService, nodeIds, graphMinimalDirection));
            return AsyncPrimitives.MakeAsync(new AsyncTryWith(computation));
        }
    }

    /// <summary>
    /// Binder that wraps a found set in Some, marking it as a computed minimal set as opposed to
    /// None.
    /// </summary>
    [Serializable]
    internal sealed class SetToOptionFactory : FSharpFunc<FSharpSet<int>, FSharpAsync<FSharpOption<FSharpSet<int>>>>
    {
        [DebuggerNonUserCode]
        internal SetToOptionFactory()
        {
        }

        /// <summary>
        /// An empty set becomes Some(empty) and not None. Later every node then gets IsMinimal Some
        /// false, and with minimalOnly true the chosen node set is empty.
        /// </summary>
        public override FSharpAsync<FSharpOption<FSharpSet<int>>> Invoke(FSharpSet<int> minimalSet)
        {
            FSharpOption<FSharpSet<int>> value = FSharpOption<FSharpSet<int>>.Some(minimalSet);
            return AsyncPrimitives.MakeAsync(new SomeSetSuccessReturn(value));
        }

        internal static readonly SetToOptionFactory Instance = new SetToOptionFactory();
    }

    /// <summary>
    /// Completes an activation with the Some-wrapped set built by SetToOptionFactory.
    /// </summary>
    [Serializable]
    internal sealed class SomeSetSuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<FSharpSet<int>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpSet<int>> value;

        [DebuggerNonUserCode]
        internal SomeSetSuccessReturn(FSharpOption<FSharpSet<int>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpSet<int>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpSet<int>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Async body that runs the service's set computation and passes its result to the binder
    /// through AsyncPrimitives.Bind.
    /// </summary>
    [Serializable]
    internal sealed class BindSetAsync : FSharpFunc<AsyncActivation<FSharpOption<FSharpSet<int>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FSharpSet<int>> computation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpSet<int>, FSharpAsync<FSharpOption<FSharpSet<int>>>> binder;

        [DebuggerNonUserCode]
        internal BindSetAsync(FSharpAsync<FSharpSet<int>> computation,
            FSharpFunc<FSharpSet<int>, FSharpAsync<FSharpOption<FSharpSet<int>>>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpSet<int>>> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Calls the graph service for the minimal nodes among the reachable ids in the given
    /// direction, then wraps the answer in Some.
    /// </summary>
    [Serializable]
    internal sealed class FindMinimalNodesComputation : FSharpFunc<Unit, FSharpAsync<FSharpOption<FSharpSet<int>>>>
    {
        public CancellationToken ct;

        public ICodeGraphService graphService;

        public FSharpSet<int> nodeIds;

        public Vallavan.License.FlowDirection graphMinimalDirection;

        [DebuggerNonUserCode]
        internal FindMinimalNodesComputation(CancellationToken ct, ICodeGraphService graphService, FSharpSet<int> nodeIds,
            Vallavan.License.FlowDirection graphMinimalDirection)
        {
            this.ct = ct;
            this.graphService = graphService;
            this.nodeIds = nodeIds;
            this.graphMinimalDirection = graphMinimalDirection;
        }

        public override FSharpAsync<FSharpOption<FSharpSet<int>>> Invoke(Unit unitVar)
        {
            // The captured cancellation token is passed as Some, so the service call observes the
            // request's token.
            FSharpAsync<FSharpSet<int>> computation = graphService.FindMinimalNodesAsync(nodeIds,
                graphMinimalDirection, FSharpOption<CancellationToken>.Some(ct));
            FSharpFunc<FSharpSet<int>, FSharpAsync<FSharpOption<FSharpSet<int>>>> binder = SetToOptionFactory.Instance;
            return AsyncPrimitives.MakeAsync(new BindSetAsync(computation, binder));
        }
    }

    /// <summary>
    /// Completes an activation with a captured optional set, the same way AsyncSuccessReturn does.
    /// </summary>
    [Serializable]
    internal sealed class OptionSetSuccessReturn : FSharpFunc<AsyncActivation<FSharpOption<FSharpSet<int>>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpOption<FSharpSet<int>> value;

        [DebuggerNonUserCode]
        internal OptionSetSuccessReturn(FSharpOption<FSharpSet<int>> value)
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<FSharpOption<FSharpSet<int>>> ctxt)
        {
            return AsyncActivation<FSharpOption<FSharpSet<int>>>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Picks the node set to contextualize from the minimal-set outcome and the minimalOnly flag,
    /// then awaits the node paths.
    /// </summary>
    [Serializable]
    internal sealed class ReachabilityResultContinuation : FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode>
    {
        public FindReachabilitySetTool Tool;

        public ReachabilityMcpData.Request request;

        public CancellationToken ct;

        public ICodeGraphService graphService;

        public FSharpMap<int, int> distances;

        public FSharpSet<int> nodeIds;

        public bool minimalOnly;

        public bool includePrismPaths;

        [DebuggerNonUserCode]
        internal ReachabilityResultContinuation(FindReachabilitySetTool tool, ReachabilityMcpData.Request request, CancellationToken ct,
            ICodeGraphService graphService, FSharpMap<int, int> distances, FSharpSet<int> nodeIds, bool minimalOnly,
            bool includePrismPaths)
        {
            this.Tool = tool;
            this.request = request;
            this.ct = ct;
            this.graphService = graphService;
            this.distances = distances;
            this.nodeIds = nodeIds;
            this.minimalOnly = minimalOnly;
            this.includePrismPaths = includePrismPaths;
        }

        public override ReachabilityCode Invoke(FSharpOption<FSharpSet<int>> minimalSetOpt)
        {
            FSharpSet<int> nodes;
            // For ids {3, 7, 9} with minimal Some {3}: minimalOnly true picks {3}, and false picks
            // all three. With None, all three are picked whatever the flag is.
            if (minimalSetOpt != null && minimalOnly)
            {
                nodes = minimalSetOpt.Value;
            }
            else
            {
                nodes = nodeIds;
            }

            // ContextualizeNodesAsync produces the paths as a stream of nodes; toBlockAsync
            // collects them into one ImmutableArray before the next step.
            FSharpAsync<ImmutableArray<GraphNodePath>> pathsAsync = ChannelReader.toBlockAsync<GraphNodePath>(
                graphService.ContextualizeNodesAsync(DataStream<int>.Of((IEnumerable<int>)nodes),
                    FSharpOption<CancellationToken>.Some(ct)));
            FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter =
                new GraphPathsAsyncTaskStarter(pathsAsync);
            // minimalSetOpt is passed on even when all nodes were chosen, so each item can still
            // be flagged as minimal or not.
            FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode> continuation =
                new ReachabilityPathContinuation(Tool, request, graphService, distances, includePrismPaths, minimalSetOpt);
            return new ReachabilityCode(new PathsAwaiterStart(getAwaiter, continuation).Invoke);
        }
    }

    /// <summary>
    /// Resumption for the minimal-set await. It reads the option, or rethrows if that task faulted,
    /// and runs the path-building continuation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class SetAwaiterContinuation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode> continuation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<FSharpOption<FSharpSet<int>>>> awaiter;

        public SetAwaiterContinuation(FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode> continuation,
            FSharpRef<TaskAwaiter<FSharpOption<FSharpSet<int>>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            FSharpOption<FSharpSet<int>> result = awaiter.contents.GetResult();
            return continuation.Invoke(result).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Suspend-or-continue step for the minimal-set Async, following the same token check, fast
    /// path and parking as AwaiterStartState.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class SetAwaiterStart
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<FSharpSet<int>>>> getAwaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode> continuation;

        public SetAwaiterStart(FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<FSharpSet<int>>>> getAwaiter,
            FSharpFunc<FSharpOption<FSharpSet<int>>, ReachabilityCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            ref ReachabilityStateData data = ref sm.Data;
            // The token is checked once more before the minimal-set task is started.
            data.CancellationToken.ThrowIfCancellationRequested();
            FSharpRef<TaskAwaiter<FSharpOption<FSharpSet<int>>>> awaiter =
                new FSharpRef<TaskAwaiter<FSharpOption<FSharpSet<int>>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            ReachabilityResumption resumptionFunc =
                new ReachabilityResumption(new SetAwaiterContinuation(continuation, awaiter).Invoke);
            if (awaiter.contents.IsCompleted)
            {
                return resumptionFunc.Invoke(ref sm);
            }

            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
            return false;
        }
    }

    /// <summary>
    /// Terminal step for the successful path; it stores the built result and returns true.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class ReachabilityResultStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public ReachabilityResultStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }

    /// <summary>
    /// Last continuation. It hands the collected paths and every captured setting to
    /// BuildReachabilityResult and ends the machine with its outcome.
    /// </summary>
    [Serializable]
    internal sealed class ReachabilityPathContinuation : FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode>
    {
        public FindReachabilitySetTool Tool;

        public ReachabilityMcpData.Request request;

        public ICodeGraphService graphService;

        public FSharpMap<int, int> distances;

        public bool includePrismPaths;

        public FSharpOption<FSharpSet<int>> minimalSetOpt;

        [DebuggerNonUserCode]
        internal ReachabilityPathContinuation(FindReachabilitySetTool tool, ReachabilityMcpData.Request request,
            ICodeGraphService graphService, FSharpMap<int, int> distances, bool includePrismPaths,
            FSharpOption<FSharpSet<int>> minimalSetOpt)
        {
            this.Tool = tool;
            this.request = request;
            this.graphService = graphService;
            this.distances = distances;
            this.includePrismPaths = includePrismPaths;
            this.minimalSetOpt = minimalSetOpt;
        }

        public override ReachabilityCode Invoke(ImmutableArray<GraphNodePath> v)
        {
            ReachabilityOutcome value = Analysis.ReachabilityResults.BuildReachabilityResult(
                Tool, request, graphService, distances, includePrismPaths, minimalSetOpt, v);
            return new ReachabilityCode(new ReachabilityResultStep(value).Invoke);
        }
    }

    /// <summary>
    /// Resumption for the paths await. It obtains the path array, or the paths task's exception,
    /// and runs the final continuation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class PathsAwaiterContinuation
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode> continuation;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter;

        public PathsAwaiterContinuation(FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode> continuation,
            FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter)
        {
            this.continuation = continuation;
            this.awaiter = awaiter;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            ImmutableArray<GraphNodePath> result = awaiter.contents.GetResult();
            return continuation.Invoke(result).Invoke(ref sm);
        }
    }

    /// <summary>
    /// Suspend-or-continue step for the path collection, following the same pattern as the other
    /// awaiter starts.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class PathsAwaiterStart
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode> continuation;

        public PathsAwaiterStart(FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter,
            FSharpFunc<ImmutableArray<GraphNodePath>, ReachabilityCode> continuation)
        {
            this.getAwaiter = getAwaiter;
            this.continuation = continuation;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            ref ReachabilityStateData data = ref sm.Data;
            // A last cancellation check before contextualizing nodes, which is the final graph
            // call in the pipeline.
            data.CancellationToken.ThrowIfCancellationRequested();
            FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter =
                new FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
            ReachabilityResumption resumptionFunc =
                new ReachabilityResumption(new PathsAwaiterContinuation(continuation, awaiter).Invoke);
            if (awaiter.contents.IsCompleted)
            {
                return resumptionFunc.Invoke(ref sm);
            }

            sm.ResumptionDynamicInfo.ResumptionData = (ICriticalNotifyCompletion)awaiter.contents;
            sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
            return false;
        }
    }

    /// <summary>
    /// Starts the path-collecting Async immediately with the given token and exposes its awaiter.
    /// </summary>
    [Serializable]
    internal sealed class GraphPathsAsyncTaskStarter : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation;

        [DebuggerNonUserCode]
        internal GraphPathsAsyncTaskStarter(FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation)
        {
            this.asyncComputation = asyncComputation;
        }

        public override TaskAwaiter<ImmutableArray<GraphNodePath>> Invoke(CancellationToken ct)
        {
            return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct))
                .GetAwaiter();
        }
    }

    /// <summary>
    /// Turns a node path into reachable-node data keyed by the path's bottom node. A path whose
    /// bottom id has no distance yields None.
    /// </summary>
    [Serializable]
    internal sealed class NodeDistanceSelector : FSharpFunc<GraphNodePath, FSharpOption<ReachableNodeInfo>>
    {
        public FSharpMap<int, int> distances;

        public FSharpOption<FSharpSet<int>> minimalSetOpt;

        [DebuggerNonUserCode]
        internal NodeDistanceSelector(FSharpMap<int, int> distances, FSharpOption<FSharpSet<int>> minimalSetOpt)
        {
            this.distances = distances;
            this.minimalSetOpt = minimalSetOpt;
        }

        /// <summary>
        /// For distances {3→0, 7→1} and minimal Some {7}: a path ending at 7 gives distance 1 with
        /// IsMinimal Some true, one ending at 3 gives Some false, and one ending at 5 gives None.
        /// </summary>
        public override FSharpOption<ReachableNodeInfo> Invoke(GraphNodePath graphNodePath)
        {
            GraphNode graphNode = GraphNodePathModule.bottom(graphNodePath);
            FSharpOption<int> distanceOpt = MapModule.TryFind(graphNode.Id, distances);
            if (distanceOpt == null)
            {
                return null;
            }

            int distance = distanceOpt.Value;
            int nodeId = graphNode.Id;
            ReachabilityMcpData.ResultKind kind = ReachabilityMcpData.toResultKind(graphNode.Label);
            string name = ReachabilityMcpData.nodeName(graphNode);
            FSharpOption<bool> isMinimal;
            // With no minimal set, IsMinimal stays None, which keeps "not computed" apart from
            // "computed and not minimal".
            if (minimalSetOpt == null)
            {
                isMinimal = null;
            }
            else
            {
                FSharpSet<int> minimalSet = minimalSetOpt.Value;
                isMinimal = FSharpOption<bool>.Some(minimalSet.Contains(graphNode.Id));
            }

            return FSharpOption<ReachableNodeInfo>.Some(
                new ReachableNodeInfo(distance, graphNodePath, isMinimal, kind, name, nodeId));
        }
    }

    /// <summary>
    /// Projects node data to a (Distance, Name, NodeId) tuple. Structural comparison of such tuples
    /// goes by distance first, then name, then id.
    /// </summary>
    [Serializable]
    internal sealed class ResultToTupleMapper : FSharpFunc<ReachableNodeInfo, Tuple<int, string, int>>
    {
        [DebuggerNonUserCode]
        internal ResultToTupleMapper()
        {
        }

        public override Tuple<int, string, int> Invoke(ReachableNodeInfo i)
        {
            return new Tuple<int, string, int>(i.Distance, i.Name, i.NodeId);
        }

        internal static readonly ResultToTupleMapper Instance = new ResultToTupleMapper();
    }

    /// <summary>
    /// Builds the public ResultItem from node data, adding a path string only when
    /// includePrismPaths is set.
    /// </summary>
    [Serializable]
    internal sealed class ResultItemMapper : FSharpFunc<ReachableNodeInfo, ReachabilityMcpData.ResultItem>
    {
        public FindReachabilitySetTool Tool;

        public bool includePrismPaths;

        public WorkspaceCodeGraphIndex graphIndex;

        [DebuggerNonUserCode]
        internal ResultItemMapper(FindReachabilitySetTool tool, bool includePrismPaths, WorkspaceCodeGraphIndex graphIndex)
        {
            this.Tool = tool;
            this.includePrismPaths = includePrismPaths;
            this.graphIndex = graphIndex;
        }

        public override ReachabilityMcpData.ResultItem Invoke(ReachableNodeInfo i)
        {
            FSharpOption<string> prismPathText;
            // When requested, the graph node path is converted with the workspace index and the
            // tool's symbols. Its short form is then rendered with ToUriString(false).
            if (includePrismPaths)
            {
                PrismPath prismPath = GraphNodePathHelper.convertGraphNodePathToPrismPath(i.GraphNodePath,
                    graphIndex, Tool.symbols);
                PrismPath shortPath = prismPath.Short;
                prismPathText = FSharpOption<string>.Some(shortPath.ToUriString(false));
            }
            else
            {
                // Without the flag, no conversion is done and the item's path is None.
                prismPathText = null;
            }

            return new ReachabilityMcpData.ResultItem(i.NodeId, i.Kind, i.Name, i.Distance, prismPathText, i.IsMinimal);
        }
    }

    /// <summary>
    /// Terminal step used by ExceptionToFailureHandler to record an UnknownError failure as the
    /// machine's result.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    internal sealed class FinalResultStep
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ReachabilityOutcome value;

        public FinalResultStep(ReachabilityOutcome value)
        {
            this.value = value;
        }

        internal bool Invoke(ref ReachabilityStateMachine sm)
        {
            sm.Data.Result = value;
            return true;
        }
    }
}
