/*
 * Defines the immutable request and reply records of a find-references tool, each serialized to
 * JSON with fixed property names and a fixed property order, and each carrying Description text
 * for its type and members. A tree reply nests ModuleNode, ObjectNode, DeclarationNode and
 * CodeLineNode; a summary reply nests ReferenceSummaryResult, ModuleSummary and ObjectSummary;
 * FindReferencesResult holds either one beside pagination, counts and skipped objects. Every
 * record implements IComparable by comparing its fields in turn and stopping at the first
 * difference. Option, list and nested-record fields all go through one shared F# structural
 * comparer, which reaches nested records through their CompareTo(object), so each level's ordering
 * is built from the ordering of the level below it.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Holds no fields, only the constant, the private comparison helper and the nested types that
/// share that helper.
/// </summary>
public static class FindReferencesMcpData
{
    /// <summary>
    /// Page size for summary output, counted in declaration names rather than reference links; the
    /// Summary format and Paging descriptions quote the same 100, so change them together.
    /// </summary>
    public const int SummaryDefaultLimit = 100;

    /// <summary>
    /// Hands the comparison to F#'s generic structural comparison, the ordering F# uses for
    /// compare. FSharpOption None is a null reference and sorts before any Some; Some values
    /// compare by their contents; strings compare ordinally; FSharpList compares element by
    /// element, and a list that is a prefix of another sorts first, e.g. [a] before [a; b]. List
    /// elements that implement IComparable, such as the records below, are compared through
    /// CompareTo(object), and enum elements by their numeric value.
    /// </summary>
    private static int Compare<T>(T x, T y) =>
        LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(LanguagePrimitives.GenericComparer, x, y);

    /// Semantic usage flags for a reference site.
    [Serializable]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    [Description("Semantic usage flag for a reference site.")]
    public enum CodeUsageFlag
    {
        /// <summary>
        /// Each member has an explicit number and an explicit wire name, so renaming or reordering
        /// members in C# changes neither the JSON text nor the value. The numbers also decide how
        /// flag lists compare: FieldTransfer (0) sorts before Clear (3), which sorts before
        /// ParameterByReference (5).
        /// </summary>
        [Description("Field transfer (e.g. TRANSFERFIELDS) — source or target of a field transfer operation.")]
        [JsonStringEnumMemberName("FieldTransfer")]
        FieldTransfer = 0,

        [Description("Assignment target — left-hand side of an assignment statement.")]
        [JsonStringEnumMemberName("AssignmentTarget")]
        AssignmentTarget = 1,

        /// <summary>
        /// The values are consecutive rather than powers of two, and a site's several flags travel
        /// as an FSharpList, so the numbers are plain ordinals and are never combined into one
        /// value.
        /// </summary>
        [Description("Message parameter — argument passed to MESSAGE, ERROR, CONFIRM, STRMENU, or similar dialog functions.")]
        [JsonStringEnumMemberName("MessageParameter")]
        MessageParameter = 2,

        [Description("Clear — operand of a CLEAR or CLEARALL statement.")]
        [JsonStringEnumMemberName("Clear")]
        Clear = 3,

        [Description("Record temporary — operand of a RecordTemporary=true parameter.")]
        [JsonStringEnumMemberName("RecordTemporary")]
        RecordTemporary = 4,

        /// <summary>
        /// Because it has the highest value, a flag list that starts with ParameterByReference
        /// sorts after a list that starts with any other flag.
        /// </summary>
        [Description("Parameter by reference — VAR parameter where the caller passes a variable by reference.")]
        [JsonStringEnumMemberName("ParameterByReference")]
        ParameterByReference = 5,
    }

    /// A single code line where the referenced declaration is used.
    [Serializable]
    [Description("A single code line where the referenced declaration is used.")]
    public sealed record CodeLineNode : IComparable<CodeLineNode>, IComparable
    {
        /// <summary>
        /// Stores the three values as given, with no checks. None and Some of an empty list stay
        /// distinct values: Compare puts None first, and record equality treats the two as
        /// different.
        /// </summary>
        public CodeLineNode(FSharpOption<int> lineNo, string lineText, FSharpOption<FSharpList<CodeUsageFlag>> codeUsageFlags)
        {
            LineNo = lineNo;
            LineText = lineText;
            CodeUsageFlags = codeUsageFlags;
        }

        /// <summary>
        /// Held as an option so that a missing line number can be represented; under Compare a None
        /// line sorts before every numbered line, so such entries lead a sorted list.
        /// </summary>
        [Description("0-based line of the reference within the file that holds it (the .al file for AL source), the basis of search_object_outline's default lineBasis. Absent when the file has changed since it was indexed.")]
        [JsonPropertyName("lineNo")]
        [JsonPropertyOrder(0)]
        public FSharpOption<int> LineNo { get; }

        /// <summary>
        /// Compared ordinally in CompareTo, so raw code-unit values break ties regardless of
        /// culture: "Zeta" sorts before "alpha" because uppercase letters have lower codes.
        /// </summary>
        [Description("Trimmed source text of the line containing the reference.")]
        [JsonPropertyName("lineText")]
        [JsonPropertyOrder(1)]
        public string LineText { get; }

        /// <summary>
        /// The list keeps the order it was built in, and both comparison and equality are
        /// order-sensitive, so the same flags in a different order make two unequal nodes.
        /// </summary>
        [Description("Semantic usage flags for this reference site. Omitted when empty. Possible values: FieldTransfer, AssignmentTarget, MessageParameter, Clear, RecordTemporary, ParameterByReference.")]
        [JsonPropertyName("codeUsageFlags")]
        [JsonPropertyOrder(2)]
        public FSharpOption<FSharpList<CodeUsageFlag>> CodeUsageFlags { get; }

        /// <summary>
        /// Orders by line number, then line text, then flags. Example: Some 3 "x := 1" against Some
        /// 3 "y := 1" ties on the line, then 'x' is below 'y', which gives a negative result; nodes
        /// equal in all three fields return 0.
        /// </summary>
        public int CompareTo(CodeLineNode other)
        {
            // A null other counts as smaller, so a non-null node always sorts after null.
            if (other is null) return 1;
            int c;
            // The assignment inside the condition keeps the first nonzero result so it can be
            // returned unchanged; a zero falls through to the next field.
            if ((c = Compare(LineNo, other.LineNo)) != 0) return c;
            if ((c = string.CompareOrdinal(LineText, other.LineText)) != 0) return c;
            return Compare(CodeUsageFlags, other.CodeUsageFlags);
        }

        /// <summary>
        /// Casts without a type check: a null argument becomes a null CodeLineNode and yields 1,
        /// while an object of any other type throws InvalidCastException. Compare reaches this
        /// overload when it orders lists of nodes.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((CodeLineNode)obj);
    }

    /// A declaration (procedure, trigger, field, etc.) that contains one or more references to the queried declaration.
    [Serializable]
    [Description("A declaration (procedure, trigger, field, etc.) that contains one or more references to the queried declaration.")]
    public sealed record DeclarationNode : IComparable<DeclarationNode>, IComparable
    {
        /// <summary>
        /// Takes results as a non-optional list, so a declaration with no code lines carries an
        /// empty list; nothing here checks whether an empty results list matches isResult being
        /// true.
        /// </summary>
        public DeclarationNode(
            string name,
            bool isResult,
            FSharpOption<string> prismPathUri,
            FSharpOption<FSharpList<CodeUsageFlag>> codeUsageFlags,
            FSharpList<CodeLineNode> results)
        {
            Name = name;
            IsResult = isResult;
            PrismPathUri = prismPathUri;
            CodeUsageFlags = codeUsageFlags;
            Results = results;
        }

        /// <summary>
        /// First sort key, compared ordinally, so in a sorted list declarations with the exact same
        /// name sit together before any later key is consulted.
        /// </summary>
        [Description("Name of the containing declaration (e.g. procedure name, trigger name).")]
        [JsonPropertyName("name")]
        [JsonPropertyOrder(0)]
        public string Name { get; }

        /// <summary>
        /// Because of the WhenWritingDefault condition, false is left out of the JSON and only true
        /// is written, which is why the text speaks of present or absent rather than of false.
        /// </summary>
        [Description("Present (true) when this declaration is itself a reference site (object-level reference with no code-line detail). Absent when the declaration groups individual code-line reference locations inside 'results'.")]
        [JsonPropertyName("isResult")]
        [JsonPropertyOrder(1)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IsResult { get; }

        /// <summary>
        /// Optional; when name and IsResult tie, a declaration without a URI sorts before one that
        /// has a URI.
        /// </summary>
        [Description("Prism Path URI for this declaration. Pipe into search_object_outline or other tools for navigation.")]
        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(2)]
        public FSharpOption<string> PrismPathUri { get; }

        [Description("Semantic usage flags set only when the declaration itself is the reference site (e.g. a variable whose type is the queried table) — NOT a rollup of hit-level flags, which appear on the code lines inside 'results'. Omitted when empty.")]
        [JsonPropertyName("codeUsageFlags")]
        [JsonPropertyOrder(3)]
        public FSharpOption<FSharpList<CodeUsageFlag>> CodeUsageFlags { get; }

        /// <summary>
        /// Compared last, element by element through CodeLineNode.CompareTo. Declarations that
        /// match in every other field are therefore ordered by their first differing code line, and
        /// a results list that is a prefix of the other comes first.
        /// </summary>
        [Description("The code-line reference locations within this declaration. Empty when isResult is present (object-level reference with no code-line detail).")]
        [JsonPropertyName("results")]
        [JsonPropertyOrder(4)]
        public FSharpList<CodeLineNode> Results { get; }

        /// <summary>
        /// Sort keys in order: name, IsResult, URI, the declaration's own flags, then its results.
        /// </summary>
        public int CompareTo(DeclarationNode other)
        {
            if (other is null) return 1;
            int c;
            if ((c = string.CompareOrdinal(Name, other.Name)) != 0) return c;
            // bool.CompareTo puts false first, so for the same name an entry that groups code
            // lines sorts before an object-level reference site.
            if ((c = IsResult.CompareTo(other.IsResult)) != 0) return c;
            if ((c = Compare(PrismPathUri, other.PrismPathUri)) != 0) return c;
            if ((c = Compare(CodeUsageFlags, other.CodeUsageFlags)) != 0) return c;
            return Compare(Results, other.Results);
        }

        /// <summary>
        /// Same cast rule as CodeLineNode: null yields 1, and a foreign type throws.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((DeclarationNode)obj);
    }

    /// An AL object that contains one or more references to the queried declaration.
    [Serializable]
    [Description("An AL object that contains one or more references to the queried declaration.")]
    public sealed record ObjectNode : IComparable<ObjectNode>, IComparable
    {
        /// <summary>
        /// isResult and declarations are stored independently, so an object that is itself a
        /// reference site and also groups declarations can be represented. pageTruncated is a plain
        /// bool, stored exactly as passed.
        /// </summary>
        public ObjectNode(
            McpObjectKind objectKind,
            string objectName,
            FSharpOption<int> objectId,
            FSharpOption<string> prismPathUri,
            bool isResult,
            FSharpOption<string> objectRelation,
            FSharpList<DeclarationNode> declarations,
            bool pageTruncated)
        {
            ObjectKind = objectKind;
            ObjectName = objectName;
            ObjectId = objectId;
            PrismPathUri = prismPathUri;
            IsResult = isResult;
            ObjectRelation = objectRelation;
            Declarations = declarations;
            PageTruncated = pageTruncated;
        }

        /// <summary>
        /// First sort key, compared with the kind's own CompareTo, so a sorted object list groups
        /// by kind before name.
        /// </summary>
        [Description("Kind of the AL object (e.g. Codeunit, Table, Page).")]
        [JsonPropertyName("objectKind")]
        [JsonPropertyOrder(0)]
        public McpObjectKind ObjectKind { get; }

        [Description("Name of the AL object.")]
        [JsonPropertyName("objectName")]
        [JsonPropertyOrder(1)]
        public string ObjectName { get; }

        /// <summary>
        /// Optional; objects without an id sort ahead of numbered objects with the same kind and
        /// name.
        /// </summary>
        [Description("Numeric ID of the object, if available.")]
        [JsonPropertyName("objectId")]
        [JsonPropertyOrder(2)]
        public FSharpOption<int> ObjectId { get; }

        [Description("Prism Path URI for this object.")]
        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(3)]
        public FSharpOption<string> PrismPathUri { get; }

        [Description("Present (true) when this object is itself a reference site by a whole-object relation ('extends', 'implements', or 'customizes'). Absent when the object only groups declarations that contain references; an object can be both, and then carries 'declarations' as well. Use 'objectRelation' for the relation kind.")]
        [JsonPropertyName("isResult")]
        [JsonPropertyOrder(4)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool IsResult { get; }

        /// <summary>
        /// A free-form string rather than an enum; Compare orders it ordinally, which matches the
        /// ordinal comparison used for the plain string fields, and None sorts first.
        /// </summary>
        [Description("For object-level references (e.g. variable declarations or 'extends'): the relation kind as a string. Absent for code-level references.")]
        [JsonPropertyName("objectRelation")]
        [JsonPropertyOrder(5)]
        public FSharpOption<string> ObjectRelation { get; }

        [Description("Declarations within this object that contain references.")]
        [JsonPropertyName("declarations")]
        [JsonPropertyOrder(6)]
        public FSharpList<DeclarationNode> Declarations { get; }

        /// <summary>
        /// Last sort key, false before true, and left out of the JSON when false because of the
        /// WhenWritingDefault condition.
        /// </summary>
        [Description("True when this object's references span a page boundary and not all of them appear on this page. Increase the paging offset to retrieve the remainder. Absent when false.")]
        [JsonPropertyName("pageTruncated")]
        [JsonPropertyOrder(7)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool PageTruncated { get; }

        /// <summary>
        /// Eight keys in declaration order. Declarations recurses into DeclarationNode.CompareTo
        /// and from there into CodeLineNode.CompareTo, so comparing two objects with the same
        /// header can walk both of their whole subtrees.
        /// </summary>
        public int CompareTo(ObjectNode other)
        {
            if (other is null) return 1;
            int c;
            if ((c = ObjectKind.CompareTo(other.ObjectKind)) != 0) return c;
            if ((c = string.CompareOrdinal(ObjectName, other.ObjectName)) != 0) return c;
            if ((c = Compare(ObjectId, other.ObjectId)) != 0) return c;
            if ((c = Compare(PrismPathUri, other.PrismPathUri)) != 0) return c;
            if ((c = IsResult.CompareTo(other.IsResult)) != 0) return c;
            if ((c = Compare(ObjectRelation, other.ObjectRelation)) != 0) return c;
            if ((c = Compare(Declarations, other.Declarations)) != 0) return c;
            return PageTruncated.CompareTo(other.PageTruncated);
        }

        public int CompareTo(object obj) => CompareTo((ObjectNode)obj);
    }

    /// A module that contains one or more references to the queried declaration.
    [Serializable]
    [Description("A module that contains one or more references to the queried declaration.")]
    public sealed record ModuleNode : IComparable<ModuleNode>, IComparable
    {
        /// <summary>
        /// Name and publisher are stored without checks; the id is a Guid value, so unlike the
        /// strings it can never be null.
        /// </summary>
        public ModuleNode(Guid moduleId, string moduleName, string modulePublisher, FSharpList<ObjectNode> objects)
        {
            ModuleId = moduleId;
            ModuleName = moduleName;
            ModulePublisher = modulePublisher;
            Objects = objects;
        }

        /// <summary>
        /// First sort key, ordered by Guid.CompareTo, so two modules with the same name but
        /// different ids never tie.
        /// </summary>
        [Description("Module identifier (GUID).")]
        [JsonPropertyName("moduleId")]
        [JsonPropertyOrder(0)]
        public Guid ModuleId { get; }

        [Description("Module name.")]
        [JsonPropertyName("moduleName")]
        [JsonPropertyOrder(1)]
        public string ModuleName { get; }

        [Description("Module publisher.")]
        [JsonPropertyName("modulePublisher")]
        [JsonPropertyOrder(2)]
        public string ModulePublisher { get; }

        [Description("AL objects within this module that contain references to the queried declaration.")]
        [JsonPropertyName("objects")]
        [JsonPropertyOrder(3)]
        public FSharpList<ObjectNode> Objects { get; }

        /// <summary>
        /// Keys: id, name, publisher, then the object list. Because the Guid comes first, name and
        /// publisher only break ties between modules with equal ids.
        /// </summary>
        public int CompareTo(ModuleNode other)
        {
            if (other is null) return 1;
            int c;
            if ((c = ModuleId.CompareTo(other.ModuleId)) != 0) return c;
            if ((c = string.CompareOrdinal(ModuleName, other.ModuleName)) != 0) return c;
            if ((c = string.CompareOrdinal(ModulePublisher, other.ModulePublisher)) != 0) return c;
            // Walks the object lists through ObjectNode.CompareTo, which makes this the top of the
            // recursive tree comparison.
            return Compare(Objects, other.Objects);
        }

        public int CompareTo(object obj) => CompareTo((ModuleNode)obj);
    }

    /// Output format for find_references results.
    [Serializable]
    [Description("Output format for find_references results.")]
    [JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
    public enum McpReferenceOutputFormat
    {
        /// <summary>
        /// Tree has value 0, the enum's default, so a default-initialized McpReferenceOutputFormat
        /// is Tree. The wire names here are lowercase, unlike CodeUsageFlag's.
        /// </summary>
        [Description("Full tree structure with modules, objects, declarations, and code lines. Default.")]
        [JsonStringEnumMemberName("tree")]
        Tree = 0,

        /// <summary>
        /// Pages by the same 100 that SummaryDefaultLimit holds.
        /// </summary>
        [Description("Counts by module and object over the whole filtered result, declaration names paged (default limit 100). Follow up with outputFormat=tree for details on specific objects.")]
        [JsonStringEnumMemberName("summary")]
        Summary = 1,

        [Description("Counts only: 'pagination.totalCount', with no 'modules' or 'summary', so the reply is the same size whatever the result holds.")]
        [JsonStringEnumMemberName("metrics")]
        Metrics = 2,
    }

    /// Request to find all references to an AL declaration or object.
    [Serializable]
    [Description("Request to find all references to an AL declaration or object.")]
    public sealed record Request : IComparable<Request>, IComparable
    {
        /// <summary>
        /// Only prismPathUri is required and every other argument is an option. Nothing here
        /// replaces None with the defaults the descriptions name, so whatever reads a Request sees
        /// None, not the default.
        /// </summary>
        public Request(
            string prismPathUri,
            FSharpOption<bool> assignmentTargetOnly,
            FSharpOption<bool> includeTransferFields,
            FSharpOption<bool> includeMessageParameters,
            FSharpOption<bool> includeClearRecord,
            FSharpOption<bool> includeLineText,
            FSharpOption<FSharpList<McpSymbolKind>> scopeFilter,
            FSharpOption<string> lineTextRegex,
            FSharpOption<McpReferenceOutputFormat> outputFormat,
            FSharpOption<McpPagination.PageOptions> paging)
        {
            PrismPathUri = prismPathUri;
            AssignmentTargetOnly = assignmentTargetOnly;
            IncludeTransferFields = includeTransferFields;
            IncludeMessageParameters = includeMessageParameters;
            IncludeClearRecord = includeClearRecord;
            IncludeLineText = includeLineText;
            ScopeFilter = scopeFilter;
            LineTextRegex = lineTextRegex;
            OutputFormat = outputFormat;
            Paging = paging;
        }

        [Description("Prism Path URI to find references to. Either declaration-level (a procedure, trigger, field, or other member) or object-level (an object header) — an object-level path returns references to the object itself, not to its members. Obtain from find_symbols. Do NOT construct or guess.")]
        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(0)]
        public string PrismPathUri { get; }

        /// <summary>
        /// Three states: None, Some false and Some true, which Compare orders in that sequence. An
        /// omitted flag and an explicit false are therefore different, unequal requests.
        /// </summary>
        [Description("Optional: when true, return only writes to the declaration: :=, +=, -=, *=, /=, VALIDATE, EVALUATE, MODIFYALL, TRANSFERFIELDS, var arguments; CLEAR needs 'includeClearRecord'.")]
        [JsonPropertyName("assignmentTargetOnly")]
        [JsonPropertyOrder(1)]
        public FSharpOption<bool> AssignmentTargetOnly { get; }

        [Description("Optional: when true, include references inside TRANSFERFIELDS calls. Default is false.")]
        [JsonPropertyName("includeTransferFields")]
        [JsonPropertyOrder(2)]
        public FSharpOption<bool> IncludeTransferFields { get; }

        [Description("Optional: when true, include references used as arguments to MESSAGE, ERROR, CONFIRM, STRMENU, or similar dialog functions. Default is false.")]
        [JsonPropertyName("includeMessageParameters")]
        [JsonPropertyOrder(3)]
        public FSharpOption<bool> IncludeMessageParameters { get; }

        [Description("Optional: when true, include references inside CLEAR calls. Default is false.")]
        [JsonPropertyName("includeClearRecord")]
        [JsonPropertyOrder(4)]
        public FSharpOption<bool> IncludeClearRecord { get; }

        [Description("Optional: when false, lineText in code lines is set to empty string instead of the source text, saving tokens. Default is true.")]
        [JsonPropertyName("includeLineText")]
        [JsonPropertyOrder(5)]
        public FSharpOption<bool> IncludeLineText { get; }

        /// <summary>
        /// None, Some [] and Some [Any] are three distinct values here even though the description
        /// treats them alike, so they compare and test as unequal requests.
        /// </summary>
        [Description("Optional: restrict results to references hosted by these declaration kinds (e.g. ['Trigger'] selects references written inside field or page-action triggers). Naming any member kind also drops every object-level result — the hosting object has no member kind to match. Omit, or pass [] or ['Any'], to include everything; 'Any' beside a real kind is ignored. Details: mcp://tools/guide/find_references.")]
        [JsonPropertyName("scopeFilter")]
        [JsonPropertyOrder(6)]
        public FSharpOption<FSharpList<McpSymbolKind>> ScopeFilter { get; }

        /// <summary>
        /// Stored as a plain string; nothing in this record parses the pattern or checks its
        /// syntax.
        /// </summary>
        [Description("Optional: include only code-level references whose trimmed source text matches this RE2 regular expression (not auto-anchored; escape metacharacters to match them literally, e.g. \"Customer\\.Get\\(\"). Excludes whole-object relations (extends / implements / customizes), which have no source line to match.")]
        [JsonPropertyName("lineTextRegex")]
        [JsonPropertyOrder(7)]
        public FSharpOption<string> LineTextRegex { get; }

        /// <summary>
        /// None and Some Tree are distinct values here, even though the description makes tree the
        /// default.
        /// </summary>
        [Description("Optional: output format. Default is 'tree' (full structure). Start with 'metrics' (the total count alone, at constant size), then 'summary' (whole-set counts, declaration names paged) or 'tree'.")]
        [JsonPropertyName("outputFormat")]
        [JsonPropertyOrder(9)]
        public FSharpOption<McpReferenceOutputFormat> OutputFormat { get; }

        [Description("Optional: paging options (limit and offset). Default limit 200 in 'tree' (over reference links), 100 in 'summary' (over declaration names); 'metrics' applies no window.")]
        [JsonPropertyName("paging")]
        [JsonPropertyOrder(10)]
        public FSharpOption<McpPagination.PageOptions> Paging { get; }

        /// <summary>
        /// Compares the URI first, then every option in declaration order. Example: two requests
        /// with the same URI, one with includeLineText None and one with Some true, first differ at
        /// that field, and the None request sorts first.
        /// </summary>
        public int CompareTo(Request other)
        {
            if (other is null) return 1;
            int c;
            if ((c = string.CompareOrdinal(PrismPathUri, other.PrismPathUri)) != 0) return c;
            if ((c = Compare(AssignmentTargetOnly, other.AssignmentTargetOnly)) != 0) return c;
            if ((c = Compare(IncludeTransferFields, other.IncludeTransferFields)) != 0) return c;
            if ((c = Compare(IncludeMessageParameters, other.IncludeMessageParameters)) != 0) return c;
            if ((c = Compare(IncludeClearRecord, other.IncludeClearRecord)) != 0) return c;
            if ((c = Compare(IncludeLineText, other.IncludeLineText)) != 0) return c;
            if ((c = Compare(ScopeFilter, other.ScopeFilter)) != 0) return c;
            if ((c = Compare(LineTextRegex, other.LineTextRegex)) != 0) return c;
            if ((c = Compare(OutputFormat, other.OutputFormat)) != 0) return c;
            return Compare(Paging, other.Paging);
        }

        public int CompareTo(object obj) => CompareTo((Request)obj);
    }

    /// Lightweight summary returned when format='summary'. Contains counts only; no AL source text.
    [Serializable]
    [Description("Lightweight summary returned when format='summary'. Contains counts only; no AL source text.")]
    public sealed record ReferenceSummaryResult : IComparable<ReferenceSummaryResult>, IComparable
    {
        /// <summary>
        /// The total is stored as given; nothing here derives it from, or checks it against, the
        /// module counts.
        /// </summary>
        public ReferenceSummaryResult(int totalCount, FSharpList<ModuleSummary> modules)
        {
            TotalCount = totalCount;
            Modules = modules;
        }

        [Description("Reference links matching the query after 'scopeFilter' and 'lineTextRegex' — the whole filtered result, whatever page this is. 'pagination.totalCount' counts declaration names instead.")]
        [JsonPropertyName("totalCount")]
        [JsonPropertyOrder(0)]
        public int TotalCount { get; }

        [Description("Per-module reference summary.")]
        [JsonPropertyName("modules")]
        [JsonPropertyOrder(1)]
        public FSharpList<ModuleSummary> Modules { get; }

        /// <summary>
        /// Orders by total first, so a summary with fewer links sorts before a larger one whatever
        /// its modules hold.
        /// </summary>
        public int CompareTo(ReferenceSummaryResult other)
        {
            if (other is null) return 1;
            int c;
            if ((c = TotalCount.CompareTo(other.TotalCount)) != 0) return c;
            return Compare(Modules, other.Modules);
        }

        public int CompareTo(object obj) => CompareTo((ReferenceSummaryResult)obj);
    }

    /// Per-module reference count summary.
    [Serializable]
    [Description("Per-module reference count summary.")]
    public sealed record ModuleSummary : IComparable<ModuleSummary>, IComparable
    {
        /// <summary>
        /// Count is passed in beside the object list rather than summed from it; nothing here
        /// derives either one from the other.
        /// </summary>
        public ModuleSummary(Guid moduleId, string moduleName, string modulePublisher, FSharpList<ObjectSummary> objects, int count)
        {
            ModuleId = moduleId;
            ModuleName = moduleName;
            ModulePublisher = modulePublisher;
            Objects = objects;
            Count = count;
        }

        [Description("Module identifier (GUID).")]
        [JsonPropertyName("moduleId")]
        [JsonPropertyOrder(0)]
        public Guid ModuleId { get; }

        [Description("Module name.")]
        [JsonPropertyName("moduleName")]
        [JsonPropertyOrder(1)]
        public string ModuleName { get; }

        [Description("Module publisher.")]
        [JsonPropertyName("modulePublisher")]
        [JsonPropertyOrder(2)]
        public string ModulePublisher { get; }

        [Description("Per-object reference counts within this module.")]
        [JsonPropertyName("objects")]
        [JsonPropertyOrder(3)]
        public FSharpList<ObjectSummary> Objects { get; }

        [Description("Total reference-link count in this module.")]
        [JsonPropertyName("count")]
        [JsonPropertyOrder(4)]
        public int Count { get; }

        /// <summary>
        /// Keys: id, name, publisher, objects, then count; the count only separates summaries whose
        /// object lists compare equal.
        /// </summary>
        public int CompareTo(ModuleSummary other)
        {
            if (other is null) return 1;
            int c;
            if ((c = ModuleId.CompareTo(other.ModuleId)) != 0) return c;
            if ((c = string.CompareOrdinal(ModuleName, other.ModuleName)) != 0) return c;
            if ((c = string.CompareOrdinal(ModulePublisher, other.ModulePublisher)) != 0) return c;
            if ((c = Compare(Objects, other.Objects)) != 0) return c;
            return Count.CompareTo(other.Count);
        }

        public int CompareTo(object obj) => CompareTo((ModuleSummary)obj);
    }

    /// Per-object reference count summary.
    [Serializable]
    [Description("Per-object reference count summary.")]
    public sealed record ObjectSummary : IComparable<ObjectSummary>, IComparable
    {
        /// <summary>
        /// declarationCount, count and the declarations list are stored separately; nothing here
        /// ties the length of the list to either count.
        /// </summary>
        public ObjectSummary(
            McpObjectKind objectKind,
            string objectName,
            FSharpOption<int> objectId,
            FSharpOption<string> prismPathUri,
            int declarationCount,
            int count,
            FSharpList<string> declarations,
            bool pageTruncated)
        {
            ObjectKind = objectKind;
            ObjectName = objectName;
            ObjectId = objectId;
            PrismPathUri = prismPathUri;
            DeclarationCount = declarationCount;
            Count = count;
            Declarations = declarations;
            PageTruncated = pageTruncated;
        }

        [Description("Kind of the AL object.")]
        [JsonPropertyName("objectKind")]
        [JsonPropertyOrder(0)]
        public McpObjectKind ObjectKind { get; }

        [Description("Name of the AL object.")]
        [JsonPropertyName("objectName")]
        [JsonPropertyOrder(1)]
        public string ObjectName { get; }

        [Description("Numeric ID of the object, if available.")]
        [JsonPropertyName("objectId")]
        [JsonPropertyOrder(2)]
        public FSharpOption<int> ObjectId { get; }

        [Description("Prism Path URI for this object.")]
        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(3)]
        public FSharpOption<string> PrismPathUri { get; }

        [Description("Number of declarations within this object that reference the queried declaration.")]
        [JsonPropertyName("declarationCount")]
        [JsonPropertyOrder(4)]
        public int DeclarationCount { get; }

        [Description("Total raw reference-link count in this object.")]
        [JsonPropertyName("count")]
        [JsonPropertyOrder(5)]
        public int Count { get; }

        /// <summary>
        /// Compared element by element with ordinal string comparison, and a list that is a prefix
        /// of another sorts first, e.g. ["A"] before ["A"; "B"].
        /// </summary>
        [Description("Declaration names that contain references, in the default UI-style order — the rows 'summary' pages; 'pageTruncated' marks a list that continues on the next page.")]
        [JsonPropertyName("declarations")]
        [JsonPropertyOrder(6)]
        public FSharpList<string> Declarations { get; }

        [Description("True when 'declarations' holds only this page's share of the object's names; 'count' and 'declarationCount' stay whole-set. Absent when false.")]
        [JsonPropertyName("pageTruncated")]
        [JsonPropertyOrder(7)]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        public bool PageTruncated { get; }

        /// <summary>
        /// The counts come before the name list, so two summaries of the same object differ first
        /// by declarationCount, then by count, and only then by the names on the page.
        /// </summary>
        public int CompareTo(ObjectSummary other)
        {
            if (other is null) return 1;
            int c;
            if ((c = ObjectKind.CompareTo(other.ObjectKind)) != 0) return c;
            if ((c = string.CompareOrdinal(ObjectName, other.ObjectName)) != 0) return c;
            if ((c = Compare(ObjectId, other.ObjectId)) != 0) return c;
            if ((c = Compare(PrismPathUri, other.PrismPathUri)) != 0) return c;
            if ((c = DeclarationCount.CompareTo(other.DeclarationCount)) != 0) return c;
            if ((c = Count.CompareTo(other.Count)) != 0) return c;
            if ((c = Compare(Declarations, other.Declarations)) != 0) return c;
            return PageTruncated.CompareTo(other.PageTruncated);
        }

        public int CompareTo(object obj) => CompareTo((ObjectSummary)obj);
    }

    /// An object the search could not read, so its references are missing from the result.
    [Serializable]
    [Description("An object the search could not read, so its references are missing from the result.")]
    public sealed record SkippedObject : IComparable<SkippedObject>, IComparable
    {
        /// <summary>
        /// Carries the module's id directly, since skipped objects sit in a flat list on the result
        /// rather than under a module node.
        /// </summary>
        public SkippedObject(McpObjectKind objectKind, string objectName, FSharpOption<int> objectId, Guid moduleId, string reason)
        {
            ObjectKind = objectKind;
            ObjectName = objectName;
            ObjectId = objectId;
            ModuleId = moduleId;
            Reason = reason;
        }

        [Description("Kind of the AL object.")]
        [JsonPropertyName("objectKind")]
        [JsonPropertyOrder(0)]
        public McpObjectKind ObjectKind { get; }

        [Description("Name of the AL object.")]
        [JsonPropertyName("objectName")]
        [JsonPropertyOrder(1)]
        public string ObjectName { get; }

        [Description("Numeric ID of the object, if available.")]
        [JsonPropertyName("objectId")]
        [JsonPropertyOrder(2)]
        public FSharpOption<int> ObjectId { get; }

        [Description("Module identifier (GUID).")]
        [JsonPropertyName("moduleId")]
        [JsonPropertyOrder(3)]
        public Guid ModuleId { get; }

        /// <summary>
        /// Compared last and ordinally, so the same object skipped for two different reasons makes
        /// two distinct, ordered entries.
        /// </summary>
        [Description("Why the object could not be searched, and the recovery when there is one.")]
        [JsonPropertyName("reason")]
        [JsonPropertyOrder(4)]
        public string Reason { get; }

        /// <summary>
        /// Keys: kind, name, id, module id, then reason.
        /// </summary>
        public int CompareTo(SkippedObject other)
        {
            if (other is null) return 1;
            int c;
            if ((c = ObjectKind.CompareTo(other.ObjectKind)) != 0) return c;
            if ((c = string.CompareOrdinal(ObjectName, other.ObjectName)) != 0) return c;
            if ((c = Compare(ObjectId, other.ObjectId)) != 0) return c;
            if ((c = ModuleId.CompareTo(other.ModuleId)) != 0) return c;
            return string.CompareOrdinal(Reason, other.Reason);
        }

        public int CompareTo(object obj) => CompareTo((SkippedObject)obj);
    }

    /// Result of find_references.
    [Serializable]
    [Description("Result of find_references.")]
    public sealed record FindReferencesResult : IComparable<FindReferencesResult>, IComparable
    {
        /// <summary>
        /// modules and summary are separate options so that each output format can leave the other
        /// out; the record itself does not enforce that at most one is Some. objectCount and
        /// moduleCount are plain ints and are present in every format.
        /// </summary>
        public FindReferencesResult(
            McpPagination.PageResult pagination,
            FSharpOption<FSharpList<ModuleNode>> modules,
            FSharpOption<ReferenceSummaryResult> summary,
            FSharpOption<int> unfilteredCount,
            FSharpOption<FSharpList<SkippedObject>> skippedObjects,
            int objectCount,
            int moduleCount)
        {
            Pagination = pagination;
            Modules = modules;
            Summary = summary;
            UnfilteredCount = unfilteredCount;
            SkippedObjects = skippedObjects;
            ObjectCount = objectCount;
            ModuleCount = moduleCount;
        }

        [Description("Pagination metadata. 'tree' pages reference links and 'summary' pages declaration names, so 'totalCount' counts links or names accordingly ('summary.totalCount' always counts links). 'metrics' applies no window: 'offset' 0, 'hasMore' false, 'limit' the link total capped at 500.")]
        [JsonPropertyName("pagination")]
        [JsonPropertyOrder(0)]
        public McpPagination.PageResult Pagination { get; }

        [Description("Reference tree grouped by module, then by referencing object. Present only for outputFormat='tree' (the default); absent for 'summary' and 'metrics'.")]
        [JsonPropertyName("modules")]
        [JsonPropertyOrder(1)]
        public FSharpOption<FSharpList<ModuleNode>> Modules { get; }

        [Description("Reference counts by module and object; present only for outputFormat='summary'. Every count is whole-set — 'paging' windows the declaration names, never a count — so the objects on one page sum to 'summary.totalCount' only when 'hasMore' is false.")]
        [JsonPropertyName("summary")]
        [JsonPropertyOrder(2)]
        public FSharpOption<ReferenceSummaryResult> Summary { get; }

        [Description("Reference links found before 'scopeFilter'/'lineTextRegex' were applied; present only when a filter removed something. Compare with 'pagination.totalCount' — the filtered total, which drives paging — to judge whether loosening the filters is worth another call.")]
        [JsonPropertyName("unfilteredCount")]
        [JsonPropertyOrder(3)]
        public FSharpOption<int> UnfilteredCount { get; }

        [Description("Objects the search could not read, present only when there were any. Their references are missing from the tree and from every count, so the totals are a lower bound; each entry says why, and names 'reload_workspace' when that is the recovery.")]
        [JsonPropertyName("skippedObjects")]
        [JsonPropertyOrder(4)]
        public FSharpOption<FSharpList<SkippedObject>> SkippedObjects { get; }

        [Description("Objects holding a reference in the whole filtered result — the rows a 'summary' names in full — so 'metrics' sizes a 'summary' before pulling it.")]
        [JsonPropertyName("objectCount")]
        [JsonPropertyOrder(5)]
        public int ObjectCount { get; }

        [Description("Modules those objects belong to.")]
        [JsonPropertyName("moduleCount")]
        [JsonPropertyOrder(6)]
        public int ModuleCount { get; }

        /// <summary>
        /// Pagination is compared first through the F# generic comparer; Modules and Summary
        /// follow, recursing into the tree or summary records, and the two ints come last.
        /// </summary>
        public int CompareTo(FindReferencesResult other)
        {
            if (other is null) return 1;
            int c;
            if ((c = Compare(Pagination, other.Pagination)) != 0) return c;
            if ((c = Compare(Modules, other.Modules)) != 0) return c;
            if ((c = Compare(Summary, other.Summary)) != 0) return c;
            if ((c = Compare(UnfilteredCount, other.UnfilteredCount)) != 0) return c;
            if ((c = Compare(SkippedObjects, other.SkippedObjects)) != 0) return c;
            if ((c = ObjectCount.CompareTo(other.ObjectCount)) != 0) return c;
            return ModuleCount.CompareTo(other.ModuleCount);
        }

        /// <summary>
        /// Same cast rule as the other records: null yields 1, and any other type throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((FindReferencesResult)obj);
    }
}
