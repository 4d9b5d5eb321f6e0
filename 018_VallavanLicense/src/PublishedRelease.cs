/*
 * Describes one published release of a product: its version, release date, download link and
 * release-notes link. Instances are immutable and provide structural equality, hashing and
 * ordering over these four fields. Ordering sorts by version first, then by date, then ordinally
 * by each link in turn, so sorting a list of releases puts the highest version last. Equality and
 * hashing use the same four fields, so equal releases produce equal hashes.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.License;

[Serializable]
public sealed class PublishedRelease(Version version, DateTime releaseDate, string downloadLink, string releaseNotesLink) : 
  IEquatable<PublishedRelease>,
  IComparable<PublishedRelease>,
  IComparable,
  IStructuralEquatable,
  IStructuralComparable
{
  /// <summary>
  /// The primary-constructor arguments are copied into read-only fields without validation, so
  /// either link may be null.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly Version version = version;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly DateTime releaseDate = releaseDate;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly string downloadLink = downloadLink;
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal readonly string releaseNotesLink = releaseNotesLink;

  public Version Version => this.version;

  public DateTime ReleaseDate => this.releaseDate;

  public string DownloadLink => this.downloadLink;

  public string ReleaseNotesLink => this.releaseNotesLink;

  public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PublishedRelease, string>, Unit, string, string>("%+A")).Invoke(this);

  public int CompareTo(object obj, IComparer comp)
  {
    // This is a direct cast. A null argument becomes null and returns 1, so every release sorts
    // after null, but an object of another type throws InvalidCastException instead of returning a
    // result.
    PublishedRelease publishedRelease = (PublishedRelease) obj;
    if (publishedRelease != null)
    {
      // Versions compare numerically component by component, so 1.10 sorts after 1.9. Only when
      // the versions are equal does the date decide, and likewise down through the two links.
      int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Version>(comp, this.version, publishedRelease.version);
      if (num1 != 0)
        return num1;
      int num2 = DateTime.Compare(this.releaseDate, publishedRelease.releaseDate);
      if (num2 != 0)
        return num2;
      // Ordinal comparison does not depend on culture, and a null link sorts before any non-null
      // link.
      int num3 = string.CompareOrdinal(this.downloadLink, publishedRelease.downloadLink);
      return num3 != 0 ? num3 : string.CompareOrdinal(this.releaseNotesLink, publishedRelease.releaseNotesLink);
    }
    return 1;
  }

  public int CompareTo(object obj)
  {
    // Routes through the typed overload, which uses F#'s generic comparer no matter what the
    // caller passes.
    return this.CompareTo((PublishedRelease) obj);
  }

  public int CompareTo(PublishedRelease obj)
  {
    if (obj != null)
    {
      int num1 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Version>(LanguagePrimitives.GenericComparer, this.version, obj.version);
      if (num1 != 0)
        return num1;
      int num2 = DateTime.Compare(this.releaseDate, obj.releaseDate);
      if (num2 != 0)
        return num2;
      int num3 = string.CompareOrdinal(this.downloadLink, obj.downloadLink);
      return num3 != 0 ? num3 : string.CompareOrdinal(this.releaseNotesLink, obj.releaseNotesLink);
    }
    return 1;
  }

  public int GetHashCode(IEqualityComparer comp)
  {
    int num = 0;
    // Fields are hashed from last to first with the same shift-and-add mixing as ProductStatus,
    // and a null link contributes 0. The link hashes call string.GetHashCode directly and ignore
    // comp, which matches the ordinal string.Equals used by both Equals overloads.
    num = -1640531527 + ((this.releaseNotesLink == null ? 0 : this.releaseNotesLink.GetHashCode()) + ((num << 6) + (num >> 2)));
    num = -1640531527 + ((this.downloadLink == null ? 0 : this.downloadLink.GetHashCode()) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DateTime>(comp, this.releaseDate) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Version>(comp, this.version) + ((num << 6) + (num >> 2)));
    return num;
  }

  public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

  public bool Equals(PublishedRelease obj, IEqualityComparer comp)
  {
    if (obj != null)
    {
      // Returns false at the first differing field, checked in declaration order. DateTime.Equals
      // compares ticks only, so two dates with equal ticks but a different Kind count as equal.
      if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Version>(comp, this.version, obj.version) || !DateTime.Equals(this.releaseDate, obj.releaseDate) || !string.Equals(this.downloadLink, obj.downloadLink))
        return false;
      return string.Equals(this.releaseNotesLink, obj.releaseNotesLink);
    }
    return false;
  }

  public bool Equals(object obj, IEqualityComparer comp)
  {
    // A null or non-PublishedRelease argument yields false instead of throwing, unlike
    // CompareTo(object), which casts directly.
    PublishedRelease other = obj as PublishedRelease;
    if (other != null)
      return this.Equals(other, comp);
    return false;
  }

  public override bool Equals(object obj)
  {
    PublishedRelease other = obj as PublishedRelease;
    if (other != null)
      return this.Equals(other);
    return false;
  }

  public bool Equals(PublishedRelease obj)
  {
    if (obj != null)
    {
      // Runs the same checks as the comparer overload, but Version equality goes through F#'s
      // equivalence-relation equality rather than a supplied comparer.
      if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Version>(this.version, obj.version) || !DateTime.Equals(this.releaseDate, obj.releaseDate) || !string.Equals(this.downloadLink, obj.downloadLink))
        return false;
      return string.Equals(this.releaseNotesLink, obj.releaseNotesLink);
    }
    return false;
  }
}
