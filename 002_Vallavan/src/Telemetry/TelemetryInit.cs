/*
 * Initializes the static fields of FeatureTelemetry once, in a fixed order: trace, process id,
 * event, messenger, reported-exception set, serialization-check options, then the
 * SharedSuspendable check. After each assignment it records a stage number, so a reader of
 * initStage can tell how far setup got. A nested closure type packages a cancelled-search report
 * for later invocation.
 */
using Microsoft.FSharp.Core;

namespace Telemetry
{
    internal static class TelemetryInit
    {
        internal static int InitStage;

        /// <summary>
        /// Each Volatile.Write of initStage has release semantics. The field assignment just before
        /// it is therefore visible to any thread that reads the new stage with a volatile read.
        /// </summary>
        static TelemetryInit()
        {
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.trace = new Vallavan.Basis.Trace<Vallavan.Services.FeatureTelemetry.FeatureTelemetry>(Vallavan.Basis.PrismActivitySources.activitySource);
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 1);
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.processId = System.Ulid.NewUlid();
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 2);
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.@event = new Microsoft.FSharp.Control.FSharpEvent<Vallavan.Services.FeatureTelemetry.FeatureTelemetryPayload>();
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 3);
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.messenger = Vallavan.Services.FeatureTelemetry.FeatureTelemetryMessenger.Default;
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 4);
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.reportedExceptions = new System.Collections.Concurrent.ConcurrentDictionary<string, Unit>();
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 5);
            // The options come from createSerializationCheck before serializationCheck itself is
            // created. Code that runs only after stage 8 can rely on both being set.
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.serializationCheckOptions = Vallavan.Services.FeatureTelemetry.FeatureTelemetry.createSerializationCheck();
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 7);
            Vallavan.Services.FeatureTelemetry.FeatureTelemetry.serializationCheck = new Vallavan.Services.FeatureTelemetry.Private.SharedSuspendable();
            System.Threading.Volatile.Write(ref Vallavan.Services.FeatureTelemetry.FeatureTelemetry.initStage, 8);
        }

        /// <summary>
        /// Closure that captures an event kind and an optional workspace. Invoking it reports
        /// SearchOutcome.Cancelled for that kind through TriggerOutcome, with the workspace passed
        /// along unchanged.
        /// </summary>
        [System.Serializable]
        internal sealed class CancelOutcomeTrigger : FSharpFunc<Unit,Unit>
        {
            public Vallavan.Services.FeatureTelemetry.TelemetryEventKind kind;
            public FSharpOption<Vallavan.Workspace.WorkspaceId> workspace;

            [System.Diagnostics.DebuggerNonUserCode]
            internal CancelOutcomeTrigger(Vallavan.Services.FeatureTelemetry.TelemetryEventKind kind, FSharpOption<Vallavan.Workspace.WorkspaceId> workspace)
            {
                this.kind = kind;
                this.workspace = workspace;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                Vallavan.Services.FeatureTelemetry.FeatureTelemetry.TriggerOutcome(kind, Vallavan.Services.FeatureTelemetry.SearchOutcome.Cancelled, workspace);
                // F# unit is represented as null in compiled code, so null is the function's unit
                // result.
                return null;
            }
        }
    }
}
