using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BusinessCentral.StandIn;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Prism.BcService;

namespace Vallavan.Tests.Workspace;

public class BcServiceDownloadTests
{
    private static (BcServiceInfo.ServiceInfo, BcServiceClient.Context) Connect(StandInServer server, string directory)
    {
        var endPoint = new BcServiceInfo.EndPointInfo(false, FSharpValueOption<ushort>.NewValueSome((ushort)server.Address.Port));
        var info = BcServiceInfo.ServiceInfo.NewOnPrem(new BcServiceInfo.OnPremServiceInfo(
            "127.0.0.1", "BC", null, BcCredentialManager.CredentialIdentifier.NewBasic("admin"), BcCredentialManager.AuthType.Basic, endPoint, endPoint, endPoint));
        var logger = Serilog.Core.Logger.None;
        var identities = new BcCredentialManager.IdentityManager(Provider(directory), logger);
        return (info, new BcServiceClient.Context(logger, new BcCredentialManager.CredentialManager(logger, identities)));
    }

    /// <summary>
    /// Each call builds a new file provider over one directory, with full access.
    /// </summary>
    private static IFileProvider Provider(string directory) =>
        PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(directory), Serilog.Core.Logger.None, AccessControl.All, null, null, null, null, null));

    private static BcServiceInfo.Credentials Basic(string password) =>
        BcServiceInfo.Credentials.NewBasicCredentials(new BcCredentialManager.BasicCredentials("admin", password));

    [Fact]
    public async Task Downloads_the_installed_extensions_as_packages_into_the_folder()
    {
        var options = new StandInOptions { Password = "secret" };
        var appId = Guid.NewGuid();
        options.Extensions.Add(new Extension(appId, "Contoso", "Base", new Version(1, 2, 3, 4)));
        // Disposal at the end of the test stops the server.
        await using var server = await StandInServer.StartAsync(options);
        var dir = Directory.CreateTempSubdirectory("vallavan-bc-");
        try
        {
            var (info, context) = Connect(server, dir.FullName);
            var packages = Path.Combine(dir.FullName, ".alpackages");
            Directory.CreateDirectory(packages);

            var extensions = await FSharpAsync.StartAsTask(context.DownloadSymbolFiles(info, Basic("secret"), Provider(packages), null), null, null);

            Assert.Contains(extensions, e => e.Id == appId && e.Publisher == "Contoso");
            // The file name begins with the publisher and the extension name, and the wildcard
            // covers the version part.
            var file = Assert.Single(Directory.GetFiles(packages, "Contoso_Base_*.app"));
            // The downloaded file must hold real package bytes, beginning with the four bytes
            // NAVX.
            Assert.Equal("NAVX"u8.ToArray(), File.ReadAllBytes(file).Take(4).ToArray());
        }
        finally
        {
            dir.Delete(true);
        }
    }

    [Fact]
    public async Task A_wrong_password_downloads_nothing()
    {
        var options = new StandInOptions { Password = "secret" };
        options.Extensions.Add(new Extension(Guid.NewGuid(), "Contoso", "Base", new Version(1, 0, 0, 0)));
        await using var server = await StandInServer.StartAsync(options);
        var dir = Directory.CreateTempSubdirectory("vallavan-bc-");
        try
        {
            var (info, context) = Connect(server, dir.FullName);
            var packages = Directory.CreateDirectory(Path.Combine(dir.FullName, ".alpackages")).FullName;

            // Any exception type passes; the test only requires that the call fails and writes no
            // file.
            await Assert.ThrowsAnyAsync<Exception>(() => FSharpAsync.StartAsTask(context.DownloadSymbolFiles(info, Basic("wrong"), Provider(packages), null), null, null));
            Assert.Empty(Directory.GetFiles(packages));
        }
        finally
        {
            dir.Delete(true);
        }
    }
}
