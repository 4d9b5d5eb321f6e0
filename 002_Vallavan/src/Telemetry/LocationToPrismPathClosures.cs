using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Syntax.PrismPath;

namespace Telemetry
{
    /// <summary>The task that location_to_prism_path binds: the tool and request it resolves, and its starter.</summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class LocationToPrismPathClosures
    {
        /// <summary>The captured inputs of one lookup.</summary>
        internal struct LocationPathStateMachine
        {
            public LocationToPrismPathTool @this;
            public LocationToPrismPathMcpData.Request location;
        }

        /// <summary>Starts the lookup of the captured state with the token it is given.</summary>
        [Serializable]
        internal sealed class StateMachineTaskStarter : FSharpFunc<CancellationToken, Task<FSharpResult<PrismPath, Tuple<McpError, FSharpOption<string>>>>>
        {
            public LocationPathStateMachine machine;

            internal StateMachineTaskStarter(LocationPathStateMachine machine)
            {
                this.machine = machine;
            }

            public override Task<FSharpResult<PrismPath, Tuple<McpError, FSharpOption<string>>>> Invoke(CancellationToken ct) =>
                ct.IsCancellationRequested
                    ? Task.FromCanceled<FSharpResult<PrismPath, Tuple<McpError, FSharpOption<string>>>>(ct)
                    : machine.@this.resolvePrismPath(machine.location, ct);
        }
    }
}
