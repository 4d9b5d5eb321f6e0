/*
 * Builds a host service from its providers and logger, and starts it in the Stopped state with no
 * active port. Each instance also gets its own AsyncLock and ResourceTracker.
 */
using Serilog;
using Vallavan.Basis.Cleanup;
using Microsoft.FSharp.Core;
using Nito.AsyncEx;
using Vallavan.Services.ModelContextProtocol.Tools;

namespace Vallavan.Services.ModelContextProtocol
{
    public sealed partial class McpHostService
    {
        /// <summary>7 once the continuations' static constructor has set drainTimeout.</summary>
        internal static int InitializationToken;

        internal McpHostService(IMcpWorkspaceProvider workspaceProvider, McpGraphServiceProvider graphProvider, IMcpCodeGraphProvider codeGraphProvider, McpLicenseProvider licenseProvider, McpUpdateCheckSource updateCheck, ILogger logger)
        {
            this.workspaceProvider = workspaceProvider;
            this.graphProvider = graphProvider;
            this.codeGraphProvider = codeGraphProvider;
            this.licenseProvider = licenseProvider;
            this.updateCheck = updateCheck;
            this.logger = logger;
            usage = new ResourceTracker<McpHostService>();
            // An awaitable lock from Nito.AsyncEx, so async code can hold it across awaits.
            sync = new AsyncLock();
            status = McpHostServiceStatus.Stopped;
            // ValueNone is the no-port state, and it stays so until something assigns a port.
            activePort = FSharpValueOption<ushort>.ValueNone;
        }
    }
}
