/*
 * Supplies the structural ordering, equality and hashing for ServerInformation values, each method
 * taking the record as @this plus a unit argument that its body never reads and that internal
 * callers pass as null. CompareDefault and CompareWith order by serverVersion, gitSha,
 * schemaVersion and publisherHash, then hand off to CompareTimestampsAndFlags or
 * CompareTimestampsWith for buildDateTimeUtc, workspaceSnapshotTimestamp, latestVersion,
 * updateAvailable and releaseNotesLink. The first field that differs decides the result, so later
 * fields are read only when every earlier one ties. The With variants pass a caller-supplied
 * comparer into the option-typed fields, while the default pair uses F#'s GenericComparer.
 * ComputeHash, AreEqualWith and AreEqual each read their own set of fields, given at each method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Analysis;

internal static class ServerInformationComparers{
  /// <summary>
  /// Second half of the default ordering, reached from CompareDefault only after its four fields
  /// tie; returns the first nonzero field comparison, otherwise the releaseNotesLink result.
  /// </summary>
  internal static int CompareTimestampsAndFlags(Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation obj, Microsoft.FSharp.Core.Unit unitVar) {
    int num;
    // DateTime.Compare looks at ticks alone, so two values with equal ticks tie even if one is Utc
    // and the other Local.
    num = System.DateTime.Compare(@this.buildDateTimeUtc, obj.buildDateTimeUtc);
    // A negative or positive result returns at once; only zero falls through to the next field,
    // which is the pattern for every field below.
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = System.DateTime.Compare(@this.workspaceSnapshotTimestamp, obj.workspaceSnapshotTimestamp);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    // Under GenericComparer, None sorts before any Some, and two Some strings compare by content
    // with ordinal rules.
    int num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.latestVersion, obj.latestVersion);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    // For this bool option the order is None, then Some false, then Some true.
    int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.updateAvailable, obj.updateAvailable);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    // Last field, so its result is returned as is; 0 means all nine compared fields tie, and
    // version, product and company are not read, so values differing only there compare as 0.
    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.releaseNotesLink, obj.releaseNotesLink);
  }
  /// <summary>
  /// Entry point of the default ordering; the string and int fields are compared directly and only
  /// publisherHash goes through GenericComparer before CompareTimestampsAndFlags takes over.
  /// </summary>
  internal static int CompareDefault(Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation obj, Microsoft.FSharp.Core.Unit unitVar) {
    int num;
    // Ordinal comparison goes by character code, so "1.10" sorts before "1.9" because '1' (0x31)
    // is below '9' (0x39); a null string sorts before any non-null one.
    num = System.String.CompareOrdinal(@this.serverVersion, obj.serverVersion);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = System.String.CompareOrdinal(@this.gitSha, obj.gitSha);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    int num3;
    int num4 = @this.schemaVersion;
    int num5 = obj.schemaVersion;
    // Yields -1, 0 or 1 without subtracting, so extreme values cannot overflow; for 9 against 7 it
    // gives 1 - 0 = 1.
    num3 = (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    // num4 is reused here to hold the publisherHash result.
    num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(Microsoft.FSharp.Core.LanguagePrimitives.GenericComparer, @this.publisherHash, obj.publisherHash);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    // Only reached when serverVersion, gitSha, schemaVersion and publisherHash all tie.
    return CompareTimestampsAndFlags(@this, obj, null);
  }
  /// <summary>
  /// Same field order as CompareTimestampsAndFlags, but the option fields use comp; the two
  /// DateTime fields are compared directly whatever comp is.
  /// </summary>
  internal static int CompareTimestampsWith(IComparer comp, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation objTemp, Microsoft.FSharp.Core.Unit unitVar) {
    int num;
    num = System.DateTime.Compare(@this.buildDateTimeUtc, objTemp.buildDateTimeUtc);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = System.DateTime.Compare(@this.workspaceSnapshotTimestamp, objTemp.workspaceSnapshotTimestamp);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    int num3 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.latestVersion, objTemp.latestVersion);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    int num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, @this.updateAvailable, objTemp.updateAvailable);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.releaseNotesLink, objTemp.releaseNotesLink);
  }
  /// <summary>
  /// Mirrors CompareDefault with comp in place of GenericComparer; serverVersion, gitSha and
  /// schemaVersion still ignore comp, and only publisherHash and the later option fields consult
  /// it.
  /// </summary>
  internal static int CompareWith(IComparer comp, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation objTemp, Microsoft.FSharp.Core.Unit unitVar) {
    int num;
    num = System.String.CompareOrdinal(@this.serverVersion, objTemp.serverVersion);
    if (num < 0) {
      return num;
    }
    if (num > 0) {
      return num;
    }
    int num2 = System.String.CompareOrdinal(@this.gitSha, objTemp.gitSha);
    if (num2 < 0) {
      return num2;
    }
    if (num2 > 0) {
      return num2;
    }
    int num3;
    int num4 = @this.schemaVersion;
    int num5 = objTemp.schemaVersion;
    num3 = (num4 > num5 ? 1 : 0) - (num4 < num5 ? 1 : 0);
    if (num3 < 0) {
      return num3;
    }
    if (num3 > 0) {
      return num3;
    }
    num4 = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.publisherHash, objTemp.publisherHash);
    if (num4 < 0) {
      return num4;
    }
    if (num4 > 0) {
      return num4;
    }
    return CompareTimestampsWith(comp, @this, objTemp, null);
  }
  /// <summary>
  /// Folds twelve fields into one int, each step computing num = C + (fieldHash + (num &lt;&lt; 6)
  /// + (num &gt;&gt; 2)) with C the constant -1640531527, in unchecked wrapping arithmetic. Fields
  /// go in from releaseNotesLink through company, so swapping two steps changes the result. Option
  /// and DateTime fields hash through comp; the plain string fields use string.GetHashCode, which
  /// on .NET Core varies between processes, so these hashes must not be stored across runs.
  /// </summary>
  internal static int ComputeHash(IEqualityComparer comp, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Microsoft.FSharp.Core.Unit unitVar) {
    int num = 0;
    // Starting from num = 0, the shift terms vanish and this first step is just C plus the hash of
    // releaseNotesLink.
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.releaseNotesLink) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, @this.updateAvailable) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.latestVersion) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, @this.workspaceSnapshotTimestamp) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.DateTime>(comp, @this.buildDateTimeUtc) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.publisherHash) + ((num << 6) + (num >> 2)));
    // schemaVersion is added as its own hash, so a value of 9 adds 9 before the constant.
    num = -1640531527 + (@this.schemaVersion + ((num << 6) + (num >> 2)));
    int num2 = -1640531527;
    string text = @this.gitSha;
    int num3;
    // A null string contributes 0, the same as a string whose hash happens to be 0.
    if (text == null) {
      num3 = 0;
    }
    else {
      num3 = text.GetHashCode();
    }
    num = num2 + (num3 + ((num << 6) + (num >> 2)));
    int num4 = -1640531527;
    text = @this.serverVersion;
    int num5;
    if (text == null) {
      num5 = 0;
    }
    else {
      num5 = text.GetHashCode();
    }
    num = num4 + (num5 + ((num << 6) + (num >> 2)));
    int num6 = -1640531527;
    // version, product and company are mixed into the hash even though neither comparison method
    // reads them.
    text = @this.version;
    int num7;
    if (text == null) {
      num7 = 0;
    }
    else {
      num7 = text.GetHashCode();
    }
    num = num6 + (num7 + ((num << 6) + (num >> 2)));
    int num8 = -1640531527;
    text = @this.product;
    int num9;
    if (text == null) {
      num9 = 0;
    }
    else {
      num9 = text.GetHashCode();
    }
    num = num8 + (num9 + ((num << 6) + (num >> 2)));
    int num10 = -1640531527;
    text = @this.company;
    int num11;
    if (text == null) {
      num11 = 0;
    }
    else {
      num11 = text.GetHashCode();
    }
    num = num10 + (num11 + ((num << 6) + (num >> 2)));
    return num;
  }
  /// <summary>
  /// Checks nine fields in order, stopping at the first mismatch; version, product and company are
  /// not read, and comp applies only to the option-typed fields.
  /// </summary>
  internal static bool AreEqualWith(Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation obj, IEqualityComparer comp, Microsoft.FSharp.Core.Unit unitVar) {
    // Static String.Equals is ordinal and treats two nulls as equal.
    if (System.String.Equals(@this.serverVersion, obj.serverVersion)) {
      if (System.String.Equals(@this.gitSha, obj.gitSha)) {
        if (@this.schemaVersion == obj.schemaVersion) {
          if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.publisherHash, obj.publisherHash)) {
            // DateTime.Equals compares ticks only, ignoring Kind.
            if (System.DateTime.Equals(@this.buildDateTimeUtc, obj.buildDateTimeUtc)) {
              if (System.DateTime.Equals(@this.workspaceSnapshotTimestamp, obj.workspaceSnapshotTimestamp)) {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.latestVersion, obj.latestVersion)) {
                  if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(comp, @this.updateAvailable, obj.updateAvailable)) {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(comp, @this.releaseNotesLink, obj.releaseNotesLink);
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return false;
      }
    }
    else {
      return false;
    }
  }
  /// <summary>
  /// Checks ten fields, version first, then the same nine as AreEqualWith, stopping at the first
  /// mismatch; option fields use F# equivalence-relation equality rather than a supplied comparer.
  /// </summary>
  internal static bool AreEqual(Vallavan.Services.ModelContextProtocol.Resources.ServerInformation @this, Vallavan.Services.ModelContextProtocol.Resources.ServerInformation obj, Microsoft.FSharp.Core.Unit unitVar) {
    if (System.String.Equals(@this.version, obj.version)) {
      if (System.String.Equals(@this.serverVersion, obj.serverVersion)) {
        if (System.String.Equals(@this.gitSha, obj.gitSha)) {
          if (@this.schemaVersion == obj.schemaVersion) {
            // Under this equality None equals None and two Some values are equal when their
            // contents are.
            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(@this.publisherHash, obj.publisherHash)) {
              if (System.DateTime.Equals(@this.buildDateTimeUtc, obj.buildDateTimeUtc)) {
                if (System.DateTime.Equals(@this.workspaceSnapshotTimestamp, obj.workspaceSnapshotTimestamp)) {
                  if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(@this.latestVersion, obj.latestVersion)) {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<bool>>(@this.updateAvailable, obj.updateAvailable)) {
                      return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Microsoft.FSharp.Core.FSharpOption<string>>(@this.releaseNotesLink, obj.releaseNotesLink);
                    }
                    else {
                      return false;
                    }
                  }
                  else {
                    return false;
                  }
                }
                else {
                  return false;
                }
              }
              else {
                return false;
              }
            }
            else {
              return false;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return false;
      }
    }
    else {
      return false;
    }
  }
}
