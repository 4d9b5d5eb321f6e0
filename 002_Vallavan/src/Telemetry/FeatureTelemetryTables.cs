/*
 * Builds at type load a fixed catalogue of every FeatureEventKind from its FeatureIdAttribute,
 * then filters and indexes it into lists, arrays, counts and frozen lookups by kind and by id.
 * Each record's freshness compares its versions with FeatureVersion, so FeatureVersion must be set
 * before FeatureInfos, and static fields initialise in the order written. A fixed table links
 * three telemetry kinds to the feature they report on. Every table is computed once and never
 * changes afterwards.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reflection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.FeatureTelemetry;
using FeatureInfo = Vallavan.Services.FeatureTelemetry.FeatureEventKindMetadata.FeatureInfo;

namespace Telemetry
{
    /// <summary>
    /// The tables behind FeatureEventKindMetadata and TelemetryEventKindMetadata: every
    /// FeatureEventKind with the id and versions of its FeatureIdAttribute, its freshness against
    /// this program's feature version, and the telemetry kinds that report on a feature.
    /// </summary>
    internal static class FeatureTelemetryTables
    {
        /// <summary>
        /// Each telemetry kind may appear once, since TelemetryMappingLookup is keyed by it and a
        /// repeat would throw while the type loads.
        /// </summary>
        internal static ImmutableArray<Tuple<TelemetryEventKind, FeatureEventKind>> TelemetryMappings = ImmutableArray.Create(
            Tuple.Create(TelemetryEventKind.ObjectIndexViewSettings, FeatureEventKind.ObjectIndexViewSettings),
            Tuple.Create(TelemetryEventKind.OpenTransferFieldsDialog, FeatureEventKind.TransferFields),
            Tuple.Create(TelemetryEventKind.McpServerStarted, FeatureEventKind.McpServer));

        /// <summary>
        /// Same pairs in the same order as TelemetryMappings, as an F# list.
        /// </summary>
        internal static FSharpList<Tuple<TelemetryEventKind, FeatureEventKind>> TelemetryMappingList = ListModule.OfSeq(TelemetryMappings);

        /// <summary>
        /// Maps a telemetry kind to its feature, e.g. McpServerStarted to McpServer; kinds not in
        /// the table have no entry.
        /// </summary>
        internal static FrozenDictionary<TelemetryEventKind, FeatureEventKind> TelemetryMappingLookup =
            TelemetryMappings.ToFrozenDictionary(TelemetryEventKindMetadata.TelemetryKindSelector.Invoke, TelemetryEventKindMetadata.FeatureKindSelector.Invoke);

        /// <summary>The program's version cut to major.minor, which features are fresh against.</summary>
        internal static Version FeatureVersion = Vallavan.Basis.PrismEnv.FeatureVersion(Vallavan.Basis.PrismEnv.FullProductVersion);

        /// <summary>
        /// Reads FeatureVersion through featureInfo, so it must stay below FeatureVersion or every
        /// kind would be judged against null and come out Unchanged.
        /// </summary>
        internal static ImmutableArray<FeatureInfo> FeatureInfos = Enum.GetValues<FeatureEventKind>().Select(featureInfo).ToImmutableArray();

        /// <summary>
        /// The earliest introduced version across all kinds.
        /// </summary>
        internal static Version MinVersion = FeatureInfos.Min(f => f.IntroducedInVersion);

        /// <summary>
        /// Each kind's latest version is its updated one if set, else its introduced one; e.g.
        /// introduced 1.2 and updated 1.4 counts as 1.4.
        /// </summary>
        internal static Version MaxVersion = FeatureInfos.Max(f => f.UpdatedInVersion.IsSome ? f.UpdatedInVersion.Item : f.IntroducedInVersion);

        internal static FSharpList<FeatureInfo> FeatureInfoList = ListModule.OfSeq(FeatureInfos);
        internal static FrozenDictionary<FeatureEventKind, FeatureInfo> FeatureInfoByKind = FeatureInfos.ToFrozenDictionary(FeatureEventKindMetadata.KindSelector.Invoke);
        /// <summary>
        /// Keyed by attribute id, so two kinds sharing an id make the type fail to load.
        /// </summary>
        internal static FrozenDictionary<string, FeatureInfo> FeatureInfoByName = FeatureInfos.ToFrozenDictionary(FeatureEventKindMetadata.IdSelector.Invoke);
        /// <summary>
        /// Counts every kind, while FeatureCount counts only those UnchangedPredicate accepts.
        /// </summary>
        internal static int FeatureIndex = FeatureInfos.Length;

        internal static FSharpFunc<FeatureInfo, bool> IsEnabledPredicate = FeatureEventKindMetadata.UnchangedPredicate.Instance;
        internal static FSharpFunc<FeatureInfo, bool> IsStablePredicate = FeatureEventKindMetadata.NewPredicate.Instance;
        internal static FSharpFunc<FeatureInfo, bool> IsDeprecatedPredicate = FeatureEventKindMetadata.UpdatedPredicate.Instance;

        /// <summary>
        /// EnabledFeatures and DisabledFeatures split all kinds by the one predicate, so together
        /// they hold each kind exactly once.
        /// </summary>
        internal static ImmutableArray<FeatureInfo> EnabledFeatures = FeatureInfos.Where(IsEnabledPredicate.Invoke).ToImmutableArray();
        internal static ImmutableArray<FeatureInfo> DisabledFeatures = FeatureInfos.Where(f => !IsEnabledPredicate.Invoke(f)).ToImmutableArray();
        internal static int FeatureCount = EnabledFeatures.Length;

        internal static ImmutableArray<FeatureInfo> PreviewFeatures = FeatureInfos.Where(IsStablePredicate.Invoke).ToImmutableArray();
        internal static IEnumerable<FeatureInfo> PreviewFeatureSequence = PreviewFeatures;
        internal static int PreviewCount = PreviewFeatures.Length;

        internal static ImmutableArray<FeatureInfo> StableFeatures = FeatureInfos.Where(IsDeprecatedPredicate.Invoke).ToImmutableArray();
        internal static IEnumerable<FeatureInfo> StableFeatureSequence = StableFeatures;
        internal static int StableCount = StableFeatures.Length;

        /// <summary>
        /// Holds kinds accepted by either NewPredicate or UpdatedPredicate, so it joins
        /// PreviewFeatures and StableFeatures.
        /// </summary>
        internal static ImmutableArray<FeatureInfo> DeprecatedFeatures = FeatureInfos.Where(f => IsStablePredicate.Invoke(f) || IsDeprecatedPredicate.Invoke(f)).ToImmutableArray();
        internal static IEnumerable<FeatureInfo> DeprecatedFeatureSequence = DeprecatedFeatures;
        internal static int DeprecatedCount = DeprecatedFeatures.Length;

        /// <summary>
        /// A kind's record from its FeatureIdAttribute: Updated when its later version is this
        /// program's feature version, New when it was introduced in it, otherwise Unchanged.
        /// </summary>
        internal static FeatureInfo featureInfo(FeatureEventKind kind)
        {
            // Every enum member must carry FeatureIdAttribute and an introduced version; otherwise
            // this throws while the type loads.
            var attribute = typeof(FeatureEventKind).GetField(kind.ToString()).GetCustomAttribute<FeatureIdAttribute>();
            Version introduced = attribute.IntroducedInVersion.Item;
            FSharpValueOption<Version> updated = attribute.UpdatedInVersion;
            // Updated is checked first, so a kind both introduced and updated in FeatureVersion
            // counts as Updated; with FeatureVersion 2.3, introduced 2.1 and updated 2.3 gives
            // Updated, introduced 2.3 alone gives New. Version.Equals compares all parts, so a
            // match needs the same number of parts.
            FeatureFreshness freshness =
                updated.IsSome && updated.Item.Equals(FeatureVersion) ? FeatureFreshness.Updated
                : introduced.Equals(FeatureVersion) ? FeatureFreshness.New
                : FeatureFreshness.Unchanged;
            return new FeatureInfo(kind, attribute.Id, introduced, updated, freshness);
        }
    }
}
