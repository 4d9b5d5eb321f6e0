using System.Linq;
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// These records are the wire shape of the reload tool. JsonPropertyName and JsonPropertyOrder
    /// fix the JSON field names and their order, and the Description texts are shown to the calling
    /// assistant. Renaming a property or changing a Description changes what clients see, so the
    /// summary, the Description and the field name should be kept in step.
    /// </summary>
    public static class ReloadWorkspaceMcpData
    {
        /// <summary>
        /// Request DTO for the workspace reload.
        /// All fields are optional; an empty object reloads with no extra metadata.
        /// </summary>
        [Serializable]
        [Description("Request to reload the workspace. All fields are optional; pass an empty object ({}) to reload with no extra metadata.")]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed record Request
        {
            /// <summary>
            /// Both arguments are F# options. An absent JSON field arrives as None rather than
            /// null, so an empty object {} yields a request with neither a reason nor a reloadId.
            /// </summary>
            public Request(FSharpOption<string> reason, FSharpOption<int> reloadId)
            {
                Reason = reason;
                ReloadId = reloadId;
            }

            /// <summary>
            /// Optional: free-form reason for the reload (e.g. "user edited Customer.al").
            /// Logged locally for diagnostics; has no effect on behaviour.
            /// </summary>
            [JsonPropertyName("reason")]
            [JsonPropertyOrder(0)]
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            [Description("Optional: free-form reason for the reload (e.g. 'user edited Customer.al'). Logged locally for diagnostics; has no effect on behaviour.")]
            public FSharpOption<string> Reason { get; }

            /// <summary>
            /// Optional: a reloadId answered as "running". The call waits for that reload and answers its result
            /// instead of starting one.
            /// </summary>
            [JsonPropertyName("reloadId")]
            [JsonPropertyOrder(1)]
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            [Description("Optional: a reloadId answered as 'running'. The call waits for that reload and answers its result instead of starting one.")]
            public FSharpOption<int> ReloadId { get; }
        }

        /// <summary>
        /// Object count for a single AL object kind.
        /// </summary>
        [Serializable]
        [Description("Object count for a single AL object kind.")]
        public sealed record ObjectKindCount
        {
            /// <summary>
            /// The count is a plain int with no range check. In DiffMetrics the same record carries
            /// a signed delta, so a negative Count is valid in that place, while in
            /// objectCountByKind it holds a total.
            /// </summary>
            public ObjectKindCount(McpObjectKind objectKind, int count)
            {
                ObjectKind = objectKind;
                Count = count;
            }

            /// <summary>AL object kind (e.g. Table, Page, Codeunit).</summary>
            [JsonPropertyName("objectKind")]
            [JsonPropertyOrder(0)]
            [Description("AL object kind (e.g. Table, Page, Codeunit).")]
            public McpObjectKind ObjectKind { get; }

            /// <summary>Number of objects of this kind.</summary>
            [JsonPropertyName("count")]
            [JsonPropertyOrder(1)]
            [Description("Number of objects of this kind.")]
            public int Count { get; }
        }

        /// <summary>
        /// Metrics diff between the previous snapshot and the current one.
        /// Positive numbers indicate additions; negative indicate removals.
        /// </summary>
        [Serializable]
        [Description("Metrics diff between the previous and current workspace snapshots. Positive deltas indicate additions, negative indicate removals.")]
        public sealed record DiffMetrics
        {
            /// <summary>
            /// Each delta is the current value minus the previous one. For example, 120 objects
            /// before and 117 after gives objectsDelta = -3.
            /// </summary>
            public DiffMetrics(int modulesDelta, int namespacesDelta, int objectsDelta, int compilationErrorsDelta, int compilationFilesDelta, FSharpList<ObjectKindCount> objectsDeltaByKind)
            {
                ModulesDelta = modulesDelta;
                NamespacesDelta = namespacesDelta;
                ObjectsDelta = objectsDelta;
                CompilationErrorsDelta = compilationErrorsDelta;
                CompilationFilesDelta = compilationFilesDelta;
                ObjectsDeltaByKind = objectsDeltaByKind;
            }

            /// <summary>Difference in module count (current − previous).</summary>
            [JsonPropertyName("modulesDelta")]
            [JsonPropertyOrder(0)]
            [Description("Change in total module count (current − previous).")]
            public int ModulesDelta { get; }

            /// <summary>Difference in namespace count (current − previous).</summary>
            [JsonPropertyName("namespacesDelta")]
            [JsonPropertyOrder(1)]
            [Description("Change in total namespace count (current − previous).")]
            public int NamespacesDelta { get; }

            /// <summary>Difference in total object count (current − previous).</summary>
            [JsonPropertyName("objectsDelta")]
            [JsonPropertyOrder(2)]
            [Description("Change in total object count (current − previous).")]
            public int ObjectsDelta { get; }

            /// <summary>Difference in compile error count (current − previous).</summary>
            [JsonPropertyName("compilationErrorsDelta")]
            [JsonPropertyOrder(3)]
            [Description("Change in compilation-unit error count (current − previous).")]
            public int CompilationErrorsDelta { get; }

            /// <summary>Difference in number of indexed files (current − previous).</summary>
            [JsonPropertyName("compilationFilesDelta")]
            [JsonPropertyOrder(4)]
            [Description("Change in number of indexed source files (current − previous).")]
            public int CompilationFilesDelta { get; }

            /// <summary>Per-kind object count deltas (current − previous). Only kinds with a non-zero delta are included.</summary>
            [JsonPropertyName("objectsDeltaByKind")]
            [JsonPropertyOrder(5)]
            [Description("Per-kind object count deltas (current − previous). Only kinds with a non-zero delta are included.")]
            public FSharpList<ObjectKindCount> ObjectsDeltaByKind { get; }
        }

        /// <summary>
        /// Flattens a per-kind object count map.
        /// </summary>
        public static FSharpList<ObjectKindCount> toObjectKindCounts(FSharpMap<ObjectType, int> counts)
        {
            // Each entry of the map becomes one ObjectKindCount, in the map's key order, so the
            // list is ordered by ObjectType and holds no duplicate kinds. An empty map gives an
            // empty list. Entries are never filtered here, so a zero count passed in comes out as
            // a zero entry; a caller that promises "only non-zero" or "count > 0" lists must drop
            // those entries from the map first.
            return ListModule.Map(
                FuncConvert.FromFunc<Tuple<ObjectType, int>, ObjectKindCount>(pair => new ObjectKindCount((McpObjectKind)(int)pair.Item1, pair.Item2)),
                MapModule.ToList(counts));
        }

        /// <summary>
        /// Current minus previous for every figure; the per-kind list holds only the kinds whose
        /// count changed (a kind present on one side only counts as zero on the other).
        /// </summary>
        public static DiffMetrics computeDiff(WorkspaceMetrics previous, WorkspaceMetrics current)
        {
            FSharpMap<ObjectType, int> deltas = MapModule.Empty<ObjectType, int>();
            foreach (ObjectType kind in current.objectsByKindMap.Keys.Union(previous.objectsByKindMap.Keys))
            {
                int delta = (current.objectsByKindMap.TryFind(kind) is { } c ? c.Value : 0)
                          - (previous.objectsByKindMap.TryFind(kind) is { } p ? p.Value : 0);
                if (delta != 0)
                    deltas = deltas.Add(kind, delta);
            }
            return new DiffMetrics(
                current.moduleCount - previous.moduleCount,
                current.namespaceCount - previous.namespaceCount,
                current.objectCount - previous.objectCount,
                current.compilationErrorCount - previous.compilationErrorCount,
                current.compilationFileCount - previous.compilationFileCount,
                toObjectKindCounts(deltas));
        }

        /// <summary>
        /// Result DTO for a reload. All NodeIds from the previous snapshot are invalidated; re-resolve after every call.
        /// </summary>
        [Serializable]
        [Description("Result of a workspace reload. All NodeIds from the previous snapshot are invalidated — re-resolve them after every reload.")]
        public sealed record ReloadResult
        {
            /// <summary>
            /// Only reloadId, state and graphStatus are required. Every count, the per-kind list
            /// and the diff are options, because a reply whose state is 'running' has no finished
            /// index to count yet.
            /// </summary>
            public ReloadResult(
                int reloadId,
                McpData.ReloadState state,
                FSharpOption<int> objectCount,
                FSharpOption<int> moduleCount,
                FSharpOption<int> namespaceCount,
                FSharpOption<int> compilationErrorCount,
                FSharpOption<int> compilationFileCount,
                FSharpOption<FSharpList<ObjectKindCount>> objectCountByKind,
                FSharpOption<DiffMetrics> diff,
                McpData.ReadinessStatus graphStatus,
                FSharpOption<string> pollUri,
                FSharpOption<int> retryAfterSeconds,
                FSharpOption<string> graphMessage,
                FSharpOption<string> message)
            {
                // Constructor arguments are stored as given, with no validation. A reply whose
                // state is 'completed' but whose counts are None is therefore not rejected here,
                // so that consistency has to be kept by whoever builds the reply.
                ReloadId = reloadId;
                State = state;
                ObjectCount = objectCount;
                ModuleCount = moduleCount;
                NamespaceCount = namespaceCount;
                CompilationErrorCount = compilationErrorCount;
                CompilationFileCount = compilationFileCount;
                ObjectCountByKind = objectCountByKind;
                Diff = diff;
                GraphStatus = graphStatus;
                PollUri = pollUri;
                RetryAfterSeconds = retryAfterSeconds;
                GraphMessage = graphMessage;
                Message = message;
            }

            /// <summary>Identifies this reload; pass it as reloadId to wait for it.</summary>
            [JsonPropertyName("reloadId")]
            [JsonPropertyOrder(0)]
            [Description("Identifies this reload; pass it as reloadId to wait for it.")]
            public int ReloadId { get; }

            /// <summary>'completed', with the counts and diff, once the new index is installed; 'running' when the reload outlasted the call (see 'message').</summary>
            [JsonPropertyName("state")]
            [JsonPropertyOrder(1)]
            [Description("'completed', with the counts and diff, once the new index is installed; 'running' when the reload outlasted the call (see 'message').")]
            public McpData.ReloadState State { get; }

            /// <summary>Number of AL objects.</summary>
            [JsonPropertyName("objectCount")]
            [JsonPropertyOrder(2)]
            [Description("Number of AL objects.")]
            public FSharpOption<int> ObjectCount { get; }

            /// <summary>Number of modules (apps).</summary>
            [JsonPropertyName("moduleCount")]
            [JsonPropertyOrder(3)]
            [Description("Number of modules (apps).")]
            public FSharpOption<int> ModuleCount { get; }

            /// <summary>Number of namespaces.</summary>
            [JsonPropertyName("namespaceCount")]
            [JsonPropertyOrder(4)]
            [Description("Number of namespaces.")]
            public FSharpOption<int> NamespaceCount { get; }

            /// <summary>Number of compilation-unit (parse/index) errors.</summary>
            [JsonPropertyName("compilationErrorCount")]
            [JsonPropertyOrder(5)]
            [Description("Number of compilation-unit (parse/index) errors.")]
            public FSharpOption<int> CompilationErrorCount { get; }

            /// <summary>Number of indexed source files.</summary>
            [JsonPropertyName("compilationFileCount")]
            [JsonPropertyOrder(6)]
            [Description("Number of indexed source files.")]
            public FSharpOption<int> CompilationFileCount { get; }

            /// <summary>Per-kind object counts. Only kinds with count > 0 are included.</summary>
            [JsonPropertyName("objectCountByKind")]
            [JsonPropertyOrder(7)]
            [Description("Per-kind object counts. Only kinds with count > 0 are included.")]
            public FSharpOption<FSharpList<ObjectKindCount>> ObjectCountByKind { get; }

            /// <summary>Metrics diff between the previous and current snapshots. Absent on a first load.</summary>
            [JsonPropertyName("diff")]
            [JsonPropertyOrder(8)]
            [Description("Metrics diff between the previous and current workspace snapshots. Absent on a first load.")]
            public FSharpOption<DiffMetrics> Diff { get; }

            /// <summary>Readiness of the procedural graph when this call answered. 'active' means graph-dependent tools run now.</summary>
            [JsonPropertyName("graphStatus")]
            [JsonPropertyOrder(9)]
            [Description("Readiness of the procedural code graph when the call answered. 'active' means graph-dependent tools run now; otherwise poll mcp://workspace/codegraph/status before calling them.")]
            public McpData.ReadinessStatus GraphStatus { get; }

            /// <summary>The status resource to watch while the reload or graph build is running.</summary>
            [JsonPropertyName("pollUri")]
            [JsonPropertyOrder(10)]
            [Description("The status resource to poll while state is 'running' or graphStatus is not 'active'.")]
            public FSharpOption<string> PollUri { get; }

            /// <summary>Seconds to wait before polling pollUri.</summary>
            [JsonPropertyName("retryAfterSeconds")]
            [JsonPropertyOrder(11)]
            [Description("Seconds to wait before polling pollUri.")]
            public FSharpOption<int> RetryAfterSeconds { get; }

            /// <summary>Why graphStatus is not active, and what changes it.</summary>
            [JsonPropertyName("graphMessage")]
            [JsonPropertyOrder(12)]
            [Description("Why graphStatus is not 'active', and what changes it.")]
            public FSharpOption<string> GraphMessage { get; }

            /// <summary>What to do while state is 'running'.</summary>
            [JsonPropertyName("message")]
            [JsonPropertyOrder(13)]
            [Description("What to do while state is 'running'.")]
            public FSharpOption<string> Message { get; }
        }
    }
}
