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
    [Fact]
    public async Task FolderWithAppJsonAndAlFileIsDiscoveredAsTheApplicationModule()
    {
        string root = Directory.CreateTempSubdirectory("discover-").FullName;
        try
        {
            File.WriteAllText(Path.Combine(root, "app.json"),
                """{ "id": "11111111-2222-3333-4444-555555555555", "name": "Hello", "publisher": "Me", "version": "1.2.3.4" }""");
            File.WriteAllText(Path.Combine(root, "Hello.al"), "codeunit 50100 Hello { }");

            var source = WorkspaceSourceRef.FromFilePath(root).ResultValue;
            IFileProvider provider = await FSharpAsync.StartAsTask(source.CreateFileProviderAsync(Serilog.Core.Logger.None, null, null, null), null, null);
            var options = new WorkspaceDiscoveryOptions(
                FSharpOption<WorkspaceSourceRef>.Some(source), provider, null, PackageResolutionDepth.WorkspaceOnly, false,
                FuncConvert.FromFunc<FilePath, FSharpList<PackageCachePathResolution>>(_ => FSharpList<PackageCachePathResolution>.Empty),
                Serilog.Core.Logger.None, null, ModuleFormats.All);

            DiscoveryResult result = await FSharpAsync.StartAsTask(WorkspaceDiscoverer.discoverAsync(options, null, new Progress<LoadProgress>()), null, null);

            var module = Assert.IsType<WorkspaceDiscovery.WorkspaceModule>(Assert.Single(result.Discoveries, d => d.IsWorkspaceModule));
            Assert.Equal("app.json", module.Item1.LastName.ToString());
            Assert.True(module.Item5.IsOk);
            Assert.Equal("Hello", module.Item5.ResultValue.Name);
            Assert.Equal(new Guid("11111111-2222-3333-4444-555555555555"), module.Item5.ResultValue.Id);
            var application = result.Resolution.RequiredModules[ModuleRef.NewModuleId(new Guid("11111111-2222-3333-4444-555555555555"))];
            Assert.True(application.Resolution.IsSome);
            Assert.Equal(new Version(1, 2, 3, 4), application.Resolution.Item.Version);
        }
        finally
        {
            Directory.Delete(root, true);
        }
    }
}
