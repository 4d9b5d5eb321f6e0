/*
 * Builds the resumable state machine that runs a cancellable task producing the source-code tool's
 * MCP result, starting from the supplied resumption function.
 */
using Microsoft.FSharp.Core.CompilerServices;
using IcedTasks;
using Res = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>;

namespace Telemetry
{
    static partial class SourceCodeTaskHelpers
    {
        internal sealed partial class ResumableMoveNext
        {
            /// <summary>The machine starts by running <paramref name="initialResumptionFunc"/>.</summary>
            public ResumableMoveNext(ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<Res, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Res>>> initialResumptionFunc)
                : base(initialResumptionFunc)
            {
                // The starting resumption function is also kept in this class's own field, besides
                // being handed to the base constructor.
                this.initialResumptionFunc = initialResumptionFunc;
            }
        }
    }
}
