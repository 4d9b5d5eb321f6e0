/*
 * The static constructor sets the messenger's token and marks field euu as 1. It then builds the
 * shared FeatureTelemetryMessenger over WeakReferenceMessenger.Default and marks euu as 2 once
 * instance is assigned.
 */
using System.Threading;
using Vallavan.Services.FeatureTelemetry;

namespace Telemetry
{
    internal static class MessengerBootstrap
    {
        internal static int InitStage;

        static MessengerBootstrap()
        {
            FeatureTelemetryMessenger.token = FeatureTelemetryToken.jvr;
            Volatile.Write(ref FeatureTelemetryMessenger.euu, 1);
            FeatureTelemetryMessenger.instance = new FeatureTelemetryMessenger(CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default);
            Volatile.Write(ref FeatureTelemetryMessenger.euu, 2);
        }
    }
}
