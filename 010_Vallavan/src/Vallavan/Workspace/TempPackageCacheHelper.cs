/*
 * Wraps a package cache agent. It attaches a verbose event logger once, and it adds packages from
 * physical paths. While a package is being added, write access is granted only if the token does
 * not already allow it, and that grant is revoked after the package agent has completed.
 */
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public partial class TempPackageCacheHelper
    {
        /// <summary>
        /// Delay defers creating the task until the async runs, so each run calls AttachLoggerAsync
        /// afresh. Later runs do nothing once a subscription is stored.
        /// </summary>
        internal FSharpAsync<Unit> EnsureLoggerAttached() =>
            ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(_ => FSharpAsync.AwaitTask(AttachLoggerAsync())));

        internal async Task AttachLoggerAsync()
        {
            if (logger == null)
            {
                // Passing null for the options and the cancellation token starts the subscription
                // with default task settings.
                var subscription = await FSharpAsync.StartAsTask(
                    agent.OnEvent.SubscribeAsync(
                        FuncConvert.FromAction<PackageCacheAgentEvent>(ev =>
                            options.helperLogger.Verbose("TempPackageCacheHelper.OnEvent: {event}", ev))),
                    null,
                    null);

                // Storing the subscription makes later calls skip subscribing again.
                logger = subscription;
            }
        }

        internal async Task<IPackageCacheModuleAgent> AddPackageAsync(FilePath physicalPath)
        {
            IFileAccessor accessor = new PhysicalFileAccessor(physicalPath, AccessControlToken.ReadAccessTo(physicalPath.Name));

            // If Write is already allowed, the list is empty, so the later Revoke removes nothing
            // and the existing write access is kept.
            var additionalAccess = accessControlSource.Token.Allows(Vallavan.Basis.AccessControl.Write)
                ? FSharpList<Vallavan.Basis.AccessControl>.Empty
                : FSharpList<Vallavan.Basis.AccessControl>.Cons(Vallavan.Basis.AccessControl.Write, FSharpList<Vallavan.Basis.AccessControl>.Empty);

            // The grant happens before the try, so the finally block revokes only access that was
            // actually granted.
            accessControlSource.Grant(additionalAccess);
            try
            {
                var packageAgent = await FSharpAsync.StartAsTask(agent.GetOrAddAsync(accessor, null, null), null, null);

                // The method waits for the package agent's Completion before returning, so the
                // extra write access stays in place for the whole add. If Completion faults, the
                // exception propagates after the access is revoked.
                await ((IProcessAgent<PackageCommit>)packageAgent).Completion;

                return packageAgent;
            }
            finally
            {
                accessControlSource.Revoke(additionalAccess);
            }
        }
    }
}
