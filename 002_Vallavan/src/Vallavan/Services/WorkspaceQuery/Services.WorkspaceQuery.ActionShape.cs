/*
 * Defines a closed set of three field-less values, Leaf, Group and Area, tagged 0, 1 and 2 and
 * marked as an F# union type through the FSharp.Core mapping attributes. Each case is exposed as
 * one shared static instance. Equality, hashing and ordering work only on the integer tag. So two
 * instances with the same tag are interchangeable in sets, dictionary keys and sorts, and ordering
 * follows Leaf, then Group, then Area.
 */
using System.Collections.Generic;
using System;
using Microsoft.FSharp.Core;
using System.Collections;

namespace Vallavan.Services.WorkspaceQuery;

[global::System.Serializable]
[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.SumType)]
public sealed class ActionShape : global::System.IEquatable<Vallavan.Services.WorkspaceQuery.ActionShape>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Vallavan.Services.WorkspaceQuery.ActionShape>, IComparable, global::System.Collections.IStructuralComparable
{
  /// <summary>
  /// The case discriminator; every comparison, equality check and hash below reads only this value,
  /// so it must stay in the range 0 to 2 for the Is properties to match a case.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal readonly int _tag;

  /// <summary>
  /// The constructor is internal, so code outside this assembly obtains values only through the
  /// three static properties; DynamicDependency keeps this type's fields, properties and nested
  /// types from being trimmed away.
  /// </summary>
  [global::System.Diagnostics.CodeAnalysis.DynamicDependency(
    global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields
    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields
    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicNestedTypes
    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicNestedTypes
    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
    typeof(global::Vallavan.Services.WorkspaceQuery.ActionShape))]
  [global::System.Diagnostics.DebuggerNonUserCode]
  internal ActionShape(int _tag)
  {
    this._tag = _tag;
  }
  

