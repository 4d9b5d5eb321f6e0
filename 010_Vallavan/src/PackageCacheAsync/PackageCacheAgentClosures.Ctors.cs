/*
 * Supplies the constructors for the package cache agent's closures, each copying its arguments
 * into same-named fields with no checks. Every closure keeps the agent as @this, and most add the
 * request's reply, a package path or key, a scan result or a captured exception. Closures holding
 * a computation wrap another unit or option-returning async step and run it when invoked. Some
 * closures are built from another closure's fields, so argument order has to match theirs.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using System.Threading;
using System.Threading.Tasks;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using System.Collections.Immutable;
using static Microsoft.FSharp.Core.LanguagePrimitives;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    internal static partial class PackageCacheAgentClosures
    {
        internal sealed partial class AcquireInvalidPackage
        {
        /// <summary>
        /// result and cex describe the package whose handling failed; computation yields an
        /// optional IDisposable, the same shape that LockedExtractActivation binds as its lock
        /// result.
        /// </summary>
        internal AcquireInvalidPackage(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result, System.Exception cex, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpOption<System.IDisposable>> computation)
        {
            this.@this = @this;
            this.result = result;
            this.cex = cex;
            this.computation = computation;
        }
        }

        internal sealed partial class AcquireOnDiskPin
        {
        /// <summary>
        /// holder is an F# option, so None arrives as null and is stored as null; key is the
        /// package's FilePath.
        /// </summary>
        internal AcquireOnDiskPin(PackageCacheAgent @this, FSharpOption<string> holder, FilePath key)
        {
            this.@this = @this;
            this.holder = holder;
            this.key = key;
        }
        }

        internal sealed partial class AcquirePinAsync
        {
        /// <summary>
        /// newCount is an int copied at construction, so it is a snapshot, and later changes to a
        /// count elsewhere do not reach this closure.
        /// </summary>
        internal AcquirePinAsync(PackageCacheAgent @this, Agent.Reply<FSharpOption<IPackageCachePackageHandle>> reply, FSharpOption<string> holder, FilePath key, int newCount)
        {
            this.@this = @this;
            this.reply = reply;
            this.holder = holder;
            this.key = key;
            this.newCount = newCount;
        }
        }

        internal sealed partial class AwaitAgentCompletion
        {
        internal AwaitAgentCompletion(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath agentKey, global::Vallavan.Workspace.IPackageCacheModuleAgent agent)
        {
            this.@this = @this;
            this.agentKey = agentKey;
            this.agent = agent;
        }
        }

        internal sealed partial class CollectStalePins
        {
        /// <summary>
        /// Holds only the agent and one scan result; no reply is carried, so nothing here answers a
        /// caller directly.
        /// </summary>
        internal CollectStalePins(PackageCacheAgent @this, PackageCacheScanResult result)
        {
            this.@this = @this;
            this.result = result;
        }
        }

        internal sealed partial class CompleteAgentForPath
        {
        internal CompleteAgentForPath(global::Vallavan.Workspace.PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class ContinueRegistration
        {
        /// <summary>
        /// newInstance is the module agent tied to result; computation is the unit async this
        /// closure wraps.
        /// </summary>
        internal ContinueRegistration(PackageCacheAgent @this, PackageCacheScanResult result, IPackageCacheModuleAgent newInstance, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.result = result;
            this.newInstance = newInstance;
            this.computation = computation;
        }
        }

        internal sealed partial class DelayedAwaitCompletion
        {
        /// <summary>
        /// Keeps only the agent and the new module agent, with no computation of its own.
        /// </summary>
        internal DelayedAwaitCompletion(PackageCacheAgent @this, IPackageCacheModuleAgent newInstance)
        {
            this.@this = @this;
            this.newInstance = newInstance;
        }
        }

        internal sealed partial class DelayedCommitAsync
        {
        /// <summary>
        /// Takes the same path and commit file name as RetryCommit, in the same order.
        /// </summary>
        internal DelayedCommitAsync(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.FileSystem.FilePath path, Vallavan.FileSystem.FileName commitFileName)
        {
            this.@this = @this;
            this.path = path;
            this.commitFileName = commitFileName;
        }
        }

        internal sealed partial class DeleteInvalidPackage
        {
        /// <summary>
        /// Takes the same agent, scan result and exception as LockedInvalidPackageHandler and
        /// UsingLockedPackage, so each of these closures can be built from the fields of another.
        /// </summary>
        internal DeleteInvalidPackage(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result, System.Exception cex)
        {
            this.@this = @this;
            this.result = result;
            this.cex = cex;
        }
        }

        internal sealed partial class HandleOnDiskPinFailure
        {
        /// <summary>
        /// Only the pin key is kept; the failure itself is not stored and must come in as the
        /// invocation argument.
        /// </summary>
        internal HandleOnDiskPinFailure(PackageCacheAgent @this, FilePath key)
        {
            this.@this = @this;
            this.key = key;
        }
        }

        internal sealed partial class HandleSpanBody
        {
        /// <summary>
        /// The reply carries unit, so answering it signals completion only.
        /// </summary>
        internal HandleSpanBody(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Basis.Agent.Reply<Microsoft.FSharp.Core.Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class LoadPackageFromActivity
        {
        /// <summary>
        /// Takes the five values that its Invoke passes, in the same order, to GetOrAddPackageStep;
        /// reply and packageAccessor also go to TryLoadPackageAsync.
        /// </summary>
        internal LoadPackageFromActivity(global::Vallavan.Workspace.PackageCacheAgent @this, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.PackageSignature> signatureOpt, global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply, global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.Module> moduleDefinitionOpt)
        {
            this.@this = @this;
            this.signatureOpt = signatureOpt;
            this.reply = reply;
            this.packageAccessor = packageAccessor;
            this.moduleDefinitionOpt = moduleDefinitionOpt;
        }
        }

        internal sealed partial class LockedInvalidPackageHandler
        {
        internal LockedInvalidPackageHandler(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result, System.Exception cex)
        {
            this.@this = @this;
            this.result = result;
            this.cex = cex;
        }
        }

        internal sealed partial class LogDeleteFailure
        {
        /// <summary>
        /// Keeps the scan result so the failing package can be named; the exception is not a field.
        /// </summary>
        internal LogDeleteFailure(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result)
        {
            this.@this = @this;
            this.result = result;
        }
        }

        internal sealed partial class LogDestroyFailure
        {
        /// <summary>
        /// Keeps only the agent.
        /// </summary>
        internal LogDestroyFailure(Vallavan.Workspace.PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class LookUpPackageAgent
        {
        /// <summary>
        /// Takes the same three arguments as TryGetPackageBody; the reply carries an optional
        /// module agent, so a lookup can be answered with None.
        /// </summary>
        internal LookUpPackageAgent(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply, global::Vallavan.FileSystem.FilePath path)
        {
            this.@this = @this;
            this.reply = reply;
            this.path = path;
        }
        }

        internal sealed partial class PackageLoadFailureHandler
        {
        /// <summary>
        /// Built by TryLoadPackageAsync.Invoke from TryLoadPackageAsync's own fields; handleSpan is
        /// the span that this handler marks with the error.
        /// </summary>
        internal PackageLoadFailureHandler(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply, global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::System.Diagnostics.Activity handleSpan)
        {
            this.@this = @this;
            this.reply = reply;
            this.packageAccessor = packageAccessor;
            this.handleSpan = handleSpan;
        }
        }

        internal sealed partial class PackageScanState
        {
        /// <summary>
        /// Pairs the agent with one scan result.
        /// </summary>
        internal PackageScanState(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result)
        {
            this.@this = @this;
            this.result = result;
        }
        }

        internal sealed partial class PostReleaseBody
        {
        /// <summary>
        /// localPath and holder identify the pin being released; a null holder stands for None.
        /// </summary>
        internal PostReleaseBody(PackageCacheAgent @this, FilePath localPath, FSharpOption<string> holder)
        {
            this.@this = @this;
            this.localPath = localPath;
            this.holder = holder;
        }
        }

        internal sealed partial class PostStartIfInitial
        {
        /// <summary>
        /// Keeps only the agent, as does PostStopIfRunning.
        /// </summary>
        internal PostStartIfInitial(PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class PostStopIfRunning
        {
        internal PostStopIfRunning(PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class ProcessScanResult
        {
        /// <summary>
        /// adoptedCount is an FSharpRef cell, the same kind that ScanResultHandler holds, so a
        /// count written through it is seen by every closure given the same ref.
        /// </summary>
        internal ProcessScanResult(Vallavan.Workspace.PackageCacheAgent @this, Microsoft.FSharp.Core.FSharpRef<int> adoptedCount, Vallavan.Workspace.PackageCacheScanResult result)
        {
            this.@this = @this;
            this.adoptedCount = adoptedCount;
            this.result = result;
        }
        }

        internal sealed partial class PruneAgentIfMissing
        {
        /// <summary>
        /// droppedCount is shared by reference in the same way as adoptedCount.
        /// </summary>
        internal PruneAgentIfMissing(PackageCacheAgent @this, FSharpRef<int> droppedCount)
        {
            this.@this = @this;
            this.droppedCount = droppedCount;
        }
        }

        internal sealed partial class RegisterPackageAgent
        {
        /// <summary>
        /// Takes the same agent, scan result and module agent as ContinueRegistration, without the
        /// computation.
        /// </summary>
        internal RegisterPackageAgent(PackageCacheAgent @this, PackageCacheScanResult result, IPackageCacheModuleAgent newInstance)
        {
            this.@this = @this;
            this.result = result;
            this.newInstance = newInstance;
        }
        }

        internal sealed partial class ReleaseFailureHandler
        {
        /// <summary>
        /// Keeps the path whose release failed; the exception is not a field.
        /// </summary>
        internal ReleaseFailureHandler(PackageCacheAgent @this, FilePath localPath)
        {
            this.@this = @this;
            this.localPath = localPath;
        }
        }

        internal sealed partial class ReleasePinAsync
        {
        /// <summary>
        /// The reply carries unit and key names the pin.
        /// </summary>
        internal ReleasePinAsync(PackageCacheAgent @this, Reply<Unit> reply, FilePath key)
        {
            this.@this = @this;
            this.reply = reply;
            this.key = key;
        }
        }

        internal sealed partial class ReleasePinHolder
        {
        /// <summary>
        /// Unlike ReleasePinAsync, this takes the package path together with an optional holder.
        /// </summary>
        internal ReleasePinHolder(PackageCacheAgent @this, Reply<Unit> reply, FilePath packagePath, FSharpOption<string> holder)
        {
            this.@this = @this;
            this.reply = reply;
            this.packagePath = packagePath;
            this.holder = holder;
        }
        }

        internal sealed partial class RemoveAfterCompletion
        {
        /// <summary>
        /// Takes the same four values as StopAgentBinding, in the same order.
        /// </summary>
        internal RemoveAfterCompletion(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath agentKey, global::Vallavan.Workspace.IPackageCacheModuleAgent agent, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.agentKey = agentKey;
            this.agent = agent;
            this.computation = computation;
        }
        }

        internal sealed partial class RemoveDisposedAgent
        {
        /// <summary>
        /// Takes the agent key and the agent without a computation, the same pair that
        /// AwaitAgentCompletion keeps.
        /// </summary>
        internal RemoveDisposedAgent(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath agentKey, global::Vallavan.Workspace.IPackageCacheModuleAgent agent)
        {
            this.@this = @this;
            this.agentKey = agentKey;
            this.agent = agent;
        }
        }

        internal sealed partial class ReplyWithPinHandle
        {
        /// <summary>
        /// Takes the same five arguments as AcquirePinAsync; newCount is again a copied snapshot.
        /// </summary>
        internal ReplyWithPinHandle(PackageCacheAgent @this, Reply<FSharpOption<IPackageCachePackageHandle>> reply, FSharpOption<string> holder, FilePath key, int newCount)
        {
            this.@this = @this;
            this.reply = reply;
            this.holder = holder;
            this.key = key;
            this.newCount = newCount;
        }
        }

        internal sealed partial class RescanActivityBody
        {
        internal RescanActivityBody(PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class RetryCommit
        {
        /// <summary>
        /// Same path and commit file name as DelayedCommitAsync.
        /// </summary>
        internal RetryCommit(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.FileSystem.FilePath path, Vallavan.FileSystem.FileName commitFileName)
        {
            this.@this = @this;
            this.path = path;
            this.commitFileName = commitFileName;
        }
        }

        internal sealed partial class ScanResultHandler
        {
        /// <summary>
        /// Takes the same adoptedCount ref as ProcessScanResult, but no scan result.
        /// </summary>
        internal ScanResultHandler(Vallavan.Workspace.PackageCacheAgent @this, Microsoft.FSharp.Core.FSharpRef<int> adoptedCount)
        {
            this.@this = @this;
            this.adoptedCount = adoptedCount;
        }
        }

        internal sealed partial class StartPackageModule
        {
        /// <summary>
        /// Pairs the agent with the scan result of the package module.
        /// </summary>
        internal StartPackageModule(PackageCacheAgent @this, PackageCacheScanResult result)
        {
            this.@this = @this;
            this.result = result;
        }
        }

        internal sealed partial class StopAgentAndReply
        {
        internal StopAgentAndReply(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class StopAgentBinding
        {
        /// <summary>
        /// computation runs before the AwaitAgentCompletion continuation, which is built from the
        /// other three fields.
        /// </summary>
        internal StopAgentBinding(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.FileSystem.FilePath agentKey, global::Vallavan.Workspace.IPackageCacheModuleAgent agent, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.agentKey = agentKey;
            this.agent = agent;
            this.computation = computation;
        }
        }

        internal sealed partial class StopAllAgents
        {
        /// <summary>
        /// The reply carries unit, like those of StopAgentAndReply and StopWithSpan.
        /// </summary>
        internal StopAllAgents(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class StopFailureHandler
        {
        /// <summary>
        /// Takes the reply and the span that StopTryWith also holds, so the handler can fail the
        /// same reply and mark the same span.
        /// </summary>
        internal StopFailureHandler(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, global::System.Diagnostics.Activity handleSpan)
        {
            this.@this = @this;
            this.reply = reply;
            this.handleSpan = handleSpan;
        }
        }

        internal sealed partial class StopTryWith
        {
        /// <summary>
        /// Takes StopFailureHandler's arguments plus computation, matching the way
        /// TryLoadPackageAsync pairs with PackageLoadFailureHandler.
        /// </summary>
        internal StopTryWith(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply, global::System.Diagnostics.Activity handleSpan, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.reply = reply;
            this.handleSpan = handleSpan;
            this.computation = computation;
        }
        }

        internal sealed partial class StopWithSpan
        {
        internal StopWithSpan(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class TriggerWipedCleanAsync
        {
        /// <summary>
        /// Keeps only the agent.
        /// </summary>
        internal TriggerWipedCleanAsync(PackageCacheAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class TryAcquireOnDiskPin
        {
        /// <summary>
        /// computation is the unit async wrapped around the pin attempt for key.
        /// </summary>
        internal TryAcquireOnDiskPin(PackageCacheAgent @this, FilePath key, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.key = key;
            this.computation = computation;
        }
        }

        internal sealed partial class TryGetPackageBody
        {
        internal TryGetPackageBody(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply, global::Vallavan.FileSystem.FilePath path)
        {
            this.@this = @this;
            this.reply = reply;
            this.path = path;
        }
        }

        internal sealed partial class TryLoadPackageAsync
        {
        /// <summary>
        /// Built by LoadPackageFromActivity.Invoke; computation is the delayed get-or-add step that
        /// this closure runs under try-with.
        /// </summary>
        internal TryLoadPackageAsync(global::Vallavan.Workspace.PackageCacheAgent @this, global::Vallavan.Basis.Agent.Reply<global::Vallavan.Workspace.IPackageCacheModuleAgent> reply, global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::System.Diagnostics.Activity handleSpan, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.reply = reply;
            this.packageAccessor = packageAccessor;
            this.handleSpan = handleSpan;
            this.computation = computation;
        }
        }

        internal sealed partial class TryStalePinGc
        {
        /// <summary>
        /// Like TryWithDeleteFailure, this pairs one scan result with the computation it wraps.
        /// </summary>
        internal TryStalePinGc(PackageCacheAgent @this, PackageCacheScanResult result, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.result = result;
            this.computation = computation;
        }
        }

        internal sealed partial class TryWithDeleteFailure
        {
        internal TryWithDeleteFailure(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.result = result;
            this.computation = computation;
        }
        }

        internal sealed partial class TryWithDestroyHandler
        {
        /// <summary>
        /// Takes only the computation, with no reply, so a failure here has no caller to answer.
        /// </summary>
        internal TryWithDestroyHandler(Vallavan.Workspace.PackageCacheAgent @this, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class TryWithReleaseBody
        {
        /// <summary>
        /// localPath is the same path that ReleaseFailureHandler receives, and computation is the
        /// release work.
        /// </summary>
        internal TryWithReleaseBody(PackageCacheAgent @this, FilePath localPath, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.localPath = localPath;
            this.computation = computation;
        }
        }

        internal sealed partial class UsingLockedPackage
        {
        internal UsingLockedPackage(Vallavan.Workspace.PackageCacheAgent @this, Vallavan.Workspace.PackageCacheScanResult result, System.Exception cex)
        {
            this.@this = @this;
            this.result = result;
            this.cex = cex;
        }
        }

    }
}
