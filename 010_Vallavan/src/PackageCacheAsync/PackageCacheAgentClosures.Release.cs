/*
 * Closures for an F# async workflow that releases a package's last in-process pin, each either a
 * continuation taking unit or an activation body run with an AsyncActivation context. DisposeStep
 * disposes the pin handle, and PinDisposeGuard runs a computation under TryWith so that a failure
 * is logged and absorbed. ReleasePinHandleStep drops the handle from the agent's pinHandles,
 * LogLastPinReleased writes a debug line, and ReplyOkStep answers the caller. SequencedAsync and
 * ConstantAsync2 chain such steps. The steps share the agent's pinHandles field and logger.
 */
using System;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace PackageCacheAsync;

/// <summary>The steps of releasing the last in-process pin of a package (see ReleasePinAsync).</summary>
internal static partial class PackageCacheAgentClosures
{
  /// <summary>Disposes the on-disk pin handle, which removes its lock file.</summary>
  [Serializable]
  internal sealed class DisposeStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public IDisposable handle;

    internal DisposeStep(IDisposable handle)
    {
      this.handle = handle;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // If Dispose throws, the exception leaves this step and fails the workflow unless it runs
      // inside PinDisposeGuard.
      handle.Dispose();
      return DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>A failing dispose is logged and absorbed, so the release still completes.</summary>
  [Serializable]
  internal sealed class PinDisposeGuard : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public PackageCacheAgent @this;
    public FilePath key;
    public FSharpAsync<Unit> computation;

    internal PinDisposeGuard(PackageCacheAgent @this, FilePath key, FSharpAsync<Unit> computation)
    {
      this.@this = @this;
      this.key = key;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      // The fields are copied into locals so the handler lambda captures these locals.
      PackageCacheAgent agent = @this;
      FilePath path = key;
      // On an exception the handler returns Some(Zero), which marks it handled, so the workflow
      // goes on with unit instead of failing.
      return AsyncPrimitives.TryWith<Unit>(ctxt, computation, FuncConvert.FromFunc<Exception, FSharpOption<FSharpAsync<Unit>>>(error =>
      {
        // Only the file name is logged, not the full path.
        agent.options.agentLogger.Warning(error, "{agent:l} failed to release on-disk pin for {path}.", agent.agentDescriptor, path.Name);
        return FSharpOption<FSharpAsync<Unit>>.Some(DefaultAsyncBuilder.Zero());
      }));
    }
  }

  /// <summary>Forgets the package's on-disk pin handle.</summary>
  [Serializable]
  internal sealed class ReleasePinHandleStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public FilePath key;

    internal ReleasePinHandleStep(PackageCacheAgent @this, FilePath key)
    {
      this.@this = @this;
      this.key = key;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // The field is reassigned with the collection returned by Remove, so the agent's state
      // changes only when this step runs.
      @this.pinHandles = @this.pinHandles.Remove(key);
      return DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>Runs the first step, then the continuation.</summary>
  [Serializable]
  internal sealed class SequencedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

    internal SequencedAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Bind runs computation1 in ctxt, passes its unit result to part2, and continues with the
    /// async that part2 returns.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
  }

  /// <summary>A continuation that yields the given step whatever it receives.</summary>
  [Serializable]
  internal sealed class ConstantAsync2 : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public FSharpAsync<Unit> computation;

    internal ConstantAsync2(FSharpAsync<Unit> computation)
    {
      this.computation = computation;
    }

    /// <summary>
    /// The unit argument is ignored, and every call returns the same stored computation.
    /// </summary>
    public override FSharpAsync<Unit> Invoke(Unit unit) => computation;
  }

  /// <summary>Logs that the last pin of the package is gone.</summary>
  [Serializable]
  internal sealed class LogLastPinReleased : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public PackageCacheAgent @this;
    public FilePath key;

    internal LogLastPinReleased(PackageCacheAgent @this, FilePath key)
    {
      this.@this = @this;
      this.key = key;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      @this.options.agentLogger.Debug("{agent:l} released last pin on {path}.", @this.agentDescriptor, key.Name);
      return DefaultAsyncBuilder.Zero();
    }
  }

  /// <summary>Answers the release.</summary>
  [Serializable]
  internal sealed class ReplyOkStep : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    public Reply<Unit> reply;

    internal ReplyOkStep(Reply<Unit> reply)
    {
      this.reply = reply;
    }

    public override FSharpAsync<Unit> Invoke(Unit unit)
    {
      // In C#, F# unit is represented by null, so this passes the unit value.
      reply.Ok(null);
      return DefaultAsyncBuilder.Zero();
    }
  }
}
