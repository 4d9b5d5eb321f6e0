/*
 * Writes a one-app workspace to a temporary folder and loads it into a WorkspaceSymbolIndex. It
 * then checks what the loader derived from the files: the module name from app.json, the object
 * count, the table's id, primary key and fields, and the codeunit's procedure. It follows the
 * codeunit's Record variable through the object graph to the table's symbol, and reads the
 * codeunit's body back from disk through the index. The folder is deleted in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace Vallavan.Tests.Index;

public class WorkspaceLoaderTests
{
    [Fact]
    public async Task LoadingAFolderIndexesItsModuleAndObjects()
    {
        string root = Directory.CreateTempSubdirectory("load-").FullName;
        try
        {
            // The app sits in a folder of the workspace, as in a multi-app repository.
            string app = Directory.CreateDirectory(Path.Combine(root, "Hello")).FullName;
            // The module name checked at 320 comes from the "name" entry in this file.
            File.WriteAllText(Path.Combine(app, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            // One file declares two objects, and the codeunit's Greeting variable of type Record
            // Greeting is what creates the graph edge checked at 331.
            File.WriteAllText(Path.Combine(app, "Hello.al"), """
                table 50100 Greeting
                {
                    fields
                    {
                        field(1; Code; Code[20]) { }
                        field(2; Text; Text[100]) { }
                    }
                    keys
                    {
                        key(PK; Code) { }
                    }
                }

                codeunit 50100 Greeter
                {
                    var
                        Greeting: Record Greeting;

                    procedure Greet(Name: Text): Text
                    begin
                        exit('Hello ' + Name);
                    end;
                }
                """);

            WorkspaceSymbolIndex index = await Vallavan.Tests.Semantics.FindUsagesTests.LoadAsync(root);
            Assert.Equal("Hello", Assert.Single(index.AllModules).Name);
            Assert.Equal(2, index.ObjectCount);
            // ObjectSymbols holds int symbols, and index.Object turns each one into its node.
            ObjectSymbolIndexNode table = index.ObjectSymbols.Select(index.Object).Single(o => o.ObjectType == ObjectType.Table);
            Assert.Equal(50100, table.Id.Item);
            // The primary key fields come from the key PK, which lists only Code.
            Assert.Equal(new[] { "Code" }, table.Data.PrimaryKeyFields.ToArray());
            Assert.True(table.HasField("Text"));
            ObjectSymbolIndexNode codeunit = index.ObjectSymbols.Select(index.Object).Single(o => o.ObjectType == ObjectType.Codeunit);
            Assert.Equal("Greeter", codeunit.Name);
            Assert.Single(codeunit.Procedures, p => p.Identifier.Name == "Greet");

            // The codeunit's variable of the table resolves to the table's symbol in the object graph.
            Assert.Contains(index.Data.ObjectGraph.UsingsAsNodes(codeunit.Symbol, null),
                node => node is ObjectGraphNode.Symbolic symbolic && symbolic.Item == table.Symbol);

            // The object's body is read back from its file through the index.
            ModuleItem<AlObject> body = await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(index, codeunit.Symbol), null, null);
            Assert.Equal(ObjectType.Codeunit, body.Item.ObjectType);
            Assert.Equal("Greeter", body.Item.Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
