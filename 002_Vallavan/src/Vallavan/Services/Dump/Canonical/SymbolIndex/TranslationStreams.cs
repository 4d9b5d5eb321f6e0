/*
 * Turns two collections from the workspace index into keyed output streams: translation hashes
 * mapped to object names, and per-file translation metadata. Each dump method runs its source
 * collection through a mapper function. The mapper yields a record plus an array of key strings,
 * and the rows are passed to writeStream along with a stream path and the name of the key field.
 * The record types are immutable, with structural equality and hashing over every field, and the
 * hash-to-name record also has an ordinal sort order. The metadata mapper keeps the workspace
 * context so that it can derive file path keys relative to the workspace root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using Vallavan;
using Vallavan.FileSystem;
using Vallavan.Workspace;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

public static partial class TranslationStreams {

    /// <summary>
    /// Returns whatever writeStream returns for the objectNameByTranslationHash stream. The single
    /// key column "hash" matches the one-element key array that ObjectNameRecordMapper builds from
    /// each entry's key.
    /// </summary>
    internal static (int, string) dumpObjectNameByHash(Producer.WorkspaceContext ctx)
        {
            // SeqModule.Map is lazy, so no record is built here. Each dictionary entry becomes a
            // record only when writeStream enumerates the rows, and any failure in mapping
            // surfaces at that point.
            IEnumerable<Tuple<ObjectNameByTranslationHashRecord, string[]>> rows =
                SeqModule.Map(
                    ObjectNameRecordMapper.Instance,
                    ctx.index.Data.ObjectNameByTranslationHash);
            // The key column names given here and the key arrays made by the mapper must stay
            // aligned. Renaming "hash" without changing ObjectNameRecordMapper would pair a column
            // name with values from a different field.
            return writeStream<ObjectNameByTranslationHashRecord>(
                ctx,
                "symbolIndex/translations/objectNameByTranslationHash",
                new string[] { "hash" },
                rows);
        }

    /// <summary>
    /// Works the same way as dumpObjectNameByHash, but the mapper needs the context, so a fresh
    /// TranslationFileMetadataMapper is built for each call instead of using a shared instance.
    /// </summary>
    internal static (int, string) dumpTranslationFileMetadata(Producer.WorkspaceContext ctx)
        {
            // The mapper holds ctx, so every row in this stream derives its filePathKey from the
            // same workspace root.
            IEnumerable<Tuple<TranslationFileMetadataRecord, string[]>> rows =
                SeqModule.Map(
                    new TranslationFileMetadataMapper(ctx),
                    ctx.index.Data.TranslationFileMetadata);
            // "filePathKey" names the key column, and it pairs with the one-element key array that
            // TranslationFileMetadataMapper.Invoke returns next to each record.
            return writeStream<TranslationFileMetadataRecord>(
                ctx,
                "symbolIndex/translations/translationFileMetadata",
                new string[] { "filePathKey" },
                rows);
        }

    /// <summary>
    /// Backs TranslationFileMetadataRecord.GetHashCode by folding all seven fields into one int.
    /// The passed comparer is used only for the nullable file count; each string field uses its own
    /// GetHashCode, and a null string counts as 0.
    /// </summary>
    internal static int HashMetadataRecord(System.Collections.IEqualityComparer comp, TranslationStreams.TranslationFileMetadataRecord @this, Unit unitVar) {
        {
            // The running hash starts at 0. Each later step computes num = C + (fieldHash + (num
            // << 6) + (num >> 2)), so each step mixes the earlier state into the next field. For
            // example, a running value of 8 adds (8 << 6) + (8 >> 2) = 512 + 2 = 514 before the
            // field hash is added.
            int num = 0;
            // Fields are folded in reverse of their declaration order, starting with
            // XliffFileCount and ending with FilePathKey. Reordering these steps changes every
            // hash value, although equality is not affected.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Nullable<int>>(comp, @this.XliffFileCountValue) + ((num << 6) + (num >> 2)));
            int num2 = -1640531527;
            string text = @this.XliffEncodingValue;
            int num3;
            // A null string contributes 0. A record with no XLIFF data, as built on the
            // parse-error path, therefore still hashes without throwing.
            if (text == null) {
                num3 = 0;
            } else {
                num3 = ((object)text).GetHashCode();
            }
            num = num2 + (num3 + ((num << 6) + (num >> 2)));
            int num4 = -1640531527;
            text = @this.XliffVersionValue;
            int num5;
            if (text == null) {
                num5 = 0;
            } else {
                num5 = ((object)text).GetHashCode();
            }
            num = num4 + (num5 + ((num << 6) + (num >> 2)));
            int num6 = -1640531527;
            text = @this.ParseErrorTypeValue;
            int num7;
            if (text == null) {
                num7 = 0;
            } else {
                num7 = ((object)text).GetHashCode();
            }
            num = num6 + (num7 + ((num << 6) + (num >> 2)));
            // The boolean contributes 1 for true and 0 for false, the same way a field hash would.
            num = -1640531527 + ((@this.HasParseErrorValue ? 1 : 0) + ((num << 6) + (num >> 2)));
            int num8 = -1640531527;
            text = @this.ModuleKeyValue;
            int num9;
            if (text == null) {
                num9 = 0;
            } else {
                num9 = ((object)text).GetHashCode();
            }
            num = num8 + (num9 + ((num << 6) + (num >> 2)));
            int num10 = -1640531527;
            text = @this.FilePathKeyValue;
            int num11;
            if (text == null) {
                num11 = 0;
            } else {
                num11 = ((object)text).GetHashCode();
            }
            // FilePathKey is mixed in last. Every field that Equals compares is also in this hash,
            // which keeps equal records with equal hash codes.
            num = num10 + (num11 + ((num << 6) + (num >> 2)));
            return num;
        }
    }

    /// <summary>
    /// One row of the hash-to-name stream. Its JSON properties serialize in the order hash, then
    /// name. Equality, hashing and ordering all look at both fields.
    /// </summary>
    [Serializable]
    public sealed class ObjectNameByTranslationHashRecord : IEquatable<TranslationStreams.ObjectNameByTranslationHashRecord>, IStructuralEquatable, IComparable<TranslationStreams.ObjectNameByTranslationHashRecord>, IComparable, IStructuralComparable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string HashValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string NameValue;

        [JsonPropertyName("hash"), JsonPropertyOrder(0)]
        public string Hash {
            [DebuggerNonUserCode]
            get => this.HashValue;
        }

        [JsonPropertyName("name"), JsonPropertyOrder(1)]
        public string Name {
            [DebuggerNonUserCode]
            get => this.NameValue;
        }

        /// <summary>
        /// DynamicDependency tells the trimmer to keep this type's fields and properties whenever
        /// the constructor is kept, so reflection-based serialization can still reach them.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationStreams.ObjectNameByTranslationHashRecord))]
        public ObjectNameByTranslationHashRecord(string hash, string name) {
            this.HashValue = hash;
            this.NameValue = name;
        }

        /// <summary>
        /// The braces are doubled so that they print literally around the field list in the
        /// interpolated string.
        /// </summary>
        public override string ToString() =>
            $"ObjectNameByTranslationHashRecord {{ Hash = {this.Hash}, Name = {this.Name} }}";

        /// <summary>
        /// Sorts by Hash and then by Name, both compared ordinally by char code. For example, "a"
        /// sorts after "B" because 97 &gt; 66. A null argument sorts before any record.
        /// </summary>
        public int CompareTo(TranslationStreams.ObjectNameByTranslationHashRecord obj) {
            if (this==null) {
                return obj==null ? 0 : -1;
            }
            if (obj==null) {
                return 1;
            }
            else {
                int r;
                // CompareOrdinal places a null string before any non-null one. Records with null
                // fields therefore still sort without throwing.
                r = string.CompareOrdinal(this.HashValue,obj.HashValue);
                if (r<0) {
                    return r;
                }
                else {
                    if (r>0) {
                        return r;
                    }
                    else {
                        // This line is reached only when the hashes compare equal, so Name breaks
                        // the tie. Two records with the same hash and name compare as 0.
                        return string.CompareOrdinal(this.NameValue,obj.NameValue);
                    }
                }
            }

        }

        /// <summary>
        /// The cast throws InvalidCastException if the argument is not this record type. A null
        /// argument casts to null and reaches the branch that returns 1.
        /// </summary>
        public int CompareTo(object obj) => this.CompareTo((TranslationStreams.ObjectNameByTranslationHashRecord)(obj));

        /// <summary>
        /// Orders by the same ordinal Hash-then-Name rules as the typed overload. Arguments of any
        /// other type fail in the cast, just as they do in the non-generic overload.
        /// </summary>
        public int CompareTo(object obj,IComparer comp) {
            TranslationStreams.ObjectNameByTranslationHashRecord thisVal = (TranslationStreams.ObjectNameByTranslationHashRecord)(obj);
            if (this==null) {
                return thisVal==null ? 0 : -1;
            }
            if (thisVal==null) {
                return 1;
            }
            else {
                int r;
                r = string.CompareOrdinal(this.HashValue,thisVal.HashValue);
                if (r<0) {
                    return r;
                }
                else {
                    if (r>0) {
                        return r;
                    }
                    else {
                        return string.CompareOrdinal(this.NameValue,thisVal.NameValue);
                    }
                }
            }

        }

        /// <summary>
        /// Folds Name first and then Hash, using the same shift-and-add step as HashMetadataRecord.
        /// The order is the reverse of the one CompareTo uses, and both string fields go through
        /// string.GetHashCode.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            {
                if (this==null) {
                    return 0;
                }
                else {
                    int num = 0;
                    // Null strings contribute 0, so a record whose fields are null still gets a
                    // defined hash.
                    int num2 = -1640531527;
                    string text = this.NameValue;
                    int value_;
                    if (text==null) {
                        value_ = 0;
                    }
                    else {
                        value_ = ((object)text).GetHashCode();
                    }
                    num = num2 + (value_ + ((num << 6) + (num >> 2)));
                    int num3 = -1640531527;
                    text = this.HashValue;
                    int value_2;
                    if (text==null) {
                        value_2 = 0;
                    }
                    else {
                        value_2 = ((object)text).GetHashCode();
                    }
                    // Hash is mixed last, and the final num is returned as is. Equal records
                    // always hash equally because both fields here are the same ones Equals
                    // compares.
                    num = num3 + (value_2 + ((num << 6) + (num >> 2)));
                    return num;
                }
            }
        }

        /// <summary>
        /// The parameterless override routes through the comparer overload with the generic
        /// equality comparer, so both give the same value.
        /// </summary>
        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Two records are equal when both fields match under ordinal string equality. The Name
        /// comparison runs only if the hashes already match.
        /// </summary>
        public bool Equals(TranslationStreams.ObjectNameByTranslationHashRecord obj,IEqualityComparer comp) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    if (string.Equals(this.HashValue,obj.HashValue)) {
                        return string.Equals(this.NameValue,obj.NameValue);
                    }
                    else {
                        return false;
                    }
                }
            }

        }

        /// <summary>
        /// Any argument that is not this record type, including null, gives false rather than an
        /// exception.
        /// </summary>
        public bool Equals(object obj,IEqualityComparer comp) {
            TranslationStreams.ObjectNameByTranslationHashRecord thisVal = this;
            TranslationStreams.ObjectNameByTranslationHashRecord obj2 = (obj as TranslationStreams.ObjectNameByTranslationHashRecord);
            if (obj2!=null) {
                return thisVal.Equals(obj2,comp);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Uses the same ordinal two-field test as the comparer overload. Neither field takes a
        /// comparer, so the two overloads always agree.
        /// </summary>
        public bool Equals(TranslationStreams.ObjectNameByTranslationHashRecord obj) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    if (string.Equals(this.HashValue,obj.HashValue)) {
                        return string.Equals(this.NameValue,obj.NameValue);
                    }
                    else {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Non-record or null arguments give false, which keeps Equals(object) consistent with
        /// GetHashCode for dictionary and set lookups.
        /// </summary>
        public sealed override bool Equals(object obj) {
            TranslationStreams.ObjectNameByTranslationHashRecord obj2 = (obj as TranslationStreams.ObjectNameByTranslationHashRecord);
            if (obj2!=null) {
                return this.Equals(obj2);
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// One row of the translation file metadata stream. When the file failed to parse, the three
    /// XLIFF fields are null and HasParseError is true. Unlike the hash-to-name record, it defines
    /// equality but no ordering.
    /// </summary>
    [Serializable]
    public sealed class TranslationFileMetadataRecord : IEquatable<TranslationStreams.TranslationFileMetadataRecord>, IStructuralEquatable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string FilePathKeyValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ModuleKeyValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal bool HasParseErrorValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string? ParseErrorTypeValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string? XliffVersionValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string? XliffEncodingValue;

        /// <summary>
        /// A nullable count. It is null on the parse-error path and otherwise the number of files
        /// in the parsed document, which may be 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int? XliffFileCountValue;

        /// <summary>
        /// JsonPropertyOrder fixes the serialized field order from 0 to 6, independent of the order
        /// in which the fields are declared.
        /// </summary>
        [JsonPropertyName("filePathKey"), JsonPropertyOrder(0)]
        public string FilePathKey {
            [DebuggerNonUserCode]
            get => this.FilePathKeyValue;
        }

        [JsonPropertyName("moduleKey"), JsonPropertyOrder(1)]
        public string ModuleKey {
            [DebuggerNonUserCode]
            get => this.ModuleKeyValue;
        }

        [JsonPropertyName("hasParseError"), JsonPropertyOrder(2)]
        public bool HasParseError {
            [DebuggerNonUserCode]
            get => this.HasParseErrorValue;
        }

        [JsonPropertyName("parseErrorType"), JsonPropertyOrder(3)]
        public string? ParseErrorType {
            [DebuggerNonUserCode]
            get => this.ParseErrorTypeValue;
        }

        [JsonPropertyName("xliffVersion"), JsonPropertyOrder(4)]
        public string? XliffVersion {
            [DebuggerNonUserCode]
            get => this.XliffVersionValue;
        }

        [JsonPropertyName("xliffEncoding"), JsonPropertyOrder(5)]
        public string? XliffEncoding {
            [DebuggerNonUserCode]
            get => this.XliffEncodingValue;
        }

        [JsonPropertyName("xliffFileCount"), JsonPropertyOrder(6)]
        public int? XliffFileCount {
            [DebuggerNonUserCode]
            get => this.XliffFileCountValue;
        }

        /// <summary>
        /// Stores each argument as given, with no validation. The mapper is responsible for making
        /// the nullable fields agree with hasParseError.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationStreams.TranslationFileMetadataRecord))]
        public TranslationFileMetadataRecord(string filePathKey,string moduleKey,bool hasParseError,string? parseErrorType,string? xliffVersion,string? xliffEncoding,int? xliffFileCount) {
            this.FilePathKeyValue = filePathKey;
            this.ModuleKeyValue = moduleKey;
            this.HasParseErrorValue = hasParseError;
            this.ParseErrorTypeValue = parseErrorType;
            this.XliffVersionValue = xliffVersion;
            this.XliffEncodingValue = xliffEncoding;
            this.XliffFileCountValue = xliffFileCount;
        }

        public override string ToString() =>
            $"TranslationFileMetadataRecord {{ FilePathKey = {this.FilePathKey}, ModuleKey = {this.ModuleKey}, HasParseError = {this.HasParseError}, ParseErrorType = {this.ParseErrorType}, XliffVersion = {this.XliffVersion}, XliffEncoding = {this.XliffEncoding}, XliffFileCount = {this.XliffFileCount} }}";

        /// <summary>
        /// Delegates to TranslationStreams.HashMetadataRecord, so the folding logic for this record
        /// lives outside the class.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
            {
                if (this==null) {
                    return 0;
                }
                else {
                    // The third argument is passed as null. HashMetadataRecord reads only the
                    // comparer and the record.
                    return TranslationStreams.HashMetadataRecord(comp,this,null);
                }
            }
        }

        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares the fields in declaration order and stops at the first mismatch. The strings
        /// use ordinal string.Equals, where two nulls are equal. Only the nullable file count goes
        /// through the supplied comparer.
        /// </summary>
        public bool Equals(TranslationStreams.TranslationFileMetadataRecord obj,IEqualityComparer comp) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    bool objectArg;
                    objectArg = string.Equals(this.FilePathKeyValue,obj.FilePathKeyValue);
                    if (objectArg) {
                        bool objectArg2;
                        objectArg2 = string.Equals(this.ModuleKeyValue,obj.ModuleKeyValue);
                        if (objectArg2) {
                            if (this.HasParseErrorValue==obj.HasParseErrorValue) {
                                bool objectArg3;
                                objectArg3 = string.Equals(this.ParseErrorTypeValue,obj.ParseErrorTypeValue);
                                if (objectArg3) {
                                    bool objectArg4;
                                    objectArg4 = string.Equals(this.XliffVersionValue,obj.XliffVersionValue);
                                    if (objectArg4) {
                                        bool objectArg5;
                                        objectArg5 = string.Equals(this.XliffEncodingValue,obj.XliffEncodingValue);
                                        if (objectArg5) {
                                            // Every earlier field has matched by this point, so
                                            // the result depends only on whether the two file
                                            // counts are equal under comp. Two null counts are
                                            // equal.
                                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Nullable<int>>(comp,this.XliffFileCountValue,obj.XliffFileCountValue);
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

        }

        /// <summary>
        /// Returns false for a null argument or one of another type, and otherwise defers to the
        /// typed comparer overload.
        /// </summary>
        public bool Equals(object obj,IEqualityComparer comp) {
            TranslationStreams.TranslationFileMetadataRecord thisVal = this;
            TranslationStreams.TranslationFileMetadataRecord obj2 = (obj as TranslationStreams.TranslationFileMetadataRecord);
            if (obj2!=null) {
                return thisVal.Equals(obj2,comp);
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Uses the same field-by-field chain as the comparer overload. The last step uses F#'s ER
        /// equality for the nullable count instead of a supplied comparer.
        /// </summary>
        public bool Equals(TranslationStreams.TranslationFileMetadataRecord obj) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    bool objectArg;
                    objectArg = string.Equals(this.FilePathKeyValue,obj.FilePathKeyValue);
                    if (objectArg) {
                        bool objectArg2;
                        objectArg2 = string.Equals(this.ModuleKeyValue,obj.ModuleKeyValue);
                        if (objectArg2) {
                            if (this.HasParseErrorValue==obj.HasParseErrorValue) {
                                bool objectArg3;
                                objectArg3 = string.Equals(this.ParseErrorTypeValue,obj.ParseErrorTypeValue);
                                if (objectArg3) {
                                    bool objectArg4;
                                    objectArg4 = string.Equals(this.XliffVersionValue,obj.XliffVersionValue);
                                    if (objectArg4) {
                                        bool objectArg5;
                                        objectArg5 = string.Equals(this.XliffEncodingValue,obj.XliffEncodingValue);
                                        if (objectArg5) {
                                            // All six earlier fields matched. Two nulls, or two
                                            // equal values such as 3 and 3, give true, while null
                                            // against 0 gives false.
                                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Nullable<int>>(this.XliffFileCountValue,obj.XliffFileCountValue);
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
        }

        /// <summary>
        /// Null or non-record arguments give false, and everything else goes to the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj) {
            TranslationStreams.TranslationFileMetadataRecord obj2 = (obj as TranslationStreams.TranslationFileMetadataRecord);
            if (obj2!=null) {
                return this.Equals(obj2);
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// Wraps a read-only dictionary keyed by string. Its values have the same (int, string) shape
    /// that the dump methods return.
    /// </summary>
    [Serializable]
    public sealed class TranslationsDumpResult : IEquatable<TranslationStreams.TranslationsDumpResult>, IStructuralEquatable {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IReadOnlyDictionary<string, (int, string)> StreamsValue;

        /// <summary>
        /// Unlike the stream records, Streams has no JSON name or order attribute.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public IReadOnlyDictionary<string, (int, string)> Streams {
            [DebuggerNonUserCode]
            get => this.StreamsValue;
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TranslationStreams.TranslationsDumpResult))]
        public TranslationsDumpResult(IReadOnlyDictionary<string, (int, string)> streams) {
            this.StreamsValue = streams;
        }

        public override string ToString() =>
            $"TranslationsDumpResult {{ Streams = {this.Streams} }}";

        public int GetHashCode(IEqualityComparer comp) {
            {
                if (this==null) {
                    return 0;
                }
                else {
                    int num = 0;
                    // Uses the same single-step fold as the other records, with the dictionary's
                    // hash taken through F#'s generic hashing under comp.
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp,this.StreamsValue) + ((num << 6) + (num >> 2)));
                    return num;
                }
            }
        }

        public sealed override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        public bool Equals(TranslationStreams.TranslationsDumpResult obj,IEqualityComparer comp) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    // Equality is decided entirely by F# generic equality on the two dictionaries
                    // under the supplied comparer.
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, (int, string)>>(comp,this.StreamsValue,obj.StreamsValue);
                }
            }

        }

        public bool Equals(object obj,IEqualityComparer comp) {
            TranslationStreams.TranslationsDumpResult thatObj = (obj as TranslationStreams.TranslationsDumpResult);
            if (thatObj!=null) {
                return this.Equals(thatObj,comp);
            }
            else {
                return false;
            }
        }

        public bool Equals(TranslationStreams.TranslationsDumpResult obj) {
            if (this==null) {
                return obj==null;
            }
            else {
                if (obj==null) {
                    return false;
                }
                else {
                    // The non-comparer overload uses ER semantics on the dictionaries. Otherwise
                    // it matches the comparer overload.
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, (int, string)>>(this.StreamsValue,obj.StreamsValue);
                }
            }
        }

        public sealed override bool Equals(object obj) {
            TranslationStreams.TranslationsDumpResult thatObj = (obj as TranslationStreams.TranslationsDumpResult);
            if (thatObj!=null) {
                return this.Equals(thatObj);
            }
            else {
                return false;
            }
        }
    }

    /// <summary>
    /// A stateless mapper for each entry of the hash-to-name dictionary. It keeps no fields, so the
    /// single shared Instance serves every call.
    /// </summary>
    [Serializable]
    internal sealed class ObjectNameRecordMapper : FSharpFunc<KeyValuePair<string, string>, Tuple<ObjectNameByTranslationHashRecord, string[]>> {
        internal static readonly ObjectNameRecordMapper Instance = new ObjectNameRecordMapper();

        internal ObjectNameRecordMapper() {
        }

        /// <summary>
        /// The entry key becomes both the record's Hash and its only key value, and the entry value
        /// becomes Name. For example, the pair ("h1", "Obj") gives the record (h1, Obj) with keys
        /// ["h1"].
        /// </summary>
        public override Tuple<ObjectNameByTranslationHashRecord, string[]> Invoke(KeyValuePair<string, string> kvp)
            {
                // There is one key, to match the single "hash" key column passed to writeStream.
                string[] pathKeys = new string[] { kvp.Key };
                return Tuple.Create(
                    new ObjectNameByTranslationHashRecord(kvp.Key, kvp.Value),
                    pathKeys);
            }
    }

    /// <summary>
    /// Mapper from index metadata to a record and its key, made per call for the context's workspace root.
    /// </summary>
    [Serializable]
    internal sealed class TranslationFileMetadataMapper : FSharpFunc<TranslationFileMetadata, Tuple<TranslationFileMetadataRecord, string[]>> {

        /// <summary>
        /// The context captured at construction. Invoke reads only workspaceRoot from it.
        /// </summary>
        public Producer.WorkspaceContext ctx;
        internal TranslationFileMetadataMapper(Producer.WorkspaceContext ctx) {
            this.ctx = ctx;
        }

        public override Tuple<TranslationFileMetadataRecord, string[]> Invoke(TranslationFileMetadata tfm)
            {
                // The path key is built from the virtualized file name, canonicalized twice
                // (relative to the workspace root, then extracted-app path) before hashing, so the same
                // translation file yields the same key whatever its physical location; changing
                // any step in this chain changes every filePathKey in the stream.
                FilePath virtualFilePath = tfm.File.Virtualize;
                // Composing the key returns a wrapper whose item is a KeyHex, and the KeyHex's own
                // item is the string that ends up in the record.
                Identity.KeyHex filePathKeyHex =
                    Identity.composeFilePathKey(
                        Normalization.canonicalizeExtractedAppPath(
                            Normalization.workspaceRelative(ctx.workspaceRoot, virtualFilePath.Name))).item;
                string filePathKey = filePathKeyHex.item;
                // The module key is built separately from the file path. The module id is turned
                // into a string, passed through canonicalModuleGuid, composed into a key, and
                // unwrapped twice.
                string moduleKey =
                    Identity.composeModuleKey(
                        Normalization.canonicalModuleGuid(
                            tfm.ModuleId.ToString())).item.item;
                bool hasParseError;
                string? parseErrorType;
                string? xliffVersion;
                string? xliffEncoding;
                int? xliffFileCount;
                {
                    // DocumentMetadata is a result value. Its error branch fills in only the
                    // parse-error fields, and its success branch fills in only the XLIFF fields,
                    // so the two groups are never both set.
                    var matchValue = tfm.DocumentMetadata;
                    if (matchValue.IsError)
                    {
                        hasParseError = true;
                        // The error is recorded by the short name of its runtime type, not by its
                        // message. The stream therefore holds a type name such as the error
                        // class's own name.
                        parseErrorType = ((object)matchValue.ErrorValue).GetType().Name;
                        xliffVersion = null;
                        xliffEncoding = null;
                        xliffFileCount = null;
                    }
                    else
                    {
                        // On success, the version and encoding come straight from the parsed
                        // document and may themselves be null if the document leaves them unset.
                        Vallavan.Syntax.Xliff.XliffDocument doc = matchValue.ResultValue;
                        hasParseError = false;
                        parseErrorType = null;
                        xliffVersion = doc.Version;
                        xliffEncoding = doc.Encoding;
                        ImmutableArray<Vallavan.Syntax.Xliff.XliffFile> files = doc.Files;
                        int len = files.Length;
                        // The count is the length of the document's file array. For example, a
                        // document with 3 files stores 3, and one with no files stores 0, not
                        // null.
                        xliffFileCount = new int?(len);
                    }
                }
                // There is one key, the same filePathKey stored in the record, to match the
                // "filePathKey" key column that dumpTranslationFileMetadata names.
                string[] pathKeys = new string[] { filePathKey };
                return Tuple.Create(
                    new TranslationFileMetadataRecord(
                        filePathKey,
                        moduleKey,
                        hasParseError,
                        parseErrorType,
                        xliffVersion,
                        xliffEncoding,
                        xliffFileCount),
                    pathKeys);
            }
    }
}
