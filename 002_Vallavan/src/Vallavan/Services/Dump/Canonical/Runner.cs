/*
 * Produces a canonical dump of a workspace. A request picks sections by bit flags, and runAsync
 * chains one step per section into a single deferred F# async computation. All steps share one
 * WorkspaceContext and one list of manifest sections. A step that runs appends its section, and
 * after the last step the list is turned into the manifest that DumpResult returns. Steps run
 * strictly one after another, because each later step is only built once the previous one has
 * completed. The insights step first resolves its scope into object symbols and target rows, and
 * writes two small filter streams next to the insights streams.
 */
namespace Vallavan.Services.Dump.Canonical;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;
using static Vallavan.Services.Dump.Canonical.Manifest;
using static Vallavan.Services.Dump.Canonical.Producer;

/// <summary>Canonical dump runner.</summary>
public static partial class Runner
{
    /// <summary>
    /// Bit flags, so any combination can be requested, and each step tests its own bit with a
    /// bitwise and. For example, Scope = 5 (SymbolIndex | Insights) lets only those two steps add
    /// sections. All is 127, the union of the seven bits.
    /// </summary>
    [Flags]
    public enum DumpScope
    {
        None = 0,
        SymbolIndex = 1,
        CodeGraph = 2,
        Insights = 4,
        Diagnostics = 8,
        Flows = 16,
        Provenance = 32,
        Usages = 64,
        All = SymbolIndex | CodeGraph | Insights | Diagnostics | Flows | Provenance | Usages
    }

    /// <summary>
    /// Schema number stamped on both insights filter streams, filterParameters and filterTargets.
    /// </summary>
    internal const int InsightsFilterSchema = 1;

    /// <summary>
    /// Default F# async builder. Every step uses it for Zero (a finished computation with no
    /// result), Bind and Return.
    /// </summary>
    static FSharpAsyncBuilder asyncBuilder => ExtraTopLevelOperators.DefaultAsyncBuilder;

    /// <summary>
    /// Nothing runs until the returned computation is started, because the whole body sits inside
    /// Delay. Sections are appended in step order: symbol index, code graph, insights, usages,
    /// diagnostics, provenance. The manifest is built last. The symbol index step does its writing
    /// as soon as the delayed body runs. Each later step is only built inside the continuation of
    /// the one before it.
    /// </summary>
    public static FSharpAsync<DumpResult> runAsync(WorkspaceSymbolIndex symbolIndex, FSharpOption<ICodeGraphService> graphService, DumpRequest request) =>
        asyncBuilder.Delay(FuncConvert.FromFunc(() =>
        {
            // One context serves every step, so all streams land under the same dump root and
            // share the symbol index.
            // Files are named relative to the workspace root, so two dumps of one workspace in two
            // folders compare equal.
            var workspaceRoot = symbolIndex.SourceRef == null ? null : Provenance.ProvenanceCollector.resolveRoot(symbolIndex.SourceRef.Value);
            // The root is null when the index has no source reference or resolveRoot yields None,
            // since F# None is null here. The null-conditional chain then hands null to the
            // context.
            var symbolCtx = new WorkspaceContext(symbolIndex, request.DumpRoot, workspaceRoot?.Value.Item2);
            // Shared, mutable list that every step appends its section to. It is read once, by
            // buildManifest, after all steps have completed.
            List<ManifestSection> sections = [];

            // When the flag is set, the symbol index streams are written right here,
            // synchronously, and the step returned is already Zero.
            FSharpAsync<Unit> symbolIndexStep = (request.Scope & DumpScope.SymbolIndex) != 0
                ? writeSymbolIndex(symbolCtx, sections)
                : asyncBuilder.Zero();

            // The usages step needs both its flag and at least one target. A Scope with Usages but
            // an empty UsageTargets array adds no usages section.
            return andThen(symbolIndexStep, () =>
                andThen(writeCodeGraph(symbolIndex, graphService, request, symbolCtx, sections), () =>
                    andThen(writeInsights(symbolIndex, graphService, request, symbolCtx, sections), () =>
                        andThen((request.Scope & DumpScope.Usages) != 0 && request.UsageTargets.Length > 0
                                ? writeUsages(symbolCtx, request.UsageTargets, sections)
                                : asyncBuilder.Zero(), () =>
                            andThen(writeDiagnostics(symbolIndex, graphService, request, symbolCtx, sections), () =>
                                andThen(writeProvenance(symbolIndex, request, symbolCtx, sections), () =>
                                {
                                    (ManifestDocument manifest, string[] emitted) = buildManifest(request, sections);
                                    // emitted is returned as DumpResult.EmittedSections, next to
                                    // the manifest.
                                    return asyncBuilder.Return(new DumpResult(manifest, emitted));
                                }))))));
        }));

