/*
 * Wraps FeatureTelemetryCollectorMessage.NewDispose as an F# function value from a unit reply
 * channel to a collector message. Callers share the single static Instance instead of allocating a
 * closure.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Telemetry
{    
    internal static partial class AsyncCompensation
    {
        internal sealed partial class DisposeMessageFunc : FSharpFunc<FSharpAsyncReplyChannel<Microsoft.FSharp.Core.Unit>,Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage>
        {
            public override Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage Invoke(FSharpAsyncReplyChannel<Microsoft.FSharp.Core.Unit> Item)
            {
                return Vallavan.Services.FeatureTelemetry.FeatureTelemetryCollectorMessage.NewDispose(Item);
            }
            
            internal static readonly DisposeMessageFunc Instance = new DisposeMessageFunc();
        }
    }
}
