using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Vallavan.Graph.Server;

namespace GraphServerAsync;

internal static partial class ServiceEventBindings
{
    /// <summary>Set by the supervisor's static constructor once its statics are ready.</summary>
    internal static int InitializationState;

    /// <summary>
    /// The supervisor's disposal: every service it still supervises is disposed, all at once.
    /// </summary>
    [Serializable]
    internal sealed class DisposeServicesFunction : FSharpFunc<Unit, Task>
    {
        public CodeGraphServiceSupervisor supervisor;

        internal DisposeServicesFunction(CodeGraphServiceSupervisor supervisor)
        {
            this.supervisor = supervisor;
        }

        public override Task Invoke(Unit unitVar) =>
            Task.WhenAll(supervisor.serviceResources.Select(kv => kv.Value.service.DisposeAsync().AsTask()));
    }
}
