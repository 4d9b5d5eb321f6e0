using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax;
using Vallavan.Syntax.PrismPath;
using Vallavan.Workspace;

namespace Analysis
{
    /// <summary>
    /// Builds the get_source_code answer from a source lookup, and the line window and
    /// compilation-unit metadata that object_to_source shares with it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class SourceCodeResponseBuilder
    {
        /// <summary>
        /// Cuts a window of whole lines out of <paramref name="source"/>. A line ends after its '\n'
        /// (so consecutive windows concatenate back to the source); the start is clamped into
        /// [0, totalLines]. Returns the window text, totalLines, returnedLines and the effective start.
        /// </summary>
        internal static (string text, int totalLines, int returnedLines, int startFromLine) window(string source, FSharpOption<int> startFromLine, FSharpOption<int> maxLines, int defaultMaxLines)
        {
            var lineStarts = new System.Collections.Generic.List<int>();
            for (int i = 0; i < source.Length; i = source.IndexOf('\n', i) is var nl && nl < 0 ? source.Length : nl + 1)
                lineStarts.Add(i);
            int total = lineStarts.Count;
            int start = Math.Clamp(startFromLine?.Value ?? 0, 0, total);
            int max = Math.Max(maxLines?.Value ?? defaultMaxLines, 0);
            int returned = (int)Math.Min((long)max, total - start);
            int from = start < total ? lineStarts[start] : source.Length;
            int to = start + returned < total ? lineStarts[start + returned] : source.Length;
            return (source.Substring(from, to - from), total, returned, start);
        }

        /// <summary>The namespace, usings (when asked for) and #define symbols of a compilation unit.</summary>
        internal static ObjectToSourceMcpData.CompilationUnitSourceInfo compilationUnitInfo(CompilationUnitInfo cu, bool includeUsings)
        {
            var usings = ListModule.Map(FuncConvert.FromFunc<QualifiedName, string>(u => u.ToAlString(null)), cu.Usings);
            var defines = ListModule.OfSeq(cu.CompilerDirectives.OfType<CompilerDirective.Define>().Select(d => d.Item1.Item).Distinct());
            return new ObjectToSourceMcpData.CompilationUnitSourceInfo(
                cu.Namespace is { Value: var ns } ? FSharpOption<string>.Some(ns.ToAlString(null)) : null,
                usings.Length,
                includeUsings ? FSharpOption<FSharpList<string>>.Some(usings) : null,
                defines.IsEmpty ? null : FSharpOption<FSharpList<string>>.Some(defines));
        }

        /// <summary>The hint for a read: how to read on, that the usings were left out, that the text is symbol metadata.</summary>
        internal static FSharpOption<string> hintFor(string tool, string argument, int totalLines, int returnedLines, int start, bool usingsLeftOut, McpData.SourceProvenance provenance, string wholeObjectHint)
        {
            var parts = new System.Collections.Generic.List<string>();
            if (start >= totalLines && totalLines > 0 && returnedLines == 0)
                parts.Add($"startFromLine {start} is at or past the end: the source has {totalLines} lines (0 to {totalLines - 1}).");
            else if (start + returnedLines < totalLines)
                parts.Add($"Returned lines {start} to {start + returnedLines - 1} of {totalLines}. Read on with {tool}({argument}, startFromLine={start + returnedLines}).");
            else if (wholeObjectHint != null)
                parts.Add(wholeObjectHint);
            if (usingsLeftOut)
                parts.Add("The usings list was left out (usingCount gives their number); pass includeMetadata=true to get it.");
            if (provenance != McpData.SourceProvenance.AlSource && provenance != McpData.SourceProvenance.Unknown)
                parts.Add("sourceCode is symbol metadata from a package, not AL source: procedure bodies are not available.");
            return parts.Count == 0 ? null : FSharpOption<string>.Some(string.Join(" ", parts));
        }

        /// <summary>
        /// The answer of get_source_code for a lookup: a failed lookup is DeclarationNotFound with the
        /// lookup's message; a found declaration is windowed by startFromLine/maxLines, with metadata
        /// (offset in file, compilation unit) when asked for and the parent path when asked for.
        /// </summary>
        internal static McpData.Result<GetSourceCodeMcpData.Response> responseFor(GetSourceCodeTool tool, GetSourceCodeMcpData.Request request, PrismPath path, bool includeMetadata, FSharpResult<SourceQueryResult, string> v)
        {
            if (v.IsError)
                return McpErrorModule.failureWith<GetSourceCodeMcpData.Response>(v.ErrorValue, McpError.DeclarationNotFound);
            var found = v.ResultValue;
            var (text, total, returned, start) = window(found.Source, request.StartFromLine, request.MaxLines, GetSourceCodeMcpData.DefaultMaxLines);
            bool objectLevel = path.Length == 1;
            // A declaration-level path gets the object-wide usings only when it asks for metadata explicitly.
            bool includeUsings = objectLevel || request.IncludeMetadata is { Value: true };
            var unit = includeMetadata && found.CompilationUnit is { Value: var cu }
                ? FSharpOption<ObjectToSourceMcpData.CompilationUnitSourceInfo>.Some(compilationUnitInfo(cu, includeUsings)) : null;
            FSharpOption<string> parent = null;
            if (request.IncludeParentContext is { Value: true } && path.Length > 1)
                parent = FSharpOption<string>.Some(new PrismPath(ListModule.Take(path.Length - 1, path.Steps)).ToUriString(false));
            var provenance = PrismToolServiceHelper.sourceProvenanceOf(tool.symbols, found.FileId);
            var hint = hintFor("get_source_code", "prismPathUri=\"" + request.Path + "\"", total, returned, start, unit != null && !includeUsings, provenance,
                objectLevel ? "This is the whole object; search_object_outline shows its structure, and get_source_code on a member's path reads one declaration." : null);
            return McpData.Result<GetSourceCodeMcpData.Response>.NewSuccess(new GetSourceCodeMcpData.Response(
                text, found.DeclarationRange.Item1, found.DeclarationRange.Item2,
                includeMetadata ? found.OffsetInFile : null, unit, parent,
                total, returned, start, returned < total, start + returned < total, hint, provenance));
        }
    }
}
