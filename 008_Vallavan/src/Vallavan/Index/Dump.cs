/*
 * Holds the output settings for a symbol-index dump and supplies comparers that put namespace
 * names, object references, graph nodes, dependency kinds and module references into a fixed
 * order. The settings record compares, hashes and tests equality over its two strings, directory
 * before path. The two reference comparers rank first by the object reference and look at the
 * module GUID only on a tie. The graph-node comparer resolves symbol ids and then reuses the
 * qualified-reference comparer. Comparers with a static Instance hand out one lazily created
 * object, but their init flag must reach 1 before Instance is first read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Vallavan.Basis;
using Vallavan.Syntax;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;
using System.Collections.Frozen;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using App.NameResolution;
namespace Vallavan.Index;
/// <summary>
/// Immutable pair of dump output directory and path with value semantics: equality, hashing and
/// ordering look only at these two strings.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
public sealed class WorkspaceSymbolIndexDumpInfo : IComparable<WorkspaceSymbolIndexDumpInfo>, IEquatable<WorkspaceSymbolIndexDumpInfo>, IStructuralEquatable, IComparable, IStructuralComparable {
/// <summary>
/// Internal backing field, read directly by CompareTo, Equals and GetHashCode instead of through
/// the property.
/// </summary>
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal string OutputDirectoryText;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
public string OutputDirectory {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return OutputDirectoryText;
}
}
[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
internal string PathText;
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
public string Path {
[global::System.Diagnostics.DebuggerNonUserCode]
get {
return PathText;
}
}
[System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceSymbolIndexDumpInfo))]
public WorkspaceSymbolIndexDumpInfo(string outputDirectory, string path) {
OutputDirectoryText = outputDirectory;
PathText = path;
}
/// <summary>
/// Renders the record with F# structured "%+A" formatting, which prints a record with its field
/// names.
/// </summary>
public override string ToString() {
return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<WorkspaceSymbolIndexDumpInfo,string>>(new PrintfFormat<FSharpFunc<WorkspaceSymbolIndexDumpInfo,string>,Unit,string,string,WorkspaceSymbolIndexDumpInfo>("%+A")).Invoke(this);
}
/// <summary>
/// Orders by OutputDirectory, then by Path, both ordinally by UTF-16 code unit rather than
/// culture-aware. For example, "B" sorts before "a" because 'B' is 66 and 'a' is 97. A null
/// argument ranks below this instance, giving 1.
/// </summary>
public int CompareTo(WorkspaceSymbolIndexDumpInfo obj) {
  if (this is null) return obj is null ? 0 : -1;
  if (!(obj is null)) {
    var num = 0;
    var comp = LanguagePrimitives.GenericComparer;
    num = string.CompareOrdinal(OutputDirectoryText, obj.OutputDirectoryText);
    // Only a directory tie reaches the path step. For example, ("out","a.txt") against
    // ("out","b.txt") gives 0 here, and the path comparison then returns a negative value.
    if (num < 0) return num;
    if (num > 0) return num;
    comp = LanguagePrimitives.GenericComparer;
    return string.CompareOrdinal(PathText, obj.PathText);
  }
  return 1;
}
/// <summary>
/// Casts the argument, so an object of another type throws InvalidCastException; null casts to null
/// and yields 1.
/// </summary>
public int CompareTo(object obj) {
  return CompareTo((WorkspaceSymbolIndexDumpInfo)obj);
}
/// <summary>
/// Same ordering as the typed CompareTo; the comparer argument is not consulted.
/// </summary>
public int CompareTo(object obj, IComparer comp) {
  var other = (WorkspaceSymbolIndexDumpInfo)obj;
  if (this is null) return other is null ? 0 : -1;
  if (!(other is null)) {
    var num = 0;
    num = string.CompareOrdinal(OutputDirectoryText, other.OutputDirectoryText);
    if (num < 0) return num;
    if (num > 0) return num;
    return string.CompareOrdinal(PathText, other.PathText);
  }
  return 1;
}
/// <summary>
/// Hashes Path first and then folds in OutputDirectory. Each step adds the field's string hash to a
/// fixed constant plus the running value shifted left by 6 and right by 2, so swapping the two
/// values usually changes the hash. A null field contributes 0. Plain string hashes match the
/// ordinal string.Equals used for equality, so equal records hash alike. String hash codes can
/// change between processes, so these values must not be stored.
/// </summary>
public int GetHashCode(IEqualityComparer comp) {
  if (this is null) return 0;
  var num = 0;
  num = (-1640531527 + ((PathText == null ? 0 : PathText.GetHashCode()) + ((num<<6) + (num>>2))));
  num = (-1640531527 + ((OutputDirectoryText == null ? 0 : OutputDirectoryText.GetHashCode()) + ((num<<6) + (num>>2))));
  return num;
}
public override int GetHashCode() {
  return GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
}
/// <summary>
/// Equal only when both strings match ordinally; the comparer argument is ignored, and a null
/// argument gives false.
/// </summary>
public bool Equals(WorkspaceSymbolIndexDumpInfo obj, IEqualityComparer comp) {
  if (this is null) return obj is null;
  if (!(obj is null)) {
   if (string.Equals(OutputDirectoryText, obj.OutputDirectoryText))
   return string.Equals(PathText, obj.PathText);
   return false;
}
return false;
}
/// <summary>
/// Returns false for null or another type instead of throwing, unlike CompareTo(object).
/// </summary>
public override bool Equals(object obj) {
  var o = obj as WorkspaceSymbolIndexDumpInfo;
  return o is not null && Equals(o);
}
public bool Equals(object obj, IEqualityComparer comp) {
  var o = obj as WorkspaceSymbolIndexDumpInfo;
  return o is not null && Equals(o, comp);
}
/// <summary>
/// Builds a folder name from the local clock at one-second resolution. Hyphens separate the time
/// parts, so the name contains no colons. Two reads within the same second return the same name.
/// </summary>
public static string DefaultOutputDirectoryName {
get {
    return "SymbolIndexDump-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
}
}
/// <summary>
/// Places a freshly stamped name under the temporary directory. It reads the clock itself rather
/// than calling DefaultOutputDirectoryName, so reading both properties across a second boundary can
/// give names one second apart.
/// </summary>
public static string DefaultOutputDirectory {
get {
    return System.IO.Path.Join(System.IO.Path.GetTempPath(), "SymbolIndexDump-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss"));
}
}
/// <summary>
/// Same rule as the comparer overload: both strings must match ordinally, and a null argument is
/// never equal.
/// </summary>
public bool Equals(WorkspaceSymbolIndexDumpInfo obj) {
  if (this is null) return obj is null;
  if (!(obj is null)) {
   if (string.Equals(OutputDirectoryText, obj.OutputDirectoryText))
   return string.Equals(PathText, obj.PathText);
   return false;
}
return false;
}
}
/// <summary>
/// Orders namespace names by their own OrdinalCompareTo and exposes one shared instance through
/// Instance.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class NamespaceNameDumpComparer : global::System.Collections.Generic.Comparer<NamespaceName> {
/// <summary>
/// Lazy holder read by Instance, so whatever factory it wraps runs on the first successful read.
/// </summary>
internal static global::System.Lazy<global::System.Collections.Generic.IComparer<NamespaceName>> instance;
/// <summary>
/// Initialization gate: Instance refuses to return the comparer while this is below 1.
/// </summary>
internal static int NamespaceNameInitFlag;
public static global::System.Collections.Generic.IComparer<NamespaceName> Instance {
get {
  // A volatile read makes a flag set on another thread visible here. While the flag is below 1,
  // the F# static-initialization failure is raised instead of returning a comparer.
  if (global::System.Threading.Volatile.Read(ref NamespaceNameInitFlag) < 1) {
    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
  }
  else {
  };
  return instance.Value;
}
}
public override int Compare(NamespaceName x, NamespaceName y) {
  return x.OrdinalCompareTo(y);
}
/// <summary>
/// Writing and then reading DumpComparerRegistry.ReservedState accesses that type, so its static
/// initialization runs as part of this one's; the value read is discarded.
/// </summary>
static NamespaceNameDumpComparer() {
App.NameResolution.DumpComparerRegistry.ReservedState = 0;
_ = App.NameResolution.DumpComparerRegistry.ReservedState;
}
}
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class QualifiedObjectReferenceDumpComparer : global::System.Collections.Generic.Comparer<QualifiedObjectReference> {
internal static global::System.Lazy<global::System.Collections.Generic.IComparer<QualifiedObjectReference>> instance;
internal static int QualifiedObjectReferenceInitFlag;
public static global::System.Collections.Generic.IComparer<QualifiedObjectReference> Instance {
get {
  if (global::System.Threading.Volatile.Read(ref QualifiedObjectReferenceInitFlag) < 1) {
    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
  }
  else {
  };
  return instance.Value;
}
}
  /// <summary>
  /// Two references to the same object in different modules get 0 from the object step and are
  /// separated only by the GUID step; references to different objects never reach it.
  /// </summary>
  public override int Compare(QualifiedObjectReference qoref1, QualifiedObjectReference qoref2) {
    var x = ObjectReferenceComparer.Instance.Compare(qoref1.Object, qoref2.Object);
    if (x != 0) {
      return x;
    }
    // The GUID order comes from the GuidOrderFirst registry entry, wrapped in a new LambdaComparer
    // on each tie.
    var y = LambdaComparer<Guid>.New(App.NameResolution.DumpComparerRegistry.GuidOrderFirst.Instance).Compare(qoref1.Module, qoref2.Module);
    return y;
  }
  static QualifiedObjectReferenceDumpComparer() {
    App.NameResolution.DumpComparerRegistry.ReservedState = 0;
    _ = App.NameResolution.DumpComparerRegistry.ReservedState;
  }
}
/// <summary>
/// Like the qualified comparer, except that the module is optional.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class QualifiableObjectReferenceDumpComparer : global::System.Collections.Generic.Comparer<QualifiableObjectReference> {
internal static global::System.Lazy<global::System.Collections.Generic.IComparer<QualifiableObjectReference>> instance;
internal static int QualifiableObjectReferenceInitFlag;
public static global::System.Collections.Generic.IComparer<QualifiableObjectReference> Instance {
get {
  if (global::System.Threading.Volatile.Read(ref QualifiableObjectReferenceInitFlag) < 1) {
    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
  }
  else {
  };
  return instance.Value;
}
}
  public override int Compare(QualifiableObjectReference qoref1, QualifiableObjectReference qoref2) {
    var x = ObjectReferenceComparer.Instance.Compare(qoref1.Object, qoref2.Object);
    if (x != 0) {
      return x;
    }
    else {
      var module1 = qoref1.Module;
      var module2 = qoref2.Module;
      int num;
      // A missing module ranks before any present one, and two missing modules tie. For example,
      // same object with module1 None and module2 Some gives -1.
      if (module1.IsNone) {
        if (module2.IsNone) {
          num = 0;
        }
        else {
          num = -1;
        }
      }
      else if (module2.IsNone) {
        num = 1;
      }
      else {
        var module2_1 = module2.Value;
        var module1_1 = module1.Value;
        // When both modules are present, their GUIDs are ordered by the GuidOrderSecond registry
        // entry rather than GuidOrderFirst.
        num = LambdaComparer<Guid>.New(App.NameResolution.DumpComparerRegistry.GuidOrderSecond.Instance).Compare(module1_1, module2_1);
      }
      var y = num;
      return y;
    }
  }
  static QualifiableObjectReferenceDumpComparer() {
    App.NameResolution.DumpComparerRegistry.ReservedState = 0;
    _ = App.NameResolution.DumpComparerRegistry.ReservedState;
  }
}
/// <summary>
/// Orders object-graph nodes so that every Syntactic node comes before every Symbolic one.
/// Syntactic nodes sort by object reference, and symbolic nodes by the qualified reference of the
/// symbol they resolve to.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class ObjectGraphNodeDumpComparer : global::System.Collections.Generic.Comparer<ObjectGraphNode> {
/// <summary>
/// Maps a symbolic node's integer id to its index node. It must be set before Compare runs, because
/// each symbolic pair invokes it twice.
/// </summary>
internal FSharpFunc<int,ObjectSymbolIndexNode> resolveSymbol;
  public override int Compare(ObjectGraphNode node1, ObjectGraphNode node2) {
    if (node1 is ObjectGraphNode.Symbolic symbolic1) {
      if (node2 is ObjectGraphNode.Symbolic symbolic2) {
        var id2 = symbolic2.item;
        var id1 = symbolic1.item;
        // Resolving both ids makes symbolic nodes sort by the bce reference in each node's
        // options, not by the id values themselves.
        var objectSymbol1 = this.resolveSymbol.Invoke(id1);
        var ref1 = objectSymbol1.options.bce;
        var objectSymbol2 = this.resolveSymbol.Invoke(id2);
        var ref2 = objectSymbol2.options.bce;
        return QualifiedObjectReferenceDumpComparer.Instance.Compare(ref1, ref2);
      }
      else {
        // Symbolic first against non-symbolic second: the symbolic node ranks after.
        return 1;
      }
    } else if (node2 is ObjectGraphNode.Symbolic) {
    // Non-symbolic first against symbolic second ranks before, mirroring the case above.
    return -1;
    } else {
  // Both nodes are taken to be Syntactic here; any other non-Symbolic kind would make these casts
  // throw.
  var syntactic1 = (ObjectGraphNode.Syntactic)node1;
  var syntactic2 = (ObjectGraphNode.Syntactic)node2;
  var objectReference1 = syntactic1.item;
  var objectReference2 = syntactic2.item;
  return ObjectReferenceComparer.Instance.Compare(objectReference1, objectReference2);
    }
  }
}
/// <summary>
/// Delegates to ObjectDependencyKind's own CompareTo, so the dump follows that type's natural
/// order.
/// </summary>
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class ObjectDependencyKindDumpComparer : global::System.Collections.Generic.Comparer<ObjectDependencyKind> {
  public override int Compare(ObjectDependencyKind odt1, ObjectDependencyKind odt2) {
    return odt1.CompareTo(odt2);
  }
}
[Serializable]
[global::Microsoft.FSharp.Core.SealedAttribute()]
[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
public sealed class ModuleRefDumpComparer : global::System.Collections.Generic.Comparer<ModuleRef> {
internal static global::System.Lazy<global::System.Collections.Generic.IComparer<ModuleRef>> instance;
internal static int ModuleRefInitFlag;
public static global::System.Collections.Generic.IComparer<ModuleRef> Instance {
get {
  if (global::System.Threading.Volatile.Read(ref ModuleRefInitFlag) < 1) {
    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
  }
  else {
  };
  return instance.Value;
}
}
  /// <summary>
  /// ModuleId against ModuleId compares GUIDs through the GuidOrderThird entry, and ModuleId
  /// against any other case returns 1. A non-ModuleId x returns 0 against an Application y and -1
  /// otherwise, including against a ModuleId y.
  /// </summary>
  public override int Compare(ModuleRef x, ModuleRef y) {
    if (x is ModuleRef.ModuleId moduleId1) {
      if (y is ModuleRef.ModuleId moduleId2) {
        var id2 = moduleId2.Item;
        var id1 = moduleId1.Item;
        return LambdaComparer<Guid>.New(App.NameResolution.DumpComparerRegistry.GuidOrderThird.Instance).Compare(id1, id2);
      }
      else {
        return 1;
      }
    } else if (y.IsApplication) {
  return 0;
  } else {
  return -1;
    }
  }
  static ModuleRefDumpComparer() {
    App.NameResolution.DumpComparerRegistry.ReservedState = 0;
    _ = App.NameResolution.DumpComparerRegistry.ReservedState;
  }
}
