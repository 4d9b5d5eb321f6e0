/*
 * Provides ordering, equality and hashing for PackageCommit records and
 * PackageCacheProcessingStatus cases, plus a few cache-wide constants. The full commit ordering
 * checks signature, name, revision, id and hash. The by-version ordering checks version, sequence
 * and the two timestamps first, then falls back to the full ordering. Commit equality and hashing
 * cover the same nine fields. Each status helper reads the case Tag, casts to the matching case
 * and compares or hashes only that case's payload.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace App.PackageCacheMessages
{
  internal static class PackageComparers
  {
    /// <summary>
    /// Folds one hash into an accumulator by mixing shifted copies of acc with the new hash and a
    /// fixed constant, so field order changes the result. Example: Combine(0, 5) gives -1640531527
    /// + 5 + 0 = -1640531522; a second call then starts from that value shifted left 6 and right 2.
    /// </summary>
    private static int Combine(int acc, int hash) => -1640531527 + (hash + ((acc << 6) + (acc >> 2)));

    /// <summary>
    /// Uses F#'s GenericComparer for the nested fields; unitVar is ignored by every helper here and
    /// is passed as null.
    /// </summary>
    internal static int CompareCommits(PackageCommit @this, PackageCommit obj, Unit unitVar)
      => CompareCommitsWithComparer(LanguagePrimitives.GenericComparer, @this, obj, null);

    internal static int CompareCommitsByVersion(PackageCommit @this, PackageCommit obj, Unit unitVar)
      => CompareCommitsByVersionWithComparer(LanguagePrimitives.GenericComparer, @this, obj, null);

    /// <summary>
    /// Keys are checked in a fixed order and the first non-zero result wins, so Signature dominates
    /// and Hash only breaks a tie on every earlier key. Name and Hash use ordinal comparison, which
    /// is case-sensitive and puts null before any non-null string.
    /// </summary>
    internal static int CompareCommitsWithComparer(IComparer comp, PackageCommit @this, PackageCommit objTemp, Unit unitVar)
    {
      int result = @this.Signature.CompareTo(objTemp.Signature, comp);
      if (result != 0) {
        return result;
      }
      result = string.CompareOrdinal(@this.Name, objTemp.Name);
      if (result != 0) {
        return result;
      }
      result = @this.Revision.CompareTo(objTemp.Revision);
      if (result != 0) {
        return result;
      }
      // Id goes through F# generic comparison with the supplied comparer rather than a typed
      // CompareTo.
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.Id, objTemp.Id);
      if (result != 0) {
        return result;
      }
      return string.CompareOrdinal(@this.Hash, objTemp.Hash);
    }

    /// <summary>
    /// Orders commits chronologically: Version first, then Sequence, CreatedAt and CommittedAt. Two
    /// commits with equal values for all of these still get a stable order from the full comparison
    /// below.
    /// </summary>
    internal static int CompareCommitsByVersionWithComparer(IComparer comp, PackageCommit @this, PackageCommit objTemp, Unit unitVar)
    {
      int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.Version, objTemp.Version);
      if (result != 0) {
        return result;
      }
      result = @this.Sequence.CompareTo(objTemp.Sequence);
      if (result != 0) {
        return result;
      }
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.CreatedAt, objTemp.CreatedAt);
      if (result != 0) {
        return result;
      }
      result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.CommittedAt, objTemp.CommittedAt);
      if (result != 0) {
        return result;
      }
      // Falling back to the full key means a result of 0 requires all nine fields to tie, which
      // keeps sorting deterministic.
      return CompareCommitsWithComparer(comp, @this, objTemp, null);
    }

    /// <summary>
    /// Starts at 0 and folds all nine fields through Combine, Hash first and Version last. A null
    /// Name or Hash contributes 0 rather than throwing.
    /// </summary>
    internal static int GetCommitHashCode(IEqualityComparer comp, PackageCommit @this, Unit unitVar)
    {
      int hash = 0;
      hash = Combine(hash, @this.Hash == null ? 0 : @this.Hash.GetHashCode());
      hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.Id));
      hash = Combine(hash, @this.Revision);
      hash = Combine(hash, @this.Name == null ? 0 : @this.Name.GetHashCode());
      hash = Combine(hash, @this.Signature.GetHashCode(comp));
      hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.CommittedAt));
      hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.CreatedAt));
      hash = Combine(hash, @this.Sequence.GetHashCode());
      hash = Combine(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, @this.Version));
      return hash;
    }

    /// <summary>
    /// Short-circuits on the first field that differs. Signature is compared through its Item
    /// string with ordinary string equality, not through the comparer.
    /// </summary>
    internal static bool CommitsEqualWithComparer(PackageCommit @this, PackageCommit obj, IEqualityComparer comp, Unit unitVar)
    {
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.Version, obj.Version)
        && @this.Sequence == obj.Sequence
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.CreatedAt, obj.CreatedAt)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.CommittedAt, obj.CommittedAt)
        && string.Equals(@this.Signature.Item, obj.Signature.Item)
        && string.Equals(@this.Name, obj.Name)
        && @this.Revision == obj.Revision
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, @this.Id, obj.Id)
        && string.Equals(@this.Hash, obj.Hash);
    }

    /// <summary>
    /// Returns false when obj is null. The remaining checks match the comparer variant, but use
    /// F#'s equivalence-relation equality for the non-string fields.
    /// </summary>
    internal static bool CommitsEqual(PackageCommit @this, PackageCommit obj, Unit unitVar)
    {
      return obj != null
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.Version, obj.Version)
        && @this.Sequence == obj.Sequence
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.CreatedAt, obj.CreatedAt)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.CommittedAt, obj.CommittedAt)
        && string.Equals(@this.Signature.Item, obj.Signature.Item)
        && string.Equals(@this.Name, obj.Name)
        && @this.Revision == obj.Revision
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(@this.Id, obj.Id)
        && string.Equals(@this.Hash, obj.Hash);
    }

    /// <summary>
    /// Each case seeds Combine with its tag number, so two cases carrying equal payloads still hash
    /// apart. Example: ExtractingPackageFiles with Item 7 hashes as Combine(2, 7).
    /// </summary>
    internal static int GetProcessingStatusHashCode(IEqualityComparer comp, PackageCacheProcessingStatus @this, Unit unitVar)
    {
      switch (@this.Tag) {
        case 0: {
          var processing = (PackageCacheProcessingStatus.PackageProcessing)@this;
          return Combine(0, processing.Item.GetHashCode(comp));
        }
        case 1: {
          var commit = (PackageCacheProcessingStatus.PackageTransactionCommit)@this;
          FSharpResult<PackageCommit, Exception> result = commit.Item;
          return Combine(1, result.GetHashCode(comp));
        }
        case 2: {
          var files = (PackageCacheProcessingStatus.ExtractingPackageFiles)@this;
          return Combine(2, files.Item);
        }
        case 3: {
          var file = (PackageCacheProcessingStatus.ExtractingPackageFile)@this;
          ProgressIndex progress = file.Item2;
          FilePath path = file.Item1;
          // Progress is folded before the path. Case 4 repeats this with its ObjectPath.
          int hash = Combine(3, progress.GetHashCode());
          return Combine(hash, path.GetHashCode(comp));
        }
        case 4: {
          var partitioning = (PackageCacheProcessingStatus.PartitioningSymbolFile)@this;
          ProgressIndex progress = partitioning.Item2;
          FilePath path = partitioning.ObjectPath;
          int hash = Combine(4, progress.GetHashCode());
          return Combine(hash, path.GetHashCode(comp));
        }
        default:
          // Any other tag hashes to the tag number itself, since no payload is read for it.
          return @this.Tag;
      }
    }

    /// <summary>
    /// Dispatches on this.Tag and casts obj to that same case before comparing payloads.
    /// </summary>
    internal static bool ProcessingStatusEqualsWithComparer(PackageCacheProcessingStatus @this, PackageCacheProcessingStatus obj, IEqualityComparer comp, Unit unitVar)
    {
      switch (@this.Tag) {
        case 0: {
          var self = (PackageCacheProcessingStatus.PackageProcessing)@this;
          var other = (PackageCacheProcessingStatus.PackageProcessing)obj;
          PackageProcessingStatus selfStatus = self.Item;
          PackageProcessingStatus otherStatus = other.Item;
          return selfStatus.Equals(otherStatus, comp);
        }
        case 1: {
          var self = (PackageCacheProcessingStatus.PackageTransactionCommit)@this;
          var other = (PackageCacheProcessingStatus.PackageTransactionCommit)obj;
          FSharpResult<PackageCommit, Exception> selfResult = self.Item;
          FSharpResult<PackageCommit, Exception> otherResult = other.Item;
          return selfResult.Equals(otherResult, comp);
        }
        case 2: {
          var self = (PackageCacheProcessingStatus.ExtractingPackageFiles)@this;
          var other = (PackageCacheProcessingStatus.ExtractingPackageFiles)obj;
          return self.Item == other.Item;
        }
        case 3: {
          var self = (PackageCacheProcessingStatus.ExtractingPackageFile)@this;
          var other = (PackageCacheProcessingStatus.ExtractingPackageFile)obj;
          FilePath selfPath = self.Item1;
          FilePath otherPath = other.Item1;
          // The progress index is compared only after the paths match. A path mismatch returns
          // false without reading progress.
          if (selfPath.Equals(otherPath, comp)) {
            ProgressIndex selfProgress = self.Item2;
            ProgressIndex otherProgress = other.Item2;
            return selfProgress.Equals(otherProgress);
          }
          return false;
        }
        case 4: {
          var self = (PackageCacheProcessingStatus.PartitioningSymbolFile)@this;
          var other = (PackageCacheProcessingStatus.PartitioningSymbolFile)obj;
          FilePath selfPath = self.ObjectPath;
          FilePath otherPath = other.ObjectPath;
          if (selfPath.Equals(otherPath, comp)) {
            ProgressIndex selfProgress = self.Item2;
            ProgressIndex otherProgress = other.Item2;
            return selfProgress.Equals(otherProgress);
          }
          return false;
        }
        default:
          // For any other tag, this returns true without reading a payload.
          return true;
      }
    }

    internal static bool ProcessingStatusEquals(PackageCacheProcessingStatus @this, PackageCacheProcessingStatus obj, Unit unitVar)
    {
      // Returning on differing tags keeps the case casts below from failing on a mismatched obj.
      if (@this.Tag != obj.Tag) {
        return false;
      }
      switch (@this.Tag) {
        case 0: {
          var self = (PackageCacheProcessingStatus.PackageProcessing)@this;
          var other = (PackageCacheProcessingStatus.PackageProcessing)obj;
          return self.Item.Equals(other.Item);
        }
        case 1: {
          var self = (PackageCacheProcessingStatus.PackageTransactionCommit)@this;
          var other = (PackageCacheProcessingStatus.PackageTransactionCommit)obj;
          // Both Result values, Ok commit or Error exception, are compared with F# generic
          // equality.
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(self.Item, other.Item);
        }
        case 2: {
          var self = (PackageCacheProcessingStatus.ExtractingPackageFiles)@this;
          var other = (PackageCacheProcessingStatus.ExtractingPackageFiles)obj;
          return self.Item == other.Item;
        }
        case 3: {
          var self = (PackageCacheProcessingStatus.ExtractingPackageFile)@this;
          var other = (PackageCacheProcessingStatus.ExtractingPackageFile)obj;
          FilePath selfPath = self.Item1;
          if (selfPath.Equals(other.Item1)) {
            ProgressIndex selfProgress = self.Item2;
            return selfProgress.Equals(other.Item2);
          }
          return false;
        }
        case 4: {
          var self = (PackageCacheProcessingStatus.PartitioningSymbolFile)@this;
          var other = (PackageCacheProcessingStatus.PartitioningSymbolFile)obj;
          FilePath selfPath = self.ObjectPath;
          if (selfPath.Equals(other.ObjectPath)) {
            ProgressIndex selfProgress = self.Item2;
            return selfProgress.Equals(other.Item2);
          }
          return false;
        }
        default:
          return true;
      }
    }
  }
}

namespace PackageCacheAsync
{
  /// <summary>
  /// Process-wide defaults for the package cache: two fixed version values, a tracer created under
  /// the "PackageCache" name, and a counter.
  /// </summary>
  internal static class PackageCacheDefaults
  {
    internal static readonly Version BaselineVersion = new Version(2, 1, 0, 0);
    internal static readonly Version ProductVersion = new Version(5, 0, 0, 6);
    internal static readonly ATrace Trace = Tracers.atrace("PackageCache");
    /// <summary>
    /// This is a mutable static field, not readonly. It starts at 0 and is shared by every reader
    /// and writer in the process.
    /// </summary>
    internal static int Counter;
  }
}