    // Runs a step, then builds and runs the rest of the dump once the step has completed.
    static FSharpAsync<DumpResult> andThen(FSharpAsync<Unit> step, Func<FSharpAsync<DumpResult>> next) =>
        asyncBuilder.Bind(step, FuncConvert.FromFunc<Unit, FSharpAsync<DumpResult>>(_ => next()));

    /// <summary>
    /// Lowercased default text form of a Guid. Resolved filter target rows build the same form
    /// inline, so both kinds of row print module IDs alike.
    /// </summary>
    internal static string moduleIdString(Guid m) => m.ToString().ToLowerInvariant();

    // Writes the filterParameters and filterTargets streams and returns their counts and hashes,
    // in the fixed order ["filterParameters"; "filterTargets"].
    internal static System.Collections.Generic.IReadOnlyDictionary<string, (int Count, string GlobalHash)> writeInsightsFilterStreams(
        WorkspaceContext ctx,
        InsightsScope scope,
        ResolvedInsightsScope resolved)
    {
        string mode;
        bool includeExtensions;
        int objectCount;

        // Only a Filter scope reports request details. All records mode "all", no extensions and
        // zero requested objects.
        if (scope is InsightsScope.Filter f)
        {
            mode = "filter";
            includeExtensions = f.includeExtensions;
            objectCount = f.objects.Length;
        }
        else
        {
            mode = "all";
            includeExtensions = false;
            objectCount = 0;
        }

        // Counts rows rather than requests. Each unresolved request adds exactly one row with that
        // status, so the two numbers agree.
        int unresolvedCount = resolved.TargetRows.Where(static row => string.Equals(row.Item1.Status, "unresolved", StringComparison.Ordinal)).Count();

        // Exactly one parameters record is written per dump. Example: three requests, where two
        // match symbols {5, 9} and {9} and one matches nothing. They give requestedCount 3,
        // resolvedTargetCount 2 (the deduplicated ObjectFilter, so symbol 9 counts once) and
        // unresolvedRequestCount 1.
        FilterParametersRecord[] paramRecs = [new FilterParametersRecord(mode,
            includeExtensions,
            objectCount,
            resolved.ObjectFilter.Length,
            unresolvedCount)];

        // Stream names use forward slashes; only the file path swaps them for the platform
        // separator. The result is dumpRoot/insights/filterParameters.ndjson.
        string filterParametersPath = Path.Combine(ctx.dumpRoot, "insights/filterParameters".Replace('/', Path.DirectorySeparatorChar) + ".ndjson");
        string filterTargetsPath = Path.Combine(ctx.dumpRoot, "insights/filterTargets".Replace('/', Path.DirectorySeparatorChar) + ".ndjson");

        // The key column is just "mode", the record's only key value, and the stream is written
        // with Set ordering semantics. The returned string is the hash kept in the result map.
        string paramsHash = Dump.Canonical.StreamWriter.writeAll(filterParametersPath,
            "insights/filterParameters",
            InsightsFilterSchema,
            [
                "mode"
            ],
            RecordContracts.OrderingSemantics.Set,
            ListModule.OfSeq(paramRecs.Select(static r => Tuple.Create(r, new[] { r.Mode })))
        );

        // Rows are keyed on kind, name, moduleId and objectKey, with column values prepared in
        // BuildInsightsScope. For an All scope TargetRows is empty, so this writes a stream with
        // zero records.
        string targetsHash = Dump.Canonical.StreamWriter.writeAll(
            filterTargetsPath,
            "insights/filterTargets",
            InsightsFilterSchema,
            [
                "kind",
                "name",
                "moduleId",
                "objectKey"
            ],
            RecordContracts.OrderingSemantics.Set,
            resolved.TargetRows
        );

        // Ordinal keys. The count is 1 for filterParameters, and for filterTargets it is the
        // number of target rows, unresolved ones included.
        Dictionary<string, (int Count, string GlobalHash)> result = new(StringComparer.Ordinal)
            {
                { "insights/filterParameters", (1, paramsHash) },
                { "insights/filterTargets", (resolved.TargetRows.Length, targetsHash) }
            };
        return result;
    }

