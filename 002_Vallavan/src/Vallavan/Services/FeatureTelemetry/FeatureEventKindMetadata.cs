namespace Vallavan.Services.FeatureTelemetry;

public static partial class FeatureEventKindMetadata
{
    /// <summary>The metadata of a kind; every FeatureEventKind member has an entry.</summary>
    public static FeatureInfo find(FeatureEventKind kind) => featuresByKind[kind];

    public sealed partial class FeatureInfo
    {
        /// <summary>The name written on the wire: the telemetry id, which stays when the member is renamed.</summary>
        public string WireName => IdValue;
    }
}
