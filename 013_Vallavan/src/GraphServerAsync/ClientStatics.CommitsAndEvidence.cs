/*
 * Builds, as F# function objects, the async pieces of client calls: a lazy sequence of integers
 * streamed from the server's insightEvidence endpoint, plus small steps that bind computations or
 * finish with an immutable Insight array. FindCommitsUsing opens a trace Activity,
 * TracedFindCommits tags it and fetches the cancellation token, BuildEvidenceRequest forms the URI
 * and issues the GET, and DeserializeEvidence with ElementToInt turns the streamed JSON array into
 * ints. Each stage keeps its captured values in public fields and passes them on.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using FSharp.Control;
using AsyncSeq = FSharp.Control.AsyncSeq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Graph.Server;

namespace GraphServerAsync
{
    internal static partial class ClientStatics
    {
        internal sealed partial class ConstantComputation : FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>>
        {
            /// <summary>
            /// Ignores its unit argument and returns computation2 on every call; that work runs
            /// only once the returned async is started.
            /// </summary>
            public override FSharpAsync<ImmutableArray<Insight>> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        [Serializable]
        internal sealed class BindContinuation : FSharpFunc<AsyncActivation<ImmutableArray<Insight>>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>> part2;

            internal BindContinuation(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<Insight>> ctxt)
            {
                // Runs computation1 in this activation context, then calls part2 for the
                // computation whose Insight array becomes the result; if computation1 fails or is
                // cancelled, part2 is skipped.
                return AsyncPrimitives.Bind<ImmutableArray<Insight>, Unit>(ctxt, computation1, part2);
            }
        }

        [Serializable]
        internal sealed class BuilderToAsync : FSharpFunc<Unit, FSharpAsync<ImmutableArray<Insight>>>
        {
            public ImmutableArray<Insight>.Builder builder;

            internal BuilderToAsync(ImmutableArray<Insight>.Builder builder)
            {
                this.builder = builder;
            }

            public override FSharpAsync<ImmutableArray<Insight>> Invoke(Unit unitVar)
            {
                // The snapshot is taken when this runs, not when the object is built, so items
                // added to the builder before then are included.
                ImmutableArray<Insight> insights = builder.ToImmutable();
                return AsyncPrimitives.MakeAsync<ImmutableArray<Insight>>(new SuccessContinuation(insights));
            }
        }

        [Serializable]
        internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<ImmutableArray<Insight>>, AsyncReturn>
        {
            public ImmutableArray<Insight> value;

            internal SuccessContinuation(ImmutableArray<Insight> value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ImmutableArray<Insight>> ctxt)
            {
                // Completes the activation at once with the stored array.
                return AsyncActivation<ImmutableArray<Insight>>.Success(ctxt, value);
            }
        }

        [Serializable]
        internal sealed class FindCommitsUsing : FSharpFunc<Unit, IAsyncEnumerable<int>>
        {
            public GraphHttpClient Client;
            public int originId;
            public int commitNode;

            internal FindCommitsUsing(GraphHttpClient client, int originId, int commitNode)
            {
                this.Client = client;
                this.originId = originId;
                this.commitNode = commitNode;
            }

            public override IAsyncEnumerable<int> Invoke(Unit unitVar)
            {
                AsyncSeq.AsyncSeqBuilder builder = AsyncSeqExtensions.asyncSeq;
                // The Activity is disposed when the enumeration ends, fails or is abandoned, so
                // the HTTP call and JSON reading below fall inside its span.
                return builder.Using<Activity, int>(GraphHttpClient.trace.Info("FindCommitsAsync"), new TracedFindCommits(Client, originId, commitNode));
            }
        }

        [Serializable]
        internal sealed class TracedFindCommits : FSharpFunc<Activity, IAsyncEnumerable<int>>
        {
            public GraphHttpClient Client;
            public int originId;
            public int commitNode;

            internal TracedFindCommits(GraphHttpClient client, int originId, int commitNode)
            {
                this.Client = client;
                this.originId = originId;
                this.commitNode = commitNode;
            }

            public override IAsyncEnumerable<int> Invoke(Activity span)
            {
                Client.addServerInfoTags(span);
                Typex_OTel.SetTagSafe(span, "origin.id", (object)originId);
                // Binding FSharpAsync.CancellationToken yields the token of the enumerating
                // computation; it reaches the JSON reader so that cancelling the enumeration stops
                // the streaming read.
                return AsyncSeqExtensions.asyncSeq.Bind<CancellationToken, int>(FSharpAsync.CancellationToken, new BuildEvidenceRequest(Client, originId, commitNode));
            }
        }

        [Serializable]
        internal sealed class BuildEvidenceRequest : FSharpFunc<CancellationToken, IAsyncEnumerable<int>>
        {
            public GraphHttpClient Client;
            public int originId;
            public int commitNode;

            internal BuildEvidenceRequest(GraphHttpClient client, int originId, int commitNode)
            {
                this.Client = client;
                this.originId = originId;
                this.commitNode = commitNode;
            }

            public override IAsyncEnumerable<int> Invoke(CancellationToken cancellationToken)
            {
                GraphServerInfo serverInfo = Client.serverInfo;
                // basePath joined with insightEvidence is resolved against baseUri, then passed
                // through four &= steps, innermost first, each given a name and a value:
                // startNodeId, predicateUri (the al namespace URI followed by the ProceduralFlow
                // label literal), insightKind 0 and commitNodeId. For example, originId 7 and
                // commitNode 42 give startNodeId 7 and commitNodeId 42.
                Uri evidenceUri =
                    UrisModule.op_AmpEquals(
                        UrisModule.op_AmpEquals(
                            UrisModule.op_AmpEquals(
                                UrisModule.op_AmpEquals(
                                    new Uri(serverInfo.baseUri, Path.Combine(serverInfo.basePath, "insightEvidence")),
                                    "startNodeId", (object)originId),
                                "predicateUri", (object)new Uri(string.Concat(RdfNamespaces.al.uri, SemanticMeta.edgeLabels.Literal(EdgeLabel.ProceduralFlow)))),
                            "insightKind", (object)0),
                        "commitNodeId", (object)commitNode);
                // The GET is issued only when enumeration reaches this bind; its response stream
                // goes to DeserializeEvidence.
                return AsyncSeqExtensions.asyncSeq.Bind<Stream, int>(Client.httpGetAsync(evidenceUri), new DeserializeEvidence(cancellationToken));
            }
        }

        [Serializable]
        internal sealed class DeserializeEvidence : FSharpFunc<Stream, IAsyncEnumerable<int>>
        {
            public CancellationToken cancellationToken;

            internal DeserializeEvidence(CancellationToken cancellationToken)
            {
                this.cancellationToken = cancellationToken;
            }

            public override IAsyncEnumerable<int> Invoke(Stream responseStream)
            {
                // The body is read as a JSON array, element by element, and is not buffered whole;
                // collect flattens the one-item sequence made for each element, so [3, 5] yields 3
                // then 5, and [] yields nothing.
                return AsyncSeq.collect<JsonElement, int>(
                    ElementToInt.Instance,
                    JsonSerializer.DeserializeAsyncEnumerable<JsonElement>(responseStream, GraphHttpClient.jsonSerializerOptions, cancellationToken));
            }
        }

        [Serializable]
        internal sealed class ElementToInt : FSharpFunc<JsonElement, IAsyncEnumerable<int>>
        {
            /// <summary>
            /// Holds no state, so one shared instance serves every call.
            /// </summary>
            internal static readonly ElementToInt Instance = new ElementToInt();

            internal ElementToInt()
            {
            }

            public override IAsyncEnumerable<int> Invoke(JsonElement elem)
            {
                // GetInt32 throws when the element is not a number that fits in an Int32, and that
                // exception ends the enumeration.
                return AsyncSeq.singleton<int>(elem.GetInt32());
            }
        }
    }
}
