/*
 * Maps a location given as a file and a position to a prism path for a model-context-protocol
 * tool. locationToPrismPath passes the request, with this instance, through an external binding
 * and turns the outcome into either an MCP success carrying the short path as a URI string or an
 * MCP failure. resolvePrismPath does the lookup itself. It finds the compilation unit with
 * tryFindCompilationUnit, turns the position into an offset within that unit, and picks the object
 * declared there. It then asks the symbol table for the prism path of the node at that offset
 * inside the object. Failures travel as an error code paired with an optional detail text.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using global::ModelContextProtocol.Server;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Workspace;
using PrismLookup = global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Syntax.PrismPath.PrismPath, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>;

public partial class LocationToPrismPathTool
{
    /// <summary>
    /// The catch filter leaves cancellation exceptions out, so they reach the caller, while any
    /// other exception becomes an MCP failure result.
    /// </summary>
    internal async Task<McpData.Result<LocationToPrismPathMcpData.Result>> locationToPrismPath(LocationToPrismPathMcpData.Request request, CancellationToken ct)
    {
        try
        {
            ct.ThrowIfCancellationRequested();
            var resolved = await global::Analysis.LocationToPrismPathBinding.Bind(this, request).Invoke(ct);

            if (resolved.IsOk)
            {
                // Only the Short form of the resolved path is returned, rendered by
                // ToUriString(false).
                var shortPath = resolved.ResultValue.Short;
                return McpData.Result<LocationToPrismPathMcpData.Result>.NewSuccess(
                    new LocationToPrismPathMcpData.Result(shortPath.ToUriString(false)));
            }

            // The error tuple holds the code first and the optional detail second, and
            // failureWithOpt takes them in the reverse order.
            return McpErrorModule.failureWithOpt<LocationToPrismPathMcpData.Result>(resolved.ErrorValue.Item2, resolved.ErrorValue.Item1);
        }
        catch (Exception ex) when (!Ex.isCancel(ex))
        {
            return McpErrorModule.ofException<LocationToPrismPathMcpData.Result>(ex);
        }
    }

    internal async Task<PrismLookup> resolvePrismPath(LocationToPrismPathMcpData.Request location, CancellationToken ct)
    {
        ct.ThrowIfCancellationRequested();

        // A missing path and a file that cannot be found both report SourceFileNotFound with no
        // detail.
        if (location.filePath == null)
        {
            return PrismLookup.NewError(new Tuple<McpError, FSharpOption<string>>(McpError.SourceFileNotFound, null));
        }

        var foundFileOption = this.tryFindCompilationUnit(location.filePath);
        if (foundFileOption is null)
        {
            return PrismLookup.NewError(new Tuple<McpError, FSharpOption<string>>(McpError.SourceFileNotFound, null));
        }

        var file = foundFileOption.Value;
        // Relative positions count from the start of the file's first object: with that object at
        // 120, position 15 becomes 135. A file with no objects, or an unlisted kind, leaves the
        // position unchanged.
        var cuAbsoluteIndex = location.positionKind switch
        {
            McpData.PositionKind.Absolute => location.position,
            McpData.PositionKind.Relative => (ListModule.TryHead(file.AlObjects) is
                FSharpOption<AlObjectInfo> head ? (head.Value.StartPosition.StartIndex + location.position) : location.position),
            _ => location.position
        };

        // A null result is the F# None here. The error detail describes the file's spans, using
        // both the computed index and the position as sent.
        var objectInfoByOffset = file.ObjectInfoByOffset(cuAbsoluteIndex);
        if (objectInfoByOffset is null)
        {
            return PrismLookup.NewError(new Tuple<McpError, FSharpOption<string>>(
                McpError.NoDeclarationAtPosition,
                FSharpOption<string>.Some(LocationToPrismPathTool.describeSpans(file, cuAbsoluteIndex, location.position))));
        }

        var objectInfo = objectInfoByOffset.Value;
        var objectRef = new QualifiedObjectReference(file.ModuleId, objectInfo.NameReference);
        var objectSymbol = this.symbols.ContextFreeObjectSymbol(objectRef);

        // The offset is made relative to the chosen object's start, so 135 in an object starting
        // at 120 gives 15.
        var descendantIndex = (cuAbsoluteIndex - objectInfo.StartPosition.StartIndex);
        var prismTask = PrismToolServiceHelper.getPrismPathAsync(objectSymbol, descendantIndex, this.symbols);

        ct.ThrowIfCancellationRequested();
        // The F# async starts on the current thread and receives the token, so cancellation can
        // stop it.
        var prismPath = await FSharpAsync.StartImmediateAsTask(prismTask, FSharpOption<CancellationToken>.Some(ct));

        if (prismPath.IsOk)
        {
            return PrismLookup.NewOk(prismPath.ResultValue);
        }

        // When no path is found for the node at the offset, the object's own path is used instead.
        // The first error is dropped, and only the fallback's error reaches the caller.
        var refetched = PrismToolServiceHelper.getObjectPrismPath<McpError>(objectSymbol, this.symbols);
        if (refetched.IsOk)
        {
            return PrismLookup.NewOk(refetched.ResultValue);
        }

        return PrismLookup.NewError(new Tuple<McpError, FSharpOption<string>>(refetched.ErrorValue, null));
    }

    /// <summary>
    /// Returns null (F# None) when no file is found, when a name matches more than one indexed
    /// file, or when any step throws.
    /// </summary>
    private FSharpOption<CompilationUnitInfo> tryFindCompilationUnit(string filePath)
    {
        try
        {
            var path = global::Vallavan.FileSystem.FilePath.New(new[] { filePath });
            var exact = this.symbols.TryCompilationUnitAlOrDal(path);
            if (exact is not null)
            {
                return FSharpOption<CompilationUnitInfo>.Some(exact.Value);
            }

            // A rooted path that missed the exact lookup is the indexed file with that physical path
            // (the index keeps the workspace's virtual paths: relative to the folder, or under each
            // folder's name in a .code-workspace); it is not retried by name.
            if (path.IsRooted)
            {
                var physical = this.symbols.IndexedCompilationUnits.FirstOrDefault(cu => cu.Filestamp.PhysicalPath is { } p
                    && string.Equals(p.Value.Name, path.Name, global::Vallavan.FileSystem.PathComparison.Platform.StringComparison));
                return physical is null ? null : FSharpOption<CompilationUnitInfo>.Some(physical);
            }

            // The leading separator makes the name match only at a segment boundary; an equal
            // name also matches.
            var tail = System.IO.Path.DirectorySeparatorChar.ToString() + path.Name;
            // Take(2) is enough to tell one match from several. With "Foo.al" requested,
            // "src/Foo.al" and "app/Foo.al" are two distinct paths and the lookup fails, while
            // "src/BarFoo.al" never matches.
            var candidates = this.symbols.IndexedCompilationUnits
                .Where(cu => cu.Filestamp.Path.Name.Equals(path.Name, StringComparison.OrdinalIgnoreCase)
                    || cu.Filestamp.Path.Name.EndsWith(tail, StringComparison.OrdinalIgnoreCase))
                .DistinctBy(cu => cu.Filestamp.Path)
                .Take(2)
                .ToList();

            return candidates.Count == 1 ? FSharpOption<CompilationUnitInfo>.Some(candidates[0]) : null;
        }
        catch (Exception)
        {
            return null;
        }
    }
}
