/*
 * Runs a SPARQL query over HTTP as a chain of asynchronous steps, each step an object holding the
 * values it needs and handing them to the next. ExecuteQueryFunc opens a tracing span and keeps it
 * open for the whole chain, and TraceQueryFunc tags that span and fetches the ambient cancellation
 * token. SendQueryFunc builds a POST request, adds one Accept header per requested format, then
 * sends it. HandleResponseFunc tags the status and, for a non-success status, reads the body and
 * throws with it; only after that check does ProcessResponseDelayFunc run. The static constructor
 * must run before any query, since ExecuteQueryFunc checks a counter it sets.
 */
namespace GraphServerAsync {

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph.Sparql;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Vallavan.Basis.Typex_OTel;

internal static partial class ClientStatics
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int initState;

    /// <summary>
    /// Sets up static state for both HTTP client types: a tracer per type, both bound to one
    /// activity source, and the JSON options GraphHttpClient uses. Each counter write comes after
    /// the fields it follows, and because the write is volatile, a thread that reads the new value
    /// with a volatile read also sees those fields assigned.
    /// </summary>
    static ClientStatics() {
        Vallavan.Graph.Server.SparqlHttpClient.trace = new Vallavan.Basis.Trace<Vallavan.Graph.Server.SparqlHttpClient>(Vallavan.Basis.PrismActivitySources.activitySource);
        // ExecuteQueryFunc.Invoke raises a static-initialisation failure when this counter reads
        // below 2, so this write must stay after the trace assignment above; moving it earlier
        // would let a query pass the check before SparqlHttpClient.trace is set.
        System.Threading.Volatile.Write(ref Vallavan.Graph.Server.SparqlHttpClient.requestCounter, 2);
        Vallavan.Graph.Server.GraphHttpClient.trace = new Vallavan.Basis.Trace<Vallavan.Graph.Server.GraphHttpClient>(Vallavan.Basis.PrismActivitySources.activitySource);
        System.Threading.Volatile.Write(ref Vallavan.Graph.Server.GraphHttpClient.operationCounter, 3);
        // General defaults keep property matching case-sensitive; skipping comments lets JSON
        // containing comments be read instead of rejected.
        JsonSerializerOptions options = new JsonSerializerOptions(JsonSerializerDefaults.General);
        options.ReadCommentHandling = JsonCommentHandling.Skip;
        Vallavan.Graph.Server.GraphHttpClient.jsonSerializerOptions = options;
        // The GraphHttpClient counter is raised again only once its JSON options are assigned, so
        // a volatile read of this final value also sees its tracer and options in place.
        System.Threading.Volatile.Write(ref Vallavan.Graph.Server.GraphHttpClient.operationCounter, 5); }

    /// <summary>
    /// Entry step of the chain, holding the client, query text and accepted result formats;
    /// invoking it with unit starts one traced query whose result is a SparqlResultsStream.
    /// </summary>
    [Serializable]
    internal sealed class ExecuteQueryFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> {
        public Vallavan.Graph.Server.SparqlHttpClient client;
        public string query;
        public FSharpSet<SparqlResultsFormat> accepts;
        [DebuggerNonUserCode]
        internal ExecuteQueryFunc(Vallavan.Graph.Server.SparqlHttpClient client, string query, FSharpSet<SparqlResultsFormat> accepts) : base() {
            this.client = client;
            this.query = query;
            this.accepts = accepts; }
        public override FSharpAsync<SparqlResultsStream> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // Guards against running before the static constructor has stored the tracer: a value
            // below 2 means SparqlHttpClient.trace may still be unset.
            if (System.Threading.Volatile.Read(ref Vallavan.Graph.Server.SparqlHttpClient.requestCounter) < 2) {
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
            // One span named ExecuteQueryAsync per query, started here before any request is
            // built.
            Activity span = Vallavan.Graph.Server.SparqlHttpClient.trace.Info("ExecuteQueryAsync");
            // Using disposes the span when the rest of the chain finishes, whether it yields a
            // stream, throws or is cancelled, so the span ends once the result is produced or an
            // exception leaves the chain.
            return DefaultAsyncBuilder.Using<Activity, SparqlResultsStream>(span, 
              new TraceQueryFunc(client, query, accepts)); } }

