/*
 * Reads the schema marker's fields from parsed JSON, falling back to defaults when a field is
 * missing, and models them as an immutable value with structural equality, ordering and hashing.
 * It also defines an exception that carries a detail text, a found version and a supported
 * version. The three Get*Property helpers each take an already-parsed JsonElement and a property
 * name and return a type-specific default when the property is absent, so a CacheSchemaInfo can be
 * built from a marker that lacks some fields. CacheSchemaInfo and the exception share no state;
 * both follow the F# core library's conventions, using its HashCompare helpers for field
 * comparison and its %+A formatting for text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives;

namespace Vallavan.Workspace;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class PackageCacheSchema
{
    /// <summary>
    /// Name of the marker file; as a literal constant its value is copied into referencing code at
    /// build time, so changing it requires rebuilding those dependents.
    /// </summary>
    [Literal]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public const string SchemaMarkerFileName = ".schema.json";

    /// <summary>
    /// Returns the named property as an Int32, or 0 when it is absent, so a marker without the
    /// field reads the same as one that says 0. TryGetProperty throws InvalidOperationException if
    /// root is not a JSON object, and GetInt32 throws if the value is not a number or does not fit
    /// an Int32, such as 3.5 or 3000000000; neither is caught here.
    /// </summary>
    internal static int GetIntProperty(JsonElement root, string name)
    {
        JsonElement op;
        if (root.TryGetProperty(name, out op))
        {
            return op.GetInt32();
        }
        return 0;
    }

    /// <summary>
    /// Returns the named string property, or an empty string when it is absent. A present JSON null
    /// yields null rather than the empty default, and a non-string value such as a number makes
    /// GetString throw InvalidOperationException.
    /// </summary>
    internal static string GetStringProperty(JsonElement root, string name)
    {
        JsonElement op;
        if (root.TryGetProperty(name, out op))
        {
            return op.GetString();
        }
        return "";
    }

    /// <summary>
    /// Returns the named property parsed as a DateTimeOffset, or DateTimeOffset.MinValue when
    /// absent, which sorts before any real timestamp in CompareTo. The value must be a JSON string
    /// in a format GetDateTimeOffset accepts; otherwise it throws FormatException, or
    /// InvalidOperationException for a non-string kind.
    /// </summary>
    internal static DateTimeOffset GetDateTimeOffsetProperty(JsonElement root, string name)
    {
        JsonElement op;
        if (root.TryGetProperty(name, out op))
        {
            return op.GetDateTimeOffset();
        }
        return DateTimeOffset.MinValue;
    }

    /// <summary>
    /// Immutable snapshot of the marker's four fields: the constructor sets them once and every
    /// other member only reads them, so equal instances stay equal and keep the same hash for their
    /// lifetime.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CacheSchemaInfo : IEquatable<PackageCacheSchema.CacheSchemaInfo>, IStructuralEquatable, IComparable<PackageCacheSchema.CacheSchemaInfo>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields are internal so the comparison and hashing code reads them directly;
        /// nothing shown writes them outside the constructor.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int schemaVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int minReaderVersion;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string createdBy;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DateTimeOffset createdAt;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int SchemaVersion { [DebuggerNonUserCode] get { return this.schemaVersion; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int MinReaderVersion { [DebuggerNonUserCode] get { return this.minReaderVersion; } }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string CreatedBy { [DebuggerNonUserCode] get { return this.createdBy; } }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public DateTimeOffset CreatedAt { [DebuggerNonUserCode] get { return this.createdAt; } }

        /// <summary>
        /// DynamicDependency keeps every field and property of this type when the assembly is
        /// trimmed, so the reflection-based %+A printing in ToString still finds them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields
                         | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties,
                         typeof(CacheSchemaInfo))]
        public CacheSchemaInfo(int schemaVersion, int minReaderVersion, string createdBy, DateTimeOffset createdAt)
        {
            this.schemaVersion = schemaVersion;
            this.minReaderVersion = minReaderVersion;
            this.createdBy = createdBy;
            this.createdAt = createdAt;
        }

        /// <summary>
        /// Renders the record with F#'s %+A structured format, which lists each field together with
        /// its name.
        /// </summary>
        public override string ToString() { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCacheSchema.CacheSchemaInfo,string>>(new PrintfFormat<FSharpFunc<PackageCacheSchema.CacheSchemaInfo,string>, Unit, string, string, PackageCacheSchema.CacheSchemaInfo>("%+A")).Invoke(this); }
        /// <summary>
        /// Orders by schemaVersion, then minReaderVersion, then createdBy, then createdAt, stopping
        /// at the first field that differs. For example (2, 5, ...) sorts before (3, 1, ...)
        /// because schemaVersion decides first. A null argument sorts before any instance, so this
        /// returns 1 for it.
        /// </summary>
        public int CompareTo(PackageCacheSchema.CacheSchemaInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int result;
                    int left = schemaVersion;
                    int right = obj.schemaVersion;
                    // Yields exactly -1, 0 or 1 without subtracting the ints, so a pair like
                    // int.MinValue and 1 cannot overflow into the wrong sign.
                    result = (left > right ? 1 : 0) - (left < right ? 1 : 0);
                    if (result < 0)
                    {
                        return result;
                    }
                    else
                    {
                        if (result > 0)
                        {
                            return result;
                        }
                        else
                        {
                            left = minReaderVersion;
                            int rightReader = obj.minReaderVersion;
                            result = (left > rightReader ? 1 : 0) - (left < rightReader ? 1 : 0);
                            if (result < 0)
                            {
                                return result;
                            }
                            else
                            {
                                if (result > 0)
                                {
                                    return result;
                                }
                                else
                                {
                                    // CompareOrdinal compares UTF-16 code units, so "Z" sorts
                                    // before "a", and a null createdBy sorts before any non-null
                                    // string. Its result is returned unscaled, so callers must
                                    // test only the sign.
                                    left = string.CompareOrdinal(createdBy, obj.createdBy);
                                    if (left < 0)
                                    {
                                        return left;
                                    }
                                    else
                                    {
                                        if (left > 0)
                                        {
                                            return left;
                                        }
                                        else
                                        {
                                            // DateTimeOffset values compare by their UTC instant,
                                            // so 10:00+02:00 and 08:00+00:00 tie here and the
                                            // whole comparison returns 0.
                                            return HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(GenericComparer, createdAt, obj.createdAt);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Casts its argument, so a non-null object of another type throws InvalidCastException
        /// instead of returning a result; null passes through to the typed overload and sorts
        /// first.
        /// </summary>
        public int CompareTo(object obj) { return this.CompareTo((PackageCacheSchema.CacheSchemaInfo)obj); }
        /// <summary>
        /// Same field order and tie rules as the typed CompareTo, but the supplied comparer is used
        /// only at the createdAt step; the integer and string steps ignore it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            PackageCacheSchema.CacheSchemaInfo other = (PackageCacheSchema.CacheSchemaInfo)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int result;
                    int left = schemaVersion;
                    int right = other.schemaVersion;
                    result = (left > right ? 1 : 0) - (left < right ? 1 : 0);
                    if (result < 0)
                    {
                        return result;
                    }
                    else
                    {
                        if (result > 0)
                        {
                            return result;
                        }
                        else
                        {
                            left = minReaderVersion;
                            int rightReader = other.minReaderVersion;
                            result = (left > rightReader ? 1 : 0) - (left < rightReader ? 1 : 0);
                            if (result < 0)
                            {
                                return result;
                            }
                            else
                            {
                                if (result > 0)
                                {
                                    return result;
                                }
                                else
                                {
                                    left = string.CompareOrdinal(createdBy, other.createdBy);
                                    if (left < 0)
                                    {
                                        return left;
                                    }
                                    else
                                    {
                                        if (left > 0)
                                        {
                                            return left;
                                        }
                                        else
                                        {
                                            return HashCompare.GenericComparisonWithComparerIntrinsic<DateTimeOffset>(comp, createdAt, other.createdAt);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (other != null)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, createdAt first and schemaVersion last.
        /// Each step adds the field's hash to a constant and to shifted copies of the running
        /// value; starting from 0, the first step gives -1640531527 plus the createdAt hash.
        /// Because createdBy uses string.GetHashCode, which .NET randomizes per process, the result
        /// differs between runs and must not be persisted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<DateTimeOffset>(comp, createdAt) + ((num << 6) + (num >> 2)));
                int seed = -1640531527;
                string str = createdBy;
                int strHash;
                // A null createdBy contributes 0 to the hash instead of throwing.
                if (str == null)
                {
                    strHash = 0;
                }
                else
                {
                    strHash = str.GetHashCode();
                }
                num = seed + (strHash + ((num << 6) + (num >> 2)));
                num = -1640531527 + (minReaderVersion + ((num << 6) + (num >> 2)));
                return -1640531527 + (schemaVersion + ((num << 6) + (num >> 2)));
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Uses F#'s generic equality comparer so this hash agrees with Equals: equal records,
        /// including createdAt values at the same UTC instant under different offsets, hash alike.
        /// </summary>
        public sealed override int GetHashCode() { return this.GetHashCode(GenericEqualityComparer); }
        /// <summary>
        /// Checks fields in the same order as CompareTo and stops at the first mismatch. createdBy
        /// uses ordinal, null-aware string equality, and only createdAt goes through the supplied
        /// comparer.
        /// </summary>
        public bool Equals(PackageCacheSchema.CacheSchemaInfo obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (schemaVersion == obj.schemaVersion)
                    {
                        if (minReaderVersion == obj.minReaderVersion)
                        {
                            if (string.Equals(createdBy, obj.createdBy))
                            {
                                return HashCompare.GenericEqualityWithComparerIntrinsic<DateTimeOffset>(comp, createdAt, obj.createdAt);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Returns false for null and for any object that is not a CacheSchemaInfo rather than
        /// throwing, unlike CompareTo(object).
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            PackageCacheSchema.CacheSchemaInfo other = obj as PackageCacheSchema.CacheSchemaInfo;
            if (other != null)
            {
                return this.Equals(other, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Typed equality behind IEquatable; matches the comparer overload but compares createdAt
        /// with F#'s equivalence-relation equality, which for DateTimeOffset also means the same
        /// UTC instant.
        /// </summary>
        public bool Equals(PackageCacheSchema.CacheSchemaInfo obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (schemaVersion == obj.schemaVersion)
                    {
                        if (minReaderVersion == obj.minReaderVersion)
                        {
                            if (string.Equals(createdBy, obj.createdBy))
                            {
                                return HashCompare.GenericEqualityERIntrinsic<DateTimeOffset>(createdAt, obj.createdAt);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        public sealed override bool Equals(object obj)
        {
            PackageCacheSchema.CacheSchemaInfo other = obj as PackageCacheSchema.CacheSchemaInfo;
            if (other != null)
            {
                return this.Equals(other);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Carries a detail text, the version found and the version supported. Its Message is derived
    /// from these fields, not from a string passed to the base Exception.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Exception)]
    public class UnsupportedPackageCacheSchemaException : Exception, IStructuralEquatable
    {
        internal string detail;

        internal int foundVersion;

        internal int supportedVersion;

        /// <summary>
        /// Arguments are stored in order as detail, found version and supported version, without
        /// validation, so a null detail or negative versions are kept as given.
        /// </summary>
        public UnsupportedPackageCacheSchemaException(string data0, int data1, int data2) { this.detail = data0; this.foundVersion = data1; this.supportedVersion = data2; }
        /// <summary>
        /// Leaves detail null and both versions 0; Message still formats those defaults.
        /// </summary>
        public UnsupportedPackageCacheSchemaException() { }

        /// <summary>
        /// Restores the three fields from the keys written by GetObjectData. The "Data0@" to
        /// "Data2@" keys must stay identical in both methods, or GetValue throws on the missing
        /// entry.
        /// </summary>
        [DebuggerNonUserCode]
        protected UnsupportedPackageCacheSchemaException(System.Runtime.Serialization.SerializationInfo info,
                        System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            this.detail = (string)info.GetValue("Data0@", typeof(string));
            this.foundVersion = (int)info.GetValue("Data1@", typeof(int));
            this.supportedVersion = (int)info.GetValue("Data2@", typeof(int));
        }

        [System.Security.SecurityCritical]
        [DebuggerNonUserCode]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                        System.Runtime.Serialization.StreamingContext context)
        {
            // Base data is written first so the standard exception state, such as message and
            // inner exception, is kept alongside the three fields.
            base.GetObjectData(info, context);
            info.AddValue("Data0@", this.detail);
            info.AddValue("Data1@", this.foundVersion);
            info.AddValue("Data2@", this.supportedVersion);
        }

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Data0 { get { return this.detail; } }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Data1 { get { return this.foundVersion; } }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int Data2 { get { return this.supportedVersion; } }

        /// <summary>
        /// Builds the text with %+A over the whole exception, so it shows the three field values;
        /// no base message is consulted.
        /// </summary>
        public override string Message { get { return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PackageCacheSchema.UnsupportedPackageCacheSchemaException,string>>(new PrintfFormat<FSharpFunc<PackageCacheSchema.UnsupportedPackageCacheSchemaException,string>, Unit, string, string, PackageCacheSchema.UnsupportedPackageCacheSchemaException>("%+A")).Invoke(this); } }

        /// <summary>
        /// Hashes Data2, then Data1, then Data0 with the same mixing step as CacheSchemaInfo. It
        /// ignores stack trace and inner exception, so two throws with the same three values hash
        /// alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                var num = 0;
                num = -1640531527 + (this.Data2 + ((num << 6) + (num >> 2)));
                num = -1640531527 + (this.Data1 + ((num << 6) + (num >> 2)));
                int seed = -1640531527;
                string str = this.Data0;
                int strHash;
                if (str == null)
                {
                    strHash = 0;
                }
                else
                {
                    strHash = str.GetHashCode();
                }
                return seed + (strHash + ((num << 6) + (num >> 2)));
            }
            else
            {
                return 0;
            }
        }

        public override int GetHashCode() { return this.GetHashCode(GenericEqualityComparer); }
        /// <summary>
        /// Two instances are equal only when detail (ordinal and null-aware), found version and
        /// supported version all match. Any other exception type is unequal, base Exception state
        /// is not compared, and the comparer argument is never used.
        /// </summary>
        public bool Equals(Exception obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (obj is PackageCacheSchema.UnsupportedPackageCacheSchemaException other)
                    {
                        if (string.Equals(this.Data0, other.Data0))
                        {
                            if (this.Data1 == other.Data1)
                            {
                                return this.Data2 == other.Data2;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Returns false for null or any non-Exception object before the Exception overload runs.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            PackageCacheSchema.UnsupportedPackageCacheSchemaException self = this;
            Exception other = obj as Exception;
            if (other != null)
            {
                return self.Equals(other, comp);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same checks as the comparer overload, which ignores its comparer, so the two overloads
        /// always agree.
        /// </summary>
        public bool Equals(Exception obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (obj is PackageCacheSchema.UnsupportedPackageCacheSchemaException other)
                    {
                        if (string.Equals(this.Data0, other.Data0))
                        {
                            if (this.Data1 == other.Data1)
                            {
                                return this.Data2 == other.Data2;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return obj == null;
            }
        }

        /// <summary>
        /// Overrides object equality with the field comparison above, so exceptions with equal
        /// fields compare equal even when thrown from different places.
        /// </summary>
        public override bool Equals(object obj)
        {
            PackageCacheSchema.UnsupportedPackageCacheSchemaException self = this;
            Exception other = obj as Exception;
            if (other != null)
            {
                return self.Equals(other);
            }
            else
            {
                return false;
            }
        }
    }
}
