/*
 * Runs a SPARQL query through an ISparqlService and exposes the results as a lazy async sequence
 * of typed items. StreamQuery wraps the work in AsyncSeq.delay, so no query is sent until the
 * sequence is enumerated. On enumeration, QueryStreamClosure asks the service for JSON-format
 * results and binds the returned stream to DeserializeResultsClosure. That closure hands the
 * stream and the caller's serializer options to SparqlHttpClient.DeserializeSparqlJsonStreamAsync.
 */
namespace Vallavan.Graph.Server;

using FSharp.Control;
using global::System;
using global::System.Buffers;
using global::System.Collections.Generic;
using global::System.Net.Http;
using global::System.Reflection;
using global::System.Runtime.CompilerServices;
using global::System.Text;
using global::System.Text.Json;
using global::System.Text.Json.Serialization;
using global::System.Text.Json.Serialization.Metadata;
using global::System.Threading;
using global::System.Threading.Channels;
using global::System.Threading.Tasks;
using IcedTasks;
using Microsoft.FSharp.Core;

/// <summary>
/// AutoOpen lets F# code use StreamQuery as soon as the enclosing namespace is opened.
/// </summary>
[global::Microsoft.FSharp.Core.AutoOpenAttribute]
public static class Typex_ISparqlService
{
    /// <summary>
    /// F# callers may omit serializerOptions because of OptionalArgument; the option is passed on
    /// unchanged to the deserializer. Because of the delay, each new enumeration of the result runs
    /// the query again.
    /// </summary>
    public static global::System.Collections.Generic.IAsyncEnumerable<ResultItem> StreamQuery<ResultItem>(Vallavan.Graph.Sparql.ISparqlService @this, string query, [Microsoft.FSharp.Core.OptionalArgumentAttribute] Microsoft.FSharp.Core.FSharpOption<global::System.Text.Json.JsonSerializerOptions> serializerOptions)
    {
        return global::FSharp.Control.AsyncSeq.delay<ResultItem>(((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IAsyncEnumerable<ResultItem>>)(new Typex_ISparqlService.QueryStreamClosure<ResultItem>(@this, query, serializerOptions))));
    }

    /// <summary>
    /// Holds the service, query text and options until enumeration starts.
    /// </summary>
    [global::System.Serializable]
    internal sealed class QueryStreamClosure<ResultItem> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, global::System.Collections.Generic.IAsyncEnumerable<ResultItem>>
    {
        public Vallavan.Graph.Sparql.ISparqlService @this;
        public string query;
        public Microsoft.FSharp.Core.FSharpOption<global::System.Text.Json.JsonSerializerOptions> serializerOptions;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal QueryStreamClosure(Vallavan.Graph.Sparql.ISparqlService @this, string query, Microsoft.FSharp.Core.FSharpOption<global::System.Text.Json.JsonSerializerOptions> serializerOptions)
        {
            this.@this = @this;
            this.query = query;
            this.serializerOptions = serializerOptions;
        }

        public override global::System.Collections.Generic.IAsyncEnumerable<ResultItem> Invoke(Microsoft.FSharp.Core.Unit unitVar)
        {
            // Requests only the JSON results format, since the deserializer at the end of the
            // chain reads SPARQL JSON.
            Microsoft.FSharp.Collections.FSharpSet<Vallavan.Graph.Sparql.SparqlResultsFormat> a = Microsoft.FSharp.Collections.SetModule.Singleton<Vallavan.Graph.Sparql.SparqlResultsFormat>(Vallavan.Graph.Sparql.SparqlResultsFormat.Json);
            // Waits for ExecuteSparqlAsync to produce the result stream, then yields every item
            // from the sequence built over that stream.
            return global::FSharp.Control.AsyncSeqExtensions.asyncSeq.Bind<Vallavan.Graph.Sparql.SparqlResultsStream, ResultItem>(@this.ExecuteSparqlAsync(query, a), ((Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Sparql.SparqlResultsStream, global::System.Collections.Generic.IAsyncEnumerable<ResultItem>>)(new Typex_ISparqlService.DeserializeResultsClosure<ResultItem>(serializerOptions))));
        }
    }

    /// <summary>
    /// Carries only the serializer options; the stream arrives as the Invoke argument once the
    /// query has run.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DeserializeResultsClosure<ResultItem> : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Sparql.SparqlResultsStream, global::System.Collections.Generic.IAsyncEnumerable<ResultItem>>
    {
        public Microsoft.FSharp.Core.FSharpOption<global::System.Text.Json.JsonSerializerOptions> serializerOptions;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DeserializeResultsClosure(Microsoft.FSharp.Core.FSharpOption<global::System.Text.Json.JsonSerializerOptions> serializerOptions)
        {
            this.serializerOptions = serializerOptions;
        }

        public override global::System.Collections.Generic.IAsyncEnumerable<ResultItem> Invoke(Vallavan.Graph.Sparql.SparqlResultsStream sparqlStream)
        {
            return SparqlHttpClient.DeserializeSparqlJsonStreamAsync<ResultItem>(sparqlStream, serializerOptions);
        }
    }
}
