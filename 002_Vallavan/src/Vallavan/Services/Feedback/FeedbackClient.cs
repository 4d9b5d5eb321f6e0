/*
 * Turns a feedback record into either a MIME email written to a stream or an XML payload posted to
 * a web service. Each public F# async entry point reads the current workflow's cancellation token
 * and awaits a private Task method that does the work. The token then reaches the file read, the
 * stream write and the response read. Both paths trace their work in a span opened from trace, and
 * the send path records any exception on it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using global::Serilog;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using MimeKit;
using Telemetry;

namespace Vallavan.Services.Feedback;

public static partial class FeedbackClient
{
    /// <summary>
    /// The limit is checked against the character count of the serialized XML string, not its UTF-8
    /// byte count. A payload of 2,500,001 characters fails before any request is made.
    /// </summary>
    [LiteralAttribute]
    [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
    public const int MaxPayloadLength = 2500000;

    internal static Trace<Feedback> trace => FeedbackLog.FeedbackTrace;

    public static FSharpAsync<Unit> writeEmlToStreamAsync(Feedback feedback, Stream output)
    {
        // Binding on FSharpAsync.CancellationToken hands the running workflow's token to the task,
        // so cancelling the F# computation cancels the underlying awaits.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FuncConvert.FromFunc<CancellationToken, FSharpAsync<Unit>>(cancellationToken =>
                FSharpAsync.AwaitTask(writeEmlToStreamTask(feedback, output, cancellationToken))));
    }

    private static async Task writeEmlToStreamTask(Feedback feedback, Stream output, CancellationToken cancellationToken)
    {
        using var span = trace.Info("writeEmlToStreamAsync");
        using var msg = new MimeMessage();

        // A blank or unparsable address leaves From empty, and the message is still written.
        if (!string.IsNullOrWhiteSpace(feedback.fromEmail) && InternetAddress.TryParse(feedback.fromEmail, out InternetAddress value))
            msg.From.Add(value);

        msg.To.Add(new MailboxAddress("Vallavan Feedback", "feedback@product-desk.example"));
        msg.Subject = $"{feedback.productName} {feedback.productVersion} feedback";

        BodyBuilder builder = new BodyBuilder();
        builder.TextBody = feedback.description;

        // Each attachment is added only when it has content. They are added in this order: log,
        // file, screenshot, diagnostics.
        if (feedback.log.Length > 0)
            builder.Attachments.Add("log.txt", feedback.log.ToArray());

        // File.Exists returns false for a null or missing path, so the file attachment is skipped
        // instead of throwing.
        if (File.Exists(feedback.attachmentFilePath))
        {
            byte[] data = await File.ReadAllBytesAsync(feedback.attachmentFilePath, cancellationToken);
            builder.Attachments.Add(Path.GetFileName(feedback.attachmentFilePath), data);
        }

        if (feedback.imageAttachmentData.Length > 0)
            builder.Attachments.Add("screenshot.png", feedback.imageAttachmentData.ToArray());

        if (feedback.diagnostics.Length > 0)
            builder.Attachments.Add("diagnostics.json", feedback.diagnostics.ToArray());

        msg.Body = builder.ToMessageBody();
        await msg.WriteToAsync(output, cancellationToken);
    }

    public static FSharpAsync<Unit> sendAsync(Feedback feedback, Uri resource, ILogger logger)
    {
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FuncConvert.FromFunc<CancellationToken, FSharpAsync<Unit>>(cancellationToken =>
                FSharpAsync.AwaitTask(sendTask(feedback, resource, cancellationToken))));
    }

    private static async Task sendTask(Feedback feedback, Uri resource, CancellationToken cancellationToken)
    {
        using var span = trace.Info("sendAsync");
        Typex_OTel.SetTagSafe(span, "resource", resource);

        try
        {
            XDocument xml = toXml(feedback);
            string payload = xml.ToString();
            // The size check runs before the HttpClient is created, so an oversized payload never
            // opens a connection.
            if (payload.Length > MaxPayloadLength)
                throw new FeedbackSizeExceededException();

            using HttpClient client = VallavanSite.Current.CreateHttpClient("Feedback");
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
            using StringContent requestContent = new StringContent(payload, Encoding.UTF8, "application/xml");

            HttpResponseMessage response = await client.PostAsync(resource, requestContent);
            string responseStr = await response.Content.ReadAsStringAsync(cancellationToken);

            XDocument responseXml = XDocument.Parse(responseStr);
            // The outcome is read from attributes on the response's root element. An empty or
            // non-XML body makes XDocument.Parse throw, and that error is wrapped below.
            string status = attributeValue(responseXml.Root, "status");
            string message = attributeValue(responseXml.Root, "message");

            if (status is null)
                throw new Exception("Error sending feedback");

            // Any status other than "ok" counts as a failure, and the service's message attribute
            // is appended in parentheses.
            if (!string.Equals(status, "ok") || string.Equals(status, "error"))
                throw new Exception($"Service down, please try again later or send your feedback via email to feedback@product-desk.example ({message})");
        }
        catch (FeedbackSizeExceededException ex)
        {
            // The size exception is rethrown unchanged, so callers can tell it apart from the
            // wrapped failures.
            Typex_OTel.RecordException(span, ex);
            throw;
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            // Cancellation bypasses this filter and propagates as is. Every other exception,
            // including the status errors thrown above, is replaced by a generic error that keeps
            // the original as InnerException.
            Typex_OTel.RecordException(span, ex);
            throw new Exception("Error sending feedback", ex);
        }
    }
}
