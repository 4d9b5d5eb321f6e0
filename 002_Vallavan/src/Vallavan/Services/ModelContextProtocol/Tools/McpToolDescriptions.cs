/*
 * Stores fixed fragments of MCP tool description text, each starting with a space so it can be
 * appended straight after a sentence. RequireQualifiedAccess makes F# callers write
 * McpToolDescriptions.Name rather than the bare name.
 */
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[global::Microsoft.FSharp.Core.RequireQualifiedAccess]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class McpToolDescriptions{
  /// <summary>
  /// Internal, unlike the other fragments, so only this assembly can reference it.
  /// </summary>
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal const string InsightCountGuard = " 'count' is exact, never capped.";
  /// <summary>
  /// Contains the text of InsightCountGuard and RequiresGraph word for word, so edits to either
  /// must be copied here to keep the descriptions consistent.
  /// </summary>
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string InsightTail = " The 'prismPathUri' should be a member Prism Path; an object or data-type path is accepted but carries no procedural flow of its own, so it returns an empty result plus a 'hint' naming what to query instead. Optional 'level': 'metrics' (counts only) or 'full' (counts and node IDs, default). 'count' is exact, never capped. Set 'includePrismPaths' to true to also receive each result item's prismPathUri. Requires: workspace symbol index + procedural code graph.";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string RdfFormatTail = " Result: RDF triples; 'format' selects 'turtle' (default) or 'json-ld'.";
  [Literal]
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  public const string RequiresGraph = " Requires: workspace symbol index + procedural code graph.";
}
