/*
 * Condenses an exception and its inner-exception chain into a comparable fingerprint. The
 * fingerprint holds the chain's type names, the outer exception's HResult, up to 15 named stack
 * frames and a short hash over types and frames. Of names each exception in the capped chain and
 * takes frames from the last chain entry that passes the StackTracePresence check. It then hashes
 * the joined text, and if any step inside its try block throws, it falls back to the outer type
 * name alone. Equality, hashing and ordering are structural over all four fields.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Nito.AsyncEx;
using IcedTasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Collections.ListModule;
namespace Vallavan.Services.FeatureTelemetry
{
/// A high-level view of one exception.
[Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[Serializable]
public sealed class TelemetryException : System.IEquatable<TelemetryException>, System.Collections.IStructuralEquatable, System.IComparable<TelemetryException>, System.IComparable, System.Collections.IStructuralComparable {
/// <summary>
/// Type names in chain order, at most 10 entries because Chain truncates to 10.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal string[] TypeNames;
/// <summary>
/// Taken from the outer exception only, even when the frames come from another exception in the
/// chain.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal int ErrorCode;
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal string[] FrameList;
/// <summary>
/// Sixteen lowercase hex characters from the first 8 bytes of a SHA-256 hash, or empty when Of fell
/// back.
/// </summary>
[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
internal string SignatureHash;
[CompilationMapping(SourceConstructFlags.Field, 0)]
public string[] Types
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.TypeNames; }
}
[CompilationMapping(SourceConstructFlags.Field, 1)]
public int HResult
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.ErrorCode; }
}
[CompilationMapping(SourceConstructFlags.Field, 2)]
public string[] Frames
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.FrameList; }
}
[CompilationMapping(SourceConstructFlags.Field, 3)]
public string Signature
{
	[System.Diagnostics.DebuggerNonUserCode]
get {
 return this.SignatureHash; }
}
/// <summary>
/// Arrays are stored by reference, so a caller that later changes them changes this record and its
/// hash.
/// </summary>
[System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TelemetryException))]
public TelemetryException(string[] types, int hResult, string[] frames, string signature) {
 this.TypeNames = types;
 this.ErrorCode = hResult;
 this.FrameList = frames;
 this.SignatureHash = signature;
}
public override string ToString() { return PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<TelemetryException, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<TelemetryException, string>, Microsoft.FSharp.Core.Unit, string, string, TelemetryException>("%+A")).Invoke(this); }
/// <summary>
/// Orders by type names, HResult, frames, then an ordinal signature comparison; both arrays go
/// through F# generic structural comparison.
/// </summary>
public int CompareTo(TelemetryException obj) {
 if ((object)this!= (object)null) {
  if ((object)obj!= (object)null) {
   TelemetryException obj2 = (TelemetryException)obj;
System.Collections.IComparer RuntimeHelpers_GenericComparer = LanguagePrimitives.GenericComparer; int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string[]>(RuntimeHelpers_GenericComparer, this.TypeNames, obj2.TypeNames); if (num2 < 0) {
  return num2;
} else if (num2 > 0) {
  return num2;
} else {
  // Gives a three-way sign without subtraction, so HResult values near int.MinValue cannot
  // overflow the result.
  int num3; int num4 = this.ErrorCode; int num5 = obj2.ErrorCode; num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0); if (num3 < 0) {
  return num3;
} else if (num3 > 0) {
  return num3;
} else {
  int num6 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string[]>(RuntimeHelpers_GenericComparer, this.FrameList, obj2.FrameList); if (num6 < 0) {
  return num6;
} else if (num6 > 0) {
  return num6;
} else {
  return System.String.CompareOrdinal(this.SignatureHash, obj2.SignatureHash);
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
public int CompareTo(object obj) {
 return CompareTo((TelemetryException)obj);
}
/// <summary>
/// Uses the same order as the typed CompareTo, with the supplied comparer applied to both arrays.
/// </summary>
public int CompareTo(object obj, System.Collections.IComparer comp) {
 TelemetryException obj2 = (TelemetryException)obj; if ((object)this!= (object)null) {
  if (obj!= null) {
   int num2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string[]>(comp, this.TypeNames, obj2.TypeNames); if (num2 < 0) {
  return num2;
} else if (num2 > 0) {
  return num2;
} else {
  int num3; int num4 = this.ErrorCode; int num5 = obj2.ErrorCode; num3 = ((num4 > num5) ? 1 : 0) - ((num4 < num5) ? 1 : 0); if (num3 < 0) {
  return num3;
} else if (num3 > 0) {
  return num3;
} else {
  int num6 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string[]>(comp, this.FrameList, obj2.FrameList); if (num6 < 0) {
  return num6;
} else if (num6 > 0) {
  return num6;
} else {
  return System.String.CompareOrdinal(this.SignatureHash, obj2.SignatureHash);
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
public int GetHashCode(System.Collections.IEqualityComparer comp) {
 if ((object)this!= (object)null) {
  // Folds fields from last to first, starting at 0. Each step computes -1640531527 + ((h << 6) +
  // (h >> 2) + fieldHash), taking signature, frames, HResult and types in that order; a null
  // signature contributes 0.
  int num = 0; int num2 = -1640531527; int num3 = num; string obj; int objHash; if ((object)(obj = this.SignatureHash) == null) {
    objHash = 0;
  } else {
    objHash = obj.GetHashCode();
  }num = num2 + (((0 + ((num3 << 6) + (num3 >> 2))) + objHash)); int num4 = num; num = -1640531527 + (((0 + ((num4 << 6) + (num4 >> 2))) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, this.FrameList))); int num5 = num; num = -1640531527 + (((0 + ((num5 << 6) + (num5 >> 2))) + this.ErrorCode)); int num6 = num; num = -1640531527 + (((0 + ((num6 << 6) + (num6 >> 2))) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string[]>(comp, this.TypeNames))); return num;
 }
 return 0;
}
public sealed override int GetHashCode() {
 return GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Arrays are compared with the supplied comparer and the signature with ordinal string.Equals; any
/// mismatch returns false at once.
/// </summary>
public bool Equals(TelemetryException obj, System.Collections.IEqualityComparer comp) {
 if ((object)this!= (object)null) {
  if (obj!= null) {
   TelemetryException obj2 = (TelemetryException)obj; if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, this.TypeNames, obj2.TypeNames)) {
    if (this.ErrorCode == obj2.ErrorCode) {
     if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string[]>(comp, this.FrameList, obj2.FrameList)) {
      return string.Equals(this.SignatureHash, obj2.SignatureHash);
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
public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
 TelemetryException obj3 = this; TelemetryException obj2 = obj as TelemetryException; if (obj2 != null) {
    return ((((TelemetryException)obj3!= (object)null)) ? ((TelemetryException)obj3).Equals(((TelemetryException)obj2), comp) : (!(((TelemetryException)obj2)!= null))); }
  else { return false; }
}
/// <summary>
/// Chain caps the exception list at 10, the same value.
/// </summary>
public static int MaxTypes {
get{ return 10; }  }
/// <summary>
/// Applied in FramesOf after unnamed frames are dropped, so up to 15 named frames are kept.
/// </summary>
public static int MaxFrames {
get{ return 15; }  }
/// <summary>
/// Truncate keeps the first 10 exceptions of the list built by ExceptionChain and accepts shorter
/// lists.
/// </summary>
internal static FSharpList<Exception> Chain(Exception ex) { return Truncate<Exception>(10, global::Analysis.MetricComparer.ExceptionChain(ex)); }
/// <summary>
/// Null gives an empty string. A generic type is named by its open definition, so List&lt;int&gt;
/// and List&lt;string&gt; both give System.Collections.Generic.List`1; Name is used when FullName
/// is null.
/// </summary>
internal static string TypeName(Type t) { if ((object)(t) == null) { return ""; }
var def = (t.IsGenericType) ? t.GetGenericTypeDefinition() : t; return def.FullName ?? def.Name; }
/// <summary>
/// Frames are read without file info, kept only where StackFrameNamer yields a name, and truncated
/// after that filtering.
/// </summary>
internal static string[] FramesOf(Exception ex) { int max = TelemetryException.MaxFrames; var frames = (new StackTrace(ex, fNeedFileInfo: false)).GetFrames(); 
return Microsoft.FSharp.Collections.SeqModule.ToArray(Microsoft.FSharp.Collections.SeqModule.Truncate(max, Microsoft.FSharp.Collections.SeqModule.Choose<StackFrame, string>(global::Telemetry.ExceptionHelpers.StackFrameNamer.Instance, frames))); }
/// <summary>
/// The fallback type list is built before the try, so a null ex throws NullReferenceException to
/// the caller instead of reaching the catch.
/// </summary>
public static TelemetryException Of(Exception ex) { string[] types = [TelemetryException.TypeName(ex.GetType())];
try
{
 FSharpList<Exception> chain = TelemetryException.Chain(ex); String[] array = Microsoft.FSharp.Collections.ListModule.ToArray<string>(Microsoft.FSharp.Collections.ListModule.Map<Exception, string>(global::Telemetry.ExceptionHelpers.ExceptionTypeNamer.Instance, chain));
 // The chain is reversed so TryFind returns the last exception that passes StackTracePresence;
 // with no match, the outer ex supplies the frames.
 Exception ex2 = Microsoft.FSharp.Core.OptionModule.DefaultValue<Exception>(ex, Microsoft.FSharp.Collections.ListModule.TryFind<Exception>(global::Telemetry.ExceptionHelpers.StackTracePresence.Instance, Microsoft.FSharp.Collections.ListModule.Reverse<Exception>(chain)));
 string[] array2 = TelemetryException.FramesOf(ex2);
 string[] list = Microsoft.FSharp.Collections.ArrayModule.Append<string>(array, array2);
 // Types then frames are joined with newlines, so types A and B with frame f hash the text A,
 // newline, B, newline, f; frames change the signature just as types do.
 byte[] utf8 = Encoding.UTF8.GetBytes(StringModule.Concat("\n", list));
 byte[] array3 = SHA256.HashData(utf8);
 // Only the first 8 of the 32 hash bytes are kept, giving 16 hex characters, lowered so equal
 // hashes also compare equal under the ordinal checks.
 string signature = Convert.ToHexString(array3, 0, 8).ToLowerInvariant();
 TelemetryException toReturn = new TelemetryException(array, ex.HResult, array2, signature);
 return toReturn;
}
 catch (Exception)
{
 // Any exception from chain walking, naming, frame reading or hashing lands here; the result still
 // carries the outer type and HResult.
 return new TelemetryException(types, ex.HResult, System.Array.Empty<string>(), "");
}
}
/// <summary>
/// Compares the four fields in order with F# generic equality for the arrays, so equal contents in
/// different array instances match.
/// </summary>
public bool Equals(TelemetryException obj) {
 if ((object)this!= (object)null) {
  if (obj!= null) {
   TelemetryException obj2 = (TelemetryException)obj; if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>(this.TypeNames, obj2.TypeNames)) {
    if (this.ErrorCode == obj2.ErrorCode) {
     if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string[]>(this.FrameList, obj2.FrameList)) {
      return string.Equals(this.SignatureHash, obj2.SignatureHash);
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
 public sealed override bool Equals(object obj) {
  TelemetryException obj2 = obj as TelemetryException; if (obj2 != null) { return Equals(obj2); }
    else { return false; }
}
}
}
