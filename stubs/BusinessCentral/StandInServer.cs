// Stand-in for a Business Central service: answers, on 127.0.0.1 only, the requests that the Business
// Central client (part 007) sends. The automation API lists one company and its installed extensions;
// the development endpoint answers "metadata/" and builds the requested extension's symbol package
// (".app": a 40-byte NAVX header, then a zip with NavxManifest.xml and SymbolReference.json) from the
// request. Every request needs the configured Basic credentials.
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessCentral.StandIn;

/// <summary>An installed extension of the stand-in's company.</summary>
public sealed record Extension(Guid Id, string Publisher, string Name, Version Version);

public sealed class StandInOptions
{
    /// <summary>Port on 127.0.0.1; 0 picks a free one.</summary>
    public int Port { get; set; }
    public string Instance { get; set; } = "BC";
    public string UserName { get; set; } = "admin";
    public string Password { get; set; } = "";
    public Guid CompanyId { get; set; } = Guid.NewGuid();
    public string CompanyName { get; set; } = "CRONUS";
    public List<Extension> Extensions { get; } = new();
}

public sealed class StandInServer : IAsyncDisposable
{
    /// <summary>The platform symbols ("System" by Microsoft), which every service serves.</summary>
    public static readonly Guid SystemAppId = new("8874ed3a-0643-4247-9ced-7a7002f7135d");

    private readonly WebApplication app;

    private StandInServer(WebApplication app, Uri address)
    {
        this.app = app;
        Address = address;
    }

    /// <summary>The server's root, e.g. http://127.0.0.1:7048/.</summary>
    public Uri Address { get; }

    /// <summary>Signalled when the server begins to stop, as on Ctrl+C or SIGTERM.</summary>
    public CancellationToken Stopping => app.Lifetime.ApplicationStopping;

    public static async Task<StandInServer> StartAsync(StandInOptions options)
    {
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseKestrel(k => k.Listen(IPAddress.Loopback, options.Port));
        var app = builder.Build();
        app.Use(async (context, next) =>
        {
            if (!IsAuthorized(context.Request, options))
            {
                context.Response.StatusCode = StatusCodes.Status401Unauthorized;
                context.Response.Headers.WWWAuthenticate = "Basic realm=\"" + options.Instance + "\"";
                return;
            }
            await next();
        });

        string api = "/" + options.Instance + "/api/microsoft/automation/v2.0/";
        string dev = "/" + options.Instance + "/dev/";
        // Only the one configured company is listed here, while a real Business Central service
        // lists every company it holds.
        app.MapGet(api + "companies/", () => Results.Json(new { value = new[] { new { id = options.CompanyId, name = options.CompanyName } } }));
        app.MapGet(api + "companies({company})/extensions/", (string company) =>
            Guid.TryParse(company, out var id) && id == options.CompanyId
                ? Results.Json(new { value = options.Extensions.Select(ToODataExtension) })
                : Results.NotFound());
        app.MapGet(dev + "metadata/", () => Results.Json(new { instance = options.Instance, company = options.CompanyName }));
        app.MapGet(dev + "packages/", (string appId, string appName, string publisher) =>
        {
            var extension = FindExtension(options, appId, appName, publisher);
            if (extension is null)
            {
                return Results.NotFound();
            }
            string fileName = extension.Publisher + "_" + extension.Name + "_" + extension.Version + ".app";
            return Results.File(BuildPackage(extension), "application/octet-stream", fileName);
        });

        await app.StartAsync();
        var bound = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()!.Addresses.First();
        return new StandInServer(app, new Uri(bound.EndsWith('/') ? bound : bound + "/"));
    }

    public async ValueTask DisposeAsync()
    {
        await app.StopAsync();
        await app.DisposeAsync();
    }

    private static bool IsAuthorized(HttpRequest request, StandInOptions options)
    {
        string header = request.Headers.Authorization.ToString();
        if (!header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        string decoded;
        try
        {
            decoded = Encoding.ASCII.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
        }
        catch (FormatException)
        {
            return false;
        }
        return decoded == options.UserName + ":" + options.Password;
    }

    private static object ToODataExtension(Extension e) => new
    {
        packageId = e.Id,
        id = e.Id,
        displayName = e.Name,
        publisher = e.Publisher,
        versionMajor = e.Version.Major,
        versionMinor = e.Version.Minor,
        versionBuild = Math.Max(e.Version.Build, 0),
        versionRevision = Math.Max(e.Version.Revision, 0),
        isInstalled = true,
        publishedAs = "Global",
    };

    /// <summary>
    /// The extension the request asks for: one of the company's by id, or the platform symbols.
    /// </summary>
    private static Extension? FindExtension(StandInOptions options, string appId, string appName, string publisher)
    {
        if (!Guid.TryParse(appId, out var id))
        {
            return null;
        }
        var installed = options.Extensions.FirstOrDefault(e => e.Id == id);
        if (installed is not null)
        {
            return installed;
        }
        return id == SystemAppId ? new Extension(id, publisher, appName, new Version(1, 0, 0, 0)) : null;
    }

    /// <summary>
    /// A symbol package for the extension: the NAVX header (magic, header size, version, the app id,
    /// the zip's length, magic again), then the zip.
    /// </summary>
    public static byte[] BuildPackage(Extension extension)
    {
        var zip = new MemoryStream();
        using (var archive = new ZipArchive(zip, ZipArchiveMode.Create, leaveOpen: true))
        {
            XNamespace ns = "http://schemas.microsoft.com/navx/2015/manifest";
            var manifest = new XDocument(new XElement(ns + "Package",
                new XElement(ns + "App",
                    new XAttribute("Id", extension.Id),
                    new XAttribute("Name", extension.Name),
                    new XAttribute("Publisher", extension.Publisher),
                    new XAttribute("Version", extension.Version.ToString())),
                new XElement(ns + "Dependencies")));
            using (var writer = new StreamWriter(archive.CreateEntry("NavxManifest.xml").Open(), new UTF8Encoding(false)))
            {
                writer.Write(manifest.ToString());
            }
            using (var writer = new StreamWriter(archive.CreateEntry("SymbolReference.json").Open(), new UTF8Encoding(false)))
            {
                // The manifest lists no dependencies, and this symbol reference has no namespaces,
                // so the package declares no objects at all. A real service's symbol package
                // carries the extension's actual symbols.
                writer.Write(JsonSerializer.Serialize(new
                {
                    AppId = extension.Id,
                    Name = extension.Name,
                    Publisher = extension.Publisher,
                    Version = extension.Version.ToString(),
                    Namespaces = Array.Empty<object>(),
                }));
            }
        }
        var package = new MemoryStream();
        var header = new BinaryWriter(package);
        header.Write(Encoding.ASCII.GetBytes("NAVX"));
        header.Write(40u);
        header.Write(2u);
        header.Write(extension.Id.ToByteArray());
        header.Write((ulong)zip.Length);
        header.Write(Encoding.ASCII.GetBytes("NAVX"));
        zip.Position = 0;
        zip.CopyTo(package);
        return package.ToArray();
    }
}
