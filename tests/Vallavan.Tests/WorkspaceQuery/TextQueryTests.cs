using Microsoft.FSharp.Core;
using Vallavan.Semantics;
using Vallavan.Services.WorkspaceQuery;

namespace Vallavan.Tests.WorkspaceQuery;

public sealed class TextQueryTests
{
    /// A free-text search over every object finds the matching lines, each with its text and its
    /// line number in the object, also a line that starts before any name of its object.
    [Fact]
    public async Task Finds_the_matching_lines_of_a_workspace()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        var query = new TextQuery(new TextQueryOptions(ws.Index, "hello '|WORLD'\\)", false, FuncConvert.FromFunc<int, bool>(_ => true), 10, default, Serilog.Core.Logger.None));
        var found = new List<Link>();
        using var subscription = query.Results.Subscribe(found.Add);

        await query.Completion;

        Assert.Equal([("exit('Hello ' + Name);", 4), ("Greet('World');", 9)],
            found.Select(l => ((Link.ExternalReferenceLink)l).Item).Select(i => (i.Source.Value.Trim(), i.LineNo.Value)));
        Assert.Equal((2, 2, 2), (query.RealizedLineCount, query.SearchedObjectCount, query.CandidateObjects.Count));
    }
}
