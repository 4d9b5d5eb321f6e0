using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class TextQueryTests
{
    /// A free-text search over every object finds the one matching line, placed in the procedure
    /// that holds it, with its text and its line number in the object.
    [Fact]
    public async Task Finds_the_matching_line_of_a_workspace()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        var query = new TextQuery(new TextQueryOptions(ws.Index, "WORLD'\\)", false, FuncConvert.FromFunc<int, bool>(_ => true), 10, default, Serilog.Core.Logger.None));
        var found = new List<Link>();
        using var subscription = query.Results.Subscribe(found.Add);

        await query.Completion;

        var link = Assert.IsType<Link.ExternalReferenceLink>(Assert.Single(found)).Item;
        Assert.Equal(("Greet('World');", 9), (link.Source.Value.Trim(), link.LineNo.Value));
        Assert.Equal((1, 2, 2), (query.RealizedLineCount, query.SearchedObjectCount, query.CandidateObjects.Count));
    }
}
