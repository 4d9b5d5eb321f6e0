/*
 * Resolves Greet through its prism path, then searches for its references scoped to the Greeter
 * object with every filter left open. It checks that UsagesQuery reports exactly one usage,
 * located in Run, and skips no object.
 */
using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class UsagesQueryTests
{
    /// The call of a procedure is found in the procedure that makes it, and nothing is skipped.
    [Fact]
    public async Task Finds_the_call_of_a_procedure()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // The cast throws if the path resolves to anything but a declaration, so a wrong path
        // fails here rather than later.
        var greet = ((PrismPathLookupResult.Declaration)PrismPathIndexLookup.lookupPrismPath(
            PrismPathModule.parseUriString("prism:codeunit/Greeter/procedure/Greet", true), ws.Index, null).ResultValue).Item;
        int greeter = ws.Index.ObjectSymbols.Single(s => ws.Index.Name(s) == "Greeter");
        // Every link passes this predicate, so no usage is filtered out.
        var search = new DeclarationReferenceSearchOptions(DeclarationTarget.Of(greet), FSharpValueOption<int>.NewValueSome(greeter),
            SearchObjectFilter.All, FSharpValueOption<bool>.ValueNone, FuncConvert.FromFunc<Link, bool>(_ => true));

        var result = await UsagesQuery.findAsync(new UsagesQueryOptions(ws.Index, search, true, default, Serilog.Core.Logger.None)).Invoke(default);

        // Greet's own declaration and body are not usages; only the Greet('World') call inside Run
        // counts.
        var call = Assert.Single(result.Usages);
        Assert.Equal("Run", ((Link.ProcedureLink)call.Localize).Item1.Name);
        Assert.Empty(result.SkippedObjects);
    }
}
