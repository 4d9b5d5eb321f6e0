using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Graph.Sparql;
using static GraphServerAsync.ClientStatics;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// Client of the graph server's SPARQL endpoint ({server}/{dataset}/query): each query is
    /// POSTed as application/sparql-query and answered as a results stream.
    /// </summary>
    public sealed class SparqlHttpClient : IDisposable
    {
        internal static Trace<SparqlHttpClient> trace;

        /// <summary>Raised to 2 by ClientStatics once trace is set.</summary>
        internal static int requestCounter;

        internal readonly Uri serverQueryUri;
        internal readonly HttpClient http;
        internal readonly ILogger logger;

        static SparqlHttpClient()
        {
            // Runs the static initialisation of ClientStatics, which sets trace and requestCounter.
            GraphServerAsync.ClientStatics.initState = 0;
        }

        public SparqlHttpClient(Uri serverQueryUri, ILogger logger)
        {
            this.serverQueryUri = serverQueryUri;
            this.logger = logger;
            http = new HttpClient();
        }

        public Uri ServerQueryUri => serverQueryUri;

        /// <summary>Runs the query, asking for the given result formats; the stream is the caller's to dispose.</summary>
        public FSharpAsync<SparqlResultsStream> ExecuteQueryAsync(string query, FSharpSet<SparqlResultsFormat> accepts) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new ExecuteQueryFunc(this, query, accepts));

        /// <summary>Runs the query, asking for JSON: SPARQL JSON results, or the plain JSON of the JSON query form.</summary>
        public FSharpAsync<SparqlResultsStream> ExecuteSparqlAcceptJsonAsync(string query) =>
            ExecuteQueryAsync(query, SetModule.OfArray(new[] { SparqlResultsFormat.Json, SparqlResultsFormat.PlainJson }));

        /// <summary>
        /// The items of a JSON array answer (the JSON query form), one per row; the query is sent
        /// each time the sequence is enumerated.
        /// </summary>
        public IAsyncEnumerable<TResult> ExecuteSparqlJsonAsyncSeq<TResult>(string query, FSharpOption<JsonSerializerOptions> serializerOptions) =>
            FSharp.Control.AsyncSeq.delay(new ExecuteSparqlQuery<TResult> { @this = this, query = query, serializerOptions = serializerOptions });

        /// <summary>The items of a JSON array results stream.</summary>
        public static IAsyncEnumerable<TResult> DeserializeSparqlJsonStreamAsync<TResult>(SparqlResultsStream sparqlStream, FSharpOption<JsonSerializerOptions> serializerOptions) =>
            FSharp.Control.AsyncSeq.delay(new DeserializeAsyncSequence<TResult>(sparqlStream, serializerOptions));

        public void Dispose() => http.Dispose();
    }
}
