/*
 * Holds a snapshot of a product's releases: one stable release, plus an optional preview release
 * and an optional site notice wrapped in F# options. Values are fixed once constructed. Equality
 * and hashing compare all three fields structurally: the stable release goes through
 * PublishedRelease's own Equals and GetHashCode, and the options go through F#'s generic equality
 * and hashing, so statuses built from equal parts compare equal and hash alike.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

[Serializable]
public sealed class ProductStatus : System.IEquatable<ProductStatus>, System.Collections.IStructuralEquatable
{
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly PublishedRelease stable;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly FSharpOption<PublishedRelease> preview;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly FSharpOption<SiteNotice> notice;

  /// <summary>
  /// DynamicDependency keeps every field and property of this type from being trimmed away, so the
  /// reflection-based %A printing in ToString can still read them.
  /// </summary>
  [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof (ProductStatus))]
  public ProductStatus(
    PublishedRelease stable,
    FSharpOption<PublishedRelease> preview,
    FSharpOption<SiteNotice> notice)
  {
    this.stable = stable;
    this.preview = preview;
    this.notice = notice;
  }

  public PublishedRelease Stable => this.stable;

  public FSharpOption<PublishedRelease> Preview => this.preview;

  public FSharpOption<SiteNotice> Notice => this.notice;

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ProductStatus, string>, Unit, string, string>("%+A")).Invoke(this);

  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    // Fields are mixed in reverse declaration order. Each step adds the field's hash to the
    // previous accumulator shifted left 6 plus the accumulator shifted right 2, then adds the
    // fixed constant. Starting from 0, the first step yields just the constant plus the notice
    // hash.
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<SiteNotice>>(comp, this.notice) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<PublishedRelease>>(comp, this.preview) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (this.stable.GetHashCode(comp) + ((num << 6) + (num >> 2)));
    return num;
  }

  /// <summary>
  /// The default hash uses F#'s generic equality comparer so that it agrees with the comparer-free
  /// Equals overload.
  /// </summary>
  public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

  public bool Equals(ProductStatus obj, IEqualityComparer comp)
  {
    if (obj != null)
    {
      // Stable is checked first and the method stops at the first mismatch. Two None options
      // compare equal, while None against Some compares unequal.
      if (!this.stable.Equals(obj.stable, comp) || !LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<PublishedRelease>>(comp, this.preview, obj.preview))
        return false;
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<SiteNotice>>(comp, this.notice, obj.notice);
    }
    return false;
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    // The as-cast turns a null or non-ProductStatus argument into false rather than an exception.
    ProductStatus other = obj as ProductStatus;
    if (other != null)
      return this.Equals(other, comp);
    return false;
  }

  public override bool Equals(object obj)
  {
    ProductStatus other = obj as ProductStatus;
    if (other != null)
      return this.Equals(other);
    return false;
  }

  public bool Equals(ProductStatus obj)
  {
    if (obj != null)
    {
      // Fields are checked in the same order as the comparer overload, but the options use F#'s
      // equivalence-relation equality instead of a supplied comparer.
      if (!this.stable.Equals(obj.stable) || !LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<PublishedRelease>>(this.preview, obj.preview))
        return false;
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<SiteNotice>>(this.notice, obj.notice);
    }
    return false;
  }
}
