/*
 * Holds one batch of telemetry events as an immutable record with six fields: version string,
 * product name, schema number, Ulid id, source and event array. Each field is exposed under a
 * lowercase JSON property name. The constructor only stores its arguments, while CurrentSchema and
 * CurrentProduct supply current values that nothing here applies, so callers pass them in.
 * Equality, hashing and ordering are structural over all six fields. Ordering compares the fields
 * in declaration order, and the hash folds them in reverse.
 */
using System.Collections;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using S1 = Microsoft.FSharp.Core.PrintfFormat<
  Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.TelemetryCollection, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Services.FeatureTelemetry.TelemetryCollection
>;
using ser = System.SerializableAttribute;
using __ = Vallavan.Services.FeatureTelemetry.TelemetryCollection;

namespace Vallavan.Services.FeatureTelemetry {
  [ser()]
  public sealed class TelemetryCollection: System.IEquatable<__>, IStructuralEquatable, System.IComparable<__>, System.IComparable, IStructuralComparable {
    /// <summary>
    /// The constructor does not default to these constants, so a deserialized or hand-built
    /// instance may carry other values.
    /// </summary>
    static public int CurrentSchema => 2;
    static public string CurrentProduct => "al";
    internal string versionValue;
    internal string productValue;
    internal int schemaValue;
    /// <summary>
    /// Id, source and events defer to their own equality, hashing and comparison, so the record is
    /// only as structural as those types are.
    /// </summary>
    internal System.Ulid idValue;
    internal TelemetrySource sourceValue;
    internal ImmutableArray<TelemetryEvent> eventsValue;
    [System.Text.Json.Serialization.JsonPropertyName("version")]
    public string Version => versionValue;
    [System.Text.Json.Serialization.JsonPropertyName("product")]
    public string Product => productValue;
    [System.Text.Json.Serialization.JsonPropertyName("schema")]
    public int Schema => schemaValue;
    [System.Text.Json.Serialization.JsonPropertyName("id")]
    public System.Ulid Id => idValue;
    [System.Text.Json.Serialization.JsonPropertyName("source")]
    public TelemetrySource Source => sourceValue;
    [System.Text.Json.Serialization.JsonPropertyName("events")]
    public ImmutableArray<TelemetryEvent> Events => eventsValue;
    [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields, typeof(__))]
    public TelemetryCollection(string version, string product, int schema, System.Ulid id, TelemetrySource source, ImmutableArray<TelemetryEvent> events) {
      this.versionValue = version;
      this.productValue = product;
      this.schemaValue = schema;
      this.idValue = id;
      this.sourceValue = source;
      this.eventsValue = events;
    }
    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"TelemetryCollection {{ Version = {this.Version}, Product = {this.Product}, Schema = {this.Schema}, Id = {this.Id}, Source = {this.Source}, Events = {this.Events} }}";
    public int CompareTo(__ obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((__)obj);
    public int CompareTo(object obj, IComparer comp) => CompareWith((__)obj, comp);
    /// <summary>
    /// Compares field by field in declaration order and returns the first non-zero result. Strings
    /// use ordinal comparison, so "10" sorts before "9" because '1' is below '9', and a null string
    /// sorts before any non-null one. A null argument counts as smaller, so this returns 1.
    /// </summary>
    int CompareWith(__ obj, IComparer comp) {
      if (obj is null) {
        return 1;
      }
      int result = string.CompareOrdinal(this.versionValue, obj.versionValue);
      if (result != 0) {
        return result;
      }
      result = string.CompareOrdinal(this.productValue, obj.productValue);
      if (result != 0) {
        return result;
      }
      result = this.schemaValue.CompareTo(obj.schemaValue);
      if (result != 0) {
        return result;
      }
      // The id and the events go through F# generic comparison with the supplied comparer rather
      // than a fixed ordering.
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Ulid>(comp, this.idValue, obj.idValue);
      if (result != 0) {
        return result;
      }
      // Source supplies its own structural comparison and receives the same comparer.
      result = this.sourceValue.CompareTo((object)obj.sourceValue, comp);
      if (result != 0) {
        return result;
      }
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ImmutableArray<TelemetryEvent>>(comp, this.eventsValue, obj.eventsValue);
    }
    /// <summary>
    /// Folds the fields from last to first into one hash. Each step adds the field's hash to a
    /// shifted mix of the running value plus a fixed constant, and integer addition wraps on
    /// overflow. With hash starting at 0, the first step gives the constant plus the events hash.
    /// Schema adds its integer value directly.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      int hash = 0;
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<TelemetryEvent>>(comp, this.eventsValue) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.sourceValue.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Ulid>(comp, this.idValue) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (this.schemaValue + ((hash << 6) + (hash >> 2)));
      // The strings ignore comp and use string.GetHashCode, which can differ between process runs,
      // so these hashes are not fit for storing. A null string contributes 0.
      hash = -1640531527 + ((this.productValue is null ? 0 : this.productValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + ((this.versionValue is null ? 0 : this.versionValue.GetHashCode()) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(__ obj, IEqualityComparer comp) {
      if (obj is null) {
        return false;
      }
      // Stops at the first field that differs. Strings compare ordinally and case-sensitively
      // whatever comp is, while id, source and events use comp.
      return System.String.Equals(this.versionValue, obj.versionValue)
        && System.String.Equals(this.productValue, obj.productValue)
        && this.schemaValue == obj.schemaValue
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Ulid>(comp, this.idValue, obj.idValue)
        && this.sourceValue.Equals(obj.sourceValue, comp)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<TelemetryEvent>>(comp, this.eventsValue, obj.eventsValue);
    }
    public bool Equals(object obj, IEqualityComparer comp) => obj is __ other && Equals(other, comp);
    public bool Equals(__ obj) {
      if (obj is null) {
        return false;
      }
      // Checks fields in the same order as the comparer overload, but id and events use F# ER
      // equality and source uses its own IEquatable Equals.
      return System.String.Equals(this.versionValue, obj.versionValue)
        && System.String.Equals(this.productValue, obj.productValue)
        && this.schemaValue == obj.schemaValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.Ulid>(this.idValue, obj.idValue)
        && this.sourceValue.Equals(obj.sourceValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<TelemetryEvent>>(this.eventsValue, obj.eventsValue);
    }
    public sealed override bool Equals(object obj) => obj is __ other && Equals(other);
  }
}
