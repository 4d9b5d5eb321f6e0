/*
 * Logs each HTTP request and response of an HttpClient through Serilog at a chosen level.
 * CreateHttpHandler wires the private log methods into a GenericHttpHandler, which calls them
 * around the actual send. Each entry holds the message's ToString text with credential headers
 * masked, plus the content headers. For HTML, JSON or XML it also holds the body text, with HTML
 * cut to a snippet. Optional descriptors replace the default message texts.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

using Serilog;
using Serilog.Events;

namespace Vallavan.Basis.Net;

public class HttpClientLogging
{
    /// <summary>
    /// Multiline makes ^ match at the start of each line of the ToString text. For a line like
    /// "Authorization: Bearer x", group 1 keeps "Authorization: " and the rest of the line becomes
    /// "***".
    /// </summary>
    static readonly Regex SensitiveHeaderRegex = new(
        @"^(\s*(?:Authorization|Proxy-Authorization|Cookie|Set-Cookie):\s*)[^\r\n]*",
        RegexOptions.IgnoreCase | RegexOptions.Multiline);

    readonly ILogger _logger;
    readonly LogEventLevel _level;
    readonly JsonSerializerOptions _jsonSerializerOptions;

    public HttpClientLogging(
        ILogger logger,
        LogEventLevel level = LogEventLevel.Information)
    {
        _logger = logger;
        _level = level;

        RequestOptions = new HttpContentLoggingOptions { Include = true, HtmlSnipLength = 100 };
        ResponseOptions = new HttpContentLoggingOptions { Include = true, HtmlSnipLength = 100 };

        // Web defaults give camelCase property names, and indented output spreads the serialized
        // value over several lines of the log entry.
        _jsonSerializerOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
        {
            UnknownTypeHandling = JsonUnknownTypeHandling.JsonElement,
            WriteIndented = true
        };
    }

    private string ObjectToJsonString(dynamic obj) => JsonSerializer.Serialize(obj, _jsonSerializerOptions);

    private static string RedactSensitiveHeaders(string text) => SensitiveHeaderRegex.Replace(text, "$1***");

    private async Task<dynamic?> FormatContentAsync(HttpContent? content, HttpContentLoggingOptions options, CancellationToken cancellationToken)
    {
        if (content is null)
            return null;

        // The media type is lowercased so matching ignores case. A missing Content-Type leaves all
        // three flags false, so no body is read and only the content headers are logged.
        var mediaType = content.Headers.ContentType?.MediaType?.ToLower();

        var isHtml = mediaType is "text/htm" or "text/html";
        var isJson = mediaType is "text/json" or "application/json";
        var isXml = mediaType is "text/xml" or "application/xml";

        object? contentLogValue = null;
        if ((isHtml || isJson || isXml) && options.Include)
        {
            try
            {
                var text = await content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);

                if (isHtml && options.HtmlSnipLength.HasValue)
                {
                    // Clamping keeps Substring in range. With the default snip of 100, a
                    // 40-character page is kept whole and a 500-character page is cut to 100. A
                    // negative setting gives an empty snip.
                    var snipLength = Math.Clamp(options.HtmlSnipLength.Value, 0, text.Length);
                    contentLogValue = new { htmlSnip = text.Substring(0, snipLength) ?? "" };
                }
                else
                {
                    // JSON and XML bodies are logged in full, and so is HTML when HtmlSnipLength
                    // is null.
                    contentLogValue = new { content = text };
                }
            }
            #pragma warning disable CA1031
            catch (Exception ex)
            {
                // A failed read is recorded inside the log entry instead of breaking the request.
                contentLogValue = new { readError = ex };
            }
            #pragma warning restore
        }

        return new
        {
            headers = content.Headers.ToString().Trim(),
            content = contentLogValue
        };
    }

    private async Task LogRequestAsync(HttpRequestMessage message, CancellationToken cancellationToken)
    {
        var request = RedactSensitiveHeaders(message.ToString() ?? "");
        var content = await FormatContentAsync(message.Content, RequestOptions, cancellationToken).ConfigureAwait(false);

        var logValue = new
        {
            request,
            content
        };

        var messageTemplate = new StringBuilder();
        // The :l format renders the descriptor without quotes. Without a descriptor, a fixed text
        // opens the message and the value is first serialized to indented JSON.
        if (!string.IsNullOrWhiteSpace(RequestDescriptor))
        {
            messageTemplate.Append("{descriptor:l}");
            messageTemplate.Append("\n{request}");
            _logger.Write(_level, messageTemplate.ToString(), RequestDescriptor, logValue);
        }
        else
        {
            messageTemplate.Append("Sending HTTP request\n{request}");
            _logger.Write(_level, messageTemplate.ToString(), ObjectToJsonString(logValue));
        }
    }

    private async Task LogResponseAsync(HttpResponseMessage message, CancellationToken cancellationToken)
    {
        var response = RedactSensitiveHeaders(message.ToString() ?? "");
        var content = await FormatContentAsync(message.Content, ResponseOptions, cancellationToken).ConfigureAwait(false);

        var logValue = new
        {
            response,
            content
        };

        var messageTemplate = new StringBuilder();
        if (!string.IsNullOrWhiteSpace(ResponseDescriptor))
        {
            messageTemplate.Append("{descriptor:l}");
            messageTemplate.Append("\n{response}");
            _logger.Write(_level, messageTemplate.ToString(), ResponseDescriptor, logValue);
        }
        else
        {
            messageTemplate.Append("Received HTTP response\n{response}");
            _logger.Write(_level, messageTemplate.ToString(), logValue);
        }
    }

    private void LogException(Exception ex)
    {
        if(!string.IsNullOrWhiteSpace(ExceptionDescriptor))
            _logger.Error(ex, "{descriptor:l}", ExceptionDescriptor);
        else
            _logger.Error(ex, "Exception in HTTP request/response flow");
    }

    /// <summary>
    /// Sets all three descriptors from one name, so a context called "Sync" logs "Sync is about to
    /// send HTTP request".
    /// </summary>
    public void SetDescriptors(string contextName)
    {
        RequestDescriptor = contextName + " is about to send HTTP request";
        ResponseDescriptor = contextName + " received HTTP response";
        ExceptionDescriptor = contextName + " raised an exception while processing HTTP request/response flow";
    }

    public string? RequestDescriptor { get; set; }
    public string? ResponseDescriptor { get; set; }
    public string? ExceptionDescriptor { get; set; }

    public HttpContentLoggingOptions RequestOptions { get; set; }
    public HttpContentLoggingOptions ResponseOptions { get; set; }

    /// <summary>
    /// Without an inner handler a new HttpClientHandler is created, so the result can be passed
    /// straight to an HttpClient. Request logging runs before the send and response logging after
    /// it. Exceptions are logged before they are rethrown.
    /// </summary>
    public HttpMessageHandler CreateHttpHandler(HttpMessageHandler? innerHandler = null)
    {
        HttpMessageHandler createHttpClientHandler() => new HttpClientHandler();
        return new GenericHttpHandler(innerHandler ?? createHttpClientHandler())
        {
            RequestHandler = LogRequestAsync,
            ResponseHandler = LogResponseAsync,
            ExceptionHandler = LogException
        };
    }
}

/// <summary>
/// Include turns body reading on for HTML, JSON and XML. HtmlSnipLength limits only HTML text, and
/// null means no limit.
/// </summary>
public class HttpContentLoggingOptions
{
    public bool Include { get; set; }

    public int? HtmlSnipLength { get; set; }
}