    /// <summary>
    /// Receives the span from Using, records the query and accepted formats on it, then binds the
    /// async cancellation token and moves on.
    /// </summary>
    [Serializable]
    internal sealed class TraceQueryFunc : FSharpFunc<Activity, FSharpAsync<SparqlResultsStream>> {
        public Vallavan.Graph.Server.SparqlHttpClient client;
        public string query;
        public FSharpSet<SparqlResultsFormat> accepts;
        [DebuggerNonUserCode]
        internal TraceQueryFunc(Vallavan.Graph.Server.SparqlHttpClient client, string query, FSharpSet<SparqlResultsFormat> accepts) : base() {
            this.client = client;
            this.query = query;
            this.accepts = accepts; }
        public override FSharpAsync<SparqlResultsStream> Invoke(Activity span) {
            SetTag(span, "query.sparql", query);
            SetTag(span, "response.accepts", accepts);
            // FSharpAsync.CancellationToken yields the token of the async computation running this
            // chain, so cancelling the caller's async also cancels the HTTP send and the
            // error-body read further down.
            FSharpAsync<CancellationToken> computation = FSharpAsync.CancellationToken;
            return AsyncPrimitives.MakeAsync<SparqlResultsStream>(
              new BindCancellationFunc(client, query, accepts, span, computation)); } }

    /// <summary>
    /// Builds and sends the request once the cancellation token is known.
    /// </summary>
    [Serializable]
    internal sealed class SendQueryFunc : FSharpFunc<CancellationToken, FSharpAsync<SparqlResultsStream>> {
        public Vallavan.Graph.Server.SparqlHttpClient client;
        public string query;
        public FSharpSet<SparqlResultsFormat> accepts;
        public Activity span;
        [DebuggerNonUserCode]
        internal SendQueryFunc(Vallavan.Graph.Server.SparqlHttpClient client, string query, FSharpSet<SparqlResultsFormat> accepts, Activity span) : base() {
            this.client = client;
            this.query = query;
            this.accepts = accepts;
            this.span = span; }
        public override FSharpAsync<SparqlResultsStream> Invoke(CancellationToken cancellationToken) {
            // The query travels as the raw POST body, UTF-8 encoded, with content type
            // application/sparql-query, not as a form field or URL parameter.
            StringContent content = new StringContent(query, Encoding.UTF8, "application/sparql-query");
            HttpRequestMessage message = new HttpRequestMessage();
            message.RequestUri = client.serverQueryUri;
            message.Method = HttpMethod.Post;
            message.Content = content;
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
            // An FSharpSet enumerates in sorted order without duplicates, so Accept headers are
            // added in that order, one per distinct format; an empty set adds no Accept header at
            // all.
            IEnumerable<SparqlResultsFormat> formats
              = accepts;
            computation = DefaultAsyncBuilder.For<SparqlResultsFormat>(formats,
              new AddAcceptHeaderFunc(message));
            // Delay keeps SendAsync from being called until the header loop has run; invoking
            // SendRequestFunc directly would start the request while the chain is being built,
            // before any Accept header is added.
            FSharpAsync<SparqlResultsStream> computation2 = DefaultAsyncBuilder.Delay<SparqlResultsStream>(
                new SendRequestFunc(client, span, cancellationToken, message));
            // Ignores its unit argument and returns the delayed send, making it the continuation
            // of the header loop in SequenceFunc.
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2 = new ReturnComputationFunc(computation2);
            return AsyncPrimitives.MakeAsync<SparqlResultsStream>(
              new SequenceFunc(computation, part2)); } }

