/*
 * Defines three pieces of the symbol index. ContainerLevel is a two-case value, Top or Lower,
 * whose equality, hashing and ordering all depend only on its integer tag.
 * SymbolicQualifiedObjectReferenceEqualityComparer compares and hashes object references after
 * first converting each one through the workspace symbol index with a by-name bias.
 * ObjectIndexSymbolSearch is an immutable record holding a regex query, the symbol kinds to allow
 * and the index to search, and it compares and hashes field by field.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.Operators;
namespace Vallavan.Index
{
  /// <summary>
  /// Top has tag 0 and Lower has tag 1, and the tag is this value's whole identity.
  /// </summary>
  [Serializable]
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  [RequireQualifiedAccess]
  [Struct]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public struct ContainerLevel : IEquatable<ContainerLevel>, IStructuralEquatable, IComparable<ContainerLevel>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// default(ContainerLevel) has tag 0, so an unset field or array slot equals Top.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal int _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static ContainerLevel Top
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => new ContainerLevel(0);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsTop
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 0;
      }
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static ContainerLevel Lower
    {
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => new ContainerLevel(1);
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsLower
    {
      [DebuggerNonUserCode]
      get
      {
        return this.Tag == 1;
      }
    }
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ContainerLevel, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }
    [DebuggerNonUserCode]
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ContainerLevel))]
    internal ContainerLevel(int _tag)
    {
      this._tag = _tag;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        return this._tag;
      }
    }
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ContainerLevel, string>, Unit, string, string, ContainerLevel>("%+A")).Invoke(this);
    }
    /// <summary>
    /// Orders by subtracting the tags, so Top sorts before Lower. For example, Top.CompareTo(Lower)
    /// gives 0 - 1 = -1.
    /// </summary>
    public int CompareTo(ContainerLevel obj)
    {
      int _tag = this._tag;
      int tag = obj._tag;
      if (_tag == tag)
      {
        return 0;
      }
      return _tag - tag;
    }
    /// <summary>
    /// This is an unboxing cast. A boxed value of another type throws InvalidCastException, and
    /// null throws NullReferenceException.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ContainerLevel)obj);
    }
    /// <summary>
    /// comp is ignored. The result uses the same tag subtraction as the typed overload.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      ContainerLevel containerLevel = (ContainerLevel)obj;
      int num = this._tag;
      int tag = containerLevel._tag;
      if (num == tag)
      {
        return 0;
      }
      return num - tag;
    }
    /// <summary>
    /// The hash is the tag itself and comp is not used, so Top hashes to 0 and Lower to 1.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      return this._tag;
    }
    public override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    public bool Equals(ContainerLevel obj, IEqualityComparer comp)
    {
      int _tag = this._tag;
      int tag = obj._tag;
      return _tag == tag;
    }
    public bool Equals(ContainerLevel obj)
    {
      int _tag = this._tag;
      int tag = obj._tag;
      return _tag == tag;
    }
    /// <summary>
    /// Null or any object that is not a boxed ContainerLevel returns false instead of throwing,
    /// unlike CompareTo(object).
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (obj is ContainerLevel)
      {
        ContainerLevel obj2 = (ContainerLevel)obj;
        return this.Equals(obj2, comp);
      }

      return false;
    }
    /// <summary>
    /// Follows the same rule as the comparer overload: anything that is not a ContainerLevel is
    /// simply unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj is ContainerLevel)
      {
        ContainerLevel obj2 = (ContainerLevel)obj;
        return this.Equals(obj2);
      }

      return false;
    }
  }
}
namespace Vallavan.Index.Symbol
{
  /// <summary>
  /// Both fields must be set before the comparer is used. If either is null, Equals and GetHashCode
  /// throw NullReferenceException when they first dereference it.
  /// </summary>
  [Serializable]
  [SealedAttribute]
  [CompilationMapping(SourceConstructFlags.ObjectType)]
  public sealed class SymbolicQualifiedObjectReferenceEqualityComparer : EqualityComparer<QualifiedObjectReference>
  {
    /// <summary>
    /// This is the index that maps each reference to a resolved reference before any comparison or
    /// hash.
    /// </summary>
    internal WorkspaceSymbolIndex symbols;
    /// <summary>
    /// This comparer gets the final say on equality and hashing, and it is applied to the converted
    /// references rather than the raw ones.
    /// </summary>
    internal IEqualityComparer<QualifiedObjectReference> qorefComparer;
    /// <summary>Two references are equal when they resolve to the same object, or, unresolved, when they are equal themselves.</summary>
    public override bool Equals(QualifiedObjectReference x, QualifiedObjectReference y) =>
      this.qorefComparer.Equals(this.symbols.ConvertExactlyOneOrInput(x, ReferenceBias.ByName), this.symbols.ConvertExactlyOneOrInput(y, ReferenceBias.ByName));
    /// <summary>
    /// Hashes the resolved reference instead of the raw input. The tag of ReferenceBias.ByName
    /// chooses between the name lookup and the id lookup, and the input itself is used when the
    /// lookup returns no value.
    /// </summary>
    public override int GetHashCode(QualifiedObjectReference qoref)
    {
      IEqualityComparer<QualifiedObjectReference> item = this.qorefComparer;
      WorkspaceSymbolIndex item2 = this.symbols;
      ReferenceBias item3 = ReferenceBias.ByName;
      FSharpOption<QualifiedObjectReference> fsharpOption;
      if (item3.Tag == 1)
      {
        fsharpOption = item2.TryExactlyOneNameReference(qoref);
      }
      else
      {
        fsharpOption = item2.TryExactlyOneIdReference(qoref);
      }
      FSharpOption<QualifiedObjectReference> fsharpOption2 = fsharpOption;
      QualifiedObjectReference value;
      // An F# None option is a null reference here, meaning the index returned no single match.
      if (fsharpOption2 != null)
      {
        value = fsharpOption2.Value;
      }
      else
      {
        value = qoref;
      }
      return item.GetHashCode(value);
    }
  }
  /// <summary>
  /// Describes one search over a symbol index. Query is the pattern, NodeKinds limits which symbol
  /// kinds count, and Symbols is the index being searched.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ObjectIndexSymbolSearch : IEquatable<ObjectIndexSymbolSearch>, IStructuralEquatable
  {
    /// <summary>
    /// Backing field for Query.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal Regex QueryPattern;
    /// <summary>
    /// Backing field for NodeKinds.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal ImmutableArray<SymbolKind> KindFilter;
    /// <summary>
    /// Backing field for Symbols.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal WorkspaceSymbolIndex SymbolIndex;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Regex Query
    {
      [DebuggerNonUserCode]
      get
      {
        return this.QueryPattern;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ImmutableArray<SymbolKind> NodeKinds
    {
      [DebuggerNonUserCode]
      get
      {
        return this.KindFilter;
      }
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public WorkspaceSymbolIndex Symbols
    {
      [DebuggerNonUserCode]
      get
      {
        return this.SymbolIndex;
      }
    }
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectIndexSymbolSearch))]
    public ObjectIndexSymbolSearch(Regex query, ImmutableArray<SymbolKind> nodeKinds, WorkspaceSymbolIndex symbols)
    {
      this.QueryPattern = query;
      this.KindFilter = nodeKinds;
      this.SymbolIndex = symbols;
    }
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ObjectIndexSymbolSearch, string>, Unit, string, string, ObjectIndexSymbolSearch>("%+A")).Invoke(this);
    }
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int res = 0;
        // Each step computes res = -1640531527 + (fieldHash + (res << 6) + (res >> 2)), so the
        // order SymbolIndex, KindFilter, QueryPattern affects the result. Starting from res = 0,
        // the first step gives -1640531527 + hash(SymbolIndex).
        res = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, this.SymbolIndex) + (res << 6)) + (res >> 2)));
        res = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<SymbolKind>>(comp, this.KindFilter) + (res << 6)) + (res >> 2)));
        res = -1640531527 + (((LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Regex>(comp, this.QueryPattern) + (res << 6)) + (res >> 2)));
        return res;
      }
      return 0;
    }
    public override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Checks QueryPattern, then KindFilter, then SymbolIndex, and stops at the first mismatch. A
    /// null obj gives false. Regex does not override Equals, so two searches built from separate
    /// Regex objects with the same pattern are unequal.
    /// </summary>
    public bool Equals(ObjectIndexSymbolSearch obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Regex>(comp, this.QueryPattern, obj.QueryPattern))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<SymbolKind>>(comp, this.KindFilter, obj.KindFilter))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<WorkspaceSymbolIndex>(comp, this.SymbolIndex, obj.SymbolIndex);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Uses the same field order and short-circuiting as the comparer overload, but with the
    /// default generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(ObjectIndexSymbolSearch obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Regex>(this.QueryPattern, obj.QueryPattern))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ImmutableArray<SymbolKind>>(this.KindFilter, obj.KindFilter))
            {
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<WorkspaceSymbolIndex>(this.SymbolIndex, obj.SymbolIndex);
            }
            return false;
          }
          return false;
        }
        return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Null or an object of another type returns false, without calling the typed overload.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      ObjectIndexSymbolSearch obj2 = obj as ObjectIndexSymbolSearch;
      if (obj2 != null)
      {
        return this.Equals(obj2, comp);
      }
      return false;
    }
    /// <summary>
    /// Follows the same rule as the comparer overload: a failed type test means unequal.
    /// </summary>
    public override bool Equals(object obj)
    {
      ObjectIndexSymbolSearch obj2 = obj as ObjectIndexSymbolSearch;
      if (obj2 != null)
      {
        return this.Equals(obj2);
      }
      return false;
    }
  }
}
