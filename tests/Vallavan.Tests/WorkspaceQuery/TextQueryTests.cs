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

    /// A matching line just above an inactive #if block is not marked as skipped; the matching
    /// line inside the block is, also for an object that does not start its file.
    [Fact]
    public async Task Only_lines_inside_an_inactive_block_are_marked_skipped()
    {
        using var ws = await TinyWorkspace.LoadAsync("""
            table 50120 Note { fields { field(1; Code; Code[20]) { } } }

            codeunit 50120 Keeper
            {
                procedure Keep()
                begin
                                Message('Aloha');
            #if A
                    Message('Aloha again');
            #endif
                end;
            }
            """);
        var query = new TextQuery(new TextQueryOptions(ws.Index, "Aloha", false, FuncConvert.FromFunc<int, bool>(_ => true), 10, default, Serilog.Core.Logger.None));
        var found = new List<Link>();
        using var subscription = query.Results.Subscribe(found.Add);

        await query.Completion;

        Assert.Equal([("Message('Aloha');", false), ("Message('Aloha again');", true)],
            found.Select(l => ((Link.ExternalReferenceLink)l).Item).Select(i => (i.Source.Value.Trim(), i.IsSkipped.Value)));
    }
}
