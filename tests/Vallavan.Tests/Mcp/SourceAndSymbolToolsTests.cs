/*
 * Calls the symbol, source, location and resource tools directly through their tool classes and
 * checks what they return. Most tests load the tiny workspace and build the tool over its index;
 * Data unwraps a success and fails the test on anything else. The resource test instead builds its
 * one route by hand and reads through ReadResourceTool. Refusals are checked only as results that
 * are not a Success.
 */
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Resources;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Tests.WorkspaceQuery;

namespace Vallavan.Tests.Mcp;

/// The symbol and source tools on the tiny workspace (table Greeting, codeunit Greeter with Greet
/// and Run in Hello.al), called through their tool classes as the server calls them.
public sealed class SourceAndSymbolToolsTests
{
    /// <summary>
    /// exactMatch false accepts the Success case or any type derived from it; anything else fails
    /// the test.
    /// </summary>
    static T Data<T>(McpData.Result<T> result) => Assert.IsType<McpData.Result<T>.Success>(result, exactMatch: false).data;

    [Fact]
    public async Task Find_symbols_finds_the_procedure_with_its_path()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // An anchored name pattern plus a procedure-kind filter, so exactly one row, Greet, comes
        // back.
        var request = new SymbolMcpData.Request(FSharpOption<string>.Some("^Greet$"), FSharpOption<FSharpList<McpSymbolKind>>.Some(ListModule.OfSeq([McpSymbolKind.Procedure])),
            null, null, null, null, null, null, null, null);
        var found = Data(await new FindSymbolsTool(ws.Index).FindSymbolsAsync(request, default));
        var row = Assert.Single(found.Results);
        Assert.Equal(("Greeter", "Greet", "prism:codeunit/Greeter/procedure/Greet"), (row.ObjectName, row.Name, row.Path));
    }

    [Fact]
    public async Task Find_symbols_reports_a_no_match_with_its_filters()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // A name that matches nothing, with the object filter ^Greeter$ set as well.
        var request = new SymbolMcpData.Request(FSharpOption<string>.Some("Nothing"), null, null, null, null, null, FSharpOption<string>.Some("^Greeter$"), null, null, null);
        var found = Data(await new FindSymbolsTool(ws.Index).FindSymbolsAsync(request, default));
        Assert.Equal(0, found.Pagination.TotalCount);
        // The no-match message repeats the object filter that was set.
        Assert.Contains("objectsRegex:\"^Greeter$\"", found.Message);
    }

    [Fact]
    public async Task Get_source_code_reads_the_body_of_the_procedure_at_an_offset()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        string path = "prism:codeunit/Greeter/procedure/Greet";

        // Returns the text of Greet alone, from its signature to its closing end, with its start
        // and end offsets in the file.
        var source = Data(await new GetSourceCodeTool(ws.Index).GetSourceCodeAsync(
            new GetSourceCodeMcpData.Request(path, null, FSharpOption<bool>.Some(true), null, null), default));
        Assert.Contains("exit('Hello ' + Name);", source.SourceCode);
        Assert.DoesNotContain("procedure Run", source.SourceCode);
        Assert.StartsWith("procedure Greet(Name: Text): Text", source.SourceCode);
        Assert.EndsWith("end", source.SourceCode);
        // The end offset minus the start offset equals the length of the text, so the offsets mark
        // exactly the text returned.
        Assert.Equal(source.SourceCode.Length, source.EndOffset - source.StartOffset);
        Assert.Contains("Greeter", source.ParentPath.Value);
    }

    [Fact]
    public async Task Location_to_prism_path_names_the_declaration_at_an_offset_of_a_relative_or_full_file_path_and_refuses_an_unknown_file()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        string text = File.ReadAllText(Path.Combine(ws.Root, "Hello.al"));
        var tool = new LocationToPrismPathTool(ws.Index);
        // The offset of the codeunit header, given with a path relative to the workspace, names
        // the codeunit itself.
        var found = Data(await tool.LocationToPrismPathAsync(
            new LocationToPrismPathMcpData.Request("Hello.al", text.IndexOf("codeunit 50100"), McpData.PositionKind.Absolute), default));
        Assert.Equal("prism:codeunit/Greeter", found.PrismPathUri);
        // A file path given in full, as open gives it.
        var inBody = Data(await tool.LocationToPrismPathAsync(
            new LocationToPrismPathMcpData.Request(Path.Combine(ws.Root, "Hello.al"), text.IndexOf("exit('Hello"), McpData.PositionKind.Absolute), default));
        Assert.Equal("prism:codeunit/Greeter/procedure/Greet", inBody.PrismPathUri);
        // A file the workspace does not hold gives no Success.
        var missing = await tool.LocationToPrismPathAsync(new LocationToPrismPathMcpData.Request("Nowhere.al", 0, McpData.PositionKind.Absolute), default);
        Assert.IsNotType<McpData.Result<LocationToPrismPathMcpData.Result>.Success>(missing, exactMatch: false);
    }

    [Fact]
    public async Task Object_to_source_reads_one_object_in_a_line_window()
    {
        using var ws = await TinyWorkspace.LoadAsync();
        // Asks for a two-line window of the codeunit's own text, not of the whole file.
        var request = new ObjectToSourceMcpData.Request(Vallavan.Services.ModelContextProtocol.Data.McpObjectAddress.NewPrismPath("prism:codeunit/Greeter"), null, FSharpOption<int>.Some(1), FSharpOption<int>.Some(2));
        var source = Data(await new ObjectToSourceTool(ws.Index).ObjectToSourceAsync(request, default));
        // The window holds the opening brace and the first signature; HasMore is true because the
        // object goes on past it.
        Assert.Equal("{\n    procedure Greet(Name: Text): Text\n", source.SourceCode);
        Assert.True(source.HasMore);
        // The file text from the returned offset contains no "table", so the window starts after
        // table Greeting in Hello.al.
        Assert.DoesNotContain("table", File.ReadAllText(Path.Combine(ws.Root, "Hello.al"))[source.OffsetInFile.Value..]);
    }

    [Fact]
    public async Task Read_resource_reads_a_templated_resource_and_refuses_an_unknown_uri()
    {
        MethodInfo method = typeof(ToolGuideSectionResource).GetMethod(nameof(ToolGuideSectionResource.GetToolGuideSection));
        // The route: a pattern with a named section group, its URI template, a name, the resource
        // type, the method to call and its parameter names.
        var route = Tuple.Create(new Regex("^mcp://tools/guide/(?<section>[^/]+)$"), "mcp://tools/guide/{section}", "tools_guide_section",
            typeof(ToolGuideSectionResource), method, ListModule.OfSeq(["section"]));
        var services = Microsoft.Extensions.DependencyInjection.ServiceCollectionContainerBuilderExtensions.BuildServiceProvider(new Microsoft.Extensions.DependencyInjection.ServiceCollection());
        // An empty service provider and a route list of this one route; the second lazy value
        // yields null.
        var tool = new ReadResourceTool(services, new(() => ListModule.OfSeq([route])), new(() => null));

        var read = Data(await tool.ReadResourceAsync(new ReadResourceMcpData.Request("mcp://tools/guide/find_symbols"), default));
        // Reading the templated URI calls the resource method with the section from the URI, so
        // the text matches a direct call.
        Assert.Equal(new ToolGuideSectionResource().GetToolGuideSection("find_symbols"), read.Text);
        Assert.IsNotType<McpData.Result<ReadResourceMcpData.ReadResourceResult>.Success>(
            await tool.ReadResourceAsync(new ReadResourceMcpData.Request("mcp://nowhere"), default), exactMatch: false);
    }
}
