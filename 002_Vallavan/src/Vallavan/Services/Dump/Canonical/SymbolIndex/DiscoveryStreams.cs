/*
 * Turns the symbol index's module-discovery table into flat records for a canonical dump stream.
 * dumpDiscoveryModules reads the DiscoveryModules map from the workspace context and maps each
 * module reference and its required-module status through ModuleRecordMapper into a
 * DiscoveryModuleRecord plus a sort-key array. It then hands that sequence to writeStream under a
 * fixed stream name with set ordering. moduleRefKindAndValue and moduleSourceText turn F# union
 * values into the text fields stored on each record, and module keys come from the canonical GUID
 * text via Identity.composeModuleKey. DiscoveryNodeRecord, NodeTupleBuilder, NodeRecordBuilder and
 * discoveryKind build the matching texts, records and keys for workspace discovery values, while
 * DiscoveryDumpResult holds per-stream results.
 */
namespace Vallavan.Services.Dump.Canonical.SymbolIndex {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.Json.Serialization;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using Vallavan.Workspace;
    using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
    
    /// <summary>
    /// Dump producers for the module-discovery side tables.
    /// 
    /// Each producer returns a <see cref="DiscoveryDumpResult" />
    /// carrying the dictionary of stream names to
    /// (recordCount, digest) tuples.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class DiscoveryStreams {
        
        /// <summary>
        /// Projects each <c>ModuleRef</c> key of the index's
        /// <c>DiscoveryModules</c> as a record carrying the case
        /// discriminator and the module identity key (or
        /// <c>null</c> for the Application case). Records are
        /// written as a <c>Set</c> because <c>Map</c> iteration
        /// order is not semantically meaningful.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DiscoveryModuleRecord : IEquatable<DiscoveryModuleRecord>, System.Collections.IStructuralEquatable, IComparable<DiscoveryModuleRecord>, IComparable, System.Collections.IStructuralComparable {
            
            /// <summary>
            /// Either "ModuleId" or "Application", as produced by moduleRefKindAndValue; it is the
            /// first key in both CompareTo overloads.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string moduleRefKind;
            
            /// <summary>
            /// Canonical GUID text for a ModuleId reference, or the literal "Application" for the
            /// Application case.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string moduleRefValue;
            
            /// <summary>
            /// Hex module key composed from the canonical GUID text; null for the Application case,
            /// and CompareOrdinal places a null below any string.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string moduleRefKey;
            
            /// <summary>
            /// Copied from RequiredModuleStatus.IsPropagatedDependency by ModuleRecordMapper.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool isPropagated;
            
            /// <summary>
            /// True exactly when the status's Resolution is ValueSome; whenever it is false,
            /// ModuleRecordMapper leaves the three resolved fields below null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly bool isResolved;

            /// <summary>
            /// Hex key composed from the resolved module's GUID, using the same canonicalization
            /// and composition as moduleRefKey.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string resolvedModuleKey;
            
            /// <summary>
            /// Text of the resolved module's Version as returned by its ToString.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string resolvedVersion;
            
