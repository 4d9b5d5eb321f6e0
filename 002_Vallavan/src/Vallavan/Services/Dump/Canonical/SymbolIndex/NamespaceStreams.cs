/*
 * Builds three row streams from a workspace's namespace index: one row per namespace with its
 * parent, flags, depth and counts, and two link streams that pair a namespace key with the key of
 * each of its objects or modules. Each dump method reads ctx.index.Data.Namespaces and turns it
 * into a lazy sequence of rows. Each row pairs a record with a string array of key values that
 * lines up with the key column names passed to writeStream, along with the stream path. The three
 * record classes give their fields JSON names and order, and define ordinal field-by-field
 * equality, hashing and ordering; the node record hands most of that to static helpers at the end
 * of the class. Namespace keys always go through Identity.composeNamespaceKey over
 * Producer.canonicalNamespace, so a parent key and a link-row key match the namespaceKey of the
 * node row for the same namespace.
 */
using System;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex
{
    /// <summary>
    /// Namespace-index stream writer. Three SEPARATE streams for the three descendant
    /// shapes:
    /// - namespaces_nodes: one row per namespace
    /// - namespaces_objects: many rows per namespace (one per immediate object
    ///   declared in that namespace)
    /// - namespaces_modules: many rows per namespace (one per immediate module
    ///   declared in that namespace)
    /// </summary>
    public static partial class NamespaceStreams
    {
        // ===== Record types (per-stream, no shared base) =====

        [Serializable]
        public sealed class NamespaceNodeRecord : IEquatable<NamespaceNodeRecord>, IStructuralEquatable, IComparable<NamespaceNodeRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Stores the ten values exactly as given, with no checks: parentKey may be null, for a
            /// namespace without a parent (see parentKeyOf), and the counts are taken as already
            /// computed by NamespaceNodeMapper.
            /// </summary>
            public NamespaceNodeRecord(string namespaceKey, string qualifiedNamespace, string parentKey, bool isGlobal, bool isRoot, bool isDeclared, int depth, int immediateChildCount, int moduleCount, int objectCount)
            {
                this.namespaceKey = namespaceKey;
                this.qualifiedNamespace = qualifiedNamespace;
                this.parentKey = parentKey;
                this.isGlobal = isGlobal;
                this.isRoot = isRoot;
                this.isDeclared = isDeclared;
                this.depth = depth;
                this.immediateChildCount = immediateChildCount;
                this.moduleCount = moduleCount;
                this.objectCount = objectCount;
            }
            /// <summary>
            /// The backing fields are internal so the static compare, hash and equality helpers of
            /// NamespaceStreams can read them directly; within this class only the constructor sets
            /// them.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string namespaceKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string qualifiedNamespace;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string parentKey;
            /// <summary>
            /// True when the namespace name has Length 0.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool isGlobal;
            /// <summary>
            /// True when the namespace name has Length 1, that is, a name directly under the global
            /// namespace.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool isRoot;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool isDeclared;
            /// <summary>
            /// Copied from the namespace name's Length, so the global namespace has depth 0 and a
            /// root namespace has depth 1.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int depth;
            /// <summary>
            /// Number of elements in NamespaceIndex.Children for this namespace, counted by
            /// enumerating that whole sequence.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int immediateChildCount;
            /// <summary>
            /// Size of the module set from TryGetModules, or 0 when the namespace has no module
            /// set.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int moduleCount;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int objectCount;
            /// <summary>
            /// JsonPropertyOrder numbers 0 to 9 follow the constructor's parameter order, so
            /// serialized rows list the columns in that order, starting with the key.
            /// </summary>
            [JsonPropertyName("namespaceKey")][JsonPropertyOrder(0)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public string NamespaceKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.namespaceKey; } }
            [JsonPropertyName("qualifiedNamespace")][JsonPropertyOrder(1)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public string QualifiedNamespace { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.qualifiedNamespace; } }
            [JsonPropertyName("parentKey")][JsonPropertyOrder(2)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
            public string ParentKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.parentKey; } }
            [JsonPropertyName("isGlobal")][JsonPropertyOrder(3)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
            public bool IsGlobal { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.isGlobal; } }
            [JsonPropertyName("isRoot")][JsonPropertyOrder(4)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 4)]
            public bool IsRoot { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.isRoot; } }
            [JsonPropertyName("isDeclared")][JsonPropertyOrder(5)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 5)]
            public bool IsDeclared { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.isDeclared; } }
            [JsonPropertyName("depth")][JsonPropertyOrder(6)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 6)]
            public int Depth { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.depth; } }
            [JsonPropertyName("immediateChildCount")][JsonPropertyOrder(7)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 7)]
            public int ImmediateChildCount { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.immediateChildCount; } }
            [JsonPropertyName("moduleCount")][JsonPropertyOrder(8)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 8)]
            public int ModuleCount { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.moduleCount; } }
            [JsonPropertyName("objectCount")][JsonPropertyOrder(9)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 9)]
            public int ObjectCount { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.objectCount; } }
            /// <summary>
            /// Lists every field, in constructor order; a null parentKey prints as an empty slot
            /// after "ParentKey =".
            /// </summary>
            public override string ToString()
            {
                return $"NamespaceNodeRecord {{ NamespaceKey = {this.NamespaceKey}, QualifiedNamespace = {this.QualifiedNamespace}, ParentKey = {this.ParentKey}, IsGlobal = {this.IsGlobal}, IsRoot = {this.IsRoot}, IsDeclared = {this.IsDeclared}, Depth = {this.Depth}, ImmediateChildCount = {this.ImmediateChildCount}, ModuleCount = {this.ModuleCount}, ObjectCount = {this.ObjectCount} }}";
            }
            /// <summary>
            /// Orders first by namespaceKey, then by qualifiedNamespace, both ordinally (by char
            /// code, not by culture), and hands ties to CompareNodeParentAndFlags. For example,
            /// keys "a" and "b" give a negative result before any other field is read. A null
            /// argument returns 1, so any record sorts after null.
            /// </summary>
            public int CompareTo(NamespaceNodeRecord obj)
            {
                if (obj != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, obj.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    c = String.CompareOrdinal(this.qualifiedNamespace, obj.qualifiedNamespace);
                    if (c != 0)
                    {
                        return c;
                    }
                    return NamespaceStreams.CompareNodeParentAndFlags(this, obj, null);
                }
                else
                {
                    return 1;
                }
            }
            /// <summary>
            /// Casts without a type check, so an object of another type throws
            /// InvalidCastException, while null passes through and yields 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                return CompareTo((NamespaceNodeRecord)obj);
            }
            /// <summary>
            /// The comparer argument is ignored. The result matches the typed CompareTo up to the
            /// counts step, but the tail goes to CompareNodeAfterKey instead of
            /// CompareNodeParentAndFlags.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                NamespaceNodeRecord other = (NamespaceNodeRecord)obj;
                if (other != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, other.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    int c_ = String.CompareOrdinal(this.qualifiedNamespace, other.qualifiedNamespace);
                    // Only a negative qualifiedNamespace result returns here; zero and positive
                    // results go on to CompareNodeAfterKey, which returns a positive one at once.
                    if (c_ < 0)
                    {
                        return c_;
                    }
                    return NamespaceStreams.CompareNodeAfterKey(this, other, c_, null);
                }
                else
                {
                    return 1;
                }
            }
            /// <summary>
            /// The comparer is ignored: the hash depends only on the ten fields, through
            /// ComputeNodeHash.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                return NamespaceStreams.ComputeNodeHash(this, null);
            }
            public sealed override int GetHashCode()
            {
                // Both hash overloads end in ComputeNodeHash, so records that are equal under
                // either Equals overload get the same hash.
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// The comparer is ignored. Checking namespaceKey first and then EqualsExceptKey gives
            /// the same answer as EqualsAllFields, just with the key test written inline.
            /// </summary>
            public bool Equals(NamespaceNodeRecord obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    if (String.Equals(this.namespaceKey, obj.namespaceKey))
                    {
                        return NamespaceStreams.EqualsExceptKey(this, obj, null);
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
            /// <summary>
            /// An object of another type, or null, gives false here instead of throwing, unlike the
            /// CompareTo(object) overloads.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NamespaceNodeRecord a = obj as NamespaceNodeRecord;
                if (a != null)
                {
                    return this.Equals(a, comp);
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Plain equality: every field must match, strings compared ordinally with
            /// String.Equals, where two nulls count as equal.
            /// </summary>
            public bool Equals(NamespaceNodeRecord obj)
            {
                if (obj != null)
                {
                    return NamespaceStreams.EqualsAllFields(this, obj, null);
                }
                else
                {
                    return false;
                }
            }
            public sealed override bool Equals(object obj)
            {
                NamespaceNodeRecord nTemp = obj as NamespaceNodeRecord;
                if (nTemp != null)
                {
                    return this.Equals(nTemp);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Link row tying one object key to the key of the namespace that holds it. Equality, hash
        /// and order all use just these two strings.
        /// </summary>
        [Serializable]
        public sealed class NamespaceObjectRecord : IEquatable<NamespaceObjectRecord>, IStructuralEquatable, IComparable<NamespaceObjectRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// Both keys are stored as given; NamespaceObjectSequence always passes a namespace key
            /// and a key from Producer.objectKey.
            /// </summary>
            public NamespaceObjectRecord(string namespaceKey, string objectKey)
            {
                this.namespaceKey = namespaceKey;
                this.objectKey = objectKey;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string namespaceKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string objectKey;
            [JsonPropertyName("namespaceKey")][JsonPropertyOrder(0)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public string NamespaceKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.namespaceKey; } }
            [JsonPropertyName("objectKey")][JsonPropertyOrder(1)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public string ObjectKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.objectKey; } }
            public override string ToString()
            {
                return $"NamespaceObjectRecord {{ NamespaceKey = {this.NamespaceKey}, ObjectKey = {this.ObjectKey} }}";
            }
            /// <summary>
            /// Sorts by namespaceKey, then objectKey, both ordinally, so the rows of one namespace
            /// sort together; a null argument returns 1.
            /// </summary>
            public int CompareTo(NamespaceObjectRecord obj)
            {
                if (obj != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, obj.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    return String.CompareOrdinal(this.objectKey, obj.objectKey);
                }
                else
                {
                    return 1;
                }
            }
            public int CompareTo(object obj)
            {
                return CompareTo((NamespaceObjectRecord)obj);
            }
            /// <summary>
            /// Same ordering as the typed CompareTo; the comparer argument is not used.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                NamespaceObjectRecord other = (NamespaceObjectRecord)obj;
                if (other != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, other.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    return String.CompareOrdinal(this.objectKey, other.objectKey);
                }
                else
                {
                    return 1;
                }
            }
            /// <summary>
            /// Folds objectKey first and namespaceKey second into a running hash; a null string
            /// adds 0, which matches String.Equals treating two nulls as equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                // With hash starting at 0, the shift term is 0, so this step gives -1640531527
                // plus the objectKey hash; the next step mixes that result in through its shifts.
                hash = -1640531527 + ((this.objectKey == null ? 0 : this.objectKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((this.namespaceKey == null ? 0 : this.namespaceKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// The comparer is ignored; this gives the same result as
            /// Equals(NamespaceObjectRecord).
            /// </summary>
            public bool Equals(NamespaceObjectRecord obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    if (String.Equals(this.namespaceKey, obj.namespaceKey))
                    {
                        return String.Equals(this.objectKey, obj.objectKey);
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
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NamespaceObjectRecord a = obj as NamespaceObjectRecord;
                if (a != null)
                {
                    return this.Equals(a, comp);
                }
                else
                {
                    return false;
                }
            }
            public bool Equals(NamespaceObjectRecord obj)
            {
                if (obj != null)
                {
                    if (String.Equals(this.namespaceKey, obj.namespaceKey))
                    {
                        return String.Equals(this.objectKey, obj.objectKey);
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
            public sealed override bool Equals(object obj)
            {
                NamespaceObjectRecord nTemp = obj as NamespaceObjectRecord;
                if (nTemp != null)
                {
                    return this.Equals(nTemp);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Link row tying one module key to the key of the namespace that lists it, shaped like
        /// NamespaceObjectRecord with moduleKey in place of objectKey.
        /// </summary>
        [Serializable]
        public sealed class NamespaceModuleRecord : IEquatable<NamespaceModuleRecord>, IStructuralEquatable, IComparable<NamespaceModuleRecord>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// NamespaceModuleSequence builds moduleKey from a module Guid through
            /// Normalization.canonicalModuleGuid and Identity.composeModuleKey.
            /// </summary>
            public NamespaceModuleRecord(string namespaceKey, string moduleKey)
            {
                this.namespaceKey = namespaceKey;
                this.moduleKey = moduleKey;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string namespaceKey;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string moduleKey;
            [JsonPropertyName("namespaceKey")][JsonPropertyOrder(0)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public string NamespaceKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.namespaceKey; } }
            [JsonPropertyName("moduleKey")][JsonPropertyOrder(1)]
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
            public string ModuleKey { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.moduleKey; } }
            public override string ToString()
            {
                return $"NamespaceModuleRecord {{ NamespaceKey = {this.NamespaceKey}, ModuleKey = {this.ModuleKey} }}";
            }
            /// <summary>
            /// Sorts by namespaceKey, then moduleKey, both ordinally; a null argument returns 1.
            /// </summary>
            public int CompareTo(NamespaceModuleRecord obj)
            {
                if (obj != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, obj.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    return String.CompareOrdinal(this.moduleKey, obj.moduleKey);
                }
                else
                {
                    return 1;
                }
            }
            public int CompareTo(object obj)
            {
                return CompareTo((NamespaceModuleRecord)obj);
            }
            public int CompareTo(object obj, IComparer comp)
            {
                NamespaceModuleRecord other = (NamespaceModuleRecord)obj;
                if (other != null)
                {
                    int c = String.CompareOrdinal(this.namespaceKey, other.namespaceKey);
                    if (c != 0)
                    {
                        return c;
                    }
                    return String.CompareOrdinal(this.moduleKey, other.moduleKey);
                }
                else
                {
                    return 1;
                }
            }
            /// <summary>
            /// Same fold as the object record: moduleKey goes in first, namespaceKey last, and a
            /// null string adds 0.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + ((this.moduleKey == null ? 0 : this.moduleKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                hash = -1640531527 + ((this.namespaceKey == null ? 0 : this.namespaceKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// The comparer is ignored; both keys must match under ordinal String.Equals.
            /// </summary>
            public bool Equals(NamespaceModuleRecord obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    if (String.Equals(this.namespaceKey, obj.namespaceKey))
                    {
                        return String.Equals(this.moduleKey, obj.moduleKey);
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
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NamespaceModuleRecord a = obj as NamespaceModuleRecord;
                if (a != null)
                {
                    return this.Equals(a, comp);
                }
                else
                {
                    return false;
                }
            }
            public bool Equals(NamespaceModuleRecord obj)
            {
                if (obj != null)
                {
                    if (String.Equals(this.namespaceKey, obj.namespaceKey))
                    {
                        return String.Equals(this.moduleKey, obj.moduleKey);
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
            public sealed override bool Equals(object obj)
            {
                NamespaceModuleRecord nTemp = obj as NamespaceModuleRecord;
                if (nTemp != null)
                {
                    return this.Equals(nTemp);
                }
                else
                {
                    return false;
                }
            }
        }

        // ===== Result type =====

        [Serializable]
        public sealed class NamespacesDumpResult : IEquatable<NamespacesDumpResult>, IStructuralEquatable
        {
            /// <summary>
            /// Keeps the dictionary reference it is given; the values have the same (int, string)
            /// shape that each dump method returns.
            /// </summary>
            public NamespacesDumpResult(IReadOnlyDictionary<string, ValueTuple<int, string>> streams)
            {
                this.streams = streams;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IReadOnlyDictionary<string, ValueTuple<int, string>> streams;
            [CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
            public IReadOnlyDictionary<string, ValueTuple<int, string>> Streams { [global::System.Diagnostics.DebuggerNonUserCode] get { return this.streams; } }
            public override string ToString()
            {
                return $"NamespacesDumpResult {{ Streams = {this.Streams} }}";
            }
            /// <summary>
            /// Unlike the row records, this passes the comparer on to F# generic hashing of the
            /// dictionary.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                int hash = 0;
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, this.streams) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// With a comparer, equality of the two dictionaries goes through F# generic equality
            /// using that comparer.
            /// </summary>
            public bool Equals(NamespacesDumpResult obj, IEqualityComparer comp)
            {
                if (obj != null)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(comp, this.streams, obj.streams);
                }
                else
                {
                    return false;
                }
            }
            public bool Equals(object obj, IEqualityComparer comp)
            {
                NamespacesDumpResult a = obj as NamespacesDumpResult;
                if (a != null)
                {
                    return this.Equals(a, comp);
                }
                else
                {
                    return false;
                }
            }
            /// <summary>
            /// Without a comparer, this uses F#'s equivalence-relation generic equality on the
            /// dictionaries.
            /// </summary>
            public bool Equals(NamespacesDumpResult obj)
            {
                if (obj != null)
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IReadOnlyDictionary<string, ValueTuple<int, string>>>(this.streams, obj.streams);
                }
                else
                {
                    return false;
                }
            }
            public sealed override bool Equals(object obj)
            {
                NamespacesDumpResult objTemp = obj as NamespacesDumpResult;
                if (objTemp != null)
                {
                    return this.Equals(objTemp);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Shared tail of the typed node ordering once both keys are tied: parentKey is compared
        /// ordinally (a null parentKey sorts before any string), then isGlobal, isRoot and
        /// isDeclared, then CompareNodeCounts.
        /// </summary>
        internal static int CompareNodeParentAndFlags(NamespaceNodeRecord self, NamespaceNodeRecord other, Unit unitVar)
        {
            int c = String.CompareOrdinal(self.parentKey, other.parentKey);
            if (c != 0)
            {
                return c;
            }
            // Each flag becomes 0 or 1 and the two values are subtracted, so false sorts before
            // true: false against true gives 0 - 1 = -1.
            c = (self.isGlobal ? 1 : 0) - (other.isGlobal ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            c = (self.isRoot ? 1 : 0) - (other.isRoot ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            c = (self.isDeclared ? 1 : 0) - (other.isDeclared ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            return CompareNodeCounts(self, other, null);
        }

        /// <summary>
        /// Tail of the structural CompareTo. qualifiedComparison is the ordinal qualifiedNamespace
        /// result, never negative here because the caller already returned negatives; a positive
        /// value is passed back, and zero continues through the same checks as
        /// CompareNodeParentAndFlags.
        /// </summary>
        internal static int CompareNodeAfterKey(NamespaceNodeRecord self, NamespaceNodeRecord other, int qualifiedComparison, Unit unitVar)
        {
            if (qualifiedComparison > 0)
            {
                return qualifiedComparison;
            }
            int c = String.CompareOrdinal(self.parentKey, other.parentKey);
            if (c != 0)
            {
                return c;
            }
            c = (self.isGlobal ? 1 : 0) - (other.isGlobal ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            c = (self.isRoot ? 1 : 0) - (other.isRoot ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            c = (self.isDeclared ? 1 : 0) - (other.isDeclared ? 1 : 0);
            if (c != 0)
            {
                return c;
            }
            // Ends in CompareNodeCountsStructural, where the typed path ends in CompareNodeCounts.
            return CompareNodeCountsStructural(self, other, null);
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, objectCount first and namespaceKey last,
        /// each step adding the constant, the field's value and two shifted copies of the running
        /// hash.
        /// </summary>
        internal static int ComputeNodeHash(NamespaceNodeRecord self, Unit unitVar)
        {
            int hash = 0;
            // Example: for objectCount 3, starting at 0, this gives -1640531527 + 3 = -1640531524,
            // which the next step shifts and mixes with moduleCount.
            hash = -1640531527 + (self.objectCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (self.moduleCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (self.immediateChildCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (self.depth + ((hash << 6) + (hash >> 2)));
            // Booleans go in as 0 or 1 and a null string as 0, matching how the comparison helpers
            // and String.Equals treat these values.
            hash = -1640531527 + ((self.isDeclared ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((self.isRoot ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((self.isGlobal ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((self.parentKey == null ? 0 : self.parentKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((self.qualifiedNamespace == null ? 0 : self.qualifiedNamespace.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + ((self.namespaceKey == null ? 0 : self.namespaceKey.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Compares every field except namespaceKey and stops at the first difference. Strings are
        /// compared with ordinal String.Equals and other fields by value.
        /// </summary>
        internal static bool EqualsExceptKey(NamespaceNodeRecord self, NamespaceNodeRecord other, Unit unitVar)
        {
            return String.Equals(self.qualifiedNamespace, other.qualifiedNamespace)
                && String.Equals(self.parentKey, other.parentKey)
                && self.isGlobal == other.isGlobal
                && self.isRoot == other.isRoot
                && self.isDeclared == other.isDeclared
                && self.depth == other.depth
                && self.immediateChildCount == other.immediateChildCount
                && self.moduleCount == other.moduleCount
                && self.objectCount == other.objectCount;
        }

        /// <summary>
        /// Compares the key first, so records with different keys are told apart before the other
        /// nine fields are read.
        /// </summary>
        internal static bool EqualsAllFields(NamespaceNodeRecord self, NamespaceNodeRecord other, Unit unitVar)
        {
            return String.Equals(self.namespaceKey, other.namespaceKey)
                && EqualsExceptKey(self, other, null);
        }

        /// <summary>
        /// Gives the key of a namespace's parent, or null when TryParent has none. Because it
        /// composes the key the same way NamespaceNodeMapper does, a child's parentKey equals the
        /// namespaceKey of its parent's row.
        /// </summary>
        internal static string parentKeyOf(NamespaceName ns)
        {
            FSharpValueOption<NamespaceName> parent = ns.TryParent;
            // A namespace without a parent gets a null parentKey rather than an empty string.
            if (parent.IsNone)
            {
                return null;
            }
            else
            {
                NamespaceName p = parent.Item;
                return Identity.composeNamespaceKey(Producer.canonicalNamespace(p)).item.item;
            }
        }

        internal static ValueTuple<int, string> dumpNamespaceNodes(Producer.WorkspaceContext ctx)
        {
            NamespaceSymbolIndex nss = ctx.index.Data.Namespaces;
            // The rows are lazy: NamespaceNodeMapper runs once for each element of nss.all, only
            // when writeStream enumerates the sequence.
            IEnumerable<Tuple<NamespaceNodeRecord, string[]>> rows = SeqModule.Map<NamespaceName, Tuple<NamespaceNodeRecord, string[]>>(new NamespaceNodeMapper(nss), nss.all);
            // The single key column name matches the one-element key array each mapped row
            // carries.
            return writeStream<NamespaceNodeRecord>(ctx, "symbolIndex/namespaces/namespaces_nodes", new string[] { "namespaceKey" }, rows);
        }

        /// <summary>
        /// F# function object that holds the namespace index and turns one namespace name into a
        /// node row together with its key array.
        /// </summary>
        [Serializable]
        internal sealed class NamespaceNodeMapper : FSharpFunc<NamespaceName, Tuple<NamespaceNodeRecord, string[]>>
        {
            public NamespaceSymbolIndex NamespaceIndex;
            [DebuggerNonUserCode]
            internal NamespaceNodeMapper(NamespaceSymbolIndex nss)
            {
                this.NamespaceIndex = nss;
            }
            /// <summary>
            /// Gathers, for one namespace, its key, child count, module and object counts,
            /// canonical name, parent key and flags. Example: a name of Length 2 gets depth 2 with
            /// isGlobal and isRoot both false.
            /// </summary>
            public override Tuple<NamespaceNodeRecord, string[]> Invoke(NamespaceName ns)
            {
                string k = Identity.composeNamespaceKey(Producer.canonicalNamespace(ns)).item.item;
                // Counts by walking the Children sequence, so the cost grows with the number of
                // children.
                int immediateChildCount = SeqModule.Length<NamespaceName>(NamespaceIndex.Children(ns));
                FSharpValueOption<FrozenSet<Guid>> mods = NamespaceIndex.TryGetModules(ns);
                // A namespace with no module set counts 0 modules instead of failing on Item.
                int moduleCount = mods.IsNone ? 0 : mods.Item.Count;
                int objectCount = NamespaceIndex.Objects(ns).Count;
                string qualified = Producer.canonicalNamespace(ns);
                string parent = parentKeyOf(ns);
                bool isGlobal = ns.Length == 0;
                bool isRoot = ns.Length == 1;
                // A namespace found in the index but not in its declared set gets isDeclared
                // false.
                bool isDeclared = NamespaceIndex.declared.Contains(ns);
                // The key array holds just k, the same value as the record's namespaceKey,
                // matching the key column name passed by dumpNamespaceNodes.
                return new Tuple<NamespaceNodeRecord, string[]>(new NamespaceNodeRecord(k, qualified, parent, isGlobal, isRoot, isDeclared, ns.Length, immediateChildCount, moduleCount, objectCount), new string[] { k });
            }
        }

        internal static ValueTuple<int, string> dumpNamespaceObjects(Producer.WorkspaceContext ctx)
        {
            NamespaceSymbolIndex nss = ctx.index.Data.Namespaces;
            // The rows come from an iterator, so object keys are resolved through ctx only while
            // writeStream enumerates them.
            IEnumerable<Tuple<NamespaceObjectRecord, string[]>> rows = NamespaceObjectSequence(ctx, nss);
            // Two key columns; each row's key array lists the namespace key and then the object
            // key, in that order.
            return writeStream<NamespaceObjectRecord>(ctx, "symbolIndex/namespaces/namespaces_objects", new string[] { "namespaceKey", "objectKey" }, rows);
        }

        /// <summary>
        /// Yields one row per object: first the global objects under the global namespace key, then
        /// the objects of each declared namespace of Length greater than 0.
        /// </summary>
        private static IEnumerable<Tuple<NamespaceObjectRecord, string[]>> NamespaceObjectSequence(Producer.WorkspaceContext ctx, NamespaceSymbolIndex namespaceIndex)
        {
            // Computed once and used for every global object row.
            string globalKey = Identity.composeNamespaceKey(Producer.canonicalNamespace(NamespaceName.Global)).item.item;
            foreach (int objectIndex in (IEnumerable<int>)namespaceIndex.globalObjects)
            {
                // The object index becomes a key through Producer.objectKey, which needs ctx; that
                // is why ctx is passed into this sequence.
                string oKey = Producer.objectKey(ctx, objectIndex).item.item;
                yield return new Tuple<NamespaceObjectRecord, string[]>(new NamespaceObjectRecord(globalKey, oKey), new string[] { globalKey, oKey });
            }
            // Walks the declared set, not every namespace; skipping Length 0 keeps a declared
            // global namespace from adding a second run of rows after the globalObjects loop.
            foreach (NamespaceName ns in (IEnumerable<NamespaceName>)namespaceIndex.declared)
            {
                if (ns.Length == 0)
                {
                    continue;
                }
                // The namespace key is composed once per namespace and shared by all of its object
                // rows.
                string nsKey = Identity.composeNamespaceKey(Producer.canonicalNamespace(ns)).item.item;
                foreach (int objectIndex in (IEnumerable<int>)namespaceIndex.Objects(ns))
                {
                    string oKey = Producer.objectKey(ctx, objectIndex).item.item;
                    yield return new Tuple<NamespaceObjectRecord, string[]>(new NamespaceObjectRecord(nsKey, oKey), new string[] { nsKey, oKey });
                }
            }
        }

        /// <summary>
        /// Unlike the objects stream, module keys come straight from Guids, so only the namespace
        /// index is needed to build the rows.
        /// </summary>
        internal static ValueTuple<int, string> dumpNamespaceModules(Producer.WorkspaceContext ctx)
        {
            NamespaceSymbolIndex nss = ctx.index.Data.Namespaces;
            IEnumerable<Tuple<NamespaceModuleRecord, string[]>> rows = NamespaceModuleSequence(nss);
            return writeStream<NamespaceModuleRecord>(ctx, "symbolIndex/namespaces/namespaces_modules", new string[] { "namespaceKey", "moduleKey" }, rows);
        }

        /// <summary>
        /// Yields one row per module: first the global modules under the global key, then each
        /// namespace of Length greater than 0 that has a module set.
        /// </summary>
        private static IEnumerable<Tuple<NamespaceModuleRecord, string[]>> NamespaceModuleSequence(NamespaceSymbolIndex namespaceIndex)
        {
            string globalKey = Identity.composeNamespaceKey(Producer.canonicalNamespace(NamespaceName.Global)).item.item;
            foreach (Guid moduleGuid in (IEnumerable<Guid>)namespaceIndex.globalModules)
            {
                // The Guid goes through its default string form, then canonicalModuleGuid, then
                // composeModuleKey, so the same Guid always gives the same key.
                string mKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(moduleGuid.ToString())).item.item;
                yield return new Tuple<NamespaceModuleRecord, string[]>(new NamespaceModuleRecord(globalKey, mKey), new string[] { globalKey, mKey });
            }
            // Walks every namespace in the index, not only declared ones as the objects sequence
            // does; so any namespace with a module set can produce rows here.
            foreach (NamespaceName ns in (IEnumerable<NamespaceName>)namespaceIndex.all)
            {
                // Skipped so the global namespace's modules come only from the globalModules loop
                // above.
                if (ns.Length == 0)
                {
                    continue;
                }
                FSharpValueOption<FrozenSet<Guid>> mods = namespaceIndex.TryGetModules(ns);
                // Namespaces without a module set produce no rows, the same case that gives
                // moduleCount 0 in the node stream.
                if (!mods.IsSome)
                {
                    continue;
                }
                string nsKey = Identity.composeNamespaceKey(Producer.canonicalNamespace(ns)).item.item;
                foreach (Guid moduleGuid in (IEnumerable<Guid>)mods.Item)
                {
                    string mKey = Identity.composeModuleKey(Normalization.canonicalModuleGuid(moduleGuid.ToString())).item.item;
                    yield return new Tuple<NamespaceModuleRecord, string[]>(new NamespaceModuleRecord(nsKey, mKey), new string[] { nsKey, mKey });
                }
            }
        }
    }
}
