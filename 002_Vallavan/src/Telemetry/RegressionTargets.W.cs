/*
 * Builds shared System.Text.Json settings and an empty version-1 regression target document once,
 * in the static constructor. The compact and indented fields point to option objects owned by
 * RegressionTargets, which the constructor configures in place. The default and alternate fields
 * are fresh instances whose settings are left at library defaults here.
 */
namespace Telemetry;
#nullable enable

/// <summary>Shared serializer settings and defaults for regression target documents.</summary>
internal static class RegressionJsonSettings {
/// <summary>Default serializer options for compact target JSON.</summary>
internal static readonly global::System.Text.Json.JsonSerializerOptions CompactJsonOptions;
/// <summary>Serializer options set up for compact target JSON.</summary>
internal static readonly global::System.Text.Json.JsonSerializerOptions DefaultJsonOptions;
/// <summary>Serializer options for pretty-printed target JSON.</summary>
internal static readonly global::System.Text.Json.JsonSerializerOptions IndentedJsonOptions;
/// <summary>Serializer options set up for pretty-printed target JSON.</summary>
internal static readonly global::System.Text.Json.JsonSerializerOptions AlternateJsonOptions;
/// <summary>Empty version-1 target document.</summary>
internal static readonly global::Vallavan.Services.Dump.Canonical.RegressionTargets.RegressionTargetsDocument EmptyRegressionTargets;

/// <summary>
/// Runs once, before the first access to any of these fields, so every reader sees fully configured
/// options.
/// </summary>
static RegressionJsonSettings() {
    DefaultJsonOptions = new global::System.Text.Json.JsonSerializerOptions();
    // Configures the shared SecondaryJsonOptions in place: null properties are left out on write,
    // output stays on one line, and property names match regardless of case on read. These setters
    // throw InvalidOperationException if those options were already used to serialize.
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.SecondaryJsonOptions.DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull;
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.SecondaryJsonOptions.WriteIndented = false;
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.SecondaryJsonOptions.PropertyNameCaseInsensitive = true;
    // This holds the same instance rather than a copy, so later changes to SecondaryJsonOptions
    // also show through CompactJsonOptions.
    CompactJsonOptions = global::Vallavan.Services.Dump.Canonical.RegressionTargets.SecondaryJsonOptions;
    AlternateJsonOptions = new global::System.Text.Json.JsonSerializerOptions();
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.TertiaryJsonOptions.DefaultIgnoreCondition = global::System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull;
    // These are the same settings as the compact set, except that the output is indented.
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.TertiaryJsonOptions.WriteIndented = true;
    global::Vallavan.Services.Dump.Canonical.RegressionTargets.TertiaryJsonOptions.PropertyNameCaseInsensitive = true;
    IndentedJsonOptions = global::Vallavan.Services.Dump.Canonical.RegressionTargets.TertiaryJsonOptions;
    // The document is version 1 with zero selectors, flows and shortest-path targets, held as
    // empty arrays rather than null.
    EmptyRegressionTargets = new global::Vallavan.Services.Dump.Canonical.RegressionTargets.RegressionTargetsDocument(
    1, new global::Vallavan.Services.Dump.Canonical.RegressionTargets.ObjectSelector[0], new global::Vallavan.Services.Dump.Canonical.RegressionTargets.FlowTarget[0], new global::Vallavan.Services.Dump.Canonical.RegressionTargets.ShortestPathTarget[0]
    );
}

}
