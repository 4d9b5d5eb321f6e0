/*
 * Writes a one-codeunit AL workspace and its app.json to a temp folder and loads it into a
 * WorkspaceSymbolIndex with the FindUsagesTests loader. It then runs the helper's F# Async
 * getPrismPathAsync as a Task, on the located object and a source offset. It also checks that
 * tryParsePrismPath(null) fails. Each test instance gets its own folder, and Dispose deletes it
 * recursively.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Tests.Mcp;

/// The shared tool helper on a workspace written to a temp folder: an offset inside a procedure's
/// name gives the procedure's Prism Path, a bad path gives the InvalidPath failure.
public sealed class PrismToolServiceHelperTests : IDisposable
{
    readonly string root = Directory.CreateTempSubdirectory("mcp-helper-").FullName;

    public void Dispose() => Directory.Delete(root, true);

    [Fact]
    public async Task Offset_in_a_procedure_name_gives_its_prism_path()
    {
        File.WriteAllText(Path.Join(root, "app.json"),
            """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
        const string code = "codeunit 50100 Greeter\n{\n    procedure Greet() begin end;\n}\n";
        File.WriteAllText(Path.Join(root, "Greeter.al"), code);

        WorkspaceSymbolIndex symbols = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);

        int greeter = Enumerable.Range(0, symbols.ObjectCount).First(s => symbols.Name(s) == "Greeter");
        // IndexOf("Greet(") skips the "Greeter" in the object header because of the parenthesis,
        // and +2 lands inside the name rather than at its start. The helper must therefore resolve
        // an interior offset to the enclosing procedure.
        var path = await FSharpAsync.StartAsTask(PrismToolServiceHelper.getPrismPathAsync(greeter, code.IndexOf("Greet(") + 2, symbols), null, null);

        Assert.True(path.IsOk);
        Assert.Matches("(?i)procedure.*Greet", path.ResultValue.ToUriString(false));
        Assert.IsType<McpData.Result<Vallavan.Syntax.PrismPath.PrismPath>.Failure>(PrismToolServiceHelper.tryParsePrismPath(null));
    }
}
