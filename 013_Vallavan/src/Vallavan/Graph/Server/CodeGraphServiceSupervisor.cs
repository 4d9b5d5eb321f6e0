using App.Comparison;
using Microsoft.FSharp.Control;
using Vallavan.Basis;

namespace Vallavan.Graph.Server;

public partial class CodeGraphServiceSupervisor
{
    internal static Trace<CodeGraphServiceSupervisor> trace = new(PrismActivitySources.activitySource);

    /// <summary>
    /// Forward every status change of <paramref name="service"/> to the
    /// supervisor's service-changed bus enriched with the service
    /// id.
    ///
    /// A disposed service is unsubscribed from the supervisor; any
    /// other status change is appended to the service's status history.
    /// </summary>
    private void startWatchingService(ICodeGraphService service, CodeGraphServiceId serviceId)
    {
        // The handler stays attached to the service; only the supervisor's subscription for
        // serviceId is dropped on disposal.
        service.StatusChanged += new FSharpHandler<CodeGraphStatusChangedEvent>((object _sender, CodeGraphStatusChangedEvent ev) =>
        {
            // Subscribers see every change, including disposal, before the supervisor updates its
            // own records.
            serviceChanged.Trigger(new CodeGraphServiceSupervisorEvent(service.Id, ev));

            // A disposed service (Exit) is never added to the history; it is unsubscribed
            // instead.
            if (ev.status.IsExit)
            {
                SupervisorOperations.Unsubscribe(this, serviceId, null);
            }
            else
            {
                SupervisorOperations.AppendStatusHistory(this, serviceId, ev);
            }
        });
    }
}
