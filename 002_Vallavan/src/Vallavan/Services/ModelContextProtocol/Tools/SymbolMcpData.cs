/*
 * Defines the request, row and result records for the symbol search tool, with JSON names, output
 * order and descriptions on each public property so that serialized output and generated schemas
 * describe the same contract. Each record carries F#-style structural equality, hashing and
 * ordering. Symbol and Request send these through the static helpers at the top, which visit
 * fields in a fixed order: comparisons and equality run in declaration order, and hashes fold in
 * reverse order. FindSymbolsResult does the same work inline over its four fields and hands its
 * results array to the F# generic comparison and equality. Every field is assigned only in its
 * constructor by the members shown here.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Collections;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Text.Json.Serialization;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

using Vallavan.Services.ModelContextProtocol.Data;

using PageOptions = Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageOptions;
using PageResult = Vallavan.Services.ModelContextProtocol.Data.McpPagination.PageResult;

public static partial class SymbolMcpData
{
    /// <summary>Default page size for 'find_symbols'.</summary>
    /// <remarks>A symbol row is heavier than the shared default of 200 allows for, so it pages at 50 rows. The cap stays at 500. See mcp://tools/guide/result-size-and-paging.</remarks>
    public const int DefaultLimit = 50;

    /// <summary>
    /// Folds one field hash into a running hash. It shifts the running hash left by 6 and right by
    /// 2 (arithmetic, so the sign is kept), adds both shifts and the value, then adds a fixed
    /// constant. unchecked makes every addition wrap instead of throwing on overflow. Worked: hash
    /// 0 and value 5 give 0 + 0 + 5 = 5, then -1640531527 + 5 = -1640531522. Because the running
    /// hash is shifted before each fold, the same values in a different order give a different
    /// result, so callers must keep a fixed field order.
    /// </summary>
    private static int Combine(int hash, int value) =>
        unchecked(-1640531527 + (value + ((hash << 6) + (hash >> 2))));

    /// <summary>
    /// Hashes all ten Request fields through the F# generic hash with the caller's comparer. It
    /// starts at 0 and folds from paging back to queryRegex, the reverse of declaration order. A
    /// None option is null at runtime, and the generic hash turns it into 0 instead of throwing, so
    /// an absent field still adds one Combine step. Equal requests must hash equally, so a field
    /// added to Request belongs here as well as in its equality and comparison.
    /// </summary>
    internal static int ComputeRequestHash(IEqualityComparer comp, Request request)
    {
        // Seed of zero, so the first Combine call sees hash 0 and both shift terms vanish.
        int hash = 0;
        // Paging is folded first and queryRegex last; moving a line changes every request's hash.
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.paging));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.level));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.includeFilePaths));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.objectsRegex));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.moduleOrigins));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.moduleIds));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.namespaceName));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.eventRole));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.kinds));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, request.queryRegex));
        return hash;
    }

    /// <summary>
    /// Default Symbol ordering: CompareSymbolsWith with F#'s GenericComparer for the option, Guid
    /// and list fields.
    /// </summary>
    internal static int CompareSymbols(Symbol symbol, Symbol other) =>
        CompareSymbolsWith(LanguagePrimitives.GenericComparer, symbol, other);

    /// <summary>
    /// Second half of the Symbol ordering, reached only when path, module, object kind and object
    /// name all tie. It checks namespace, physical path, kind, name and event roles in that order
    /// and returns at the first non-zero result. Under the generic comparison a None option (null)
    /// sorts before any Some.
    /// </summary>
    internal static int CompareSymbolDetailsWith(IComparer comp, Symbol symbol, Symbol other)
    {
        // Namespace goes first among the details, so rows with no namespace come ahead of
        // namespaced rows that otherwise tie.
        int result = LanguagePrimitives.GenericComparisonWithComparer(comp, symbol.namespaceName, other.namespaceName);
        if (result != 0)
        {
            return result;
        }

        result = LanguagePrimitives.GenericComparisonWithComparer(comp, symbol.physicalFilePath, other.physicalFilePath);
        if (result != 0)
        {
            return result;
        }

        // Kind uses its own CompareTo rather than the supplied comparer, so a custom comparer has
        // no effect on this step.
        result = symbol.kind.CompareTo(other.kind);
        if (result != 0)
        {
            return result;
        }

        // Ordinal comparison is case-sensitive by UTF-16 code unit, and a null name sorts before
        // any non-null name. For example, "Post" sorts before "post" because 'P' (0x50) is below
        // 'p' (0x70).
        result = string.CompareOrdinal(symbol.name, other.name);
        if (result != 0)
        {
            return result;
        }

        // Final tie-breaker. F# generic comparison of an option of list compares lists element by
        // element and puts a shorter prefix first; zero here means every field tied.
        return LanguagePrimitives.GenericComparisonWithComparer(comp, symbol.eventRoles, other.eventRoles);
    }

    /// <summary>
    /// Full Symbol ordering in field declaration order. Rows sort by path, and later fields only
    /// break ties between rows with equal paths. A zero result needs all nine fields to tie, the
    /// same field set SymbolsEqualWith checks.
    /// </summary>
    internal static int CompareSymbolsWith(IComparer comp, Symbol symbol, Symbol other)
    {
        // Ordinal comparison of the path; a null path sorts first.
        int result = string.CompareOrdinal(symbol.path, other.path);
        if (result != 0)
        {
            return result;
        }

        // The module Guid goes through the generic comparison, so the caller's comparer applies
        // here.
        result = LanguagePrimitives.GenericComparisonWithComparer(comp, symbol.moduleId, other.moduleId);
        if (result != 0)
        {
            return result;
        }

        // Object kind is compared by its own CompareTo, like kind in the details step.
        result = symbol.objectKind.CompareTo(other.objectKind);
        if (result != 0)
        {
            return result;
        }

        result = string.CompareOrdinal(symbol.objectName, other.objectName);
        if (result != 0)
        {
            return result;
        }

        // The remaining five fields are split out into CompareSymbolDetailsWith.
        return CompareSymbolDetailsWith(comp, symbol, other);
    }

    /// <summary>
    /// Hashes the same nine fields SymbolsEqualWith compares, folded in reverse declaration order.
    /// String fields use string.GetHashCode, which agrees with the ordinal string.Equals used for
    /// equality, and a null string adds 0. Enum kinds add their integer value. Option, Guid and
    /// list fields use the supplied comparer.
    /// </summary>
    internal static int ComputeSymbolHash(IEqualityComparer comp, Symbol symbol)
    {
        int hash = 0;
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, symbol.eventRoles));
        hash = Combine(hash, symbol.name?.GetHashCode() ?? 0);
        hash = Combine(hash, (int)symbol.kind);
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, symbol.physicalFilePath));
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, symbol.namespaceName));
        hash = Combine(hash, symbol.objectName?.GetHashCode() ?? 0);
        hash = Combine(hash, (int)symbol.objectKind);
        hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, symbol.moduleId));
        hash = Combine(hash, symbol.path?.GetHashCode() ?? 0);
        return hash;
    }

    /// <summary>
    /// Field-by-field equality in the same order as CompareSymbolsWith, stopping at the first
    /// difference. string.Equals is ordinal and case-sensitive and treats two nulls as equal.
    /// Option, Guid and list fields go through the supplied comparer.
    /// </summary>
    internal static bool SymbolsEqualWith(Symbol symbol, Symbol other, IEqualityComparer comp) =>
        string.Equals(symbol.path, other.path)
        && LanguagePrimitives.GenericEqualityWithComparer(comp, symbol.moduleId, other.moduleId)
        && symbol.objectKind == other.objectKind
        && string.Equals(symbol.objectName, other.objectName)
        && LanguagePrimitives.GenericEqualityWithComparer(comp, symbol.namespaceName, other.namespaceName)
        && LanguagePrimitives.GenericEqualityWithComparer(comp, symbol.physicalFilePath, other.physicalFilePath)
        && symbol.kind == other.kind
        && string.Equals(symbol.name, other.name)
        && LanguagePrimitives.GenericEqualityWithComparer(comp, symbol.eventRoles, other.eventRoles);

    /// <summary>
    /// Null-tolerant entry point used by Symbol.Equals(Symbol?). A null other gives false;
    /// otherwise it compares with F#'s equivalence-relation comparer, the one F# uses for plain
    /// Equals.
    /// </summary>
    internal static bool SymbolsEqual(Symbol symbol, Symbol? other) =>
        other != null && SymbolsEqualWith(symbol, other, LanguagePrimitives.GenericEqualityERComparer);

    /// <summary>Request to search for symbols.</summary>
    [Serializable]
    [Description("Request to search for symbols.")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Request
        : IEquatable<Request>, IStructuralEquatable, IComparable<Request>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields for the properties below. Each holds None when the caller left that input
        /// out.
        /// </summary>
        internal FSharpOption<string> queryRegex;
        internal FSharpOption<FSharpList<McpSymbolKind>> kinds;
        internal FSharpOption<McpEventRole> eventRole;
        /// <summary>
        /// Exposed as the Namespace property but serialized as "namespaceName".
        /// </summary>
        internal FSharpOption<string> namespaceName;
        internal FSharpOption<FSharpList<Guid>> moduleIds;
        internal FSharpOption<FSharpList<McpData.ModuleOrigin>> moduleOrigins;
        internal FSharpOption<string> objectsRegex;
        internal FSharpOption<bool> includeFilePaths;
        internal FSharpOption<InsightMcpData.InsightLevel> level;
        internal FSharpOption<PageOptions> paging;

        /// <summary>
        /// Stores each argument as given, with no validation, defaulting or copying. A None paging
        /// stays None here; DefaultLimit is not applied by this constructor.
        /// </summary>
        public Request(
            FSharpOption<string> queryRegex,
            FSharpOption<FSharpList<McpSymbolKind>> kinds,
            FSharpOption<McpEventRole> eventRole,
            FSharpOption<string> @namespace,
            FSharpOption<FSharpList<Guid>> moduleIds,
            FSharpOption<FSharpList<McpData.ModuleOrigin>> moduleOrigins,
            FSharpOption<string> objectsRegex,
            FSharpOption<bool> includeFilePaths,
            FSharpOption<InsightMcpData.InsightLevel> level,
            FSharpOption<PageOptions> paging)
        {
            this.queryRegex = queryRegex;
            this.kinds = kinds;
            this.eventRole = eventRole;
            // The keyword-escaped @namespace parameter fills namespaceName, because namespace is a
            // C# keyword.
            this.namespaceName = @namespace;
            this.moduleIds = moduleIds;
            this.moduleOrigins = moduleOrigins;
            this.objectsRegex = objectsRegex;
            this.includeFilePaths = includeFilePaths;
            this.level = level;
            this.paging = paging;
        }

        /// <summary>Case-insensitive RE2 regular expression matched against AL object names AND member names (procedures, triggers, fields, etc.). Not auto-anchored — omit ^ / $ for substring matching: "PostCust" (substring anywhere in the name), "^Post" (prefix), "Post(Sales|Purchase)Doc.*" (alternation). Escape regex metacharacters to match them literally: "Sales-Post \(Yes/No\)". Optional when 'objectsRegex' is set: leave it out to list every symbol in the matched objects. More examples: mcp://tools/guide/find_symbols.</summary>
        [Description("Case-insensitive RE2 regular expression matched against AL object names AND member names (procedures, triggers, fields, etc.). Not auto-anchored — omit ^ / $ for substring matching: \"PostCust\" (substring anywhere in the name), \"^Post\" (prefix), \"Post(Sales|Purchase)Doc.*\" (alternation). Escape regex metacharacters to match them literally: \"Sales-Post \\(Yes/No\\)\". Optional when 'objectsRegex' is set: leave it out to list every symbol in the matched objects. More examples: mcp://tools/guide/find_symbols.")]
        [JsonPropertyName("queryRegex")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpOption<string> QueryRegex => queryRegex;

        /// <summary>Optional: restrict results to symbols of these kinds — AL object kinds and member kinds share one union list, OR per entry. Object kinds gate objects and member kinds gate members, independently: listing only object kinds suppresses members entirely, and vice versa. Empty list = all kinds.</summary>
        [Description("Optional: restrict results to symbols of these kinds — AL object kinds and member kinds share one union list, OR per entry. Object kinds gate objects and member kinds gate members, independently: listing only object kinds suppresses members entirely, and vice versa. Empty list = all kinds.")]
        [JsonPropertyName("kinds")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpOption<FSharpList<McpSymbolKind>> Kinds => kinds;

        /// <summary>Optional: restrict results to procedures in this event role. Publishers and subscribers are Procedure-kind, so 'kinds' cannot select them. Symbols with no role are excluded.</summary>
        [Description("Optional: restrict results to procedures in this event role. Publishers and subscribers are Procedure-kind, so 'kinds' cannot select them. Symbols with no role are excluded.")]
        [JsonPropertyName("eventRole")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<McpEventRole> EventRole => eventRole;

        /// <summary>Optional: Symbols must be defined in this namespace.</summary>
        [Description("Optional: Symbols must be defined in this namespace.")]
        [JsonPropertyName("namespaceName")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<string> Namespace => namespaceName;

        /// <summary>Optional: Restrict results to symbols defined in modules with these identifiers (GUIDs). When omitted, all modules are searched. Call list_modules to discover available module IDs.</summary>
        [Description("Optional: Restrict results to symbols defined in modules with these identifiers (GUIDs). When omitted, all modules are searched. Call list_modules to discover available module IDs.")]
        [JsonPropertyName("moduleIds")]
        [JsonPropertyOrder(4)]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<FSharpList<Guid>> ModuleIds => moduleIds;

        /// <summary>Optional: Restrict results to symbols defined in modules whose origin is one of these. Common usage: ['Workspace'] to exclude package/symbol modules. Combined with 'moduleIds' as AND.</summary>
        [Description("Optional: Restrict results to symbols defined in modules whose origin is one of these. Common usage: ['Workspace'] to exclude package/symbol modules. Combined with 'moduleIds' as AND.")]
        [JsonPropertyName("moduleOrigins")]
        [JsonPropertyOrder(5)]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<FSharpList<McpData.ModuleOrigin>> ModuleOrigins => moduleOrigins;

        /// <summary>Optional: Restrict results to symbols defined inside objects whose name matches this RE2 regular expression, e.g. "^Sales". Scopes a member search without changing what 'queryRegex' matches.</summary>
        [Description("Optional: Restrict results to symbols defined inside objects whose name matches this RE2 regular expression, e.g. \"^Sales\". Scopes a member search without changing what 'queryRegex' matches.")]
        [JsonPropertyName("objectsRegex")]
        [JsonPropertyOrder(6)]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public FSharpOption<string> ObjectsRegex => objectsRegex;

        /// <summary>Optional: include physicalPath on rows from Workspace-origin modules (default false). Package-origin rows carry no path; a row is addressed by its prismPathUri.</summary>
        [Description("Optional: include physicalPath on rows from Workspace-origin modules (default false). Package-origin rows carry no path; a row is addressed by its prismPathUri.")]
        [JsonPropertyName("includeFilePaths")]
        [JsonPropertyOrder(7)]
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public FSharpOption<bool> IncludeFilePaths => includeFilePaths;

        /// <summary>Optional: 'metrics' returns the count alone — 'pagination.totalCount' with an empty 'results', at a size that does not grow with the match; 'full' (the default) returns the page. Read the count first when the pattern could match widely.</summary>
        [Description("Optional: 'metrics' returns the count alone — 'pagination.totalCount' with an empty 'results', at a size that does not grow with the match; 'full' (the default) returns the page. Read the count first when the pattern could match widely.")]
        [JsonPropertyName("level")]
        [JsonPropertyOrder(8)]
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<InsightMcpData.InsightLevel> Level => level;

        /// <summary>Optional: page the results. Default limit 50 — a symbol row is heavier than the shared default of 200 allows for — max 500. See mcp://tools/guide/result-size-and-paging.</summary>
        [Description("Optional: page the results. Default limit 50 — a symbol row is heavier than the shared default of 200 allows for — max 500. See mcp://tools/guide/result-size-and-paging.")]
        [JsonPropertyName("paging")]
        [JsonPropertyOrder(9)]
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public FSharpOption<PageOptions> Paging => paging;

        /// <summary>
        /// Formats with F# "%+A" structured printing. It builds a new PrintfFormat on each call and
        /// applies the resulting function to this instance.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Request, string>>(
                new PrintfFormat<FSharpFunc<Request, string>, Unit, string, string, Request>("%+A")).Invoke(this);

        /// <summary>
        /// Ordering for requests. A null other returns 1, so null sorts before any request.
        /// queryRegex is compared first: a negative result returns at once, while zero or positive
        /// results are passed with both requests to CompareFieldsAfterQuery, which settles the
        /// outcome.
        /// </summary>
        public int CompareTo(Request? obj)
        {
            if (obj != null)
            {
                int result = LanguagePrimitives.GenericComparisonWithComparer(LanguagePrimitives.GenericComparer, queryRegex, obj.queryRegex);
                if (result < 0)
                {
                    return result;
                }

                return CompareFieldsAfterQuery(this, obj, result, null);
            }

            return 1;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-Request object; null passes through and
        /// yields 1.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((Request?)obj);

        /// <summary>
        /// Same shape as CompareTo(Request?), but the caller's comparer is used for queryRegex and
        /// passed on to CompareFieldsAfterQueryWith.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (Request?)obj;
            if (other != null)
            {
                int result = LanguagePrimitives.GenericComparisonWithComparer(comp, queryRegex, other.queryRegex);
                if (result < 0)
                {
                    return result;
                }

                return CompareFieldsAfterQueryWith(comp, this, other, result, null);
            }

            return 1;
        }

        /// <summary>
        /// Delegates to ComputeRequestHash, so both hash overloads share one field order.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ComputeRequestHash(comp, this);

        /// <summary>
        /// The default hash uses F#'s GenericEqualityComparer.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Checks null, queryRegex and kinds inline and leaves the rest to
        /// FieldsAfterKindsEqualWith. &amp;&amp; stops at the first mismatch, so the helper only
        /// runs when the first two fields agree.
        /// </summary>
        public bool Equals(Request? obj, IEqualityComparer comp) =>
            obj != null
            && LanguagePrimitives.GenericEqualityWithComparer(comp, queryRegex, obj.queryRegex)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, kinds, obj.kinds)
            && FieldsAfterKindsEqualWith(this, obj, comp, null);

        /// <summary>
        /// Uses a type test instead of a cast, so a null or non-Request argument gives false rather
        /// than throwing.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is Request other && Equals(other, comp);

        /// <summary>
        /// Plain equality: null gives false, otherwise RequestEqualsER decides.
        /// </summary>
        public bool Equals(Request? obj) =>
            obj != null && RequestEqualsER(this, obj, null);

        public override bool Equals(object? obj) =>
            obj is Request other && Equals(other);
    }

    /// <summary>A symbol row.</summary>
    [Serializable]
    [Description("Symbol defined inside a file.")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Symbol
        : IEquatable<Symbol>, IStructuralEquatable, IComparable<Symbol>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields in JSON output order, which is also the order of comparison and equality.
        /// The plain string fields are not null-checked; ordinal comparison, string.Equals and the
        /// hash all accept null.
        /// </summary>
        internal string path;
        internal Guid moduleId;
        internal McpObjectKind objectKind;
        internal string objectName;
        /// <summary>
        /// Exposed as Namespace and serialized as "namespaceName".
        /// </summary>
        internal FSharpOption<string> namespaceName;
        internal FSharpOption<string> physicalFilePath;
        internal McpSymbolKind kind;
        internal string name;
        /// <summary>
        /// Stays None for a symbol in no event role; the generic comparison sorts such rows before
        /// rows with roles that otherwise tie.
        /// </summary>
        internal FSharpOption<FSharpList<McpEventRole>> eventRoles;

        /// <summary>
        /// Stores arguments unchanged; nothing here enforces that physicalFilePath is only set for
        /// Workspace modules.
        /// </summary>
        public Symbol(
            string path,
            Guid moduleId,
            McpObjectKind objectKind,
            string objectName,
            FSharpOption<string> @namespace,
            FSharpOption<string> physicalFilePath,
            McpSymbolKind kind,
            string name,
            FSharpOption<FSharpList<McpEventRole>> eventRoles)
        {
            this.path = path;
            this.moduleId = moduleId;
            this.objectKind = objectKind;
            this.objectName = objectName;
            this.namespaceName = @namespace;
            this.physicalFilePath = physicalFilePath;
            this.kind = kind;
            this.name = name;
            this.eventRoles = eventRoles;
        }

        /// <summary>Prism Path to an AL node, with enough steps to identify it uniquely — including a trailing 'overload/{n}' step (1-based, declaration order) for an overloaded procedure.</summary>
        [Description("Prism Path to an AL node, with enough steps to identify it uniquely — including a trailing 'overload/{n}' step (1-based, declaration order) for an overloaded procedure.")]
        [JsonPropertyName("prismPathUri")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Path => path;

        /// <summary>Module identifier.</summary>
        [Description("Module identifier.")]
        [JsonPropertyName("moduleId")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Guid ModuleId => moduleId;

        /// <summary>Object type, such as Table or Codeunit.</summary>
        [Description("Object type, such as Table or Codeunit.")]
        [JsonPropertyName("objectKind")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public McpObjectKind ObjectKind => objectKind;

        /// <summary>Object name.</summary>
        [Description("Object name.")]
        [JsonPropertyName("objectName")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string ObjectName => objectName;

        /// <summary>Optional object namespace.</summary>
        [Description("Optional object namespace.")]
        [JsonPropertyName("namespaceName")]
        [JsonPropertyOrder(4)]
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<string> Namespace => namespaceName;

        /// <summary>Physical path to the .al file. Present only when includeFilePaths is true and the module's origin is Workspace.</summary>
        [Description("Physical path to the .al file. Present only when includeFilePaths is true and the module's origin is Workspace.")]
        [JsonPropertyName("physicalPath")]
        [JsonPropertyOrder(5)]
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<string> PhysicalFilePath => physicalFilePath;

        /// <summary>Symbol kind: an object's own kind (e.g. Codeunit), or a member's kind (e.g. Procedure).</summary>
        [Description("Symbol kind: an object's own kind (e.g. Codeunit), or a member's kind (e.g. Procedure).")]
        [JsonPropertyName("kind")]
        [JsonPropertyOrder(6)]
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public McpSymbolKind Kind => kind;

        /// <summary>Symbol name.</summary>
        [Description("Symbol name.")]
        [JsonPropertyName("name")]
        [JsonPropertyOrder(7)]
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public string Name => name;

        /// <summary>Event roles a Procedure's annotations give it: Publisher, Subscriber, or both. Absent for a procedure in neither role and for every other kind.</summary>
        [Description("Event roles a Procedure's annotations give it: Publisher, Subscriber, or both. Absent for a procedure in neither role and for every other kind.")]
        [JsonPropertyName("eventRoles")]
        [JsonPropertyOrder(8)]
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public FSharpOption<FSharpList<McpEventRole>> EventRoles => eventRoles;

        /// <summary>
        /// Same "%+A" formatting as Request.ToString, applied to this symbol.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Symbol, string>>(
                new PrintfFormat<FSharpFunc<Symbol, string>, Unit, string, string, Symbol>("%+A")).Invoke(this);

        /// <summary>
        /// A null other returns 1; otherwise the default ordering from CompareSymbols applies.
        /// </summary>
        public int CompareTo(Symbol? obj) =>
            obj != null ? CompareSymbols(this, obj) : 1;

        /// <summary>
        /// The cast throws for a non-Symbol argument; null yields 1.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((Symbol?)obj);

        /// <summary>
        /// Comparer-aware ordering. A null other gives 1, so the same null rule holds for both
        /// overloads.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (Symbol?)obj;
            return other != null ? CompareSymbolsWith(comp, this, other) : 1;
        }

        /// <summary>
        /// Delegates to ComputeSymbolHash with the caller's comparer.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => ComputeSymbolHash(comp, this);

        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Null gives false before any field is read.
        /// </summary>
        public bool Equals(Symbol? obj, IEqualityComparer comp) =>
            obj != null && SymbolsEqualWith(this, obj, comp);

        /// <summary>
        /// A type test, not a cast, so mismatched types give false.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is Symbol other && Equals(other, comp);

        /// <summary>
        /// SymbolsEqual handles null itself and uses the ER comparer.
        /// </summary>
        public bool Equals(Symbol? obj) => SymbolsEqual(this, obj);

        public override bool Equals(object? obj) =>
            obj is Symbol other && Equals(other);
    }

    /// <summary>A set of symbols returned by the query.</summary>
    [Serializable]
    [Description("A set of symbols returned by the query.")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class FindSymbolsResult
        : IEquatable<FindSymbolsResult>, IStructuralEquatable, IComparable<FindSymbolsResult>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Backing fields. results is an ImmutableArray, a struct, so it is never null. message is
        /// a plain nullable string, while hint is an F# option.
        /// </summary>
        internal PageResult pagination;
        internal string? message;
        internal ImmutableArray<Symbol> results;
        internal FSharpOption<string> hint;

        /// <summary>
        /// Stores the page metadata, message, rows and hint exactly as passed.
        /// </summary>
        public FindSymbolsResult(PageResult pagination, string? message, ImmutableArray<Symbol> results, FSharpOption<string> hint)
        {
            this.pagination = pagination;
            this.message = message;
            this.results = results;
            this.hint = hint;
        }

        /// <summary>Pagination metadata.</summary>
        [Description("Pagination metadata.")]
        [JsonPropertyName("pagination")]
        [JsonPropertyOrder(0)]
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public PageResult Pagination => pagination;

        /// <summary>Optional message describing the result.</summary>
        [Description("Optional message describing the result.")]
        [JsonPropertyName("message")]
        [JsonPropertyOrder(1)]
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string? Message => message;

        /// <summary>List of symbols returned by the query.</summary>
        [Description("List of symbols returned by the query.")]
        [JsonPropertyName("results")]
        [JsonPropertyOrder(2)]
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public ImmutableArray<Symbol> Results => results;

        /// <summary>Optional guidance: how to narrow a broad unscoped query, or widen one that matched nothing.</summary>
        [Description("Optional guidance: how to narrow a broad unscoped query, or widen one that matched nothing.")]
        [JsonPropertyName("hint")]
        [JsonPropertyOrder(3)]
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpOption<string> Hint => hint;

        /// <summary>
        /// Same "%+A" formatting as the other records.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FindSymbolsResult, string>>(
                new PrintfFormat<FSharpFunc<FindSymbolsResult, string>, Unit, string, string, FindSymbolsResult>("%+A")).Invoke(this);

        /// <summary>
        /// Routes to the IComparer overload with GenericComparer. The typed argument binds to
        /// object? there, so a null argument also gives 1.
        /// </summary>
        public int CompareTo(FindSymbolsResult? obj) =>
            CompareTo(obj, LanguagePrimitives.GenericComparer);

        /// <summary>
        /// The cast throws for a non-FindSymbolsResult argument.
        /// </summary>
        public int CompareTo(object? obj) => CompareTo((FindSymbolsResult?)obj);

        /// <summary>
        /// Compares pagination, message, results and hint in declaration order and returns at the
        /// first non-zero result. A null other sorts this result after it.
        /// </summary>
        public int CompareTo(object? obj, IComparer comp)
        {
            var other = (FindSymbolsResult?)obj;
            if (other == null)
            {
                return 1;
            }

            // PageResult's own CompareTo receives the caller's comparer.
            int result = pagination.CompareTo(other.pagination, comp);
            if (result != 0)
            {
                return result;
            }

            // Ordinal comparison; a null message sorts before any text.
            result = string.CompareOrdinal(message, other.message);
            if (result != 0)
            {
                return result;
            }

            // The symbol array goes through the F# generic comparison with the caller's comparer.
            result = LanguagePrimitives.GenericComparisonWithComparer(comp, results, other.results);
            if (result != 0)
            {
                return result;
            }

            // Final tie-breaker: None sorts before Some.
            return LanguagePrimitives.GenericComparisonWithComparer(comp, hint, other.hint);
        }

        /// <summary>
        /// Folds hint, results, message and pagination in reverse declaration order with Combine,
        /// starting from 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, hint));
            hash = Combine(hash, LanguagePrimitives.GenericHashWithComparer(comp, results));
            // A null message adds 0, the same convention used for Symbol's strings.
            hash = Combine(hash, message?.GetHashCode() ?? 0);
            hash = Combine(hash, pagination.GetHashCode(comp));
            return hash;
        }

        /// <summary>
        /// The default hash uses GenericEqualityComparer, like the other records.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Equality with the caller's comparer in declaration order, stopping at the first
        /// mismatch; message is compared ordinally.
        /// </summary>
        public bool Equals(FindSymbolsResult? obj, IEqualityComparer comp) =>
            obj != null
            && pagination.Equals(obj.pagination, comp)
            && string.Equals(message, obj.message)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, results, obj.results)
            && LanguagePrimitives.GenericEqualityWithComparer(comp, hint, obj.hint);

        /// <summary>
        /// A type test keeps a mismatched or null argument from throwing.
        /// </summary>
        public bool Equals(object? obj, IEqualityComparer comp) =>
            obj is FindSymbolsResult other && Equals(other, comp);

        /// <summary>
        /// Plain equality: PageResult's own Equals for pagination, ordinal message, and F# ER
        /// equality for results and hint.
        /// </summary>
        public bool Equals(FindSymbolsResult? obj) =>
            obj != null
            && pagination.Equals(obj.pagination)
            && string.Equals(message, obj.message)
            && LanguagePrimitives.GenericEqualityER(results, obj.results)
            && LanguagePrimitives.GenericEqualityER(hint, obj.hint);

        /// <summary>
        /// Delegates to the typed Equals after a type test.
        /// </summary>
        public override bool Equals(object? obj) =>
            obj is FindSymbolsResult other && Equals(other);
    }
}