    // Resolves an InsightsScope to a concrete target symbol set.
    // All => every object symbol, without target rows.
    // Filter => union of kind + name (case-insensitive) + optional module matches,
    //   plus a filterTargets row per match or per unresolved request.
    internal static ResolvedInsightsScope resolveInsightsScope(
        WorkspaceContext ctx,
        WorkspaceSymbolIndex symbols,
        InsightsScope scope)
    {
        if (scope is InsightsScope.Filter f)
        {
            return BuildInsightsScope(ctx, symbols, f);
        }

        return new ResolvedInsightsScope([.. symbols.ObjectSymbols], []);
    }

    /// <summary>
    /// Rows follow request order, and within one request the order of ObjectSymbols. Duplicate
    /// requests produce duplicate rows, while the object filter holds each matching symbol once, in
    /// whatever order the HashSet enumerates them.
    /// </summary>
    internal static ResolvedInsightsScope BuildInsightsScope(
        WorkspaceContext ctx,
        WorkspaceSymbolIndex symbols,
        InsightsScope.Filter f)
    {
        // Removes duplicates among symbols matched by more than one request.
        HashSet<int> targetSet = [];
        List<Tuple<FilterTargetRecord, string[]>> targetRows = [];

        foreach (InsightsObjectRequest req in f._objects)
        {
            string kind = req.Kind.ToString();
            string? moduleIdHex = req.ModuleId.IsSome
                ? moduleIdString(req.ModuleId.Value)
                : null;

            // Scans every object symbol once per request. The kind must be equal, the name is
            // compared ordinally without case, and the module is checked only when the request
            // carries one. Example: a request for "customer" with no module matches "Customer" in
            // every module.
            int[] matches = [.. symbols.ObjectSymbols.Where(sym =>
                symbols.Object(sym).ObjectType == req.Kind
                && string.Equals(symbols.Name(sym), req.Name, StringComparison.OrdinalIgnoreCase)
                && (!req.ModuleId.IsSome || symbols.ModuleId(sym).Equals(req.ModuleId.Value)))];

            // A request that matches nothing still leaves one row, marked unresolved, with no
            // object key or module name. Its moduleId is the request's own; when the request has
            // none it is null and is left out of the JSON.
            if (matches.Length == 0)
            {
                // unresolved
                FilterTargetRecord row = new FilterTargetRecord(kind, req.Name, moduleIdHex, "unresolved", null, null);
                // Key columns use empty strings where the record holds null, so every row supplies
                // four key values.
                string[] colValues = [kind, req.Name, moduleIdHex ?? "", ""];
                targetRows.Add(Tuple.Create(row, colValues));
            }
            else
            {
                // One resolved row per matching symbol, so a name found in two modules gives two
                // rows.
                foreach (int sym in matches)
                {
                    targetSet.Add(sym);
                    ObjectSymbolIndexNode n = symbols.Object(sym);
                    // The inner string of the object key serves both as the row's objectKey field
                    // and as its last key column.
                    Identity.ObjectKey objKey = Producer.objectKey(ctx, sym);
                    string objectKeyHex = objKey.item.item;
                    // A module ID that the index cannot find yields the name "?" instead of
                    // failing. None is null, and the type pattern does not match null.
                    string moduleName = symbols.TryGetModule(n.ModuleId) is FSharpOption<Module> moduleOpt
                        ? moduleOpt.Value.Name : "?";

                    // The name keeps the requested spelling, not the symbol's own casing. The
                    // moduleId comes from the symbol, so a request without a module still records
                    // where each match lives.
                    FilterTargetRecord row = new FilterTargetRecord(kind, req.Name,
                        $"{n.ModuleId}".ToLowerInvariant(),
                        "resolved",
                        objectKeyHex,
                        moduleName);
                    string[] colValues = [kind, req.Name, $"{n.ModuleId}".ToLowerInvariant(), objectKeyHex];
                    targetRows.Add(Tuple.Create(row, colValues));
                }
            }
        }

        return new ResolvedInsightsScope([.. targetSet], [.. targetRows]);
    }

