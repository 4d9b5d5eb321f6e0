/*
 * Defines the request and response records for the search_object_outline tool over a single AL
 * object, plus the two kinds enums it uses. The Description, JsonPropertyName and
 * JsonPropertyOrder attributes set the serialized shape and the schema text, and the records
 * themselves hold data only. A Request nests an optional list of SelectionClause values, and each
 * clause may carry a BodyFilter and a SelectionProjection. An AlOutlineResult carries the rendered
 * outline and, optionally, an OutlineSummaryResult built from SectionSummary entries. Each record
 * implements IComparable by comparing its fields in declaration order and returning the first
 * non-zero result, using F# structural comparison for options, lists and maps and ordinal
 * comparison for plain strings.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

/// <summary>
/// Request for search_object_outline: the structural outline of a single AL
/// object, restricted to the declarations its selection selects.
///
/// The selection is a list of clauses, OR-composed. Each clause carries its own
/// kinds / queryRegex / access / fieldClass / bodyFilter predicates — predicates
/// that cannot apply to a clause's kinds are dead *within that clause* — plus the
/// clause's own projection.
/// </summary>
[RequireQualifiedAccess]
public static class OutlineMcpData
{
    /// <summary>
    /// Orders two requests lexicographically by object address, extensions mode, selection, output
    /// and paging, so a later field only breaks ties left by earlier ones. F# structural comparison
    /// ranks None below any Some. Two requests for the same object, one with no extensions and one
    /// with Some Merge, therefore compare as negative at the second step, and selection is never
    /// looked at. Both arguments must be non-null, because fields are read directly;
    /// Request.CompareTo checks its argument before calling here.
    /// </summary>
    internal static int CompareRequests(Request left, Request right)
    {
        // Structural comparison of the address value; a non-zero result decides the whole ordering
        // at once.
        int result = LanguagePrimitives.GenericComparison(left.objectAddress, right.objectAddress);
        if (result != 0) return result;
        result = LanguagePrimitives.GenericComparison(left.extensions, right.extensions);
        if (result != 0) return result;
        result = LanguagePrimitives.GenericComparison(left.selection, right.selection);
        if (result != 0) return result;
        result = LanguagePrimitives.GenericComparison(left.output, right.output);
        if (result != 0) return result;
        return LanguagePrimitives.GenericComparison(left.paging, right.paging);
    }

    /// <summary>
    /// Orders summaries by object kind, name, total count, section list and kind-count map, in that
    /// order. It is shared with OutlineSummaryResult.CompareTo, which handles a null argument, so
    /// both inputs here must be non-null.
    /// </summary>
    internal static int CompareSummaryResults(OutlineSummaryResult left, OutlineSummaryResult right)
    {
        // The kind is compared through its underlying integer, so the ordering follows the numeric
        // values McpObjectKind assigns, not the alphabetical order of its names.
        int result = ((int)left.objectKind).CompareTo((int)right.objectKind);
        if (result != 0) return result;
        // Ordinal comparison is case-sensitive and goes by character code: "Customer" sorts before
        // "customer" because 'C' (67) is below 'c' (99).
        result = string.CompareOrdinal(left.objectName, right.objectName);
        if (result != 0) return result;
        result = left.totalCount.CompareTo(right.totalCount);
        if (result != 0) return result;
        // F# list comparison goes element by element, using SectionSummary.CompareTo. A list that
        // is a prefix of the other sorts first.
        result = LanguagePrimitives.GenericComparison(left.sections, right.sections);
        if (result != 0) return result;
        return LanguagePrimitives.GenericComparison(left.kindCounts, right.kindCounts);
    }

    /// <summary>
    /// Optional per-procedure body filter within a clause. Scans a procedure's own
    /// source lines.
    /// </summary>
    [Description("Searches a procedure's or trigger's own source lines: its attribute lines and declaration line through its closing 'end'. Adds one source read for the object when any clause carries a bodyFilter.")]
    public sealed record BodyFilter : IComparable<BodyFilter>, IComparable
    {
        /// <summary>
        /// The backing fields are internal and the public properties only read them, so after
        /// construction a value changes only through record with-expressions.
        /// </summary>
        internal string lineTextRegex;
        internal FSharpOption<int> contextLines;
        internal FSharpOption<int> maxMatchesPerProcedure;
        internal FSharpOption<McpLineBasis> lineBasis;

        /// <summary>
        /// The constructor stores every argument exactly as given and validates nothing. A None
        /// option stays None, and the defaults named in the property descriptions (2 context lines,
        /// 5 matches, File basis) are not applied by this type.
        /// </summary>
        public BodyFilter(string lineTextRegex, FSharpOption<int> contextLines, FSharpOption<int> maxMatchesPerProcedure, FSharpOption<McpLineBasis> lineBasis)
        {
            this.lineTextRegex = lineTextRegex;
            this.contextLines = contextLines;
            this.maxMatchesPerProcedure = maxMatchesPerProcedure;
            this.lineBasis = lineBasis;
        }

        /// <summary>
        /// The pattern is kept as a raw string and is not compiled here, so a malformed pattern is
        /// not rejected when this record is built.
        /// </summary>
        [Description("RE2 regular expression matched case-insensitively against each source line of the procedure, its attribute and declaration lines included. Not auto-anchored — omit ^ / $ for substring matching; escape metacharacters to match them literally, e.g. \"Customer\\.Get\\(\".")]
        [JsonPropertyName("lineTextRegex")]
        [JsonPropertyOrder(0)]
        public string LineTextRegex => lineTextRegex;

        /// <summary>
        /// The Range attribute allows 0, which the description defines as match lines only. The
        /// attribute is metadata on the property; the constructor does not enforce it.
        /// </summary>
        [Description("Lines of source context to include above and below each match. Default 2. Set to 0 to render only the match lines themselves; context never crosses procedure boundaries.")]
        [JsonPropertyName("contextLines")]
        [JsonPropertyOrder(2)]
        [Range(0, Int32.MaxValue)]
        public FSharpOption<int> ContextLines => contextLines;

        /// <summary>
        /// Unlike contextLines, the lower bound here is 1, so zero matches per procedure falls
        /// outside the declared range.
        /// </summary>
        [Description("Maximum matches to report per procedure. Default 5.")]
        [JsonPropertyName("maxMatchesPerProcedure")]
        [JsonPropertyOrder(3)]
        [Range(1, Int32.MaxValue)]
        public FSharpOption<int> MaxMatchesPerProcedure => maxMatchesPerProcedure;

        /// <summary>
        /// The option wraps McpLineBasis. None leaves the choice of basis to whoever consumes the
        /// filter, as the description's default indicates.
        /// </summary>
        [Description("Basis for the L{n} line numbers in match/context annotations, all 0-based like the line indices get_source_code and object_to_source take. Default File — offsets into the .al file. Object counts from the object's declaration line, Procedure from the procedure's first line — its first attribute line where it carries attributes, otherwise its declaration. The rendered 'lines=' label names the basis in effect.")]
        [JsonPropertyName("lineBasis")]
        [JsonPropertyOrder(4)]
        public FSharpOption<McpLineBasis> LineBasis => lineBasis;

        /// <summary>
        /// Compares pattern, context lines, match cap and line basis in turn. Any non-null filter
        /// ranks above null (result 1). Patterns "A" and "a" order by ordinal code, so "A" comes
        /// first whatever the other fields hold.
        /// </summary>
        public int CompareTo(BodyFilter obj)
        {
            if (obj is null) return 1;
            int result = string.CompareOrdinal(lineTextRegex, obj.lineTextRegex);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(contextLines, obj.contextLines);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(maxMatchesPerProcedure, obj.maxMatchesPerProcedure);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparison(lineBasis, obj.lineBasis);
        }

        /// <summary>
        /// The cast makes an argument of any other runtime type throw InvalidCastException. A null
        /// argument passes the cast and reaches the null check above.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((BodyFilter)obj);
    }

    /// <summary>
    /// Per-clause output shape. detailGroups subtracts from the default-on
    /// skeleton property set; expand adds default-off projections.
    /// </summary>
    [Description("Per-clause output shape. detailGroups subtracts from the default-on skeleton property set; expand adds default-off projections.")]
    public sealed record SelectionProjection : IComparable<SelectionProjection>, IComparable
    {
        /// <summary>
        /// detailGroups has three meaningful states: None keeps every standard group, Some of an
        /// empty list suppresses all of them, and Some of a list keeps only the listed groups.
        /// </summary>
        internal FSharpOption<FSharpList<McpDetailGroup>> detailGroups;
        /// <summary>
        /// For expand, None and Some of an empty list both mean no opt-in projection. Only a
        /// non-empty list adds anything.
        /// </summary>
        internal FSharpOption<FSharpList<McpExpand>> expand;

        /// <summary>
        /// Stores both lists unchanged. Duplicate or empty lists are accepted here and only
        /// interpreted by the renderer.
        /// </summary>
        public SelectionProjection(FSharpOption<FSharpList<McpDetailGroup>> detailGroups, FSharpOption<FSharpList<McpExpand>> expand)
        {
            this.detailGroups = detailGroups;
            this.expand = expand;
        }

        [Description("Standard detail groups to render for members matched by this clause. Omit (null) for all standard groups. [] to suppress every standard group.")]
        [JsonPropertyName("detailGroups")]
        [JsonPropertyOrder(0)]
        public FSharpOption<FSharpList<McpDetailGroup>> DetailGroups => detailGroups;

        [Description("Opt-in projections rendered alongside members matched by this clause. Never rendered unless listed. Omit or [] for none.")]
        [JsonPropertyName("expand")]
        [JsonPropertyOrder(1)]
        public FSharpOption<FSharpList<McpExpand>> Expand => expand;

        /// <summary>
        /// Compares the detail groups before the expand lists. Because None ranks below Some, a
        /// projection that omits detailGroups sorts before one that passes an explicit empty list.
        /// </summary>
        public int CompareTo(SelectionProjection obj)
        {
            if (obj is null) return 1;
            int result = LanguagePrimitives.GenericComparison(detailGroups, obj.detailGroups);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparison(expand, obj.expand);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SelectionProjection)obj);
    }

    /// <summary>
    /// Selects members of specific kinds, with per-kind predicates and output
    /// shape. Multiple clauses are OR-composed — a node is included if any
    /// clause matches it.
    /// </summary>
    [Description("Selects members of specific kinds, with per-kind predicates and output shape. Multiple clauses are OR-composed — a node is included if any clause matches it.")]
    public sealed record SelectionClause : IComparable<SelectionClause>, IComparable
    {
        /// <summary>
        /// None means every kind. The MinItems(1) marker on the property states that a present list
        /// must hold at least one kind, so Some of an empty list is outside the declared schema.
        /// </summary>
        internal FSharpOption<FSharpList<OutlineSelectionKind>> kinds;
        /// <summary>
        /// Kept as an optional raw pattern string; None matches every member name.
        /// </summary>
        internal FSharpOption<string> queryRegex;
        /// <summary>
        /// A three-state flag: None, Some true, Some false. The description gives true as the
        /// default, so None behaves like Some true.
        /// </summary>
        internal FSharpOption<bool> includeObsolete;
        internal FSharpOption<FSharpList<McpProcedureAccess>> access;
        internal FSharpOption<FSharpList<McpFieldClass>> fieldClass;
        /// <summary>
        /// A single optional role rather than a list, unlike access and fieldClass, so one clause
        /// can restrict to only one role.
        /// </summary>
        internal FSharpOption<McpEventRole> eventRole;
        /// <summary>
        /// Fully qualified because the property BodyFilter below has the same name as the nested
        /// record type.
        /// </summary>
        internal FSharpOption<OutlineMcpData.BodyFilter> bodyFilter;
        internal FSharpOption<SelectionProjection> projection;

        /// <summary>
        /// Assigns all eight options unchanged. It does not check whether the clause's predicates
        /// can apply to its kinds; such dead predicates are reported through result messages, not
        /// rejected here.
        /// </summary>
        public SelectionClause(FSharpOption<FSharpList<OutlineSelectionKind>> kinds, FSharpOption<string> queryRegex, FSharpOption<bool> includeObsolete, FSharpOption<FSharpList<McpProcedureAccess>> access, FSharpOption<FSharpList<McpFieldClass>> fieldClass, FSharpOption<McpEventRole> eventRole, FSharpOption<OutlineMcpData.BodyFilter> bodyFilter, FSharpOption<SelectionProjection> projection)
        {
            this.kinds = kinds;
            this.queryRegex = queryRegex;
            this.includeObsolete = includeObsolete;
            this.access = access;
            this.fieldClass = fieldClass;
            this.eventRole = eventRole;
            this.bodyFilter = bodyFilter;
            this.projection = projection;
        }

        /// <summary>
        /// The description separates Procedure from Trigger, so a clause listing only Procedure
        /// leaves out triggers.
        /// </summary>
        [Description("Kinds this clause applies to. Omit (null) to match all kinds; pass at least one kind otherwise. Procedure matches non-trigger procedures; Trigger matches triggers (including page/table runtime triggers) — pass both to match either.")]
        [McpData.MinItems(1)]
        [JsonPropertyName("kinds")]
        [JsonPropertyOrder(0)]
        public FSharpOption<FSharpList<OutlineSelectionKind>> Kinds => kinds;

        [Description("RE2 regular expression on member names; omit to match every member. Not auto-anchored — omit ^ / $ for substring matching.")]
        [JsonPropertyName("queryRegex")]
        [JsonPropertyOrder(1)]
        public FSharpOption<string> QueryRegex => queryRegex;

        [Description("Include obsolete members. Default true.")]
        [JsonPropertyName("includeObsolete")]
        [JsonPropertyOrder(2)]
        public FSharpOption<bool> IncludeObsolete => includeObsolete;

        [Description("Restrict Procedure/Trigger nodes by access level. Ignored for other kinds.")]
        [JsonPropertyName("access")]
        [JsonPropertyOrder(3)]
        public FSharpOption<FSharpList<McpProcedureAccess>> Access => access;

        [Description("Restrict Field nodes by field class. Ignored for other kinds.")]
        [JsonPropertyName("fieldClass")]
        [JsonPropertyOrder(4)]
        public FSharpOption<FSharpList<McpFieldClass>> FieldClass => fieldClass;

        [Description("Restrict Procedure nodes by event role. Ignored for other kinds: Event-kind nodes are AL 'event' declarations, carry no role, and always pass this filter.")]
        [JsonPropertyName("eventRole")]
        [JsonPropertyOrder(5)]
        public FSharpOption<McpEventRole> EventRole => eventRole;

        /// <summary>
        /// The property shares its name with the nested type, which is why the field and
        /// constructor spell the type as OutlineMcpData.BodyFilter.
        /// </summary>
        [Description("Optional: filter by a procedure's own source lines, its attribute and declaration lines included. Only meaningful for Procedure and Trigger kinds; a clause with a bodyFilter and no kinds selects those two. Scans the addressed object's own source, so merged-in extension procedures are not body-filtered. Bodies absent from the index cannot be scanned — an object from a symbol-only module has none — and members selected only by such a filter are dropped rather than returned unfiltered, with the reason reported in 'messages'.")]
        [JsonPropertyName("bodyFilter")]
        [JsonPropertyOrder(6)]
        public FSharpOption<OutlineMcpData.BodyFilter> BodyFilter => bodyFilter;

        [Description("Output shape for members matched by this clause: detailGroups (subtractive whitelist over default-on skeleton properties) and expand (additive whitelist over default-off projections).")]
        [JsonPropertyName("projection")]
        [JsonPropertyOrder(7)]
        public FSharpOption<SelectionProjection> Projection => projection;

        /// <summary>
        /// Compares the clause fields in declaration order: kinds, regex, obsolete flag, access,
        /// field class, event role, body filter, projection. Option-wrapped strings go through
        /// structural comparison, which orders strings ordinally. Two clauses that differ only in
        /// projection are therefore ordered by projection alone.
        /// </summary>
        public int CompareTo(SelectionClause obj)
        {
            if (obj is null) return 1;
            int result = LanguagePrimitives.GenericComparison(kinds, obj.kinds);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(queryRegex, obj.queryRegex);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(includeObsolete, obj.includeObsolete);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(access, obj.access);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(fieldClass, obj.fieldClass);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(eventRole, obj.eventRole);
            if (result != 0) return result;
            // Reaches BodyFilter.CompareTo through structural comparison once both options are
            // Some; None sorts first.
            result = LanguagePrimitives.GenericComparison(bodyFilter, obj.bodyFilter);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparison(projection, obj.projection);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SelectionClause)obj);
    }

    /// <summary>
    /// Output shape and rendering options.
    /// </summary>
    [Description("Output shape and rendering options.")]
    public sealed record OutlineOutput : IComparable<OutlineOutput>, IComparable
    {
        /// <summary>
        /// The only field, so output ordering and equality depend entirely on the format option.
        /// </summary>
        internal FSharpOption<McpOutlineFormat> format;

        public OutlineOutput(FSharpOption<McpOutlineFormat> format)
        {
            this.format = format;
        }

        [Description("Output format. Default is resource (AL skeleton with //\\ Prism annotations). Use summary for two-phase exploration — call summary first to see section counts, then make a targeted follow-up with selection.kinds.")]
        [JsonPropertyName("format")]
        [JsonPropertyOrder(0)]
        public FSharpOption<McpOutlineFormat> Format => format;

        /// <summary>
        /// None ranks below any Some format; non-null ranks above null.
        /// </summary>
        public int CompareTo(OutlineOutput obj)
        {
            if (obj is null) return 1;
            return LanguagePrimitives.GenericComparison(format, obj.format);
        }

        public int CompareTo(object obj) => CompareTo((OutlineOutput)obj);
    }

    /// <summary>
    /// Request the structural outline of a single AL object. Each selection
    /// clause selects members of specific kinds with AND-composed predicates;
    /// clauses are OR-composed. Omit selection for all members.
    /// </summary>
    [Description("Request the structural outline of a single AL object. Each selection clause selects members of specific kinds with AND-composed predicates; clauses are OR-composed. Omit selection for all members.")]
    public sealed record Request : IComparable<Request>, IComparable
    {
        internal Data.McpObjectAddress objectAddress;
        /// <summary>
        /// None excludes extension objects entirely, as the description of the Extensions property
        /// states.
        /// </summary>
        internal FSharpOption<McpExtensionsMode> extensions;
        /// <summary>
        /// None means all members with all standard detail groups. A Some list holds clauses that
        /// are OR-composed, and within each clause the predicates are AND-composed.
        /// </summary>
        internal FSharpOption<FSharpList<SelectionClause>> selection;
        internal FSharpOption<OutlineOutput> output;
        /// <summary>
        /// Paging is one window over the whole section-ordered leaf sequence, not one per section.
        /// An offset of 10 with a limit of 5 therefore takes leaves 10 to 14 even when they span
        /// several sections.
        /// </summary>
        internal FSharpOption<McpPagination.PageOptions> paging;

        /// <summary>
        /// Stores the five arguments unchanged; no field is checked or defaulted here.
        /// </summary>
        public Request(Data.McpObjectAddress @object, FSharpOption<McpExtensionsMode> extensions, FSharpOption<FSharpList<SelectionClause>> selection, FSharpOption<OutlineOutput> output, FSharpOption<McpPagination.PageOptions> paging)
        {
            this.objectAddress = @object;
            this.extensions = extensions;
            this.selection = selection;
            this.output = output;
            this.paging = paging;
        }

        [Description("Address of the AL object to outline.")]
        [JsonPropertyName("object")]
        [JsonPropertyOrder(0)]
        public Data.McpObjectAddress Object => objectAddress;

        [Description("Optional: how to include extension objects. Omit to exclude extensions. Merge = all extension members merged in. MergeResolved = merged with anchor operations resolved into final member positions. DeltaOnly = only members contributed by extensions.")]
        [JsonPropertyName("extensions")]
        [JsonPropertyOrder(1)]
        public FSharpOption<McpExtensionsMode> Extensions => extensions;

        [Description("Optional: per-kind selection clauses (Clause* in the grammar). Each clause selects its own kinds with its own predicates and output shape; clauses are OR-composed. Omit for all members with all standard detail groups.")]
        [JsonPropertyName("selection")]
        [JsonPropertyOrder(2)]
        public FSharpOption<FSharpList<SelectionClause>> Selection => selection;

        [Description("Optional: output shape and rendering options.")]
        [JsonPropertyName("output")]
        [JsonPropertyOrder(4)]
        public FSharpOption<OutlineOutput> Output => output;

        [Description("Optional: page the items. Applied as a single global leaf window over the section-ordered traversal — offset/limit are NOT per-section. totalCount is the leaf count across all sections after filtering. See mcp://tools/guide/result-size-and-paging.")]
        [JsonPropertyName("paging")]
        [JsonPropertyOrder(5)]
        public FSharpOption<McpPagination.PageOptions> Paging => paging;

        /// <summary>
        /// Rejects null first and then delegates to CompareRequests, which reads this request's
        /// fields and the argument's fields directly.
        /// </summary>
        public int CompareTo(Request obj)
        {
            if (obj is null) return 1;
            return OutlineMcpData.CompareRequests(this, obj);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Request)obj);
    }

    [Description("Member count for one named section of the outline.")]
    public sealed record SectionSummary : IComparable<SectionSummary>, IComparable
    {
        /// <summary>
        /// A free-form section name, not an enum. Ordering and equality compare it ordinally, so
        /// "Fields" and "fields" count as different sections.
        /// </summary>
        internal string section;
        internal int count;
        /// <summary>
        /// Optional map from a class or access-level name to its count. F# maps compare by their
        /// sorted key/value pairs.
        /// </summary>
        internal FSharpOption<FSharpMap<string, int>> breakdown;

        /// <summary>
        /// Stores the values unchanged, with no check that the breakdown totals add up to count.
        /// </summary>
        public SectionSummary(string section, int count, FSharpOption<FSharpMap<string, int>> breakdown)
        {
            this.section = section;
            this.count = count;
            this.breakdown = breakdown;
        }

        [Description("Section name (e.g. 'Fields', 'Procedures', 'Keys').")]
        [JsonPropertyName("section")]
        [JsonPropertyOrder(0)]
        public string Section => section;

        [Description("Total leaf-node count in this section after all filters.")]
        [JsonPropertyName("count")]
        [JsonPropertyOrder(1)]
        public int Count => count;

        [Description("Optional sub-breakdown. For Fields: counts by fieldClass ('Normal'|'FlowField'|'FlowFilter'). For Procedures/Triggers: counts by access level ('Local'|'Internal'|'Protected'|'Global').")]
        [JsonPropertyName("breakdown")]
        [JsonPropertyOrder(2)]
        public FSharpOption<FSharpMap<string, int>> Breakdown => breakdown;

        /// <summary>
        /// Compares name first, then count, then breakdown. Sections "Keys" with 3 and "Keys" with
        /// 7 therefore order by count, giving -1 for the first.
        /// </summary>
        public int CompareTo(SectionSummary obj)
        {
            if (obj is null) return 1;
            int result = string.CompareOrdinal(section, obj.section);
            if (result != 0) return result;
            result = count.CompareTo(obj.count);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparison(breakdown, obj.breakdown);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((SectionSummary)obj);
    }

    /// <summary>
    /// Lightweight member-count summary for an AL object. Returned when
    /// format='summary'. Contains no AL source text.
    /// </summary>
    [Description("Lightweight member-count summary for an AL object. Returned when format='summary'. Contains no AL source text.")]
    public sealed record OutlineSummaryResult : IComparable<OutlineSummaryResult>, IComparable
    {
        /// <summary>
        /// These five fields are compared in this order by CompareSummaryResults.
        /// </summary>
        internal McpObjectKind objectKind;
        internal string objectName;
        internal int totalCount;
        /// <summary>
        /// Holds the per-section counts. Section entries are structural containers, while
        /// kindCounts aggregates across containers, so a trigger nested in a data item appears in
        /// kindCounts and not in a standalone Triggers section.
        /// </summary>
        internal FSharpList<SectionSummary> sections;
        /// <summary>
        /// A non-optional map, unlike SectionSummary.breakdown, so a summary always carries one,
        /// possibly empty.
        /// </summary>
        internal FSharpMap<string, int> kindCounts;

        /// <summary>
        /// Assigns all fields unchanged, with no check that totalCount equals the sum of section
        /// counts.
        /// </summary>
        public OutlineSummaryResult(McpObjectKind objectKind, string objectName, int totalCount, FSharpList<SectionSummary> sections, FSharpMap<string, int> kindCounts)
        {
            this.objectKind = objectKind;
            this.objectName = objectName;
            this.totalCount = totalCount;
            this.sections = sections;
            this.kindCounts = kindCounts;
        }

        [Description("AL object kind.")]
        [JsonPropertyName("objectKind")]
        [JsonPropertyOrder(0)]
        public McpObjectKind ObjectKind => objectKind;

        [Description("AL object name.")]
        [JsonPropertyName("objectName")]
        [JsonPropertyOrder(1)]
        public string ObjectName => objectName;

        [Description("Total leaf-node count across all sections (after applying query/kinds/filter).")]
        [JsonPropertyName("totalCount")]
        [JsonPropertyOrder(2)]
        public int TotalCount => totalCount;

        [Description("Per-section breakdown.")]
        [JsonPropertyName("sections")]
        [JsonPropertyOrder(3)]
        public FSharpList<SectionSummary> Sections => sections;

        [Description("Cross-section count by node kind — what selection.kinds will return. Unlike Sections, this aggregate crosses all structural containers: Trigger counts all triggers (DataItem-embedded OnPreDataItem/OnAfterGetRecord/OnPostDataItem, control-embedded OnAssistEdit/OnValidate, and standalone report/requestpage triggers) not just the standalone ones listed in the 'Triggers' structural section. Use this to predict selection.kinds results before making a targeted follow-up call.")]
        [JsonPropertyName("kindCounts")]
        [JsonPropertyOrder(4)]
        public FSharpMap<string, int> KindCounts => kindCounts;

        public int CompareTo(OutlineSummaryResult obj)
        {
            // Null check, then the shared comparison helper on the enclosing class.
            if (obj is null) return 1;
            return OutlineMcpData.CompareSummaryResults(this, obj);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((OutlineSummaryResult)obj);
    }

    [Description("AL-style skeleton outline of a single AL object.")]
    public sealed record AlOutlineResult : IComparable<AlOutlineResult>, IComparable
    {
        /// <summary>
        /// In summary mode this metadata describes the whole selection instead of a page: offset 0,
        /// hasMore false, and limit set to the leaf total capped at 500. A 730-leaf summary
        /// therefore reports a limit of 500.
        /// </summary>
        internal McpPagination.PageResult pagination;
        /// <summary>
        /// The rendered outline as a single string. Its ordering uses ordinal comparison.
        /// </summary>
        internal string outline;
        /// <summary>
        /// Some only for a summary response; a resource-format response leaves it None.
        /// </summary>
        internal FSharpOption<OutlineSummaryResult> summary;
        /// <summary>
        /// A non-optional list of advisory text, empty when nothing is reported, so callers never
        /// need to tell a missing list from an empty one.
        /// </summary>
        internal FSharpList<string> messages;

        /// <summary>
        /// Assigns the four values unchanged; the messages list is stored as passed.
        /// </summary>
        public AlOutlineResult(McpPagination.PageResult pagination, string outline, FSharpOption<OutlineSummaryResult> summary, FSharpList<string> messages)
        {
            this.pagination = pagination;
            this.outline = outline;
            this.summary = summary;
            this.messages = messages;
        }

        [Description("Pagination metadata. With output.format='summary' no window is applied: the counts cover the whole selection, so 'offset' is 0, 'hasMore' is false, and 'limit' reports the leaf total capped at the documented maximum of 500 — it is not a page size to page with.")]
        [JsonPropertyName("pagination")]
        [JsonPropertyOrder(0)]
        public McpPagination.PageResult Pagination => pagination;

        [JsonPropertyName("outline")]
        [JsonPropertyOrder(1)]
        public string Outline => outline;

        [JsonPropertyName("summary")]
        [JsonPropertyOrder(2)]
        public FSharpOption<OutlineSummaryResult> Summary => summary;

        [Description("Non-fatal advisory messages: declarations absent because they sit in a preprocessor-inactive branch, dead predicates within a clause, body filters on kinds without bodies, body filters that could not be evaluated because the object's bodies are not in the index, pagination ignored in summary mode, unavailable graph for GraphInsights, and similar. Empty list when there is nothing to report.")]
        [JsonPropertyName("messages")]
        [JsonPropertyOrder(3)]
        public FSharpList<string> Messages => messages;

        /// <summary>
        /// Compares pagination, then outline text, then summary, then messages, and any non-null
        /// result ranks above null.
        /// </summary>
        public int CompareTo(AlOutlineResult obj)
        {
            if (obj is null) return 1;
            int result = LanguagePrimitives.GenericComparison(pagination, obj.pagination);
            if (result != 0) return result;
            result = string.CompareOrdinal(outline, obj.outline);
            if (result != 0) return result;
            result = LanguagePrimitives.GenericComparison(summary, obj.summary);
            if (result != 0) return result;
            return LanguagePrimitives.GenericComparison(messages, obj.messages);
        }

        /// <summary>
        /// Non-generic entry point; an argument of another type fails the cast.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((AlOutlineResult)obj);
    }

    /// <summary>
    /// Kind of an outline node.
    /// </summary>
    [Description("Kind of an outline node.")]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    public enum OutlineNodeKind
    {
        /// <summary>
        /// Each member has an explicit integer and an explicit JSON name, so renaming a C# member
        /// does not change the wire name and reordering members does not change their values.
        /// </summary>
        [JsonStringEnumMemberName("Object")]
        Object = 0,
        [JsonStringEnumMemberName("Field")]
        Field = 1,
        [JsonStringEnumMemberName("Key")]
        Key = 2,
        [JsonStringEnumMemberName("Procedure")]
        Procedure = 3,
        [JsonStringEnumMemberName("Event")]
        Event = 4,
        [JsonStringEnumMemberName("EnumValue")]
        EnumValue = 5,
        [JsonStringEnumMemberName("Section")]
        Section = 6,
        /// <summary>
        /// The integers here do not line up with OutlineSelectionKind: Field is 1 here but 0 there,
        /// and Action is 7 here but 8 there. An integer cast between the two enums would pair
        /// unrelated members.
        /// </summary>
        [JsonStringEnumMemberName("Action")]
        Action = 7,
        /// <summary>
        /// DataItem, like Object, Section and ControlGroup, has no counterpart in
        /// OutlineSelectionKind, so clauses cannot select these node kinds directly.
        /// </summary>
        [JsonStringEnumMemberName("DataItem")]
        DataItem = 8,
        [JsonStringEnumMemberName("Control")]
        Control = 9,
        [JsonStringEnumMemberName("ControlGroup")]
        ControlGroup = 10,
        [JsonStringEnumMemberName("QueryColumn")]
        QueryColumn = 11,
        [JsonStringEnumMemberName("FieldGroup")]
        FieldGroup = 12,
        [JsonStringEnumMemberName("ReportColumn")]
        ReportColumn = 13,
        [JsonStringEnumMemberName("View")]
        View = 14,
        [JsonStringEnumMemberName("Permission")]
        Permission = 15,
        [JsonStringEnumMemberName("TriggerEvent")]
        TriggerEvent = 16,
        /// <summary>
        /// Trigger takes the highest value, 17, while Procedure keeps 3. Triggers and procedures
        /// thus stay separate kinds, matching the Procedure and Trigger split in the selection
        /// enum.
        /// </summary>
        [JsonStringEnumMemberName("Trigger")]
        Trigger = 17,
    }

    /// <summary>
    /// Kind selectable by a search_object_outline clause. Narrower than
    /// McpSymbolKind: only kinds the outline tree distinguishes are exposed;
    /// everything else is intentionally not addressable here.
    /// </summary>
    [Description("Kind selectable by a search_object_outline clause. Narrower than McpSymbolKind: only kinds the outline tree distinguishes are exposed; everything else is intentionally not addressable here.")]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    public enum OutlineSelectionKind
    {
        /// <summary>
        /// Values run from 0 to 13 with no gaps, and each member's JSON name equals its member
        /// name.
        /// </summary>
        [Description("Field declared in a Table or XmlPort.")]
        [JsonStringEnumMemberName("Field")]
        Field = 0,
        [Description("Key declaration on a Table.")]
        [JsonStringEnumMemberName("Key")]
        Key = 1,
        [Description("Named field group on a Table.")]
        [JsonStringEnumMemberName("FieldGroup")]
        FieldGroup = 2,
        /// <summary>
        /// Covers only non-trigger procedures; a clause that wants both procedures and triggers
        /// lists this member and Trigger together.
        /// </summary>
        [Description("Non-trigger procedure (Local/Internal/Protected/Global).")]
        [JsonStringEnumMemberName("Procedure")]
        Procedure = 3,
        [Description("Trigger declaration on an object or member, including runtime triggers.")]
        [JsonStringEnumMemberName("Trigger")]
        Trigger = 4,
        /// <summary>
        /// Event publishers and subscribers are not of this kind. They are Procedures and are
        /// filtered through the clause's eventRole.
        /// </summary>
        [Description("AL 'event' declaration, as in a ControlAddIn. Event publishers and subscribers are Procedures — select them with 'eventRole'.")]
        [JsonStringEnumMemberName("Event")]
        Event = 5,
        [Description("Enum value declaration.")]
        [JsonStringEnumMemberName("EnumValue")]
        EnumValue = 6,
        /// <summary>
        /// XmlPort element kinds all map to this single member, so a clause cannot tell one XmlPort
        /// element kind from another by kind.
        /// </summary>
        [Description("Page / XmlPort / Report control declaration. XmlPort element kinds collapse to this.")]
        [JsonStringEnumMemberName("Control")]
        Control = 7,
        [Description("Page action declaration.")]
        [JsonStringEnumMemberName("Action")]
        Action = 8,
        [Description("View declaration on a Page or Table; also covers analysis views.")]
        [JsonStringEnumMemberName("View")]
        View = 9,
        [Description("Query column declaration.")]
        [JsonStringEnumMemberName("QueryColumn")]
        QueryColumn = 10,
        [Description("Report column declaration.")]
        [JsonStringEnumMemberName("ReportColumn")]
        ReportColumn = 11,
        [Description("Permission entry in a PermissionSet.")]
        [JsonStringEnumMemberName("Permission")]
        Permission = 12,
        /// <summary>
        /// These declarations appear only when subscribers exist, so selecting this kind on an
        /// object without subscribers yields no nodes.
        /// </summary>
        [Description("Virtual trigger-event declaration on a Table or Page (only present when subscribers exist).")]
        [JsonStringEnumMemberName("TriggerEvent")]
        TriggerEvent = 13,
    }
}
