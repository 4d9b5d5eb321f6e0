/*
 * Checks the outline tool on the tiny workspace and on a one-table workspace. Requests name an
 * object by name, kind and a fixed module. A codeunit's outline keeps signatures and leaves out
 * bodies, and a selection clause narrows it to the members it matches. A table field keeps its
 * properties whether or not it has a trigger.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Mcp;

public sealed class SearchObjectOutlineToolTests
{
    /// <summary>
    /// Every request addresses its object in this module.
    /// </summary>
    static readonly Guid module = Guid.Parse("11111111-2222-3333-4444-555555555555");

    /// <summary>
    /// Builds a request that addresses the object by reference; the selection is the only other
    /// field a test sets, and the rest stay None.
    /// </summary>
    static OutlineMcpData.Request request(string name, McpObjectKind kind, FSharpOption<FSharpList<OutlineMcpData.SelectionClause>> selection = null) =>
        new(Services.ModelContextProtocol.Data.McpObjectAddress.NewRef(new Services.ModelContextProtocol.Data.McpObjectRef(name, kind, module)), null, selection, null, null);

    /// The outline of a codeunit of the tiny workspace is its AL skeleton: procedure signatures
    /// without bodies; a clause selecting by name keeps only the matching procedure.
    [Fact]
    public async Task Outlines_a_codeunit_and_selects_members_by_clause()
    {
        // The tiny workspace is disposed when the test ends.
        using var ws = await TinyWorkspace.LoadAsync();
        var tool = new SearchObjectOutlineTool(ws.Index, new McpGraphServiceProvider(), Serilog.Core.Logger.None);

        var whole = (McpData.Result<OutlineMcpData.AlOutlineResult>.Success)await tool.SearchObjectOutlineAsync(request("Greeter", McpObjectKind.Codeunit), default);
        Assert.Contains("codeunit 50100 Greeter", whole.data.Outline);
        Assert.Contains("procedure Greet(Name: Text): Text", whole.data.Outline);
        Assert.Contains("procedure Run()", whole.data.Outline);
        // The outline leaves out bodies, so the exit statement inside Greet must not appear.
        Assert.DoesNotContain("exit(", whole.data.Outline);

        // The pattern is anchored at both ends, so it matches Run and nothing else.
        var clause = new OutlineMcpData.SelectionClause(null, FSharpOption<string>.Some("^Run$"), null, null, null, null, null, null);
        var run = (McpData.Result<OutlineMcpData.AlOutlineResult>.Success)await tool.SearchObjectOutlineAsync(
            request("Greeter", McpObjectKind.Codeunit, FSharpOption<FSharpList<OutlineMcpData.SelectionClause>>.Some(ListModule.Singleton(clause))), default);
        Assert.Contains("procedure Run()", run.data.Outline);
        Assert.DoesNotContain("Greet(", run.data.Outline);

        // An unknown object and a selection pattern that does not compile are the tool's error results.
        Assert.True((await tool.SearchObjectOutlineAsync(request("Nobody", McpObjectKind.Codeunit), default)).IsFailure);
        // An unbalanced "(" does not compile as a pattern, and the tool returns a failure rather
        // than throwing.
        var bad = new OutlineMcpData.SelectionClause(null, FSharpOption<string>.Some("("), null, null, null, null, null, null);
        Assert.True((await tool.SearchObjectOutlineAsync(
            request("Greeter", McpObjectKind.Codeunit, FSharpOption<FSharpList<OutlineMcpData.SelectionClause>>.Some(ListModule.Singleton(bad))), default)).IsFailure);
    }

    /// A table field with a trigger keeps its properties in the outline, as a field without one does.
    [Fact]
    public async Task A_field_with_a_trigger_keeps_its_properties()
    {
        // Name has an OnValidate trigger and Code has none, so the outline is checked on both
        // kinds of field.
        using var ws = await TinyWorkspace.LoadAsync("""
            table 50110 Visitor
            {
                fields
                {
                    field(1; Code; Code[20]) { Caption = 'Visitor Code'; }
                    field(2; Name; Text[50]) { Caption = 'Visitor Name'; trigger OnValidate() begin end; }
                }
            }
            """);
        var tool = new SearchObjectOutlineTool(ws.Index, new McpGraphServiceProvider(), Serilog.Core.Logger.None);

        var outline = ((McpData.Result<OutlineMcpData.AlOutlineResult>.Success)await tool.SearchObjectOutlineAsync(request("Visitor", McpObjectKind.Table), default)).data.Outline;
        Assert.Contains("Caption = 'Visitor Code'", outline);
        Assert.Contains("trigger OnValidate()", outline);
        Assert.Contains("Caption = 'Visitor Name'", outline);
    }
}
