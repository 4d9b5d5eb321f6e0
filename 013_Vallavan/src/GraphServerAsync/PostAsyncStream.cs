/*
 * Wraps one POST as an F# function from a cancellation token to an async stream. Calling it sends
 * the content through the client's HttpClient. Once the response arrives, it is bound to the
 * client's httpResponseStreamAsync, which yields the stream.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph.Server;

namespace GraphServerAsync
{
    internal static partial class ClientStatics
    {
        /// <summary>
        /// POSTs the content under the given token, then hands the response to the client's status
        /// check and stream read (GraphHttpClient.httpResponseStreamAsync).
        /// </summary>
        [Serializable]
        internal sealed class PostAsyncStream : FSharpFunc<CancellationToken, FSharpAsync<Stream>>
        {
            public GraphHttpClient @this;
            public Uri requestUri;
            public HttpContent content;

            internal PostAsyncStream(GraphHttpClient @this, Uri requestUri, HttpContent content)
            {
                this.@this = @this;
                this.requestUri = requestUri;
                this.content = content;
            }

            public override FSharpAsync<Stream> Invoke(CancellationToken cancellationToken)
            {
                var client = @this;
                // PostAsync is called as soon as Invoke runs, so the request is already under way
                // when the returned async is built. AwaitTask only waits for that task, and the
                // token is what cancels the send.
                var response = FSharpAsync.AwaitTask(client.httpClient.PostAsync(requestUri, content, cancellationToken));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(response,
                    FSharpFunc<HttpResponseMessage, FSharpAsync<Stream>>.FromConverter(client.httpResponseStreamAsync));
            }
        }
    }
}
