using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.Tests.Workspace;

public class WorkspaceDiscoveryTests
{
    const string BaseId = "11111111-2222-3333-4444-555555555555", ExtId = "66666666-7777-8888-9999-000000000000";

    [Fact]
    public async Task ACodeWorkspaceFindsBothAppsAndResolvesTheDependencyOfOneOnTheOther()
    {
        string root = Directory.CreateTempSubdirectory("discover-").FullName;
        try
        {
            Directory.CreateDirectory(Path.Combine(root, "Base"));
            Directory.CreateDirectory(Path.Combine(root, "Ext"));
            File.WriteAllText(Path.Combine(root, "Base", "app.json"),
                $$"""{ "id": "{{BaseId}}", "name": "Base", "publisher": "Me", "version": "1.2.3.4" }""");
            File.WriteAllText(Path.Combine(root, "Base", "Hello.al"), "codeunit 50100 Hello { }");
            File.WriteAllText(Path.Combine(root, "Ext", "app.json"),
                $$"""{ "id": "{{ExtId}}", "name": "Ext", "publisher": "Me", "version": "2.0.0.0", "dependencies": [ { "id": "{{BaseId}}", "name": "Base", "publisher": "Me", "version": "1.0.0.0" } ] }""");
            File.WriteAllText(Path.Combine(root, "All.code-workspace"), """{ "folders": [ { "path": "Base" }, { "path": "Ext" } ] }""");

            var source = WorkspaceSourceRef.FromFilePath(Path.Combine(root, "All.code-workspace")).ResultValue;
            IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
            var options = new WorkspaceDiscoveryOptions(
                FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
                FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
                Serilog.Core.Logger.None, null, ModuleFormats.All);

            DiscoveryResult result = await FSharpAsync.StartAsTask(WorkspaceDiscoverer.discoverAsync(options, null, new Progress<LoadProgress>()), null, null);

            var names = result.Discoveries.OfType<WorkspaceDiscovery.WorkspaceModule>().Select(m => m.Item5.ResultValue.Name).OrderBy(n => n);
            Assert.Equal(new[] { "Base", "Ext" }, names);
            var baseStatus = result.Resolution.RequiredModules[ModuleRef.NewModuleId(new Guid(BaseId))];
            Assert.Equal(new Version(1, 2, 3, 4), baseStatus.Resolution.Item.Version);
            Assert.Contains("1.0.0.0", baseStatus.ToString());
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
