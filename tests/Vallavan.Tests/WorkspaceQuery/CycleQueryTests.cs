/*
 * Builds a procedural code graph over a workspace with one codeunit and checks that CycleQuery
 * finds a cycle from one procedure, describes it, and reports it as known. A procedure that is not
 * on the cycle yields null. Declarations are addressed by prism paths and turned into pairs of
 * object symbol and identifier start index, the key that findAsync and tryKnown take.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Semantics;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class CycleQueryTests
{
    /// Two procedures that call each other form a cycle on the procedural code graph, found from
    /// either and described as a closed chain of names; a procedure outside it has none.
    [Fact]
    public async Task Finds_and_describes_mutual_recursion()
    {
        using var ws = await TinyWorkspace.LoadAsync("""
            codeunit 50101 Pinger
            {
                procedure Ping(N: Integer)
                begin
                    if N > 0 then Pong(N - 1);
                end;

                procedure Pong(N: Integer)
                begin
                    Ping(N);
                end;
            }
            """);
        ICodeGraphService graph = ProceduralGraphServer.New(new ProceduralGraphServerOptions(ws.Index, Serilog.Core.Logger.None), null);
        // Awaited so that the graph index exists before GraphIndex.Value is read for the queries
        // below.
        await FSharpAsync.StartAsTask(graph.StartAsync(CodeGraphDetail.Procedural, null), null, null);
        (int, int) declaration(string path)
        {
            // The cast assumes that the path resolves to a declaration; any other lookup result
            // throws here, and ResultValue throws on a lookup error.
            var decl = ((PrismPathLookupResult.Declaration)PrismPathIndexLookup.lookupPrismPath(PrismPathModule.parseUriString(path, true), ws.Index, null).ResultValue).Item;
            return (decl.TryObjectSymbol(ws.Index).Item, decl.TryGetIdentifier.Value.Position.StartIndex);
        }
        var ping = declaration("prism:codeunit/Pinger/procedure/Ping");

        // Invoke(default) runs the query with no cancellation token, and the result is null when
        // no cycle is found.
        var cycle = await CycleQuery.findAsync(graph, graph.GraphIndex.Value, ping).Invoke(default);

        // The description starts at Ping and repeats it at the end to close the chain.
        Assert.Equal("Ping → Pong → Ping", await FSharpAsync.StartAsTask(CycleQuery.describeAsync(graph, ws.Index, ping.Item1, cycle.Value), null, null));
        Assert.True(CycleQuery.tryKnown(graph.GraphIndex.Value, ping).IsSome);
        // A procedure outside the cycle gives null rather than an empty cycle.
        Assert.Null(await CycleQuery.findAsync(graph, graph.GraphIndex.Value, declaration("prism:codeunit/Greeter/procedure/Run")).Invoke(default));
    }
}
