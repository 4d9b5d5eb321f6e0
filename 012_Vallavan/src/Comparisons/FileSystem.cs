/*
 * Supplies ordering, equality and hashing for the VersionInfo union and the FileInfo record, along
 * with a few small path helpers. Each VersionInfo routine branches on the receiver's Tag and then
 * casts both arguments to that same case, so the caller must already have confirmed that the two
 * tags match; tags 0 and 8 through 11 are treated as equal without looking at anything else.
 * FileInfo ordering compares its fields one after another and returns at the first nonzero result,
 * so VersionInfo is consulted only when path, target, size and timestamp all tie. The remaining
 * types install a trace on DisposablePhysicalDirectory once, expose a path-joining operator, and
 * wrap a character test and string-to-FilePath functions as F# function objects.
 */
#nullable disable
namespace Comparisons {
  /// <summary>
  /// These helpers take the receiver as an explicit this_ argument and carry a trailing Unit
  /// parameter that none of them reads.
  /// </summary>
  internal static class VersionInfoComparers {
    /// <summary>
    /// Orders two values that share a case by comparing their payloads with F#'s default generic
    /// comparer. It returns negative, zero or positive in the usual IComparer sense.
    /// </summary>
    internal static int CompareVersionInfo(global::Vallavan.FileSystem.VersionInfo this_, global::Vallavan.FileSystem.VersionInfo obj, global::Microsoft.FSharp.Core.Unit unitVar) {
      // Only this_.Tag is examined, and obj is cast to the same case below. If obj holds a
      // different case, the cast throws InvalidCastException, so the tags must be compared before
      // calling this method.
      switch (this_.Tag) {

        // Tag 0 has no payload to compare here, so two such values are always ordered as equal.
        case 0: {
          return 0;
        }
        case 1: {
          // The Branch payloads are compared structurally. The result comes straight from the
          // generic comparer with no further mapping.
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)obj).item);
        }
        case 2: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)obj).item);
        }
        case 3: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)obj).item);
        }
        case 4: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)obj).item);
        }
        case 5: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)obj).item);
        }
        case 6: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.File)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.File)(object)obj).item);
        }
        case 7: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)obj).item);
        }
        // Tags 8 through 11 are handled like tag 0 and compare as equal without reading any
        // payload.
        case 8: {
          return 0;
        }
        case 9: {
          return 0;
        }
        case 10: {
          return 0;
        }
        case 11: {
          return 0;
        }
      }
      // Reached only for a tag outside 0 to 11, and such a value is also treated as equal.
      return 0;
    }
    /// <summary>
    /// Same case-by-case logic as CompareVersionInfo, except that every payload comparison goes
    /// through the caller-supplied comp. This lets a custom comparer decide how nested items are
    /// ordered.
    /// </summary>
    internal static int CompareVersionInfoWith(global::System.Collections.IComparer comp, global::Vallavan.FileSystem.VersionInfo this_, global::Vallavan.FileSystem.VersionInfo objTemp, global::Microsoft.FSharp.Core.Unit unitVar) {
      switch (this_.Tag) {

        case 0: {
          return 0;
        }
        case 1: {
          // comp is passed into the intrinsic, so it governs how the Branch payload and anything
          // nested inside it are ordered.
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)objTemp).item);
        }
        case 2: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)objTemp).item);
        }
        case 3: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)objTemp).item);
        }
        case 4: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)objTemp).item);
        }
        case 5: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)objTemp).item);
        }
        case 6: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.File)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.File)(object)objTemp).item);
        }
        case 7: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)objTemp).item);
        }
        case 8: {
          return 0;
        }
        case 9: {
          return 0;
        }
        case 10: {
          return 0;
        }
        case 11: {
          return 0;
        }
      }
      return 0;
    }
    /// <summary>
    /// Hashes a VersionInfo by mixing the payload hash with a term derived from its tag number.
    /// Equal payloads under different tags therefore hash differently.
    /// </summary>
    internal static int HashVersionInfo(global::System.Collections.IEqualityComparer comp, global::Vallavan.FileSystem.VersionInfo this_, global::Microsoft.FSharp.Core.Unit unitVar) {
      int hashCode = 0;
      // Only tags 1 through 7 carry a hashed payload. Every other tag drops through to the final
      // return.
      switch (this_.Tag) {

        case 1: {
          hashCode = 1;
          // For tag 1 the mix adds 1 << 6 = 64 and 1 >> 2 = 0. The result is therefore -1640531527
          // + payloadHash + 64.
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 2: {
          hashCode = 2;
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 3: {
          hashCode = 3;
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 4: {
          hashCode = 4;
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 5: {
          hashCode = 5;
          // Worked example for tag 5: 5 << 6 = 320 and 5 >> 2 = 1. The result is -1640531527 +
          // payloadHash + 321.
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 6: {
          hashCode = 6;
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.File)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
        case 7: {
          hashCode = 7;
          // For tag 7, 7 << 6 = 448 and 7 >> 2 = 1, so 449 is added alongside the constant and the
          // payload hash.
          return -1640531527 + global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)this_).item) + (hashCode << 6) + (hashCode >> 2);
        }
      }
      // Tags without a hashed payload return the raw tag value itself. For example, a tag 9 value
      // hashes to 9, which keeps it consistent with EqualsVersionInfo reporting every such value
      // as equal.
      return this_._tag;
    }
    /// <summary>
    /// Equality that delegates payload comparison to comp. It shares CompareVersionInfo's
    /// precondition: obj must hold the same case as this_, or the cast fails.
    /// </summary>
    internal static bool EqualsVersionInfo(global::Vallavan.FileSystem.VersionInfo this_, global::Vallavan.FileSystem.VersionInfo obj, global::System.Collections.IEqualityComparer comp, global::Microsoft.FSharp.Core.Unit unitVar) {
      switch (this_.Tag) {

        case 0:

        return true;
        case 1: {
          // Uses the comparer-aware equality intrinsic, so comp decides how the payloads are
          // matched.
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)obj).item);
        }
        case 2: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)obj).item);
        }
        case 3: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)obj).item);
        }
        case 4: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)obj).item);
        }
        case 5: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)obj).item);
        }
        case 6: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.File)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.File)(object)obj).item);
        }
        case 7: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)obj).item);
        }
        // Tags 8 through 11, like tag 0, count as equal purely on matching tags. Their hash is
        // just the tag, which agrees with this.
        case 8:

        return true;
        case 9:

        return true;
        case 10:

        return true;
        case 11:

        return true;
      }
      // A tag outside 0 to 11 is also reported as equal.
      return true;
    }
    /// <summary>
    /// Orders FileInfo records field by field in this order: path, target, fileBytes, fileModified,
    /// versionInfo. Each step runs only when all the earlier fields tie, so changing the order
    /// changes how lists of files sort.
    /// </summary>
    internal static int CompareFileInfo(global::Vallavan.FileSystem.FileInfo this_, global::Vallavan.FileSystem.FileInfo obj, global::Microsoft.FSharp.Core.Unit unitVar) {
      int num;
      // The default generic comparer is fetched once and reused for every field below.
      global::System.Collections.IComparer genericComparer = global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer;
      global::Vallavan.FileSystem.FilePath item1 = this_.path;
      global::Vallavan.FileSystem.FilePath item3 = obj.path;
      // Path comparison is left to FilePath's own CompareTo, which receives the same comparer.
      num = item1.CompareTo(item3, genericComparer);
      if (num < 0) {
        return num;
      }
      else {

        if (num > 0) {
          return num;
        }
        else {

          // target is an optional path. Under F# generic comparison a None value, represented as
          // null, orders before any Some value.
          int num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.FilePath>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this_.target, obj.target);
          if (num2 < 0) {
            return num2;
          }
          else {

            if (num2 > 0) {
              return num2;
            }
            else {
              long item = this_.fileBytes;
              long item2 = obj.fileBytes;
              // Computes the sign of the difference without subtracting, because subtracting two
              // longs and narrowing to int could overflow or lose the sign. For example, 10
              // against 3 gives 1 - 0 = 1, and 3 against 10 gives 0 - 1 = -1.
              int num3 = ((item > item2) ? 1 : 0) - ((item < item2) ? 1 : 0);
              if (num3 < 0) {
                return num3;
              }
              else {

                if (num3 > 0) {
                  return num3;
                }
                else {

                  // DateTimeOffset values are compared by the generic comparer. This step is
                  // reached only when path, target and size are all equal.
                  int num4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::System.DateTimeOffset>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this_.fileModified, obj.fileModified);
                  if (num4 < 0) {
                    return num4;
                  }
                  else {

                    if (num4 > 0) {
                      return num4;
                    }
                    else {
                      // This is the last tiebreaker, and its result is returned as is. An absent
                      // versionInfo orders before a present one, and two present ones fall through
                      // to the VersionInfo comparison.
                      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.VersionInfo>>(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, this_.versionInfo, obj.versionInfo);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Mirrors CompareFileInfo field for field but threads the caller's comp through every
    /// comparison, including the path comparison.
    /// </summary>
    internal static int CompareFileInfoWith(global::System.Collections.IComparer comp, global::Vallavan.FileSystem.FileInfo this_, global::Vallavan.FileSystem.FileInfo objTemp, global::Microsoft.FSharp.Core.Unit unitVar) {
      int num;
      global::Vallavan.FileSystem.FilePath item1 = this_.path;
      global::Vallavan.FileSystem.FilePath item2 = objTemp.path;
      // comp is handed to FilePath.CompareTo, so a custom comparer also affects how paths order.
      num = item1.CompareTo(item2, comp);
      if (num < 0) {
        return num;
      }
      else {

        if (num > 0) {
          return num;
        }
        else {

          int num2 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.FilePath>>(comp, this_.target, objTemp.target);
          if (num2 < 0) {
            return num2;
          }
          else {

            if (num2 > 0) {
              return num2;
            }
            else {
              long item = this_.fileBytes;
              long item3 = objTemp.fileBytes;
              // Same overflow-free sign computation as in CompareFileInfo. Equal sizes give 0 - 0
              // = 0 and move on to the timestamp.
              int num3 = ((item > item3) ? 1 : 0) - ((item < item3) ? 1 : 0);
              if (num3 < 0) {
                return num3;
              }
              else {

                if (num3 > 0) {
                  return num3;
                }
                else {

                  int num4 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::System.DateTimeOffset>(comp, this_.fileModified, objTemp.fileModified);
                  if (num4 < 0) {
                    return num4;
                  }
                  else {

                    if (num4 > 0) {
                      return num4;
                    }
                    else {
                      // Option and VersionInfo ordering are delegated to comp here, unlike the
                      // default comparer used in CompareFileInfo.
                      return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.FileSystem.VersionInfo>>(comp, this_.versionInfo, objTemp.versionInfo);
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
    /// <summary>
    /// Equality without a supplied comparer, using F#'s ER intrinsic. It has the same precondition
    /// that obj must hold the same case as this_.
    /// </summary>
    internal static bool EquivalentVersionInfo(global::Vallavan.FileSystem.VersionInfo this_, global::Vallavan.FileSystem.VersionInfo obj, global::Microsoft.FSharp.Core.Unit unitVar) {
      switch (this_.Tag) {

        case 0:

        return true;
        case 1: {
          // The ER form of generic equality treats a floating-point NaN as equal to itself
          // wherever one appears inside a payload.
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.Branch)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Branch)(object)obj).item);
        }
        case 2: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.WorkTree)(object)obj).item);
        }
        case 3: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.Stash)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Stash)(object)obj).item);
        }
        case 4: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.Commit)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Commit)(object)obj).item);
        }
        case 5: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.Tree)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.Tree)(object)obj).item);
        }
        case 6: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.File)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.File)(object)obj).item);
        }
        case 7: {
          return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)this_).item, ((global::Vallavan.FileSystem.VersionInfo.OtherTreeEntry)(object)obj).item);
        }
        case 8:

        return true;
        case 9:

        return true;
        case 10:

        return true;
        case 11:

        return true;
      }
      // Any tag outside 0 to 11 is reported as equal, matching the other routines.
      return true;
    }
  }

}
namespace FileQueries {
  /// <summary>
  /// Holds the one-time setup of DisposablePhysicalDirectory's static state. The setup runs from
  /// the static constructor below.
  /// </summary>
  internal static class DirectoryTraceSetup {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static global::System.Int32 InitFlag;

