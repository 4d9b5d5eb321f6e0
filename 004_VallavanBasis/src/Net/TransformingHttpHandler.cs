/*
 * A delegating handler that turns each outgoing request and its response into caller-defined
 * objects. It keeps the latest results and any failure in properties on the handler itself. The
 * properties are overwritten on each send, so they describe the most recent call.
 */
namespace Vallavan.Basis.Net;

public class TransformingHttpHandler<TRequest, TResponse> : DelegatingHandler
    where TRequest : class
    where TResponse : class
{
    public TransformingHttpHandler(
        HttpMessageHandler innerHandler,
        Func<HttpRequestMessage, TRequest> requestTransformer,
        Func<HttpResponseMessage, TResponse> responseTransformer
    ) : base(innerHandler)
    {
        RequestTransformer = requestTransformer;
        ResponseTransformer = responseTransformer;
    }

    public Func<HttpRequestMessage, TRequest> RequestTransformer { get; }
    public Func<HttpResponseMessage, TResponse> ResponseTransformer { get; }

    public TRequest? TransformedRequest { get; private set; }
    public TResponse? TransformedResponse { get; private set; }

    public Exception? Error { get; private set; }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        try
        {
            // Error is cleared first so that it reflects only this call. If the send fails,
            // TransformedResponse still holds the value from the previous call.
            Error = null;
            TransformedRequest = RequestTransformer(request);

            var response = await base.SendAsync(request, cancellationToken);

            TransformedResponse = ResponseTransformer(response);

            return response;
        }
        catch (Exception ex)
        {
            // Failures from either transformer or from the send are recorded here and then
            // rethrown, so the caller still sees them.
            Error = ex;
            throw;
        }
    }
}
