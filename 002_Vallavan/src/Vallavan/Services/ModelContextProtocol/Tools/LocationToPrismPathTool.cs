using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Server;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;
using Vallavan.Index.PrismPath;
using Vallavan.Services.ModelContextProtocol.Data;
using static Vallavan.Services.Servers.McpFileSystemPath;
using static Vallavan.Services.ModelContextProtocol.Tools.McpToolSupport;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// Tool that converts a (file, character position) pair into the Prism Path URI of the most
    /// specific AL declaration that contains that position.
    /// </summary>
    [Serializable]
    [McpServerToolType]
    public sealed partial class LocationToPrismPathTool
    {
        private readonly WorkspaceSymbolIndex symbols;

        public LocationToPrismPathTool(WorkspaceSymbolIndex symbols)
        {
            this.symbols = symbols;
        }

        /// <summary>
        /// Builds the detail text for the no-enclosing-declaration error. Spans are reported as the
        /// minimum start and maximum stop over all objects, so a gap between two objects still
        /// falls inside the reported range.
        /// </summary>
        internal static string describeSpans(CompilationUnitInfo cu, int absoluteOffset, int requestedPosition)
        {
            // The requested position is echoed separately only when it differs from the absolute
            // offset, which happens for relative positions; for example, a relative position 5
            // mapped to offset 120 reads "Position 5 (absolute offset 120)".
            var context =
                absoluteOffset == requestedPosition
                    ? "Offset " + absoluteOffset.ToString(CultureInfo.InvariantCulture)
                    : $"Position {requestedPosition.ToString(CultureInfo.InvariantCulture)} (absolute offset {absoluteOffset.ToString(CultureInfo.InvariantCulture)})";
            var objects = cu.AlObjects;
            // This check must run before Min and Max below, which throw on an empty sequence.
            if (objects.IsEmpty)
            {
                return context + " is outside every AL declaration: this file declares no AL object.";
            }
            var start = objects.Select(alObject => alObject.StartIndex).Min();
            var end = objects.Select(alObject => alObject.StopIndex).Max();
            var noun = objects.Length == 1 ? "AL object spans" : "AL objects span";
            return $"{context} is outside every AL declaration in this file. Its {objects.Length.ToString(CultureInfo.InvariantCulture)} {noun} offsets {start.ToString(CultureInfo.InvariantCulture)} to {end.ToString(CultureInfo.InvariantCulture)} (end exclusive).";
        }

        private static McpData.Result<LocationToPrismPathMcpData.Result> ToolSuccess(LocationToPrismPathMcpData.Result result) =>
            McpData.Result<LocationToPrismPathMcpData.Result>.NewToolSuccess(result);

        private static McpData.Result<LocationToPrismPathMcpData.Result> RequestError<TData>(
            McpData.ErrorCriticality criticality,
            string description,
            FSharpOption<string> detailedDescription,
            TData data) =>
            McpData.Result<LocationToPrismPathMcpData.Result>.NewRequestError(
                new McpData.Error<TData>(
                    McpData.ErrorCode.Logic,
                    criticality,
                    description,
                    detailedDescription,
                    "LocationToPrismPathTool",
                    FSharpList<McpData.ErrorDetail>.Empty,
                    data));

        [McpServerTool(
            Name = "location_to_prism_path"
            , UseStructuredContent = true
            , ReadOnly = true
            , Idempotent = true
            , Destructive = false
            , OpenWorld = false
            , IconSource = "data:image/svg+xml;base64,PHN2ZyB3aWR0aD0iMTYiIGhlaWdodD0iMTYiIHZpZXdCb3g9IjAgMCAxNiAxNiIgZmlsbD0ibm9uZSIgeG1sbnM9Imh0dHA6Ly93d3cudzMub3JnLzIwMDAvc3ZnIj48cGF0aCBkPSJNMSA1QzEgMy44OTU0MyAxLjg5NTQzIDMgMyAzSDEzQzE0LjEwNDYgMyAxNSAzLjg5NTQzIDE1IDVWMTBDMTUgMTAuODA2MiAxNC41MjMgMTEuNTAxIDEzLjgzNTggMTEuODE3NUMxMy43NjU2IDExLjY4MDIgMTMuNjczNiAxMS41NTIzIDEzLjU2MDcgMTEuNDM5NEwxMy4xMTQ4IDEwLjk5MzVDMTMuNjEzIDEwLjkzNjYgMTQgMTAuNTEzNSAxNCAxMFY1QzE0IDQuNDQ3NzIgMTMuNTUyMyA0IDEzIDRIM0MyLjQ0NzcyIDQgMiA0LjQ0NzcyIDIgNVYxMEMyIDEwLjU1MjMgMi40NDc3MiAxMSAzIDExSDdWMTJIM0MxLjg5NTQzIDEyIDEgMTEuMTA0NiAxIDEwVjVaTTguODUzNTUgOC4xNDY0NUM4LjcxMDU1IDguMDAzNDUgOC40OTU1IDcuOTYwNjcgOC4zMDg2NiA4LjAzODA2QzguMTIxODIgOC4xMTU0NSA4IDguMjk3NzcgOCA4LjVWMTQuNUM4IDE0LjcxNTIgOC4xMzc3MSAxNC45MDYzIDguMzQxODkgMTQuOTc0M0M4LjU0NjA2IDE1LjA0MjQgOC43NzA4NyAxNC45NzIyIDguOSAxNC44TDEwLjI1IDEzSDEyLjVDMTIuNzAyMiAxMyAxMi44ODQ1IDEyLjg3ODIgMTIuOTYxOSAxMi42OTEzQzEzLjAzOTMgMTIuNTA0NSAxMi45OTY2IDEyLjI4OTQgMTIuODUzNiAxMi4xNDY0TDguODUzNTUgOC4xNDY0NVpNOSAxM1Y5LjcwNzExTDExLjI5MjkgMTJIMTBDOS44NDI2MiAxMiA5LjY5NDQzIDEyLjA3NDEgOS42IDEyLjJMOSAxM1oiIGZpbGw9IiNDOEM2QzQiLz48L3N2Zz4="
        )]
        [Description("Converts a source location (file + character position) to a Prism Path URI that uniquely identifies the AL declaration at that position — the MOST SPECIFIC declaration containing it (an offset inside a procedure body yields the procedure's path; an offset on a parameter or local variable name yields that parameter's or variable's path; an offset inside the object but inside no member yields the object-level path). Use positionKind='absolute' for editor cursors; 'relative' only for single-object files. Returned 'error' values: \"The referenced source file could not be found.\" when the file is not in the workspace; \"No AL declaration contains the requested position.\" when the file is indexed but the position is outside every AL object in it (a namespace/using preamble, or past the last object), and 'errorDetails' names the offsets the file's objects span.")]
        public async Task<McpData.Result<LocationToPrismPathMcpData.Result>> LocationToPrismPathAsync(
            LocationToPrismPathMcpData.Request request,
            CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            // The index must be ready before the snapshot is taken, so that lookups do not run
            // against an incomplete symbol table.
            await symbols.EnsureReadyAsync();
            // The snapshot is captured once, so that every lookup and host parse in this call sees
            // the same index state.
            var docCurrent = symbols.Snapshot;

            FSharpOption<CompilationUnitInfo> getFileUnit(McpFileSystemPath fsp)
            {
                // A source that belongs to a project reference is resolved from that reference
                // rather than from the snapshot. A path that matches a reference directory but is
                // not its exact source yields None instead of falling back to the snapshot.
                var reference = fsp.Structured.getProjectReferenceDirForSource(request.WorkspaceCachePath);
                if (reference != null)
                {
                    return object.Equals(fsp, reference.Value.Value.Source)
                        ? FSharpOption<CompilationUnitInfo>.Some(reference.Value.Value.Info)
                        : null;
                }
                var entry = docCurrent.TryGetFile(fsp);
                return entry != null ? FSharpOption<CompilationUnitInfo>.Some(entry.Value.Value) : null;
            }

            McpData.Result<LocationToPrismPathMcpData.Result> missingFileError(McpFileSystemPath file) =>
                RequestError(
                    McpData.ErrorCriticality.Critical,
                    "The referenced source file could not be found.",
                    FSharpOption<string>.Some("Refer to the warnings related to it."),
                    new LocationToPrismPathMcpData.Missing(McpToolSupport.getFileLocation(request.WorkspaceCachePath, file)));

            // The file is in the workspace's symbol index but no AL declaration covers the offset,
            // e.g. the offset lies in the file's leading namespace_declaration preamble, or the file
            // declares no AL objects at all.
            McpData.Result<LocationToPrismPathMcpData.Result> positionOutsideAllAlObjectsError(McpFileSystemPath file, int absoluteOffset, int requestedPosition, CompilationUnitInfo cu) =>
                RequestError(
                    McpData.ErrorCriticality.Critical,
                    "No AL declaration contains the requested position.",
                    FSharpOption<string>.Some(describeSpans(cu, absoluteOffset, requestedPosition) + " The position is inside this file's AL source but outside every AL declaration — e.g. before the first object (in the namespace_declaration preamble) or after the last. Place it inside an object and retry."),
                    new LocationToPrismPathMcpData.NoEnclosingSymbol(McpToolSupport.getFileLocation(request.WorkspaceCachePath, file), absoluteOffset));

            // The file-extent branch always returns, so the cast to Position below is reached only
            // for non-File locations.
            if (request.Location is LocationToPrismPathMcpData.Location.File fileLocation)
            {
                // File-extent variant: the caller wants the path of the file's root declaration (the
                // first AL object).
                var file = fileLocation.Item;
                var indexed = docCurrent.TryGetFile(file);
                if (indexed != null)
                {
                    var alObjects = indexed.Value.Value.AlObjects;
                    // A file without objects has no root declaration, so this case returns its own
                    // error instead of the missing-file error.
                    if (alObjects.IsEmpty)
                    {
                        return RequestError(
                            McpData.ErrorCriticality.Critical,
                            "This AL source file declares no AL object, so it has no root declaration for a file-extent Prism Path.",
                            FSharpOption<string>.Some("A position-extent lookup (Position or Range) inside such a file may still succeed when it falls inside the leading namespace_declaration preamble."),
                            new LocationToPrismPathMcpData.NoAlObjectDeclared(McpToolSupport.getFileLocation(request.WorkspaceCachePath, file)));
                    }
                    // The root is always taken from the first object, even if the file declares
                    // several.
                    var firstObject = alObjects.Head;
                    var position = firstObject.ObjectDeclarationPosition;
                    var srcPath = McpPrismPathCompare.ofPosition(McpFileSystemPath.Current, position);
                    if (srcPath == null)
                    {
                        return RequestError(
                            McpData.ErrorCriticality.Critical,
                            "The field could not be mapped to a Prism Path position.",
                            FSharpOption<string>.Some("The field's CompilationUnitInfo is missing a ObjectDeclarationPosition, so it doesn't have a valid Position. Refer to the warnings related to it."),
                            new LocationToPrismPathMcpData.UnableToMapFieldInRoot(firstObject.ObjectName != null ? firstObject.ObjectName.Value.Value.Value : "null"));
                    }
                    return ToolSuccess(new LocationToPrismPathMcpData.Result(
                        McpUriLabel.ofFileRootCaseOrdinalLax(
                            parsePathForHost(request.WorkspaceCachePath, docCurrent, request.ClientCurrentHost),
                            McpPrismPath.toPrismPath(srcPath.Value).ToString(McpPrismPathParser.DocumentationFormat, null))));
                }
                // The IgnoreError setting turns a missing file into a success with a null result;
                // any other setting, or no setting, reports the missing file.
                if (request.AllowMissingFile != null)
                {
                    if (request.AllowMissingFile.Value == McpToolAmbiguityBehavior.IgnoreError)
                    {
                        return ToolSuccess(null);
                    }
                    return missingFileError(file);
                }
                return missingFileError(file);
            }

            // Unlike the file-extent branch, a position lookup goes through getFileUnit, so it
            // also resolves files that come from project references.
            var ch = ((LocationToPrismPathMcpData.Location.Position)request.Location).Item;
            var unit = getFileUnit(ch.File.Value);
            if (unit != null)
            {
                var cu = unit.Value;
                // An absolute position must satisfy 0 ≤ position < cu.Length; for example, with
                // Length 100, position 100 is rejected. A relative position is mapped by the unit
                // itself, which returns None when the position cannot be mapped.
                var posResult =
                    ch.PositionKind == LocationToPrismPathMcpData.PositionKind.Absolute
                        ? (ch.position < cu.Length ? FSharpOption<int>.Some(ch.position) : null)
                        : cu.AbsoluteOffset(ch.position);
                if (posResult != null)
                {
                    var absoluteOffset = posResult.Value;
                    // The most specific declaration containing the offset, root-through-terminal.
                    var path = cu.TryPathAt(absoluteOffset);
                    if (path != null)
                    {
                        return ToolSuccess(new LocationToPrismPathMcpData.Result(
                            McpUriLabel.ofFileRootCaseOrdinalLax(
                                parsePathForHost(request.WorkspaceCachePath, docCurrent, request.ClientCurrentHost),
                                McpPrismPath.toPrismPath(path.Value).ToString(McpPrismPathParser.DocumentationFormat, null))));
                    }
                    // A valid offset that no declaration covers is a different error from an
                    // out-of-range position, and only this one reports the spans of the file's
                    // objects.
                    return positionOutsideAllAlObjectsError(ch.File.Value, absoluteOffset, ch.position, cu);
                }
                // When the offset is not usable, the point is resolved again only to describe the
                // failure. If it resolves, the caller gets the valid range; otherwise the
                // resolver's message is reported as a parameter error.
                var location = McpLocation.ofMcpPoint(request.WorkspaceCachePath, ch);
                if (location.IsOk)
                {
                    return RequestError(
                        McpData.ErrorCriticality.Critical,
                        "The requested position is outside the available range.",
                        FSharpOption<string>.Some("You requested a position outside of the available range, refer to the AvailableRange field for a valid range."),
                        new LocationToPrismPathMcpData.AvailableRangeErrorData(location.ResultValue.at.Range.Range, ch.position));
                }
                var message = location.ErrorValue.Item2;
                return RequestError(
                    McpData.ErrorCriticality.Critical,
                    $"Tool parameters validation failed: {message}.",
                    null,
                    new LocationToPrismPathMcpData.ToolParameterError(message));
            }
            // A file found in neither project references nor the snapshot is reported as missing.
            // The AllowMissingFile setting is applied only to file-extent requests.
            return missingFileError(ch.File.Value);
        }
    }
}