    /// <summary>
    /// The runtime runs a static constructor at most once, before the first access to this class's
    /// static members.
    /// </summary>
    static DirectoryTraceSetup() {
      // Builds a Trace for DisposablePhysicalDirectory on top of the shared activity source and
      // stores it in that type's static trace field.
      global::Vallavan.FileSystem.DisposablePhysicalDirectory.trace = new global::Vallavan.Basis.Trace<global::Vallavan.FileSystem.DisposablePhysicalDirectory>(global::Vallavan.Basis.PrismActivitySources.activitySource);
      // The volatile write has release semantics. Any thread that observes InstanceCount as 2 also
      // sees the trace assignment made just above.
      global::System.Threading.Volatile.Write(ref global::Vallavan.FileSystem.DisposablePhysicalDirectory.InstanceCount, 2);
    }
  }

}
namespace Vallavan {
  namespace FileSystem {
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class FilePathOperators {
      /// <summary>
      /// In F# this operator is spelled +/. It returns path1 combined with path2 by calling
      /// FilePath.Combine and adds no logic of its own.
      /// </summary>
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new global::System.Int32[] {1, 1})]
      public static global::Vallavan.FileSystem.FilePath op_PlusDivide(global::Vallavan.FileSystem.FilePath path1, global::Vallavan.FileSystem.FilePath path2) {
        return path1.Combine(path2);
      }

    }

  }
}
namespace FileQueries {
  internal static class PathFunctionHelpers {
    [global::System.Serializable]
    internal sealed class PathSeparatorPredicate : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Char, global::System.Boolean> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PathSeparatorPredicate() {
      }

