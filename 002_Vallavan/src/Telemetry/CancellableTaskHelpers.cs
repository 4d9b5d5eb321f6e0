/*
 * Builds the resumable body of a cancellable task that answers a shortest-path request with an
 * RdfResult. FindShortestPathClosure creates a FindShortestPathMachine on each invocation and
 * pairs the machine's body with an exception-to-code handler. The machine's Invoke checks two
 * required string fields, then parses the source and target paths, stopping at the first failure.
 * That failure goes to one of four FailStep classes, which stores it as the task result. When
 * every check passes, it resolves a graph service, prepares the source node-id lookup, and hands
 * the target path and graph service to ResolveNodeContinuation, which receives the lookup's
 * result.
 */
#pragma warning disable 1182, 3218

using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using NodeIdResult = Microsoft.FSharp.Core.FSharpResult<int, System.Tuple<Vallavan.Services.ModelContextProtocol.Data.McpError, Microsoft.FSharp.Core.FSharpOption<string>>>;

namespace Telemetry
{
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Core.CompilerServices;
    using Microsoft.FSharp.Quotations;
    using Vallavan.Services.ModelContextProtocol.Data;
    using Vallavan.Services.ModelContextProtocol.Tools;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using TaskData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<RdfResult, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<RdfResult>>;

    internal static partial class CancellableTaskHelpers
    {
        internal sealed partial class FindShortestPathClosure : FSharpFunc<Unit, ResumableCode<TaskData, RdfResult>>
        {
            /// <summary>
            /// Runs each time the task body is requested and builds a new machine from this
            /// closure's Tool, request and ct, so no machine state is reused between runs. The
            /// result wraps the machine's code together with the shared UnknownErrorHandler
            /// instance in a TryWithComputation.
            /// </summary>
            public override ResumableCode<TaskData, RdfResult> Invoke(Unit unitVar)
            {
                FindShortestPathMachine builder;
                builder = new FindShortestPathMachine(this.Tool, this.request, this.ct);
                ResumableCode<TaskData, RdfResult> body = new ResumableCode<TaskData, RdfResult>(new ResumableResultInvoker(builder).Invoke);
                // The handler is a function from an exception to further resumable code, and its
                // single Instance is reused rather than allocated on each run.
                FSharpFunc<Exception, ResumableCode<TaskData, RdfResult>> handler = UnknownErrorHandler.Instance;
                return new ResumableCode<TaskData, RdfResult>(new TryWithComputation(body, handler).Invoke);
            }
        }

        /// <summary>
        /// Holds the inputs of one shortest-path request, and in Invoke runs the synchronous
        /// validation and parsing steps that come before the node-id lookup. Its three fields are
        /// set only by the constructor below.
        /// </summary>
        [Serializable]
        internal sealed class FindShortestPathMachine : FSharpFunc<Unit, ResumableCode<TaskData, RdfResult>>
        {
            /// <summary>
            /// Supplies graphProvider and symbols for resolving the graph service, and symbols
            /// again for the source node lookup.
            /// </summary>
            public Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathTool Tool;

            public Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request request;

            /// <summary>
            /// Not read during validation; it is only forwarded to ResolveNodeContinuation.
            /// </summary>
            public System.Threading.CancellationToken ct;

            [DebuggerNonUserCode]
            internal FindShortestPathMachine(Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathTool tool, Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request request, System.Threading.CancellationToken ct)
            {
                this.Tool = tool;
                this.request = request;
                this.ct = ct;
            }

