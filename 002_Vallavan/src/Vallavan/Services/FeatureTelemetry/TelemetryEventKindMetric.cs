/*
 * Holds one usage record for a feature event kind: how often it was used, when and in which
 * version it was first and last seen, and whether it was dismissed. The constructor sets every
 * value once, and properties expose them with JSON names; a dedicated converter defines how the
 * feature is written. Equality and ordering are structural. The strongly typed Equals compares all
 * seven fields directly. The comparer-taking Equals, both hash codes and the final ordering
 * tie-break hand off to Analysis.MetricComparer.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Serialization;
using Nito.AsyncEx;
using IcedTasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
namespace Vallavan.Services.FeatureTelemetry
{
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[Serializable]
public sealed partial class TelemetryEventKindMetric : System.IEquatable<TelemetryEventKindMetric>, System.Collections.IStructuralEquatable, System.IComparable<TelemetryEventKindMetric>, System.IComparable, System.Collections.IStructuralComparable {
/// <summary>
/// Optional, so a record can exist without a resolved feature kind; the Feature property writes
/// ValueNone as JSON null through TelemetryFeatureEventKindJsonConverter.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpValueOption<FeatureEventKind> FeatureKindValue;
/// <summary>
/// No lower bound is enforced; the comparisons below treat it as a plain signed int.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal int UsageCount;
/// <summary>
/// First and last timestamps and version strings may each be ValueNone independently; the
/// constructor accepts any combination.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpValueOption<DateTimeOffset> FirstSeenAt;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpValueOption<string> FirstVersionText;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpValueOption<DateTimeOffset> LastSeenAt;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal FSharpValueOption<string> LastVersionText;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal bool IsDismissed;
/// <summary>
/// The converter attribute makes the feature travel as its wire name string, or as null for
/// ValueNone.
/// </summary>
[CompilationMapping(SourceConstructFlags.Field, 0)]
[JsonConverter(typeof(TelemetryFeatureEventKindJsonConverter))]
[JsonPropertyName("feature")]
public FSharpValueOption<FeatureEventKind> Feature
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.FeatureKindValue; }
}
[CompilationMapping(SourceConstructFlags.Field, 1)]
[JsonPropertyName("usages")]
public int Usages
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.UsageCount; }
}
[CompilationMapping(SourceConstructFlags.Field, 2)]
[JsonPropertyName("first-at")]
public FSharpValueOption<DateTimeOffset> FirstAt
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.FirstSeenAt; }
}
[CompilationMapping(SourceConstructFlags.Field, 3)]
[JsonPropertyName("first-version")]
public FSharpValueOption<string> FirstVersion
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.FirstVersionText; }
}
[CompilationMapping(SourceConstructFlags.Field, 4)]
[JsonPropertyName("last-at")]
public FSharpValueOption<DateTimeOffset> LastAt
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.LastSeenAt; }
}
[CompilationMapping(SourceConstructFlags.Field, 5)]
[JsonPropertyName("last-version")]
public FSharpValueOption<string> LastVersion
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.LastVersionText; }
}
[CompilationMapping(SourceConstructFlags.Field, 6)]
[JsonPropertyName("dismissed")]
public bool Dismissed
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.IsDismissed; }
}
/// <summary>
/// Stores each argument unchanged with no validation, so negative usages or a last time earlier
/// than the first time are kept as given.
/// </summary>
[System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TelemetryEventKindMetric))]
public TelemetryEventKindMetric(FSharpValueOption<FeatureEventKind> feature, int usages, FSharpValueOption<DateTimeOffset> firstAt, FSharpValueOption<string> firstVersion, FSharpValueOption<DateTimeOffset> lastAt, FSharpValueOption<string> lastVersion, bool dismissed) {
 this.FeatureKindValue = feature;
 this.UsageCount = usages;
 this.FirstSeenAt = firstAt;
 this.FirstVersionText = firstVersion;
 this.LastSeenAt = lastAt;
 this.LastVersionText = lastVersion;
 this.IsDismissed = dismissed;
}
/// <summary>
/// Formats with F# %+A, so the text lists each field by name.
/// </summary>
public override string ToString() { return PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<TelemetryEventKindMetric, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<TelemetryEventKindMetric, string>, Microsoft.FSharp.Core.Unit, string, string, TelemetryEventKindMetric>("%+A")).Invoke(this); }
/// <summary>
/// Orders by feature kind, then usage count, then first-seen time. A negative first-seen result
/// returns at once, but a zero or positive one is passed as num6 to
/// Analysis.MetricComparer.CompareMetrics, which decides the result. A null argument sorts below
/// any instance.
/// </summary>
public int CompareTo(TelemetryEventKindMetric obj) {
 if ((object)this!= (object)null) {
  if ((object)obj!= (object)null) {
   TelemetryEventKindMetric obj2 = (TelemetryEventKindMetric)obj;
System.Collections.IComparer RuntimeHelpers_GenericComparer = LanguagePrimitives.GenericComparer; int num2 = this.FeatureKindValue.CompareTo(obj2.FeatureKindValue, RuntimeHelpers_GenericComparer); if (num2 < 0) {
  return num2;
} else if (num2 > 0) {
  return num2;
} else {
  // (a > b) - (a < b) gives -1, 0 or 1 without subtracting, so extreme counts cannot overflow:
  // usages 3 against 7 gives 0 - 1 = -1.
  RuntimeHelpers_GenericComparer = LanguagePrimitives.GenericComparer; int num3; int num4 = this.UsageCount; int num5 = obj2.UsageCount; num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0); if (num3 < 0) {
  return num3;
} else if (num3 > 0) {
  return num3;
} else {
  RuntimeHelpers_GenericComparer = LanguagePrimitives.GenericComparer; int num6 = this.FirstSeenAt.CompareTo(obj2.FirstSeenAt, RuntimeHelpers_GenericComparer); if (num6 < 0) {
  return num6;
} else {
  return global::Analysis.MetricComparer.CompareMetrics(this, obj2, num6, null);
}
}
}
}
else {
    return 1;
  }
} else {
  if ((object)obj!= (object)null) {
  return -1;
} else {
  return 0;
}
}
}
/// <summary>
/// The cast throws InvalidCastException for a non-null object of another type; null reaches the
/// typed overload and yields 1.
/// </summary>
public int CompareTo(object obj) {
 return CompareTo((TelemetryEventKindMetric)obj);
}
/// <summary>
/// Uses the same field order as CompareTo(TelemetryEventKindMetric), but every step uses the
/// supplied comparer and the tie-break goes to CompareMetricsWith.
/// </summary>
public int CompareTo(object obj, System.Collections.IComparer comp) {
 TelemetryEventKindMetric obj2 = (TelemetryEventKindMetric)obj; if ((object)this!= (object)null) {
  if (obj!= null) {
   int num2 = this.FeatureKindValue.CompareTo(obj2.FeatureKindValue, comp); if (num2 < 0) {
  return num2;
} else if (num2 > 0) {
  return num2;
} else {
  int num3; int num4 = this.UsageCount; int num5 = obj2.UsageCount; num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0); if (num3 < 0) {
  return num3;
} else if (num3 > 0) {
  return num3;
} else {
  int num6 = this.FirstSeenAt.CompareTo(obj2.FirstSeenAt, comp); if (num6 < 0) {
  return num6;
} else {
  return global::Analysis.MetricComparer.CompareMetricsWith(comp, this, obj2, num6, null);
}
}
}
}
else {
    return 1;
  }
} else {
  if (obj!= null) {
  return -1;
} else {
  return 0;
}
}
}
/// <summary>
/// The hash comes from MetricComparer.GetMetricHashCode with the caller's comparer; GetHashCode()
/// below passes the F# generic equality comparer.
/// </summary>
public int GetHashCode(System.Collections.IEqualityComparer comp) {
 if ((object)this!= (object)null) {
  return global::Analysis.MetricComparer.GetMetricHashCode(comp, this, null);
 }
 return 0;
}
public sealed override int GetHashCode() {
 return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// A null argument gives false; otherwise MetricComparer.MetricsEqual decides equality under the
/// given comparer.
/// </summary>
public bool Equals(TelemetryEventKindMetric obj, System.Collections.IEqualityComparer comp) {
 if ((object)this!= (object)null) {
  if (obj!= null) {
   TelemetryEventKindMetric obj2 = (TelemetryEventKindMetric)obj; return global::Analysis.MetricComparer.MetricsEqual(this, obj2, comp, null);
  }
  else
  {
   return false;
  }
 }
 else {
    return !(obj!= null);
  }
}
/// <summary>
/// Any object that is not a TelemetryEventKindMetric, including null, is unequal.
/// </summary>
public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
 TelemetryEventKindMetric obj3 = this; TelemetryEventKindMetric obj2 = obj as TelemetryEventKindMetric; if (obj2 != null) {
    return ((((TelemetryEventKindMetric)obj3!= (object)null)) ? ((TelemetryEventKindMetric)obj3).Equals(((TelemetryEventKindMetric)obj2), comp) : (!(((TelemetryEventKindMetric)obj2)!= null))); }
  else { return false; }
}
/// <summary>
/// Compares all seven fields in declaration order and stops at the first difference; the optional
/// fields use F# generic equality, so two ValueNone values match.
/// </summary>
public bool Equals(TelemetryEventKindMetric obj) {
 if ((object)this!= (object)null) {
  if (obj!= null) {
   TelemetryEventKindMetric obj2 = (TelemetryEventKindMetric)obj; if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<FeatureEventKind>>(this.FeatureKindValue, obj2.FeatureKindValue)) {
    if (this.UsageCount == obj2.UsageCount) {
     if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTimeOffset>>(this.FirstSeenAt, obj2.FirstSeenAt)) {
      if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<string>>(this.FirstVersionText, obj2.FirstVersionText)) {
       if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<DateTimeOffset>>(this.LastSeenAt, obj2.LastSeenAt)) {
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpValueOption<string>>(this.LastVersionText, obj2.LastVersionText)) {
         return this.IsDismissed == obj2.IsDismissed;
        }
        else
        {
         return false;
        }
       }
       else
       {
        return false;
       }
      }
      else
      {
       return false;
      }
     }
     else
     {
      return false;
     }
    }
    else
    {
     return false;
    }
   }
   else
   {
    return false;
   }
  }
  else
  {
   return false;
  }
 }
 else {
    return !(obj!= null);
  }
}
 /// <summary>
 /// The as-cast turns null and foreign types into false before the typed Equals runs.
 /// </summary>
 public sealed override bool Equals(object obj) {
  TelemetryEventKindMetric obj2 = obj as TelemetryEventKindMetric; if (obj2 != null) { return Equals(obj2); }
    else { return false; }
}
}
}
