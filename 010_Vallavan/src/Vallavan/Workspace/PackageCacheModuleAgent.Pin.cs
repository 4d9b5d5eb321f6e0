using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public sealed partial class PackageCacheModuleAgent
{
    /// <summary>
    /// Takes the on-disk pin on the package folder while the package is worked on, so another
    /// process does not wipe it meanwhile. Only a pin not yet held is taken; a failure is logged and
    /// the work goes on unpinned.
    /// </summary>
    internal void tryAcquireExtractionPin()
    {
        if (!pinState.IsNotHeld)
        {
            return;
        }
        try
        {
            setPinState(ExtractionPinState.NewHeld(PackageCacheLocks.acquirePin(options.FileProvider, options.LocalPath.Name, FSharpOption<string>.Some(agentDescriptor))));
            WorkspaceMetrics.PackageCache.RecordPinAcquired("on_disk", "ok");
        }
        catch (Exception ex)
        {
            options.Logger.Warning<string, string>(ex, "{agent:l} failed to take on-disk pin for {leaf}.", agentDescriptor, options.LocalPath.LastName.ToString());
            WorkspaceMetrics.PackageCache.RecordPinAcquired("on_disk", "failed");
        }
    }
}
