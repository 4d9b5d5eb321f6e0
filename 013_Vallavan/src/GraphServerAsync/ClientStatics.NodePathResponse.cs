/*
 * Builds the F# async workflows that turn Graph server HTTP responses into GraphNodePath values,
 * written as chains of closure classes that each capture what one step needs and hand off to the
 * next. One chain reads a whole response stream as a single JSON document and parses one path,
 * disposing the document and pairing the parse with a stream-release step. The other is a lazy
 * AsyncSeq for many node ids: it opens a trace span, reads the current cancellation token, gathers
 * the ids into a block, POSTs them, and streams the paths back. NodePathCounter and
 * PathCountRecorder share one FSharpRef counter so the final count can be read after the sequence
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading;
using App.Comparison;
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog.Events;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Graph.Server;

namespace GraphServerAsync;

internal static partial class ClientStatics
{
    internal sealed partial class CancellableComputation : FSharpFunc<CancellationToken, FSharpAsync<GraphNodePath>>
    {
        /// <summary>
        /// Holds the parse workflow and the stream-release workflow until the ambient cancellation
        /// token is known.
        /// </summary>
        internal CancellableComputation(FSharpAsync<GraphNodePath> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        /// <summary>
        /// Both workflows and the token go to
        /// AsyncContinuationHelpers.CreateCompensatedComputation. FromContinuations runs the
        /// continuation set it returns, so this result completes on whatever path that helper
        /// takes.
        /// </summary>
        public override FSharpAsync<GraphNodePath> Invoke(CancellationToken ct) =>
            FSharpAsync.FromContinuations<GraphNodePath>(
                AsyncContinuationHelpers.CreateCompensatedComputation(computation, compensation, ct)
            );
    }

    [Serializable]
    internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<GraphNodePath>, AsyncReturn>
    {
        /// <summary>
        /// Yields the ambient cancellation token. The binder field below receives it.
        /// </summary>
        public FSharpAsync<CancellationToken> computation;
        public FSharpFunc<CancellationToken, FSharpAsync<GraphNodePath>> binder;

        internal BindCancellationToken(
            FSharpAsync<CancellationToken> computation,
            FSharpFunc<CancellationToken, FSharpAsync<GraphNodePath>> binder
        )
        {
            this.computation = computation;
            this.binder = binder;
        }

        /// <summary>
        /// Runs the token workflow, then passes its result to the binder, which is a
        /// CancellableComputation when built by DelayedCancellableComputation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<GraphNodePath> ctxt) =>
            AsyncPrimitives.Bind<GraphNodePath, CancellationToken>(ctxt, computation, binder);
    }

    /// <summary>
    /// Delayed entry for the compensated parse. The builder's Delay means nothing is read until the
    /// workflow is started.
    /// </summary>
    [Serializable]
    internal sealed class DelayedCancellableComputation : FSharpFunc<Unit, FSharpAsync<GraphNodePath>>
    {
        public FSharpAsync<GraphNodePath> computation;
        public FSharpAsync<Unit> compensation;

        internal DelayedCancellableComputation(FSharpAsync<GraphNodePath> computation, FSharpAsync<Unit> compensation)
        {
            this.computation = computation;
            this.compensation = compensation;
        }

        public override FSharpAsync<GraphNodePath> Invoke(Unit unitVar)
        {
            // FSharpAsync.CancellationToken yields the token of the run that executes this
            // workflow, not one captured at construction.
            var cancellationTokenAsync = FSharpAsync.CancellationToken;
            var withToken = new CancellableComputation(computation, compensation);
            // The chain is token, then CancellableComputation, then the compensated parse
            // workflow.
            return AsyncPrimitives.MakeAsync<GraphNodePath>(new BindCancellationToken(cancellationTokenAsync, withToken));
        }
    }

    /// <summary>
    /// Turns a response stream into one GraphNodePath. It parses the stream as a single JSON
    /// document, so the whole body is read before any path is built.
    /// </summary>
    [Serializable]
    internal sealed class ParseResponseStream : FSharpFunc<Stream, FSharpAsync<GraphNodePath>>
    {
        public FSharpFunc<int, bool> isFlowNode;
        public CancellationToken cancellationToken;

        internal ParseResponseStream(FSharpFunc<int, bool> isFlowNode, CancellationToken cancellationToken)
        {
            this.isFlowNode = isFlowNode;
            this.cancellationToken = cancellationToken;
        }

        public override FSharpAsync<GraphNodePath> Invoke(Stream responseStream)
        {
            // Skip lets the document contain JSON comments without failing the parse. Trailing
            // commas are still rejected.
            var documentOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
            var parseDocument = FSharpAsync.AwaitTask<JsonDocument>(
                JsonDocument.ParseAsync(responseStream, documentOptions, cancellationToken)
            );
            // BindJsonDocument awaits the parsed document, then UseJsonDocument disposes it once
            // the path has been built.
            var parsePath = AsyncPrimitives.MakeAsync<GraphNodePath>(new BindJsonDocument(isFlowNode, parseDocument));
            // Delayed so the stream is only touched when the release step actually runs.
            var releaseStream = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new ResponseStreamDiscard(responseStream)
            );
            // Wraps everything in Delay so that building this value starts no I/O. Parsing begins
            // only when the returned workflow is run.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<GraphNodePath>(
                new DelayedCancellableComputation(parsePath, releaseStream)
            );
        }
    }

    /// <summary>
    /// Entry step for the single-path chain: awaits the response stream, then hands it to
    /// ParseResponseStream with the captured predicate and token.
    /// </summary>
    [Serializable]
    internal sealed class BindResponseStream2 : FSharpFunc<AsyncActivation<GraphNodePath>, AsyncReturn>
    {
        public FSharpFunc<int, bool> isFlowNode;
        public CancellationToken cancellationToken;
        public FSharpAsync<Stream> computation;

        internal BindResponseStream2(
            FSharpFunc<int, bool> isFlowNode,
            CancellationToken cancellationToken,
            FSharpAsync<Stream> computation
        )
        {
            this.isFlowNode = isFlowNode;
            this.cancellationToken = cancellationToken;
            this.computation = computation;
        }

        /// <summary>
        /// The token captured here is the one JsonDocument.ParseAsync observes. It is distinct from
        /// the ambient token read later by DelayedCancellableComputation.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<GraphNodePath> ctxt) =>
            AsyncPrimitives.Bind<GraphNodePath, Stream>(
                ctxt,
                computation,
                new ParseResponseStream(isFlowNode, cancellationToken)
            );
    }

    /// <summary>
    /// Final synchronous step: it converts an already parsed document into a path and returns it as
    /// a completed workflow.
    /// </summary>
    [Serializable]
    internal sealed class ParseJsonDocument : FSharpFunc<JsonDocument, FSharpAsync<GraphNodePath>>
    {
        public FSharpFunc<int, bool> isFlowNode;

        internal ParseJsonDocument(FSharpFunc<int, bool> isFlowNode)
        {
            this.isFlowNode = isFlowNode;
        }

        public override FSharpAsync<GraphNodePath> Invoke(JsonDocument document)
        {
            // A fresh node map per document means nodes are never shared between separate
            // responses.
            var nodeMap = new Dictionary<int, GraphNode>();
            // isFlowNode is passed through to the parser unchanged.
            var path = GraphServiceJsonParser.parseGraphNodePath(document.RootElement, isFlowNode, nodeMap);
            return AsyncPrimitives.MakeAsync<GraphNodePath>(new ReturnNodePath(path));
        }
    }

    /// <summary>
    /// Using disposes the JsonDocument when ParseJsonDocument's workflow finishes or fails. This
    /// releases the document's pooled buffers.
    /// </summary>
    [Serializable]
    internal sealed class UseJsonDocument : FSharpFunc<JsonDocument, FSharpAsync<GraphNodePath>>
    {
        public FSharpFunc<int, bool> isFlowNode;

        internal UseJsonDocument(FSharpFunc<int, bool> isFlowNode)
        {
            this.isFlowNode = isFlowNode;
        }

        /// <summary>
        /// The document must stay undisposed until parseGraphNodePath returns, so parsing happens
        /// inside this scope.
        /// </summary>
        public override FSharpAsync<GraphNodePath> Invoke(JsonDocument document) =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Using<JsonDocument, GraphNodePath>(
                document,
                new ParseJsonDocument(isFlowNode)
            );
    }

    /// <summary>
    /// Binds the document-parsing workflow to UseJsonDocument, so disposal always wraps the parse.
    /// </summary>
    [Serializable]
    internal sealed class BindJsonDocument : FSharpFunc<AsyncActivation<GraphNodePath>, AsyncReturn>
    {
        public FSharpFunc<int, bool> isFlowNode;
        public FSharpAsync<JsonDocument> computation;

        internal BindJsonDocument(FSharpFunc<int, bool> isFlowNode, FSharpAsync<JsonDocument> computation)
        {
            this.isFlowNode = isFlowNode;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<GraphNodePath> ctxt) =>
            AsyncPrimitives.Bind<GraphNodePath, JsonDocument>(ctxt, computation, new UseJsonDocument(isFlowNode));
    }

    /// <summary>
    /// Completes the workflow with an already computed path, without scheduling further work.
    /// </summary>
    [Serializable]
    internal sealed class ReturnNodePath : FSharpFunc<AsyncActivation<GraphNodePath>, AsyncReturn>
    {
        public GraphNodePath result;

        internal ReturnNodePath(GraphNodePath result)
        {
            this.result = result;
        }

        public override AsyncReturn Invoke(AsyncActivation<GraphNodePath> ctxt) =>
            AsyncActivation<GraphNodePath>.Success(ctxt, result);
    }

    /// <summary>
    /// Entry thunk for the multi-path sequence. It ties a "GetNodePathsAsync" activity to the
    /// sequence's lifetime.
    /// </summary>
    [Serializable]
    internal sealed class NodePathSequenceStart : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public DataStream<int> nodeIds;

        internal NodePathSequenceStart(GraphHttpClient client, DataStream<int> nodeIds)
        {
            this.Client = client;
            this.nodeIds = nodeIds;
        }

        /// <summary>
        /// AsyncSeq Using disposes the activity when enumeration ends, so the span covers the
        /// request and all streamed paths.
        /// </summary>
        public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar) =>
            AsyncSeqExtensions.asyncSeq.Using<Activity, GraphNodePath>(
                GraphHttpClient.trace.Info("GetNodePathsAsync"),
                new NodePathSequenceWithSpan(Client, nodeIds)
            );
    }

    /// <summary>
    /// Tags the span with server info and the input block, then defers the actual request.
    /// </summary>
    [Serializable]
    internal sealed class NodePathSequenceWithSpan : FSharpFunc<Activity, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public DataStream<int> nodeIds;

        internal NodePathSequenceWithSpan(GraphHttpClient client, DataStream<int> nodeIds)
        {
            this.Client = client;
            this.nodeIds = nodeIds;
        }

        public override IAsyncEnumerable<GraphNodePath> Invoke(Activity span)
        {
            Client.addServerInfoTags(span);
            var builder = AsyncSeqExtensions.asyncSeq;

            // Only a block-shaped input has its ids available here. Otherwise tagging waits for
            // PostNodeIdsRequest.
            if (nodeIds.IsBlock)
            {
                Typex_OTel.SetTag(span, "node_ids.count", (object)nodeIds._block);
            }

            // Combining with an empty sequence leaves the output unchanged. The delay keeps the
            // request from being sent until the consumer starts iterating.
            return builder.Combine<GraphNodePath>(
                AsyncSeq.empty<GraphNodePath>(),
                AsyncSeq.delay<GraphNodePath>(new NodePathSequenceDelayed(Client, nodeIds, span))
            );
        }
    }

    /// <summary>
    /// Reads the enumeration's cancellation token so later steps can pass it to deserialization.
    /// </summary>
    [Serializable]
    internal sealed class NodePathSequenceDelayed : FSharpFunc<Unit, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public DataStream<int> nodeIds;
        public Activity span;

        internal NodePathSequenceDelayed(GraphHttpClient client, DataStream<int> nodeIds, Activity span)
        {
            this.Client = client;
            this.nodeIds = nodeIds;
            this.span = span;
        }

        public override IAsyncEnumerable<GraphNodePath> Invoke(Unit unitVar) =>
            AsyncSeqExtensions.asyncSeq.Bind<CancellationToken, GraphNodePath>(
                FSharpAsync.CancellationToken,
                new NodePathSequenceFromBlock(Client, nodeIds, span)
            );
    }

    /// <summary>
    /// Materializes the node-id stream into an ImmutableArray before the request is built.
    /// </summary>
    [Serializable]
    internal sealed class NodePathSequenceFromBlock : FSharpFunc<CancellationToken, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public DataStream<int> nodeIds;
        public Activity span;

        internal NodePathSequenceFromBlock(GraphHttpClient client, DataStream<int> nodeIds, Activity span)
        {
            this.Client = client;
            this.nodeIds = nodeIds;
            this.span = span;
        }

        /// <summary>
        /// toBlockAsync must finish reading every id before the POST is sent, because the request
        /// body needs the whole array.
        /// </summary>
        public override IAsyncEnumerable<GraphNodePath> Invoke(CancellationToken cancellationToken) =>
            AsyncSeqExtensions.asyncSeq.Bind<ImmutableArray<int>, GraphNodePath>(
                DataStream.toBlockAsync<int>(nodeIds),
                new PostNodeIdsRequest(Client, span, cancellationToken)
            );
    }

    /// <summary>
    /// Builds and sends the POST for one id block, then streams its response into paths.
    /// </summary>
    [Serializable]
    internal sealed class PostNodeIdsRequest : FSharpFunc<ImmutableArray<int>, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public Activity span;
        public CancellationToken cancellationToken;

        internal PostNodeIdsRequest(GraphHttpClient client, Activity span, CancellationToken cancellationToken)
        {
            this.Client = client;
            this.span = span;
            this.cancellationToken = cancellationToken;
        }

        public override IAsyncEnumerable<GraphNodePath> Invoke(ImmutableArray<int> nodeIds)
        {
            // The set removes duplicates for the count tag and for filtering the response. For
            // example, ids [5,5,7] tag a count of 2, while the body still sends [5,5,7].
            var nodeIdSet = new HashSet<int>(nodeIds);
            Typex_OTel.SetTag(span, "node_ids_set.count", (object)nodeIdSet.Count);

            // NewBlock wraps the array just gathered, so the block branch below applies to it.
            var nodeIdStream = DataStream<int>.NewBlock(nodeIds);
            HttpContent content;

            if (nodeIdStream.IsBlock)
            {
                // Null options use the serializer defaults, giving a plain JSON number array such
                // as [5,5,7].
                var requestBytes = JsonSerializer.SerializeToUtf8Bytes<ImmutableArray<int>>(
                    nodeIdStream._block,
                    (JsonSerializerOptions?)null
                );

                // The check skips decoding the bytes back to a string unless verbose logging is
                // enabled.
                if (Client.logger.IsEnabled(LogEventLevel.Verbose))
                {
                    Client.logger.Verbose<string, string>(
                        "{Descriptor:l} request content\n{RequestContent}",
                        "GraphHttpClient",
                        Encoding.UTF8.GetString(requestBytes)
                    );
                }

                content = new ByteArrayContent(requestBytes);
            }
            else
            {
                // Streams ids as JSON numbers through NodeIdWriter instead of buffering them into
                // one byte array.
                content = new DataStreamToUtf8JsonContent<int>(nodeIdStream._reader, NodeIdWriter.Instance);
            }

            var serverInfo = Client.serverInfo;
            // The endpoint is serverInfo.cau joined with "graphNodePath", resolved against
            // serverInfo.cat as the base.
            var uri = new Uri(serverInfo.cat, Path.Combine(serverInfo.cau, "graphNodePath"));

            // The sequence waits for httpPostAsync's response stream before any path is produced.
            return AsyncSeqExtensions.asyncSeq.Bind<Stream, GraphNodePath>(
                Client.httpPostAsync(uri, content),
                new UseResponseStream(Client, span, cancellationToken, nodeIdSet)
            );
        }
    }

    /// <summary>
    /// Writes one node id as a bare JSON number inside the array that DataStreamToUtf8JsonContent
    /// writes.
    /// </summary>
    [Serializable]
    internal sealed class NodeIdWriter : OptimizedClosures.FSharpFunc<Utf8JsonWriter, int, Unit>
    {
        internal NodeIdWriter()
        {
        }

        public override Unit Invoke(Utf8JsonWriter writer, int nodeId)
        {
            writer.WriteNumberValue(nodeId);
            // Null is F#'s runtime representation of unit.
            return null!;
        }

        /// <summary>
        /// The writer is stateless, so one shared instance serves every request.
        /// </summary>
        internal static readonly NodeIdWriter Instance = new NodeIdWriter();
    }

    /// <summary>
    /// Streams top-level elements of the response array into paths, counts them, and records the
    /// total.
    /// </summary>
    [Serializable]
    internal sealed class ParseResponseNodePaths : FSharpFunc<Stream, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public Activity span;
        public CancellationToken cancellationToken;
        public HashSet<int> nodeIdSet;

        internal ParseResponseNodePaths(
            GraphHttpClient client,
            Activity span,
            CancellationToken cancellationToken,
            HashSet<int> nodeIdSet
        )
        {
            this.Client = client;
            this.span = span;
            this.cancellationToken = cancellationToken;
            this.nodeIdSet = nodeIdSet;
        }

        public override IAsyncEnumerable<GraphNodePath> Invoke(Stream responseStream)
        {
            // DeserializeAsyncEnumerable yields each element of the root JSON array as it is read,
            // so paths can reach the consumer before the body ends.
            var documents = JsonSerializer.DeserializeAsyncEnumerable<JsonElement>(
                responseStream,
                GraphHttpClient.jsonSerializerOptions,
                cancellationToken
            );
            // Shared mutable cell: NodePathCounter writes to it during enumeration and
            // PathCountRecorder reads it afterwards.
            var pathCount = new FSharpRef<int>(0);
            // NodeIdFilter receives the set of requested ids, so the parser works against the
            // de-duplicated ids.
            var paths = GraphServiceJsonParser.parseGraphNodePathsAsync(documents, new NodeIdFilter(nodeIdSet));

            // The delayed recorder is reached only after every parsed path has gone through the
            // counter, so it sees the final count.
            return AsyncSeqExtensions.asyncSeq.Combine<GraphNodePath>(
                AsyncSeq.collect<GraphNodePath, GraphNodePath>(new NodePathCounter(Client, pathCount), paths),
                AsyncSeq.delay<GraphNodePath>(new PathCountRecorder(span, pathCount))
            );
        }
    }

    /// <summary>
    /// Ensures the response stream is disposed when the path sequence finishes, fails, or is
    /// abandoned.
    /// </summary>
    [Serializable]
    internal sealed class UseResponseStream : FSharpFunc<Stream, IAsyncEnumerable<GraphNodePath>>
    {
        public GraphHttpClient Client;
        public Activity span;
        public CancellationToken cancellationToken;
        public HashSet<int> nodeIdSet;

        internal UseResponseStream(
            GraphHttpClient client,
            Activity span,
            CancellationToken cancellationToken,
            HashSet<int> nodeIdSet
        )
        {
            this.Client = client;
            this.span = span;
            this.cancellationToken = cancellationToken;
            this.nodeIdSet = nodeIdSet;
        }

        public override IAsyncEnumerable<GraphNodePath> Invoke(Stream responseStream) =>
            AsyncSeqExtensions.asyncSeq.Using<Stream, GraphNodePath>(
                responseStream,
                new ParseResponseNodePaths(Client, span, cancellationToken, nodeIdSet)
            );
    }

    [Serializable]
    internal sealed partial class NodePathCounter : FSharpFunc<GraphNodePath, IAsyncEnumerable<GraphNodePath>>
    {
        /// <summary>
        /// The same FSharpRef instance that PathCountRecorder reads. Sharing one reference is what
        /// makes the recorded count match the paths emitted.
        /// </summary>
        public GraphHttpClient Client;
        public FSharpRef<int> counter;

        internal NodePathCounter(GraphHttpClient client, FSharpRef<int> counter)
        {
            this.Client = client;
            this.counter = counter;
        }
    }
}