            /// <summary>
            /// Returns the next piece of resumable code rather than a result: a FailStep code when
            /// a check fails, otherwise code that awaits the source node id. Checks run strictly in
            /// order and stop at the first failure, so a request missing both required strings
            /// reports only the first missing one.
            /// </summary>
            public override ResumableCode<TaskData, RdfResult> Invoke(Unit unitVar)
            {
                FSharpResult<string, Tuple<McpError, string>> _arg;
                FSharpResult<string, Tuple<McpError, string>> _arg_1;
                McpData.Result<Vallavan.Syntax.PrismPath.PrismPath> _arg_2;
                McpData.Result<Vallavan.Syntax.PrismPath.PrismPath> _arg_3;
                // error, message and failure are scratch locals shared by every failure branch
                // below.
                McpError error;
                string message;
                RdfResult failure;
                // The selector is a quotation deserialized from the byte table on every Invoke
                // call and cast to a function from Request to string. required applies it to
                // this.request and returns an FSharpResult holding either the string or an
                // McpError paired with a message.
                _arg = McpValidate.@required<FindShortestPathToolMcpData.Request, string>(FSharpExpr.Cast<FSharpFunc<FindShortestPathToolMcpData.Request, string>>(FSharpExpr.Deserialize40(typeof(CancellableTaskHelpers), new Type[]
                {
                    typeof(Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
                {
                    1, 5, 95, 97, 114, 103, 49, 1, 1, 48,
                    1, 0, 1, 10, 83, 111, 117, 114, 99, 101,
                    80, 97, 116, 104, 1, 1, 49, 1, 1, 50,
                    1, 1, 51, 1, 1, 52, 1, 10, 68, 101,
                    98, 117, 103, 82, 97, 110, 103, 101, 1, 108,
                    67, 58, 92, 119, 111, 114, 107, 115, 112, 97,
                    99, 101, 92, 114, 101, 112, 111, 115, 92, 115,
                    116, 97, 116, 105, 99, 97, 108, 45, 112, 114,
                    105, 115, 109, 92, 80, 114, 105, 115, 109, 70,
                    111, 114, 65, 76, 92, 115, 114, 99, 92, 83,
                    101, 114, 118, 105, 99, 101, 115, 92, 77, 111,
                    100, 101, 108, 67, 111, 110, 116, 101, 120, 116,
                    80, 114, 111, 116, 111, 99, 111, 108, 92, 84,
                    111, 111, 108, 115, 92, 70, 105, 110, 100, 83,
                    104, 111, 114, 116, 101, 115, 116, 80, 97, 116,
                    104, 84, 111, 111, 108, 46, 102, 115, 0, 128,
                    186, 5, 2, 0, 1, 2, 1, 2, 0, 0,
                    0, 4, 1, 2, 3, 0, 1, 1, 0, 0,
                    1, 0, 8, 1, 1, 2, 4, 2, 1, 1,
                    2, 5, 2, 0, 1, 1, 2, 6, 2, 1,
                    1, 2, 5, 2, 0, 1, 1, 2, 7, 2,
                    0, 1, 1, 2, 7, 2, 0, 1, 1, 2,
                    7, 2, 0, 1, 1, 2, 7, 2, 0, 0,
                    0, 0, 1, 0, 12, 8, 1, 1, 2, 5,
                    2, 0, 0, 0, 1, 0, 8, 1, 1, 2,
                    6, 2, 1, 1, 2, 5, 2, 0, 1, 1,
                    2, 7, 2, 0, 1, 1, 2, 7, 2, 0,
                    1, 1, 2, 7, 2, 0, 1, 1, 2, 7,
                    2, 0, 0, 0, 1, 0, 12, 9, 1, 1,
                    2, 5, 2, 0, 0, 0, 1, 0, 20, 62,
                    1, 1, 2, 7, 2, 0, 0, 0, 1, 0,
                    20, 61, 1, 1, 2, 7, 2, 0, 0, 0,
                    1, 0, 20, 62, 1, 1, 2, 7, 2, 0,
                    0, 0, 1, 0, 20, 73, 1, 1, 2, 7,
                    2, 0, 0, 0, 0, 0, 0
                })), this.request);
                // Tag 0 is the Ok case of FSharpResult, so any other tag is an error. The pair is
                // unpacked and passed to failureWith with the message first and the error second,
                // the reverse of the tuple order.
                if (_arg.Tag != 0)
                {
                    error = _arg.ErrorValue.Item1;
                    message = _arg.ErrorValue.Item2;
                    failure = McpErrorModule.failureWith<McpData.RdfOutput>(message, error);
                    // Ends the run here: FailStepOne stores the failure as the task result, and no
                    // later step executes.
                    return new ResumableCode<TaskData, RdfResult>(new FailStepOne(failure).Invoke);
                }
                // Second required check, with the same shape as the first but its own quotation
                // bytes; it only runs if the first check passed.
                _arg_1 = McpValidate.@required<FindShortestPathToolMcpData.Request, string>(FSharpExpr.Cast<FSharpFunc<FindShortestPathToolMcpData.Request, string>>(FSharpExpr.Deserialize40(typeof(CancellableTaskHelpers), new Type[]
                {
                    typeof(Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request),
                    typeof(Tuple<,>),
                    typeof(string),
                    typeof(Tuple<,,,,>),
                    typeof(int)
                }, Array.Empty<Type>(), Array.Empty<FSharpExpr>(), new byte[]
                {
                    1, 5, 95, 97, 114, 103, 50, 1, 1, 48,
                    1, 0, 1, 10, 84, 97, 114, 103, 101, 116,
                    80, 97, 116, 104, 1, 1, 49, 1, 1, 50,
                    1, 1, 51, 1, 1, 52, 1, 10, 68, 101,
                    98, 117, 103, 82, 97, 110, 103, 101, 1, 108,
                    67, 58, 92, 119, 111, 114, 107, 115, 112, 97,
                    99, 101, 92, 114, 101, 112, 111, 115, 92, 115,
                    116, 97, 116, 105, 99, 97, 108, 45, 112, 114,
                    105, 115, 109, 92, 80, 114, 105, 115, 109, 70,
                    111, 114, 65, 76, 92, 115, 114, 99, 92, 83,
                    101, 114, 118, 105, 99, 101, 115, 92, 77, 111,
                    100, 101, 108, 67, 111, 110, 116, 101, 120, 116,
                    80, 114, 111, 116, 111, 99, 111, 108, 92, 84,
                    111, 111, 108, 115, 92, 70, 105, 110, 100, 83,
                    104, 111, 114, 116, 101, 115, 116, 80, 97, 116,
                    104, 84, 111, 111, 108, 46, 102, 115, 0, 128,
                    186, 5, 2, 0, 1, 2, 1, 2, 0, 0,
                    0, 4, 1, 2, 3, 0, 1, 1, 0, 0,
                    1, 0, 8, 1, 1, 2, 4, 2, 1, 1,
                    2, 5, 2, 0, 1, 1, 2, 6, 2, 1,
                    1, 2, 5, 2, 0, 1, 1, 2, 7, 2,
                    0, 1, 1, 2, 7, 2, 0, 1, 1, 2,
                    7, 2, 0, 1, 1, 2, 7, 2, 0, 0,
                    0, 0, 1, 0, 12, 8, 1, 1, 2, 5,
                    2, 0, 0, 0, 1, 0, 8, 1, 1, 2,
                    6, 2, 1, 1, 2, 5, 2, 0, 1, 1,
                    2, 7, 2, 0, 1, 1, 2, 7, 2, 0,
                    1, 1, 2, 7, 2, 0, 1, 1, 2, 7,
                    2, 0, 0, 0, 1, 0, 12, 9, 1, 1,
                    2, 5, 2, 0, 0, 0, 1, 0, 20, 65,
                    1, 1, 2, 7, 2, 0, 0, 0, 1, 0,
                    20, 61, 1, 1, 2, 7, 2, 0, 0, 0,
                    1, 0, 20, 65, 1, 1, 2, 7, 2, 0,
                    0, 0, 1, 0, 20, 73, 1, 1, 2, 7,
                    2, 0, 0, 0, 0, 0, 0
                })), this.request);
                // Same error handling as the first check, finishing through FailStepTwo.
                if (_arg_1.Tag != 0)
                {
                    error = _arg_1.ErrorValue.Item1;
                    message = _arg_1.ErrorValue.Item2;
                    failure = McpErrorModule.failureWith<McpData.RdfOutput>(message, error);
                    return new ResumableCode<TaskData, RdfResult>(new FailStepTwo(failure).Invoke);
                }
                // Parsing happens only after both required checks succeed, and the source path is
                // parsed before the target.
                _arg_2 = Vallavan.Services.ModelContextProtocol.Tools.PrismToolServiceHelper.tryParsePrismPath(this.request.SourcePathValue);
                // Any case other than Success counts as a failure; castFailure turns that Result
                // of PrismPath into an RdfResult so it can become the task result.
                if (!((object)_arg_2 is McpData.Result<Vallavan.Syntax.PrismPath.PrismPath>.Success sourceParsed))
                {
                    failure = McpErrorModule.castFailure<Vallavan.Syntax.PrismPath.PrismPath, McpData.RdfOutput>(_arg_2);
                    return new ResumableCode<TaskData, RdfResult>(new FailStepThree(failure).Invoke);
                }
                // _data is the parsed source path, kept for the node lookup below.
                Vallavan.Syntax.PrismPath.PrismPath sourcePrismPath = sourceParsed._data;
                // If the source parses but the target does not, the target failure is returned
                // through FailStepFour and the parsed source is dropped.
                _arg_3 = Vallavan.Services.ModelContextProtocol.Tools.PrismToolServiceHelper.tryParsePrismPath(this.request.TargetPathValue);
                if (!((object)_arg_3 is McpData.Result<Vallavan.Syntax.PrismPath.PrismPath>.Success targetParsed))
                {
                    failure = McpErrorModule.castFailure<Vallavan.Syntax.PrismPath.PrismPath, McpData.RdfOutput>(_arg_3);
                    return new ResumableCode<TaskData, RdfResult>(new FailStepFour(failure).Invoke);
                }
                Vallavan.Syntax.PrismPath.PrismPath targetPrismPath = targetParsed._data;
                // The graph service is resolved only after both paths parse, so invalid paths fail
                // before any graph access. The same instance serves the source lookup and is
                // captured for the continuation.
                Vallavan.Graph.ICodeGraphService graphService = Vallavan.Services.ModelContextProtocol.Tools.PrismToolServiceHelper.requireGraphServiceFor(this.Tool.graphProvider, this.Tool.symbols);
                FSharpFunc<CancellationToken, TaskAwaiter<NodeIdResult>> _arg_4;
                // getGraphNodeIdAsync returns an F# Async, which does not run until started.
                // AsyncStartFunc turns it into a function from a CancellationToken to a
                // TaskAwaiter, so the lookup begins only when a token is supplied.
                FSharpAsync<NodeIdResult> _arg_5 = Vallavan.Services.ModelContextProtocol.Tools.PrismToolServiceHelper.getGraphNodeIdAsync(sourcePrismPath, this.Tool.symbols, graphService);
                _arg_4 = new AsyncStartFunc(_arg_5);
                // The continuation takes the source node-id result: an int on success, or an
                // McpError with an optional message. It captures targetPrismPath and graphService
                // because they exist only as locals here.
                FSharpFunc<NodeIdResult, ResumableCode<TaskData, RdfResult>> _arg_6 = new ResolveNodeContinuation(this.Tool, this.request, this.ct, targetPrismPath, graphService);
                // The returned code couples the lookup's start function with the continuation that
                // consumes its result.
                return new ResumableCode<TaskData, RdfResult>(new NodeIdAwaitMachine(_arg_4, _arg_6).Invoke);
            }
        }

        /// <summary>
        /// Carries a failure found by the first required check. Each FailStep class holds one
        /// finished RdfResult, and its Invoke copies that result into the state machine's
        /// Data.Result.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FailStepOne
        {
            /// <summary>
            /// The failure result, set once in the constructor and read only by Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;

            public FailStepOne(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Returning true tells the resumable state machine that this step completed without
            /// suspending, so the stored failure becomes the task's result.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                sm.Data.Result = this.value;
                return true;
            }
        }

        /// <summary>
        /// Same layout and behaviour as FailStepOne; used when the second required check fails.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FailStepTwo
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;

            public FailStepTwo(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Writes the stored failure and reports completion, as FailStepOne does.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                sm.Data.Result = this.value;
                return true;
            }
        }

