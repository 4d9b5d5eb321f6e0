using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
    public sealed partial class TempPackageCacheOptions
    {
        /// <summary>The log, under the short name the helper reads it by.</summary>
        internal Serilog.ILogger helperLogger => tempLogger;
    }

    public partial class TempPackageCacheHelper
    {
        /// <summary>
        /// A package cache agent of its own over the options' files, whose events are collected
        /// from the start.
        /// </summary>
        public TempPackageCacheHelper(TempPackageCacheOptions options)
        {
            this.options = options;
            accessControlSource = options.tempAccessControl;
            fileProvider = options.tempFileProvider;
            agent = new PackageCacheAgent(new PackageCacheAgentOptions(fileProvider, MapModule.Empty<Guid, FSharpFunc<Module, bool>>(), SharedPackageCache.PackageCacheModuleAgentFactory.Instance, options.tempLogger));
            collector = FSharpAsync.RunSynchronously(Typex_IEventAgent.CollectToListAsync(agent.OnEvent), null, null);
        }

        /// <summary>Stops the logging and the collecting, then the agent, then removes the temporary folder.</summary>
        internal async Task DisposeCoreAsync()
        {
            logger?.Dispose();
            await collector.DisposeAsync();
            await FSharpAsync.StartAsTask(agent.StopAsync(), null, null);
            await agent.DisposeAsync();
            options.tempCleanup.Dispose();
        }
    }
}
