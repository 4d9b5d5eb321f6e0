/*
 * Fetches a product version XML document from a version service and turns it into a status.
 * CheckAsync downloads the text through DownloadAsync, parses it and passes it to Check. Check
 * reads the required stable release, the optional Preview and Notice elements, and evaluates the
 * release state. Every failure, from network errors to missing elements, is returned as a
 * CheckError status and never thrown. Optional elements that are malformed are logged as warnings
 * and dropped without failing the check.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.FSharp.Core;
using Publishing;
using Serilog;
using Vallavan.Basis;

namespace Vallavan.License;

[Serializable]
[Sealed]
public sealed partial class ProductVersionClient
{
    internal ILogger logger;

    public ProductVersionClient(ILogger logger) => this.logger = logger;

    /// <summary>The version document, relative to the version service address.</summary>
    public const string VersionCheckUri = "ProductVersion.xml";

    /// <summary>Seconds one download may take.</summary>
    public const double Timeout = 30;

    /// <summary>
    /// The token is an F# option. The default null means None, so only the 30-second timeout bounds
    /// the download.
    /// </summary>
    public async Task<ProductVersionStatus> CheckAsync(Uri service, Microsoft.FSharp.Core.FSharpOption<CancellationToken> cancellationToken = default)
    {
        PrismHttpLogging.logTarget<ProductVersionClient>()
            .Information("Starting product version check with {Service}", service);

        try
        {
            // Parse errors from XDocument.Parse land in the catch below, together with the
            // IOException, OperationCanceledException or TimeoutException from DownloadAsync.
            return this.Check(XDocument.Parse(await this.DownloadAsync(service, cancellationToken)), service);
        }
        catch (Exception e)
        {
            return ProductVersionStatus.NewCheckError(e);
        }
    }

    public ProductVersionStatus Check(XDocument doc, Uri service)
    {
        try
        {
            this.logger.Debug("Started parsing product version XML document");

            // The stable fields are required. A missing element makes Element return null, so
            // reading Value throws, and a bad version or date throws from Parse; each case ends in
            // CheckError.
            var latest = new ProductStatus(
                new PublishedRelease(
                    Version.Parse(doc.Root.Element(XName.Get("Version")).Value),
                    DateTime.Parse(doc.Root.Element(XName.Get("ReleaseDate")).Value),
                    doc.Root.Element(XName.Get("DownloadLink")).Value,
                    doc.Root.Element(XName.Get("ReleaseNotesLink")).Value
                ),
                this.tryReadPreview(doc.Root),
                this.tryReadNotice(service, doc.Root)
            );

            // Compares the version of the assembly that defines PrismEnv with the latest stable
            // and preview releases for the configured channel.
            var state = ReleaseStateLogic.evaluate(typeof(PrismEnv).Assembly.GetName().Version, PrismEnv.ReleaseChannel, latest.stable, latest.preview);

            this.logger.Debug("Completed parsing product version XML document");

            return ProductVersionStatus.NewChecked(latest, state);
        }
        catch (Exception e)
        {
            return ProductVersionStatus.NewCheckError(e);
        }
    }

    internal async Task<string> DownloadAsync(Uri serviceUri, Microsoft.FSharp.Core.FSharpOption<CancellationToken> cancellationToken = default)
    {
        // Without the trailing slash, string concatenation would merge the last path segment with
        // the file name: a path ending in /v would give /vProductVersion.xml instead of
        // /v/ProductVersion.xml.
        var service = serviceUri.AbsoluteUri.EnsureSuffix('/');

        var client = new HttpClient();

        client.DefaultRequestHeaders
            .Add("User-Agent", PrismHttpLogging.userAgent);

        var uri = new Uri(service + ProductVersionClient.VersionCheckUri);

        PrismHttpLogging.logTarget<ProductVersionClient>()
            .Debug("Downloading product version info with {UserAgent} from {Uri}", PrismHttpLogging.userAgent, uri);

        string response = null;
        // Disposed when the method returns, so the timeout spans the whole request.
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(ProductVersionClient.Timeout));
        // With a caller token, the linked source cancels on either that token or the timeout.
        // Without one, this is null and the timeout token is used alone.
        using var source = cancellationToken is not null ? CancellationTokenSource.CreateLinkedTokenSource(cancellationToken.Value, timeout.Token) : null;

        try
        {
            response = await client.GetStringAsync(uri, source?.Token ?? timeout.Token);
        }
        catch (HttpRequestException e)
        {
            // HTTP failures are rethrown as IOException, keeping the original as the inner
            // exception.
            throw new IOException($@"Downloading product version info from {uri} failed: {e.Message}", e);
        }
        catch (TaskCanceledException e) when (cancellationToken is not null && cancellationToken.Value.IsCancellationRequested)
        {
            // The filter reports cancellation only when the caller's own token is set, carrying
            // that token.
            throw new OperationCanceledException(@$"Downloading product version info from {uri} was cancelled", e, cancellationToken.Value);
        }
        catch (TaskCanceledException e)
        {
            // Any other cancellation comes from the timeout.
            throw new TimeoutException($@"Downloading product version info from {uri} timed out", e);
        }

        PrismHttpLogging.logTarget<ProductVersionClient>()
            .Debug("Downloaded product version info with {UserAgent} from {Uri}", PrismHttpLogging.userAgent, uri);

        return response;
    }

    internal FSharpOption<PublishedRelease> tryReadPreview(XElement root)
    {
        var element = root.Element(XName.Get("Preview"));
        if (element is null)
            return null;

        var download = HttpHelpers.GetChildText(element, "DownloadLink");
        var releaseNotes = HttpHelpers.GetChildText(element, "ReleaseNotesLink");
        Version version = null;
        var hasVersion = Version.TryParse(HttpHelpers.GetChildText(element, "Version"), out version);
        DateTime date = default;
        var hasDate = DateTime.TryParse(HttpHelpers.GetChildText(element, "ReleaseDate"), out date);
        // All four parts must be valid: a parsed version and date, and absolute download and
        // release notes addresses. Otherwise the whole Preview is dropped.
        if (hasVersion && hasDate && Uri.TryCreate(download, UriKind.Absolute, out var _) && Uri.TryCreate(releaseNotes, UriKind.Absolute, out _))
            return FSharpOption<PublishedRelease>.Some(new PublishedRelease(version, date, download, releaseNotes));
        {
            this.logger.Warning("Ignoring an incomplete or malformed Preview element in the version check: {Preview}", element);
            return null;
        }
    }

    internal FSharpOption<NoticeLink> tryReadNoticeLink(Uri service, XElement notice)
    {
        var link = this.childText(notice, "Link");
        var linkText = this.childText(notice, "LinkText");
        // Both texts empty means the notice has no link, and no warning is logged.
        if (link == "" && linkText == "")
            return null;

        // Keeps the link only with link text and an absolute address that IsSameHost accepts for
        // the service. Otherwise only the link is dropped and the notice still shows.
        if (Uri.TryCreate(link, UriKind.Absolute, out var uri) && HttpHelpers.IsSameHost(service, uri) && linkText is not "")
            return FSharpOption<NoticeLink>.Some(new NoticeLink(uri, linkText));

        {
            this.logger.Warning("Showing the site notice without its link, which needs link text and an http or https address on {Host}: {Notice}", service.Host, notice);
            return null;
        }
    }

    internal string childText(XElement element, string name) => HttpHelpers.GetChildText(element, name);

    internal FSharpOption<SiteNotice> tryReadNotice(Uri service, XElement root)
    {
        var notice = root.Element(XName.Get("Notice"));
        if (notice is null)
            return null;
        var severityText = this.childText(notice, "Severity");
        // string.Equals is ordinal and case-sensitive, so "warning" is rejected as a severity.
        FSharpOption<NoticeSeverity> severity =
            string.Equals(severityText, "Information")
                ? FSharpOption<NoticeSeverity>.Some(NoticeSeverity.Information)
                : string.Equals(severityText, "Warning")
                    ? FSharpOption<NoticeSeverity>.Some(NoticeSeverity.Warning)
                    : string.Equals(severityText, "Critical")
                        ? FSharpOption<NoticeSeverity>.Some(NoticeSeverity.Critical)
                        : null;
        var title = this.childText(notice, "Title");
        var message = this.childText(notice, "Message");

        // Severity, Title and Message must all be present and non-empty. Otherwise the whole
        // Notice, including any valid link, is ignored.
        if (severity is not null && title is not null and not "" && message is not null and not "")
            return FSharpOption<SiteNotice>.Some(new SiteNotice(severity.Value, title, message, this.tryReadNoticeLink(service, notice)));

        {
            this.logger.Warning("Ignoring an incomplete or malformed Notice element in the version check: {Notice}", notice);
            return null;
        }
    }
}
