/*
 * Writes NDJSON and JSON report files that describe the insights found for a chosen set of
 * workspace objects. dumpInsightsAsync returns a delayed async. When it starts, it writes the
 * sorted object list and then walks the objects one at a time: it collects each object with its
 * extensions, asks the graph service for the object's immediate insights, contextualizes the nodes
 * those insights name, and adds InsightRecords to one shared list. After the loop, FinalizeDump
 * sorts the records, splits them by insight kind into four files, and writes a summary of counts.
 * The nested function classes are chained with AsyncPrimitives.Bind so that each step starts only
 * after the previous one finishes, and they share one HashSet, one List and one counter cell
 * across all objects.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Graph.Procedural;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Frozen;
using System.Collections.Immutable;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

/// <summary>Dumps the insights of a set of workspace objects to NDJSON files.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
[RequireQualifiedAccess]
public static partial class ProceduralInsightDump
{
    /// <summary>
    /// An immutable row of eight strings: one insight found for one object. The JsonPropertyOrder
    /// values fix the key order in every serialized line, from objectName first to rimdLabel last.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InsightRecord : IEquatable<InsightRecord>, IStructuralEquatable, IComparable<InsightRecord>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These backing fields are read directly, not through the properties, by the sort key,
        /// comparison, hash and kind-filter classes further down. Renaming or retyping one means
        /// updating all of those readers as well.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string objectNameValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string objectKindValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string moduleNameValue;
        /// <summary>
        /// moduleId takes part in equality, hashing and CompareTo, but InsightRecordSortKey leaves
        /// it out. It therefore has no effect on the order of the output files.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string moduleIdValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string proceduralNameValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string insightKindValue;
        /// <summary>
        /// May be null. The serializer then drops the rimdTable key, and the sort key treats it as
        /// an empty string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string rimdTableValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string rimdLabelValue;
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("objectName")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectName {
            [DebuggerNonUserCode]
            get {
                return this.objectNameValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("objectKind")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ObjectKind {
            [DebuggerNonUserCode]
            get {
                return this.objectKindValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("moduleName")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string ModuleName {
            [DebuggerNonUserCode]
            get {
                return this.moduleNameValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("moduleId")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string ModuleId {
            [DebuggerNonUserCode]
            get {
                return this.moduleIdValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("proceduralName")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(4)]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public string ProceduralName {
            [DebuggerNonUserCode]
            get {
                return this.proceduralNameValue;
            }
        }
        /// <summary>
        /// The insightKind text decides which of the four kind files FinalizeDump places the record
        /// in. Only exact, case-sensitive matches are routed.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("insightKind")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(5)]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public string InsightKind {
            [DebuggerNonUserCode]
            get {
                return this.insightKindValue;
            }
        }
        /// <summary>
        /// WhenWritingNull removes this key from a line whose value is null, so readers of the
        /// NDJSON must treat a missing key as null.
        /// </summary>
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("rimdTable")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(6)]
        [System.Text.Json.Serialization.JsonIgnoreAttribute(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public string RimdTable {
            [DebuggerNonUserCode]
            get {
                return this.rimdTableValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("rimdLabel")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(7)]
        [System.Text.Json.Serialization.JsonIgnoreAttribute(Condition = JsonIgnoreCondition.WhenWritingNull)]
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public string RimdLabel {
            [DebuggerNonUserCode]
            get {
                return this.rimdLabelValue;
            }
        }

        /// <summary>
        /// Stores each argument as given with no checks. Null strings are therefore allowed and
        /// flow unchanged into comparison, hashing and serialization.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(InsightRecord))]
        public InsightRecord(string objectName, string objectKind, string moduleName, string moduleId, string proceduralName, string insightKind, string rimdTable, string rimdLabel)
        {
            this.objectNameValue = objectName;
            this.objectKindValue = objectKind;
            this.moduleNameValue = moduleName;
            this.moduleIdValue = moduleId;
            this.proceduralNameValue = proceduralName;
            this.insightKindValue = insightKind;
            this.rimdTableValue = rimdTable;
            this.rimdLabelValue = rimdLabel;
        }

        /// <summary>
        /// Formats with the F# %+A pattern, which prints the record structurally with its field
        /// names. It is meant for display and debugging.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InsightRecord, string>>(new PrintfFormat<FSharpFunc<InsightRecord, string>, Unit, string, string, InsightRecord>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by objectName, objectKind and moduleName here, then by moduleId, proceduralName,
        /// insightKind, rimdTable and rimdLabel in CompareInsightTail, each with
        /// String.CompareOrdinal. This differs from InsightRecordSortKey, which starts with
        /// moduleName and skips moduleId, so sorting with CompareTo would not reproduce the file
        /// order.
        /// </summary>
        public int CompareTo(ProceduralInsightDump.InsightRecord obj)
        {
            // Null sorts before any record: a record compared with null gives 1, null compared
            // with a record gives -1, and two nulls give 0.
            if (this != null)
            {
                if (obj != null)
                {
                    // String results are returned exactly as CompareOrdinal produces them, so
                    // their size is not limited to 1 or -1. Callers must test only the sign, never
                    // compare against 1 or -1.
                    int num = string.CompareOrdinal(this.objectNameValue, obj.objectNameValue);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(this.objectKindValue, obj.objectKindValue);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(this.moduleNameValue, obj.moduleNameValue);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return ProceduralInsightDump.CompareInsightTail(this, obj, null);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Casts directly. An argument of another type throws InvalidCastException, while null
        /// passes the cast and yields 1 from the typed overload.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ProceduralInsightDump.InsightRecord)obj);
        }

        /// <summary>
        /// The IStructuralComparable form ignores comp and runs the same ordinal chain, ending in
        /// CompareInsightTailCopy, so its result always matches CompareTo.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ProceduralInsightDump.InsightRecord objTemp = (ProceduralInsightDump.InsightRecord)obj;
            if (this != null)
            {
                if (objTemp != null)
                {
                    int num = string.CompareOrdinal(this.objectNameValue, objTemp.objectNameValue);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(this.objectKindValue, objTemp.objectKindValue);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(this.moduleNameValue, objTemp.moduleNameValue);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return ProceduralInsightDump.CompareInsightTailCopy(this, objTemp, null);
                }
                return 1;
            }
            if (objTemp != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// comp is not passed on. The hash comes from HashInsightRecord over all eight fields,
        /// whichever comparer the caller supplies.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return ProceduralInsightDump.HashInsightRecord(this, null);
            }
            return 0;
        }

        /// <summary>
        /// Routes through the structural overload so both hash paths give one value. Equal records
        /// hash equally because Equals checks the same eight fields that are hashed.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores comp and defers to the plain Equals, so every equality path uses per-field
        /// ordinal string equality.
        /// </summary>
        public bool Equals(ProceduralInsightDump.InsightRecord obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        /// <summary>
        /// The as cast yields null both for a null argument and for an object of another type, and
        /// both cases return false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            ProceduralInsightDump.InsightRecord @this = this;
            ProceduralInsightDump.InsightRecord insightRecord = obj as ProceduralInsightDump.InsightRecord;
            if (insightRecord != null)
            {
                return @this.Equals(insightRecord, comp);
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            ProceduralInsightDump.InsightRecord insightRecord = obj as ProceduralInsightDump.InsightRecord;
            if (insightRecord != null)
            {
                return Equals(insightRecord);
            }
            return false;
        }

        /// <summary>
        /// Compares all eight fields with static string.Equals, which is ordinal and counts two
        /// nulls as equal; the first mismatch returns false. For example, two records that differ
        /// only in rimdLabel, one null and one "", are unequal here, yet InsightRecordSortKey gives
        /// them the same key.
        /// </summary>
        public bool Equals(ProceduralInsightDump.InsightRecord obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.objectNameValue, obj.objectNameValue))
                    {
                        if (string.Equals(this.objectKindValue, obj.objectKindValue))
                        {
                            if (string.Equals(this.moduleNameValue, obj.moduleNameValue))
                            {
                                if (string.Equals(this.moduleIdValue, obj.moduleIdValue))
                                {
                                    if (string.Equals(this.proceduralNameValue, obj.proceduralNameValue))
                                    {
                                        if (string.Equals(this.insightKindValue, obj.insightKindValue))
                                        {
                                            if (string.Equals(this.rimdTableValue, obj.rimdTableValue))
                                            {
                                                return string.Equals(this.rimdLabelValue, obj.rimdLabelValue);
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
            return obj == null;
        }
    }

    /// <summary>
    /// One line of _objects.ndjson: the name, kind, module name and module id text that
    /// toObjectRecord builds for each object in the filter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ObjectRecord : IEquatable<ObjectRecord>, IStructuralEquatable, IComparable<ObjectRecord>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string objectNameValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string objectKindValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string moduleNameValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string moduleIdValue;
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("objectName")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string ObjectName {
            [DebuggerNonUserCode]
            get {
                return this.objectNameValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("objectKind")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ObjectKind {
            [DebuggerNonUserCode]
            get {
                return this.objectKindValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("moduleName")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string ModuleName {
            [DebuggerNonUserCode]
            get {
                return this.moduleNameValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("moduleId")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string ModuleId {
            [DebuggerNonUserCode]
            get {
                return this.moduleIdValue;
            }
        }

        /// <summary>
        /// Stores the four strings unchecked. toObjectRecord always passes non-null values, using
        /// "?" for a missing name or module.
        /// </summary>
        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectRecord))]
        public ObjectRecord(string objectName, string objectKind, string moduleName, string moduleId)
        {
            this.objectNameValue = objectName;
            this.objectKindValue = objectKind;
            this.moduleNameValue = moduleName;
            this.moduleIdValue = moduleId;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObjectRecord, string>>(new PrintfFormat<FSharpFunc<ObjectRecord, string>, Unit, string, string, ObjectRecord>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Gives a full ordinal order over objectName, objectKind, moduleName and moduleId, with no
        /// helper needed for the tail. ObjectRecordSortKey orders by moduleName first and leaves
        /// moduleId out, so file order and CompareTo order differ.
        /// </summary>
        public int CompareTo(ProceduralInsightDump.ObjectRecord obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int num = string.CompareOrdinal(this.objectNameValue, obj.objectNameValue);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(this.objectKindValue, obj.objectKindValue);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(this.moduleNameValue, obj.moduleNameValue);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return string.CompareOrdinal(this.moduleIdValue, obj.moduleIdValue);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// A direct cast: a non-ObjectRecord argument throws InvalidCastException, while null
        /// passes the cast and compares as 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((ProceduralInsightDump.ObjectRecord)obj);
        }

        /// <summary>
        /// Ignores comp and repeats the four-field ordinal chain of the typed CompareTo, so both
        /// forms agree.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ProceduralInsightDump.ObjectRecord objTemp = (ProceduralInsightDump.ObjectRecord)obj;
            if (this != null)
            {
                if (objTemp != null)
                {
                    int num = string.CompareOrdinal(this.objectNameValue, objTemp.objectNameValue);
                    if (num < 0)
                    {
                        return num;
                    }
                    if (num > 0)
                    {
                        return num;
                    }
                    int num2 = string.CompareOrdinal(this.objectKindValue, objTemp.objectKindValue);
                    if (num2 < 0)
                    {
                        return num2;
                    }
                    if (num2 > 0)
                    {
                        return num2;
                    }
                    int num3 = string.CompareOrdinal(this.moduleNameValue, objTemp.moduleNameValue);
                    if (num3 < 0)
                    {
                        return num3;
                    }
                    if (num3 > 0)
                    {
                        return num3;
                    }
                    return string.CompareOrdinal(this.moduleIdValue, objTemp.moduleIdValue);
                }
                return 1;
            }
            if (objTemp != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Folds moduleId, moduleName, objectKind and objectName in that order. Each step adds the
        /// constant, the field's string hash (0 when null), and the running value shifted left by 6
        /// plus shifted right by 2. In the first step num2 is 0, so both shifts are 0 and num2
        /// becomes the constant plus moduleId's hash. string.GetHashCode is randomized per process
        /// on .NET Core, so these hashes change between runs and must not be stored.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int num2;
                string text;
                num2 = 0;
                num2 = -1640531527 + (((text = this.moduleIdValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
                num2 = -1640531527 + (((text = this.moduleNameValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
                num2 = -1640531527 + (((text = this.objectKindValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
                num2 = -1640531527 + (((text = this.objectNameValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
                return num2;
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores comp. Equality is always the four-field ordinal check in the typed Equals.
        /// </summary>
        public bool Equals(ProceduralInsightDump.ObjectRecord obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            ProceduralInsightDump.ObjectRecord @this = this;
            ProceduralInsightDump.ObjectRecord objectRecord = obj as ProceduralInsightDump.ObjectRecord;
            if (objectRecord != null)
            {
                return @this.Equals(objectRecord, comp);
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            ProceduralInsightDump.ObjectRecord objectRecord = obj as ProceduralInsightDump.ObjectRecord;
            if (objectRecord != null)
            {
                return Equals(objectRecord);
            }
            return false;
        }

        /// <summary>
        /// All four fields must be equal under ordinal string.Equals, with null matching null. A
        /// null record equals only null.
        /// </summary>
        public bool Equals(ProceduralInsightDump.ObjectRecord obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.objectNameValue, obj.objectNameValue))
                    {
                        if (string.Equals(this.objectKindValue, obj.objectKindValue))
                        {
                            if (string.Equals(this.moduleNameValue, obj.moduleNameValue))
                            {
                                return string.Equals(this.moduleIdValue, obj.moduleIdValue);
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return obj == null;
        }
    }

    /// <summary>
    /// The contents of _summary.json: a UTC round-trip timestamp, the workspace path passed to
    /// dumpInsightsAsync, the object total, the objectsWithInsights counter, and the lengths of the
    /// four per-kind record lists.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InsightDumpSummary : IEquatable<InsightDumpSummary>, IStructuralEquatable, IComparable<InsightDumpSummary>, IComparable, IStructuralComparable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string timestampValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string workspacePathValue;
        /// <summary>
        /// Set to the length of the filter array. It includes objects that produced no records, for
        /// example those without a bwu entry.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int totalObjectsValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int objectsWithInsightsValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int commitsValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int eventPublishersValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int userActionsValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int rimdValue;
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("timestamp")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Timestamp {
            [DebuggerNonUserCode]
            get {
                return this.timestampValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("workspacePath")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string WorkspacePath {
            [DebuggerNonUserCode]
            get {
                return this.workspacePathValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("totalObjects")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int TotalObjects {
            [DebuggerNonUserCode]
            get {
                return this.totalObjectsValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("objectsWithInsights")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int ObjectsWithInsights {
            [DebuggerNonUserCode]
            get {
                return this.objectsWithInsightsValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("commits")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(4)]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public int Commits {
            [DebuggerNonUserCode]
            get {
                return this.commitsValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("eventPublishers")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(5)]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int EventPublishers {
            [DebuggerNonUserCode]
            get {
                return this.eventPublishersValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("userActions")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(6)]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public int UserActions {
            [DebuggerNonUserCode]
            get {
                return this.userActionsValue;
            }
        }
        [System.Text.Json.Serialization.JsonPropertyNameAttribute("rimd")]
        [System.Text.Json.Serialization.JsonPropertyOrderAttribute(7)]
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public int Rimd {
            [DebuggerNonUserCode]
            get {
                return this.rimdValue;
            }
        }

        [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(InsightDumpSummary))]
        public InsightDumpSummary(string timestamp, string workspacePath, int totalObjects, int objectsWithInsights, int commits, int eventPublishers, int userActions, int rimd)
        {
            this.timestampValue = timestamp;
            this.workspacePathValue = workspacePath;
            this.totalObjectsValue = totalObjects;
            this.objectsWithInsightsValue = objectsWithInsights;
            this.commitsValue = commits;
            this.eventPublishersValue = eventPublishers;
            this.userActionsValue = userActions;
            this.rimdValue = rimd;
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<InsightDumpSummary, string>>(new PrintfFormat<FSharpFunc<InsightDumpSummary, string>, Unit, string, string, InsightDumpSummary>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Handles only the null cases: null sorts first and two nulls tie. All field comparison
        /// happens in CompareDumpSummary.
        /// </summary>
        public int CompareTo(ProceduralInsightDump.InsightDumpSummary obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return ProceduralInsightDump.CompareDumpSummary(this, obj, null);
                }
                return 1;
            }
            if (obj != null)
            {
                return -1;
            }
            return 0;
        }

        public int CompareTo(object obj)
        {
            return this.CompareTo((ProceduralInsightDump.InsightDumpSummary)obj);
        }

        /// <summary>
        /// Ignores comp, casts directly (another type throws InvalidCastException), and uses
        /// CompareDumpSummaryCopy, which compares the same leading fields as CompareDumpSummary.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            ProceduralInsightDump.InsightDumpSummary objTemp = (ProceduralInsightDump.InsightDumpSummary)obj;
            if (this != null)
            {
                if (objTemp != null)
                {
                    return ProceduralInsightDump.CompareDumpSummaryCopy(this, objTemp, null);
                }
                return 1;
            }
            if (objTemp != null)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Delegates to HashDumpSummary over all eight fields. comp is not consulted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return ProceduralInsightDump.HashDumpSummary(this, null);
            }
            return 0;
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(ProceduralInsightDump.InsightDumpSummary obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            ProceduralInsightDump.InsightDumpSummary @this = this;
            ProceduralInsightDump.InsightDumpSummary insightDumpSummary = obj as ProceduralInsightDump.InsightDumpSummary;
            if (insightDumpSummary != null)
            {
                return @this.Equals(insightDumpSummary, comp);
            }
            return false;
        }

        public sealed override bool Equals(object obj)
        {
            ProceduralInsightDump.InsightDumpSummary insightDumpSummary = obj as ProceduralInsightDump.InsightDumpSummary;
            if (insightDumpSummary != null)
            {
                return Equals(insightDumpSummary);
            }
            return false;
        }

        /// <summary>
        /// Strings are compared ordinally and counts with ==. All eight fields must match, and a
        /// null summary equals only null.
        /// </summary>
        public bool Equals(ProceduralInsightDump.InsightDumpSummary obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if (string.Equals(this.timestampValue, obj.timestampValue))
                    {
                        if (string.Equals(this.workspacePathValue, obj.workspacePathValue))
                        {
                            if (this.totalObjectsValue == obj.totalObjectsValue)
                            {
                                if (this.objectsWithInsightsValue == obj.objectsWithInsightsValue)
                                {
                                    if (this.commitsValue == obj.commitsValue)
                                    {
                                        if (this.eventPublishersValue == obj.eventPublishersValue)
                                        {
                                            if (this.userActionsValue == obj.userActionsValue)
                                            {
                                                return this.rimdValue == obj.rimdValue;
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
            return obj == null;
        }
    }

    /// <summary>
    /// Each of the four option properties forwards, on every read, to an instance cached in
    /// GraphServerAsync.JsonOptionsCache. Nothing is stored in this class, so changing the cache
    /// changes output everywhere.
    /// </summary>
    internal static JsonSerializerOptions jsonOptions
    {
        get
        {
            return GraphServerAsync.JsonOptionsCache.CompactOptions;
        }
    }

    internal static JsonSerializerOptions CompactJsonOptions
    {
        get
        {
            return GraphServerAsync.JsonOptionsCache.CompactBaseOptions;
        }
    }

    /// <summary>
    /// The indented pair: summaryJsonOptions maps to IndentedOptions and DumpJsonOptions to
    /// IndentedBaseOptions, alongside the compact pair above.
    /// </summary>
    internal static JsonSerializerOptions summaryJsonOptions
    {
        get
        {
            return GraphServerAsync.JsonOptionsCache.IndentedOptions;
        }
    }

    internal static JsonSerializerOptions DumpJsonOptions
    {
        get
        {
            return GraphServerAsync.JsonOptionsCache.IndentedBaseOptions;
        }
    }

    /// <summary>Convert a symbol index object to an object record.</summary>
    internal static ObjectRecord toObjectRecord(WorkspaceSymbolIndex symbols, int objectSymbol)
    {
        // Looks up the symbol's index node once and reads the descriptor and the module id from
        // it. The object symbol is expected to exist in the index.
        ObjectSymbolIndexNode objectSymbolIndexNode = symbols.Object(objectSymbol);
        ObjectDescriptor descriptor = objectSymbolIndexNode.Descriptor;
        FSharpValueOption<string> name = descriptor.Name;
        // An object without a name gets "?", so the record never carries a null name into sorting
        // or JSON.
        string n = name.IsSome ? name.Item : "?";
        ObjectType type = descriptor.Type;
        // The ObjectType's ToString text becomes objectKind, so that text's format decides both
        // the sort position and the JSON value.
        string p = type.ToString();
        // TryGetModule returns an F# option whose None is null. A module id missing from the index
        // therefore yields "?" as the module name, while the raw id is still written.
        FSharpOption<Module> module = symbols.TryGetModule(objectSymbolIndexNode.ModuleId);
        string s = module != null ? module.Value.Name : "?";
        Guid moduleId = objectSymbolIndexNode.ModuleId;
        // Guid.ToString() uses the hyphenated 36-character D format, so every moduleId string has
        // the same shape for ordinal comparison.
        return new ObjectRecord(n, p, s, moduleId.ToString());
    }

    /// <summary>
    /// Passes the node, a GraphNodeToObjectSymbol chooser bound to graphIndex, and the forest to
    /// Forest.tryPickAncestorOrSelf, and returns that value option unchanged.
    /// </summary>
    internal static FSharpValueOption<int> resolveObjectSymbol(WorkspaceCodeGraphIndex graphIndex, Forest<int, GraphNode> forest, GraphNode node)
    {
        return Forest.tryPickAncestorOrSelf<GraphNode, int, int>(node, new ProceduralInsightDump.GraphNodeToObjectSymbol(graphIndex), forest);
    }

    /// <summary>
    /// List.sortBy is stable, so records with equal keys keep the order in which the object loop
    /// appended them to allRecords. Because the key omits moduleId, records from two modules with
    /// the same name are ordered together by kind and object name.
    /// </summary>
    internal static FSharpList<ProceduralInsightDump.InsightRecord> sortInsightRecords(FSharpList<ProceduralInsightDump.InsightRecord> records)
    {
        return ListModule.SortBy<ProceduralInsightDump.InsightRecord, Tuple<string, string, string, string, string, string, string>>(ProceduralInsightDump.InsightRecordSortKey.Instance, records);
    }

    /// <summary>
    /// Orders by module name, kind, then name. moduleId is not in the key, and the stable sort
    /// keeps filter order among ties.
    /// </summary>
    internal static FSharpList<ProceduralInsightDump.ObjectRecord> sortObjectRecords(FSharpList<ProceduralInsightDump.ObjectRecord> records)
    {
        return ListModule.SortBy<ProceduralInsightDump.ObjectRecord, Tuple<string, string, string>>(ProceduralInsightDump.ObjectRecordSortKey.Instance, records);
    }

    /// <summary>Run the full insight dump for the workspace.</summary>
    public static FSharpAsync<Unit> dumpInsightsAsync(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IEnumerable<int> objectFilter, string outputDirectory, string workspacePath, IProgress<ProgressInfo> progress)
    {
        // Because of Delay, nothing runs, not even directory creation, until the returned async is
        // started. Each start runs the whole dump again with new shared collections, since those
        // are created inside DumpInsightsAsyncBody.Invoke.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.DumpInsightsAsyncBody(graphService, graphIndex, symbols, objectFilter, outputDirectory, workspacePath, progress));
    }

    /// <summary>
    /// The second half of the InsightRecord order, reached only when objectName, objectKind and
    /// moduleName all tie. CompareOrdinal accepts null and places it before any string, so a null
    /// rimdTable or rimdLabel sorts first at its position.
    /// </summary>
    internal static int CompareInsightTail(ProceduralInsightDump.InsightRecord @this, ProceduralInsightDump.InsightRecord obj, Unit _unit)
    {
        int num = string.CompareOrdinal(@this.moduleIdValue, obj.moduleIdValue);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }
        int num2 = string.CompareOrdinal(@this.proceduralNameValue, obj.proceduralNameValue);
        if (num2 < 0)
        {
            return num2;
        }
        if (num2 > 0)
        {
            return num2;
        }
        int num3 = string.CompareOrdinal(@this.insightKindValue, obj.insightKindValue);
        if (num3 < 0)
        {
            return num3;
        }
        if (num3 > 0)
        {
            return num3;
        }
        int num4 = string.CompareOrdinal(@this.rimdTableValue, obj.rimdTableValue);
        if (num4 < 0)
        {
            return num4;
        }
        if (num4 > 0)
        {
            return num4;
        }
        return string.CompareOrdinal(@this.rimdLabelValue, obj.rimdLabelValue);
    }

    /// <summary>
    /// The same five-field chain as CompareInsightTail, reached from the IComparer overload. A
    /// change to one must be copied to the other, or the two CompareTo forms will disagree.
    /// </summary>
    internal static int CompareInsightTailCopy(ProceduralInsightDump.InsightRecord @this, ProceduralInsightDump.InsightRecord objTemp, Unit unitVar)
    {
        int num = string.CompareOrdinal(@this.moduleIdValue, objTemp.moduleIdValue);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }
        int num2 = string.CompareOrdinal(@this.proceduralNameValue, objTemp.proceduralNameValue);
        if (num2 < 0)
        {
            return num2;
        }
        if (num2 > 0)
        {
            return num2;
        }
        int num3 = string.CompareOrdinal(@this.insightKindValue, objTemp.insightKindValue);
        if (num3 < 0)
        {
            return num3;
        }
        if (num3 > 0)
        {
            return num3;
        }
        int num4 = string.CompareOrdinal(@this.rimdTableValue, objTemp.rimdTableValue);
        if (num4 < 0)
        {
            return num4;
        }
        if (num4 > 0)
        {
            return num4;
        }
        return string.CompareOrdinal(@this.rimdLabelValue, objTemp.rimdLabelValue);
    }

    /// <summary>
    /// Folds the eight fields from rimdLabel back to objectName with the same step as
    /// ObjectRecord's hash, so field position matters: swapping two field values generally changes
    /// the result. A null field adds 0 but still shifts the running value. With every field null,
    /// the first step leaves just the constant, and each later step adds the constant to the
    /// shifted previous value.
    /// </summary>
    internal static int HashInsightRecord(ProceduralInsightDump.InsightRecord @this, Unit _unit)
    {
        int num2;
        string text;
        num2 = 0;
        num2 = -1640531527 + (((text = @this.rimdLabelValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.rimdTableValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.insightKindValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.proceduralNameValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.moduleIdValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.moduleNameValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        num2 = -1640531527 + (((text = @this.objectKindValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
        return -1640531527 + (((text = @this.objectNameValue) != null) ? text.GetHashCode() : 0) + ((num2 << 6) + (num2 >> 2));
    }

    /// <summary>
    /// Orders by timestamp and then workspacePath ordinally, then by totalObjects and
    /// objectsWithInsights numerically. A tie on all four is passed to cgg.
    /// </summary>
    internal static int CompareDumpSummary(ProceduralInsightDump.InsightDumpSummary @this, ProceduralInsightDump.InsightDumpSummary obj, Unit _unit)
    {
        int num = string.CompareOrdinal(@this.timestampValue, obj.timestampValue);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }
        int num2 = string.CompareOrdinal(@this.workspacePathValue, obj.workspacePathValue);
        if (num2 < 0)
        {
            return num2;
        }
        if (num2 > 0)
        {
            return num2;
        }
        int num3 = @this.totalObjectsValue;
        int num4 = obj.totalObjectsValue;
        // This sign formula cannot overflow, unlike a plain subtraction. For 3 against 5 it gives
        // (0) - (1) = -1; for equal values both terms are 0 and the chain moves on.
        int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num5 < 0)
        {
            return -1;
        }
        if (num5 > 0)
        {
            return 1;
        }
        // num4 and num3 are reused with their roles swapped: num4 now holds this summary's value
        // and num3 the other's, so the same formula still compares this against obj.
        num4 = @this.objectsWithInsightsValue;
        num3 = obj.objectsWithInsightsValue;
        int num6 = ((num4 > num3) ? 1 : 0) - ((num4 < num3) ? 1 : 0);
        if (num6 < 0)
        {
            return -1;
        }
        if (num6 > 0)
        {
            return 1;
        }
        return cgg(@this, obj, null);
    }

    /// <summary>
    /// Has the same leading steps as CompareDumpSummary but ends in cgi. It is reached only through
    /// the IComparer overload.
    /// </summary>
    internal static int CompareDumpSummaryCopy(ProceduralInsightDump.InsightDumpSummary @this, ProceduralInsightDump.InsightDumpSummary objTemp, Unit unitVar)
    {
        int num = string.CompareOrdinal(@this.timestampValue, objTemp.timestampValue);
        if (num < 0)
        {
            return num;
        }
        if (num > 0)
        {
            return num;
        }
        int num2 = string.CompareOrdinal(@this.workspacePathValue, objTemp.workspacePathValue);
        if (num2 < 0)
        {
            return num2;
        }
        if (num2 > 0)
        {
            return num2;
        }
        int num3 = @this.totalObjectsValue;
        int num4 = objTemp.totalObjectsValue;
        int num5 = ((num3 > num4) ? 1 : 0) - ((num3 < num4) ? 1 : 0);
        if (num5 < 0)
        {
            return -1;
        }
        if (num5 > 0)
        {
            return 1;
        }
        num4 = @this.objectsWithInsightsValue;
        num3 = objTemp.objectsWithInsightsValue;
        int num6 = ((num4 > num3) ? 1 : 0) - ((num4 < num3) ? 1 : 0);
        if (num6 < 0)
        {
            return -1;
        }
        if (num6 > 0)
        {
            return 1;
        }
        return cgi(@this, objTemp, null);
    }

    /// <summary>
    /// Folds rimd, userActions, eventPublishers, commits, objectsWithInsights and totalObjects as
    /// raw integers, then the hashes of workspacePath and timestamp (0 when null). In the first
    /// step num is 0, so with rimd = 4 it becomes the constant plus 4.
    /// </summary>
    internal static int HashDumpSummary(ProceduralInsightDump.InsightDumpSummary @this, Unit unitVar)
    {
        int num = 0;
        num = -1640531527 + (@this.rimdValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.userActionsValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.eventPublishersValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.commitsValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.objectsWithInsightsValue + ((num << 6) + (num >> 2)));
        num = -1640531527 + (@this.totalObjectsValue + ((num << 6) + (num >> 2)));
        int num2 = -1640531527;
        string text = @this.workspacePathValue;
        int num3;
        if (text == null)
        {
            num3 = 0;
        }
        else
        {
            num3 = text.GetHashCode();
        }
        num = num2 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = -1640531527;
        text = @this.timestampValue;
        int num5;
        if (text == null)
        {
            num5 = 0;
        }
        else
        {
            num5 = text.GetHashCode();
        }
        return num4 + (num5 + ((num << 6) + (num >> 2)));
    }

    /// <summary>Walk from a GraphNode up to the root collecting Generic node names, innermost first.</summary>
    internal static void CollectSegments(List<string> segments, Forest<int, GraphNode> source, GraphNode graphNode)
    {
        // Appends to the caller's list without clearing it, so any earlier contents stay in front.
        // Reverse the list to get root-first order. Example: for a chain of Generic "Sales", an
        // unnamed Generic, and Generic "Order", starting at "Order" adds "Order", skips the
        // unnamed node, adds "Sales", and stops at the root.
        while (true)
        {
            // Nodes of other GraphNode cases, and Generic nodes without a name, add nothing, but
            // the walk still continues through them to their parents.
            if (graphNode is GraphNode.Generic generic)
            {
                FSharpValueOption<string> @_name = generic._name;
                if (@_name.IsSome)
                {
                    segments.Add(@_name.Item);
                }
            }
            // The node itself was handled above, so roots are included. ValueNone from
            // tryFindParent marks the top of the tree and ends the loop.
            FSharpValueOption<GraphNode> fSharpValueOption = Forest.tryFindParent<GraphNode, int>(graphNode, source);
            if (!fSharpValueOption.IsSome)
            {
                return;
            }
            graphNode = fSharpValueOption.Item;
        }
    }

    [Serializable]
    internal sealed partial class GraphNodeToObjectSymbol : FSharpFunc<GraphNode, FSharpValueOption<int>>
    {
        /// <summary>
        /// The graph index passed to resolveObjectSymbol, kept on the chooser that
        /// Forest.tryPickAncestorOrSelf receives.
        /// </summary>
        public WorkspaceCodeGraphIndex graphIndex;

        [DebuggerNonUserCode]
        internal GraphNodeToObjectSymbol(WorkspaceCodeGraphIndex graphIndex)
        {
            this.graphIndex = graphIndex;
        }
    }

    /// <summary>
    /// Builds the seven-part key that orders every kind file: module name, object kind, object
    /// name, procedural name, insight kind, rimd table, rimd label. Tuples compare element by
    /// element, so earlier parts take priority.
    /// </summary>
    [Serializable]
    internal sealed class InsightRecordSortKey : FSharpFunc<ProceduralInsightDump.InsightRecord, Tuple<string, string, string, string, string, string, string>>
    {
        [DebuggerNonUserCode]
        internal InsightRecordSortKey()
        {
        }

        public override Tuple<string, string, string, string, string, string, string> Invoke(ProceduralInsightDump.InsightRecord r)
        {
            // Nulls become "", so a missing table or label sorts exactly like an empty string and
            // ties with it; the stable sort then keeps append order.
            string rimdTable = r.rimdTableValue ?? "";
            string rimdLabel = r.rimdLabelValue ?? "";
            return new Tuple<string, string, string, string, string, string, string>(r.moduleNameValue, r.objectKindValue, r.objectNameValue, r.proceduralNameValue, r.insightKindValue, rimdTable, rimdLabel);
        }
        /// <summary>
        /// A single shared instance. The key function holds no state, so each sort call can reuse
        /// it.
        /// </summary>
        internal static readonly ProceduralInsightDump.InsightRecordSortKey Instance = new ProceduralInsightDump.InsightRecordSortKey();
    }

    [Serializable]
    internal sealed class ObjectRecordSortKey : FSharpFunc<ProceduralInsightDump.ObjectRecord, Tuple<string, string, string>>
    {
        [DebuggerNonUserCode]
        internal ObjectRecordSortKey()
        {
        }

        public override Tuple<string, string, string> Invoke(ProceduralInsightDump.ObjectRecord r)
        {
            // Module name first, then kind, then name. moduleId has no effect on object order in
            // _objects.ndjson.
            return new Tuple<string, string, string>(r.moduleNameValue, r.objectKindValue, r.objectNameValue);
        }
        internal static readonly ProceduralInsightDump.ObjectRecordSortKey Instance = new ProceduralInsightDump.ObjectRecordSortKey();
    }

    /// <summary>
    /// Holds the arguments of dumpInsightsAsync until the delayed async starts. Its Invoke creates
    /// the shared state and builds the whole pipeline.
    /// </summary>
    [Serializable]
    internal sealed class DumpInsightsAsyncBody : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// progress is called with Report and no null check in both ReportProgress and
        /// FinalizeDump, so callers must supply a non-null reporter.
        /// </summary>
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public IEnumerable<int> objectFilter;

        /// <summary>
        /// Used as given, both for CreateDirectory and as the parent folder of all five output
        /// files.
        /// </summary>
        public string outputDirectory;

        public string workspacePath;

        public IProgress<ProgressInfo> progress;

        [DebuggerNonUserCode]
        internal DumpInsightsAsyncBody(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IEnumerable<int> objectFilter, string outputDirectory, string workspacePath, IProgress<ProgressInfo> progress)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.objectFilter = objectFilter;
            this.outputDirectory = outputDirectory;
            this.workspacePath = workspacePath;
            this.progress = progress;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            // CreateDirectory succeeds when the folder already exists and creates missing parent
            // folders, so rerunning into the same folder does not fail at this step.
            Directory.CreateDirectory(outputDirectory);
            // The filter is enumerated exactly once here. Every later step indexes this array, so
            // a lazy or expensive sequence is never re-run.
            int[] array = SeqModule.ToArray<int>(objectFilter);
            ProceduralInsightDump.ObjectRecord[] objectRecords = new ProceduralInsightDump.ObjectRecord[array.Length];
            // toObjectRecord runs for every filtered object, whether or not it later yields
            // insights, so _objects.ndjson lists the full filter.
            for (int index = 0; index < objectRecords.Length; index++)
            {
                objectRecords[index] = ProceduralInsightDump.toObjectRecord(symbols, array[index]);
            }
            FSharpList<ProceduralInsightDump.ObjectRecord> sortedObjects = ProceduralInsightDump.sortObjectRecords(ArrayModule.ToList<ProceduralInsightDump.ObjectRecord>(objectRecords));
            // _objects.ndjson is written before any insight work starts, so it exists even if the
            // loop later throws.
            ProceduralInsightDump.writeNdjson<ProceduralInsightDump.ObjectRecord>(Path.Combine(outputDirectory, "_objects.ndjson"), sortedObjects);
            // seenRecords has eight string slots, a seven-tuple plus a nested one-element tuple,
            // matching InsightRecord's eight fields. It and allRecords are created once here and
            // passed to every loop step, so their contents build up across all objects.
            HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords = new HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>>();
            List<ProceduralInsightDump.InsightRecord> allRecords = new List<ProceduralInsightDump.InsightRecord>();
            // A ref cell instead of a local int because each function object copies its fields.
            // The cell is the one shared place where CountObjectWithInsights's increments become
            // visible to FinalizeDump.
            FSharpRef<int> objectsWithInsights = new FSharpRef<int>(0);
            // RangeInt32(0, 1, n - 1) gives 0 to n-1. For an empty filter it is 0 to -1, which is
            // empty, so no object is processed and FinalizeDump reports zero counts. The async For
            // starts an index only after the previous index's async has completed, so the shared
            // collections are never touched by two steps at once.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, array.Length - 1), new ProceduralInsightDump.ObjectInsightLoopBody(graphService, graphIndex, symbols, progress, array, seenRecords, allRecords, objectsWithInsights));
            // FinalizeDump is built now but wrapped in Delay, so it runs only when the Bind below
            // reaches it, after the whole loop.
            FSharpAsync<Unit> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.FinalizeDump(outputDirectory, workspacePath, progress, array, allRecords, objectsWithInsights));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ProceduralInsightDump.ReturnSavedAsyncObjects(computation3);
            // Bind runs the loop first and then the finalize step through ReturnSavedAsyncObjects.
            // An exception in the loop propagates and skips finalization, so the kind files and
            // summary are not written.
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindObjectRecords(computation, part));
        }
    }

    /// <summary>
    /// The body for one loop index: it builds the object's extension set and then chains
    /// ResolveObjectInsights for that object.
    /// </summary>
    [Serializable]
    internal sealed class ObjectInsightLoopBody : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public IProgress<ProgressInfo> progress;

        /// <summary>
        /// The same array created in DumpInsightsAsyncBody.Invoke. It supplies the object symbol
        /// for each index and, further down, the total used in progress messages.
        /// </summary>
        public int[] filteredObjects;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        [DebuggerNonUserCode]
        internal ObjectInsightLoopBody(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress, int[] filteredObjects, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
        }

        public override FSharpAsync<Unit> Invoke(int i)
        {
            // i is a position in the filter array; num is the object symbol at that position.
            int num = filteredObjects[i];
            // A new set for each object, seeded with the object so it is present even when
            // FindObjectExtensions returns nothing.
            HashSet<int> hashSet = new HashSet<int>();
            hashSet.Add(num);
            // Each symbol from FindObjectExtensions is added through AddExtendedObject. HashSet
            // ignores repeats, so a duplicate, or the object itself listed again, leaves a single
            // entry.
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<int>(symbols.FindObjectExtensions(num), new ProceduralInsightDump.AddExtendedObject(hashSet));
            // ResolveObjectInsights is delayed so it receives the set only after the extension
            // loop has finished filling it.
            FSharpAsync<Unit> computation4 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.ResolveObjectInsights(graphService, graphIndex, symbols, progress, filteredObjects, seenRecords, allRecords, objectsWithInsights, i, num, hashSet));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ProceduralInsightDump.ReturnSavedAsyncExtensions(computation4);
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindObjectExtensions(computation, part));
        }
    }

    /// <summary>
    /// A continuation that ignores its unit argument and returns an async built earlier. All the
    /// ReturnSavedAsync classes use this pattern so a later step can be built up front and run only
    /// after the step it follows.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSavedAsyncObjects : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSavedAsyncObjects(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            return computation2;
        }
    }

    /// <summary>
    /// The activation body for MakeAsync. Bind runs computation1 in the caller's context, then runs
    /// part2's async with the same continuation. The Bind classes in this file differ only in which
    /// two steps they join.
    /// </summary>
    [Serializable]
    internal sealed class BindObjectRecords : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindObjectRecords(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// The loop body for each extension symbol. It returns Zero so the For loop simply moves on.
    /// </summary>
    [Serializable]
    internal sealed class AddExtendedObject : FSharpFunc<int, FSharpAsync<Unit>>
    {
        public HashSet<int> extendedObjectSet;

        [DebuggerNonUserCode]
        internal AddExtendedObject(HashSet<int> extendedObjectSet)
        {
            this.extendedObjectSet = extendedObjectSet;
        }

        public override FSharpAsync<Unit> Invoke(int ext)
        {
            extendedObjectSet.Add(ext);
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Supplies the delayed ResolveObjectInsights once the extension loop has completed.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSavedAsyncExtensions : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSavedAsyncExtensions(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins one object's extension loop with its delayed ResolveObjectInsights step.
    /// </summary>
    [Serializable]
    internal sealed class BindObjectExtensions : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindObjectExtensions(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Maps the object symbol through graphIndex.bwu and starts the insight query on the mapped
    /// value. All remaining work for this object hangs off the async it returns.
    /// </summary>
    [Serializable]
    internal sealed class ResolveObjectInsights : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public IProgress<ProgressInfo> progress;

        public int[] filteredObjects;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        /// <summary>
        /// The loop position, not the object symbol. It is carried down so ReportProgress can
        /// compute the count it shows.
        /// </summary>
        public int loopIndex;

        public int objectSymbol;

        public HashSet<int> extendedObjectSet;

        [DebuggerNonUserCode]
        internal ResolveObjectInsights(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress, int[] filteredObjects, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, int loopIndex, int objectSymbol, HashSet<int> extendedObjectSet)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.loopIndex = loopIndex;
            this.objectSymbol = objectSymbol;
            this.extendedObjectSet = extendedObjectSet;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            // An object symbol with no entry in bwu ends this object's work with Zero: no insight
            // query, no records, and objectsWithInsights unchanged.
            IReadOnlyDictionary<int, int> symbolToInstance = graphIndex.bwu;
            if (!symbolToInstance.TryGetValue(objectSymbol, out int symbol))
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            // FindImmediateInsightsAsync receives the mapped value, not the object symbol. Its
            // result is a frozen map from integer keys to frozen insight sets.
            FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation = graphService.FindImmediateInsightsAsync(symbol);
            // The query async is only created here. BindContextualizeObject runs it and passes its
            // map to PropagateInsights.
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindContextualizeObject(graphService, graphIndex, symbols, progress, filteredObjects, seenRecords, allRecords, objectsWithInsights, loopIndex, extendedObjectSet, computation));
        }
    }

    /// <summary>
    /// Supplies the delayed ReportProgress step after this object's insight handling.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSavedAsyncPropagation : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSavedAsyncPropagation(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins the per-object record work, or Zero, with ReportProgress, so an index's progress is
    /// reported only after that object's records are added.
    /// </summary>
    [Serializable]
    internal sealed class BindPropagation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindPropagation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Receives one object's insight map. When the map is not empty, it gathers the node ids to
    /// contextualize and chains ContextualizeNodes2; progress reporting follows on both branches.
    /// </summary>
    [Serializable]
    internal sealed class PropagateInsights : FSharpFunc<FrozenDictionary<int, FrozenSet<Insight>>, FSharpAsync<Unit>>
    {
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public IProgress<ProgressInfo> progress;

        public int[] filteredObjects;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        public int loopIndex;

        public HashSet<int> extendedObjectSet;

        [DebuggerNonUserCode]
        internal PropagateInsights(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress, int[] filteredObjects, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, int loopIndex, HashSet<int> extendedObjectSet)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.loopIndex = loopIndex;
            this.extendedObjectSet = extendedObjectSet;
        }

        public override FSharpAsync<Unit> Invoke(FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights)
        {
            FSharpAsync<Unit> computation3;
            // An empty map skips contextualization and the count check entirely, so such an object
            // never counts toward objectsWithInsights.
            if (propagatedInsights.Count > 0)
            {
                // One id set per object, holding each map key plus the runtime id of each Rimd
                // insight. The HashSet removes duplicates before the ids are sent to the graph
                // service.
                HashSet<int> hashSet = new HashSet<int>();
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<KeyValuePair<int, FrozenSet<Insight>>>(propagatedInsights, new ProceduralInsightDump.CollectNodesToContextualize(hashSet));
                // ContextualizeNodes2 is delayed so it reads the id set only after
                // CollectNodesToContextualize has run over every map entry.
                FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.ContextualizeNodes2(graphService, graphIndex, symbols, seenRecords, allRecords, objectsWithInsights, extendedObjectSet, propagatedInsights, hashSet));
                FSharpFunc<Unit, FSharpAsync<Unit>> part = new ProceduralInsightDump.ReturnSavedAsyncContext(computation2);
                computation3 = AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindPropagatedInsights(computation, part));
            }
            else
            {
                computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            FSharpAsync<Unit> computation4 = computation3;
            // ReportProgress is built on both branches, so every object that got past the bwu
            // lookup reaches a progress check.
            FSharpAsync<Unit> computation5 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.ReportProgress(progress, filteredObjects, loopIndex));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ProceduralInsightDump.ReturnSavedAsyncPropagation(computation5);
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindPropagation(computation4, part2));
        }
    }

    /// <summary>
    /// Runs the insight query held in computation and passes its map to a PropagateInsights that
    /// carries this object's shared state and loop index.
    /// </summary>
    [Serializable]
    internal sealed class BindContextualizeObject : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public IProgress<ProgressInfo> progress;

        public int[] filteredObjects;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        public int loopIndex;

        public HashSet<int> extendedObjectSet;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation;

        [DebuggerNonUserCode]
        internal BindContextualizeObject(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, IProgress<ProgressInfo> progress, int[] filteredObjects, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, int loopIndex, HashSet<int> extendedObjectSet, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.loopIndex = loopIndex;
            this.extendedObjectSet = extendedObjectSet;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new ProceduralInsightDump.PropagateInsights(graphService, graphIndex, symbols, progress, filteredObjects, seenRecords, allRecords, objectsWithInsights, loopIndex, extendedObjectSet));
        }
    }

    /// <summary>
    /// The loop body for each map entry: it adds the key, then loops over that entry's insight set
    /// with CollectRimdNodes.
    /// </summary>
    [Serializable]
    internal sealed class CollectNodesToContextualize : FSharpFunc<KeyValuePair<int, FrozenSet<Insight>>, FSharpAsync<Unit>>
    {
        public HashSet<int> nodesToContextualize;

        [DebuggerNonUserCode]
        internal CollectNodesToContextualize(HashSet<int> nodesToContextualize)
        {
            this.nodesToContextualize = nodesToContextualize;
        }

        public override FSharpAsync<Unit> Invoke(KeyValuePair<int, FrozenSet<Insight>> kv)
        {
            nodesToContextualize.Add(kv.Key);
            FrozenSet<Insight> value = kv.Value;
            // The returned async is the inner For over this entry's insights, so all of them are
            // handled before the outer loop moves to the next entry.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.For<Insight>(value, new ProceduralInsightDump.CollectRimdNodes(nodesToContextualize));
        }
    }

    /// <summary>
    /// Supplies the delayed ContextualizeNodes2 step once node collection has finished.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSavedAsyncContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSavedAsyncContext(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins node collection with contextualization for one object.
    /// </summary>
    [Serializable]
    internal sealed class BindPropagatedInsights : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindPropagatedInsights(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Only Rimd insights add an id, the value of their _runtime field. Every other insight case
    /// returns Zero and leaves the set unchanged.
    /// </summary>
    [Serializable]
    internal sealed class CollectRimdNodes : FSharpFunc<Insight, FSharpAsync<Unit>>
    {
        public HashSet<int> nodesToContextualize;

        [DebuggerNonUserCode]
        internal CollectRimdNodes(HashSet<int> nodesToContextualize)
        {
            this.nodesToContextualize = nodesToContextualize;
        }

        public override FSharpAsync<Unit> Invoke(Insight insight)
        {
            if (insight is Insight.Rimd rimd)
            {
                int value = rimd._runtime;
                nodesToContextualize.Add(value);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Sends one object's collected node ids to the graph service in one batch and binds the
    /// returned paths to ProcessContextPaths.
    /// </summary>
    [Serializable]
    internal sealed class ContextualizeNodes2 : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public ICodeGraphService graphService;

        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        public HashSet<int> extendedObjectSet;

        public FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights;

        public HashSet<int> nodesToContextualize;

        [DebuggerNonUserCode]
        internal ContextualizeNodes2(ICodeGraphService graphService, WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, HashSet<int> extendedObjectSet, FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights, HashSet<int> nodesToContextualize)
        {
            this.graphService = graphService;
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.extendedObjectSet = extendedObjectSet;
            this.propagatedInsights = propagatedInsights;
            this.nodesToContextualize = nodesToContextualize;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            ICodeGraphService codeGraphService = graphService;
            FSharpAsync<ImmutableArray<GraphNodePath>> computation;
            IEnumerable<int> nodeIds = nodesToContextualize;
            // The ids go out as a single DataStream block built from the HashSet, whose
            // enumeration order is unspecified. toBlockAsync gathers the returned channel into one
            // ImmutableArray before the next step sees any path.
            computation = ChannelReader.toBlockAsync<GraphNodePath>(codeGraphService.ContextualizeNodesAsync(DataStream<int>.NewBlock(ImmutableArray.CreateRange<int>(nodeIds)), null));
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindContextPaths(graphIndex, symbols, seenRecords, allRecords, objectsWithInsights, extendedObjectSet, propagatedInsights, computation));
        }
    }

    /// <summary>
    /// Turns the contextualized paths into a forest, runs RecordContextObjects over every entry of
    /// the insight map against that forest, and then updates the object count.
    /// </summary>
    [Serializable]
    internal sealed class ProcessContextPaths : FSharpFunc<ImmutableArray<GraphNodePath>, FSharpAsync<Unit>>
    {
        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        public HashSet<int> extendedObjectSet;

        public FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights;

        [DebuggerNonUserCode]
        internal ProcessContextPaths(WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, HashSet<int> extendedObjectSet, FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights)
        {
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.extendedObjectSet = extendedObjectSet;
            this.propagatedInsights = propagatedInsights;
        }

        public override FSharpAsync<Unit> Invoke(ImmutableArray<GraphNodePath> ctxPaths)
        {
            // One forest per object, shared by the RecordContextObjects step of every map entry
            // for that object.
            Forest<int, GraphNode> a = GraphNodePaths.toForest(ctxPaths);
            // A new flag for each object. RecordContextObjects receives it and
            // CountObjectWithInsights reads it afterwards, so the counter rises by at most one per
            // object, however many records that object yields.
            FSharpRef<bool> objectHasInsights = new FSharpRef<bool>(false);
            FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.For<KeyValuePair<int, FrozenSet<Insight>>>(propagatedInsights, new ProceduralInsightDump.RecordContextObjects(graphIndex, symbols, seenRecords, allRecords, extendedObjectSet, a, objectHasInsights));
            // Delayed so the flag is read only after the loop over all map entries has finished.
            FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new ProceduralInsightDump.CountObjectWithInsights(objectsWithInsights, objectHasInsights));
            FSharpFunc<Unit, FSharpAsync<Unit>> part = new ProceduralInsightDump.ReturnSavedAsyncSummary(computation2);
            return AsyncPrimitives.MakeAsync<Unit>(new ProceduralInsightDump.BindContextRecords(computation, part));
        }
    }

    /// <summary>
    /// Runs the contextualization async and passes its path array to a ProcessContextPaths that
    /// carries this object's state.
    /// </summary>
    [Serializable]
    internal sealed class BindContextPaths : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        public HashSet<int> extendedObjectSet;

        public FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ImmutableArray<GraphNodePath>> computation;

        [DebuggerNonUserCode]
        internal BindContextPaths(WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights, HashSet<int> extendedObjectSet, FrozenDictionary<int, FrozenSet<Insight>> propagatedInsights, FSharpAsync<ImmutableArray<GraphNodePath>> computation)
        {
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
            this.extendedObjectSet = extendedObjectSet;
            this.propagatedInsights = propagatedInsights;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, new ProceduralInsightDump.ProcessContextPaths(graphIndex, symbols, seenRecords, allRecords, objectsWithInsights, extendedObjectSet, propagatedInsights));
        }
    }

    [Serializable]
    internal sealed partial class RecordContextObjects : FSharpFunc<KeyValuePair<int, FrozenSet<Insight>>, FSharpAsync<Unit>>
    {
        /// <summary>
        /// The step for each entry of one object's insight map. It holds the shared seenRecords and
        /// allRecords, the object's extension set, the forest built from its context paths, and the
        /// object's insight flag.
        /// </summary>
        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public HashSet<int> extendedObjectSet;

        /// <summary>
        /// Built once per object in ProcessContextPaths and never reused for another object.
        /// </summary>
        public Forest<int, GraphNode> forest;

        public FSharpRef<bool> objectHasInsights;

        [DebuggerNonUserCode]
        internal RecordContextObjects(WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, HashSet<int> extendedObjectSet, Forest<int, GraphNode> forest, FSharpRef<bool> objectHasInsights)
        {
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.extendedObjectSet = extendedObjectSet;
            this.forest = forest;
            this.objectHasInsights = objectHasInsights;
        }
    }

    /// <summary>
    /// Supplies the delayed CountObjectWithInsights step after the per-entry loop.
    /// </summary>
    [Serializable]
    internal sealed class ReturnSavedAsyncSummary : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation2;

        [DebuggerNonUserCode]
        internal ReturnSavedAsyncSummary(FSharpAsync<Unit> computation2)
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Joins the per-entry record loop with the count update for one object.
    /// </summary>
    [Serializable]
    internal sealed class BindContextRecords : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Unit> computation1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

        [DebuggerNonUserCode]
        internal BindContextRecords(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal sealed partial class ObjectInsightRecorder : FSharpFunc<Insight, FSharpAsync<Unit>>
    {
        /// <summary>
        /// A per-insight function holding the shared record state and five fixed strings: objName,
        /// objKind, modName, modId and procName. In order, they match the first five fields of
        /// InsightRecord.
        /// </summary>
        public WorkspaceCodeGraphIndex graphIndex;

        public WorkspaceSymbolIndex symbols;

        public HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public Forest<int, GraphNode> forest;

        public FSharpRef<bool> objectHasInsights;

        public string objName;

        public string objKind;

        public string modName;

        public string modId;

        public string procName;

        [DebuggerNonUserCode]
        internal ObjectInsightRecorder(WorkspaceCodeGraphIndex graphIndex, WorkspaceSymbolIndex symbols, HashSet<ValueTuple<string, string, string, string, string, string, string, ValueTuple<string>>> seenRecords, List<ProceduralInsightDump.InsightRecord> allRecords, Forest<int, GraphNode> forest, FSharpRef<bool> objectHasInsights, string objName, string objKind, string modName, string modId, string procName)
        {
            this.graphIndex = graphIndex;
            this.symbols = symbols;
            this.seenRecords = seenRecords;
            this.allRecords = allRecords;
            this.forest = forest;
            this.objectHasInsights = objectHasInsights;
            this.objName = objName;
            this.objKind = objKind;
            this.modName = modName;
            this.modId = modId;
            this.procName = procName;
        }
    }

    /// <summary>
    /// Runs once for each object that reached contextualization. It adds one to the shared counter
    /// only when that object's flag is set.
    /// </summary>
    [Serializable]
    internal sealed class CountObjectWithInsights : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpRef<int> objectsWithInsights;

        public FSharpRef<bool> objectHasInsights;

        [DebuggerNonUserCode]
        internal CountObjectWithInsights(FSharpRef<int> objectsWithInsights, FSharpRef<bool> objectHasInsights)
        {
            this.objectsWithInsights = objectsWithInsights;
            this.objectHasInsights = objectHasInsights;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            if (objectHasInsights.contents)
            {
                // The read-then-write on the ref cell needs no lock because objects run strictly
                // one after another through the For and Bind chain.
                objectsWithInsights.contents = objectsWithInsights.contents + 1;
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Reports loop progress for one index after that object's work has completed.
    /// </summary>
    [Serializable]
    internal sealed class ReportProgress : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public IProgress<ProgressInfo> progress;

        public int[] filteredObjects;

        public int loopIndex;

        [DebuggerNonUserCode]
        internal ReportProgress(IProgress<ProgressInfo> progress, int[] filteredObjects, int loopIndex)
        {
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.loopIndex = loopIndex;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            // Reports at every 50th index and at the last one. With 120 objects, indices 0, 50,
            // 100 and 119 produce "Processing objects (1/120)", "(51/120)", "(101/120)" and
            // "(120/120)". With a single object, index 0 meets both conditions and reports once.
            if (loopIndex % 50 == 0 || loopIndex == filteredObjects.Length - 1)
            {
                IProgress<ProgressInfo> progress = this.progress;
                string[] array = new string[5];
                array[0] = "Processing objects (";
                int num2 = loopIndex + 1;
                // InvariantCulture keeps the numeric text the same whatever the current culture
                // is.
                array[1] = num2.ToString((string)null, CultureInfo.InvariantCulture);
                array[2] = "/";
                num2 = filteredObjects.Length;
                array[3] = num2.ToString((string)null, CultureInfo.InvariantCulture);
                array[4] = ")";
                progress.Report(new ProgressInfo(string.Concat(array), new ProgressIndex(0u, FSharpValueOption<uint>.ValueNone)));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Runs once, after the whole object loop. It sorts and splits the collected records, writes
    /// the four kind files and the summary, and reports a final message.
    /// </summary>
    [Serializable]
    internal sealed class FinalizeDump : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public string outputDirectory;

        public string workspacePath;

        public IProgress<ProgressInfo> progress;

        public int[] filteredObjects;

        public List<ProceduralInsightDump.InsightRecord> allRecords;

        public FSharpRef<int> objectsWithInsights;

        [DebuggerNonUserCode]
        internal FinalizeDump(string outputDirectory, string workspacePath, IProgress<ProgressInfo> progress, int[] filteredObjects, List<ProceduralInsightDump.InsightRecord> allRecords, FSharpRef<int> objectsWithInsights)
        {
            this.outputDirectory = outputDirectory;
            this.workspacePath = workspacePath;
            this.progress = progress;
            this.filteredObjects = filteredObjects;
            this.allRecords = allRecords;
            this.objectsWithInsights = objectsWithInsights;
        }

        public override FSharpAsync<Unit> Invoke(Unit _unit)
        {
            // allRecords is copied into an F# list and sorted with InsightRecordSortKey.
            // List.filter keeps that order, so every kind file is sorted the same way.
            FSharpList<ProceduralInsightDump.InsightRecord> record = ProceduralInsightDump.sortInsightRecords(SeqModule.ToList<ProceduralInsightDump.InsightRecord>(allRecords));
            // The four filters match insightKind exactly and case-sensitively against "Commit",
            // "EventPublisher", "UserAction" and "Rimd". A record of any other kind lands in none
            // of the files but still counts toward the final message's total.
            FSharpList<ProceduralInsightDump.InsightRecord> fSharpList = ListModule.Filter<ProceduralInsightDump.InsightRecord>(ProceduralInsightDump.IsCommitRecord.Instance, record);
            FSharpList<ProceduralInsightDump.InsightRecord> fSharpList2 = ListModule.Filter<ProceduralInsightDump.InsightRecord>(ProceduralInsightDump.IsEventPublisherRecord.Instance, record);
            FSharpList<ProceduralInsightDump.InsightRecord> fSharpList3 = ListModule.Filter<ProceduralInsightDump.InsightRecord>(ProceduralInsightDump.IsUserActionRecord.Instance, record);
            FSharpList<ProceduralInsightDump.InsightRecord> fSharpList4 = ListModule.Filter<ProceduralInsightDump.InsightRecord>(ProceduralInsightDump.IsRimdRecord.Instance, record);
            // writeNdjson is called for each kind even when its list is empty, so all four paths
            // are always handed to it.
            ProceduralInsightDump.writeNdjson<ProceduralInsightDump.InsightRecord>(Path.Combine(outputDirectory, "commits.ndjson"), fSharpList);
            ProceduralInsightDump.writeNdjson<ProceduralInsightDump.InsightRecord>(Path.Combine(outputDirectory, "eventPublishers.ndjson"), fSharpList2);
            ProceduralInsightDump.writeNdjson<ProceduralInsightDump.InsightRecord>(Path.Combine(outputDirectory, "userActions.ndjson"), fSharpList3);
            ProceduralInsightDump.writeNdjson<ProceduralInsightDump.InsightRecord>(Path.Combine(outputDirectory, "rimd.ndjson"), fSharpList4);
            ProceduralInsightDump.InsightDumpSummary value;
            DateTime utcNow = DateTime.UtcNow;
            // The "o" round-trip format of a UTC DateTime ends in Z. totalObjects is the filter
            // length, including objects that yielded nothing, and the four counts are the lengths
            // of the filtered lists.
            value = new ProceduralInsightDump.InsightDumpSummary(utcNow.ToString("o"), workspacePath, filteredObjects.Length, objectsWithInsights.contents, fSharpList.Length, fSharpList2.Length, fSharpList3.Length, fSharpList4.Length);
            // _summary.json is written last, after the four kind files.
            ProceduralInsightDump.writeSummary(Path.Combine(outputDirectory, "_summary.json"), value);
            IProgress<ProgressInfo> progress = this.progress;
            string[] array = new string[5];
            array[0] = "Done. ";
            // This total counts every sorted record, so it can exceed the sum of the four summary
            // counts when other insight kinds occur.
            int length = record.Length;
            array[1] = length.ToString((string)null, CultureInfo.InvariantCulture);
            array[2] = " insight records for ";
            length = objectsWithInsights.contents;
            array[3] = length.ToString((string)null, CultureInfo.InvariantCulture);
            array[4] = " objects.";
            progress.Report(new ProgressInfo(string.Concat(array), new ProgressIndex(0u, FSharpValueOption<uint>.ValueNone)));
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// A predicate with no state, shared through Instance. string.Equals is ordinal, so a kind of
    /// "commit" in any other casing does not match.
    /// </summary>
    [Serializable]
    internal sealed class IsCommitRecord : FSharpFunc<ProceduralInsightDump.InsightRecord, bool>
    {
        [DebuggerNonUserCode]
        internal IsCommitRecord()
        {
        }

        public override bool Invoke(ProceduralInsightDump.InsightRecord r)
        {
            return string.Equals(r.insightKindValue, "Commit");
        }
        internal static readonly ProceduralInsightDump.IsCommitRecord Instance = new ProceduralInsightDump.IsCommitRecord();
    }

    /// <summary>
    /// Matches only the exact text "EventPublisher"; the same ordinal rule as IsCommitRecord
    /// applies.
    /// </summary>
    [Serializable]
    internal sealed class IsEventPublisherRecord : FSharpFunc<ProceduralInsightDump.InsightRecord, bool>
    {
        [DebuggerNonUserCode]
        internal IsEventPublisherRecord()
        {
        }

        public override bool Invoke(ProceduralInsightDump.InsightRecord r)
        {
            return string.Equals(r.insightKindValue, "EventPublisher");
        }
        internal static readonly ProceduralInsightDump.IsEventPublisherRecord Instance = new ProceduralInsightDump.IsEventPublisherRecord();
    }

    /// <summary>
    /// Matches only the exact text "UserAction"; records of that kind go to userActions.ndjson.
    /// </summary>
    [Serializable]
    internal sealed class IsUserActionRecord : FSharpFunc<ProceduralInsightDump.InsightRecord, bool>
    {
        [DebuggerNonUserCode]
        internal IsUserActionRecord()
        {
        }

        public override bool Invoke(ProceduralInsightDump.InsightRecord r)
        {
            return string.Equals(r.insightKindValue, "UserAction");
        }
        internal static readonly ProceduralInsightDump.IsUserActionRecord Instance = new ProceduralInsightDump.IsUserActionRecord();
    }

    /// <summary>
    /// Matches only the exact text "Rimd". These records are the ones likely to carry rimdTable and
    /// rimdLabel values.
    /// </summary>
    [Serializable]
    internal sealed class IsRimdRecord : FSharpFunc<ProceduralInsightDump.InsightRecord, bool>
    {
        [DebuggerNonUserCode]
        internal IsRimdRecord()
        {
        }

        public override bool Invoke(ProceduralInsightDump.InsightRecord r)
        {
            return string.Equals(r.insightKindValue, "Rimd");
        }
        internal static readonly ProceduralInsightDump.IsRimdRecord Instance = new ProceduralInsightDump.IsRimdRecord();
    }
}
