using System.Linq;
using System.Reactive.Disposables;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Cleanup;

namespace Vallavan.Graph.Server;

public partial class CodeGraphServiceSupervisor
{
    public CodeGraphServiceSupervisor()
    {
        usage = new ResourceTracker<CodeGraphServiceSupervisor>();
        serviceChanged = new FSharpEvent<CodeGraphServiceSupervisorEvent>();
        gate = new System.Threading.Lock();
        serviceResources = MapModule.Empty<CodeGraphServiceId, SupervisedCodeGraphService>();
    }

    FSharpList<ICodeGraphService> ICodeGraphServiceSupervisor.Services =>
        ListModule.OfSeq(serviceResources.Select(kv => kv.Value.service));

    /// <summary>
    /// Records the service with an empty history and starts forwarding its status changes. The
    /// status handler stays attached to the service (see startWatchingService), so the recorded
    /// subscription has nothing of its own to release.
    /// </summary>
    void ICodeGraphServiceSupervisor.Supervise(ICodeGraphService service)
    {
        usage.Guard(FSharpOption<string>.Some(nameof(CodeGraphServiceSupervisor)));
        var serviceId = service.Id;
        using (gate.EnterScope())
        {
            serviceResources = MapModule.Add(serviceId, new SupervisedCodeGraphService(service, FSharpList<CodeGraphServiceSupervisorHistoryItem>.Empty, System.Reactive.Disposables.Disposable.Empty), serviceResources);
        }
        startWatchingService(service, serviceId);
    }
}
