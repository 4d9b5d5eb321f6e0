using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Xml.Linq;
using Vallavan.Basis;

namespace Publishing;

/// <summary>Prism downloader support</summary>
internal static class HttpHelpers
{
    /// <summary>Adds the product and operating system user agent headers to the HTTP client</summary>
    internal static void AddUserAgentHeaders(string os, HttpClient client)
    {
        // The version is reduced to three fields, for example 1.2.3, leaving out the revision.
        var prismVersionHeader = $"{typeof(PrismEnv).Assembly.GetName().Version.ToString(3)}";
        ProductInfoHeaderValue productInfoHeaderValue = new("VallavanPrismForAL", prismVersionHeader);
        // The OS text goes in parentheses, so it is sent as a comment token rather than a product
        // token.
        ProductInfoHeaderValue productInfoHeaderValue2 = new($"({os})");
        // The headers are added to the client's defaults, so calling this twice on the same client
        // adds them twice.
        client.DefaultRequestHeaders.UserAgent.Add(productInfoHeaderValue);
        client.DefaultRequestHeaders.UserAgent.Add(productInfoHeaderValue2);
    }

    /// <summary>Returns the value of the child element <paramref name="name"/> of <paramref name="preview"/>, or an empty string if it does not exist</summary>
    internal static string GetChildText(XElement preview, string name)
    {
        // The name has no namespace, so child elements in a namespace are not found.
        var value = preview.Element(XName.Get(name));
        if (value is null)
            return "";
        
        return value.Value;
    }

    /// <summary>Returns <paramref name="text"/> ending in <paramref name="suffix"/>, appending it when missing</summary>
    internal static string EnsureSuffix(this string text, char suffix) => text.EndsWith(suffix) ? text : text + suffix;

    /// <summary>Returns true if the url uses http or https and has the same host as the service, ignoring case</summary>
    internal static bool IsSameHost(Uri service, Uri url)
    {
        // The scheme is compared case-sensitively, but Uri normalises schemes to lower case.
        if (string.Equals(url.Scheme, Uri.UriSchemeHttp) || string.Equals(url.Scheme, Uri.UriSchemeHttps))
        {
            // Port and path are ignored; only the host name is compared, without regard to case.
            return string.Equals(url.Host, service.Host, StringComparison.OrdinalIgnoreCase);
        }
        return false;
    }
}
