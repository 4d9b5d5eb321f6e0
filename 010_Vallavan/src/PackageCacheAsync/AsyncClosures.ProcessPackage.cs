using System;
using System.IO;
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
        /// The body of processing a package file: opens it, takes its signature (the one the agent
        /// was given, else the one the file carries, else an empty hash) and opens its archive; the
        /// result goes to OpenPackageResultHandler, which extracts and commits under the lock.
        /// </summary>
        [Serializable]
        internal sealed class ProcessPackageBody : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;
            public IFileAccessor packageAccessor;
            public ChannelAgent<PackageCacheModuleAgentMessage> agent;

            internal ProcessPackageBody(PackageCacheModuleAgent @this, IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent)
            {
                this.@this = @this;
                this.packageAccessor = packageAccessor;
                this.agent = agent;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                PackageCacheModuleAgent owner = @this;
                Stream stream = packageAccessor.OpenRead();
                FSharpOption<PackageSignature> given = owner.options is InitialPackageCacheModuleState.Package package ? package.Item.Signature : null;
                PackageSignature signature = (given ?? Package.findSignature(stream, true) ?? FSharpOption<PackageSignature>.Some(PackageSignature.NewHash(""))).Value;
                FSharpAsync<FSharpResult<PackageArchive, Exception>> open = Package.openPackageAsync(stream,
                    FuncConvert.FromFunc<PackageProcessingStatus, FSharpAsync<Unit>>(status => owner.handlePackageProgressAsync(PackageCacheProcessingStatus.NewPackageProcessing(status))));
                return AsyncPrimitives.MakeAsync<Unit>(new OpenPackageBind { @this = owner, packageAccessor = packageAccessor, agent = agent, signature = signature, computation = open });
            }
        }
    }
}
