// Stand-in for the vendor site (002 VallavanSite/SiteEnvironment) on loopback. It answers the
// requests the program sends there, in the shapes the program reads:
//   POST /api/telemetry/create, /api/integration/telemetry/create   telemetry collection (JSON with "events")
//   POST /feedback/post.cshtml                                        feedback (XML) -> <response status="ok"/>
//   POST /api/license/check                                           licence heartbeat -> always "blacklisted"
//   POST /api/license/trial-request/create (and /api/integration/...) trial request -> always refused
//   GET  .../ProductVersion.xml                                       version document of the published release
//   HEAD /                                                            connectivity check
// It listens on 127.0.0.1 only, by default on the development site's ports (8000 site, 6001
// integration service, 22988 licence service); every port answers every path. It never accepts a
// licence: the check and the trial request always refuse.
using System.Net;
using System.Text.Json;
using System.Xml.Linq;

namespace VallavanSiteStandIn;

public static class SiteStandIn
{
    /// <summary>The development site's ports: site, integration service, licence service.</summary>
    public static readonly int[] DevelopmentPorts = { 8000, 6001, 22988 };

    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// Options: --ports 8000,6001,22988 (0 picks a free port), --release 1.0.0 (the published
    /// stable version), --preview 1.1.0 (a published preview, none by default).
    /// </summary>
    public static WebApplication Build(string[] args)
    {
        string option(string name, string fallback)
        {
            var i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
        }
        var ports = option("--ports", string.Join(",", DevelopmentPorts)).Split(',').Select(int.Parse).ToArray();
        var release = Version.Parse(option("--release", "1.0.0"));
        var previewText = option("--preview", "");
        var preview = previewText == "" ? null : Version.Parse(previewText);
        var published = DateTime.Today;

        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.WebHost.ConfigureKestrel(kestrel =>
        {
            foreach (var port in ports)
                kestrel.Listen(IPAddress.Loopback, port);
        });
        var app = builder.Build();
        var log = app.Logger;

        app.MapMethods("/", new[] { "GET", "HEAD" }, () => Results.Text("Vallavan site stand-in\n"));

        IResult telemetry(JsonDocument body)
        {
            if (body.RootElement.ValueKind != JsonValueKind.Object
                || !body.RootElement.TryGetProperty("events", out var events) || events.ValueKind != JsonValueKind.Array)
                return Results.BadRequest();
            log.LogInformation("Telemetry collection {Id}: {Count} events", body.RootElement.TryGetProperty("id", out var id) ? id.ToString() : "", events.GetArrayLength());
            return Results.NoContent();
        }
        app.MapPost("/api/telemetry/create", async (HttpRequest request) => await withJson(request, telemetry));
        app.MapPost("/api/integration/telemetry/create", async (HttpRequest request) => await withJson(request, telemetry));

        app.MapPost("/feedback/post.cshtml", async (HttpRequest request) =>
        {
            var text = await new StreamReader(request.Body).ReadToEndAsync();
            try
            {
                var feedback = XDocument.Parse(text);
                log.LogInformation("Feedback <{Root}> of {Length} characters", feedback.Root.Name, text.Length);
                return Results.Text(new XElement("response", new XAttribute("status", "ok"), new XAttribute("message", "Thank you for your feedback.")).ToString(), "application/xml");
            }
            catch (System.Xml.XmlException e)
            {
                return Results.Text(new XElement("response", new XAttribute("status", "error"), new XAttribute("message", e.Message)).ToString(), "application/xml", statusCode: 400);
            }
        });

        app.MapPost("/api/license/check", async (HttpRequest request) => await withJson(request, body =>
        {
            var hash = body.RootElement.ValueKind == JsonValueKind.Object && body.RootElement.TryGetProperty("licenseHash", out var h) ? h.GetString() : null;
            if (string.IsNullOrEmpty(hash))
                return Results.BadRequest(new { error = "licenseHash is missing" });
            log.LogInformation("License check for {Hash}: refused", hash);
            return Results.Json(new { status = "blacklisted", message = "This licence is not valid." });
        }));

        IResult trial(JsonDocument body)
        {
            log.LogInformation("Trial request: refused");
            return Results.Json(new { rejectReason = 3 });
        }
        app.MapPost("/api/license/trial-request/create", async (HttpRequest request) => await withJson(request, trial));
        app.MapPost("/api/integration/license/trial-request/create", async (HttpRequest request) => await withJson(request, trial));

        app.MapGet("/{**path}", (HttpRequest request, string path) =>
        {
            if (!path.EndsWith("ProductVersion.xml", StringComparison.OrdinalIgnoreCase))
                return Results.NotFound();
            var site = $"{request.Scheme}://{request.Host}/";
            XElement describe(string name, Version version) => new(name,
                new XElement("Version", version),
                new XElement("ReleaseDate", published.ToString("yyyy-MM-dd")),
                new XElement("DownloadLink", site + "PrismForAL/Download"),
                new XElement("ReleaseNotesLink", site + "PrismForAL/ReleaseNotes/"));
            var document = describe("ProductVersion", release);
            if (preview != null)
                document.Add(describe("Preview", preview));
            return Results.Text(document.ToString(), "application/xml");
        });

        return app;
    }

    static async Task<IResult> withJson(HttpRequest request, Func<JsonDocument, IResult> answer)
    {
        try
        {
            using var body = await JsonDocument.ParseAsync(request.Body);
            return answer(body);
        }
        catch (JsonException e)
        {
            return Results.BadRequest(new { error = e.Message });
        }
    }
}
