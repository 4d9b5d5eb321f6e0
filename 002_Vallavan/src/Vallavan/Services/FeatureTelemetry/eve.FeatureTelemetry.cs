/*
 * Maps telemetry event kinds to feature event kinds. The pair array, pair list and frozen lookup
 * are read from Telemetry.FeatureTelemetryTables, and tryFindFeatureByTelemetry answers single
 * lookups against the frozen dictionary. The two selector classes project a pair to its telemetry
 * side or its feature side.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace Vallavan.Services.FeatureTelemetry
{
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class TelemetryEventKindMetadata
{
    [CompilationMapping(SourceConstructFlags.Value)]
    public static ImmutableArray<Tuple<TelemetryEventKind, FeatureEventKind>> kinds => global::Telemetry.FeatureTelemetryTables.TelemetryMappings;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<Tuple<TelemetryEventKind, FeatureEventKind>> KindPairList => global::Telemetry.FeatureTelemetryTables.TelemetryMappingList;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FrozenDictionary<TelemetryEventKind, FeatureEventKind> featuresByTelemetry => global::Telemetry.FeatureTelemetryTables.TelemetryMappingLookup;

    /// <summary>
    /// Returns ValueNone both when the lookup table is null and when the kind has no entry, so a
    /// caller sees the same result in both cases. A hit is wrapped in ValueSome.
    /// </summary>
    public static FSharpValueOption<FeatureEventKind> tryFindFeatureByTelemetry(TelemetryEventKind id)
    {
        if (featuresByTelemetry == null)
        {
            return FSharpValueOption<FeatureEventKind>.ValueNone;
        }
        FeatureEventKind kind;
        return featuresByTelemetry.TryGetValue(id, out kind) ? FSharpValueOption<FeatureEventKind>.NewValueSome(kind) : FSharpValueOption<FeatureEventKind>.ValueNone;
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal static class TelemetryKindSelector
    {
        /// <summary>
        /// Returns the first tuple item, the telemetry kind.
        /// </summary>
        internal static TelemetryEventKind Invoke(Tuple<TelemetryEventKind, FeatureEventKind> arg)
        {
            return arg.Item1;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal static class FeatureKindSelector
    {
        /// <summary>
        /// Returns the second tuple item, the feature kind that the telemetry kind maps to.
        /// </summary>
        internal static FeatureEventKind Invoke(Tuple<TelemetryEventKind, FeatureEventKind> arg)
        {
            return arg.Item2;
        }
    }
}
}
