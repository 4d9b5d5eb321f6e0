/*
 * Carries the arguments of a usage summary: a From/To time window and a map of counts by string
 * key, exposed under the JSON names from, to and counts. Equality and hashing are structural over
 * the three fields. The type implements no comparison interface, so instances cannot be ordered
 * directly.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using S1 = Microsoft.FSharp.Core.PrintfFormat<
  Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.UsageSummaryArguments, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Services.FeatureTelemetry.UsageSummaryArguments
>;
using ser = System.SerializableAttribute;
using __ = Vallavan.Services.FeatureTelemetry.UsageSummaryArguments;

namespace Vallavan.Services.FeatureTelemetry {
  [ser()]
  public sealed class UsageSummaryArguments: System.IEquatable<__>, IStructuralEquatable {
    internal System.DateTimeOffset fromDate;
    internal System.DateTimeOffset toDate;
    /// <summary>
    /// The dictionary is stored by reference, so later changes made through the caller's original
    /// object show through Counts.
    /// </summary>
    internal IReadOnlyDictionary<string, int> countsValue;
    [System.Text.Json.Serialization.JsonPropertyName("from")]
    public System.DateTimeOffset From => fromDate;
    [System.Text.Json.Serialization.JsonPropertyName("to")]
    public System.DateTimeOffset To => toDate;
    [System.Text.Json.Serialization.JsonPropertyName("counts")]
    public IReadOnlyDictionary<string, int> Counts => countsValue;
    [System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields, typeof(__))]
    public UsageSummaryArguments(System.DateTimeOffset from, System.DateTimeOffset to, IReadOnlyDictionary<string, int> counts) {
      this.fromDate = from;
      this.toDate = to;
      this.countsValue = counts;
    }
    public override string ToString() =>
        $"UsageSummaryArguments {{ From = {this.From}, To = {this.To}, Counts = {this.Counts} }}";
    /// <summary>
    /// Folds counts, then To, then From into the hash. Each step adds the field hash to a shifted
    /// mix of the running value plus a fixed constant.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
      int hash = 0;
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, int>>(comp, this.countsValue) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, this.toDate) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTimeOffset>(comp, this.fromDate) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(__ obj, IEqualityComparer comp) {
      if (obj is null) {
        return false;
      }
      // DateTimeOffset equality compares instants, so 10:00 +00:00 equals 11:00 +01:00 even though
      // the offsets differ. Counts are equal when F# generic equality on the two dictionary
      // objects says so.
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, this.fromDate, obj.fromDate)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.DateTimeOffset>(comp, this.toDate, obj.toDate)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, int>>(comp, this.countsValue, obj.countsValue);
    }
    public bool Equals(object obj, IEqualityComparer comp) => obj is __ other && Equals(other, comp);
    public bool Equals(__ obj) {
      if (obj is null) {
        return false;
      }
      // Runs the same three checks as the comparer overload, without a comparer, and stops at the
      // first field that differs.
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.DateTimeOffset>(this.fromDate, obj.fromDate)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<System.DateTimeOffset>(this.toDate, obj.toDate)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, int>>(this.countsValue, obj.countsValue);
    }
    public sealed override bool Equals(object obj) => obj is __ other && Equals(other);
  }
}