            /// <summary>
            /// One of the three texts returned by moduleSourceText.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string resolvedSource;
            /// <summary>
            /// JsonPropertyName and JsonPropertyOrder fix the serialized names and the order 0 to
            /// 7, which matches the constructor's parameter order and the CompilationMapping field
            /// indexes.
            /// </summary>
            [JsonPropertyName("moduleRefKind")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ModuleRefKind {
                [DebuggerNonUserCode]
                get {
                    return this.moduleRefKind;
                }
            }
            [JsonPropertyName("moduleRefValue")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string ModuleRefValue {
                [DebuggerNonUserCode]
                get {
                    return this.moduleRefValue;
                }
            }
            [JsonPropertyName("moduleRefKey")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string ModuleRefKey {
                [DebuggerNonUserCode]
                get {
                    return this.moduleRefKey;
                }
            }
            [JsonPropertyName("isPropagated")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public bool IsPropagated {
                [DebuggerNonUserCode]
                get {
                    return this.isPropagated;
                }
            }
            [JsonPropertyName("isResolved")]
            [JsonPropertyOrder(4)]
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool IsResolved {
                [DebuggerNonUserCode]
                get {
                    return this.isResolved;
                }
            }
            
            
            [JsonPropertyName("resolvedModuleKey")]
            [JsonPropertyOrder(5)]
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public string ResolvedModuleKey {
                [DebuggerNonUserCode]
                get {
                    return this.resolvedModuleKey;
                }
            }
            [JsonPropertyName("resolvedVersion")]
            [JsonPropertyOrder(6)]
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public string ResolvedVersion {
                [DebuggerNonUserCode]
                get {
                    return this.resolvedVersion;
                }
            }
            [JsonPropertyName("resolvedSource")]
            [JsonPropertyOrder(7)]
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public string ResolvedSource {
                [DebuggerNonUserCode]
                get {
                    return this.resolvedSource;
                }
            }
            /// <summary>
            /// DynamicDependency keeps every field and property of the record when trimming, so
            /// reflection-based JSON serialization still sees them.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiscoveryModuleRecord))]
            public DiscoveryModuleRecord(string moduleRefKind, string moduleRefValue, string moduleRefKey, bool isPropagated, bool isResolved, string resolvedModuleKey, string resolvedVersion, string resolvedSource)
                {
                this.moduleRefKind = moduleRefKind;
                this.moduleRefValue = moduleRefValue;
                this.moduleRefKey = moduleRefKey;
                this.isPropagated = isPropagated;
                this.isResolved = isResolved;
                this.resolvedModuleKey = resolvedModuleKey;
                this.resolvedVersion = resolvedVersion;
                this.resolvedSource = resolvedSource;
            }
            /// <summary>
            /// Uses F# "%+A" structured formatting, which prints the record with its field names.
            /// </summary>
            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<DiscoveryModuleRecord, string>, Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Orders records lexicographically by ref kind, ref value and ref key, then by the
            /// resolution fields. For example, kind "Application" sorts before "ModuleId" because
            /// 'A' (65) is below 'M' (77) as a code unit. A null argument makes this record compare
            /// greater and returns 1.
            /// </summary>
            public int CompareTo(DiscoveryModuleRecord obj) {
                if (this != null) {
                    if (obj != null) {
                        int num;
                        // CompareOrdinal compares UTF-16 code units, so the order does not depend
                        // on the current culture; any sign of the result, not just -1 or 1, may be
                        // returned.
                        num = string.CompareOrdinal(this.moduleRefKind, obj.moduleRefKind);
                        if (num < 0) {
                            return num;
                        }
                        if (num > 0) {
                            return num;
                        }
                        int num2 = string.CompareOrdinal(this.moduleRefValue, obj.moduleRefValue);
                        if (num2 < 0) {
                            return num2;
                        }
                        if (num2 > 0) {
                            return num2;
                        }
                        int num3 = string.CompareOrdinal(this.moduleRefKey, obj.moduleRefKey);
                        if (num3 < 0) {
                            return num3;
                        }
                        if (num3 > 0) {
                            return num3;
                        }
                        // Reached only when kind, value and key all tie, so resolution status is
                        // the last tie-break.
                        return DiscoveryStreams.CompareModuleResolutionGeneric(this, obj, null);
                    }
                    return 1;
                }
                if (obj != null) {
                    return -1;
                }
                return 0;
            }
            /// <summary>
            /// A non-record argument makes the cast throw InvalidCastException; null passes the
            /// cast and yields 1 from the typed overload.
            /// </summary>
            public int CompareTo(object obj) {
                return this.CompareTo((DiscoveryModuleRecord)obj);
            }
            /// <summary>
            /// Walks the same three ref fields as the typed overload and then breaks ties through
            /// CompareModuleResolutionOrdinal, whose steps match CompareModuleResolutionGeneric, so
            /// both overloads give the same order.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                DiscoveryModuleRecord discoveryModuleRecord = (DiscoveryModuleRecord)obj;
                if (this != null) {
                    if ((DiscoveryModuleRecord)obj != null) {
                        int num = string.CompareOrdinal(this.moduleRefKind, discoveryModuleRecord.moduleRefKind);
                        if (num < 0) {
                            return num;
                        }
                        if (num > 0) {
                            return num;
                        }
                        int num2 = string.CompareOrdinal(this.moduleRefValue, discoveryModuleRecord.moduleRefValue);
                        if (num2 < 0) {
                            return num2;
                        }
                        if (num2 > 0) {
                            return num2;
                        }
                        int num3 = string.CompareOrdinal(this.moduleRefKey, discoveryModuleRecord.moduleRefKey);
                        if (num3 < 0) {
                            return num3;
                        }
                        if (num3 > 0) {
                            return num3;
                        }
                        return DiscoveryStreams.CompareModuleResolutionOrdinal(this, discoveryModuleRecord, null);
                    }
                    return 1;
                }
                if ((DiscoveryModuleRecord)obj != null) {
                    return -1;
                }
                return 0;
            }
            /// <summary>
            /// Delegates to ModuleRecordHash, which mixes the same eight fields that Equals checks,
            /// so records that are equal always hash alike.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    return DiscoveryStreams.ModuleRecordHash(this, null);
                }
                return 0;
            }
            /// <summary>
            /// Routes through the comparer overload with F#'s generic equality comparer.
            /// </summary>
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Checks the eight fields in declaration order and stops at the first mismatch; static
            /// string.Equals is ordinal and treats two nulls as equal.
            /// </summary>
            public bool Equals(DiscoveryModuleRecord obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        if (string.Equals(this.moduleRefKind, obj.moduleRefKind)) {
                            if (string.Equals(this.moduleRefValue, obj.moduleRefValue)) {
                                if (string.Equals(this.moduleRefKey, obj.moduleRefKey)) {
                                    if (this.isPropagated == obj.isPropagated) {
                                        if (this.isResolved == obj.isResolved) {
                                            if (string.Equals(this.resolvedModuleKey, obj.resolvedModuleKey)) {
                                                if (string.Equals(this.resolvedVersion, obj.resolvedVersion)) {
                                                    return string.Equals(this.resolvedSource, obj.resolvedSource);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }
            /// <summary>
            /// Any argument that is null or not a DiscoveryModuleRecord gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                DiscoveryModuleRecord b = this;
                DiscoveryModuleRecord a = obj as DiscoveryModuleRecord;
                if (a != null) {
                    return b.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Same field-by-field check as the comparer overload, used by IEquatable callers.
            /// </summary>
            public bool Equals(DiscoveryModuleRecord obj) {
                if (this != null) {
                    if (obj != null) {
                        if (string.Equals(this.moduleRefKind, obj.moduleRefKind)) {
                            if (string.Equals(this.moduleRefValue, obj.moduleRefValue)) {
                                if (string.Equals(this.moduleRefKey, obj.moduleRefKey)) {
                                    if (this.isPropagated == obj.isPropagated) {
                                        if (this.isResolved == obj.isResolved) {
                                            if (string.Equals(this.resolvedModuleKey, obj.resolvedModuleKey)) {
                                                if (string.Equals(this.resolvedVersion, obj.resolvedVersion)) {
                                                    return string.Equals(this.resolvedSource, obj.resolvedSource);
                                                }
                                                return false;
                                            }
                                            return false;
                                        }
                                        return false;
                                    }
                                    return false;
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }
            /// <summary>
            /// Non-record or null arguments give false; otherwise defers to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj) {
                DiscoveryModuleRecord a = obj as DiscoveryModuleRecord;
                if (a != null) {
                    return this.Equals(a);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Compares the resolution half of two records that already tie on the ref fields. Each
        /// boolean becomes 0 or 1 and the two are subtracted, so false sorts before true: an
        /// unresolved record against a resolved one gives 0 - 1 = -1. Then the resolved key,
        /// version and source are compared ordinally, with null below any string. Both arguments
        /// must be non-null because their fields are read directly.
        /// </summary>
        internal static int CompareModuleResolutionGeneric(DiscoveryModuleRecord record, DiscoveryModuleRecord obj, Microsoft.FSharp.Core.Unit unitVar) {
            int num = (record.isPropagated ? 1 : 0) - (obj.isPropagated ? 1 : 0);
            if (num != 0) {
                return num;
            }
            int num2 = (record.isResolved ? 1 : 0) - (obj.isResolved ? 1 : 0);
            if (num2 != 0) {
                return num2;
            }
            int num3 = string.CompareOrdinal(record.resolvedModuleKey, obj.resolvedModuleKey);
            if (num3 != 0) {
                return num3;
            }
            int num4 = string.CompareOrdinal(record.resolvedVersion, obj.resolvedVersion);
            if (num4 != 0) {
                return num4;
            }
            return string.CompareOrdinal(record.resolvedSource, obj.resolvedSource);
        }
        
        /// <summary>
        /// Same steps and results as CompareModuleResolutionGeneric, used by the IComparer overload
        /// of CompareTo.
        /// </summary>
        internal static int CompareModuleResolutionOrdinal(DiscoveryModuleRecord record, DiscoveryModuleRecord objTemp, Microsoft.FSharp.Core.Unit unitVar) {
            int num = (record.isPropagated ? 1 : 0) - (objTemp.isPropagated ? 1 : 0);
            if (num != 0) {
                return num;
            }
            int num2 = (record.isResolved ? 1 : 0) - (objTemp.isResolved ? 1 : 0);
            if (num2 != 0) {
                return num2;
            }
            int num3 = string.CompareOrdinal(record.resolvedModuleKey, objTemp.resolvedModuleKey);
            if (num3 != 0) {
                return num3;
            }
            int num4 = string.CompareOrdinal(record.resolvedVersion, objTemp.resolvedVersion);
            if (num4 != 0) {
                return num4;
            }
            return string.CompareOrdinal(record.resolvedSource, objTemp.resolvedSource);
        }
        
        /// <summary>
        /// Folds the eight fields from the last declared to the first. Each step sets num to the
        /// constant plus the field's hash plus num shifted left by 6 plus num shifted right by 2,
        /// so earlier fields shape the mix of later ones. Null strings contribute 0 and booleans 0
        /// or 1. Because num starts at 0, the first step yields just the constant plus the hash of
        /// resolvedSource.
        /// </summary>
        internal static int ModuleRecordHash(DiscoveryModuleRecord record, Microsoft.FSharp.Core.Unit unitVar) {
            int num = 0;
            num = -1640531527 + ((record.resolvedSource == null ? 0 : record.resolvedSource.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.resolvedVersion == null ? 0 : record.resolvedVersion.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.resolvedModuleKey == null ? 0 : record.resolvedModuleKey.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.isResolved ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.isPropagated ? 1 : 0) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.moduleRefKey == null ? 0 : record.moduleRefKey.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.moduleRefValue == null ? 0 : record.moduleRefValue.GetHashCode()) + ((num << 6) + (num >> 2)));
            num = -1640531527 + ((record.moduleRefKind == null ? 0 : record.moduleRefKind.GetHashCode()) + ((num << 6) + (num >> 2)));
            return num;
        }
        
         /// <summary>
         /// Returns the record's (kind, value, key) triple. Application gives ("Application",
         /// "Application", null). Every other reference is cast to ModuleId, so a case of any other
         /// type would make the cast throw.
         /// </summary>
         internal static Tuple<string, string?, string?> moduleRefKindAndValue(ModuleRef mref) {
            // The empty branch lets Application references fall through to the final return.
            if (mref.IsApplication) {
            }
            else {
                ModuleRef.ModuleId moduleId = (ModuleRef.ModuleId)mref;
                Guid item = moduleId.Item;
                string item2 = "ModuleId";
                // Guid.ToString() gives the hyphenated "D" form; the value and the key both start
                // from this same canonical text, so the key always matches the value.
                string item3 = Normalization.canonicalModuleGuid(item.ToString());
                Identity.ModuleKey moduleKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(item.ToString()));
                Identity.KeyHex item4 = moduleKey.item;
                return new Tuple<string, string, string>(item2, item3, item4.item);
            }
            return new Tuple<string, string, string>("Application", "Application", ((string)null));
        }
        
         /// <summary>
         /// Tag 1 maps to "PackageModule" and tag 2 to "PackageCacheModule"; tag 0 and any other
         /// tag map to "Workspace".
         /// </summary>
         internal static string moduleSourceText(ModuleSource src) {
            switch (src.Tag) {
                case 1:
                    return "PackageModule";
                case 2:
                    return "PackageCacheModule";
                default:
                    return "Workspace";
            }
        }
         /// <summary>
         /// Produces the discoveryModules stream from the index's DiscoveryModules map and returns
         /// writeStream's (int, string) pair, the shape DiscoveryDumpResult stores for each stream
         /// name.
         /// </summary>
         internal static ValueTuple<int, string> dumpDiscoveryModules(Producer.WorkspaceContext ctx) {
            IEnumerable<Tuple<DiscoveryModuleRecord, string[]>> projected;
            FSharpMap<ModuleRef, RequiredModuleStatus> map = ctx.index.Data.DiscoveryModules;
            // SeqModule.Map is lazy, so each pair is projected only when writeStream enumerates
            // the sequence, in the map's key order.
            projected = SeqModule.Map<KeyValuePair<ModuleRef, RequiredModuleStatus>, Tuple<DiscoveryModuleRecord, string[]>>(ModuleRecordMapper.Instance, map);
            // The two field names match, in order, the sort-key array ModuleRecordMapper builds
            // from kind and value; Set ordering is passed because map order carries no meaning for
            // the dump.
            return DiscoveryStreams.writeStream(ctx, "symbolIndex/discovery/discoveryModules", new string[2] {
                "moduleRefKind",
                "moduleRefValue"
            }, RecordContracts.OrderingSemantics.Set, projected);
        }
         /// <summary>
         /// Tags 1 to 4 map to their own texts; tag 0 and any other tag map to "WorkspaceModule".
         /// </summary>
         internal static string discoveryKind(WorkspaceDiscovery d) {
            switch (d.Tag) {
                case 1:
                    return "PackageModule";
                case 2:
                    return "ModuleDiscoveryCompleted";
                case 3:
                    return "ModuleResolutionCompleted";
                case 4:
                    return "Stopped";
                default:
                    return "WorkspaceModule";
            }
        }
        /// <summary>
        /// One workspace discovery entry: its position, kind text, descriptor and file path key.
        /// Comparison is by ordinal first, so records sort by position before any text.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DiscoveryNodeRecord : IEquatable<DiscoveryNodeRecord>, System.Collections.IStructuralEquatable, IComparable<DiscoveryNodeRecord>, IComparable, System.Collections.IStructuralComparable {
            
            /// <summary>
            /// The index passed to NodeRecordBuilder.Invoke; it is the primary comparison key, but
            /// it is not among the sort keys that builder returns.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int ordinal;
            
            /// <summary>
            /// Kind text supplied by the caller in the input tuple.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string kind;
            
            /// <summary>
            /// Taken from WorkspaceDiscovery.Descriptor.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string descriptor;
            
            /// <summary>
            /// Kept as given, so it can be null; the tuple and sort keys built by NodeTupleBuilder
            /// and NodeRecordBuilder substitute "" for null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly string filePathKey;
            /// <summary>
            /// JSON names and order 0 to 3 follow the constructor's parameter order.
            /// </summary>
            [JsonPropertyName("ordinal")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Ordinal {
                [DebuggerNonUserCode]
                get {
                    return this.ordinal;
                }
            }
            
            
            [JsonPropertyName("kind")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Kind {
                [DebuggerNonUserCode]
                get {
                    return this.kind;
                }
            }
            
            
            [JsonPropertyName("descriptor")]
            [JsonPropertyOrder(2)]
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Descriptor {
                [DebuggerNonUserCode]
                get {
                    return this.descriptor;
                }
            }
            
            
            [JsonPropertyName("filePathKey")]
            [JsonPropertyOrder(3)]
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string FilePathKey {
                [DebuggerNonUserCode]
                get {
                    return this.filePathKey;
                }
            }
            /// <summary>
            /// DynamicDependency keeps the fields and properties of this record when trimming, for
            /// reflection-based serialization.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiscoveryNodeRecord))]
            public DiscoveryNodeRecord(int ordinal, string kind, string descriptor, string filePathKey) {
                this.ordinal = ordinal;
                this.kind = kind;
                this.descriptor = descriptor;
                this.filePathKey = filePathKey;
            }
            /// <summary>
            /// F# "%+A" structured formatting, printing the record with its field names.
            /// </summary>
            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<DiscoveryNodeRecord, string>, Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Orders by ordinal, then kind, descriptor and file path key ordinally. For example,
            /// ordinal 2 sorts before ordinal 10 whatever the texts, and equal ordinals fall back
            /// to kind. A null argument returns 1.
            /// </summary>
            public int CompareTo(DiscoveryNodeRecord obj) {
                if (this != null) {
                    if (obj != null) {
                        int num;
                        int num2 = this.ordinal;
                        int num3 = obj.ordinal;
                        // Gives -1, 0 or 1 from two comparisons instead of subtracting, so extreme
                        // values such as int.MinValue against 1 cannot overflow; 3 against 7 gives
                        // 0 - 1 = -1.
                        num = (((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0));
                        if (num < 0) {
                            return num;
                        }
                        if (num > 0) {
                            return num;
                        }
                        int num4 = string.CompareOrdinal(this.kind, obj.kind);
                        if (num4 < 0) {
                            return num4;
                        }
                        if (num4 > 0) {
                            return num4;
                        }
                        int num5 = string.CompareOrdinal(this.descriptor, obj.descriptor);
                        if (num5 < 0) {
                            return num5;
                        }
                        if (num5 > 0) {
                            return num5;
                        }
                        return string.CompareOrdinal(this.filePathKey, obj.filePathKey);
                    }
                    return 1;
                }
                if (obj != null) {
                    return -1;
                }
                return 0;
            }
            /// <summary>
            /// A non-record argument makes the cast throw InvalidCastException; null yields 1.
            /// </summary>
            public int CompareTo(object obj) {
                return this.CompareTo((DiscoveryNodeRecord)obj);
            }
            /// <summary>
            /// Same order as the typed overload, repeated inline.
            /// </summary>
            public int CompareTo(object obj, IComparer comp) {
                DiscoveryNodeRecord discoveryNodeRecord = (DiscoveryNodeRecord)obj;
                if (this != null) {
                    if ((DiscoveryNodeRecord)obj != null) {
                        int num;
                        int num2 = this.ordinal;
                        int num3 = discoveryNodeRecord.ordinal;
                        num = (((num2 > num3) ? 1 : 0) - ((num2 < num3) ? 1 : 0));
                        if (num < 0) {
                            return num;
                        }
                        if (num > 0) {
                            return num;
                        }
                        int num4 = string.CompareOrdinal(this.kind, discoveryNodeRecord.kind);
                        if (num4 < 0) {
                            return num4;
                        }
                        if (num4 > 0) {
                            return num4;
                        }
                        int num5 = string.CompareOrdinal(this.descriptor, discoveryNodeRecord.descriptor);
                        if (num5 < 0) {
                            return num5;
                        }
                        if (num5 > 0) {
                            return num5;
                        }
                        return string.CompareOrdinal(this.filePathKey, discoveryNodeRecord.filePathKey);
                    }
                    return 1;
                }
                if ((DiscoveryNodeRecord)obj != null) {
                    return -1;
                }
                return 0;
            }
            /// <summary>
            /// Mixes filePathKey, descriptor and kind, then ordinal, with the same step used by
            /// ModuleRecordHash: the constant plus the field hash plus num shifted left by 6 and
            /// right by 2. Null strings contribute 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    int num2 = -1640531527;
                    string b = this.filePathKey;
                    int num3;
                    if (b == null) {
                        num3 = 0;
                    }
                    else {
                        num3 = ((object)b).GetHashCode();
                    }
                    num = num2 + (num3 + ((num << 6) + (num >> 2)));
                    int num4 = -1640531527;
                    b = this.descriptor;
                    int num5;
                    if (b == null) {
                        num5 = 0;
                    }
                    else {
                        num5 = ((object)b).GetHashCode();
                    }
                    num = num4 + (num5 + ((num << 6) + (num >> 2)));
                    int num6 = -1640531527;
                    b = this.kind;
                    int num7;
                    if (b == null) {
                        num7 = 0;
                    }
                    else {
                        num7 = ((object)b).GetHashCode();
                    }
                    num = num6 + (num7 + ((num << 6) + (num >> 2)));
                    // The ordinal is added as its raw int value instead of a hash.
                    num = -1640531527 + (this.ordinal + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Checks ordinal, kind, descriptor and path key in turn, with ordinal string equality
            /// that treats two nulls as equal.
            /// </summary>
            public bool Equals(DiscoveryNodeRecord obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        if (this.ordinal == obj.ordinal) {
                            if (string.Equals(this.kind, obj.kind)) {
                                if (string.Equals(this.descriptor, obj.descriptor)) {
                                    return string.Equals(this.filePathKey, obj.filePathKey);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }
            /// <summary>
            /// Null or non-record arguments give false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) {
                DiscoveryNodeRecord b = this;
                DiscoveryNodeRecord a = obj as DiscoveryNodeRecord;
                if (a != null) {
                    return b.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Same four checks as the comparer overload.
            /// </summary>
            public bool Equals(DiscoveryNodeRecord obj) {
                if (this != null) {
                    if (obj != null) {
                        if (this.ordinal == obj.ordinal) {
                            if (string.Equals(this.kind, obj.kind)) {
                                if (string.Equals(this.descriptor, obj.descriptor)) {
                                    return string.Equals(this.filePathKey, obj.filePathKey);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return !(obj != null);
            }
            /// <summary>
            /// Non-record or null arguments give false; otherwise defers to the typed Equals.
            /// </summary>
            public sealed override bool Equals(object obj) {
                DiscoveryNodeRecord a = obj as DiscoveryNodeRecord;
                if (a != null) {
                    return this.Equals(a);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Carries the per-stream results; it implements equality and hashing only, not comparison.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class DiscoveryDumpResult : IEquatable<DiscoveryDumpResult>, System.Collections.IStructuralEquatable {
            
            /// <summary>
            /// Maps each stream name to its (int, string) pair, as returned by producers such as
            /// dumpDiscoveryModules.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly IReadOnlyDictionary<string, ValueTuple<int, string>> streams;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public IReadOnlyDictionary<string, ValueTuple<int, string>> Streams {
                [DebuggerNonUserCode]
                get {
                    return this.streams;
                }
            }
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(DiscoveryDumpResult))]
            public DiscoveryDumpResult(IReadOnlyDictionary<string, ValueTuple<int, string>> streams) {
                this.streams = streams;
            }
            /// <summary>
            /// F# "%+A" structured formatting of the record.
            /// </summary>
            public override string ToString() {
                return PrintFormatToString(new PrintfFormat<FSharpFunc<DiscoveryDumpResult, string>, Microsoft.FSharp.Core.Unit, string, string>("%+A")).Invoke(this);
            }
            /// <summary>
            /// Hashes the dictionary with F#'s generic hash helper using the supplied comparer,
            /// then applies the single mixing step.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this != null) {
                    int num = 0;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, this.streams) + ((num << 6) + (num >> 2)));
                    return num;
                }
                return 0;
            }
            public sealed override int GetHashCode() {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Compares the two dictionaries with F#'s generic equality helper, passing the
            /// supplied comparer through.
            /// </summary>
            public bool Equals(DiscoveryDumpResult obj, IEqualityComparer comp) {
                if (this != null) {
                    if (obj != null) {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.streams, obj.streams);
                    }
                    return false;
                }
                return !(obj != null);
            }
            public bool Equals(object obj, IEqualityComparer comp) {
                DiscoveryDumpResult a = obj as DiscoveryDumpResult;
                if (a != null) {
                    return this.Equals(a, comp);
                }
                return false;
            }
            /// <summary>
            /// Uses F#'s ER-mode generic equality on the two dictionaries.
            /// </summary>
            public bool Equals(DiscoveryDumpResult obj) {
                if (this != null) {
                    if (obj != null) {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(this.streams, obj.streams);
                    }
                    return false;
                }
                return !(obj != null);
            }
            /// <summary>
            /// Null or non-record arguments give false.
            /// </summary>
            public sealed override bool Equals(object obj) {
                DiscoveryDumpResult a = obj as DiscoveryDumpResult;
                if (a != null) {
                    return this.Equals(a);
                }
                return false;
            }
        }
        
        /// <summary>
        /// Stateless F# function object that turns one DiscoveryModules entry into a record plus
        /// its sort keys; a single shared Instance is passed to SeqModule.Map.
        /// </summary>
        [Serializable]
        internal sealed class ModuleRecordMapper : FSharpFunc<KeyValuePair<ModuleRef, RequiredModuleStatus>, Tuple<DiscoveryModuleRecord, string[]>> {

            [DebuggerNonUserCode]
            internal ModuleRecordMapper() {
            }
            
            /// <summary>
            /// For an unresolved Application entry this yields the record ("Application",
            /// "Application", null, propagated flag, false, null, null, null) with sort keys
            /// ["Application", "Application"].
            /// </summary>
            public override Tuple<DiscoveryModuleRecord, string[]> Invoke(KeyValuePair<ModuleRef, RequiredModuleStatus> kvp)
            {
                // The locals are not in tuple order: item holds the value (Item2), item2 the key
                // (Item3) and item3 the kind (Item1); the constructor below receives them as kind,
                // value, key.
                Tuple<string, string, string> tuple = DiscoveryStreams.moduleRefKindAndValue(kvp.Key);
                string item = tuple.Item2;
                string item2 = tuple.Item3;
                string item3 = tuple.Item1;
                RequiredModuleStatus value = kvp.Value;
                bool flag;
                FSharpValueOption<ResolvedModule> resolution = value.Resolution;
                // Tag 1 is ValueSome, so the flag is true exactly when a resolution exists.
                flag = resolution.Tag == 1;
                string resolvedModuleKey;
                string resolvedVersion;
                string resolvedSource;
                FSharpValueOption<ResolvedModule> resolution2 = value.Resolution;
                // Tag 0 is ValueNone; all three resolved fields stay null, matching a false
                // isResolved.
                if (resolution2.Tag == 0) {
                    resolvedModuleKey = null;
                    resolvedVersion = null;
                    resolvedSource = null;
                }
                else {
                    ResolvedModule item4 = resolution2.Item;
                    Guid moduleGuid = item4.Module.Id;
                    // Composes the resolved key from the module GUID the same way
                    // moduleRefKindAndValue does for the reference key, so matching GUIDs give
                    // matching keys.
                    Identity.ModuleKey moduleKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(moduleGuid.ToString()));
                    Identity.KeyHex item5 = moduleKey.item;
                    resolvedModuleKey = item5.item;
                    resolvedVersion = ((object)item4.Version).ToString();
                    resolvedSource = DiscoveryStreams.moduleSourceText(item4.Source);
                }
                // The sort keys are kind then value, in the order of the field names
                // dumpDiscoveryModules passes to writeStream; the ref key and resolution fields
                // are not included.
                return new Tuple<DiscoveryModuleRecord, string[]>(new DiscoveryModuleRecord(item3, item, item2, value.IsPropagatedDependency, flag, resolvedModuleKey, resolvedVersion, resolvedSource), new string[] {
                    item3,
                    item
                });
            }
            internal static readonly ModuleRecordMapper Instance = new ModuleRecordMapper();
        }
        
        /// <summary>
        /// Stateless function object turning a (discovery, kind, path key) tuple into a (kind,
        /// descriptor, path key) triple; Instance is the shared copy.
        /// </summary>
        [Serializable]
        internal sealed class NodeTupleBuilder : FSharpFunc<ValueTuple<WorkspaceDiscovery, string, string>, Tuple<string, string, string>> {

            [DebuggerNonUserCode]
            internal NodeTupleBuilder() {
            }
            
            public override Tuple<string, string, string> Invoke(ValueTuple<WorkspaceDiscovery, string, string> _arg1)
            {
                string kind = _arg1.Item2;
                string filePathKey = _arg1.Item3;
                WorkspaceDiscovery discovery = _arg1.Item1;
                string descriptor = discovery.Descriptor;
                // A null path key becomes "", so the triple never carries null in that slot.
                return new Tuple<string, string, string>(kind, descriptor, filePathKey == null ? "" : filePathKey);
            }
            internal static readonly NodeTupleBuilder Instance = new NodeTupleBuilder();
        }
        
        /// <summary>
        /// Two-argument function object built on OptimizedClosures, so the index and the element
        /// arrive in a single Invoke call; the index becomes the record's ordinal.
        /// </summary>
        [Serializable]
        internal sealed class NodeRecordBuilder : OptimizedClosures.FSharpFunc<int, ValueTuple<WorkspaceDiscovery, string, string>, Tuple<DiscoveryNodeRecord, string[]>> {

            [DebuggerNonUserCode]
            internal NodeRecordBuilder() {
            }
            
            public override Tuple<DiscoveryNodeRecord, string[]> Invoke(int i, ValueTuple<WorkspaceDiscovery, string, string> _arg2)
            {
                string kind = _arg2.Item2;
                string filePathKey = _arg2.Item3;
                WorkspaceDiscovery discovery = _arg2.Item1;
                // The record keeps a null file path key as it is, unlike the sort keys below.
                DiscoveryNodeRecord record = new DiscoveryNodeRecord(i, kind, discovery.Descriptor, filePathKey);
                // Sort keys are kind, descriptor and path key, with "" for a null path; the
                // ordinal is left out. Input (d, "WorkspaceModule", null) at index 3 gives a
                // record with ordinal 3 and null path, and keys ["WorkspaceModule", d.Descriptor,
                // ""].
                string[] sortKeys = new string[] {
                    kind,
                    discovery.Descriptor,
                    filePathKey == null ? "" : filePathKey
                };
                return new Tuple<DiscoveryNodeRecord, string[]>(record, sortKeys);
            }
            /// <summary>
            /// Shared copy of this stateless builder.
            /// </summary>
            internal static readonly NodeRecordBuilder Instance = new NodeRecordBuilder();
        }
    }
}
