/*
 * Defines the per-element steps that write RDF for namespace prefixes and unresolved ids, either
 * as Turtle text in a shared StringBuilder or as flags on a JSON-LD builder. It also defines the
 * helpers that keep each loop's enumerator disposed however the loop ends. An appender does not
 * finish its own step: it returns a follow-up step (ZeroStepCheck, NodeIdCompleteCheck or
 * JsonLdCompleteCheck). The holder classes call dispose, and the pair classes call tryFinally.
 * TurtleBuildStep turns the text gathered so far into the success result.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph.Rdf;
using Vallavan.Services.ModelContextProtocol.Data;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using StateMachine = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using ResultCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using UnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;

namespace Telemetry
{
    // The step bodies of the contextualization state machine: prefix and triple appenders, the
    // enumerator disposal and the try/finally pairing of each loop with it.
    internal static partial class RdfTaskStateMachines
    {
        internal sealed partial class ResumableMoveNextInfo
        {
            internal ResumableMoveNextInfo(ResumptionFunc<StateData> initialResumptionFunc) : base(initialResumptionFunc)
            {
                // The starting resumption function goes to the base constructor and is also kept
                // in this class's own field.
                this.initialResumptionFunc = initialResumptionFunc;
            }
        }

        /// <summary>
        /// Runs body, then compensation, also when body throws; a body that suspends gets its
        /// compensation when it completes after resuming.
        /// </summary>
        internal static bool tryFinally(ref StateMachine sm, UnitCode body, UnitCode compensation)
        {
            // Set to true when body ran to its end. False means body suspended and left a new
            // ResumptionFunc in sm.
            bool done;
            try
            {
                done = body.Invoke(ref sm);
            }
            catch
            {
                // The compensation runs first and the exception is then rethrown unchanged. Its
                // return value is ignored here, and if the compensation throws, that exception
                // replaces the original.
                compensation.Invoke(ref sm);
                throw;
            }
            if (done)
            {
                // The compensation's own completion flag becomes the result, so a compensation
                // that suspends leaves the whole step suspended.
                return compensation.Invoke(ref sm);
            }
            // Body suspended: capture the resumption it registered and wrap it, so the same
            // tryFinally surrounds it when it resumes. A body that suspends twice is wrapped
            // twice, and the compensation runs only when a resume finally returns true or throws.
            ResumptionFunc<StateData> resume = sm.ResumptionDynamicInfo.ResumptionFunc;
            // resume is read into a local before the field is overwritten. Reading sm's field
            // inside the lambda would find this wrapper itself and call it again.
            sm.ResumptionDynamicInfo.ResumptionFunc = (ref StateMachine s) => tryFinally(ref s, new UnitCode(resume.Invoke), compensation);
            return false;
        }

        /// <summary>
        /// Always reports completion, so it can stand as a finished step. A null enumerator is
        /// skipped.
        /// </summary>
        internal static bool dispose<T>(IEnumerator<T> resource)
        {
            resource?.Dispose();
            return true;
        }

        internal sealed partial class TurtleAppender
        {
            public override UnitCode Invoke(RdfNamespace ns)
            {
                // Writes one Turtle prefix directive. For example, prefix p and URI u give
                // "@prefix p: <u>." followed by a newline.
                sb.Append("@prefix ").Append(ns.Prefix).Append(": <").Append(ns.Uri).Append(">.\n");
                return new UnitCode(ZeroStepCheck.Invoke);
            }
        }

        internal sealed partial class ResourceHolder
        {
            /// <summary>
            /// Disposes this holder's enumerator and always reports completion.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => dispose(resource);
        }

        internal sealed partial class BodyCompensationPair
        {
            /// <summary>
            /// Pairs this body with its compensation through tryFinally, which covers both
            /// suspension and exceptions.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => tryFinally(ref sm, body, compensation);
        }

        /// <summary>An id naming no node is marked 'tool:unresolved true'.</summary>
        internal sealed partial class NodeIdTurtleAppender
        {
            public override UnitCode Invoke(int nodeId)
            {
                // The triple goes straight into the shared StringBuilder, so ids appear in the
                // text in the order the loop visits them.
                CodeGraphTurtle.AppendTriple(sb, nodeId, ToolSemanticMeta.ToolLabel.Unresolved, true);
                return new UnitCode(NodeIdCompleteCheck.Invoke);
            }
        }

        internal sealed partial class NodeIdResourceHolder
        {
            /// <summary>
            /// Disposes this holder's enumerator and always reports completion.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => dispose(resource);
        }

        internal sealed partial class NodeIdBodyCompensationPair
        {
            /// <summary>
            /// Pairs this body with its compensation through tryFinally.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => tryFinally(ref sm, body, compensation);
        }

        internal sealed partial class TurtleBuildStep
        {
            public override ResultCode Invoke(Unit unitVar)
            {
                // Takes the builder's text as it stands now; anything appended later would not
                // appear in the result.
                RdfResult success = RdfResult.NewSuccess(McpData.RdfOutput.Newturtle(sb.ToString()));
                // SuccessResultValue's step stores the value, and that step is what completes the
                // task.
                return new ResultCode(new SuccessResultValue(success).Invoke);
            }
        }

        internal sealed partial class JsonLdNodeAppender
        {
            public override UnitCode Invoke(int nodeId)
            {
                // The JSON-LD counterpart of NodeIdTurtleAppender: the same unresolved flag, added
                // to the builder instead of written as text.
                builder.AddToolFlag(nodeId, ToolSemanticMeta.ToolLabel.Unresolved, true);
                return new UnitCode(JsonLdCompleteCheck.Invoke);
            }
        }

        internal sealed partial class JsonLdResourceHolder
        {
            /// <summary>
            /// Disposes this holder's enumerator and always reports completion.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => dispose(resource);
        }

        internal sealed partial class JsonLdCompensationPair
        {
            /// <summary>
            /// Pairs this body with its compensation through tryFinally.
            /// </summary>
            internal bool Invoke(ref StateMachine sm) => tryFinally(ref sm, body, compensation);
        }
    }
}
