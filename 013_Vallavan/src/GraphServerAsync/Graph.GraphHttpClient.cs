/*
 * Fetches insights from the graph server for the commit and object node ids it is given, and turns
 * the JSON reply into a frozen map from int ids to sets of Insight. Each class is one step in a
 * chain of asynchronous continuations. FetchInsightsBinder obtains a CancellationToken and hands
 * it to ImmediateInsightsContext, which builds the request URI and binds the HTTP GET.
 * BindResponseStream3 and ParseInitialInsightsStream deserialize the response body, and
 * BuildInsightsFromRaw hands the records to LoadInitialInsights. That step fills a dictionary of
 * initial insights keyed by id, and only after that loop ends does LoadPropagatedInsights resolve
 * each propagated record's ids against the same dictionary, before PropagationState produces the
 * result. The Activity span is passed along so the steps can tag it.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Threading;
using Microsoft.FSharp.Collections;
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
        internal sealed partial class ImmediateInsightsContext : FSharpFunc<CancellationToken, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            /// <summary>
            /// Builds the request URI from the server info on Client and records it on the span. It
            /// returns an async that binds the GET response stream to the parsing step, forwarding
            /// the given token so deserialization can be cancelled.
            /// </summary>
            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(CancellationToken cancellationToken)
            {
                Uri uri;
                GraphServerInfo graphServerInfo = this.Client.serverInfo;
                // new Uri(baseUri, relative) resolves the combined path by relative-URI rules, so
                // the result depends on whether baseUri ends with a slash. The three &= calls pair
                // predicateUri, commitNodeId and alObjectId with their values. predicateUri is the
                // al namespace URI joined with the literal of the ProceduralFlow edge label, and
                // alObjectId carries baseObjectNodeId.
                uri = UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(UrisModule.op_AmpEquals(new Uri(graphServerInfo.baseUri, Path.Combine(graphServerInfo.basePath, "insights")), "predicateUri", new Uri(string.Concat(RdfNamespaces.al.uri, SemanticMeta.edgeLabels.Literal(EdgeLabel.ProceduralFlow)))), "commitNodeId", this.commitNodeId), "alObjectId", this.baseObjectNodeId);
                Typex_OTel.SetTagSafe(this.span, "request_uri", uri);
                // The GET computation is bound inside BindResponseStream3, whose continuation
                // parses the returned stream.
                FSharpAsync<Stream> computation = this.Client.httpGetAsync(uri);
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new BindResponseStream3(this.span, cancellationToken, computation));
            }
        }

        /// <summary>
        /// Outermost step: binds computation, which yields a CancellationToken, and passes that
        /// token to a new ImmediateInsightsContext built from the client, the two node ids and the
        /// span. The request therefore uses the token supplied by computation rather than one
        /// captured in advance.
        /// </summary>
        [Serializable]
        internal sealed class FetchInsightsBinder : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            /// <summary>
            /// Values copied into a fresh ImmediateInsightsContext on every Invoke.
            /// </summary>
            public GraphHttpClient GraphClient;
            public int commitNodeId;
            public int baseObjectNodeId;
            public Activity span;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<CancellationToken> computation;

            [DebuggerNonUserCode]
            internal FetchInsightsBinder(GraphHttpClient graphClient, int commitNodeId, int baseObjectNodeId, Activity span, FSharpAsync<CancellationToken> computation) : base()
            {
                this.GraphClient = graphClient;
                this.commitNodeId = commitNodeId;
                this.baseObjectNodeId = baseObjectNodeId;
                this.span = span;
                this.computation = computation;
            }

            /// <summary>
            /// A new ImmediateInsightsContext is created per invocation, so the URI is rebuilt each
            /// time this async runs.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt) => AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, CancellationToken>(ctxt, this.computation, new ImmediateInsightsContext(this.GraphClient, this.commitNodeId, this.baseObjectNodeId, this.span));
        }

        /// <summary>
        /// Continuation for the response stream: deserializes it as RawInitialInsights with the
        /// shared serializer options and passes the result to BindRawInitialInsights.
        /// </summary>
        [Serializable]
        internal sealed class ParseInitialInsightsStream : FSharpFunc<Stream, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public Activity span;
            public CancellationToken cancellationToken;

            [DebuggerNonUserCode]
            internal ParseInitialInsightsStream(Activity span, CancellationToken cancellationToken) : base()
            {
                this.span = span;
                this.cancellationToken = cancellationToken;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Stream responseStream)
            {
                Stream item = responseStream;
                // DeserializeAsync returns a ValueTask, so AsTask converts it before AwaitTask;
                // the captured token lets cancellation stop the read.
                FSharpAsync<RawInitialInsights> computation = FSharpAsync.AwaitTask<RawInitialInsights>(JsonSerializer.DeserializeAsync<RawInitialInsights>(item, GraphHttpClient.jsonSerializerOptions, this.cancellationToken).AsTask());
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new BindRawInitialInsights(this.span, computation));
            }
        }

        /// <summary>
        /// Ignores its unit argument and returns the delayed load computation it holds; it is the
        /// second half of SequenceInsightPhases.
        /// </summary>
        [Serializable]
        internal sealed class ReturnDeferredInsights : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2;

            [DebuggerNonUserCode]
            internal ReturnDeferredInsights(FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2) : base()
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar0) => this.computation2;
        }

        /// <summary>
        /// Runs computation1 to completion, then calls part2 with its unit result; the async
        /// returned by part2 supplies the overall result, which is what orders the two phases.
        /// </summary>
        [Serializable]
        internal sealed class SequenceInsightPhases : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2;

            [DebuggerNonUserCode]
            internal SequenceInsightPhases(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2) : base()
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt) => AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, Unit>(ctxt, this.computation1, this.part2);
        }

        /// <summary>
        /// Receives the deserialized records and sequences a no-op unit step before the delayed
        /// LoadInitialInsights.
        /// </summary>
        [Serializable]
        internal sealed class BuildInsightsFromRaw : FSharpFunc<RawInitialInsights, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public Activity span;

            [DebuggerNonUserCode]
            internal BuildInsightsFromRaw(Activity span) : base()
            {
                this.span = span;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(RawInitialInsights rawInsights)
            {
                // Zero is an already-completed unit async used only as the first half of the
                // sequence.
                FSharpAsync<Unit> item2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                // Delay means LoadInitialInsights.Invoke runs only when this async executes, not
                // while it is being built here.
                FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>(new LoadInitialInsights(this.span, rawInsights));
                FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part = new ReturnDeferredInsights(computation2);
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new SequenceInsightPhases(item2, part));
            }
        }

        /// <summary>
        /// Binds the deserialization computation and feeds the resulting RawInitialInsights to a
        /// new BuildInsightsFromRaw carrying the span.
        /// </summary>
        [Serializable]
        internal sealed class BindRawInitialInsights : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            public Activity span;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<RawInitialInsights> computation;

            [DebuggerNonUserCode]
            internal BindRawInitialInsights(Activity span, FSharpAsync<RawInitialInsights> computation) : base()
            {
                this.span = span;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt) => AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, RawInitialInsights>(ctxt, this.computation, new BuildInsightsFromRaw(this.span));
        }

        /// <summary>
        /// Binds the HTTP GET computation and passes the response stream, together with the
        /// captured token, to ParseInitialInsightsStream.
        /// </summary>
        [Serializable]
        internal sealed class BindResponseStream3 : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            public Activity span;
            public CancellationToken cancellationToken;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Stream> computation;

            [DebuggerNonUserCode]
            internal BindResponseStream3(Activity span, CancellationToken cancellationToken, FSharpAsync<Stream> computation) : base()
            {
                this.span = span;
                this.cancellationToken = cancellationToken;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt) => AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, Stream>(ctxt, this.computation, new ParseInitialInsightsStream(this.span, this.cancellationToken));
        }

        /// <summary>
        /// First processing phase: tags the span with the record counts, loops over the initial
        /// records to fill a dictionary, then runs the propagated phase over that same dictionary.
        /// </summary>
        [Serializable]
        internal sealed class LoadInitialInsights : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public Activity span;
            public RawInitialInsights rawInsights;

            [DebuggerNonUserCode]
            internal LoadInitialInsights(Activity span, RawInitialInsights rawInsights) : base()
            {
                this.span = span;
                this.rawInsights = rawInsights;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar)
            {
                // Both counts are set before any record is processed; for example, 5 initial and
                // 12 propagated records give tags of 5 and 12, even if a later record throws.
                Typex_OTel.SetTagSafe(this.span, "initial_insights", this.rawInsights.initial.Length);
                Typex_OTel.SetTagSafe(this.span, "propagated_insights", this.rawInsights.propagated.Length);
                // Shared by reference with LoadPropagatedInsights, which reads it only after the
                // loop below has filled it.
                Dictionary<int, Insight> initial = new Dictionary<int, Insight>();
                IEnumerable<RawInitialInsight> rawInitial = this.rawInsights.initial;
                // The For loop calls AddInitialInsight once per record in sequence order, and an
                // exception from any record fails the whole async.
                FSharpAsync<Unit> loop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<RawInitialInsight>(rawInitial, new AddInitialInsight(initial));
                // Delay keeps LoadPropagatedInsights from running until the loop has finished, so
                // every initial id is already stored when propagated ids are resolved.
                FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>(new LoadPropagatedInsights(this.span, this.rawInsights, initial));
                FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part = new ReturnDeferredPropagation(rest);
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new SequencePropagationPhases(loop, part));
            }
        }

        /// <summary>
        /// Maps one raw record to an Insight case chosen by its kind string and stores it under the
        /// record id.
        /// </summary>
        [Serializable]
        internal sealed class AddInitialInsight : FSharpFunc<RawInitialInsight, FSharpAsync<Unit>>
        {
            public Dictionary<int, Insight> initial;

            [DebuggerNonUserCode]
            internal AddInitialInsight(Dictionary<int, Insight> initial) : base()
            {
                this.initial = initial;
            }

            public override FSharpAsync<Unit> Invoke(RawInitialInsight raw)
            {
                Insight arg;
                string item1 = raw.kind;
                // Matching ignores case, so "eventpublisher" and "EVENTPUBLISHER" both select
                // EventPublisher.
                bool flag = string.Equals("EventPublisher", item1, StringComparison.OrdinalIgnoreCase);
                if (flag)
                {
                    arg = Insight.NewEventPublisher(raw.insight);
                }
                else
                {
                    bool flag2 = string.Equals("RIMD", item1, StringComparison.OrdinalIgnoreCase);
                    if (flag2)
                    {
                        // Rimd is created with ValueNone as its second value, since the raw record
                        // supplies only the insight text.
                        arg = Insight.NewRimd(raw.insight, FSharpValueOption<int>.ValueNone);
                    }
                    else
                    {
                        bool flag3 = string.Equals("UserAction", item1, StringComparison.OrdinalIgnoreCase);
                        if (flag3)
                        {
                            arg = Insight.NewUserAction(raw.insight);
                        }
                        else
                        {
                            bool flag4 = string.Equals("Commit", item1, StringComparison.OrdinalIgnoreCase);
                            if (flag4)
                            {
                                arg = Insight.NewCommit(raw.insight);
                            }
                            else
                            {
                                // Any other kind, including null, throws and aborts the whole
                                // load; with a null kind the message ends right after the colon.
                                string str = string.Concat("Unknown kind of insight: ", item1);
                                throw new Exception(str);
                            }
                        }
                    }
                }
                Insight insight = arg;
                // Indexer assignment means a repeated id keeps the last record instead of
                // throwing.
                this.initial[raw.id] = insight;
                // The work is synchronous, so a completed unit async is returned for the For loop
                // to continue.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Returns the delayed propagation computation regardless of its unit argument; it is the
        /// second half of SequencePropagationPhases.
        /// </summary>
        [Serializable]
        internal sealed class ReturnDeferredPropagation : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2;

            [DebuggerNonUserCode]
            internal ReturnDeferredPropagation(FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> computation2) : base()
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar0) => this.computation2;
        }

        /// <summary>
        /// Runs the initial-insight loop first and only then calls part2, which guarantees initial
        /// is complete before any propagated id is looked up.
        /// </summary>
        [Serializable]
        internal sealed class SequencePropagationPhases : FSharpFunc<AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2;

            [DebuggerNonUserCode]
            internal SequencePropagationPhases(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part2) : base()
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<FrozenDictionary<int, FrozenSet<Insight>>> ctxt) => AsyncPrimitives.Bind<FrozenDictionary<int, FrozenSet<Insight>>, Unit>(ctxt, this.computation1, this.part2);
        }

        /// <summary>
        /// Second phase: builds a map from id to a set of insights out of the propagated records.
        /// It then runs PropagationState, given the span and the filled map, using the same
        /// loop-then-delayed-rest pattern through ReturnComputation2 and BindAsync.
        /// </summary>
        [Serializable]
        internal sealed class LoadPropagatedInsights : FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>>
        {
            public Activity span;
            public RawInitialInsights rawInsights;
            public Dictionary<int, Insight> initial;

            [DebuggerNonUserCode]
            internal LoadPropagatedInsights(Activity span, RawInitialInsights rawInsights, Dictionary<int, Insight> initial) : base()
            {
                this.span = span;
                this.rawInsights = rawInsights;
                this.initial = initial;
            }

            public override FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> Invoke(Unit unitVar)
            {
                // Keyed by propagated record id; each value set is built in full by a single
                // AddPropagatedInsight call.
                Dictionary<int, HashSet<Insight>> propagated = new Dictionary<int, HashSet<Insight>>();
                IEnumerable<RawPropagatedInsight> rawPropagated = this.rawInsights.propagated;
                // Each propagated record is handled in sequence order, reading from initial but
                // never writing to it.
                FSharpAsync<Unit> loop = ExtraTopLevelOperators.DefaultAsyncBuilder.For<RawPropagatedInsight>(rawPropagated, new AddPropagatedInsight(this.initial, propagated));
                FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>> rest = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FrozenDictionary<int, FrozenSet<Insight>>>(new PropagationState(this.span, propagated));
                FSharpFunc<Unit, FSharpAsync<FrozenDictionary<int, FrozenSet<Insight>>>> part = new ReturnComputation2(rest);
                return AsyncPrimitives.MakeAsync<FrozenDictionary<int, FrozenSet<Insight>>>(new BindAsync(loop, part));
            }
        }

        /// <summary>
        /// Resolves every id in a record's ids array through InsightLookup over the initial
        /// dictionary and stores the resulting set under the record id.
        /// </summary>
        [Serializable]
        internal sealed class AddPropagatedInsight : FSharpFunc<RawPropagatedInsight, FSharpAsync<Unit>>
        {
            public Dictionary<int, Insight> initial;
            public Dictionary<int, HashSet<Insight>> propagated;

            [DebuggerNonUserCode]
            internal AddPropagatedInsight(Dictionary<int, Insight> initial, Dictionary<int, HashSet<Insight>> propagated) : base()
            {
                this.initial = initial;
                this.propagated = propagated;
            }

            public override FSharpAsync<Unit> Invoke(RawPropagatedInsight raw)
            {
                Dictionary<int, HashSet<Insight>> dictionary = this.propagated;
                int id = raw.id;
                int[] ids = raw.ids;
                // SeqModule.Map is lazy, but the HashSet constructor enumerates it at once, so
                // every lookup happens here. A repeated record id replaces its earlier set, and an
                // empty ids array stores an empty set. Ids that resolve to equal insights collapse
                // into one entry; for example, ids [4, 4] yield one element when both lookups
                // return equal values.
                dictionary[id] = new HashSet<Insight>(SeqModule.Map<int, Insight>(new InsightLookup(this.initial), ids));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}