    /// <summary>
    /// Runs the token-fetching computation and passes the token it yields to a new SendQueryFunc
    /// carrying the same client, query, formats and span.
    /// </summary>
    [Serializable]
    internal sealed class BindCancellationFunc : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn> {
        public Vallavan.Graph.Server.SparqlHttpClient client;
        public string query;
        public FSharpSet<SparqlResultsFormat> accepts;
        public Activity span;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<CancellationToken> computation;
      [DebuggerNonUserCode]
      internal BindCancellationFunc(Vallavan.Graph.Server.SparqlHttpClient client, string query, FSharpSet<SparqlResultsFormat> accepts, Activity span, FSharpAsync<CancellationToken> computation) : base(){
        this.client = client;
        this.query = query;
        this.accepts = accepts;
        this.span = span;
        this.computation = computation; }
      public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt) {
        return AsyncPrimitives.Bind<SparqlResultsStream, CancellationToken>(ctxt, computation, new SendQueryFunc(client, query, accepts, span)); } }

    /// <summary>
    /// Loop body for the Accept headers; every iteration shares the one request message, so each
    /// call appends to the same header list.
    /// </summary>
    [Serializable]
    internal sealed class AddAcceptHeaderFunc : FSharpFunc<SparqlResultsFormat, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
        public HttpRequestMessage message;
        [DebuggerNonUserCode]
        internal AddAcceptHeaderFunc(HttpRequestMessage message) : base()
        {
            this.message = message;
        }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(SparqlResultsFormat acceptable)
        {
            // Each format contributes its MimeType with no quality value, so the server sees all
            // listed types as equally acceptable.
            message.Headers.Accept.Add(
              new MediaTypeWithQualityHeaderValue(acceptable.MimeType));

            // Zero is an already-completed unit async, so the loop moves to the next format
            // without waiting.
            return DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Unit continuation that hands back the delayed send once the header loop is done.
    /// </summary>
    [Serializable]
    internal sealed class ReturnComputationFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<SparqlResultsStream> computation2;
        [DebuggerNonUserCode]
        internal ReturnComputationFunc(FSharpAsync<SparqlResultsStream> computation2) : base() {
            this.computation2 = computation2; }
        public override FSharpAsync<SparqlResultsStream> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
            return computation2; } }

    /// <summary>
    /// Runs computation1, the header loop, to completion, then runs what part2 returns; an
    /// exception in the first part skips the second.
    /// </summary>
    [Serializable]
    internal sealed class SequenceFunc : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2;
        [DebuggerNonUserCode]
        internal SequenceFunc(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2) : base() {
            this.computation1 = computation1;
            this.part2 = part2; }
        public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt) {
            return AsyncPrimitives.Bind<SparqlResultsStream, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2); } }

    /// <summary>
    /// Starts the HTTP call on the client's HttpClient and passes the response on.
    /// </summary>
    [Serializable]
    internal sealed class SendRequestFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> {
        public Vallavan.Graph.Server.SparqlHttpClient client;
        public Activity span;
        public CancellationToken cancellationToken;
        public HttpRequestMessage message;
        [DebuggerNonUserCode]
        internal SendRequestFunc(Vallavan.Graph.Server.SparqlHttpClient client, Activity span, CancellationToken cancellationToken, HttpRequestMessage message) : base() {
            this.client = client;
            this.span = span;
            this.cancellationToken = cancellationToken;
            this.message = message; }
        public override FSharpAsync<SparqlResultsStream> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // ResponseHeadersRead completes the send once headers arrive and leaves the body
            // unread, so later steps can stream it; the task is already running when AwaitTask
            // wraps it.
            FSharpAsync<HttpResponseMessage> computation = FSharpAsync.AwaitTask<HttpResponseMessage>(client.http.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, cancellationToken));
            return AsyncPrimitives.MakeAsync<SparqlResultsStream>(
              new AwaitResponseFunc(span, cancellationToken, computation)); } }

    /// <summary>
    /// Tags the status, then either passes straight on for success or reads the body and throws for
    /// any other status; ProcessResponseDelayFunc runs only after this check completes without an
    /// exception.
    /// </summary>
    [Serializable]
    internal sealed class HandleResponseFunc : FSharpFunc<HttpResponseMessage, FSharpAsync<SparqlResultsStream>> {
        public Activity span;
        public CancellationToken cancellationToken;
        [DebuggerNonUserCode]
        internal HandleResponseFunc(Activity span, CancellationToken cancellationToken) : base() {
            this.span = span;
            this.cancellationToken = cancellationToken; }
        public override FSharpAsync<SparqlResultsStream> Invoke(HttpResponseMessage responseMessage) {
            SetTag(span, "response.status.code", responseMessage.StatusCode);
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
            FSharpAsync<Microsoft.FSharp.Core.Unit> e;
            // IsSuccessStatusCode is true for 200 through 299; a 404, for example, takes the else
            // branch and reads the body before throwing.
            if (responseMessage.IsSuccessStatusCode) {
                e = DefaultAsyncBuilder.Zero(); }
            else {
                // The body is read as text only on failure, so its content can travel in the
                // exception; on success it stays unread for the result stream.
                FSharpAsync<string> computation = 
                  FSharpAsync.AwaitTask<string>(responseMessage.Content.ReadAsStringAsync(cancellationToken));
                e = AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
                  new ReadErrorBodyFunc(span, responseMessage, computation)); }
            computation1 = e;
            // On a non-success status the first part always throws, since EnsureSuccessStatusCode
            // rejects the same status, so this delayed step runs only for 2xx responses.
            FSharpAsync<SparqlResultsStream> computation2 = DefaultAsyncBuilder.Delay<SparqlResultsStream>(
              new ProcessResponseDelayFunc(cancellationToken, responseMessage));
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2 = new ReturnResultFunc(computation2);
            return AsyncPrimitives.MakeAsync<SparqlResultsStream>(
              new SequenceResultFunc(computation1, part2)); } }

    /// <summary>
    /// Awaits the send and feeds the HttpResponseMessage into HandleResponseFunc with the same span
    /// and token.
    /// </summary>
    [Serializable]
    internal sealed class AwaitResponseFunc : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn> {
        public Activity span;
        public CancellationToken cancellationToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<HttpResponseMessage> computation;
        [DebuggerNonUserCode]
        internal AwaitResponseFunc(Activity span, CancellationToken cancellationToken, FSharpAsync<HttpResponseMessage> computation) : base() {
            this.span = span;
            this.cancellationToken = cancellationToken;
            this.computation = computation; }
        public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt) {
            return AsyncPrimitives.Bind<SparqlResultsStream, HttpResponseMessage>(ctxt, computation, new HandleResponseFunc(span, cancellationToken)); } }

    /// <summary>
    /// Unit continuation that hands back the delayed response processing.
    /// </summary>
    [Serializable]
    internal sealed class ReturnResultFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<SparqlResultsStream> computation2;
        [DebuggerNonUserCode]
        internal ReturnResultFunc(FSharpAsync<SparqlResultsStream> computation2) : base() {
            this.computation2 = computation2; }
        public override FSharpAsync<SparqlResultsStream> Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
            return computation2; } }

    /// <summary>
    /// Runs the status check first and the response processing second, so no result is built from a
    /// failed response.
    /// </summary>
    [Serializable]
    internal sealed class SequenceResultFunc : FSharpFunc<AsyncActivation<SparqlResultsStream>, AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2;
        [DebuggerNonUserCode]
        internal SequenceResultFunc(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> part2) : base() {
            this.computation1 = computation1;
            this.part2 = part2; }
        public override AsyncReturn Invoke(AsyncActivation<SparqlResultsStream> ctxt) {
            return AsyncPrimitives.Bind<SparqlResultsStream, Microsoft.FSharp.Core.Unit>(ctxt, computation1, part2); } }

    /// <summary>
    /// The with-handler of the status check; it never returns a value, so every exception it
    /// catches leaves as a SparqlHttpClientException.
    /// </summary>
    [Serializable]
    internal sealed class HandleSendExceptionFunc : FSharpFunc<Exception, FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
        public Activity span;
        public string responseMessageString;
        [DebuggerNonUserCode]
        internal HandleSendExceptionFunc(Activity span, string responseMessageString) : base() {
            this.span = span;
            this.responseMessageString = responseMessageString; }
        public override FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(Exception ex) {
            SetError(span, ex);
            // The server's error body becomes the exception message while the HTTP exception stays
            // as the inner exception; the span is marked as errored before the throw.
            throw new Vallavan.Graph.Server.SparqlHttpClientException(responseMessageString, ex); } }

    /// <summary>
    /// Runs the delayed status check under a try-with, so the exception it raises passes through
    /// HandleSendExceptionFunc.
    /// </summary>
    [Serializable]
    internal sealed class TryWithErrorFunc : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
        public Activity span;
        public string responseMessageString;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
        [DebuggerNonUserCode]
        internal TryWithErrorFunc(Activity span, string responseMessageString, FSharpAsync<Microsoft.FSharp.Core.Unit> computation) : base() {
            this.span = span;
            this.responseMessageString = responseMessageString;
            this.computation = computation; }
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, computation, new HandleSendExceptionFunc(span, responseMessageString)); } }

    /// <summary>
    /// Receives the error body text and builds the guarded status check around it.
    /// </summary>
    [Serializable]
    internal sealed class ThrowOnErrorBodyFunc : FSharpFunc<string, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public Activity span;
        public HttpResponseMessage responseMessage;
        [DebuggerNonUserCode]
        internal ThrowOnErrorBodyFunc(Activity span, HttpResponseMessage responseMessage) : base() {
            this.span = span;
            this.responseMessage = responseMessage; }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(string responseMessageString) {
            // Delay puts the EnsureSuccessStatusCode call inside the try-with; called directly
            // here, its exception would escape outside the handler and the span would not be
            // marked.
            FSharpAsync<Microsoft.FSharp.Core.Unit> computation = DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
              new EnsureSuccessFunc(responseMessage));
            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(
              new TryWithErrorFunc(span, responseMessageString, computation)); } }

    /// <summary>
    /// Awaits the body read and hands the text to ThrowOnErrorBodyFunc.
    /// </summary>
    [Serializable]
    internal sealed class ReadErrorBodyFunc : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.Unit>, AsyncReturn> {
        public Activity span;
        public HttpResponseMessage responseMessage;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<string> computation;
        [DebuggerNonUserCode]
        internal ReadErrorBodyFunc(Activity span, HttpResponseMessage responseMessage, FSharpAsync<string> computation) : base() {
            this.span = span;
            this.responseMessage = responseMessage;
            this.computation = computation; }
        public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
            return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, string>(ctxt, computation, new ThrowOnErrorBodyFunc(span, responseMessage)); } }

    /// <summary>
    /// Raises the HTTP library's exception for a non-success status; this chain creates it only
    /// after IsSuccessStatusCode was false, so here it always throws.
    /// </summary>
    [Serializable]
    internal sealed class EnsureSuccessFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
        public HttpResponseMessage responseMessage;
        [DebuggerNonUserCode]
        internal EnsureSuccessFunc(HttpResponseMessage responseMessage) : base() {
            this.responseMessage = responseMessage; }
        public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
            // EnsureSuccessStatusCode throws HttpRequestException for any status outside 200 to
            // 299 and otherwise returns the same message, which is discarded.
            HttpResponseMessage _ = responseMessage.EnsureSuccessStatusCode();
            return DefaultAsyncBuilder.Zero(); } }

    [Serializable]
    internal sealed partial class ProcessResponseDelayFunc : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<SparqlResultsStream>> {
        /// <summary>
        /// The same token passed to SendAsync, kept with the response for its delayed processing.
        /// </summary>
        public CancellationToken cancellationToken;
        public HttpResponseMessage responseMessage;
    }
}
}
