/*
 * Runs SymbolsQuery twice over the tiny workspace with the same ^Greet pattern. With an empty kind
 * list, the table, the codeunit and the procedure all come back; with the list set to procedures,
 * only Greet remains, tied to its object Greeter.
 */
using System.Collections.Immutable;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class SymbolsQueryTests
{
    /// Objects and members whose names match are found; a member-kind filter drops the object headers.
    [Fact]
    public async Task Finds_matching_objects_and_members_and_filters_by_kind()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // Accepts every int, so this predicate excludes nothing in either run.
        var all = FuncConvert.FromFunc<int, bool>(_ => true);

        // Only (Kind, Name) pairs are kept, so result order and other fields don't affect the
        // checks.
        var found = SymbolsQuery.run(new SymbolsQueryOptions(ws.Index, new Regex("^Greet"), [], all, false))
            .Select(r => (r.Kind, r.Name)).ToHashSet();
        Assert.Contains((SymbolKind.Table, "Greeting"), found);
        Assert.Contains((SymbolKind.Codeunit, "Greeter"), found);
        Assert.Contains((SymbolKind.Procedure, "Greet"), found);

        var procedures = SymbolsQuery.run(new SymbolsQueryOptions(ws.Index, new Regex("^Greet"), [SymbolKind.Procedure], all, false)).ToList();
        // Greeting and Greeter are objects and Run fails the pattern, which leaves exactly one
        // result.
        var procedure = Assert.Single(procedures);
        Assert.Equal((SymbolKind.Procedure, "Greet", "Greeter"), (procedure.Kind, procedure.Name, procedure.Object.Name));
    }
}