    /// <summary>
    /// Runs all ten symbol index stream dumps synchronously, in the listed order. Their
    /// name-to-(count, hash) maps are merged into a single symbolIndex section, and the returned
    /// async is already complete.
    /// </summary>
    static FSharpAsync<Unit> writeSymbolIndex(WorkspaceContext ctx, List<ManifestSection> sections)
    {
        FSharpList<IReadOnlyDictionary<string, (int Count, string GlobalHash)>> symbolIndexStreams =
            ListModule.OfArray<IReadOnlyDictionary<string, (int Count, string GlobalHash)>>(
            [
                SymbolIndex.IdentityStreams.dumpAll(ctx).Streams,
                SymbolIndex.ModuleStreams.dumpAll(ctx).Streams,
                SymbolIndex.NamespaceStreams.dumpAll(ctx).Streams,
                SymbolIndex.ObjectStreams.dumpAll(ctx).Streams,
                SymbolIndex.DeclarativeStreams.dumpAll(ctx).Streams,
                SymbolIndex.CompilationUnitStreams.dumpAll(ctx).Streams,
                SymbolIndex.ErrorStreams.dumpAll(ctx).Streams,
                SymbolIndex.TranslationStreams.dumpAll(ctx).Streams,
                SymbolIndex.DiscoveryStreams.dumpAll(ctx).Streams,
                SymbolIndex.AnalysisStreams.dumpAll(ctx).streams
            ]);
        IReadOnlyDictionary<string, (int, string)> symbolIndexEmitted = mergeStreams(symbolIndexStreams);
        sections.Add(buildSection("symbolIndex", symbolIndexEmitted));
        return asyncBuilder.Zero();
    }

    static FSharpAsync<Unit> writeCodeGraph(
        WorkspaceSymbolIndex symbolIndex,
        FSharpOption<ICodeGraphService> graphService,
        DumpRequest request,
        WorkspaceContext symbolCtx,
        List<ManifestSection> sections)
    {
        FSharpAsync<Unit> codeGraphStep;

        if ((request.Scope & DumpScope.CodeGraph) != 0)
        {
            // graphService is an F# option whose None is null, so this tests for Some. With no
            // service, or without the CodeGraph flag, no codeGraph section is added and no error
            // is raised.
            if (graphService is not null)
            {
                ICodeGraphService svc = graphService.Value;
                WorkspaceCodeGraphIndex graphIndex = svc.GraphIndex.Value;
                CodeGraph.Producer.CodeGraphContext cgCtx = new(symbolCtx, graphIndex);
                // The dump runs during this call. Its files are therefore written when the
                // previous step's continuation builds this step.
                CodeGraph.IndexStreams.CodeGraphIndexDumpResult graphResult = CodeGraph.IndexStreams.dumpAll(cgCtx);

                sections.Add(buildSection("codeGraph", graphResult.Streams));
                codeGraphStep = asyncBuilder.Zero();
            }
            else
            {
                codeGraphStep = asyncBuilder.Zero();
            }
        }
        else
        {
            codeGraphStep = asyncBuilder.Zero();
        }
        return codeGraphStep;
    }

    static FSharpAsync<Unit> writeInsights(
        WorkspaceSymbolIndex symbolIndex,
        FSharpOption<ICodeGraphService> graphService,
        DumpRequest request,
        WorkspaceContext symbolCtx,
        List<ManifestSection> sections)
    {
        FSharpAsync<Unit> insightsStep;

        if ((request.Scope & DumpScope.Insights) != 0)
        {
            // Insights also needs a graph service. Without one, the Insights flag adds nothing,
            // not even the filter streams.
            if (graphService is not null)
            {
                ICodeGraphService svc = graphService.Value;
                WorkspaceCodeGraphIndex graphIndex = svc.GraphIndex.Value;

                // Scope resolution and both filter streams are written here, before the insights
                // computation starts. If that computation later fails, the filter files remain on
                // disk but no insights section is added.
                ResolvedInsightsScope resolvedScope = resolveInsightsScope(symbolCtx, symbolIndex, request.InsightsScope);
                IReadOnlyDictionary<string, (int Count, string GlobalHash)> filterStreams = writeInsightsFilterStreams(symbolCtx, request.InsightsScope, resolvedScope);
                // Extensions are on for an All scope; a Filter uses its own switch.
                bool includeExtensions = request.InsightsScope switch
                {
                    InsightsScope.Filter f => f.includeExtensions,
                    _ => true
                };

                FSharpAsync<Insights.InsightsStream.InsightsDumpResult> insightsComputation =
                    Insights.InsightsStream.dumpAsync(symbolCtx, svc, graphIndex, resolvedScope.ObjectFilter, includeExtensions);

                // Runs once the insights computation completes and appends a single section.
                insightsStep = asyncBuilder.Bind(
                    insightsComputation,
                    FuncConvert.FromFunc<Insights.InsightsStream.InsightsDumpResult, FSharpAsync<Unit>>(insightsResult =>
                    {
                        // Filter streams and insights streams are merged into the same insights
                        // section.
                        IReadOnlyDictionary<string, (int Count, string GlobalHash)> allInsightsEmitted = mergeStreams(
                            ListModule.OfArray<IReadOnlyDictionary<string, (int Count, string GlobalHash)>>(
                            [
                                filterStreams,
                                insightsResult.Streams
                            ]));

                        sections.Add(buildSection("insights", allInsightsEmitted));
                        return asyncBuilder.Zero();
                    }));
            }
            else
            {
                insightsStep = asyncBuilder.Zero();
            }
        }
        else
        {
            insightsStep = asyncBuilder.Zero();
        }
        return insightsStep;
    }