        /// <summary>
        /// Holds the failure from parsing the source path.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FailStepThree
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;

            public FailStepThree(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Same as the other FailStep classes: it stores the result and returns true.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                sm.Data.Result = this.value;
                return true;
            }
        }

        /// <summary>
        /// Holds the failure from parsing the target path, which is reached only after the source
        /// path parsed.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Auto, CharSet=CharSet.Auto), SpecialName, CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class FailStepFour
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value;

            public FailStepFour(Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Same as the other FailStep classes: it stores the result and returns true.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                sm.Data.Result = this.value;
                return true;
            }
        }

        [Serializable]
        internal sealed partial class ResolveNodeContinuation : FSharpFunc<NodeIdResult, ResumableCode<TaskData, RdfResult>>
        {
            /// <summary>
            /// Tool, request and ct are the same values the machine held, passed on unchanged.
            /// </summary>
            public Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathTool Tool;

            public Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request request;

            public System.Threading.CancellationToken ct;

            /// <summary>
            /// The target path parsed in FindShortestPathMachine.Invoke after the source path
            /// succeeded.
            /// </summary>
            public Vallavan.Syntax.PrismPath.PrismPath targetPrismPath;

            /// <summary>
            /// The same instance that was passed to the source node-id lookup.
            /// </summary>
            public Vallavan.Graph.ICodeGraphService graphService;

            [DebuggerNonUserCode]
            internal ResolveNodeContinuation(Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathTool tool, Vallavan.Services.ModelContextProtocol.Tools.FindShortestPathToolMcpData.Request request, System.Threading.CancellationToken ct, Vallavan.Syntax.PrismPath.PrismPath targetPrismPath, Vallavan.Graph.ICodeGraphService graphService)
            {
                // The constructor only stores its arguments and does no validation.
                this.Tool = tool;
                this.request = request;
                this.ct = ct;
                this.targetPrismPath = targetPrismPath;
                this.graphService = graphService;
            }
        }
    }
}
