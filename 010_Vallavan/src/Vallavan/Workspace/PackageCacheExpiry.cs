using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Workspace;

/// <summary>
/// Expires what the shared package cache still holds for processes that are gone.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PackageCacheExpiry
{
    /// <summary>
    /// Deletes, for every package the agent knows, the pin files that no process holds any more;
    /// gives how many were expired.
    /// </summary>
    public static FSharpAsync<int> expireAsync(IPackageCacheAgent agent, ILogger logger) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<int>>.FromConverter(_ =>
        {
            int expired = 0;
            foreach (IPackageCacheModuleAgent package in agent.Packages)
            {
                expired += PackageCacheLocks.tryGcStalePins(agent.FileProvider, package.LocalPath.LastNameAsPath.Name);
            }
            if (expired > 0)
            {
                Interlocked.Add(ref PackageCacheAsync.PackageCacheExpiry2.ExpiryCounter, expired);
                WorkspaceMetrics.PackageCache.RecordStalePinsCollected(expired);
                logger.Information("Expired {count} stale package cache pin file(s).", expired);
            }
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Return(expired);
        }));
}