    static FSharpAsync<Unit> writeDiagnostics(
        WorkspaceSymbolIndex symbolIndex,
        FSharpOption<ICodeGraphService> graphService,
        DumpRequest request,
        WorkspaceContext symbolCtx,
        List<ManifestSection> sections)
    {
        FSharpAsync<Unit> diagnosticsStep;

        if ((request.Scope & DumpScope.Diagnostics) != 0)
        {
            // Diagnostics run whether or not a graph service is present; the option is passed on
            // unchanged.
            Diagnostics.DiagnosticsStreams.DiagnosticsDumpResult diagResult = Diagnostics.DiagnosticsStreams.dumpAll(symbolCtx, graphService);
            sections.Add(buildSection("diagnostics", diagResult.Streams));
            diagnosticsStep = asyncBuilder.Zero();
        }
        else
        {
            diagnosticsStep = asyncBuilder.Zero();
        }
        return diagnosticsStep;
    }

    static FSharpAsync<Unit> writeUsages(
        WorkspaceContext symbolCtx,
        string[] usageTargets,
        List<ManifestSection> sections)
    {
        FSharpAsync<Unit> usagesStep;

        // An empty target list gives a finished step and no usages section.
        if (usageTargets.Length > 0)
        {
            FSharpAsync<Usages.UsagesStream.UsagesDumpResult> usagesComputation =
                Usages.UsagesStream.dumpAsync(symbolCtx, usageTargets);
            usagesStep = asyncBuilder.Bind(
                usagesComputation,
                FuncConvert.FromFunc<Usages.UsagesStream.UsagesDumpResult, FSharpAsync<Unit>>(usagesResult =>
                {
                    sections.Add(buildSection("usages", usagesResult.Streams));
                    return asyncBuilder.Zero();
                }));
        }
        else
        {
            usagesStep = asyncBuilder.Zero();
        }
        return usagesStep;
    }

    static FSharpAsync<Unit> writeProvenance(
        WorkspaceSymbolIndex symbolIndex,
        DumpRequest request,
        WorkspaceContext symbolCtx,
        List<ManifestSection> sections)
    {
        FSharpAsync<Unit> provenanceStep;

        if ((request.Scope & DumpScope.Provenance) != 0)
        {
            FSharpOption<WorkspaceSourceRef> sourceRefOpt = symbolIndex.SourceRef;
            // case { } matches any non-null option, which means Some. A missing source reference
            // leaves provenance out.
            switch (sourceRefOpt)
            {
                case { } sourceRefSome:
                    WorkspaceSourceRef sourceRef = sourceRefSome.Value;
                    // scopeText gets the numeric scope plus the flag-to-name pairs. The list puts
                    // usages (64) ahead of provenance (32), the same order the steps run in.
                    string scopeText = Provenance.ProvenanceCollector.scopeText(
                        (int)request.Scope,
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(1, "symbolIndex"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(2, "codeGraph"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(4, "insights"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(8, "diagnostics"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(16, "flows"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(64, "usages"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Cons(new Tuple<int, string>(32, "provenance"),
                        Microsoft.FSharp.Collections.FSharpList<Tuple<int, string>>.Empty))))))));

                    // Collection may yield None, and then the step completes without a provenance
                    // section.
                    FSharpAsync<FSharpOption<Provenance.ProvenanceStreams.ProvenanceInputs>> provenanceComputation =
                        Provenance.ProvenanceCollector.collectAsync(sourceRef, symbolIndex, scopeText);

                    provenanceStep = asyncBuilder.Bind(
                        provenanceComputation,
                        FuncConvert.FromFunc<FSharpOption<Provenance.ProvenanceStreams.ProvenanceInputs>, FSharpAsync<Unit>>(payloadOpt =>
                        {
                            switch (payloadOpt)
                            {
                                case { } payloadSome:
                                    Provenance.ProvenanceStreams.ProvenanceInputs value = payloadSome.Value;
                                    Provenance.ProvenanceStreams.ProvenanceDumpResult provResult = Provenance.ProvenanceStreams.dumpAll(symbolCtx, value);
                                    sections.Add(buildSection("provenance", provResult.Streams));
                                    return asyncBuilder.Zero();

                                default:
                                    return asyncBuilder.Zero();
                            }
                        }));
                    break;

                default:
                    provenanceStep = asyncBuilder.Zero();
                    break;
            }
        }
        else
        {
            provenanceStep = asyncBuilder.Zero();
        }
        return provenanceStep;
    }

