using System;
using System.Diagnostics;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        internal sealed partial class HandleMessageFunc
        {
            /// <summary>
            /// Hands each message to its handler: a lookup is answered at once; start and rescan
            /// have their own entries; the others run under a debug span named after the message.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                switch (msg)
                {
                    case PackageCacheAgentMessage.TryGetPackage m:
                        return DefaultAsyncBuilder.Delay<Unit>(new TryGetPackageBody(@this, m.Item2, m.Item1));
                    case PackageCacheAgentMessage.Start m:
                        return @this.startAsync(m.Item);
                    case PackageCacheAgentMessage.Rescan m:
                        return @this.rescanAsync(m.Item);
                    case PackageCacheAgentMessage.Stop m:
                        return InSpan("HandleMessage.Stop", new StopWithSpan(@this, m.Item));
                    case PackageCacheAgentMessage.GetOrAdd m:
                        return InSpan("HandleMessage.GetOrAdd", new LoadPackageFromActivity(@this, m.Item3, m.Item4, m.Item1, m.Item2));
                    case PackageCacheAgentMessage.AcquirePackage m:
                        return InSpan("HandleMessage.AcquirePackage", new PinPackageStep(@this, m.Item3, m.Item1, m.holder));
                    case PackageCacheAgentMessage.ReleasePackage m:
                        return InSpan("HandleMessage.ReleasePackage", new ReleasePinHolder(@this, m.Item3, m.Item1, m.holder));
                    case PackageCacheAgentMessage.WipeCleanPackage m:
                        return InSpan("HandleMessage.WipeCleanPackage", new WipePackageHandler(@this, m.Item2, m.Item1));
                    default:
                        return InSpan("HandleMessage.WipeClean", new AcquireGlobalLockStep(@this, ((PackageCacheAgentMessage.WipeClean)msg).Item));
                }
            }

            private static FSharpAsync<Unit> InSpan(string name, FSharpFunc<Activity, FSharpAsync<Unit>> body) =>
                DefaultAsyncBuilder.Using<Activity, Unit>(PackageCacheAgent.trace.Debug(name), body);
        }
    }
}
