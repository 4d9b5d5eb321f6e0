/*
 * Defers the locked extract until a lock computation has finished. The activation captures
 * everything the commit needs, binds computation inside the caller's async context, and passes
 * computation's optional disposable result, as commitLock, to the owning agent's
 * commitUnderLockAsync. The commit async is built only after computation has produced a value, so
 * no commit work starts before the lock attempt ends.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        /// <summary>
        /// Takes the cross-process package lock, then extracts and commits the package under it
        /// (or skips the extract when another process committed it meanwhile, or fails the agent
        /// when the lock timed out).
        /// </summary>
        [Serializable]
        internal sealed class LockedExtractActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// Owner whose commitUnderLockAsync receives the lock result; Invoke copies it to a
            /// local before building the continuation.
            /// </summary>
            public PackageCacheModuleAgent @this;
            /// <summary>
            /// This field and the ones through maxDuration are passed unchanged, in this order, to
            /// commitUnderLockAsync; Invoke reads none of them itself.
            /// </summary>
            public IFileAccessor packageAccessor;
            public ChannelAgent<PackageCacheModuleAgentMessage> agent;
            public PackageSignature signature;
            public PackageArchive packageArchive;
            public string packageName;
            public string temporaryExtractDirectory;
            public string promotionMarkerPath;
            public TimeSpan maxDuration;
            /// <summary>
            /// Yields an optional IDisposable, and whatever it returns, Some or None, becomes the
            /// commitLock argument.
            /// </summary>
            public FSharpAsync<FSharpOption<IDisposable>> computation;

            /// <summary>
            /// Stores each argument in its same-named field without checks, so a null argument
            /// surfaces only when Invoke or the commit uses it.
            /// </summary>
            internal LockedExtractActivation(PackageCacheModuleAgent @this, IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent, PackageSignature signature, PackageArchive packageArchive, string packageName, string temporaryExtractDirectory, string promotionMarkerPath, TimeSpan maxDuration, FSharpAsync<FSharpOption<IDisposable>> computation)
            {
                this.@this = @this;
                this.packageAccessor = packageAccessor;
                this.agent = agent;
                this.signature = signature;
                this.packageArchive = packageArchive;
                this.packageName = packageName;
                this.temporaryExtractDirectory = temporaryExtractDirectory;
                this.promotionMarkerPath = promotionMarkerPath;
                this.maxDuration = maxDuration;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                PackageCacheModuleAgent owner = @this;
                // If computation throws, Bind sends the exception to ctxt's error path and the
                // lambda never runs, so commitUnderLockAsync is not called and nothing is
                // committed.
                return AsyncPrimitives.Bind<Unit, FSharpOption<IDisposable>>(ctxt, computation, FuncConvert.FromFunc<FSharpOption<IDisposable>, FSharpAsync<Unit>>(commitLock =>
                    owner.commitUnderLockAsync(commitLock, packageAccessor, agent, signature, packageArchive, packageName, temporaryExtractDirectory, promotionMarkerPath, maxDuration)));
            }
        }
    }
}
