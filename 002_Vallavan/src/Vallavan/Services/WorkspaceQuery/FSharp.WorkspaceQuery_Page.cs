/*
 * Defines PageLayoutKind, an F# union with four cases that carry no data, each stored as an
 * integer tag from 0 to 3. Each case exists as one shared instance created in the static fields,
 * and the public static properties return that instance. Equality, hashing and ordering all use
 * the tag alone, so cases sort in declaration order: VerticalFastTabs, ListGrid, RoleCenter,
 * EmbeddedPart. Null sorts below every case.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// RequireQualifiedAccess makes F# code write the case with its type name, as in
/// PageLayoutKind.ListGrid.
/// </summary>
[Serializable]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
[RequireQualifiedAccess]
public sealed class PageLayoutKind : IEquatable<PageLayoutKind>, IComparable<PageLayoutKind>, IStructuralEquatable, IStructuralComparable, IComparable
{
  /// <summary>
  /// Only 0 to 3 occur, because the constructor is internal and the four static fields are the only
  /// instances built here.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly int _tag;
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(PageLayoutKind))]
  [DebuggerNonUserCode]
  internal PageLayoutKind(int _tag) => this._tag = _tag;

  /// <summary>
  /// Returns the shared singleton, so two reads of the same case are also the same reference.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static PageLayoutKind VerticalFastTabs { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] [DebuggerNonUserCode] get => _unique_VerticalFastTabs; }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsVerticalFastTabs => _tag == 0;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static PageLayoutKind ListGrid { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] [DebuggerNonUserCode] get => _unique_ListGrid; }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsListGrid => _tag == 1;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static PageLayoutKind RoleCenter { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] [DebuggerNonUserCode] get => _unique_RoleCenter; }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsRoleCenter => _tag == 2;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public static PageLayoutKind EmbeddedPart { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] [DebuggerNonUserCode] get => _unique_EmbeddedPart; }
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public bool IsEmbeddedPart => _tag == 3;

  /// <summary>
  /// The type initializer builds all four singletons, each with the tag matching its
  /// CompilationMapping case index.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly PageLayoutKind _unique_VerticalFastTabs = new PageLayoutKind(0);
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly PageLayoutKind _unique_ListGrid = new PageLayoutKind(1);
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly PageLayoutKind _unique_RoleCenter = new PageLayoutKind(2);
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly PageLayoutKind _unique_EmbeddedPart = new PageLayoutKind(3);

  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  [DebuggerNonUserCode]
  public int Tag => _tag;

  /// <summary>
  /// DebuggerDisplay calls this method; it uses a bounded %A format to keep the debugger text
  /// short.
  /// </summary>
  [SpecialName]
  [DebuggerNonUserCode]
  internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PageLayoutKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PageLayoutKind, string>, Unit, string, string, PageLayoutKind>("%+A")).Invoke(this);
  /// <summary>
  /// Orders by tag. Example: ListGrid (1) against RoleCenter (2) gives 1.CompareTo(2) = -1, and a
  /// null argument gives 1.
  /// </summary>
  public int CompareTo(PageLayoutKind obj) => this is null ? (obj is null ? 0 : -1) : obj is null ? 1 : +_tag.CompareTo(obj._tag);

  /// <summary>
  /// The cast throws InvalidCastException for a non-null argument that is not a PageLayoutKind.
  /// </summary>
  public int CompareTo(object obj) => CompareTo((PageLayoutKind)obj);

  public int CompareTo(object obj, IComparer comp)
  {
    var localObj = (PageLayoutKind)obj;
    // Here the supplied comparer compares the two tags instead of int.CompareTo, so a custom
    // comparer can change the order.
    return this is null ? (obj is null ? 0 : -1) : (PageLayoutKind)obj is null ? 1 : +comp.Compare(_tag, localObj._tag);
  }

  /// <summary>
  /// Hashes only the tag, so equal cases always give equal hash codes.
  /// </summary>
  public int GetHashCode(IEqualityComparer comp) => this is null ? 0 : comp.GetHashCode(_tag);

  public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

  /// <summary>
  /// The comparer argument is not used; equality is tag against tag.
  /// </summary>
  public bool Equals(PageLayoutKind obj, IEqualityComparer comp) => this is null ? obj is null : obj is not null && _tag == obj._tag;

  /// <summary>
  /// Any non-PageLayoutKind object, including null, gives false.
  /// </summary>
  public bool Equals(object obj, IEqualityComparer comp) => obj is PageLayoutKind other && Equals(other, comp);

  public bool Equals(PageLayoutKind obj) => this is null ? obj is null : obj is not null && _tag == obj._tag;

  public override bool Equals(object obj) => obj is PageLayoutKind other && Equals(other);
}
