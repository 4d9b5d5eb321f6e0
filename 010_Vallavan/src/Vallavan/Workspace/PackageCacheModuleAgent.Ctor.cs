using System.Threading;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public sealed partial class PackageCacheModuleAgent
{
    /// <summary>1 once the module's statics (the trace) are set; the agent's steps fail fast below that.</summary>
    internal static int moduleLoadCount;

    /// <summary>Touching the closures' statics sets the trace and the load count before any agent runs.</summary>
    static PackageCacheModuleAgent()
    {
        _ = AsyncClosures.InitFlag;
    }

    /// <summary>
    /// An agent for one package (a package file to extract, or a folder already extracted), in its
    /// initial state: nothing extracted, no commit, no pin.
    /// </summary>
    public PackageCacheModuleAgent(InitialPackageCacheModuleState options) : base(options.Logger, null)
    {
        this.options = options;
        agentDescriptor = descriptor;
        packageCancellationTokenSource = new CancellationTokenSource();
        completion = new SafeTaskCompletionSource<PackageCommit>();
        onWorkStateChanged = new EventAgent<PackageCacheModuleAgentState>(new EventAgentOptions(agentDescriptor + ".WorkStateChanged", options.Logger));
        state = PackageCacheModuleAgentState.Initial;
        packageExtractionProgress = ProgressIndex.Zero;
        symbolPartitionProgress = FSharpValueOption<ProgressIndex>.ValueNone;
        commit = null;
        pinState = ExtractionPinState.NotHeld;
    }
}
