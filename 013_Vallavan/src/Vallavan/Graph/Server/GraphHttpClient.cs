/*
 * Wraps HTTP GET and POST calls as F# async computations built in C# with the default async
 * builder, yielding the response content as a stream. The GET and POST overloads read the ambient
 * cancellation token, send the request through httpClient with it, then pass the response to the
 * HttpResponseMessage overload. That overload checks the status, raises GraphHttpClientException
 * carrying the response body on failure, and otherwise reads the content stream. A helper on
 * DataStreamToUtf8JsonContent writes one item through writeItem and then flushes the JSON writer.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    public partial class GraphHttpClient
    {
        /// <summary>
        /// Shared builder that all the methods below use to compose their Delay, Bind, TryWith,
        /// Zero and Return steps.
        /// </summary>
        static readonly FSharpAsyncBuilder asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        /// <summary>
        /// Asynchronously issues an HTTP GET to the specified endpoint,
        /// and returns the HTTP content stream.
        /// </summary>
        public FSharpAsync<Stream> httpResponseStreamAsync(Uri requestUri) =>
            asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Stream>>.FromConverter(unitVar =>
            {
                // Reading FSharpAsync.CancellationToken inside Delay picks up the token of
                // whichever async run starts this computation, so each run cancels its own
                // request.
                FSharpAsync<CancellationToken> computation =
                    FSharpAsync.CancellationToken;

                return asyncBuilder.Bind(computation, FSharpFunc<CancellationToken, FSharpAsync<Stream>>.FromConverter(
                    cancellationToken =>
                    {
                        FSharpAsync<HttpResponseMessage> responseComputation =
                            FSharpAsync.AwaitTask(
                                httpClient.GetAsync(requestUri, cancellationToken));

                        // Status checking and stream reading are delegated to the response
                        // overload, so GET and POST fail in the same way.
                        return asyncBuilder.Bind(responseComputation, FSharpFunc<HttpResponseMessage, FSharpAsync<Stream>>.FromConverter(
                            responseMessage => httpResponseStreamAsync(responseMessage)));
                    }));
            }));

        /// <summary>
        /// Asynchronously returns the HTTP content stream of the response,
        /// raising a GraphHttpClientException with the response body
        /// when the status code does not indicate success.
        /// </summary>
        public FSharpAsync<Stream> httpResponseStreamAsync(HttpResponseMessage responseMessage) =>
            asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Stream>>.FromConverter(unitVar =>
            {
                FSharpAsync<CancellationToken> computation =
                    FSharpAsync.CancellationToken;

                return asyncBuilder.Bind(computation, FSharpFunc<CancellationToken, FSharpAsync<Stream>>.FromConverter(
                    cancellationToken =>
                    {
                        // Unit step that either raises on a failed status or does nothing,
                        // sequenced before the stream read.
                        FSharpAsync<Unit> computation1;

                        if (!responseMessage.IsSuccessStatusCode)
                        {
                            // The body is read as a string before raising, so the exception can
                            // carry the server's error text.
                            FSharpAsync<string> responseMessageStringComputation =
                                FSharpAsync.AwaitTask(
                                    responseMessage.Content.ReadAsStringAsync(cancellationToken));

                            // Inside TryWith, EnsureSuccessStatusCode raises because this branch
                            // only runs for a non-success status. The handler rethrows that error
                            // wrapped in GraphHttpClientException together with the body text.
                            computation1 = asyncBuilder.Bind(responseMessageStringComputation, FSharpFunc<string, FSharpAsync<Unit>>.FromConverter(
                                responseMessageString =>
                                    asyncBuilder.TryWith(
                                        asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar1 =>
                                        {
                                            responseMessage.EnsureSuccessStatusCode();

                                            return asyncBuilder.Zero();
                                        })),
                                        FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(
                                            ex => throw new GraphHttpClientException(responseMessageString, ex)))));
                        }
                        else
                        {
                            // A success status needs no check, so the step is an empty unit
                            // computation.
                            computation1 = asyncBuilder.Zero();
                        }

                        // Wrapped in Delay so ReadAsStreamAsync starts only after computation1 has
                        // finished. If the status check throws, the stream is never read.
                        FSharpAsync<Stream> computation2 =
                            asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Stream>>.FromConverter(unitVar2 =>
                                FSharpAsync.AwaitTask(
                                    responseMessage.Content.ReadAsStreamAsync(cancellationToken))));

                        // Runs the status step, then the stream read, and the stream becomes the
                        // method's result.
                        return asyncBuilder.Bind(computation1, FSharpFunc<Unit, FSharpAsync<Stream>>.FromConverter(
                            unitVar0 => computation2));
                    }));
            }));

        /// <summary>
        /// Asynchronously issues an HTTP POST with the given content to the
        /// specified endpoint, and returns the HTTP content stream.
        /// </summary>
        public FSharpAsync<Stream> httpResponseStreamAsync(Uri requestUri, HttpContent content) =>
            asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Stream>>.FromConverter(unitVar =>
            {
                FSharpAsync<CancellationToken> computation =
                    FSharpAsync.CancellationToken;

                return asyncBuilder.Bind(computation, FSharpFunc<CancellationToken, FSharpAsync<Stream>>.FromConverter(
                    cancellationToken =>
                    {
                        // The same content object is handed to PostAsync each time this
                        // computation runs.
                        FSharpAsync<HttpResponseMessage> responseComputation =
                            FSharpAsync.AwaitTask(
                                httpClient.PostAsync(requestUri, content, cancellationToken));

                        return asyncBuilder.Bind(responseComputation, FSharpFunc<HttpResponseMessage, FSharpAsync<Stream>>.FromConverter(
                            responseMessage => httpResponseStreamAsync(responseMessage)));
                    }));
            }));
    }

    public partial class DataStreamToUtf8JsonContent<T> : HttpContent
    {
        /// <summary>
        /// Builder for this generic content class. Each closed generic type gets its own copy of
        /// the static field.
        /// </summary>
        static readonly FSharpAsyncBuilder asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        /// <summary>
        /// Writes each item with the configured item writer and flushes
        /// the JSON writer after it.
        /// </summary>
        internal FSharpFunc<T, FSharpAsync<Unit>> writeItemAndFlush(Utf8JsonWriter writer) =>
            FSharpFunc<T, FSharpAsync<Unit>>.FromConverter(item =>
                asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
                {
                    // writeItem is invoked curried with the writer and the item, writing the
                    // item's JSON into the writer's buffer.
                    FSharpFunc<Utf8JsonWriter, T>.InvokeFast(writeItem, writer, item);

                    // Flushing after every item pushes each item's bytes to the underlying output
                    // as soon as it is written, rather than holding them in the writer's buffer.
                    FSharpAsync<Unit> computation =
                        FSharpAsync.AwaitTask(writer.FlushAsync(default(CancellationToken)));

                    // Returns unit once the flush completes. null is how F# unit appears to C#.
                    return asyncBuilder.Bind(computation, FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(
                        unitVar0 => asyncBuilder.Return<Unit>(null)));
                })));
    }
}