  /// <summary>
  /// One instance per case is built once when the type is initialised and returned by the matching
  /// property on every read.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly ActionShape _unique_Leaf = new ActionShape(0);
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode]
  public static ActionShape Leaf { [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 0), global::System.Diagnostics.DebuggerNonUserCode] get => _unique_Leaf; }
  /// <summary>
  /// Each Is property tests the tag rather than reference identity, so it stays correct even for an
  /// instance built separately with the same tag.
  /// </summary>
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode] public bool IsLeaf { [global::System.Diagnostics.DebuggerNonUserCode] get => this.Tag == 0; }

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly ActionShape _unique_Group = new ActionShape(1);
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode]
  public static ActionShape Group { [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 1), global::System.Diagnostics.DebuggerNonUserCode] get => _unique_Group; }
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode] public bool IsGroup { [global::System.Diagnostics.DebuggerNonUserCode] get => this.Tag == 1; }

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
  internal static readonly ActionShape _unique_Area = new ActionShape(2);
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode]
  public static ActionShape Area { [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.UnionCase, 2), global::System.Diagnostics.DebuggerNonUserCode] get => _unique_Area; }
  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode] public bool IsArea { [global::System.Diagnostics.DebuggerNonUserCode] get => this.Tag == 2; }

  [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.Diagnostics.DebuggerNonUserCode]
  public int Tag { [global::System.Diagnostics.DebuggerNonUserCode] get => this._tag; }
  
  /// <summary>
  /// The debugger display renders the value through F# structured formatting with the %+0.8A
  /// pattern, which prints the case name.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCode]
  [global::System.Runtime.CompilerServices.SpecialName]
  internal Object __DebugDisplay() =>
    global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.ActionShape, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.ActionShape, string>, global::Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
  /// <summary>
  /// ToString uses the same F# structured formatting with %+A, so it yields the case name, such as
  /// Leaf.
  /// </summary>
  public override string ToString() =>
    global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.ActionShape, string>>(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.ActionShape, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Services.WorkspaceQuery.ActionShape>("%+A")).Invoke(this);

  /// <summary>
  /// Orders cases by tag difference, with a null argument placed before any non-null value.
  /// </summary>
  public int CompareTo(global::Vallavan.Services.WorkspaceQuery.ActionShape obj) {
    if (obj == (object)this) return 0;
    if (((object)this) == null)
    {
      return (obj == null) ? 0 : -1;  
    }
    else
    {
      if (((object)obj) != null)
      {
        if (object.ReferenceEquals(this, obj)) 
        {
          return 0;
        }
        else
        {
          // For example, Leaf compared with Area gives 0 - 2 = -2, so Leaf sorts first; only the
          // sign of the result matters to callers.
          return this._tag - obj._tag;
        }
      }
      else
      {
        // A non-null value compared with null returns 1, which places null first in ascending
        // order.
        return 1;  
      }
    }
  }

  /// <summary>
  /// The non-generic overload casts the argument and reuses the typed comparison above.
  /// </summary>
  public int CompareTo(object obj) =>
    this.CompareTo((global::Vallavan.Services.WorkspaceQuery.ActionShape)obj);

  /// <summary>
  /// The supplied comparer is not used; the result is the same tag difference as the typed
  /// CompareTo.
  /// </summary>
  public int CompareTo(object obj, global::System.Collections.IComparer comp) {
    ActionShape other = ((global::Vallavan.Services.WorkspaceQuery.ActionShape)obj);
    if (obj == (object)this) return 0;
    if (((object)this) == null)
    {
      return (obj == null) ? 0 : -1;  
    }
    else
    {
      if (((object)other) != null)
      {
        if (object.ReferenceEquals(this, other)) 
        {
          return 0;
        }
        else
        {
          return this._tag - other._tag;
        }
      }
      else
      {
        return 1;  
      }
    }
  }

  /// <summary>
  /// Routes to the comparer overload with the F# generic equality comparer, which in turn ignores
  /// that comparer.
  /// </summary>
  public sealed override int GetHashCode() =>
    this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

  public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
    if (((object)this) == null)
    {
      return 0;  
    }
    else
    {
      // The hash is the tag itself, so Leaf, Group and Area hash to 0, 1 and 2, and values that
      // are equal by tag always share a hash.
      return this._tag;
    }
  }

  /// <summary>
  /// The reference check comes first and lets the shared case instances match without reading the
  /// tag; otherwise two non-null values are equal exactly when their tags match.
  /// </summary>
  public bool Equals(global::Vallavan.Services.WorkspaceQuery.ActionShape obj) {
    if (obj == (object)this) return true;
    if (((object)this) == null)
    {
      return ((object)obj) == null;
    }
    else
    {
      if (((object)obj) != null)
      {
        if (object.ReferenceEquals(this, obj)) 
        {
          return true;
        }
        else
        {
          return this._tag == obj._tag;
        }
      }
      else
      {
        return false;  
      }
    }
  }

  /// <summary>
  /// Any argument that is not an ActionShape, including null, yields false instead of throwing.
  /// </summary>
  public sealed override bool Equals(object obj) =>
    (obj is global::Vallavan.Services.WorkspaceQuery.ActionShape _tmp) ?
    this.Equals(_tmp) : false;

  /// <summary>
  /// This structural overload skips the reference shortcut and ignores the comparer, going straight
  /// to the tag comparison.
  /// </summary>
  public bool Equals(global::Vallavan.Services.WorkspaceQuery.ActionShape obj, global::System.Collections.IEqualityComparer comp) {
    if (((object)this) == null)
    {
      return ((object)obj) == null;
    }
    else
    {
      if (((object)obj) != null)
      {
        return this._tag == obj._tag;
      }
      else
      {
        return false;  
      }
    }
  }

  /// <summary>
  /// As with the plain object overload, an argument of any other type, or null, returns false.
  /// </summary>
  public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) =>
    (obj is global::Vallavan.Services.WorkspaceQuery.ActionShape _tmp) ?
    this.Equals(_tmp, comp) : false;
}
