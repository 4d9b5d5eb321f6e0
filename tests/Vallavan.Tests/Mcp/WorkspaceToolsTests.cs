/*
 * Builds one small AL app on disk, loads it once into a WorkspaceSymbolIndex through a shared
 * fixture, and runs each workspace tool against that index. ToolsWorkspace writes app.json and two
 * source files in InitializeAsync, loads them, and deletes the folder in DisposeAsync. xUnit
 * creates the fixture once for the test class and passes it to the constructor, so every test
 * reads the same index and none may change it. Each test builds a tool around ws.Index, calls it
 * with an F# request record and unwraps the result through Ok before checking names, counts and
 * found lines. The overload fixtures in Greeter.al are matched by declaration order, so reordering
 * them shifts the expected calls.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// A two-namespace app written to a temp folder and loaded through the workspace loader: a table, its
/// extension, and a codeunit that uses the table and calls its own procedure.
public sealed class ToolsWorkspace : IAsyncLifetime
{
    /// <summary>
    /// Written into app.json and expected back as the module id by GetModule and by each resolved
    /// dependency, so all three uses must stay this one value.
    /// </summary>
    public static readonly Guid AppId = Guid.Parse("22222222-3333-4444-5555-666666666666");
    /// <summary>
    /// Created when the fixture is constructed, before InitializeAsync, under a unique name;
    /// DisposeAsync removes it together with everything written into it.
    /// </summary>
    public string Root { get; } = Directory.CreateTempSubdirectory("tools-ws-").FullName;
    /// <summary>
    /// Null until InitializeAsync has loaded the folder; the private setter keeps tests from
    /// replacing the shared index.
    /// </summary>
    public WorkspaceSymbolIndex Index { get; private set; }

    public async Task InitializeAsync()
    {
        // A $$ raw string treats single braces as text, so only the doubled-brace AppId is
        // interpolated; the name, publisher and version come back from ListModules and GetModule.
        File.WriteAllText(Path.Combine(Root, "app.json"),
            $$"""{ "id": "{{AppId}}", "name": "Hello", "publisher": "Me", "version": "1.2.0.0" }""");
        // A table and its extension in Demo.Greetings: Greeter reaches the table only through its
        // using clause, and FindExtensions must find GreetingExt starting from the table.
        File.WriteAllText(Path.Combine(Root, "Greeting.al"), """
            namespace Demo.Greetings;

            table 50100 Greeting
            {
                fields
                {
                    field(1; Code; Code[20]) { }
                }
            }

            tableextension 50101 GreetingExt extends Greeting
            {
                fields
                {
                    field(50100; Note; Text[50]) { }
                }
            }
            """);
        // Greeter and Visit share Demo.Service. Overloads are numbered from one in declaration
        // order: Tell's are Integer, Text, Code, Record Greeting and none; Estimate's are Record,
        // Decimal and Text; Stamp's are Date and Decimal; Mark's are Integer, Boolean and Text.
        // Each call here is placed to pick exactly one of them, and Visit.Chat adds a call from a
        // second object.
        File.WriteAllText(Path.Combine(Root, "Greeter.al"), """
            namespace Demo.Service;

            using Demo.Greetings;

            codeunit 50100 Greeter
            {
                procedure Greet(Name: Text): Text
                var
                    Rec: Record Greeting;
                    Visit: Record Visit;
                begin
                    exit('Hello ' + Name);
                end;

                procedure Run()
                begin
                    Greet('World');
                    Log('Ran');
                    Log('Ran', 2);
                end;

                procedure Log(Line: Text)
                begin
                end;

                procedure Log(Line: Text; Level: Integer)
                begin
                end;

                procedure Tell(Level: Integer) begin end;
                procedure Tell(Line: Text) begin end;
                procedure Tell(Code: Code[20]) begin end;
                procedure Tell(Greeting: Record Greeting) begin end;
                procedure Tell() begin end;

                procedure Chat()
                var
                    Line: Text[20];
                    Code: Code[10];
                    Numbered: Record 50100 temporary;
                    G: Record Greeting;
                begin
                    Tell(Line);
                    Tell(G.Note);
                    Tell(Code);
                    Tell(Numbered);
                    Tell;
                end;

                procedure Estimate(Greeting: Record Greeting) begin end;
                procedure Estimate(Hours: Decimal) begin end;
                procedure Estimate(Work: Text) begin end;

                procedure Quote()
                var
                    Qty: Integer;
                    Amt: Decimal;
                    CustNo: Code[20];
                    Hello: Label 'Hello';
                begin
                    Estimate('Brakes');
                    Estimate(2.5);
                    Estimate(Format(Qty));
                    Estimate(Amt * 2);
                    Estimate(Qty);
                    Estimate(CustNo);
                    Estimate(Hello);
                end;

                procedure Stamp(D: Date) begin end;
                procedure Stamp(Days: Decimal) begin end;
                procedure Mark(Value: Integer) begin end;
                procedure Mark(Value: Boolean) begin end;
                procedure Mark(Value: Text) begin end;

                procedure Plan()
                var
                    Qty: Integer;
                    Names: array[2] of Text;
                begin
                    Stamp(WorkDate() + 7);
                    Mark(Qty > 5);
                    Mark(Names[1]);
                end;
            }

            table 50101 Visit
            {
                fields
                {
                    field(1; "No."; Integer) { }
                    field(2; Remark; Text[30]) { }
                }

                procedure Chat()
                var
                    G: Codeunit Greeter;
                begin
                    G.Tell(Remark);
                end;
            }
            """);
        // Reuses the loader of the usage tests, so this index is built the same way theirs is.
        Index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(Root);
    }

    /// <summary>
    /// Runs once after every test of the class has finished.
    /// </summary>
    public Task DisposeAsync()
    {
        // The recursive delete removes app.json and both source files along with the folder.
        Directory.Delete(Root, true);
        return Task.CompletedTask;
    }
}

/// The static where-used and inventory tools answer from the loaded workspace (jobs C and E).
public sealed class WorkspaceToolsTests(ToolsWorkspace ws) : IClassFixture<ToolsWorkspace>
{
    /// <summary>
    /// Fails the test unless the F# Result is its Success case, then returns its data; exactMatch
    /// false accepts any type derived from the Success case.
    /// </summary>
    static T Ok<T>(McpData.Result<T> result) =>
        Assert.IsType<McpData.Result<T>.Success>(result, exactMatch: false).data;

    [Fact]
    public async Task ListModules_summarises_the_app()
    {
        var result = Ok(await new ListModulesTool(ws.Index).ListModulesAsync(new ListModulesMcpData.Request(null, FSharpOption<string>.Some("me"), null), default));

        var module = Assert.Single(result.Modules);
        // Four objects: the Greeting and Visit tables, the GreetingExt extension and the Greeter
        // codeunit, so an extension counts as an object.
        Assert.Equal(("Hello", "1.2.0.0", 4), (module.Name, module.Version, module.ObjectCount));
        Assert.Equal(1, result.Pagination.TotalCount);
    }

    [Fact]
    public async Task GetModule_returns_the_app_or_ModuleNotFound()
    {
        var tool = new GetModuleTool(ws.Index);
        // Found by the id written into app.json; the publisher comes from the same file.
        var detail = Ok(await tool.GetModuleAsync(new GetModuleMcpData.Request(ToolsWorkspace.AppId, null), default));
        Assert.Equal(("Hello", "Me", 4), (detail.Name, detail.Publisher, detail.ObjectCount));

        // A fresh Guid matches no loaded app, so the tool returns the Failure case carrying
        // ModuleNotFound instead of throwing.
        var missing = await tool.GetModuleAsync(new GetModuleMcpData.Request(Guid.NewGuid(), null), default);
        Assert.Equal(McpData.ErrorCode.ModuleNotFound, Assert.IsType<McpData.Result<GetModuleMcpData.ModuleDetail>.Failure>(missing, exactMatch: false).code);
    }

    [Fact]
    public async Task GetModuleGraph_writes_the_module_as_turtle()
    {
        // With neither request field set, the graph covers the one loaded module; the checks only
        // look for its id and for its name as a quoted literal.
        var rdf = Ok(await new GetModuleGraphTool(ws.Index).GetModuleGraphAsync(new GetModuleGraphMcpData.Request(null, null), default));

        var turtle = Assert.IsType<McpData.RdfOutput.turtle>(rdf).turtleData;
        Assert.Contains(ToolsWorkspace.AppId.ToString(), turtle);
        Assert.Contains("\"Hello\"", turtle);
    }

    [Fact]
    public async Task FindObjectDependencies_lists_the_record_variable_tables()
    {
        // The codeunit is addressed by a prism path of kind and name; Greet's record variables Rec
        // and Visit are what make its table dependencies.
        var result = Ok(await new FindObjectDependenciesTool(ws.Index).FindObjectDependenciesAsync(
            new ObjectDependencyMcpData.Request(Vallavan.Services.ModelContextProtocol.Data.McpObjectAddress.NewPrismPath("prism:codeunit/Greeter"), null, null, null, null), default));

        // Visit is in the codeunit's own namespace, Greeting in the one its using names.
        Assert.All(new[] { "Visit", "Greeting" }, name =>
        {
            // Greeting is named by several variables and parameters in Greeter, yet it must appear
            // exactly once, so dependencies are counted per object, not per use.
            var table = Assert.Single(result.Dependencies, d => d.ObjectName?.Value == name);
            Assert.Equal((true, McpObjectKind.Table, ToolsWorkspace.AppId), (table.Resolved, table.ObjectType, table.ModuleId.Value));
        });
    }

    [Fact]
    public async Task FindExtensions_finds_the_table_extension()
    {
        var result = Ok(await new FindExtensionsTool(ws.Index).FindExtensionsAsync(
            new ExtensionMcpData.Request(Vallavan.Services.ModelContextProtocol.Data.McpObjectAddress.NewPrismPath("prism:table/Greeting"), null, null, null), default));

        // Only GreetingExt extends Greeting, so the list has a single entry.
        Assert.Equal("GreetingExt", Assert.Single(result.Extensions).ObjectName);
    }

    [Fact]
    public async Task Namespaces_are_listed_and_their_dependency_found()
    {
        var listed = Ok(await new ListNamespacesTool(ws.Index).ListNamespacesAsync(new ListNamespacesMcpData.Request(null, null, null, null, null, null), default));
        // Contains rather than an exact list, since Demo.Service is listed as well.
        Assert.Contains("Demo.Greetings", listed.Namespaces.Select(n => n.Name));

        // Demo.Service's objects reference Visit in their own namespace and Greeting through using
        // Demo.Greetings; only the latter is another namespace, so it is the single dependency.
        var deps = Ok(await new FindNamespaceDependenciesTool(ws.Index).FindNamespaceDependenciesAsync(
            new NamespaceDependencyMcpData.Request("Demo.Service", null, null, null, null), default));
        Assert.Equal("Demo.Greetings", Assert.Single(deps.Dependencies).NamespaceName);
    }

    [Fact]
    public async Task FindReferences_finds_the_call_with_its_line()
    {
        // A path without an overload segment; Greet has one declaration, and its one call is in
        // Run.
        var request = new FindReferencesMcpData.Request("prism:codeunit/Greeter/procedure/Greet", null, null, null, null, null, null, null, null, null);
        var result = Ok(await new FindReferencesTool(ws.Index, Serilog.Core.Logger.None).FindReferencesAsync(request, default));

        // Results nest module, object, declaration and line; one entry at each level means the
        // only caller is one procedure in one object.
        var declaration = Assert.Single(Assert.Single(Assert.Single(result.Modules.Value).Objects).Declarations);
        Assert.Equal("Run", declaration.Name);
        var line = Assert.Single(declaration.Results);
        // Greet('World') is the seventeenth line of Greeter.al once the raw string strips its
        // indentation, so the reported number counts lines from zero.
        Assert.Equal(("Greet('World');", 16), (line.LineText, line.LineNo.Value));

        // A call of an overload is among that overload's references, not the first's.
        async Task<IEnumerable<string>> Calls(string overload, string procedure = "Log") =>
            Ok(await new FindReferencesTool(ws.Index, Serilog.Core.Logger.None).FindReferencesAsync(new FindReferencesMcpData.Request(
                "prism:codeunit/Greeter/procedure/" + procedure + "/overload/" + overload, null, null, null, null, null, null, null, null, null), default))
            .Modules.Value.SelectMany(m => m.Objects).SelectMany(o => o.Declarations).SelectMany(d => d.Results).Select(r => r.LineText);
        // Log's second declaration takes two parameters, so only the two-argument call is among
        // its references.
        Assert.Equal(["Log('Ran', 2);"], await Calls("2"));
        Assert.Equal(["Log('Ran');"], await Calls("1"));
        // A Text[20] local, a table's field and a record's field fit Text, a Code[10] Code[20], a numbered
        // temporary record its table's record; a name without parentheses takes the overload without parameters.
        Assert.Empty(await Calls("1", "Tell"));
        // The calls come from both Greeter and the Visit table, so the texts are sorted before
        // comparing.
        Assert.Equal(["G.Tell(Remark);", "Tell(G.Note);", "Tell(Line);"], (await Calls("2", "Tell")).Order());
        Assert.Equal(["Tell(Code);"], await Calls("3", "Tell"));
        // Numbered is declared by the table number 50100, which is Greeting's, and as temporary;
        // it still matches the Record Greeting overload.
        Assert.Equal(["Tell(Numbered);"], await Calls("4", "Tell"));
        // Tell written without parentheses is a call with no arguments and matches the fifth,
        // parameterless overload.
        Assert.Equal(["Tell;"], await Calls("5", "Tell"));
        // A literal, Format's result and an arithmetic expression take the overload of their type, an Integer
        // Decimal's, a Code and a Label Text's (AL's implicit conversions); none takes the first, a record's.
        Assert.Empty(await Calls("1", "Estimate"));
        // The Integer Qty joins the decimal literal and Amt * 2 on Decimal, because Integer
        // converts to Decimal.
        Assert.Equal(["Estimate(2.5);", "Estimate(Amt * 2);", "Estimate(Qty);"], (await Calls("2", "Estimate")).Order());
        // Text gathers a string literal, a Code variable, Format's result and a Label.
        Assert.Equal(["Estimate('Brakes');", "Estimate(CustNo);", "Estimate(Format(Qty));", "Estimate(Hello);"], (await Calls("3", "Estimate")).Order());
        // Arithmetic with an untyped operand (WorkDate()'s) is untyped and fits the first overload; a comparison is a Boolean, an array element of its element type.
        Assert.Equal(["Stamp(WorkDate() + 7);"], await Calls("1", "Stamp"));
        // Qty > 5 is a Boolean, so the Boolean overload wins over the Integer one even though Qty
        // is an Integer.
        Assert.Equal(["Mark(Qty > 5);"], await Calls("2", "Mark"));
        // Names[1] takes Text, the element type of array[2] of Text.
        Assert.Equal(["Mark(Names[1]);"], await Calls("3", "Mark"));

        // An object-level path finds a procedure's variable of the table type: the declaration is
        // itself the site, with no code line.
        var table = new FindReferencesMcpData.Request("prism:table/Visit", null, null, null, null, null, null, null, null, null);
        // The object path of Visit finds Greet's variable Visit: Record Visit; the declaration is
        // named after the variable, which here shares the table's name.
        var variable = Assert.Single(Assert.Single(Assert.Single(Ok(await new FindReferencesTool(ws.Index, Serilog.Core.Logger.None).FindReferencesAsync(table, default)).Modules.Value).Objects).Declarations);
        // IsResult marks the declaration itself as the site, which is why it carries no code
        // lines.
        Assert.Equal(("Visit", true), (variable.Name, variable.IsResult));
        Assert.Empty(variable.Results);
    }
}
