using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// MCP tool data definitions for GetSourceCode.
/// </summary>
[RequireQualifiedAccess]
public static class GetSourceCodeMcpData
{
  /// <summary>
  /// Default number of lines returned when no maxLines is given.
  /// </summary>
  public const int DefaultMaxLines = 400;

  /// <summary>
  /// Request to retrieve source code for a declaration identified by a Prism Path URI.
  /// </summary>
  [Description(
    """
    Request to retrieve source code for a declaration identified by a Prism Path URI.
    """)]
  public sealed record Request(
    [property: Description(
                 """
                 Prism Path URI identifying the AL declaration whose source code to retrieve. Accepts object-level paths (e.g. 'prism:codeunit/MyCodeunit') and declaration-level paths (e.g. 'prism:codeunit/MyCodeunit/procedure/MyProc'). Do not construct or guess this URI — always obtain it from find_symbols or another tool that returns a prismPathUri and pass it through verbatim.
                 """), JsonPropertyName("prismPathUri"), JsonPropertyOrder(0),
     McpData.PrismPathUri] string Path,
    [property: Description(
                 """
                 Optional: whether to include metadata (file offset, namespace, usings, preprocessor symbols) in the response. Default is true; a declaration-level path gets usingCount without the object-wide usings list unless it passes true explicitly.
                 """), JsonPropertyName("includeMetadata"), JsonPropertyOrder(1)]
    FSharpOption<bool> IncludeMetadata,
    [property: Description(
                 """
                 Optional: when true, also return the parent declaration's Prism Path URI: a trigger's field, control or action, or a member's object. Default is false.
                 """), JsonPropertyName("includeParentContext"), JsonPropertyOrder(2)]
    FSharpOption<bool> IncludeParentContext,
    [property: Description(
                 """
                 Optional: 0-based index of the first line of the declaration's source to return. Default is 0 (start of the declaration). Line indices count '\n' characters, so they agree with object_to_source's line numbering. A value at or past the declaration's line count returns an empty sourceCode plus a hint stating the line count — it is not an error.
                 """), JsonPropertyName("startFromLine"), JsonPropertyOrder(3), Range(0, 2147483647)]
    FSharpOption<int> StartFromLine,
    [property: Description(
                 """
                 Optional: maximum number of lines to return, counting from startFromLine. Default is 400. The response always reports totalLines/returnedLines/hasMore, so a read that left lines behind can be continued in one round-trip. Pass a large value to opt out of the cap entirely.
                 """), JsonPropertyName("maxLines"), JsonPropertyOrder(4), Range(1, 2147483647)]
    FSharpOption<int> MaxLines);

  /// <summary>
  /// Response containing the source code, its offset range within the containing file, and optional metadata.
  /// </summary>
  [Description(
    """
    Response containing the source code, its offset range within the containing file, and optional metadata.
    """)]
  public sealed record Response(
    [property: Description(
                 """
                 The exact text backing the requested declaration, byte-for-byte from the file (original line endings preserved, nothing added or normalized). This is AL source code only when sourceProvenance is AlSource — otherwise it is the package's symbol-metadata JSON fragment, which carries declarations and signatures but no procedure bodies. By default at most 400 lines are returned; when truncated is true this is a line window of the declaration, not the whole of it — see totalLines/returnedLines/startFromLine and hint. Consecutive windows concatenate back to the complete declaration.
                 """), JsonPropertyName("sourceCode"), JsonPropertyOrder(0)]
    string SourceCode,
    [property: Description(
                 """
                 0-based character offset of the declaration's start within the AL object's source code. To get the absolute file position, add offsetInFile.
                 """), JsonPropertyName("startOffset"), JsonPropertyOrder(1)]
    int StartOffset,
    [property: Description(
                 """
                 0-based character offset of the declaration's end (exclusive) within the AL object's source code. To get the absolute file position, add offsetInFile.
                 """), JsonPropertyName("endOffset"), JsonPropertyOrder(2)]
    int EndOffset,
    [property: Description(
                 """
                 Optional: 0-based character offset of the AL object's source code within the containing file. Add to startOffset/endOffset to get absolute file positions.
                 """), JsonPropertyName("offsetInFile"), JsonPropertyOrder(3)]
    FSharpOption<int> OffsetInFile,
    [property: Description(
                 """
                 Optional: Compilation unit metadata.
                 """), JsonPropertyName("compilationUnit"), JsonPropertyOrder(4)]
    FSharpOption<ObjectToSourceMcpData.CompilationUnitSourceInfo> CompilationUnit,
    [property: Description(
                 """
                 Optional: parent Prism Path URI. Present only when includeParentContext is true and the declaration has a parent (i.e., is not an object-level path).
                 """), JsonPropertyName("parentPath"), JsonPropertyOrder(5),
     McpData.PrismPathUri] FSharpOption<string> ParentPath,
    [property: Description(
                 """
                 Total number of lines in the requested declaration's source, independent of any line window. Line indices count '\n' characters.
                 """), JsonPropertyName("totalLines"), JsonPropertyOrder(6)]
    int TotalLines,
    [property: Description(
                 """
                 Number of lines actually returned in sourceCode. Equals min(maxLines, totalLines - startFromLine); 0 when startFromLine is at or past the end of the declaration.
                 """), JsonPropertyName("returnedLines"), JsonPropertyOrder(7)]
    int ReturnedLines,
    [property: Description(
                 """
                 The effective 0-based line index sourceCode starts at, after clamping the requested startFromLine into [0, totalLines].
                 """), JsonPropertyName("startFromLine"), JsonPropertyOrder(8)]
    int StartFromLine,
    [property: Description(
                 """
                 True when sourceCode is a window rather than the whole declaration (returnedLines < totalLines). startOffset/endOffset still describe the WHOLE declaration, so endOffset - startOffset is larger than sourceCode's length.
                 """), JsonPropertyName("truncated"), JsonPropertyOrder(9)]
    bool Truncated,
    [property: Description(
                 """
                 True when lines remain after this window (startFromLine + returnedLines < totalLines) — the signal to read on, by re-calling with startFromLine advanced by returnedLines.
                 """), JsonPropertyName("hasMore"), JsonPropertyOrder(10)]
    bool HasMore,
    [property: Description(
                 """
                 Optional guidance, present when the read was incomplete, when an object-level path was read whole, when the usings list was left out, or when sourceCode is symbol metadata rather than AL. Carries the exact follow-up call to make.
                 """), JsonPropertyName("hint"), JsonPropertyOrder(11)]
    FSharpOption<string> Hint,
    [property: Description(
                 """
                 Whether sourceCode is real AL source or symbol metadata extracted from a package. Always present, and independent of includeMetadata. When this is not AlSource, sourceCode is a symbol-metadata JSON fragment: declarations and signatures are present but procedure bodies are not, so an empty body means 'unavailable here', not 'does nothing'.
                 """), JsonPropertyName("sourceProvenance"), JsonPropertyOrder(12)]
    McpData.SourceProvenance SourceProvenance);
}
