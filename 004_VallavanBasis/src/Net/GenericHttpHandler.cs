/*
 * A delegating handler that lets a caller hook into each HTTP call. An optional request callback
 * is awaited before the inner handler sends, and an optional response callback runs after the
 * response arrives. Any exception from these steps goes to an optional exception callback and is
 * then rethrown.
 */
namespace Vallavan.Basis.Net;

public class GenericHttpHandler : DelegatingHandler
{
    public GenericHttpHandler(HttpMessageHandler innerHandler) :
        base(innerHandler)
    { }

    internal Func<HttpRequestMessage, CancellationToken, Task>? RequestHandler
    { get; set; }

    internal Func<HttpResponseMessage, CancellationToken, Task>? ResponseHandler
    { get; set; }

    internal Action<Exception>? ExceptionHandler
    { get; set; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        try
        {
            if (RequestHandler is not null)
            {
                await RequestHandler
                    .Invoke(request, cancellationToken)
                    .ConfigureAwait(false);
            }

            var response = await base
                .SendAsync(request, cancellationToken)
                .ConfigureAwait(false);

            if (ResponseHandler is not null)
            {
                await ResponseHandler
                    .Invoke(response, cancellationToken)
                    .ConfigureAwait(false);
            }

            return response;
        }
        catch (Exception ex)
        {
            ExceptionHandler?.Invoke(ex);
            // The bare throw keeps the original stack trace, so callers see the same failure that
            // the callback saw.
            throw;
        }
    }
}
