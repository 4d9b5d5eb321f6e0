/*
 * Exposes the location_to_prism_path MCP tool. Its public method hands the request and the
 * cancellation token to locationToPrismPath and returns that awaited result. describeSpans builds
 * the explanatory text used when a position lies outside every AL declaration in a compilation
 * unit. That text states the position that was asked about and, when the file declares objects,
 * how many there are and the single offset range from the earliest object start to the latest
 * object stop.
 */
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
using Vallavan.Services.ModelContextProtocol.Data;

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
        /// The opening phrase names only the offset when the two values are equal. Otherwise it
        /// names the requested position and then the absolute offset it resolved to. For example,
        /// requested 10 and absolute 250 give "Position 10 (absolute offset 250)".
        /// </summary>
        internal static string describeSpans(CompilationUnitInfo cu, int absoluteOffset, int requestedPosition)
        {
            // InvariantCulture keeps the digits and formatting identical whatever the server's
            // locale.
            var context =
                absoluteOffset == requestedPosition
                    ? "Offset " + absoluteOffset.ToString(CultureInfo.InvariantCulture)
                    : $"Position {requestedPosition.ToString(CultureInfo.InvariantCulture)} (absolute offset {absoluteOffset.ToString(CultureInfo.InvariantCulture)})";
            var objects = cu.AlObjects;
            if (objects.IsEmpty)
            {
                // A unit with no AL objects gets a shorter message with no range, which also keeps
                // the Min and Max below from running on an empty sequence.
                return context + " is outside every AL declaration: this file declares no AL object.";
            }
            // The range is one span from the smallest start index to the largest stop index, so
            // gaps between objects are not reported. Objects at 100–400 and 500–900 are described
            // as "offsets 100 to 900".
            var start = objects.Select(alObject => alObject.StartPosition.StartIndex).Min();
            var end = objects.Select(alObject => alObject.StopPosition.StopIndex).Max();
            // The noun follows the object count: one object gives "AL object spans", two or more
            // give "AL objects span".
            var noun = objects.Length == 1 ? "AL object spans" : "AL objects span";
            return $"{context} is outside every AL declaration in this file. Its {objects.Length.ToString(CultureInfo.InvariantCulture)} {noun} offsets {start.ToString(CultureInfo.InvariantCulture)} to {end.ToString(CultureInfo.InvariantCulture)} (end exclusive).";
        }

        /// <summary>
        /// The attribute marks the tool as read-only, idempotent, non-destructive and closed-world,
        /// and asks for the result as structured content. The method itself only awaits
        /// locationToPrismPath, passing ct through so that cancellation reaches the lookup.
        /// </summary>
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
            CancellationToken ct) => await locationToPrismPath(request, ct);
    }
}
