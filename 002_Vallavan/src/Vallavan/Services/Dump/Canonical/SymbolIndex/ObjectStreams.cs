/*
 * Turns the symbol index's per-object data into named row streams. Each dump method walks one
 * index collection: the object symbols, the topology map, one of the two reference multimaps, or
 * the object graph's triples. It maps every element to a record plus the string values of that
 * stream's key columns, then passes the sequence to writeStream with a stream path and the key
 * column names. Object identity in every stream comes from Producer.objectKey applied to the
 * context and an integer symbol, so rows of different streams carry the same key text for the same
 * object. Most record types define an ordinal, field-by-field comparison that gives rows a
 * deterministic total order, and the small helpers turn F# option values into nullable fields or
 * union case names.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Services.Dump.Canonical.SymbolIndex;

/// <summary>
/// The per-object streams of the symbol index (<c>symbolIndex/objects/*</c>): one row per object
/// symbol, its topology rank, its member summary, the two reference-to-object multimaps and the
/// object dependency-graph edges. Rows are keyed by <see cref="Producer.objectKey"/>.
/// </summary>
public static partial class ObjectStreams
{
    // ----- ObjectInfoRecord -----
    // One row per object symbol: identity (stable key + kind + name + id + namespace),
    // location (extracted source path + body range) and its base object reference.

    /// <summary>
    /// One object per row of <c>symbolIndex/objects/objectInfoBySymbol</c>. <c>objectId</c> is null
    /// for objects without an id; the offsets are null when the index holds no object info for the
    /// symbol; <c>baseObjectRefKey</c> is <see cref="Producer.qualifiableRefKey"/> of the declared
    /// base object reference, null when the object has none.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectInfoRecord))]
    public sealed record ObjectInfoRecord(
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(0)] string ObjectKey,
        [property: JsonPropertyName("moduleKey"), JsonPropertyOrder(1)] string ModuleKey,
        [property: JsonPropertyName("objectType"), JsonPropertyOrder(2)] string ObjectType,
        [property: JsonPropertyName("name"), JsonPropertyOrder(3)] string Name,
        [property: JsonPropertyName("qualifiedName"), JsonPropertyOrder(4)] string QualifiedName,
        [property: JsonPropertyName("namespaceKey"), JsonPropertyOrder(5)] string NamespaceKey,
        [property: JsonPropertyName("objectId"), JsonPropertyOrder(6)] int? ObjectId,
        [property: JsonPropertyName("filePathKey"), JsonPropertyOrder(7)] string FilePathKey,
        [property: JsonPropertyName("baseObjectRefKey"), JsonPropertyOrder(8)] string BaseObjectRefKey,
        [property: JsonPropertyName("parseError"), JsonPropertyOrder(9)] bool ParseError,
        [property: JsonPropertyName("startOffset"), JsonPropertyOrder(10)] int? StartOffset,
        [property: JsonPropertyName("stopOffset"), JsonPropertyOrder(11)] int? StopOffset
    );

    // ----- ObjectTopologyRecord -----
    // One row per entry of the index's object topology map.

    /// <summary>
    /// One object per row of <c>symbolIndex/objects/objectTopologyMap</c>, with its rank.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectTopologyRecord))]
    public sealed record ObjectTopologyRecord(
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(0)] string ObjectKey,
        [property: JsonPropertyName("rank"), JsonPropertyOrder(1)] int Rank
    ) : IComparable<ObjectTopologyRecord>, IComparable
    {
        /// <summary>
        /// Orders first by object key, then by rank. For example ("A", 2) comes before ("B", 0),
        /// and ("A", 1) comes before ("A", 2).
        /// </summary>
        public int CompareTo(ObjectTopologyRecord? other)
        {
            // A null argument sorts before every record, which is the usual IComparable convention
            // that any instance is greater than null.
            if (other is null) return 1;
            // CompareOrdinal compares UTF-16 code units, so the order does not depend on the
            // current culture and "Z" sorts before "a".
            int c = string.CompareOrdinal(ObjectKey, other.ObjectKey);
            return c != 0 ? c : Rank.CompareTo(other.Rank);
        }

        /// <summary>
        /// The non-generic overload casts its argument. A null argument reaches the null branch and
        /// returns 1, while an object of another type throws InvalidCastException.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((ObjectTopologyRecord?)obj);
    }

    // ----- ObjectMemberSummaryRecord -----
    // Per-object member-node cardinalities + flags.

    /// <summary>
    /// One object per row of <c>symbolIndex/objects/objectMemberSummary</c>. The counts are the sizes
    /// of the node's member maps; the procedure count is read off the symbol node.
    /// <c>obsoleteState</c>/<c>codeunitSubtype</c> are the F# union case names, null when absent.
    /// <c>primaryKeyFieldCount</c> is the number of primary key fields.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectMemberSummaryRecord))]
    public sealed record ObjectMemberSummaryRecord(
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(0)] string ObjectKey,
        [property: JsonPropertyName("properties"), JsonPropertyOrder(1)] int Properties,
        [property: JsonPropertyName("triggers"), JsonPropertyOrder(2)] int Triggers,
        [property: JsonPropertyName("fields"), JsonPropertyOrder(3)] int Fields,
        [property: JsonPropertyName("modifyFields"), JsonPropertyOrder(4)] int ModifyFields,
        [property: JsonPropertyName("keys"), JsonPropertyOrder(5)] int Keys,
        [property: JsonPropertyName("fieldGroups"), JsonPropertyOrder(6)] int FieldGroups,
        [property: JsonPropertyName("enumValues"), JsonPropertyOrder(7)] int EnumValues,
        [property: JsonPropertyName("dotNetTypes"), JsonPropertyOrder(8)] int DotNetTypes,
        [property: JsonPropertyName("procedures"), JsonPropertyOrder(9)] int Procedures,
        [property: JsonPropertyName("events"), JsonPropertyOrder(10)] int Events,
        [property: JsonPropertyName("pageControls"), JsonPropertyOrder(11)] int PageControls,
        [property: JsonPropertyName("modifyControls"), JsonPropertyOrder(12)] int ModifyControls,
        [property: JsonPropertyName("pageActions"), JsonPropertyOrder(13)] int PageActions,
        [property: JsonPropertyName("modifyActions"), JsonPropertyOrder(14)] int ModifyActions,
        [property: JsonPropertyName("pageViews"), JsonPropertyOrder(15)] int PageViews,
        [property: JsonPropertyName("analysisViews"), JsonPropertyOrder(16)] int AnalysisViews,
        [property: JsonPropertyName("reportDataItems"), JsonPropertyOrder(17)] int ReportDataItems,
        [property: JsonPropertyName("modifyReportDataItems"), JsonPropertyOrder(18)] int ModifyReportDataItems,
        [property: JsonPropertyName("reportColumns"), JsonPropertyOrder(19)] int ReportColumns,
        [property: JsonPropertyName("queryDataItems"), JsonPropertyOrder(20)] int QueryDataItems,
        [property: JsonPropertyName("queryColumns"), JsonPropertyOrder(21)] int QueryColumns,
        [property: JsonPropertyName("queryFilters"), JsonPropertyOrder(22)] int QueryFilters,
        [property: JsonPropertyName("xmlPortTableElements"), JsonPropertyOrder(23)] int XmlPortTableElements,
        [property: JsonPropertyName("xmlPortTextElements"), JsonPropertyOrder(24)] int XmlPortTextElements,
        [property: JsonPropertyName("xmlPortTextAttributes"), JsonPropertyOrder(25)] int XmlPortTextAttributes,
        [property: JsonPropertyName("xmlPortFieldElements"), JsonPropertyOrder(26)] int XmlPortFieldElements,
        [property: JsonPropertyName("xmlPortFieldAttributes"), JsonPropertyOrder(27)] int XmlPortFieldAttributes,
        [property: JsonPropertyName("protectedVariables"), JsonPropertyOrder(28)] int ProtectedVariables,
        [property: JsonPropertyName("hasRequestPage"), JsonPropertyOrder(29)] bool HasRequestPage,
        [property: JsonPropertyName("isTableTypeTemporary"), JsonPropertyOrder(30)] bool IsTableTypeTemporary,
        [property: JsonPropertyName("obsoleteState"), JsonPropertyOrder(31)] string ObsoleteState,
        [property: JsonPropertyName("codeunitSubtype"), JsonPropertyOrder(32)] string CodeunitSubtype,
        [property: JsonPropertyName("primaryKeyFieldCount"), JsonPropertyOrder(33)] int PrimaryKeyFieldCount,
        [property: JsonPropertyName("usesDotNetType"), JsonPropertyOrder(34)] bool UsesDotNetType
    ) : IComparable<ObjectMemberSummaryRecord>, IComparable
    {
        // Gives a full field-by-field order: key, then the counts in Counts() order, then the two
        // flags, the two names, the primary key count and UsesDotNetType. Two rows compare as
        // equal only when every field matches.
        public int CompareTo(ObjectMemberSummaryRecord? other)
        {
            // Null sorts first, as in the other record comparisons.
            if (other is null) return 1;
            int c = string.CompareOrdinal(ObjectKey, other.ObjectKey);
            if (c != 0) return c;
            // Both arrays come from the same Counts method, so they have equal length and index i
            // names the same member on both sides. A new count property takes part in the ordering
            // only if it is also added to Counts.
            int[] counts = Counts(), otherCounts = other.Counts();
            // The first differing count decides the result. If Properties ties at 3 and Triggers
            // is 1 against 4, the result is negative and no later field is read.
            for (int i = 0; i < counts.Length; i++)
            {
                c = counts[i].CompareTo(otherCounts[i]);
                if (c != 0) return c;
            }
            // bool.CompareTo places false before true, so a row without a request page sorts
            // before one with a request page when all counts tie.
            c = HasRequestPage.CompareTo(other.HasRequestPage);
            if (c != 0) return c;
            c = IsTableTypeTemporary.CompareTo(other.IsTableTypeTemporary);
            if (c != 0) return c;
            // CompareOrdinal treats null as less than any non-null string, so a row with no
            // obsolete state sorts before one carrying a case name.
            c = string.CompareOrdinal(ObsoleteState, other.ObsoleteState);
            if (c != 0) return c;
            c = string.CompareOrdinal(CodeunitSubtype, other.CodeunitSubtype);
            if (c != 0) return c;
            // PrimaryKeyFieldCount is not part of Counts, so it is compared only after the two
            // names and not in sequence with the other counts.
            c = PrimaryKeyFieldCount.CompareTo(other.PrimaryKeyFieldCount);
            return c != 0 ? c : UsesDotNetType.CompareTo(other.UsesDotNetType);
        }

        public int CompareTo(object? obj) => CompareTo((ObjectMemberSummaryRecord?)obj);

        // Builds a fresh array on every call, so each comparison allocates two arrays. The element
        // order here sets the comparison priority among the counts and follows the constructor's
        // order for these members.
        private int[] Counts() => new[]
        {
            Properties, Triggers, Fields, ModifyFields, Keys, FieldGroups, EnumValues, DotNetTypes,
            Procedures, Events, PageControls, ModifyControls, PageActions, ModifyActions, PageViews,
            AnalysisViews, ReportDataItems, ModifyReportDataItems, ReportColumns, QueryDataItems,
            QueryColumns, QueryFilters, XmlPortTableElements, XmlPortTextElements, XmlPortTextAttributes,
            XmlPortFieldElements, XmlPortFieldAttributes, ProtectedVariables
        };
    }

    // ----- ObjectMemberRecord -----

    /// <summary>
    /// One member of an object per row: its kind and name, with an optional member index and
    /// overload count.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectMemberRecord))]
    public sealed record ObjectMemberRecord(
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(0)] string ObjectKey,
        [property: JsonPropertyName("memberKind"), JsonPropertyOrder(1)] string MemberKind,
        [property: JsonPropertyName("memberName"), JsonPropertyOrder(2)] string MemberName,
        [property: JsonPropertyName("memberIndex"), JsonPropertyOrder(3)] int? MemberIndex,
        [property: JsonPropertyName("overloadCount"), JsonPropertyOrder(4)] int? OverloadCount
    );

    // ----- ObjectSymbolByRefRecord -----
    // Rows of the reference-to-object multimaps; qualifiable and qualified reference keys share
    // this record, one stream each.

    /// <summary>
    /// One (reference → object) row per multimap entry, in the multimap's key and value order.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectSymbolByRefRecord))]
    public sealed record ObjectSymbolByRefRecord(
        [property: JsonPropertyName("refKey"), JsonPropertyOrder(0)] string RefKey,
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(1)] string ObjectKey
    ) : IComparable<ObjectSymbolByRefRecord>, IComparable
    {
        /// <summary>
        /// Orders by reference key, then by object key, both ordinal. A multimap key that maps to
        /// several objects yields rows that differ only in ObjectKey, and those rows are ordered by
        /// it.
        /// </summary>
        public int CompareTo(ObjectSymbolByRefRecord? other)
        {
            if (other is null) return 1;
            int c = string.CompareOrdinal(RefKey, other.RefKey);
            return c != 0 ? c : string.CompareOrdinal(ObjectKey, other.ObjectKey);
        }

        /// <summary>
        /// Same casting behaviour as the other non-generic overloads: null returns 1 and a foreign
        /// type throws.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((ObjectSymbolByRefRecord?)obj);
    }

    // ----- ObjectGraphEdgeRecord -----
    // One row per dependency triple of the object graph, in the graph's triple order.

    /// <summary>
    /// One triple per dependency: source object × dependency kind × target. A symbolic target
    /// carries <c>targetObjectKey</c>, a syntactic one <c>targetRefKey</c>; the other is null.
    /// </summary>
    [method: System.Diagnostics.CodeAnalysis.DynamicDependency(
        System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObjectGraphEdgeRecord))]
    public sealed record ObjectGraphEdgeRecord(
        [property: JsonPropertyName("sourceObjectKey"), JsonPropertyOrder(0)] string SourceObjectKey,
        [property: JsonPropertyName("dependencyKind"), JsonPropertyOrder(1)] string DependencyKind,
        [property: JsonPropertyName("targetKind"), JsonPropertyOrder(2)] string TargetKind,
        [property: JsonPropertyName("targetObjectKey"), JsonPropertyOrder(3)] string? TargetObjectKey,
        [property: JsonPropertyName("targetRefKey"), JsonPropertyOrder(4)] string? TargetRefKey
    ) : IComparable<ObjectGraphEdgeRecord>, IComparable
    {
        /// <summary>
        /// Five-level ordinal order. As dumpObjectGraphEdges fills them, exactly one of
        /// TargetObjectKey and TargetRefKey is set, and TargetKind is compared first. Because of
        /// this, rows of different target kinds never reach the comparison of the nullable fields.
        /// </summary>
        public int CompareTo(ObjectGraphEdgeRecord? other)
        {
            if (other is null) return 1;
            int c = string.CompareOrdinal(SourceObjectKey, other.SourceObjectKey);
            if (c != 0) return c;
            c = string.CompareOrdinal(DependencyKind, other.DependencyKind);
            if (c != 0) return c;
            c = string.CompareOrdinal(TargetKind, other.TargetKind);
            if (c != 0) return c;
            // For two Symbolic rows the object keys decide and the null ref keys then tie. For two
            // Syntactic rows both object keys are null, CompareOrdinal returns 0, and the ref keys
            // decide.
            c = string.CompareOrdinal(TargetObjectKey, other.TargetObjectKey);
            return c != 0 ? c : string.CompareOrdinal(TargetRefKey, other.TargetRefKey);
        }

        /// <summary>
        /// Casts like the other non-generic overloads.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((ObjectGraphEdgeRecord?)obj);
    }

    /// <summary>Combined per-stream (count, json) pairs.</summary>
    public sealed record ObjectsDumpResult(
        System.Collections.Generic.IReadOnlyDictionary<string, (int Count, string Json)> Streams);

    /// <summary>An F# value option as a record's optional field.</summary>
    internal static int? nullableInt(FSharpValueOption<int> id) =>
        id.IsSome ? (int?)id.Item : null;

    /// <summary>
    /// F# represents None as null, so the static get_IsSome is used rather than an instance call,
    /// which would fail on None. For a present value, ToString gives the union case name; when
    /// absent the result is null.
    /// </summary>
    internal static string? obsoleteStateText(FSharpOption<ObsoleteState> s) =>
        FSharpOption<ObsoleteState>.get_IsSome(s) ? s.Value.ToString() : null;

    /// <summary>
    /// Same conversion for the codeunit subtype option, giving a case name or null.
    /// </summary>
    internal static string? codeunitSubtypeText(FSharpOption<CodeunitSubtype> s) =>
        FSharpOption<CodeunitSubtype>.get_IsSome(s) ? s.Value.ToString() : null;

    /// <summary><c>ObjectDependencyKind.ToString()</c> (an F# union case's name).</summary>
    internal static string dependencyKindText(Vallavan.Index.ObjectDependencyKind k) => k.ToString();

    // ----- Emission -----

    /// <summary><c>symbolIndex/objects/objectInfoBySymbol</c>.</summary>
    internal static (int Count, string Json) dumpObjectInfo(Producer.WorkspaceContext ctx) =>
        writeStream<ObjectInfoRecord>(
            ctx,
            "symbolIndex/objects/objectInfoBySymbol",
            new[] { "objectKey" },
            SeqModule.Map(FuncConvert.FromFunc<int, Tuple<ObjectInfoRecord, string[]>>(sym =>
            {
                // Runs once per object symbol. The node n supplies identity and location. The
                // offsets stay null unless ObjectInfoBySymbol holds an entry for the symbol.
                var n = ctx.index.Object(sym);
                int? pstart = null, pstop = null;
                if (ctx.index.Data.ObjectInfoBySymbol.TryGetValue(sym, out var info))
                {
                    // The start offset is the StartIndex of the start position and the stop offset
                    // is the StopIndex of the stop position, both taken as they stand.
                    pstart = info.StartPosition.StartIndex;
                    pstop = info.StopPosition.StopIndex;
                }
                // The key is read through two Item levels of the value objectKey returns. The same
                // text becomes both the first column and the row's only key value.
                var okey = Producer.objectKey(ctx, sym).Item.Item;
                // Each key is derived through a chain. The module GUID text is canonicalized, then
                // composed. A node without a namespace falls back to NamespaceName.Global. The
                // file path is made workspace-relative, canonicalized as an extracted app path,
                // then composed. The base reference is wrapped without a GUID so it keys the same
                // way as syntactic graph targets.
                var row = new ObjectInfoRecord(
                    ObjectKey: okey,
                    ModuleKey: Identity.composeModuleKey(Normalization.canonicalModuleGuid(n.ModuleId.ToString())).Item.Item,
                    ObjectType: Typex_ObjectType.CanonicalName(n.ObjectType),
                    Name: n.Name,
                    QualifiedName: n.QualifiedName.ToAlString(FSharpOption<char>.None),
                    NamespaceKey: Identity.composeNamespaceKey(Producer.canonicalNamespace(n.NamespaceName is { } ns ? ns.Value : NamespaceName.Global)).Item.Item,
                    ObjectId: nullableInt(n.Id),
                    FilePathKey: Identity.composeFilePathKey(Normalization.canonicalizeExtractedAppPath(Normalization.workspaceRelative(ctx.workspaceRoot, n.Path.Virtualize.Name))).Item.Item,
                    BaseObjectRefKey: n.BaseObjectReference is { } bor ? Producer.qualifiableRefKey(new Vallavan.Workspace.QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, bor.Value)).Item.Item : null,
                    ParseError: n.ParseError,
                    StartOffset: pstart,
                    StopOffset: pstop);
                // A one-element key array, matching the single "objectKey" key column of this
                // stream.
                return new Tuple<ObjectInfoRecord, string[]>(row, new[] { okey });
            }), ctx.index.ObjectSymbols));

    /// <summary><c>symbolIndex/objects/objectTopologyMap</c>.</summary>
    internal static (int Count, string Json) dumpObjectTopology(Producer.WorkspaceContext ctx) =>
        writeStream<ObjectTopologyRecord>(
            ctx,
            "symbolIndex/objects/objectTopologyMap",
            new[] { "objectKey" },
            SeqModule.Map(FuncConvert.FromFunc<KeyValuePair<int, int>, Tuple<ObjectTopologyRecord, string[]>>(kvp =>
            {
                // The topology map's key is the symbol and its value is the rank. The rank is
                // written unchanged next to the symbol's object key.
                var okey = Producer.objectKey(ctx, kvp.Key).Item.Item;
                // As with object info, the key array holds only the object key.
                return new Tuple<ObjectTopologyRecord, string[]>(new ObjectTopologyRecord(okey, kvp.Value), new[] { okey });
            }), ctx.index.Data.ObjectTopologyMap));

    /// <summary><c>symbolIndex/objects/objectMemberSummary</c>.</summary>
    internal static (int Count, string Json) dumpObjectMemberSummary(Producer.WorkspaceContext ctx) =>
        writeStream<ObjectMemberSummaryRecord>(
            ctx,
            "symbolIndex/objects/objectMemberSummary",
            new[] { "objectKey" },
            SeqModule.Map(FuncConvert.FromFunc<int, Tuple<ObjectMemberSummaryRecord, string[]>>(sym =>
            {
                // Runs once per object symbol, in the order of ctx.index.ObjectSymbols, the same
                // sequence used for object info.
                var n = ctx.index.Object(sym);
                // Most counts below are the Count of one of the node data's maps. The exception is
                // Procedures, which SeqModule.Length gets by enumerating n.Procedures.
                var d = n.Data;
                var okey = Producer.objectKey(ctx, sym).Item.Item;
                // HasRequestPage is true when RequestPage is non-null. PrimaryKeyFieldCount is the
                // length of PrimaryKeyFields. The two names come from the option helpers and are
                // null when absent.
                var row = new ObjectMemberSummaryRecord(
                    ObjectKey: okey,
                    Properties: d.PropertyMap.Count,
                    Triggers: d.TriggerMap.Count,
                    Fields: d.FieldMap.Count,
                    ModifyFields: d.ModifyFieldMap.Count,
                    Keys: d.KeyMap.Count,
                    FieldGroups: d.FieldGroupMap.Count,
                    EnumValues: d.EnumValueMap.Count,
                    DotNetTypes: d.DotNetTypeMap.Count,
                    Procedures: SeqModule.Length(n.Procedures),
                    Events: d.EventMap.Count,
                    PageControls: d.PageControlMap.Count,
                    ModifyControls: d.ModifyControlMap.Count,
                    PageActions: d.PageActionMap.Count,
                    ModifyActions: d.ModifyActionMap.Count,
                    PageViews: d.PageViewMap.Count,
                    AnalysisViews: d.AnalysisViewMap.Count,
                    ReportDataItems: d.ReportDataItemMap.Count,
                    ModifyReportDataItems: d.ModifyReportDataItemMap.Count,
                    ReportColumns: d.ReportColumnMap.Count,
                    QueryDataItems: d.QueryDataItemMap.Count,
                    QueryColumns: d.QueryColumnMap.Count,
                    QueryFilters: d.QueryFilterMap.Count,
                    XmlPortTableElements: d.XmlPortTableElementMap.Count,
                    XmlPortTextElements: d.XmlPortTextElementMap.Count,
                    XmlPortTextAttributes: d.XmlPortTextAttributeMap.Count,
                    XmlPortFieldElements: d.XmlPortFieldElementMap.Count,
                    XmlPortFieldAttributes: d.XmlPortFieldAttributeMap.Count,
                    ProtectedVariables: d.ProtectedVariableMap.Count,
                    HasRequestPage: d.RequestPage is not null,
                    IsTableTypeTemporary: d.IsTableTypeTemporary,
                    ObsoleteState: obsoleteStateText(d.ObsoleteState),
                    CodeunitSubtype: codeunitSubtypeText(d.CodeunitSubtype),
                    PrimaryKeyFieldCount: d.PrimaryKeyFields.Length,
                    UsesDotNetType: n.UsesDotNetType);
                // One key value, matching the "objectKey" key column.
                return new Tuple<ObjectMemberSummaryRecord, string[]>(row, new[] { okey });
            }), ctx.index.ObjectSymbols));

    /// <summary>
    /// <c>symbolIndex/objects/objectSymbolsByQualifiableRef</c>. The qualifiable-reference multimap.
    /// </summary>
    internal static (int Count, string Json) dumpQualifiableRefMappings(Producer.WorkspaceContext ctx)
    {
        // A C# iterator, so the multimap is walked only as the returned sequence is enumerated,
        // one row at a time.
        IEnumerable<Tuple<ObjectSymbolByRefRecord, string[]>> rows()
        {
            // The outer loop visits each reference key. Its ref key text is computed once and
            // reused for every object stored under it.
            foreach (var qref in ctx.index.Data.ObjectSymbolsByQualifiableRef.Keys)
            {
                var rk = Producer.qualifiableRefKey(qref).Item.Item;
                // GetValues yields the symbols under this reference, one row per pair. For
                // example, a reference mapped to three objects produces three rows with the same
                // refKey.
                foreach (var sym in ctx.index.Data.ObjectSymbolsByQualifiableRef.GetValues(qref))
                {
                    var ok = Producer.objectKey(ctx, sym).Item.Item;
                    // Two key values, in the same order as the key columns ("refKey",
                    // "objectKey").
                    yield return new Tuple<ObjectSymbolByRefRecord, string[]>(new ObjectSymbolByRefRecord(rk, ok), new[] { rk, ok });
                }
            }
        }

        // The iterator is passed to writeStream unevaluated, so the multimap is read while the
        // stream is produced.
        return writeStream<ObjectSymbolByRefRecord>(
            ctx,
            "symbolIndex/objects/objectSymbolsByQualifiableRef",
            new[] { "refKey", "objectKey" },
            rows());
    }

    /// <summary>
    /// <c>symbolIndex/objects/objectSymbolsByQualifiedRef</c>. The qualified-reference multimap.
    /// </summary>
    internal static (int Count, string Json) dumpQualifiedRefMappings(Producer.WorkspaceContext ctx)
    {
        // Same shape as the qualifiable-reference iterator. It walks the qualified-reference
        // multimap and keys each reference with qualifiedRefKey.
        IEnumerable<Tuple<ObjectSymbolByRefRecord, string[]>> rows()
        {
            foreach (var qref in ctx.index.Data.ObjectSymbolsByQualifiedRef.Keys)
            {
                // Qualified references use their own key function. Their ref keys are made
                // differently from those in the qualifiable stream, even though the record type is
                // shared.
                var rk = Producer.qualifiedRefKey(qref).Item.Item;
                foreach (var sym in ctx.index.Data.ObjectSymbolsByQualifiedRef.GetValues(qref))
                {
                    // The object key for each stored symbol is made the same way as in every other
                    // stream, so rows join on it.
                    var ok = Producer.objectKey(ctx, sym).Item.Item;
                    // Key values again follow ("refKey", "objectKey").
                    yield return new Tuple<ObjectSymbolByRefRecord, string[]>(new ObjectSymbolByRefRecord(rk, ok), new[] { rk, ok });
                }
            }
        }

        return writeStream<ObjectSymbolByRefRecord>(
            ctx,
            "symbolIndex/objects/objectSymbolsByQualifiedRef",
            new[] { "refKey", "objectKey" },
            rows());
    }

    /// <summary>
    /// <c>symbolIndex/objects/objectGraph_edges</c>. The dependency triples.
    /// </summary>
    internal static (int Count, string Json) dumpObjectGraphEdges(Producer.WorkspaceContext ctx) =>
        writeStream<ObjectGraphEdgeRecord>(
            ctx,
            "symbolIndex/objects/objectGraph_edges",
            new[] { "sourceObjectKey", "dependencyKind", "targetKind", "targetKey" },
            SeqModule.Map(FuncConvert.FromFunc<Vallavan.Index.ObjectGraphTriple, Tuple<ObjectGraphEdgeRecord, string[]>>(t =>
            {
                // Every edge's source is an object symbol, keyed like the rows of the other
                // streams.
                var skey = Producer.objectKey(ctx, t.Source).Item.Item;
                // The dependency kind is written as its ToString text, which for an F# union is
                // the case name, the same text dependencyKindText produces.
                var dk = t.Dependency.ToString();
                string tkind; string? tokey; string? trkey;
                // A target is either Syntactic, holding a reference, or Symbolic, holding a
                // symbol. The else branch casts directly to Symbolic, so any target that is not
                // Syntactic must be Symbolic or the cast throws.
                if (t.Target is Vallavan.Index.ObjectGraphNode.Syntactic syn)
                {
                    tkind = "Syntactic";
                    tokey = null;
                    // A syntactic target is keyed like a base object reference: wrapped as a
                    // qualifiable reference with no GUID and passed through qualifiableRefKey. A
                    // target and a base reference to the same name therefore give equal text.
                    trkey = Producer.qualifiableRefKey(new Vallavan.Workspace.QualifiableObjectReference(FSharpValueOption<Guid>.ValueNone, syn.Item)).Item.Item;
                }
                else
                {
                    var sym = (Vallavan.Index.ObjectGraphNode.Symbolic)t.Target;
                    tkind = "Symbolic";
                    // A symbolic target gets an object key, and the ref key stays null. This keeps
                    // the rule that exactly one target field is set.
                    tokey = Producer.objectKey(ctx, sym.Item).Item.Item;
                    trkey = null;
                }
                // Four key values for four key columns. The fourth, "targetKey", takes whichever
                // target key is set. For example, a Symbolic edge gives [source key, case name,
                // "Symbolic", target object key].
                return new Tuple<ObjectGraphEdgeRecord, string[]>(new ObjectGraphEdgeRecord(skey, dk, tkind, tokey, trkey), new[] { skey, dk, tkind, tokey ?? trkey });
            }), ctx.index.Data.ObjectGraph.Triples));
}
