using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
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
            File.WriteAllText(Path.Combine(app, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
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

            var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
            IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
            var discoveryOptions = new WorkspaceDiscoveryOptions(
                FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
                FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
                Serilog.Core.Logger.None, null, ModuleFormats.All);
            var parser = FuncConvert.FromFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>(
                input => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, input.Item1, input.Item2, input.Item3));
            var options = new WorkspaceLoadOptions(discoveryOptions, null, parser, null, null, null, null, Serilog.Core.Logger.None, null, null);

            WorkspaceLoadResult result = await FSharpAsync.StartAsTask(
                WorkspaceLoader.loadAsync(options, new Progress<LoadProgress>(), default), null, null);

            WorkspaceSymbolIndex index = result.Index;
            Assert.Equal("Hello", Assert.Single(index.AllModules).Name);
            Assert.Equal(2, index.ObjectCount);
            ObjectSymbolIndexNode table = index.ObjectSymbols.Select(index.Object).Single(o => o.ObjectType == ObjectType.Table);
            Assert.Equal(50100, table.Id.Item);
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

    [Fact]
    public async Task StartupContextLoadsTheWorkspaceAndCompletesWithTheIndex()
    {
        string root = Directory.CreateTempSubdirectory("startup-").FullName;
        try
        {
            // The app is the workspace folder itself.
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.0.0.0" }""");
            File.WriteAllText(Path.Combine(root, "Hello.al"), "codeunit 50100 Hello { }");
            var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
            IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
            var options = new WorkspaceStartupAgentOptions(provider, source, PackageResolutionDepth.WorkspaceOnly, false,
                FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
                null, null, ModuleFormats.All, null, null, Synchronicity.Synchronous,
                FuncConvert.FromFunc<Tuple<SourceFileInfo, FSharpSet<PreprocessorSymbol>, FSharpList<CompilerDirective>>, ParsedCompilationUnitFile>(
                    input => CompilationUnitParsers.defaultParser(Serilog.Core.Logger.None, input.Item1, input.Item2, input.Item3)),
                Serilog.Core.Logger.None);
            await using var context = WorkspaceStartupContext.Create(options);

            await FSharpAsync.StartAsTask(context.StartAsync(), null, null);
            ResetRef<WorkspaceSymbolIndex> index = await context.Completion.WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Equal("Hello", index.Value.Object(Assert.Single(index.Value.ObjectSymbols)).Name);
            Assert.NotNull(context.Discovery);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