      /// <summary>
      /// Answers purely from the character, so one shared instance can serve every caller.
      /// </summary>
      public override global::System.Boolean Invoke(global::System.Char ch) {
        return global::Vallavan.FileSystem.PathSyntax.IsPathSeparatorChar(ch);
      }

      /// <summary>
      /// A single cached instance avoids allocating a new function object each time the predicate
      /// is needed.
      /// </summary>
      internal static readonly global::FileQueries.PathFunctionHelpers.PathSeparatorPredicate Instance = new global::FileQueries.PathFunctionHelpers.PathSeparatorPredicate();

    }

    [global::System.Serializable]
    internal sealed class StringToFilePath : global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath> InnerFunc;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal StringToFilePath(global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath> innerFunc) {
        this.InnerFunc = innerFunc;
      }

      /// <summary>
      /// Passes the argument straight to InnerFunc and returns its FilePath.
      /// </summary>
      public override global::Vallavan.FileSystem.FilePath Invoke(global::System.String arg20) {
        return this.InnerFunc.Invoke(arg20);
      }

    }

    [global::System.Serializable]
    internal sealed class CurriedStringToFilePath : global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath>> CurriedFunc;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CurriedStringToFilePath(global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath>> curriedFunc) {
        this.CurriedFunc = curriedFunc;
      }

      /// <summary>
      /// Applies only the first string and returns a function that waits for the second.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath> Invoke(global::System.String arg10) {
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.String, global::Vallavan.FileSystem.FilePath> innerFunc;
        // The partially applied inner function is captured here, so a later call supplies only the
        // second string.
        innerFunc = this.CurriedFunc.Invoke(arg10);
        // A new wrapper is allocated per first argument. Two calls with the same string yield
        // distinct objects that forward to whatever CurriedFunc returned.
        return new global::FileQueries.PathFunctionHelpers.StringToFilePath(innerFunc);
      }

    }

    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class NonPathDelimiterCheck {
      /// <summary>
      /// Returns false only for ':' and '\\'. For example 'C' and '/' give true, while ':' gives
      /// false, so a forward slash is not rejected by this check.
      /// </summary>
      internal static global::System.Boolean Invoke(global::System.Char c) {
        return c != ':' && !(c == '\\');
      }

    }

  }

}
