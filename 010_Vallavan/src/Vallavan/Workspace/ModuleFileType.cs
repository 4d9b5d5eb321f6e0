/*
 * Models the two kinds of module file, AppJson and NavxManifestXml, as a sealed class carrying one
 * integer tag, 0 or 1. Every equality, hash and ordering member compares only that tag. The static
 * AppJson and NavxManifestXml properties return two instances built once at type initialization,
 * and IsAppJson and IsNavxManifestXml compare the current value against them through the
 * overridden Equals. Because ordering subtracts tags, AppJson precedes NavxManifestXml and null
 * precedes both. ToString and the debugger display use F# printf-style %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Vallavan.Workspace
{
  /// <summary>A module file type: app.json or a navx manifest XML.</summary>
  [Serializable]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
  [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  public sealed class ModuleFileType : IEquatable<ModuleFileType>, IStructuralEquatable, IComparable<ModuleFileType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Holds 0 for AppJson and 1 for NavxManifestXml; equality, hashing and ordering all depend on
    /// this value alone.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Single AppJson instance with tag 0, built during type initialization and returned by every
    /// read of the AppJson property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Workspace.ModuleFileType _unique_AppJson = new global::Vallavan.Workspace.ModuleFileType(0);

    /// <summary>
    /// Single NavxManifestXml instance with tag 1, returned by the NavxManifestXml property.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly global::Vallavan.Workspace.ModuleFileType _unique_NavxManifestXml = new global::Vallavan.Workspace.ModuleFileType(1);

    /// <summary>
    /// Internal, so code in other assemblies reaches values only through the two static properties;
    /// the DynamicDependency attribute keeps the listed members of this type from being trimmed.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Workspace.ModuleFileType))]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal ModuleFileType(int _tag)
    {
      this._tag = _tag;
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Workspace.ModuleFileType AppJson
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        return _unique_AppJson;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsAppJson
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Uses tag equality through Equals(object) rather than a reference check, so a separately
        // constructed tag 0 instance also reports true.
        return ((object)(this)).Equals(global::Vallavan.Workspace.ModuleFileType.AppJson);
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static global::Vallavan.Workspace.ModuleFileType NavxManifestXml
    {
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1)]
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        return _unique_NavxManifestXml;
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsNavxManifestXml
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Same tag-based test as IsAppJson, here against tag 1.
        return ((object)(this)).Equals(global::Vallavan.Workspace.ModuleFileType.NavxManifestXml);
      }
    }

    [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Tag
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      get
      {
        // Gives 0 for AppJson and 1 for NavxManifestXml.
        return this._tag;
      }
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal object __DebugDisplay()
    {
      // Backs the class's DebuggerDisplay attribute; the nq specifier there shows this string
      // without surrounding quotes.
      return  ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Workspace.ModuleFileType, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Workspace.ModuleFileType, string>,  Unit, string, string,string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    { 
      // Prints the case name through %+A, for instance AppJson for tag 0.
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<global::Vallavan.Workspace.ModuleFileType, string>>(new PrintfFormat<FSharpFunc<global::Vallavan.Workspace.ModuleFileType,string>,Unit,string,string,global::Vallavan.Workspace.ModuleFileType>("%+A")).Invoke(this);
    }

    public int CompareTo(global::Vallavan.Workspace.ModuleFileType obj)
    {
      // Against null the result is 1. Otherwise the tags are subtracted: NavxManifestXml against
      // AppJson gives 1 - 0 = 1, and the reverse gives -1.
      return obj==null ? 1 : this._tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
      // A null obj passes the cast and gives 1; an object of an unrelated type makes the cast
      // throw InvalidCastException.
      return this.CompareTo((global::Vallavan.Workspace.ModuleFileType)obj);
    }

    public int CompareTo(object obj, global::System.Collections.IComparer comp)
    {
       // Same cast behaviour as CompareTo(object).
       global::Vallavan.Workspace.ModuleFileType other = (global::Vallavan.Workspace.ModuleFileType)obj;
       // Orders purely by tag difference, giving the same answer as the typed CompareTo for any
       // comparer.
       return other==null ? 1 : this._tag - other._tag;
    }

    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
      // Returns the tag, so the two cases hash to 0 and 1 and equal values always share a hash.
      return this._tag;
    }

    public sealed override int GetHashCode()
    {
      // Delegates to the structural overload, so both hash methods agree.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(global::Vallavan.Workspace.ModuleFileType obj, global::System.Collections.IEqualityComparer comp)
    {
       // False for null; otherwise true exactly when the tags match.
       return obj != null && this._tag == obj._tag;
    }

    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
       // Unlike the CompareTo overloads, a value of another type yields false here rather than an
       // exception.
       global::Vallavan.Workspace.ModuleFileType target = obj as global::Vallavan.Workspace.ModuleFileType;
       return target == null ? false : Equals(target, comp);
    }

    public bool Equals(global::Vallavan.Workspace.ModuleFileType obj)
    {
      return obj != null && this._tag == obj._tag;
    }

    public sealed override bool Equals(object obj)
    {
       // as returns null for mismatched types, so this never throws; it stays consistent with the
       // tag-based GetHashCode.
       global::Vallavan.Workspace.ModuleFileType target = obj as global::Vallavan.Workspace.ModuleFileType;
       return target == null ? false : Equals(target);
    }
  }
}
