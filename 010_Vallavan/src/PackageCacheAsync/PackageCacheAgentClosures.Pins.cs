/*
 * Runs the package cache agent's pin acquire and release paths as chains of async steps, each
 * built from small FSharpFunc closures. Acquiring records an in-process pin and, for the first pin
 * on a package, tries to take an on-disk pin whose failure is logged and absorbed. It then replies
 * with a new package handle. Releasing drops the caller's holder token and decrements the pin
 * count; the last release also clears the bookkeeping and disposes any on-disk pin before logging.
 * Shared state lives in the agent's pinCounts, pinHolders and pinHandles maps, which are replaced
 * by reassignment on every change.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace PackageCacheAsync;

internal static partial class PackageCacheAgentClosures
{
  internal sealed partial class AcquirePinAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Builds the acquire pipeline without running it: an optional on-disk step, then a reply step.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // Recorded before any disk work, so the in-process pin counts as ok even if the on-disk pin
      // later fails.
      WorkspaceMetrics.PackageCache.RecordPinAcquired("in_process", "ok");

      FSharpAsync<Unit> acquireOnDisk;
      // Only the first in-process holder (newCount 1) with no stored handle takes a disk pin; for
      // example, newCount 2 takes the Zero branch and reuses the existing disk pin.
      if (newCount == 1 && !@this.pinHandles.ContainsKey(key))
      {
        // First acquisition for this package: write the on-disk pin file (best-effort).
        // Subsequent acquisitions from the same process share a single disk pin.
        FSharpAsync<Unit> acquire = DefaultAsyncBuilder.Delay<Unit>(new AcquireOnDiskPin(@this, holder, key));
        // Wrapping in TryAcquireOnDiskPin routes any exception from AcquireOnDiskPin to
        // HandleOnDiskPinFailure instead of failing the whole acquire.
        acquireOnDisk = AsyncPrimitives.MakeAsync<Unit>(new TryAcquireOnDiskPin(@this, key, acquire));
      }
      else
      {
        // Zero completes at once, so the bind below moves straight on to the reply.
        acquireOnDisk = DefaultAsyncBuilder.Zero();
      }

      FSharpAsync<Unit> replyStep = DefaultAsyncBuilder.Delay<Unit>(new ReplyWithPinHandle(@this, reply, holder, key, newCount));
      // Runs acquireOnDisk first; its unit result is discarded and ResumeAcquirePin hands back
      // replyStep to run next.
      return AsyncPrimitives.MakeAsync<Unit>(new BindAcquireSteps(acquireOnDisk, new ResumeAcquirePin(replyStep)));
    }
  }

  /// <summary>
  /// Continuation that ignores the unit result of the first step and returns the second computation
  /// built in advance.
  /// </summary>
  [Serializable]
  internal sealed class ResumeAcquirePin : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ResumeAcquirePin(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences computation1 before the computation part2 yields, within the given async activation.
  /// </summary>
  [Serializable]
  internal sealed class BindAcquireSteps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindAcquireSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class HandleOnDiskPinFailure : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
  {
    public PackageCacheAgent @this;
    public FilePath key;

    /// <summary>
    /// Every exception returns Some, so all failures count as handled and the acquire continues to
    /// its reply. An unsupported cache location is logged at debug as degraded; any other error is
    /// logged as a warning and counted as failed.
    /// </summary>
    public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception error)
    {
      if (error is PackageCacheLocks.UnsupportedCacheLocationException unsupported)
      {
        @this.options.agentLogger.Debug("{agent:l} skipping on-disk pin for {path} on unsupported cache location: {reason}.", @this.agentDescriptor, key.Name, unsupported.Message);
        WorkspaceMetrics.PackageCache.RecordPinAcquired("on_disk", "degraded");
      }
      else
      {
        @this.options.agentLogger.Warning(error, "{agent:l} failed to acquire on-disk pin for {path}; in-memory pin still active.", @this.agentDescriptor, key.Name);
        WorkspaceMetrics.PackageCache.RecordPinAcquired("on_disk", "failed");
      }
      return FSharpOption<FSharpAsync<Unit>>.Some(DefaultAsyncBuilder.Zero());
    }
  }

  [Serializable]
  internal sealed partial class TryAcquireOnDiskPin : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public PackageCacheAgent @this;
    public FilePath key;
    public FSharpAsync<Unit> computation;

    /// <summary>
    /// TryWith runs computation under ctxt and passes any exception it throws to the failure
    /// handler.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new HandleOnDiskPinFailure(@this, key));
    }
  }

  [Serializable]
  internal sealed partial class AcquireOnDiskPin : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public FSharpOption<string> holder;
    public FilePath key;

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // If acquirePin throws, the lines below do not run, so pinHandles stays unchanged and no ok
      // metric is recorded.
      IDisposable pin = PackageCacheLocks.acquirePin(@this.options.cacheFiles, key.Name, holder);
      // The handle is stored so the last release can find and dispose it.
      @this.pinHandles = @this.pinHandles.SetItem(key, pin);
      WorkspaceMetrics.PackageCache.RecordPinAcquired("on_disk", "ok");
      return DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed partial class ReplyWithPinHandle : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public Reply<FSharpOption<IPackageCachePackageHandle>> reply;
    public FSharpOption<string> holder;
    public FilePath key;
    public int newCount;

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // The handle is created only after the disk step has finished or failed, so the caller never
      // gets a reply before that step ends.
      IPackageCachePackageHandle handle = new PackageCachePackageHandle(@this.self.contents, key, holder, @this.options.agentLogger);
      @this.options.agentLogger.Debug("{agent:l} acquired pin on {path} (count={count}).", @this.agentDescriptor, key.Name, newCount);
      reply.Ok(FSharpOption<IPackageCachePackageHandle>.Some(handle));
      return DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed partial class ReleasePinHolder : FSharpFunc<Activity, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public Reply<Unit> reply;
    public FilePath packagePath;
    public FSharpOption<string> holder;

    /// <summary>
    /// Updates the holder list right away, then defers the count change and the reply to
    /// ReleasePinAsync.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Activity activity)
    {
      // The key is the last name of the given path, so callers may pass a longer path to the
      // package.
      FilePath key = packagePath.LastNameAsPath;

      // Remove this holder's token from the package's holder list.
      if (holder is not null && @this.pinHolders.TryGetValue(key, out FSharpList<string> currentHolders))
      {
        FSharpList<string> updatedHolders = @this.removeFirstHolder(holder.Value, currentHolders);
        // An empty list removes the key so that no empty entries stay in pinHolders.
        if (updatedHolders.IsEmpty)
        {
          @this.pinHolders = @this.pinHolders.Remove(key);
        }
        else
        {
          @this.pinHolders = @this.pinHolders.SetItem(key, updatedHolders);
        }
      }
      // The holder work is already done, so this Zero step finishes at once before release runs.
      FSharpAsync<Unit> dropHolder = DefaultAsyncBuilder.Zero();

      FSharpAsync<Unit> release = DefaultAsyncBuilder.Delay<Unit>(new ReleasePinAsync(@this, reply, key));
      return AsyncPrimitives.MakeAsync<Unit>(new BindReleaseHolder(dropHolder, new ResumeReleaseHolder(release)));
    }
  }

  /// <summary>
  /// Continuation that returns the deferred release computation.
  /// </summary>
  [Serializable]
  internal sealed class ResumeReleaseHolder : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ResumeReleaseHolder(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs dropHolder first and then the release computation from part2.
  /// </summary>
  [Serializable]
  internal sealed class BindReleaseHolder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindReleaseHolder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  /// <summary>
  /// Continuation that returns the reply step once the release step has finished.
  /// </summary>
  [Serializable]
  internal sealed class ResumeReleasePin : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ResumeReleasePin(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Sequences the release step before the reply step.
  /// </summary>
  [Serializable]
  internal sealed class BindReleasePinSteps : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindReleasePinSteps(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }

  [Serializable]
  internal sealed partial class ReleasePinAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public Reply<Unit> reply;
    public FilePath key;

    /// <summary>
    /// Picks one of three release cases from the current count, then always replies Ok.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      FSharpAsync<Unit> releaseStep;
      // A release with no recorded count only logs a warning; the caller still gets Ok.
      if (!@this.pinCounts.TryGetValue(key, out int count))
      {
        @this.options.agentLogger.Warning("{agent:l} release for package without active pin: {path}.", @this.agentDescriptor, key.Name);
        releaseStep = DefaultAsyncBuilder.Zero();
      }
      else if (count <= 1)
      {
        // Last consumer: tear down the bookkeeping and dispose the on-disk pin.
        @this.pinCounts = @this.pinCounts.Remove(key);
        // Holders are cleared with the count, so a later acquire starts with a fresh list.
        @this.pinHolders = @this.pinHolders.Remove(key);
        WorkspaceMetrics.PackageCache.RecordPinReleased("in_process");

        FSharpAsync<Unit> disposeStep;
        // No handle is present when the disk pin was skipped or failed, and then there is nothing
        // to dispose.
        if (@this.pinHandles.TryGetValue(key, out IDisposable diskHandle))
        {
          FSharpAsync<Unit> dispose = DefaultAsyncBuilder.Delay<Unit>(new DisposeStep(diskHandle));
          FSharpAsync<Unit> guardedDispose = AsyncPrimitives.MakeAsync<Unit>(new PinDisposeGuard(@this, key, dispose));
          FSharpAsync<Unit> forgetHandle = DefaultAsyncBuilder.Delay<Unit>(new ReleasePinHandleStep(@this, key));
          // The guarded dispose runs first, then forgetHandle, so the handle is dealt with after
          // its disposal attempt.
          disposeStep = AsyncPrimitives.MakeAsync<Unit>(new SequencedAsync(guardedDispose, new ConstantAsync2(forgetHandle)));
        }
        else
        {
          disposeStep = DefaultAsyncBuilder.Zero();
        }

        FSharpAsync<Unit> logReleased = DefaultAsyncBuilder.Delay<Unit>(new LogLastPinReleased(@this, key));
        // Disposal runs before the final log message.
        releaseStep = AsyncPrimitives.MakeAsync<Unit>(new BindReleasePinTail(disposeStep, new ResumeReleasePinTail(logReleased)));
      }
      else
      {
        // For example, a count of 3 is stored as 2 and logged as count=2; the on-disk pin is left
        // untouched.
        @this.pinCounts = @this.pinCounts.SetItem(key, count - 1);
        WorkspaceMetrics.PackageCache.RecordPinReleased("in_process");
        @this.options.agentLogger.Debug("{agent:l} released pin on {path} (count={count}).", @this.agentDescriptor, key.Name, count - 1);
        releaseStep = DefaultAsyncBuilder.Zero();
      }

      // The reply is sent only after the chosen release step completes.
      FSharpAsync<Unit> replyStep = DefaultAsyncBuilder.Delay<Unit>(new ReplyOkStep(reply));
      return AsyncPrimitives.MakeAsync<Unit>(new BindReleasePinSteps(releaseStep, new ResumeReleasePin(replyStep)));
    }
  }

  /// <summary>
  /// Continuation that returns the log step once disposal has finished.
  /// </summary>
  [Serializable]
  internal sealed class ResumeReleasePinTail : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation2;

    internal ResumeReleasePinTail(FSharpAsync<Unit> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      return computation2;
    }
  }

  /// <summary>
  /// Runs the dispose step first and then the log computation from part2.
  /// </summary>
  [Serializable]
  internal sealed class BindReleasePinTail : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal BindReleasePinTail(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
    }
  }
}
