/*
 * Builds feature telemetry payloads and publishes each one twice: to the messenger as a
 * FeatureTelemetryPrismMessage, and to subscribers of the static F# event. Trigger wraps an event
 * kind with an optional workspace, object number and arguments, and shortens repeated exceptions
 * to a signature token. Outside potential end-user environments it also trial-serializes the
 * payload and drops its arguments if that throws. TriggerOutcome sends a search outcome instead,
 * but only when the kind lists that outcome. createSerializationCheck sets up the JSON options
 * that the snapshot save and load code also uses.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using Cysharp.Serialization.Json;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Workspace;

namespace Vallavan.Services.FeatureTelemetry;

[Serializable]
public sealed class FeatureTelemetry
{
    internal static int initStage;
    internal static Trace<FeatureTelemetry> trace = Trace.divert<FeatureTelemetry>();
    internal static Ulid processId = Ulid.NewUlid();
    internal static FSharpEvent<FeatureTelemetryPayload> @event = new();
    public static Ulid ProcessId => processId;
    internal static FeatureTelemetryMessenger messenger = FeatureTelemetryMessenger.Default;

    /// <summary>
    /// Holds the signature hashes of exceptions already sent in full. Only the keys matter, and
    /// every value is null unit.
    /// </summary>
    internal static ConcurrentDictionary<string, Unit> reportedExceptions = new();

    internal static JsonSerializerOptions serializationCheckOptions = createSerializationCheck();
    /// <summary>
    /// Each read builds a fresh options instance rather than returning serializationCheckOptions.
    /// </summary>
    public static JsonSerializerOptions JsonSerializerOptions => createSerializationCheck();

    public static IDisposable SuspendSerializationCheck() => serializationCheck.Use();
    internal static Private.SharedSuspendable serializationCheck = new(); // Disable TryJsonSerialize in FeatureTelemetry: ちょっと重いので抑制出来るように

    internal static FeatureTelemetryPayload SerializationSafePayload(FeatureTelemetryPayload ev)
    {
        try
        {
            // The trial serialization runs only when the shared counter reads zero and the
            // environment is not a potential end-user one. Otherwise the payload passes through
            // untouched.
            if (Volatile.Read(ref serializationCheck.counter) == 0 && !PrismEnv.IsPotentialEndUserEnvironment)
            {
                ev.TryJsonSerialize();
            }

            return ev;
        }
        catch (Exception)
        {
            // If anything throws, the payload keeps its id, kind, workspace, object and outcome,
            // but its arguments become null.
            return new FeatureTelemetryPayload(ev.Id, ev.Kind, ev.Workspace, ev.Object, null, ev.Outcome);
        }
    }

    internal static object ExceptionArguments(Exception ex)
    {
        var te = TelemetryException.Of(ex);
        // An empty hash is never recorded, so such exceptions are always sent in full. Otherwise
        // TryAdd succeeds only for the first exception with a given hash: the same fault raised
        // twice yields the full exception first, then an object holding only token set to its
        // hash.
        if (te.SignatureHash is "" || reportedExceptions.TryAdd(te.SignatureHash, null))
        {
            return te;
        }
        else
        {
            return new { token = te.SignatureHash };
        }
    }

    public static void Trigger(TelemetryEventKind kind, [OptionalArgument] FSharpOption<WorkspaceId> workspace = null, [OptionalArgument] FSharpOption<int> @object = null, [OptionalArgument] FSharpOption<object> arguments = null)
    {
        // Each payload gets its own new Ulid as its id, separate from the static ProcessId.
        var processId = Ulid.NewUlid();

        var ev = new FeatureTelemetryPayload(processId, kind,
            workspace == null ? null : FSharpOption<Ulid>.Some(workspace.Value.Item),
            @object == null ? FSharpValueOption<int>.ValueNone : FSharpValueOption<int>.NewValueSome(@object.Value),
            arguments?.Value switch
            {
                Exception ex => ExceptionArguments(ex),
                var value => value,
            }, FSharpValueOption<SearchOutcome>.ValueNone);

        var eventSafe = SerializationSafePayload(ev);
        messenger.Send(new FeatureTelemetryPrismMessage(eventSafe));
        @event.Trigger(eventSafe);
    }

    public static void TriggerOutcome(TelemetryEventKind kind, SearchOutcome outcome, [OptionalArgument] FSharpOption<WorkspaceId> workspace = null)
    {
        // An outcome the kind doesn't list is dropped without notice. This path carries no
        // arguments and does not go through the serialization check.
        if (kind.SearchOutcomes.Contains(outcome))
        {
            var processId = Ulid.NewUlid();

            var ev = new FeatureTelemetryPayload(processId, kind,
                workspace == null ? null : FSharpOption<Ulid>.Some(workspace.Value.Item),
                FSharpValueOption<int>.ValueNone, null, FSharpValueOption<SearchOutcome>.NewValueSome(outcome));

            messenger.Send(new FeatureTelemetryPrismMessage(ev));
            @event.Trigger(ev);
        }
    }
    public static FSharpAsync<IDisposable> TriggerOutcomeOnCancel(TelemetryEventKind kind, [OptionalArgument] FSharpOption<WorkspaceId> workspace = null)
    {
        // FSharpAsync.OnCancel registers the handler for the running async workflow, and disposing
        // the returned value removes it. On cancellation, a Cancelled outcome is still sent only
        // if the kind lists it.
        return FSharpAsync.OnCancel(FuncConvert.FromAction(() =>
        {
            TriggerOutcome(kind, SearchOutcome.Cancelled, workspace: workspace);
        }));
    }

    public static void Trigger2(TelemetryEventKind kind)
    => Trigger(kind, null, null, null);

    public static void Ping()
        => FeatureTelemetry.Trigger(TelemetryEventKind.Ping, arguments: FSharpOption<object>.Some(TelemetryPing.Value));

    internal static JsonSerializerOptions createSerializationCheck()
    {
        var options = new JsonSerializerOptions();
        if (!PrismEnv.IsPotentialEndUserEnvironment)
        {
            // Output stays unindented in potential end-user environments.
            options.WriteIndented = true;
        }
        options.DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingDefault;
        options.Converters.Add(new ExceptionJsonConverter());
        options.Converters.Add(new JsonStringEnumConverter());
        options.Converters.Add(new UlidJsonConverter());
        // Adds support for F# types such as options, and takes the rule for skipping None fields
        // from the options set above.
        JsonFSharpOptions.Default()
            .WithSkippableOptionFields(SkippableOptionFields.FromJsonSerializerOptions, false)
            .AddToJsonSerializerOptions(options);
        return options;
    }
}
