/*
 * Represents how a process ended as one of three fixed cases: Exit, SessionEnd and Crash. Each
 * case is identified only by an integer tag. Each case is one shared instance, created in a static
 * field and returned by a static property, and the Is… properties test the tag. Equality, hashing
 * and ordering all reduce to that tag. As a result, cases sort in declaration order, and two
 * instances with the same tag are equal even when they are different objects.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using S1 = Microsoft.FSharp.Core.PrintfFormat<
  Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.FeatureTelemetry.ProcessEndMark, string>, Microsoft.FSharp.Core.Unit, string, string, Vallavan.Services.FeatureTelemetry.ProcessEndMark
>;
using DC = System.Diagnostics.DebuggerBrowsableAttribute;
using sr = System.Runtime.InteropServices.StructLayoutAttribute;
using CA = System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute;
using ser = System.SerializableAttribute;
using DC1 = System.Diagnostics.DebuggerNonUserCodeAttribute;
using __ = Vallavan.Services.FeatureTelemetry.ProcessEndMark;

namespace Vallavan.Services.FeatureTelemetry {
  /// <summary>
  /// RequireQualifiedAccess makes F# callers write ProcessEndMark.Exit rather than a bare Exit, and
  /// the debugger shows instances through __DebugDisplay.
  /// </summary>
  [sr(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [RequireQualifiedAccess()]
  [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
  [ser()]
  public sealed class ProcessEndMark: System.IEquatable<__>, IStructuralEquatable, System.IComparable<__>, System.IComparable, IStructuralComparable {
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly __ _unique_Exit = new __(0);
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly __ _unique_SessionEnd = new __(1);
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly __ _unique_Crash = new __(2);
    [CA(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields, typeof(__))]
    [DC1()]
    internal ProcessEndMark(int _tag) {
      this._tag = _tag;
    }
    /// <summary>
    /// The CompilationMapping index ties this property to case 0, so F# reflection sees it as the
    /// Exit case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static __ Exit => _unique_Exit;
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsExit {
      [DC1()]
      get {
        return Tag == 0;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static __ SessionEnd => _unique_SessionEnd;
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsSessionEnd {
      [DC1()]
      get {
        return Tag == 1;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static __ Crash => _unique_Crash;
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCrash {
      [DC1()]
      get {
        return Tag == 2;
      }
    }
    [DC1()]
    [DC(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [DC1()]
      get {
        return _tag;
      }
    }
    /// <summary>
    /// Debugger text uses the %+0.8A format, which caps printing depth.
    /// </summary>
    [SpecialName]
    [DC1()]
    internal object __DebugDisplay() =>
      ExtraTopLevelOperators.PrintFormatToString(new S1("%+0.8A")).Invoke(this);
    public override string ToString() =>
        $"ProcessEndMark {{ Tag = {this.Tag} }}";
    /// <summary>
    /// Orders by tag. A null argument sorts first, so this returns 1. Otherwise the tag difference
    /// is returned: Crash against Exit gives 2 - 0 = 2, and Exit against SessionEnd gives -1. Tags
    /// lie in 0..2, so the subtraction cannot overflow.
    /// </summary>
    public int CompareTo(__ obj) {
      if (obj is null) {
        return 1;
      }
      int thisTag = _tag;
      int otherTag = obj._tag;
      if (thisTag == otherTag) {
        return 0;
      }
      return thisTag - otherTag;
    }
    /// <summary>
    /// A non-null argument of another type throws InvalidCastException at the cast; null casts to
    /// null and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((__)obj);
    /// <summary>
    /// The comparer is ignored because tags are plain integers.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((__)obj);
    /// <summary>
    /// The hash is the tag itself (0, 1 or 2), which agrees with Equals because both look only at
    /// the tag.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) => _tag;
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(__ obj, IEqualityComparer comp) {
      if (obj is null) {
        return false;
      }
      return _tag == obj._tag;
    }
    public bool Equals(object obj, IEqualityComparer comp) => obj is __ other && Equals(other, comp);
    public bool Equals(__ obj) {
      if (obj is null) {
        return false;
      }
      return _tag == obj._tag;
    }
    public sealed override bool Equals(object obj) => obj is __ other && Equals(other);
  }
}
