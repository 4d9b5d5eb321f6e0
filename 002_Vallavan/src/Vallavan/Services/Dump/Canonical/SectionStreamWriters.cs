/*
 * Sends each dump section's stream writes through one shared writer. That writer materialises the
 * rows, turns the stream name into a file path under the dump root and writes the file with set
 * ordering and the section's own schema number. The codeGraph, provenance, diagnostics and
 * insights wrappers each pass their schema and differ only in what they give back. codeGraph's
 * dumpAll runs its nine stream dumps and keys their results by stream name. Diagnostics also holds
 * the tie-break chain that orders workspace diagnostics records once their error counts have been
 * compared.
 */
using System;
using System.Collections.Generic;

namespace Vallavan.Services.Dump.Canonical
{
    public static partial class StreamWriter
    {
        /// <summary>
        /// Writes one stream of a dump section under the dump root as "&lt;name&gt;.ndjson" (the
        /// name's '/' become folders) with the section's schema; returns record count and SHA-256.
        /// </summary>
        internal static (int, string) writeSectionStream<TRecord>(string dumpRoot, string streamName, int schema, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows)
        {
            // Rows are enumerated exactly once, so the returned count is the array length of the
            // same rows handed to writeAll. An empty sequence gives a count of 0.
            var all = System.Linq.Enumerable.ToArray(rows);
            // Example: root "out" and stream "codeGraph/typeIndex" give
            // out/codeGraph/typeIndex.ndjson with the platform separator. writeAll still receives
            // the unchanged stream name.
            string path = System.IO.Path.Combine(dumpRoot, streamName.Replace('/', System.IO.Path.DirectorySeparatorChar) + ".ndjson");
            // Ordering is fixed to Set for every section stream, and the string half of the result
            // is whatever writeAll returns.
            return (all.Length, writeAll(path, streamName, schema, sortKeyFieldNames, RecordContracts.OrderingSemantics.Set, all));
        }
    }
}

namespace Vallavan.Services.Dump.Canonical.CodeGraph
{
    public static partial class IndexStreams
    {
        /// <summary>
        /// codeGraph streams are written with Producer.SymbolIndexSchema. The tuple names are only
        /// labels on the shared writer's result.
        /// </summary>
        internal static (int recordCount, string contentHash) writeStream<TRecord>(Producer.CodeGraphContext ctx, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSectionStream(ctx.DumpRoot, streamName, Canonical.Producer.SymbolIndexSchema, sortKeyFieldNames, rows);
    }
}

namespace Vallavan.Services.Dump.Canonical.Provenance
{
    public static partial class ProvenanceStreams
    {
        // Provenance keeps its own counts; the writer's answer is the file's SHA-256.
        internal static string writeStream<TRecord>(string dumpRoot, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSectionStream(dumpRoot, streamName, ProvenanceSchema, sortKeyFieldNames, rows).Item2;
    }
}

namespace Vallavan.Services.Dump.Canonical.CodeGraph
{
    public static partial class IndexStreams
    {
        /// <summary>Every codeGraph stream, keyed by stream name.</summary>
        public static CodeGraphIndexDumpResult dumpAll(Producer.CodeGraphContext ctx)
        {
            // Keys compare ordinally, so they must match case exactly. Each dumpX call runs while
            // the initializer is evaluated, so the streams are written in the listed order before
            // the result exists. A repeated key in the initializer would replace the earlier entry
            // rather than throw.
            var streams = new Dictionary<string, (int recordCount, string contentHash)>(StringComparer.Ordinal)
            {
                ["codeGraph/moduleIndex"] = dumpModuleIndex(ctx),
                ["codeGraph/objectIndex"] = dumpObjectIndex(ctx),
                ["codeGraph/typeIndex"] = dumpTypeIndex(ctx),
                ["codeGraph/dispatchIndex"] = dumpDispatchIndex(ctx),
                ["codeGraph/builtInFunctionIndex"] = dumpBuiltInFunctionIndex(ctx),
                ["codeGraph/declarationIndices"] = dumpDeclarationIndices(ctx),
                ["codeGraph/dotNetIndex"] = dumpDotNetIndex(ctx),
                ["codeGraph/syntaxTranslationErrors"] = dumpSyntaxTranslationErrors(ctx),
                ["codeGraph/nameResolutionTranslationErrors"] = dumpNameResolutionTranslationErrors(ctx),
            };
            return new CodeGraphIndexDumpResult(streams);
        }
    }
}

namespace Vallavan.Services.Dump.Canonical.Diagnostics
{
    public static partial class DiagnosticsStreams
    {
        /// <summary>
        /// Same shared writer, stamped with DiagnosticsSchema, returning both count and hash.
        /// </summary>
        internal static (int, string) writeStream<TRecord>(string dumpRoot, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSectionStream(dumpRoot, streamName, DiagnosticsSchema, sortKeyFieldNames, rows);

        // The order after the error count: unresolved and package counts, then the two flags.
        internal static int CompareWorkspaceDiagnosticsRecordTail(WorkspaceDiagnosticsRecord @this, WorkspaceDiagnosticsRecord obj, int errorCountOrder, Microsoft.FSharp.Core.Unit unitVar)
        {
            // The caller compares the error counts first; any nonzero result decides the order
            // outright and is returned as given.
            if (errorCountOrder != 0) return errorCountOrder;
            // Each later field is compared only when every earlier one ties. For example,
            // unresolved counts 2 vs 2 and package counts 1 vs 3 give -1 without looking at the
            // flags.
            int c = @this.unresolvedModuleCount.CompareTo(obj.unresolvedModuleCount);
            if (c == 0) c = @this.runtimePackageDiscoveryCount.CompareTo(obj.runtimePackageDiscoveryCount);
            // bool.CompareTo places false before true.
            if (c == 0) c = @this.hasCodeGraphTranslationIssues.CompareTo(obj.hasCodeGraphTranslationIssues);
            if (c == 0) c = @this.hasDiagnosticIssues.CompareTo(obj.hasDiagnosticIssues);
            // Normalises to -1, 0 or 1 whatever magnitude CompareTo produced.
            return Math.Sign(c);
        }

        /// <summary>
        /// The structural-comparison entry point gives exactly the same order as the plain one.
        /// </summary>
        internal static int CompareWorkspaceDiagnosticsRecordTailWith(WorkspaceDiagnosticsRecord @this, WorkspaceDiagnosticsRecord obj, int errorCountOrder, Microsoft.FSharp.Core.Unit unitVar) =>
            CompareWorkspaceDiagnosticsRecordTail(@this, obj, errorCountOrder, unitVar);
    }
}

namespace Vallavan.Services.Dump.Canonical.Insights
{
    public static partial class InsightsStream
    {
        /// <summary>
        /// Same shared writer, stamped with InsightsSchema.
        /// </summary>
        internal static (int, string) writeStream<TRecord>(string dumpRoot, string streamName, string[] sortKeyFieldNames, IEnumerable<Tuple<TRecord, string[]>> rows) =>
            StreamWriter.writeSectionStream(dumpRoot, streamName, InsightsSchema, sortKeyFieldNames, rows);
    }
}
