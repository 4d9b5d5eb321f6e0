/*
 * Models the state of an Mcp instance as a five-case union, McpInstanceState, and runs background
 * feature-telemetry shipping for the command line. The union's cases are told apart by an integer
 * tag, and some cases carry a server version, a ready flag, or a port with a ready flag.
 * Formatting, equality and hashing all switch on the concrete case. CliTelemetryShipper.Start
 * builds a collector and launches a cancellable F# async collection loop over it. Asynchronous
 * disposal cancels that loop and then runs a shutdown state machine on the same shipper.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using CommandDefinitions;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.FeatureTelemetry;

namespace Vallavan.PrismCmd
{
    /// <summary>
    /// The tags are 0 PrismNotRunning, 1 PrismUnsupported, 2 WorkspaceNotOpen, 3 HostStopped and 4
    /// HostServing. Only the cases with data have nested subclasses; the two data-free cases are
    /// shared singleton instances.
    /// </summary>
    [DebuggerDisplay("{DebugDisplay(),nq}")]
    public class McpInstanceState : IEquatable<McpInstanceState>, IStructuralEquatable, IComparable<McpInstanceState>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Holds the case number. Every Is* property and the tag check in Equals read it, so each
        /// subclass constructor must pass its own fixed value to the base constructor.
        /// </summary>
        internal readonly int _tag;
        internal static readonly McpInstanceState prismNotRunning = new McpInstanceState(0);
        internal static readonly McpInstanceState workspaceNotOpen = new McpInstanceState(2);

        /// <summary>
        /// This constructor is internal, so outside code gets instances only through the static
        /// singletons and the New* factories.
        /// </summary>
        internal McpInstanceState(int tag)
        {
            _tag = tag;
        }

        public static McpInstanceState PrismNotRunning => prismNotRunning;

        public bool IsPrismNotRunning => Tag == 0;

        public static McpInstanceState NewPrismUnsupported(int _serverVersion)
        {
            return new PrismUnsupported(_serverVersion);
        }

        public bool IsPrismUnsupported => Tag == 1;

        public static McpInstanceState WorkspaceNotOpen => workspaceNotOpen;

        public bool IsWorkspaceNotOpen => Tag == 2;

        public static McpInstanceState NewHostStopped(bool _isReady)
        {
            return new HostStopped(_isReady);
        }

        public bool IsHostStopped => Tag == 3;

        public static McpInstanceState NewHostServing(int _port, bool _isReady)
        {
            return new HostServing(_port, _isReady);
        }

        public bool IsHostServing => Tag == 4;

        public int Tag => _tag;

        internal object DebugDisplay()
        {
            return Format();
        }

        public override string ToString()
        {
            return Format();
        }

        /// <summary>
        /// Builds a case-specific text form. For example, NewHostServing(8080, true) formats as
        /// "HostServing (8080, true)". Numbers use the invariant culture, so the output does not
        /// change with locale.
        /// </summary>
        private string Format()
        {
            switch (this)
            {
                case PrismUnsupported unsupported:
                    return "PrismUnsupported " + unsupported._serverVersion.ToString(CultureInfo.InvariantCulture);
                case HostStopped stopped:
                    return "HostStopped " + FormatBool(stopped._isReady);
                case HostServing serving:
                    return "HostServing (" + serving._port.ToString(CultureInfo.InvariantCulture) + ", " + FormatBool(serving._isReady) + ")";
                default:
                    // Only tags 0 and 2 reach this branch, because every other tag has its own
                    // subclass above.
                    return _tag == 0 ? "PrismNotRunning" : "WorkspaceNotOpen";
            }
        }

        private static string FormatBool(bool value)
        {
            return value ? "true" : "false";
        }

        /// <summary>
        /// A null argument sorts before this instance, which yields 1. Non-null arguments are
        /// ordered by Support.McpInstanceStateComparer.
        /// </summary>
        public int CompareTo(McpInstanceState obj)
        {
            if (obj != null)
            {
                return Support.McpInstanceStateComparer.Compare(this, obj, null);
            }
            return 1;
        }

        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException when given an object of any other type.
            return CompareTo((McpInstanceState)obj);
        }

        /// <summary>
        /// The comparer argument is not consulted. Null goes to CompareCore, and the null branch
        /// below still returns 1.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            McpInstanceState other = (McpInstanceState)obj;
            if (other != null)
            {
                return Support.McpInstanceStateComparer.CompareCore(this, other, null);
            }
            return 1;
        }

        /// <summary>
        /// Data-free cases hash to their bare tag. Cases with data mix the tag with each field. For
        /// example, HostStopped(true) gives CombineHash(3, 1) = -1640531527 + (1 + 192 + 0) =
        /// -1640531334.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            switch (this)
            {
                case PrismUnsupported unsupported:
                    return CombineHash(1, unsupported._serverVersion);
                case HostStopped stopped:
                    return CombineHash(3, stopped._isReady ? 1 : 0);
                case HostServing serving:
                    return CombineHash(CombineHash(4, serving._isReady ? 1 : 0), serving._port);
                default:
                    return _tag;
            }
        }

        /// <summary>
        /// Shifts the seed left 6 and right 2, adds the value, then adds a fixed constant.
        /// HostServing applies this twice, first with its ready flag and then with its port.
        /// </summary>
        private static int CombineHash(int seed, int value)
        {
            return -1640531527 + (value + ((seed << 6) + (seed >> 2)));
        }

        /// <summary>
        /// The supplied comparer is ignored by the overload it calls, so this hash depends only on
        /// tag and fields.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Ignores comp and falls back to the field-by-field Equals, which matches how GetHashCode
        /// ignores its comparer.
        /// </summary>
        public bool Equals(McpInstanceState obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is McpInstanceState other)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(McpInstanceState obj)
        {
            // A tag mismatch rejects the pair before any cast, so the switch below only compares
            // fields of the same case.
            if (obj == null || _tag != obj._tag)
            {
                return false;
            }
            switch (this)
            {
                case PrismUnsupported left:
                    return obj is PrismUnsupported right && left._serverVersion == right._serverVersion;
                case HostStopped left:
                    return obj is HostStopped rightStopped && left._isReady == rightStopped._isReady;
                case HostServing left:
                    return obj is HostServing rightServing && left._port == rightServing._port && left._isReady == rightServing._isReady;
                default:
                    // The tags already match, and singleton cases carry no fields, so two
                    // PrismNotRunning values are always equal.
                    return true;
            }
        }

        public sealed override bool Equals(object obj)
        {
            if (obj is McpInstanceState other)
            {
                return Equals(other);
            }
            return false;
        }

        /// <summary>
        /// Each data case routes the debugger to a small view class that shows its fields under
        /// their lowercase property names.
        /// </summary>
        [DebuggerTypeProxy(typeof(PrismUnsupportedDebugView))]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public class PrismUnsupported : McpInstanceState
        {
            internal readonly int _serverVersion;

            internal PrismUnsupported(int serverVersion) : base(1)
            {
                _serverVersion = serverVersion;
            }

            public int serverVersion => _serverVersion;
        }

        [DebuggerTypeProxy(typeof(HostStoppedDebugView))]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public class HostStopped : McpInstanceState
        {
            internal readonly bool _isReady;

            internal HostStopped(bool isReady) : base(3)
            {
                _isReady = isReady;
            }

            public bool isReady => _isReady;
        }

        [DebuggerTypeProxy(typeof(HostServingDebugView))]
        [DebuggerDisplay("{DebugDisplay(),nq}")]
        public class HostServing : McpInstanceState
        {
            internal readonly int _port;
            internal readonly bool _isReady;

            internal HostServing(int port, bool isReady) : base(4)
            {
                _port = port;
                _isReady = isReady;
            }

            public int port => _port;

            public bool isReady => _isReady;
        }

        /// <summary>
        /// Used only as a debugger proxy. It wraps the instance and re-exposes its field without
        /// copying state.
        /// </summary>
        internal class PrismUnsupportedDebugView
        {
            internal PrismUnsupported _obj;

            public PrismUnsupportedDebugView(PrismUnsupported obj)
            {
                _obj = obj;
            }

            public int serverVersion => _obj._serverVersion;
        }

        internal class HostStoppedDebugView
        {
            internal HostStopped _obj;

            public HostStoppedDebugView(HostStopped obj)
            {
                _obj = obj;
            }

            public bool isReady => _obj._isReady;
        }

        internal class HostServingDebugView
        {
            internal HostServing _obj;

            public HostServingDebugView(HostServing obj)
            {
                _obj = obj;
            }

            public int port => _obj._port;

            public bool isReady => _obj._isReady;
        }
    }

    /// Independent CLI lifecycle for native feature-telemetry shipping.
    public sealed partial class CliTelemetryShipper : IAsyncDisposable
    {
        /// <summary>
        /// The collector is shared by the background collection loop and the shutdown state machine
        /// started at disposal.
        /// </summary>
        internal FeatureTelemetryCollector collector;
        /// <summary>
        /// Its token is passed to the collection workflow when Start runs; DisposeAsync cancels it.
        /// </summary>
        internal CancellationTokenSource cancellation;

        internal static TimeSpan firstCollectionDelay;
        internal static TimeSpan collectionInterval;
        internal static TimeSpan collectionTimeout;
        internal static TimeSpan shutdownTimeout;

        /// <summary>
        /// Runs once, before the first use of this type, and resets
        /// TelemetryShipperWorkflows.initFlag to 0.
        /// </summary>
        static CliTelemetryShipper()
        {
            TelemetryShipperWorkflows.initFlag = 0;
            _ = TelemetryShipperWorkflows.initFlag;
        }

        public static CliTelemetryShipper Start(Serilog.ILogger logger)
        {
            // The collector reads consent from TelemetryConsent.mirroredSettingsFile and logs
            // through the caller's logger.
            var context = new CliFeatureTelemetryContext(TelemetryConsent.mirroredSettingsFile, logger);
            FeatureTelemetryCollector collector = FeatureTelemetryCollector.New(context, logger);
            var cancellation = new CancellationTokenSource();

            // Delay wraps the workflow so that none of its body runs until FSharpAsync.Start
            // schedules it.
            FSharpAsync<Unit> collection =
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new TelemetryShipperWorkflows.CollectionWorkflow(collector));
            // Start returns without waiting. The loop runs on the thread pool until the token is
            // cancelled, and the shipper returned below is the only handle for stopping it.
            FSharpAsync.Start(collection, FSharpOption<CancellationToken>.Some(cancellation.Token));
            return new CliTelemetryShipper(collector, cancellation);
        }

        /// <summary>
        /// This is an explicit interface member, so it is reached through IAsyncDisposable, for
        /// example with await using.
        /// </summary>
        ValueTask IAsyncDisposable.DisposeAsync()
        {
            // Cancelling first stops the collection loop before shutdown begins, so both do not
            // work on the collector at the same time.
            cancellation.Cancel();
            var shutdown = default(TelemetryShipperWorkflows.ShutdownStateMachine);
            shutdown.shipper = this;
            // The builder must be set before Start, because Start runs the state machine
            // synchronously up to its first incomplete await.
            shutdown.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            shutdown.Data.MethodBuilder.Start(ref shutdown);
            Task<Unit> completion = shutdown.Data.MethodBuilder.Task;
            // The returned ValueTask finishes when the shutdown state machine completes, and any
            // failure in it surfaces here.
            return new ValueTask(completion);
        }
    }
}