    // ------------------------------------------------------------------
    // Public record types
    // ------------------------------------------------------------------

    public sealed record DumpRequest(
        string DumpRoot,
        DumpScope Scope,
        InsightsScope InsightsScope,
        string[] UsageTargets);

    /// <summary>Insights scope selection: every object, or an explicit list of target requests.</summary>
    public abstract record InsightsScope
    {
        /// <summary>
        /// Other assemblies cannot add cases, because the constructor is internal.
        /// </summary>
        internal InsightsScope()
        {
        }

        /// <summary>
        /// One shared instance. IsAll tests the type rather than reference identity.
        /// </summary>
        public static InsightsScope All { get; } = new _All();

        public bool IsAll => this is _All;

        public static InsightsScope NewFilter(InsightsObjectRequest[] _objects, bool _includeExtensions) => new Filter(_objects, _includeExtensions);

        public bool IsFilter => this is Filter;

        /// <summary>
        /// Numeric tag: 1 for Filter and 0 for anything else, which is All.
        /// </summary>
        public int Tag => this is Filter ? 1 : 0;

        internal sealed record _All : InsightsScope;

        /// <summary>
        /// Holds the request array and the extensions switch. BuildInsightsScope reads the array
        /// field directly.
        /// </summary>
        public sealed record Filter : InsightsScope
        {
            internal readonly InsightsObjectRequest[] _objects;
            internal readonly bool _includeExtensions;

            internal Filter(InsightsObjectRequest[] objects, bool includeExtensions)
            {
                _objects = objects;
                _includeExtensions = includeExtensions;
            }

            public InsightsObjectRequest[] objects => _objects;

            public bool includeExtensions => _includeExtensions;
        }
    }

    /// <summary>A single explicit target request in a filter scope.</summary>
    public sealed record InsightsObjectRequest(ObjectType Kind, string Name, FSharpValueOption<Guid> ModuleId);

    /// <summary>Intermediate record produced by resolveInsightsScope.</summary>
    internal sealed record ResolvedInsightsScope(int[] ObjectFilter, Tuple<FilterTargetRecord, string[]>[] TargetRows);

    /// <summary>
    /// EmittedSections is the second value from buildManifest, paired with the manifest.
    /// </summary>
    public sealed record DumpResult(ManifestDocument Manifest, string[] EmittedSections);

    // ------------------------------------------------------------------
    // Canonical record types for the insights filter streams
    // ------------------------------------------------------------------

    public sealed record FilterParametersRecord(
        [property: JsonPropertyName("mode"), JsonPropertyOrder(0)] string Mode,
        [property: JsonPropertyName("includeExtensions"), JsonPropertyOrder(1)] bool IncludeExtensions,
        [property: JsonPropertyName("requestedCount"), JsonPropertyOrder(2)] int RequestedCount,
        [property: JsonPropertyName("resolvedTargetCount"), JsonPropertyOrder(3)] int ResolvedTargetCount,
        [property: JsonPropertyName("unresolvedRequestCount"), JsonPropertyOrder(4)] int UnresolvedRequestCount
    );

    /// <summary>
    /// Null fields are omitted from the JSON. These are moduleId, objectKey and moduleName on
    /// unresolved rows, and moduleId when the request had none. JsonPropertyOrder fixes the
    /// property order.
    /// </summary>
    public sealed record FilterTargetRecord(
        [property: JsonPropertyName("kind"), JsonPropertyOrder(0)] string Kind,
        [property: JsonPropertyName("name"), JsonPropertyOrder(1)] string Name,
        [property: JsonPropertyName("moduleId"), JsonPropertyOrder(2), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ModuleId,
        [property: JsonPropertyName("status"), JsonPropertyOrder(3)] string Status,
        [property: JsonPropertyName("objectKey"), JsonPropertyOrder(4), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ObjectKey,
        [property: JsonPropertyName("moduleName"), JsonPropertyOrder(5), JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)] string? ModuleName
    );
}
