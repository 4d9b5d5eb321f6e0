using System;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Workspace;

namespace Analysis
{
    [CompilationMapping(SourceConstructFlags.Module)]
    internal static class ObjectToSourceResponseBuilder
    {
        /// <summary>
        /// The answer of object_to_source: the object's text (the slice of the file that starts at
        /// <c>sourceInfo.Offset</c>), windowed by startFromLine/maxLines, with the object's offset
        /// in the file and the compilation unit's metadata unless the request turns metadata off. A
        /// call that names a window gets the usings list only when it asks for metadata explicitly.
        /// </summary>
        internal static McpData.Result<ObjectToSourceMcpData.Response> responseFor(ObjectToSourceTool @this, ObjectToSourceMcpData.Request request, CompilationUnitInfo compilationUnit, SourceFileInfo sourceInfo, string objectText)
        {
            int start = sourceInfo.Offset;
            var (text, total, returned, from) = SourceCodeResponseBuilder.window(objectText, request.StartFromLine, request.MaxLines, ObjectToSourceMcpData.DefaultMaxLines);
            bool includeMetadata = request.IncludeMetadata?.Value ?? true;
            bool namesWindow = request.StartFromLine != null || request.MaxLines != null;
            bool includeUsings = !namesWindow || request.IncludeMetadata is { Value: true };
            var provenance = PrismToolServiceHelper.sourceProvenanceOf(@this.symbols, sourceInfo.ModuleId);
            var hint = SourceCodeResponseBuilder.hintFor("object_to_source", "object=<same address>", total, returned, from, includeMetadata && !includeUsings, provenance, null);
            return McpData.Result<ObjectToSourceMcpData.Response>.NewSuccess(new ObjectToSourceMcpData.Response(
                text,
                includeMetadata ? FSharpOption<int>.Some(start) : null,
                includeMetadata ? FSharpOption<ObjectToSourceMcpData.CompilationUnitSourceInfo>.Some(SourceCodeResponseBuilder.compilationUnitInfo(compilationUnit, includeUsings)) : null,
                hint, provenance, total, returned, from, returned < total, from + returned < total));
        }
    }
}
