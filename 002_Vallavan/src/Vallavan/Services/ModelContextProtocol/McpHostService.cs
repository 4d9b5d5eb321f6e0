/*
 * Hosts a local HTTP endpoint for model context protocol tools and tracks its lifecycle with a
 * four-value status, the port it listens on and the web application instance. The factory methods
 * wire together the workspace, graph, license, update-check and logger dependencies. One overload
 * builds a code-graph provider that checks the workspace's reloading state, and the other takes a
 * provider from the caller. Start and stop return deferred F# async computations that share the
 * lock, status, port and app fields. Disposal goes through the resource tracker, which is handed
 * an adapter that stops the service.
 */
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using Vallavan.Services.ModelContextProtocol.Tools;
using System;
using System.Collections;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Nito.AsyncEx;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol
{
    /// <summary>
    /// Closed set of four lifecycle states keyed by an integer tag (0 Stopped, 1 Starting, 2
    /// Started, 3 Stopping); equality, hashing and ordering all look only at the tag, so states
    /// sort in that lifecycle order.
    /// </summary>
    internal sealed class McpHostServiceStatus : IEquatable<McpHostServiceStatus>, IStructuralEquatable, IComparable<McpHostServiceStatus>, IComparable, IStructuralComparable
    {
        internal readonly int _tag;

        internal McpHostServiceStatus(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Shared instances, but because equality is by tag, a separately constructed status with
        /// the same tag still compares equal to these.
        /// </summary>
        internal static McpHostServiceStatus Stopped { get; } = new McpHostServiceStatus(0);

        internal bool IsStopped => Tag == 0;

        internal static McpHostServiceStatus Starting { get; } = new McpHostServiceStatus(1);

        internal bool IsStarting => Tag == 1;

        internal static McpHostServiceStatus Started { get; } = new McpHostServiceStatus(2);

        internal bool IsStarted => Tag == 2;

        internal static McpHostServiceStatus Stopping { get; } = new McpHostServiceStatus(3);

        internal bool IsStopping => Tag == 3;

        internal int Tag => _tag;

        /// <summary>
        /// Any tag other than 0, 1 or 2 prints as "Stopping", including out-of-range tags passed to
        /// the internal constructor.
        /// </summary>
        public override string ToString()
        {
            switch (_tag)
            {
                case 0:
                    return "Stopped";
                case 1:
                    return "Starting";
                case 2:
                    return "Started";
                default:
                    return "Stopping";
            }
        }

        /// <summary>
        /// The difference of tags gives the sign of the order, e.g. Started (2) against Stopped (0)
        /// returns 2; a null argument returns 1, so every status sorts after null.
        /// </summary>
        public int CompareTo(McpHostServiceStatus obj)
        {
            if (obj == null)
            {
                return 1;
            }
            return _tag - obj._tag;
        }

        /// <summary>
        /// A non-status object makes the cast throw InvalidCastException, while null casts cleanly
        /// and returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((McpHostServiceStatus)obj);
        }

        /// <summary>
        /// The comparer argument is ignored; ordering is always by tag.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            return CompareTo((McpHostServiceStatus)obj);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            return _tag;
        }

        /// <summary>
        /// Returning the tag keeps hashing consistent with tag-based Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return _tag;
        }

        internal bool Equals(McpHostServiceStatus obj, IEqualityComparer comp)
        {
            return Equals(obj);
        }

        /// <summary>
        /// Null and objects of other types return false instead of throwing.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            McpHostServiceStatus other = obj as McpHostServiceStatus;
            if (other != null)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(McpHostServiceStatus obj)
        {
            if (obj == null)
            {
                return false;
            }
            return _tag == obj._tag;
        }

        public override bool Equals(object obj)
        {
            McpHostServiceStatus other = obj as McpHostServiceStatus;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    public sealed partial class McpHostService : IMcpHostService
    {
        internal IMcpWorkspaceProvider workspaceProvider;

        internal McpUpdateCheckSource updateCheck;

        internal ILogger logger;

        internal McpLicenseProvider licenseProvider;

        internal McpGraphServiceProvider graphProvider;

        internal IMcpCodeGraphProvider codeGraphProvider;

        internal static TimeSpan drainTimeout;

        /// <summary>
        /// Tracks use of this instance; its DisposeAsync drives the service's own disposal below.
        /// </summary>
        internal ResourceTracker<McpHostService> usage;

        internal AsyncLock sync;

        internal McpHostServiceStatus status;

        /// <summary>
        /// ValueNone when no port is bound; exposed unchanged through the Port property.
        /// </summary>
        internal FSharpValueOption<ushort> activePort;
        internal global::Microsoft.AspNetCore.Builder.WebApplication app;
        public McpGraphServiceProvider GraphProvider
        {
            get
            {
                return graphProvider;
            }
        }

        /// <summary>
        /// Builds the default code-graph provider over the given graph provider, giving it a
        /// callback that consults the workspace provider about reloading.
        /// </summary>
        public static IMcpHostService New(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, McpLicenseProvider licenseProvider, McpUpdateCheckSource updateCheck, ILogger logger)
        {
            FSharpFunc<Unit, bool> reloadingCheck = new HostServiceContinuations.ReloadingCheck(workspaceProvider);
            IMcpCodeGraphProvider codeGraphProvider = new McpCodeGraphProvider(graphProvider, reloadingCheck);
            return new McpHostService(workspaceProvider: workspaceProvider, graphProvider: graphProvider, codeGraphProvider: codeGraphProvider, licenseProvider: licenseProvider, updateCheck: updateCheck, logger: logger);
        }

        public static IMcpHostService New(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, IMcpCodeGraphProvider codeGraphProvider, McpLicenseProvider licenseProvider, McpUpdateCheckSource updateCheck, ILogger logger)
        {
            return new McpHostService(workspaceProvider: workspaceProvider, graphProvider: graphProvider, codeGraphProvider: codeGraphProvider, licenseProvider: licenseProvider, updateCheck: updateCheck, logger: logger);
        }

        /// <summary>
        /// Starting and Stopping both report false, so callers see the service as running only once
        /// it is fully Started.
        /// </summary>
        bool IMcpHostService.IsRunning
        {
            get
            {
                if (status.IsStarted)
                {
                    return true;
                }
                return false;
            }
        }

        FSharpValueOption<ushort> IMcpHostService.Port
        {
            get
            {
                return activePort;
            }
        }

        IMcpWorkspaceProvider IMcpHostService.WorkspaceProvider
        {
            get
            {
                return workspaceProvider;
            }
        }

        IMcpCodeGraphProvider IMcpHostService.CodeGraphProvider
        {
            get
            {
                return codeGraphProvider;
            }
        }

        /// <summary>
        /// Delay defers the steps, so nothing happens until the returned async is run, and each run
        /// repeats the steps from the beginning.
        /// </summary>
        FSharpAsync<Unit> IMcpHostService.StartAsync(ushort port)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new HostServiceContinuations.AcquireLockStep(this, port));
        }

        FSharpAsync<Unit> IMcpHostService.StopAsync()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new HostServiceContinuations.AcquireStopLockStep(this));
        }

        /// <summary>
        /// No logger is passed to the tracker, which receives the stop adapter to use when this
        /// instance is disposed.
        /// </summary>
        ValueTask IAsyncDisposable.DisposeAsync()
        {
            return usage.DisposeAsync(new HostServiceContinuations.StopAsTaskAdapter(this), FSharpOption<ILogger>.None);
        }

        internal string createUrl(ushort port)
        {
            string prefix = "http://localhost:";
            ushort value = port;
            return prefix + value.ToString();
        }

        /// <summary>
        /// Resets the shared counter to zero once, before the type is first used.
        /// </summary>
        static McpHostService()
        {
            HostServiceContinuations.InitCounter = 0;
            _ = HostServiceContinuations.InitCounter;
        }
    }
}
