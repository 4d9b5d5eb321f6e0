using System;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.FeatureTelemetry;

/// <summary>
/// An event as FeatureTelemetry.Trigger raised it, before the collector pseudonymizes the workspace
/// and object: id, kind, workspace id, symbol id, arguments and search outcome.
/// </summary>
[Serializable]
public sealed class FeatureTelemetryPayload
{
    internal Ulid eun;
    internal TelemetryEventKind euo;
    internal FSharpOption<Ulid> eup;
    internal FSharpValueOption<int> euq;
    internal object eur;
    internal FSharpValueOption<SearchOutcome> eus;

    public FeatureTelemetryPayload(Ulid id, TelemetryEventKind kind, FSharpOption<Ulid> workspace, FSharpValueOption<int> @object, object arguments, FSharpValueOption<SearchOutcome> outcome)
    {
        eun = id;
        euo = kind;
        eup = workspace;
        euq = @object;
        eur = arguments;
        eus = outcome;
    }

    public Ulid Id => eun;
    public TelemetryEventKind Kind => euo;
    public string Name => euo.Name;
    public FSharpOption<Ulid> Workspace => eup;
    public FSharpValueOption<int> Object => euq;
    public FSharpValueOption<SearchOutcome> Outcome => eus;

    /// <summary>Serializes the arguments as they will be sent; throws when they cannot be.</summary>
    public void TryJsonSerialize()
    {
        if (eur != null)
        {
            JsonSerializer.Serialize(eur, eur.GetType(), FeatureTelemetry.serializationCheckOptions);
        }
    }
}
