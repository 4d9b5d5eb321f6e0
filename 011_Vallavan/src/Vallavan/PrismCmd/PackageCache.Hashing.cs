/*
 * Adds alias properties that read and write command-line options held in CoreCommandDefinitions,
 * plus equality, hashing and ordering helpers for the JSON records the cache commands produce.
 * Each record's GetHashCode and Equals overrides call a static helper here and pass null for the
 * Unit argument, which the helpers never read. Every hash helper starts at 0 and folds fields one
 * at a time through MixRecordHash, so the order of the calls decides the result. Equality helpers
 * compare fields with short-circuiting && and stop at the first mismatch.
 */
using System;
using System.Collections;
using System.CommandLine;
using CommandDefinitions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd {
  
  public static partial class PackageCache {
    /// <summary>
    /// Setting this assigns CoreCommandDefinitions.RecursiveOption itself, so later reads through
    /// either name see the new option.
    /// </summary>
    internal static Option<bool> ForceOption2 {
      get {
        return CoreCommandDefinitions.RecursiveOption;
      }
      set {
        CoreCommandDefinitions.RecursiveOption = value;
      }
    }
    /// <summary>
    /// Read-only alias that returns CoreCommandDefinitions.JsonOutputOption.
    /// </summary>
    internal static Option<bool> DryRunOption2 {
      get {
        return CoreCommandDefinitions.JsonOutputOption;
      }
    }
    /// <summary>
    /// Setting this replaces CoreCommandDefinitions.SilentOption for every reader, the same way
    /// ForceOption2 does for its option.
    /// </summary>
    internal static Option<bool> QuietOption {
      get {
        return CoreCommandDefinitions.SilentOption;
      }
      set {
        CoreCommandDefinitions.SilentOption = value;
      }
    }
    /// <summary>
    /// Read-only alias that returns CoreCommandDefinitions.ThemeOption.
    /// </summary>
    internal static Option<string> OutputPathOption {
      get {
        return CoreCommandDefinitions.ThemeOption;
      }
    }
    /// <summary>
    /// Arithmetic wraps on overflow, and acc &gt;&gt; 2 keeps the sign. Example: acc 0 and value 5
    /// give 5 + 0 plus the constant, which is -1640531522. Because acc is shifted before the next
    /// value is added, the same values mixed in another order give a different hash.
    /// </summary>
    private static int MixRecordHash(int acc, int value) {
      return -1640531527 + (value + ((acc << 6) + (acc >> 2)));
    }
    private static int RecordStringHash(string value) {
      // A null string hashes to 0, so null and a string whose own hash is 0 mix in the same way.
      return value == null ? 0 : value.GetHashCode();
    }
    private static int RecordLongHash(long value) {
      // Folds 64 bits into 32 by XOR-ing the low half with the high half. Example: 4294967297 has
      // 1 in each half, so 1 ^ 1 = 0. -1 also gives 0.
      return (int)value ^ (int)(value >> 32);
    }
    /// <summary>
    /// The comparer is used only for the two int? fields. Strings always use their own GetHashCode.
    /// Fields are folded from startedUtc back to scope.
    /// </summary>
    internal static int ComputePinOwnerHash(IEqualityComparer comp, PinOwnerJson owner, Unit unitVar) {
      int hash = 0;
      hash = MixRecordHash(hash, RecordStringHash(owner.startedUtcValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.modeValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.workspaceValue));
      hash = MixRecordHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, owner.portValue));
      hash = MixRecordHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int?>(comp, owner.processIdValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.processValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.hostValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.summaryValue));
      hash = MixRecordHash(hash, RecordStringHash(owner.scopeValue));
      return hash;
    }
    /// <summary>
    /// There is no null check on other here. Equals(PinOwnerJson, IEqualityComparer) checks it
    /// before calling. Static string.Equals is ordinal, and it treats two nulls as equal.
    /// </summary>
    internal static bool PinOwnerEqualsWithComparer(PinOwnerJson owner, PinOwnerJson other, IEqualityComparer comp, Unit unitVar) {
      return string.Equals(owner.scopeValue, other.scopeValue)
        && string.Equals(owner.summaryValue, other.summaryValue)
        && string.Equals(owner.hostValue, other.hostValue)
        && string.Equals(owner.processValue, other.processValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, owner.processIdValue, other.processIdValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<int?>(comp, owner.portValue, other.portValue)
        && string.Equals(owner.workspaceValue, other.workspaceValue)
        && string.Equals(owner.modeValue, other.modeValue)
        && string.Equals(owner.startedUtcValue, other.startedUtcValue);
    }
    /// <summary>
    /// The null check on other is made here, so the Equals(PinOwnerJson) overload can pass its
    /// argument straight through.
    /// </summary>
    internal static bool PinOwnerEquals(PinOwnerJson owner, PinOwnerJson other, Unit unitVar) {
      if (other == null) {
        return false;
      }
      return string.Equals(owner.scopeValue, other.scopeValue)
        && string.Equals(owner.summaryValue, other.summaryValue)
        && string.Equals(owner.hostValue, other.hostValue)
        && string.Equals(owner.processValue, other.processValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(owner.processIdValue, other.processIdValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<int?>(owner.portValue, other.portValue)
        && string.Equals(owner.workspaceValue, other.workspaceValue)
        && string.Equals(owner.modeValue, other.modeValue)
        && string.Equals(owner.startedUtcValue, other.startedUtcValue);
    }
    /// <summary>
    /// Any n above zero is returned unchanged. For zero or a negative n, the result comes from the
    /// same chain as CompareCommits, starting after Timestamp.
    /// </summary>
    internal static int CompareCommitsFrom(CommitJson commit, CommitJson other, int n, Unit unitVar) {
      if (n > 0) {
        return n;
      }
      // CompareOrdinal orders null before any string and treats two nulls as equal.
      int result = string.CompareOrdinal(commit.PackageFileLastWrite2, other.PackageFileLastWrite2);
      if (result != 0) {
        return result;
      }
      result = commit.PackageFileLength2.CompareTo(other.PackageFileLength2);
      if (result != 0) {
        return result;
      }
      result = commit.EntryCount2.CompareTo(other.EntryCount2);
      if (result != 0) {
        return result;
      }
      return string.CompareOrdinal(commit.Signature2, other.Signature2);
    }
    /// <summary>
    /// Orders by Timestamp, then PackageFileLastWrite, PackageFileLength, EntryCount and Signature.
    /// PrismVersion takes no part. Timestamps are compared as text, character by character, not
    /// parsed as dates.
    /// </summary>
    internal static int CompareCommits(CommitJson commit, CommitJson other, Unit unitVar) {
      int result = string.CompareOrdinal(commit.Timestamp2, other.Timestamp2);
      if (result != 0) {
        return result;
      }
      result = string.CompareOrdinal(commit.PackageFileLastWrite2, other.PackageFileLastWrite2);
      if (result != 0) {
        return result;
      }
      result = commit.PackageFileLength2.CompareTo(other.PackageFileLength2);
      if (result != 0) {
        return result;
      }
      result = commit.EntryCount2.CompareTo(other.EntryCount2);
      if (result != 0) {
        return result;
      }
      return string.CompareOrdinal(commit.Signature2, other.Signature2);
    }
    /// <summary>
    /// Unlike CompareCommits, this hash includes PrismVersion. Fields are folded from Signature to
    /// PrismVersion, and EntryCount is mixed in as its raw int value.
    /// </summary>
    internal static int ComputeCommitHash(CommitJson commit, Unit unitVar) {
      int hash = 0;
      hash = MixRecordHash(hash, RecordStringHash(commit.Signature2));
      hash = MixRecordHash(hash, commit.EntryCount2);
      hash = MixRecordHash(hash, RecordLongHash(commit.PackageFileLength2));
      hash = MixRecordHash(hash, RecordStringHash(commit.PackageFileLastWrite2));
      hash = MixRecordHash(hash, RecordStringHash(commit.Timestamp2));
      hash = MixRecordHash(hash, RecordStringHash(commit.PrismVersion2));
      return hash;
    }
    /// <summary>
    /// The package collection's structural hash is mixed in first, using the comparer passed in.
    /// Bools enter as 1 or 0.
    /// </summary>
    internal static int ComputeListResultHash(IEqualityComparer comp, ListResultJson result, Unit unitVar) {
      int hash = 0;
      hash = MixRecordHash(hash, result.PackagesValue.GetHashCode(comp));
      hash = MixRecordHash(hash, RecordLongHash(result.TotalSizeInBytesValue));
      hash = MixRecordHash(hash, result.PinnedCountValue);
      hash = MixRecordHash(hash, result.PackageCountValue);
      // true mixes 1 and false mixes 0, the same mapping ComputeClearResultHash uses for its
      // flags.
      hash = MixRecordHash(hash, result.IsDefaultCachePathValue ? 1 : 0);
      hash = MixRecordHash(hash, RecordStringHash(result.CachePathValue));
      hash = MixRecordHash(hash, result.OutputVersionValue);
      return hash;
    }
    /// <summary>
    /// pinOwners is hashed through the F# generic hash with the given comparer, so the array's
    /// elements affect the result. The other fields use the plain string and long helpers.
    /// </summary>
    internal static int ComputeClearedPackageHash(IEqualityComparer comp, ClearedPackageJson package, Unit unitVar) {
      int hash = 0;
      hash = MixRecordHash(hash, RecordStringHash(package.error));
      hash = MixRecordHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PinOwnerJson[]>(comp, package.pinOwners));
      hash = MixRecordHash(hash, RecordLongHash(package.sizeInBytes));
      hash = MixRecordHash(hash, RecordStringHash(package.outcome));
      hash = MixRecordHash(hash, RecordStringHash(package.version));
      hash = MixRecordHash(hash, RecordStringHash(package.name));
      hash = MixRecordHash(hash, RecordStringHash(package.publisher));
      hash = MixRecordHash(hash, RecordStringHash(package.cacheKey));
      return hash;
    }
    /// <summary>
    /// Scalars and strings are compared before pinOwners, so the element-wise array comparison runs
    /// only when every cheaper field already matches.
    /// </summary>
    internal static bool ClearedPackageEqualsWithComparer(ClearedPackageJson package, ClearedPackageJson other, IEqualityComparer comp, Unit unitVar) {
      if (other == null) {
        return false;
      }
      return string.Equals(package.cacheKey, other.cacheKey)
        && string.Equals(package.publisher, other.publisher)
        && string.Equals(package.name, other.name)
        && string.Equals(package.version, other.version)
        && string.Equals(package.outcome, other.outcome)
        && package.sizeInBytes == other.sizeInBytes
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PinOwnerJson[]>(comp, package.pinOwners, other.pinOwners)
        && string.Equals(package.error, other.error);
    }
    /// <summary>
    /// Counts are mixed as raw ints, and both flags as 1 or 0. The packages list is folded first.
    /// </summary>
    internal static int ComputeClearResultHash(IEqualityComparer comp, ClearResultJson result, Unit unitVar) {
      int hash = 0;
      hash = MixRecordHash(hash, result.packages.GetHashCode(comp));
      hash = MixRecordHash(hash, RecordLongHash(result.reclaimedBytes));
      hash = MixRecordHash(hash, result.failedCount);
      hash = MixRecordHash(hash, result.skippedCount);
      hash = MixRecordHash(hash, result.removedCount);
      hash = MixRecordHash(hash, result.selectedCount);
      hash = MixRecordHash(hash, result.dryRun2 ? 1 : 0);
      hash = MixRecordHash(hash, result.isDefaultCachePath ? 1 : 0);
      hash = MixRecordHash(hash, RecordStringHash(result.cachePath));
      hash = MixRecordHash(hash, result.outputVersion);
      return hash;
    }
    /// <summary>
    /// There is no null check on other. The structural comparison of packages comes last, so it
    /// runs only when every scalar field matches.
    /// </summary>
    internal static bool ClearResultEqualsWithComparer(ClearResultJson result, ClearResultJson other, IEqualityComparer comp, Unit unitVar) {
      return result.outputVersion == other.outputVersion
        && string.Equals(result.cachePath, other.cachePath)
        && result.isDefaultCachePath == other.isDefaultCachePath
        && result.dryRun2 == other.dryRun2
        && result.selectedCount == other.selectedCount
        && result.removedCount == other.removedCount
        && result.skippedCount == other.skippedCount
        && result.failedCount == other.failedCount
        && result.reclaimedBytes == other.reclaimedBytes
        && result.packages.Equals((object)other.packages, comp);
    }
    /// <summary>
    /// Same field order as the comparer version. The list is compared with F# generic equality,
    /// which checks each ClearedPackageJson in turn.
    /// </summary>
    internal static bool ClearResultEquals(ClearResultJson result, ClearResultJson other, Unit unitVar) {
      return result.outputVersion == other.outputVersion
        && string.Equals(result.cachePath, other.cachePath)
        && result.isDefaultCachePath == other.isDefaultCachePath
        && result.dryRun2 == other.dryRun2
        && result.selectedCount == other.selectedCount
        && result.removedCount == other.removedCount
        && result.skippedCount == other.skippedCount
        && result.failedCount == other.failedCount
        && result.reclaimedBytes == other.reclaimedBytes
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ClearedPackageJson>>(result.packages, other.packages);
    }
    /// <summary>
    /// Matches CacheKeyValue against each key with ordinal, case-insensitive comparison and returns
    /// at the first hit. An empty list gives false.
    /// </summary>
    internal static bool ListContainsPackage(PackageJson package, FSharpList<string> list) {
      foreach (string key in list) {
        if (string.Equals(key, package.CacheKeyValue, StringComparison.OrdinalIgnoreCase)) {
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Only a whole argument that equals token exactly, including case, counts. For example,
    /// "--x=1" does not match "--x". An empty argv gives false.
    /// </summary>
    internal static bool ArgsContainToken(string[] argv, string token) {
      return Array.Exists(argv, arg => string.Equals(arg, token, StringComparison.Ordinal));
    }
    /// <summary>
    /// Holds one pin owner's details. Its equality and hash are structural over all nine fields,
    /// through the PackageCache helpers.
    /// </summary>
    [Serializable]
    public sealed class PinOwnerJson : IEquatable<PinOwnerJson>, IStructuralEquatable {
      internal string scopeValue;
      internal string summaryValue;
      internal string hostValue;
      internal string processValue;
      /// <summary>
      /// The two nullable fields are the only ones whose hash and comparer-based equality go
      /// through the comparer passed in.
      /// </summary>
      internal int? processIdValue;
      internal int? portValue;
      internal string workspaceValue;
      internal string modeValue;
      internal string startedUtcValue;
      public string Scope {
        get {
          return scopeValue;
        }
      }
      public string Summary {
        get {
          return summaryValue;
        }
      }
      public string Host {
        get {
          return hostValue;
        }
      }
      public string Process {
        get {
          return processValue;
        }
      }
      public int? ProcessId {
        get {
          return processIdValue;
        }
      }
      public int? Port {
        get {
          return portValue;
        }
      }
      public string Workspace {
        get {
          return workspaceValue;
        }
      }
      public string Mode {
        get {
          return modeValue;
        }
      }
      public string StartedUtc {
        get {
          return startedUtcValue;
        }
      }
      /// <summary>
      /// Stores each argument as given, with no checks. Nulls are kept, and they hash and compare
      /// like any other value.
      /// </summary>
      public PinOwnerJson(string scope, string summary, string host, string process, int? processId, int? port, string workspace, string mode, string startedUtc) {
        scopeValue = scope;
        summaryValue = summary;
        hostValue = host;
        processValue = process;
        processIdValue = processId;
        portValue = port;
        workspaceValue = workspace;
        modeValue = mode;
        startedUtcValue = startedUtc;
      }
      /// <summary>
      /// Lists this object's members by name. The text is for reading, not for parsing.
      /// </summary>
      public override string ToString() {
        // A null string or a null int? appears as empty text in the interpolated output.
        return $"PinOwnerJson {{ Scope = {this.Scope}, Summary = {this.Summary}, Host = {this.Host}, Process = {this.Process}, ProcessId = {this.ProcessId}, Port = {this.Port}, Workspace = {this.Workspace}, Mode = {this.Mode}, StartedUtc = {this.StartedUtc} }}";
      }
      /// <summary>
      /// Passes null for the Unit argument, which ComputePinOwnerHash does not use.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp) {
        return PackageCache.ComputePinOwnerHash(comp, this, null);
      }
      /// <summary>
      /// Uses F#'s generic equality comparer, so this gives the same value as
      /// GetHashCode(IEqualityComparer) called with that comparer.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }
      /// <summary>
      /// The null check is needed here because PinOwnerEqualsWithComparer reads other's fields
      /// without checking.
      /// </summary>
      public bool Equals(PinOwnerJson obj, IEqualityComparer comp) {
        if (obj != null) {
          return PackageCache.PinOwnerEqualsWithComparer(this, obj, comp, null);
        }
        return false;
      }
      /// <summary>
      /// An object of another type, or null, returns false before any field is compared.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp) {
        PinOwnerJson other = obj as PinOwnerJson;
        if (other != null) {
          return Equals(other, comp);
        }
        return false;
      }
      /// <summary>
      /// A null argument is handled by PinOwnerEquals, which returns false.
      /// </summary>
      public bool Equals(PinOwnerJson obj) {
        return PackageCache.PinOwnerEquals(this, obj, null);
      }
      /// <summary>
      /// A non-PinOwnerJson argument gives false instead of throwing.
      /// </summary>
      public sealed override bool Equals(object obj) {
        PinOwnerJson other = obj as PinOwnerJson;
        if (other != null) {
          return Equals(other);
        }
        return false;
      }
    }
    [Serializable]
    public sealed partial class CommitJson : IEquatable<CommitJson>, IStructuralEquatable, IComparable<CommitJson>, IComparable, IStructuralComparable {
      /// <summary>
      /// Mixed into ComputeCommitHash last, but CompareCommits and CompareCommitsFrom never read
      /// it.
      /// </summary>
      internal string PrismVersion2;
      /// <summary>
      /// The first key in CompareCommits, compared ordinally as text.
      /// </summary>
      internal string Timestamp2;
      internal string PackageFileLastWrite2;
      /// <summary>
      /// Hashed through RecordLongHash, so values whose two 32-bit halves XOR to the same result
      /// share a hash contribution.
      /// </summary>
      internal long PackageFileLength2;
      /// <summary>
      /// Mixed into the hash directly and compared numerically in the ordering.
      /// </summary>
      internal int EntryCount2;
      /// <summary>
      /// The last tiebreaker in both CompareCommits and CompareCommitsFrom.
      /// </summary>
      internal string Signature2;
      public string PrismVersion {
        get {
          return PrismVersion2;
        }
      }
      public string Timestamp {
        get {
          return Timestamp2;
        }
      }
      public string PackageFileLastWrite {
        get {
          return PackageFileLastWrite2;
        }
      }
      public long PackageFileLength {
        get {
          return PackageFileLength2;
        }
      }
      public int EntryCount {
        get {
          return EntryCount2;
        }
      }
      public string Signature {
        get {
          return Signature2;
        }
      }
    }
  }
}
