/*
 * Performs one GET request and turns its outcome into a MessageResponse: success, HTTP failure,
 * timeout or connection failure. Request and response-content headers are logged at debug level
 * first, and any other exception is logged and rethrown.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Prism.BcService {
  public static partial class BcServiceClient {
    static async Task<MessageResponse> asyncReq(Context @this, HttpClient client, Uri url, CancellationToken cancellationToken) {
      try {
        HttpResponseMessage response = await client.GetAsync(url, cancellationToken).ConfigureAwait(false);
        @this.logger.Debug(" Request headers:");
        foreach (var header in response.RequestMessage.Headers) {
          string joined = string.Join(", ", header.Value);
          // Any header whose name contains "authorization" in any case keeps only its first six
          // characters, so "Bearer abc123" logs as "Bearer...*****"; values of six characters or
          // fewer are logged unmasked.
          string value = header.Key.ToLower().Contains("authorization") && joined.Length > 6
            ? joined.Remove(6) + "...*****"
            : joined;
          @this.logger.Debug("  {key}: {value}", header.Key, value);
        }
        @this.logger.Debug(" Response headers:");
        foreach (var header in response.Content.Headers)
          @this.logger.Debug("  {key}: {value}", header.Key, string.Join(", ", header.Value));
        if (response.IsSuccessStatusCode)
          return MessageResponse.NewSuccess(response);
        // The body is read only for non-success responses.
        string body = await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false);
        // The body joins the reason only when the media type equals "application/json" exactly;
        // the comparison is ordinal and case-sensitive.
        var reason = response.Content.Headers.ContentType switch {
          null => response.ReasonPhrase,
          var ct when string.Equals(ct.MediaType, "application/json") => response.ReasonPhrase + ": " + body,
          _ => response.ReasonPhrase
        };
        @this.logger.Information("{descriptor} {statusCode}: {reason}", descriptor, (int)response.StatusCode, reason);
        return MessageResponse.NewHttpFailure(response);
      } catch (TaskCanceledException e) {
        @this.logger.Warning(e, "{descriptor} Unable to Fetch '{url}', The request timed out", descriptor, url);
        return MessageResponse.NewTimeoutFailure(e);
      } catch (Exception e) when ((e as HttpRequestException ?? e.InnerException as HttpRequestException) is HttpRequestException requestError) {
        @this.logger.Warning("{descriptor} Unable to Fetch '{url}', {error}: {message} ", descriptor, url, requestError.HttpRequestError, requestError.Message);
        return MessageResponse.NewConnectionFailure(requestError);
      } catch (Exception e) {
        @this.logger.Error(e, "{descriptor} Unable to Fetch '{url}'", descriptor, url);
        // `throw;` keeps the original stack trace.
        throw;
      }
    }
  }
}
