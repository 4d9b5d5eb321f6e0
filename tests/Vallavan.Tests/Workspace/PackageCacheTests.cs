using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BusinessCentral.StandIn;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace Vallavan.Tests.Workspace;

/// <summary>Reading .app symbol packages (NAVX header, then a zip) and extracting them into a package cache folder.</summary>
public class PackageCacheTests
{
    private static readonly Extension Base = new(Guid.NewGuid(), "Contoso", "Base", new Version(1, 2, 3, 4));

    private static FSharpFunc<T, FSharpAsync<Unit>> Ignore<T>() =>
        FuncConvert.FromFunc<T, FSharpAsync<Unit>>(_ => FSharpAsync.AwaitTask(Task.CompletedTask));

    private static Task<T> Run<T>(FSharpAsync<T> computation) => FSharpAsync.StartAsTask(computation, null, null);

    [Fact]
    public async Task A_package_is_recognised_and_its_manifest_read()
    {
        var package = StandInServer.BuildPackage(Base);

        Assert.True((await Package.analysePackageFormatAsync(new MemoryStream(package))).IsNavx);
        var result = await Run(Package.extractPackageManifestFromStreamAsync(new MemoryStream(package), Ignore<PackageProcessingStatus>()));

        Assert.False(result.IsError, result.IsError ? result.ErrorValue.ToString() : "");
        var module = result.ResultValue.Item1;
        Assert.Equal((Base.Id, "Base", "Contoso", "1.2.3.4"), (module.Id, module.Name, module.Publisher, module.Version));
    }

    [Fact]
    public async Task A_package_is_extracted_into_the_cache_folder()
    {
        var dir = Directory.CreateTempSubdirectory("vallavan-cache-");
        try
        {
            var provider = PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(dir.FullName), Serilog.Core.Logger.None, Vallavan.Basis.AccessControl.All, null, null, null, null, null));
            var target = FilePath.New("Contoso_Base_1.2.3.4");

            await Run(PackageCache.extractPackageStreamAsync(new MemoryStream(StandInServer.BuildPackage(Base)), provider, target, Ignore<PackageCacheProcessingStatus>(), Serilog.Core.Logger.None));

            var files = Directory.GetFiles(Path.Combine(dir.FullName, target.Name), "*", SearchOption.AllDirectories).Select(Path.GetFileName).ToArray();
            Assert.Contains("NavxManifest.xml", files);
        }
        finally
        {
            dir.Delete(true);
        }
    }

    [Fact]
    public async Task A_damaged_package_is_refused()
    {
        var package = StandInServer.BuildPackage(Base);
        var damaged = package.Take(package.Length / 2).ToArray();

        var result = await Run(Package.extractPackageManifestFromStreamAsync(new MemoryStream(damaged), Ignore<PackageProcessingStatus>()));

        Assert.True(result.IsError);
    }
    [Fact]
    public async Task The_package_cache_agent_adds_a_package_and_commits_it()
    {
        string file = Path.Combine(Directory.CreateTempSubdirectory("vallavan-app-").FullName, "Contoso_Base_1.2.3.4.app");
        File.WriteAllBytes(file, StandInServer.BuildPackage(Base));
        await using var helper = TempPackageCacheHelper.FromTempDirectory(Serilog.Core.Logger.None, null);
        helper.AccessControl.Grant(Vallavan.Basis.AccessControl.All);
        await Run(helper.Agent.StartAsync());

        var agent = await Run(helper.Agent.GetOrAddAsync(new PhysicalFileAccessor(FilePath.New(file), Vallavan.Basis.AccessControlToken.ReadAccessTo(file)), null, null)).WaitAsync(TimeSpan.FromSeconds(60));
        var commit = await ((IProcessAgent<PackageCommit>)agent).Completion.WaitAsync(TimeSpan.FromSeconds(60));

        Assert.NotNull(commit);
        Assert.Equal(Base.Id, agent.Module.Id);
        Assert.Same(agent, helper.Agent.TryGetPackage(agent.LocalPath).Value);
    }
}
