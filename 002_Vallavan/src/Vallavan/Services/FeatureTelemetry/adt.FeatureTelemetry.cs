/*
 * Holds a feature catalogue. Its read-only properties forward to static tables in
 * Telemetry.FeatureTelemetryTables, and two lookups turn a string id into a FeatureInfo or its
 * kind through the id-keyed frozen dictionary. FeatureInfo is an immutable record of kind, id,
 * introduced version, optional updated version and freshness, with field-by-field equality,
 * hashing and ordering. The selector classes each read one field of a record, and the three
 * predicate classes each test freshness against one fixed case. No property here builds or caches
 * data; every access reads the table member again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace Vallavan.Services.FeatureTelemetry
{
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class FeatureEventKindMetadata
{
    /// <summary>
    /// Each property in this module is a pass-through getter, so its value is whatever the paired
    /// FeatureTelemetryTables member returns at the moment of access. The pairing of property to
    /// table member is set only here, so renaming either side means updating this mapping.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static System.Version prismVersion => global::Telemetry.FeatureTelemetryTables.MinVersion;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static System.Version FeatureSetVersion => global::Telemetry.FeatureTelemetryTables.MaxVersion;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> features => global::Telemetry.FeatureTelemetryTables.FeatureInfos;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpList<FeatureInfo> AllFeatureList => global::Telemetry.FeatureTelemetryTables.FeatureInfoList;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FrozenDictionary<FeatureEventKind, FeatureInfo> featuresByKind => global::Telemetry.FeatureTelemetryTables.FeatureInfoByKind;

    /// <summary>
    /// Keyed by string id. tryFindById, and tryFindFeatureKind through it, resolve ids against this
    /// dictionary, so its key comparer decides whether id matching is case-sensitive.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FrozenDictionary<string, FeatureInfo> featuresById => global::Telemetry.FeatureTelemetryTables.FeatureInfoByName;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static System.Version PrismVersion => global::Telemetry.FeatureTelemetryTables.FeatureVersion;

    /// <summary>
    /// Read from a table member rather than counted from features here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static int Count => global::Telemetry.FeatureTelemetryTables.FeatureIndex;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> UnchangedFeatures => global::Telemetry.FeatureTelemetryTables.EnabledFeatures;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> ChangedFeatures => global::Telemetry.FeatureTelemetryTables.DisabledFeatures;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static int UnchangedCount => global::Telemetry.FeatureTelemetryTables.FeatureCount;

    /// <summary>
    /// Exposed as an F# function value, so callers can hand it to list or seq functions without
    /// wrapping it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpFunc<FeatureInfo, bool> IsUnchanged => global::Telemetry.FeatureTelemetryTables.IsEnabledPredicate;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> NewFeatures => global::Telemetry.FeatureTelemetryTables.PreviewFeatures;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static IEnumerable<FeatureInfo> NewFeatureSeq => global::Telemetry.FeatureTelemetryTables.PreviewFeatureSequence;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static int NewCount => global::Telemetry.FeatureTelemetryTables.PreviewCount;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpFunc<FeatureInfo, bool> IsNew => global::Telemetry.FeatureTelemetryTables.IsStablePredicate;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> UpdatedFeatures => global::Telemetry.FeatureTelemetryTables.StableFeatures;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static IEnumerable<FeatureInfo> UpdatedFeatureSeq => global::Telemetry.FeatureTelemetryTables.StableFeatureSequence;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static int UpdatedCount => global::Telemetry.FeatureTelemetryTables.StableCount;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static FSharpFunc<FeatureInfo, bool> IsUpdated => global::Telemetry.FeatureTelemetryTables.IsDeprecatedPredicate;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static ImmutableArray<FeatureInfo> NewOrUpdatedFeatures => global::Telemetry.FeatureTelemetryTables.DeprecatedFeatures;

    [CompilationMapping(SourceConstructFlags.Value)]
    internal static IEnumerable<FeatureInfo> NewOrUpdatedFeatureSeq => global::Telemetry.FeatureTelemetryTables.DeprecatedFeatureSequence;

    [CompilationMapping(SourceConstructFlags.Value)]
    public static int NewOrUpdatedCount => global::Telemetry.FeatureTelemetryTables.DeprecatedCount;

    /// <summary>
    /// Looks the id up in featuresById and wraps a hit in ValueSome. A missing id yields ValueNone
    /// instead of an exception, and because FSharpValueOption is a struct, neither outcome
    /// allocates.
    /// </summary>
    public static FSharpValueOption<FeatureInfo> tryFindById(string id)
    {
        FeatureInfo info;
        return featuresById.TryGetValue(id, out info) ? FSharpValueOption<FeatureInfo>.NewValueSome(info) : FSharpValueOption<FeatureInfo>.ValueNone;
    }

    /// <summary>
    /// Reuses tryFindById so both lookups share one dictionary and one notion of a match, then
    /// projects the found record to its kind. For example, an id absent from the table gives
    /// ValueNone here as well.
    /// </summary>
    public static FSharpValueOption<FeatureEventKind> tryFindFeatureKind(string id)
    {
        FSharpValueOption<FeatureInfo> found = tryFindById(id);
        return found.IsSome ? FSharpValueOption<FeatureEventKind>.NewValueSome(found.Item.KindValue) : FSharpValueOption<FeatureEventKind>.ValueNone;
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class FeatureInfo : IEquatable<FeatureInfo>, IStructuralEquatable, IComparable<FeatureInfo>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These are the backing fields for the five record fields. They are internal so the
        /// selectors and predicates in this module can read them without going through the
        /// properties, and nothing here writes them after the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FeatureEventKind KindValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string IdValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal System.Version IntroducedValue;

        /// <summary>
        /// ValueNone means no updated version was recorded. In the orderings below, ValueNone sorts
        /// before any ValueSome.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpValueOption<Version> UpdatedValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FeatureFreshness FreshnessValue;

        /// <summary>
        /// Keeps every public and non-public field and property of FeatureInfo from being trimmed
        /// away whenever this constructor is kept.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(FeatureInfo))]
        public FeatureInfo(FeatureEventKind kind, string id, System.Version introducedInVersion, FSharpValueOption<System.Version> updatedInVersion, FeatureFreshness freshness)
        {
            // Stores the arguments as given, with no validation. A null id is still tolerated
            // later, because equality, ordering and hashing each handle null strings explicitly.
            this.KindValue = kind;
            this.IdValue = id;
            this.IntroducedValue = introducedInVersion;
            this.UpdatedValue = updatedInVersion;
            this.FreshnessValue = freshness;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FeatureEventKind Kind { [DebuggerNonUserCode] get { return this.KindValue; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Id { [DebuggerNonUserCode] get { return this.IdValue; } }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Version IntroducedInVersion { [DebuggerNonUserCode] get { return this.IntroducedValue; } }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpValueOption<Version> UpdatedInVersion { [DebuggerNonUserCode] get { return this.UpdatedValue; } }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FeatureFreshness Freshness { [DebuggerNonUserCode] get { return this.FreshnessValue; } }

        /// <summary>
        /// Formats the record with F#'s %+A structured printer, so every field, including the
        /// optional updated version, appears in the text.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FeatureInfo, string>>(new PrintfFormat<FSharpFunc<FeatureInfo, string>, Unit, string, string, FeatureInfo>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by Kind, then Id by ordinal (culture-free) comparison, then introduced version,
        /// then updated version, then freshness, and returns at the first field that differs. A
        /// null argument ranks below this instance, giving 1. Example: two records with the same
        /// kind and ids "a" and "b" compare as negative without the versions being looked at.
        /// </summary>
        public int CompareTo(FeatureInfo obj)
        {
            if (obj == null)
            {
                return 1;
            }
            int result = KindValue.CompareTo(obj.KindValue);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(IdValue, obj.IdValue);
            if (result != 0)
            {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Version>(LanguagePrimitives.GenericComparer, IntroducedValue, obj.IntroducedValue);
            if (result != 0)
            {
                return result;
            }
            result = UpdatedValue.CompareTo(obj.UpdatedValue, LanguagePrimitives.GenericComparer);
            if (result != 0)
            {
                return result;
            }
            return FreshnessValue.CompareTo(obj.FreshnessValue, LanguagePrimitives.GenericComparer);
        }

        /// <summary>
        /// Casts before delegating, so a null object reaches the null branch and returns 1, while
        /// an object of another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((FeatureInfo)obj);
        }

        /// <summary>
        /// Uses the same field order as CompareTo(FeatureInfo), but the introduced version, updated
        /// version and freshness use the supplied comparer instead of the default generic one. Kind
        /// and Id still compare directly.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (FeatureInfo)obj;
            if (other == null)
            {
                return 1;
            }
            int result = KindValue.CompareTo(other.KindValue);
            if (result != 0)
            {
                return result;
            }
            result = string.CompareOrdinal(IdValue, other.IdValue);
            if (result != 0)
            {
                return result;
            }
            result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Version>(comp, IntroducedValue, other.IntroducedValue);
            if (result != 0)
            {
                return result;
            }
            result = UpdatedValue.CompareTo(other.UpdatedValue, comp);
            if (result != 0)
            {
                return result;
            }
            return FreshnessValue.CompareTo(other.FreshnessValue, comp);
        }

        /// <summary>
        /// Folds the fields, from Freshness back to Kind, into one value. Each step adds the
        /// field's hash to the running hash shifted left by 6 and right by 2, then adds a fixed
        /// constant. Starting from 0, the first step's shift terms are both 0, so it yields the
        /// constant plus Freshness's hash.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (FreshnessValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (UpdatedValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Version>(comp, IntroducedValue) + ((hash << 6) + (hash >> 2)));
            // Id uses string's own hash and ignores comp, with a null id contributing 0.
            hash = -1640531527 + ((IdValue == null ? 0 : IdValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            // Kind contributes its value converted to byte rather than the result of a GetHashCode
            // call.
            hash = -1640531527 + ((byte)KindValue + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Delegates with F#'s generic equality comparer, so the parameterless hash agrees with the
        /// comparer-based one.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares field by field, matching the fields the hash uses. Id uses ordinal string
        /// equality, which counts two nulls as equal, and the version and freshness fields defer to
        /// comp.
        /// </summary>
        public bool Equals(FeatureInfo obj, IEqualityComparer comp)
        {
            return obj != null &&
                KindValue == obj.KindValue &&
                string.Equals(IdValue, obj.IdValue) &&
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Version>(comp, IntroducedValue, obj.IntroducedValue) &&
                UpdatedValue.Equals(obj.UpdatedValue, comp) &&
                FreshnessValue.Equals(obj.FreshnessValue, comp);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            return obj is FeatureInfo other && Equals(other, comp);
        }

        /// <summary>
        /// Makes the same checks as the comparer overload but uses F#'s default generic equality
        /// for the versions. A null argument is unequal.
        /// </summary>
        public bool Equals(FeatureInfo obj)
        {
            return obj != null &&
                KindValue == obj.KindValue &&
                string.Equals(IdValue, obj.IdValue) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Version>(IntroducedValue, obj.IntroducedValue) &&
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<System.Version>>(UpdatedValue, obj.UpdatedValue) &&
                FreshnessValue.Equals(obj.FreshnessValue);
        }

        /// <summary>
        /// Any object that is not a FeatureInfo, null included, is unequal, so this overload
        /// returns false on a foreign type instead of throwing as CompareTo(object) does.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            return obj is FeatureInfo other && Equals(other);
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal static class KindSelector
    {
        /// <summary>
        /// Reads the kind field directly from the record.
        /// </summary>
        internal static FeatureEventKind Invoke(FeatureInfo x)
        {
            return x.KindValue;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    [SpecialName]
    internal static class IdSelector
    {
        /// <summary>
        /// Reads the id field directly from the record.
        /// </summary>
        internal static string Invoke(FeatureInfo x)
        {
            return x.IdValue;
        }
    }

    [Serializable]
    internal sealed class UnchangedPredicate : FSharpFunc<FeatureInfo, bool>
    {
        /// <summary>
        /// A single shared instance. The predicate holds no fields, so one object can serve every
        /// caller.
        /// </summary>
        internal static readonly UnchangedPredicate Instance = new UnchangedPredicate();

        [DebuggerNonUserCode]
        internal UnchangedPredicate()
        {
        }

        public override bool Invoke(FeatureInfo x)
        {
            // True only when freshness equals the Unchanged case under F# generic equality.
            return x.FreshnessValue.Equals(FeatureFreshness.Unchanged, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class NewPredicate : FSharpFunc<FeatureInfo, bool>
    {
        internal static readonly NewPredicate Instance = new NewPredicate();

        [DebuggerNonUserCode]
        internal NewPredicate()
        {
        }

        public override bool Invoke(FeatureInfo x)
        {
            // True only when freshness equals the New case under F# generic equality.
            return x.FreshnessValue.Equals(FeatureFreshness.New, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class UpdatedPredicate : FSharpFunc<FeatureInfo, bool>
    {
        internal static readonly UpdatedPredicate Instance = new UpdatedPredicate();

        [DebuggerNonUserCode]
        internal UpdatedPredicate()
        {
        }

        public override bool Invoke(FeatureInfo x)
        {
            // True only when freshness equals the Updated case under F# generic equality.
            return x.FreshnessValue.Equals(FeatureFreshness.Updated, LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
}
