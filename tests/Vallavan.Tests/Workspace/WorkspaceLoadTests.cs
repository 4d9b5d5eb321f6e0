using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Index.Symbol;
using Vallavan.PrismCmd;
using Vallavan.Workspace;

namespace Vallavan.Tests.Workspace;

/// <summary>Workspaces loaded as the program loads them (Report.loadSymbolsAsync).</summary>
public class WorkspaceLoadTests
{
    static async Task<WorkspaceSymbolIndex> LoadAsync(string workspace, string root)
    {
        var loaded = await FSharpAsync.StartAsTask(Report.loadSymbolsAsync(WorkspaceSourceRef.FromFilePath(workspace).ResultValue,
            Serilog.Core.Logger.None, false, FSharpOption<FilePath>.Some(FilePath.Of(Path.Join(root, ".cache")))), null, null);
        await FSharpAsync.StartAsTask(loaded.PackageCache.Agent.StopAsync(), null, null);
        return loaded.SymbolIndex;
    }

    static void WriteApp(string folder, string id, string name)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "app.json"), $$"""{ "id": "{{id}}", "name": "{{name}}", "publisher": "Me", "version": "1.0.0.0" }""");
        File.WriteAllText(Path.Combine(folder, name + ".al"), $"codeunit {50100 + name.Length} {name} {{ }}");
    }

    [Fact]
    public async Task ACodeWorkspaceWithAnAbsoluteFolderAndAFolderOfSeveralNamesFindsTheirObjects()
    {
        string root = Directory.CreateTempSubdirectory("load-").FullName;
        try
        {
            string core = Path.Combine(root, "elsewhere", "Core");
            WriteApp(core, "11111111-0000-0000-0000-000000000001", "Core");
            WriteApp(Path.Combine(root, "ws", "apps", "base"), "11111111-0000-0000-0000-000000000002", "Base");
            string workspace = Path.Combine(root, "ws", "All.code-workspace");
            File.WriteAllText(workspace, $$"""{ "folders": [ { "path": "{{core}}" }, { "path": "apps/base" } ] }""");

            WorkspaceSymbolIndex index = await LoadAsync(workspace, root);

            Assert.Equal(new[] { "Base", "Core" }, index.ObjectSymbols.Select(s => index.Object(s).Name).OrderBy(n => n));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task AFolderHoldingOnlyAPackageFindsThePackagesObjects()
    {
        string root = Directory.CreateTempSubdirectory("load-").FullName;
        try
        {
            // A symbol package: the NAVX header (magic, header size, version, app id, zip length, magic), then the zip.
            var id = Guid.NewGuid();
            var zip = new MemoryStream();
            using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            {
                using (var writer = new StreamWriter(archive.CreateEntry("NavxManifest.xml").Open()))
                    writer.Write($"""<Package xmlns="http://schemas.microsoft.com/navx/2015/manifest"><App Id="{id}" Name="Library" Publisher="Me" Version="1.0.0.0" /><Dependencies /></Package>""");
                using (var writer = new StreamWriter(archive.CreateEntry("SymbolReference.json").Open()))
                    writer.Write($$"""{ "AppId": "{{id}}", "Name": "Library", "Publisher": "Me", "Version": "1.0.0.0", "Tables": [ { "Id": 50100, "Name": "Book", "Fields": [ { "Id": 1, "Name": "No.", "TypeDefinition": { "Name": "Code[20]" } } ] } ] }""");
            }
            using (var package = new BinaryWriter(File.Create(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "ws", ".alpackages")).FullName, "Me_Library_1.0.0.0.app"))))
            {
                package.Write(Encoding.ASCII.GetBytes("NAVX"));
                package.Write(40u);
                package.Write(2u);
                package.Write(id.ToByteArray());
                package.Write((ulong)zip.Length);
                package.Write(Encoding.ASCII.GetBytes("NAVX"));
                package.Write(zip.ToArray());
            }

            WorkspaceSymbolIndex index = await LoadAsync(Path.Combine(root, "ws"), root);

            int book = Assert.Single(index.ObjectSymbols, s => index.Object(s).Name == "Book");
            Assert.Equal(id, index.ModuleId(book));
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }

    [Fact]
    public async Task AnAppJsonWithANullFlagStillFindsItsObjects()
    {
        string root = Directory.CreateTempSubdirectory("load-").FullName;
        try
        {
            string app = Path.Combine(root, "ws");
            WriteApp(app, "11111111-0000-0000-0000-000000000003", "Core");
            // A flag left empty (JSON null) rather than set to true or false.
            File.WriteAllText(Path.Combine(app, "app.json"), """{ "id": "11111111-0000-0000-0000-000000000003", "name": "Core", "publisher": "Me", "version": "1.0.0.0", "showMyCode": null }""");

            WorkspaceSymbolIndex index = await LoadAsync(app, root);

            Assert.Equal("Core", index.Object(Assert.Single(index.ObjectSymbols)).Name);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
