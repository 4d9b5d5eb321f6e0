/*
 * Maps a code graph's state to a four-case availability value for MCP tool calls, and pairs each
 * graph with the symbol-index generation it belongs to. GraphServiceAvailability is a tagged value
 * whose tag, 0 to 3, picks the case. Only Available and Loading carry data, in subclasses, while
 * Failed and Unavailable are shared single instances. McpGraphServiceProvider stores graphs per
 * index through RecordGeneration, and AvailabilityFor checks that table before falling back to
 * Availability. Both routes pass a status through ofStatus, which picks the case and builds
 * Available only when the status falls in none of the non-active groups.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
    /// <summary>
    /// The reachability of the code graph for the snapshot a dispatched MCP tool call evaluates
    /// against: <c>Available</c>, <c>Loading</c> (the graph is still becoming available),
    /// <c>Failed</c> or <c>Unavailable</c>.
    /// </summary>
    [Serializable]
    public class GraphServiceAvailability : IEquatable<GraphServiceAvailability>
    {
        /// <summary>
        /// Case discriminator: 0 Available, 1 Loading, 2 Failed, 3 Unavailable; it is set once by
        /// the constructor and read through Tag and the Is properties.
        /// </summary>
        internal readonly int tag;

        /// <summary>
        /// Failed and Unavailable carry no data, so one shared instance per case serves every
        /// caller, though equality still goes by tag rather than by reference.
        /// </summary>
        internal static readonly GraphServiceAvailability FailedInstance = new GraphServiceAvailability(2);

        internal static readonly GraphServiceAvailability UnavailableInstance = new GraphServiceAvailability(3);

        internal GraphServiceAvailability(int tag)
        {
            this.tag = tag;
        }

        public static GraphServiceAvailability NewAvailable(ICodeGraphService item)
        {
            return new Available(item);
        }

        public bool IsAvailable => Tag == 0;

        public static GraphServiceAvailability NewLoading(CodeGraphStatus status)
        {
            return new Loading(status);
        }

        public bool IsLoading => Tag == 1;

        public static GraphServiceAvailability Failed => FailedInstance;

        public bool IsFailed => Tag == 2;

        public static GraphServiceAvailability Unavailable => UnavailableInstance;

        public bool IsUnavailable => Tag == 3;

        public int Tag => tag;

        public override int GetHashCode()
        {
            // Cases that carry data mix their payload hash with the tag, and a null payload hashes
            // as 0; for example, a Loading with a null status gives CombineHash(1, 0) =
            // -1640531527 + 64 = -1640531463.
            if (this is Available available)
            {
                return CombineHash(0, available.item is null ? 0 : available.item.GetHashCode());
            }

            if (this is Loading loading)
            {
                return CombineHash(1, loading._status is null ? 0 : loading._status.GetHashCode());
            }

            // Failed and Unavailable hash to their tag alone, 2 or 3.
            return tag;
        }

        private static int CombineHash(int seed, int valueHash)
        {
            return -1640531527 + (valueHash + ((seed << 6) + (seed >> 2)));
        }

        public bool Equals(GraphServiceAvailability obj)
        {
            if (obj is null)
            {
                return false;
            }

            // Differing tags end the comparison here, so the type tests below only ever pair
            // objects of the same case.
            if (tag != obj.tag)
            {
                return false;
            }

            if (this is Available available && obj is Available otherAvailable)
            {
                return object.Equals(available.item, otherAvailable.item);
            }

            if (this is Loading loading && obj is Loading otherLoading)
            {
                return object.Equals(loading._status, otherLoading._status);
            }

            // The same tag with no payload, meaning Failed or Unavailable, counts as equal.
            return true;
        }

        public sealed override bool Equals(object obj)
        {
            return obj is GraphServiceAvailability other && Equals(other);
        }

        [Serializable]
        public class Available : GraphServiceAvailability
        {
            internal readonly ICodeGraphService item;

            internal Available(ICodeGraphService item) : base(0)
            {
                this.item = item;
            }

            public ICodeGraphService Item => item;
        }

        [Serializable]
        public class Loading : GraphServiceAvailability
        {
            internal readonly CodeGraphStatus _status;

            internal Loading(CodeGraphStatus status) : base(1)
            {
                _status = status;
            }

            public CodeGraphStatus status => _status;
        }
    }

    /// <summary>
    /// The single injection point of the MCP seam: the same <see cref="ICodeGraphService"/>
    /// instance is shared across every MCP handler invocation. Defaults to
    /// <see cref="GraphServiceAvailability.Unavailable"/>: a provider without an injected service
    /// never pretends to be available.
    /// </summary>
    [Serializable]
    public sealed partial class McpGraphServiceProvider
    {
        internal FSharpOption<ICodeGraphService> directService;

        internal FSharpOption<FSharpFunc<Unit, FSharpOption<ICodeGraphService>>> resolver;

        internal FSharpOption<CodeGraphStatus> statusHint;

        /// <summary>
        /// Keyed by the identity of each symbol index; the table holds its keys weakly, so an entry
        /// lasts only as long as that index instance stays reachable elsewhere.
        /// </summary>
        internal ConditionalWeakTable<WorkspaceSymbolIndex, ICodeGraphService> generations;

        /// <summary>
        /// Records the graph paired with <paramref name="snapshot"/> against the snapshot's own
        /// symbol-index generation. Snapshots without a graph or without a symbol index record
        /// nothing.
        /// </summary>
        public void RecordGeneration(WorkspaceSnapshot snapshot)
        {
            FSharpOption<ICodeGraphService> graph = snapshot.GraphService;
            // An F# option's None is null, so this requires both a present graph and a non-null
            // index.
            if (graph != null && !object.ReferenceEquals(snapshot.SymbolIndex, null))
            {
                // AddOrUpdate replaces any graph recorded earlier for the same index instance, so
                // the latest recording wins.
                generations.AddOrUpdate(snapshot.SymbolIndex, graph.Value);
            }
        }

        /// <summary>
        /// Generation-faithful availability: the service paired with <paramref name="symbols"/>'s
        /// generation answers; without such a pairing this falls back to
        /// <see cref="Availability"/>.
        /// </summary>
        public GraphServiceAvailability AvailabilityFor(WorkspaceSymbolIndex symbols)
        {
            // A paired graph answers even when Service holds a different one, so a call keeps
            // seeing the graph of its own generation.
            FSharpOption<ICodeGraphService> paired = tryPairedGraph(symbols);
            if (paired != null)
            {
                ICodeGraphService graph = paired.Value;
                // The paired graph's live status still decides, so a paired graph whose status is
                // failed reports Failed, not Available.
                return ofStatus(graph.Status, () => GraphServiceAvailability.NewAvailable(graph));
            }

            return Availability;
        }

        public GraphServiceAvailability Availability
        {
            get
            {
                FSharpOption<ICodeGraphService> service = Service;
                if (service != null)
                {
                    ICodeGraphService graph = service.Value;
                    return ofStatus(graph.Status, () => GraphServiceAvailability.NewAvailable(graph));
                }

                if (statusHint != null)
                {
                    // With no graph to hand out, the factory returns Unavailable, so a hint can
                    // yield Loading, Failed or Unavailable but never Available.
                    return ofStatus(statusHint.Value, () => GraphServiceAvailability.Unavailable);
                }

                return GraphServiceAvailability.Unavailable;
            }
        }

        /// <summary>
        /// Tests status groups in order: provisioning or activating gives Loading with the status
        /// kept, failed gives Failed, and inactive, deactivating or exit give Unavailable. Any
        /// other status calls onActive, which is a delegate so that the Available value is built
        /// only on that path.
        /// </summary>
        internal GraphServiceAvailability ofStatus(CodeGraphStatus status, Func<GraphServiceAvailability> onActive)
        {
            if (status.IsProvisioning || status.IsActivating)
            {
                return GraphServiceAvailability.NewLoading(status);
            }

            if (status.IsFailed)
            {
                return GraphServiceAvailability.Failed;
            }

            if (status.IsInactive || status.IsDeactivating || status.IsExit)
            {
                return GraphServiceAvailability.Unavailable;
            }

            return onActive();
        }

        /// <summary>
        /// Looks up the graph paired with the given symbol-index generation.
        /// </summary>
        internal FSharpOption<ICodeGraphService> tryPairedGraph(WorkspaceSymbolIndex symbols)
        {
            // Checked before the lookup because ConditionalWeakTable rejects a null key.
            if (object.ReferenceEquals(symbols, null))
            {
                return null;
            }

            if (generations.TryGetValue(symbols, out ICodeGraphService graph))
            {
                return FSharpOption<ICodeGraphService>.Some(graph);
            }

            return null;
        }
    }
}
