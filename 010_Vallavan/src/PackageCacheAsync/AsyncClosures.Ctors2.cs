/*
 * Adds constructors for the package cache module agent's commit-loading and progress closures.
 * Each stores the agent and, where needed, a file accessor, the channel agent, a processing status
 * or a computation. The commit closures carry either the commit file accessor to load from, or a
 * computation whose result is either a PackageCommit or an Exception value.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using App.PackageCacheMessages;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Serilog;
using System.Diagnostics;
using System.Threading.Tasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IcedTasks;
using Microsoft.FSharp.Core.CompilerServices;
using Unit = Microsoft.FSharp.Core.Unit;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    static partial class AsyncClosures
    {
        internal sealed partial class ContinueWithLoadedCommit
        {
        /// <summary>
        /// The computation's result type holds either the loaded PackageCommit or an Exception, so
        /// both outcomes come back as values.
        /// </summary>
        internal ContinueWithLoadedCommit(PackageCacheModuleAgent @this, FSharpAsync<FSharpResult<PackageCommit, Exception>> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class DirectoryProcessingStart
        {
        internal DirectoryProcessingStart(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class HandleLoadedCommit
        {
        internal HandleLoadedCommit(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class LoadCommitFileStep
        {
        internal LoadCommitFileStep(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class LoadCommitFromFile
        {
        /// <summary>
        /// Holds the commit file accessor, a separate field from the package accessor that
        /// PackageCommitLoadClosure holds.
        /// </summary>
        internal LoadCommitFromFile(PackageCacheModuleAgent @this, IFileAccessor commitFileAccessor)
        {
            this.@this = @this;
            this.commitFileAccessor = commitFileAccessor;
        }
        }

        internal sealed partial class PackageCommitLoadClosure
        {
        /// <summary>
        /// Uses the same agent, accessor and channel trio, in the same order, as
        /// CommitResultHandler and DelayedPackageStep in the companion file.
        /// </summary>
        internal PackageCommitLoadClosure(PackageCacheModuleAgent @this, IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent)
        {
            this.@this = @this;
            this.packageAccessor = packageAccessor;
            this.agent = agent;
        }
        }

        internal sealed partial class ProcessingPackageStateUpdate
        {
        /// <summary>
        /// ProcessingPackageStateUpdate and ProgressUpdateClosure take identical arguments, the
        /// agent then a PackageCacheProcessingStatus; only the closure type differs.
        /// </summary>
        internal ProcessingPackageStateUpdate(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheProcessingStatus status)
        {
            this.@this = @this;
            this.status = status;
        }
        }

        internal sealed partial class ProgressUpdateClosure
        {
        internal ProgressUpdateClosure(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheProcessingStatus status)
        {
            this.@this = @this;
            this.status = status;
        }
        }

        internal sealed partial class TryWithComputation
        {
        /// <summary>
        /// Captures the agent and a unit computation, the same pair TryWithWorkflow takes.
        /// </summary>
        internal TryWithComputation(Vallavan.Workspace.PackageCacheModuleAgent @this, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class UnknownFailureHandler
        {
        /// <summary>
        /// Holds only the agent, like DirectoryProcessingStart, HandleLoadedCommit and
        /// LoadCommitFileStep.
        /// </summary>
        internal UnknownFailureHandler(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

    }
}
