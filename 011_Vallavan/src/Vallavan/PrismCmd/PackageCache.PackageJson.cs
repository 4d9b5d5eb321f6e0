/*
 * Defines the immutable records that describe a package cache as JSON: one record per package, a
 * list result that wraps those records with cache-wide totals, and the constructor, comparison and
 * equality members of the commit record a package can carry. Each record receives every value
 * through its constructor and exposes it through get-only properties. Equality is structural: two
 * records match only when every field matches, with strings compared ordinally and pin owner
 * arrays, commits and package lists compared through F# structural equality. Some optional
 * properties are left out of serialized JSON when null. Hashing and ordering partly go through
 * helpers on PackageCache that take the record and a null last argument.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.PrismCmd
{
  public static partial class PackageCache
  {
    /// <summary>
    /// One cached package as it appears in JSON output, holding identity strings, state, size, pin
    /// counters, the pin owners and the optional commit record.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class PackageJson :
      IEquatable<PackageJson>,
      IStructuralEquatable
    {
      /// <summary>
      /// The backing fields are hidden from the debugger, so a debugger shows the public properties
      /// instead of these fields.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string CacheKeyValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string PublisherValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string NameValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string VersionValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ModuleIdValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string StateValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal long SizeInBytesValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsPinnedValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int LocalPinCountValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int ForeignPinCountValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal PackageCache.PinOwnerJson[] PinOwnersValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal PackageCache.CommitJson CommitValue;

      /// <summary>
      /// CacheKey is omitted from the JSON when it is null, while non-annotated strings such as
      /// Publisher are still written, as JSON null.
      /// </summary>
      [
        CompilationMapping(SourceConstructFlags.Field, 0),
        JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)
      ]
      public string CacheKey
      {
        [DebuggerNonUserCode]
        get
        {
          return this.CacheKeyValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Publisher
      {
        [DebuggerNonUserCode]
        get
        {
          return this.PublisherValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string Name
      {
        [DebuggerNonUserCode]
        get
        {
          return this.NameValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string Version
      {
        [DebuggerNonUserCode]
        get
        {
          return this.VersionValue;
        }
      }

      /// <summary>
      /// ModuleId is also dropped from the output when null.
      /// </summary>
      [
        CompilationMapping(SourceConstructFlags.Field, 4),
        JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)
      ]
      public string ModuleId
      {
        [DebuggerNonUserCode]
        get
        {
          return this.ModuleIdValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public string State
      {
        [DebuggerNonUserCode]
        get
        {
          return this.StateValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public long SizeInBytes
      {
        [DebuggerNonUserCode]
        get
        {
          return this.SizeInBytesValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public bool IsPinned
      {
        [DebuggerNonUserCode]
        get
        {
          return this.IsPinnedValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public int LocalPinCount
      {
        [DebuggerNonUserCode]
        get
        {
          return this.LocalPinCountValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public int ForeignPinCount
      {
        [DebuggerNonUserCode]
        get
        {
          return this.ForeignPinCountValue;
        }
      }

      /// <summary>
      /// A null PinOwners array disappears from the JSON, while an empty array is still written as
      /// an empty list.
      /// </summary>
      [
        CompilationMapping(SourceConstructFlags.Field, 10),
        JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)
      ]
      public PackageCache.PinOwnerJson[] PinOwners
      {
        [DebuggerNonUserCode]
        get
        {
          return this.PinOwnersValue;
        }
      }

      /// <summary>
      /// A package without a commit record serializes with no Commit property at all.
      /// </summary>
      [
        CompilationMapping(SourceConstructFlags.Field, 11),
        JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)
      ]
      public PackageCache.CommitJson Commit
      {
        [DebuggerNonUserCode]
        get
        {
          return this.CommitValue;
        }
      }

      /// <summary>
      /// The DynamicDependency attribute keeps every field and property of this type when the app
      /// is trimmed, so reflection-based JSON serialization can still reach them. The constructor
      /// stores each argument as given, without null checks or copies, so the caller's PinOwners
      /// array stays shared with the record.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.PrismCmd.PackageCache.PackageJson))]
      public PackageJson (string cacheKey, string publisher, string name, string version, string moduleId, string state, long sizeInBytes, bool isPinned, int localPinCount, int foreignPinCount, PackageCache.PinOwnerJson[] pinOwners, PackageCache.CommitJson commit)
      {
        this.CacheKeyValue = cacheKey;
        this.PublisherValue = publisher;
        this.NameValue = name;
        this.VersionValue = version;
        this.ModuleIdValue = moduleId;
        this.StateValue = state;
        this.SizeInBytesValue = sizeInBytes;
        this.IsPinnedValue = isPinned;
        this.LocalPinCountValue = localPinCount;
        this.ForeignPinCountValue = foreignPinCount;
        this.PinOwnersValue = pinOwners;
        this.CommitValue = commit;
      }

      /// <summary>
      /// The "%+A" format prints the record in F# structured form with field names, recursing into
      /// the pin owners and the commit.
      /// </summary>
      public override string ToString () =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCache.PackageJson, string>>(
          new PrintfFormat<FSharpFunc<PackageCache.PackageJson, string>, Unit, string, string, PackageCache.PackageJson>("%+A")).Invoke(this);

      /// <summary>
      /// Combines one field hash into the running hash by adding the value to a shifted mix of the
      /// hash and a fixed constant. With unchecked overflow the result wraps. For example,
      /// MixHash(0, 5) gives the constant plus 5, which is -1640531522.
      /// </summary>
      private static int MixHash (int hash, int value) =>
        -1640531527 + (value + ((hash << 6) + (hash >> 2)));

      /// <summary>
      /// A null string hashes to 0. Otherwise the value comes from string.GetHashCode, which .NET
      /// randomizes per process, so these hashes must not be stored or compared across runs.
      /// </summary>
      private static int StringHash (string value) =>
        value == null ? 0 : value.GetHashCode();

      /// <summary>
      /// Folds the fields into one hash, from the last declared field (Commit) back to the first
      /// (CacheKey). Each step feeds the previous result into MixHash, so changing the order
      /// changes every hash value.
      /// </summary>
      public int GetHashCode (IEqualityComparer comp)
      {
        int hash = 0;
        // A null commit contributes 0. Otherwise the commit's own comparer-aware hash is used, so
        // nested values hash consistently with Equals(obj, comp).
        hash = MixHash(hash, this.CommitValue == null ? 0 : this.CommitValue.GetHashCode(comp));
        hash = MixHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<PackageCache.PinOwnerJson[]>(comp, this.PinOwnersValue));
        hash = MixHash(hash, this.ForeignPinCountValue);
        hash = MixHash(hash, this.LocalPinCountValue);
        hash = MixHash(hash, this.IsPinnedValue ? 1 : 0);
        long size = this.SizeInBytesValue;
        // The 64-bit size is folded into 32 bits by XOR of its low and high halves. For example,
        // 0x1_0000_0001 gives 1 ^ 1 = 0, the same as a size of zero.
        hash = MixHash(hash, (int)size ^ (int)(size >> 32));
        hash = MixHash(hash, StringHash(this.StateValue));
        hash = MixHash(hash, StringHash(this.ModuleIdValue));
        hash = MixHash(hash, StringHash(this.VersionValue));
        hash = MixHash(hash, StringHash(this.NameValue));
        hash = MixHash(hash, StringHash(this.PublisherValue));
        hash = MixHash(hash, StringHash(this.CacheKeyValue));
        return hash;
      }

      /// <summary>
      /// Uses F#'s generic equality comparer, which keeps this hash in line with the plain Equals
      /// below.
      /// </summary>
      public sealed override int GetHashCode () =>
        this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares all twelve fields in declaration order and stops at the first mismatch. The
      /// supplied comparer is used only for the pin owner array and the commit. The strings and
      /// numbers are always compared directly.
      /// </summary>
      public bool Equals (PackageCache.PackageJson obj, IEqualityComparer comp)
      {
        if (obj == null)
          return false;
        // string.Equals is ordinal and treats two nulls as equal, so a record with a null ModuleId
        // matches only another record with a null ModuleId.
        return string.Equals(this.CacheKeyValue, obj.CacheKeyValue)
          && string.Equals(this.PublisherValue, obj.PublisherValue)
          && string.Equals(this.NameValue, obj.NameValue)
          && string.Equals(this.VersionValue, obj.VersionValue)
          && string.Equals(this.ModuleIdValue, obj.ModuleIdValue)
          && string.Equals(this.StateValue, obj.StateValue)
          && this.SizeInBytesValue == obj.SizeInBytesValue
          && this.IsPinnedValue == obj.IsPinnedValue
          && this.LocalPinCountValue == obj.LocalPinCountValue
          && this.ForeignPinCountValue == obj.ForeignPinCountValue
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<PackageCache.PinOwnerJson[]>(comp, this.PinOwnersValue, obj.PinOwnersValue)
          && (this.CommitValue == null ? obj.CommitValue == null : this.CommitValue.Equals(obj.CommitValue, comp));
      }

      /// <summary>
      /// Anything that is not a PackageJson, including null, is unequal.
      /// </summary>
      public bool Equals (object obj, IEqualityComparer comp) =>
        obj is PackageCache.PackageJson other && this.Equals(other, comp);

      /// <summary>
      /// Checks the same fields as the comparer overload, but compares the pin owner arrays with F#
      /// default structural equality and the commit with its parameterless Equals.
      /// </summary>
      public bool Equals (PackageCache.PackageJson obj)
      {
        if (obj == null)
          return false;
        return string.Equals(this.CacheKeyValue, obj.CacheKeyValue)
          && string.Equals(this.PublisherValue, obj.PublisherValue)
          && string.Equals(this.NameValue, obj.NameValue)
          && string.Equals(this.VersionValue, obj.VersionValue)
          && string.Equals(this.ModuleIdValue, obj.ModuleIdValue)
          && string.Equals(this.StateValue, obj.StateValue)
          && this.SizeInBytesValue == obj.SizeInBytesValue
          && this.IsPinnedValue == obj.IsPinnedValue
          && this.LocalPinCountValue == obj.LocalPinCountValue
          && this.ForeignPinCountValue == obj.ForeignPinCountValue
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<PackageCache.PinOwnerJson[]>(this.PinOwnersValue, obj.PinOwnersValue)
          && (this.CommitValue == null ? obj.CommitValue == null : this.CommitValue.Equals(obj.CommitValue));
      }

      /// <summary>
      /// Type-tested entry point for object equality, hash-based collections and generic code.
      /// </summary>
      public sealed override bool Equals (object obj) =>
        obj is PackageCache.PackageJson other && this.Equals(other);
    }

    /// <summary>
    /// The top-level result of a cache listing: an output version number, the cache path and
    /// whether it is the default, the package and pinned counts, the total size, and the package
    /// records as an F# list.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class ListResultJson :
      IEquatable<ListResultJson>,
      IStructuralEquatable
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int OutputVersionValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string CachePathValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal bool IsDefaultCachePathValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int PackageCountValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int PinnedCountValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal long TotalSizeInBytesValue;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpList<PackageCache.PackageJson> PackagesValue;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int OutputVersion
      {
        [DebuggerNonUserCode]
        get
        {
          return this.OutputVersionValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string CachePath
      {
        [DebuggerNonUserCode]
        get
        {
          return this.CachePathValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public bool IsDefaultCachePath
      {
        [DebuggerNonUserCode]
        get
        {
          return this.IsDefaultCachePathValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public int PackageCount
      {
        [DebuggerNonUserCode]
        get
        {
          return this.PackageCountValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int PinnedCount
      {
        [DebuggerNonUserCode]
        get
        {
          return this.PinnedCountValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public long TotalSizeInBytes
      {
        [DebuggerNonUserCode]
        get
        {
          return this.TotalSizeInBytesValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public FSharpList<PackageCache.PackageJson> Packages
      {
        [DebuggerNonUserCode]
        get
        {
          return this.PackagesValue;
        }
      }

      /// <summary>
      /// Stores the counts and total exactly as passed. Nothing here checks that PackageCount,
      /// PinnedCount or TotalSizeInBytes agree with the Packages list, so callers must compute them
      /// consistently.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.PrismCmd.PackageCache.ListResultJson))]
      public ListResultJson (int outputVersion, string cachePath, bool isDefaultCachePath, int packageCount, int pinnedCount, long totalSizeInBytes, FSharpList<PackageCache.PackageJson> packages)
      {
        this.OutputVersionValue = outputVersion;
        this.CachePathValue = cachePath;
        this.IsDefaultCachePathValue = isDefaultCachePath;
        this.PackageCountValue = packageCount;
        this.PinnedCountValue = pinnedCount;
        this.TotalSizeInBytesValue = totalSizeInBytes;
        this.PackagesValue = packages;
      }

      /// <summary>
      /// Prints the whole result, including every package record, in F# structured form.
      /// </summary>
      public override string ToString () =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCache.ListResultJson, string>>(
          new PrintfFormat<FSharpFunc<PackageCache.ListResultJson, string>, Unit, string, string, PackageCache.ListResultJson>("%+A")).Invoke(this);

      /// <summary>
      /// Hashing is delegated to PackageCache.ComputeListResultHash, which receives the comparer,
      /// this record and a null third argument.
      /// </summary>
      public int GetHashCode (IEqualityComparer comp) =>
        PackageCache.ComputeListResultHash(comp, this, null);

      public sealed override int GetHashCode () =>
        this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The scalar fields are compared first, and the package list is compared last, which is the
      /// most expensive step. A null list equals only a null list. Otherwise the comparison goes
      /// through the list's comparer-aware Equals.
      /// </summary>
      public bool Equals (PackageCache.ListResultJson obj, IEqualityComparer comp)
      {
        if (obj == null)
          return false;
        return this.OutputVersionValue == obj.OutputVersionValue
          && string.Equals(this.CachePathValue, obj.CachePathValue)
          && this.IsDefaultCachePathValue == obj.IsDefaultCachePathValue
          && this.PackageCountValue == obj.PackageCountValue
          && this.PinnedCountValue == obj.PinnedCountValue
          && this.TotalSizeInBytesValue == obj.TotalSizeInBytesValue
          && (this.PackagesValue == null ? obj.PackagesValue == null : this.PackagesValue.Equals((object)obj.PackagesValue, comp));
      }

      public bool Equals (object obj, IEqualityComparer comp) =>
        obj is PackageCache.ListResultJson other && this.Equals(other, comp);

      /// <summary>
      /// Same field order as the overload above, but the package lists are compared with F# default
      /// structural equality, which reaches each PackageJson's Equals.
      /// </summary>
      public bool Equals (PackageCache.ListResultJson obj)
      {
        if (obj == null)
          return false;
        return this.OutputVersionValue == obj.OutputVersionValue
          && string.Equals(this.CachePathValue, obj.CachePathValue)
          && this.IsDefaultCachePathValue == obj.IsDefaultCachePathValue
          && this.PackageCountValue == obj.PackageCountValue
          && this.PinnedCountValue == obj.PinnedCountValue
          && this.TotalSizeInBytesValue == obj.TotalSizeInBytesValue
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<PackageCache.PackageJson>>(this.PackagesValue, obj.PackagesValue);
      }

      public sealed override bool Equals (object obj) =>
        obj is PackageCache.ListResultJson other && this.Equals(other);
    }

    public sealed partial class CommitJson :
      IEquatable<CommitJson>,
      IStructuralEquatable,
      IComparable<CommitJson>,
      IComparable,
      IStructuralComparable
    {
      /// <summary>
      /// Assigns the six commit values to their backing members without validation. Timestamp and
      /// PackageFileLastWrite are kept as plain strings, not parsed dates.
      /// </summary>
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.PrismCmd.PackageCache.CommitJson))]
      public CommitJson (string prismVersion, string timestamp, string packageFileLastWrite, long packageFileLength, int entryCount, string signature)
      {
        this.PrismVersion2 = prismVersion;
        this.Timestamp2 = timestamp;
        this.PackageFileLastWrite2 = packageFileLastWrite;
        this.PackageFileLength2 = packageFileLength;
        this.EntryCount2 = entryCount;
        this.Signature2 = signature;
      }

      /// <summary>
      /// Formats every commit field in record style. A null string shows as empty text in the
      /// interpolation.
      /// </summary>
      public override string ToString () =>
        $"CommitJson {{ PrismVersion = {this.PrismVersion}, Timestamp = {this.Timestamp}, PackageFileLastWrite = {this.PackageFileLastWrite}, PackageFileLength = {this.PackageFileLength}, EntryCount = {this.EntryCount}, Signature = {this.Signature} }}";

      /// <summary>
      /// Orders commits by PrismVersion first, using an ordinal string comparison, so "10" sorts
      /// before "9". A null argument sorts before this instance.
      /// </summary>
      public int CompareTo (PackageCache.CommitJson obj)
      {
        if (obj == null)
          return 1;
        int versionOrder = string.CompareOrdinal(this.PrismVersion2, obj.PrismVersion2);
        if (versionOrder != 0)
          return versionOrder;
        // When this commit's timestamp sorts earlier, that negative result is returned at once. An
        // equal or later timestamp is passed on to PackageCache.CompareCommitsFrom together with
        // the timestamp result, which decides the final order.
        int timestampOrder = string.CompareOrdinal(this.Timestamp2, obj.Timestamp2);
        if (timestampOrder < 0)
          return timestampOrder;
        return PackageCache.CompareCommitsFrom(this, obj, timestampOrder, null);
      }

      /// <summary>
      /// The cast throws InvalidCastException for an object of another type. A null argument casts
      /// to null and yields 1.
      /// </summary>
      public int CompareTo (object obj) =>
        this.CompareTo((PackageCache.CommitJson) obj);

      /// <summary>
      /// Orders by PrismVersion like the typed overload, but then hands every tie to
      /// PackageCache.CompareCommits, without comparing Timestamp here. The supplied comparer is
      /// not used.
      /// </summary>
      public int CompareTo (object obj, IComparer comp)
      {
        PackageCache.CommitJson rhs = (PackageCache.CommitJson) obj;
        if (rhs == null)
          return 1;
        int versionOrder = string.CompareOrdinal(this.PrismVersion2, rhs.PrismVersion2);
        if (versionOrder != 0)
          return versionOrder;
        return PackageCache.CompareCommits(this, rhs, null);
      }

      /// <summary>
      /// The comparer is ignored. The hash always comes from PackageCache.ComputeCommitHash with a
      /// null second argument, so both GetHashCode overloads give the same value.
      /// </summary>
      public int GetHashCode (IEqualityComparer comp) =>
        PackageCache.ComputeCommitHash(this, null);

      public sealed override int GetHashCode () =>
        this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// The comparer is ignored, and this behaves exactly like the plain Equals, since every
      /// commit field is a string or a number.
      /// </summary>
      public bool Equals (PackageCache.CommitJson obj, IEqualityComparer comp) =>
        this.Equals(obj);

      public bool Equals (object obj, IEqualityComparer comp) =>
        obj is PackageCache.CommitJson other && this.Equals(other, comp);

      /// <summary>
      /// Compares all six fields. Strings are compared ordinally, with null equal only to null, and
      /// the length and entry count are compared numerically.
      /// </summary>
      public bool Equals (PackageCache.CommitJson obj)
      {
        if (obj == null)
          return false;
        return string.Equals(this.PrismVersion2, obj.PrismVersion2)
          && string.Equals(this.Timestamp2, obj.Timestamp2)
          && string.Equals(this.PackageFileLastWrite2, obj.PackageFileLastWrite2)
          && this.PackageFileLength2 == obj.PackageFileLength2
          && this.EntryCount2 == obj.EntryCount2
          && string.Equals(this.Signature2, obj.Signature2);
      }

      public sealed override bool Equals (object obj) =>
        obj is PackageCache.CommitJson other && this.Equals(other);
    }
  }
}
