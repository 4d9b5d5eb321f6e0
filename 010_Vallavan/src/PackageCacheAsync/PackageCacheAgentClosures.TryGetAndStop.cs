/*
 * Dispatches each package cache agent message to an F# async workflow and holds the closure
 * classes those workflows are built from. HandleMessageFunc first asks the agent state whether the
 * message may be processed, then picks a branch by message tag. Most branches open a tracing
 * Activity with the builder's Using, so the span is disposed when that branch's async finishes.
 * TryGetPackage looks up a module agent by path and replies inside a try/with that fails the reply
 * on error. Stop walks a snapshot of the agent map, completing each agent in turn before replying;
 * any exception is recorded on the span, logged and passed to the caller. The closures share the
 * agent through their @this field, and RemoveDisposedAgent replaces its packageAgentsByFilePath
 * map by assigning the result of Remove back to it.
 */
#pragma warning disable 1182, 3370
namespace PackageCacheAsync {
  internal static partial class PackageCacheAgentClosures {
    internal sealed partial class HandleMessageFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Apart from the CanProcess check and the dropped-message reply, which run at once, the
      /// branches below mostly build closures and return an async; the work they describe runs when
      /// the returned async is started.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // The state decides per message whether it can be handled now, and this check comes before
        // any dispatch, so a refused message never reaches a handler below.
        bool canProcess = this.@this.state.CanProcess(msg);
        if (!canProcess) {
          // A refused message still gets an answer through ReplyDroppedMessage before its
          // descriptor is logged, and the workflow then completes at once with unit through Zero.
          msg.ReplyDroppedMessage();
          msg.Descriptor.LogTo(this.@this.options.logger, this.@this.agentDescriptor, false);
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero();
        }
        // Each case casts msg to its union case class and reads its fields by number; the position
        // of the reply field differs from case to case, so check it when adding a case.
        switch (msg.Tag) {
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.Start: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.Start start = (global::Vallavan.Workspace.PackageCacheAgentMessage.Start)msg;
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = start.item;
            // Start hands its reply to startAsync and wraps the resulting async in
            // ThenCompleteAsyncUnit; this branch does not answer the reply itself.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = this.@this.startAsync(reply);
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.ThenCompleteAsyncUnit(computation));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.Stop: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.Stop stop = (global::Vallavan.Workspace.PackageCacheAgentMessage.Stop)msg;
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = stop.item;
            // The Debug activity is created when the Using runs and disposed when the StopWithSpan
            // workflow ends, whether it completes or throws; StopWithSpan also receives the span
            // so a failure can be recorded on it.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.Stop"), new global::PackageCacheAsync.PackageCacheAgentClosures.StopWithSpan(this.@this, reply));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.Rescan: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan rescan = (global::Vallavan.Workspace.PackageCacheAgentMessage.Rescan)msg;
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = rescan.item;
            // Rescan follows the same shape as Start, with rescanAsync and the ThenReturnUnitAsync
            // wrapper.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = this.@this.rescanAsync(reply);
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.ThenReturnUnitAsync(computation));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.GetOrAdd: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd getOrAdd = (global::Vallavan.Workspace.PackageCacheAgentMessage.GetOrAdd)msg;
            // GetOrAdd is the only case traced at Verbose rather than Debug.
            // LoadPackageFromActivity takes the message fields as item3, item4, item1, item2, so a
            // change to either the case or that constructor must keep this mapping in step.
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Verbose("HandleMessage.GetOrAdd"), new global::PackageCacheAsync.PackageCacheAgentClosures.LoadPackageFromActivity(this.@this, getOrAdd.item3, getOrAdd.item4, getOrAdd.item1, getOrAdd.item2));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.AcquirePackage: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage acquire = (global::Vallavan.Workspace.PackageCacheAgentMessage.AcquirePackage)msg;
            // AcquirePackage answers with an optional handle rather than unit; its reply, item1
            // and _holder all go to PinPackageStep.
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCachePackageHandle>> reply = acquire.item3;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.AcquirePackage"), new global::PackageCacheAsync.PackageCacheAgentClosures.PinPackageStep(this.@this, reply, acquire.item1, acquire._holder));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.ReleasePackage: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage release = (global::Vallavan.Workspace.PackageCacheAgentMessage.ReleasePackage)msg;
            // ReleasePackage passes the same item1 and _holder pair as AcquirePackage, here to
            // ReleasePinHolder, with its unit reply taken from item3.
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = release.item3;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.ReleasePackage"), new global::PackageCacheAsync.PackageCacheAgentClosures.ReleasePinHolder(this.@this, reply, release.item1, release._holder));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.WipeCleanPackage: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage wipePackage = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeCleanPackage)msg;
            // WipeCleanPackage carries one item besides its reply, while WipeClean below carries
            // only the reply and hands it to AcquireGlobalLockStep.
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = wipePackage.item2;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.WipeCleanPackage"), new global::PackageCacheAsync.PackageCacheAgentClosures.WipePackageHandler(this.@this, reply, wipePackage.item1));
          }
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.WipeClean: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean wipeClean = (global::Vallavan.Workspace.PackageCacheAgentMessage.WipeClean)msg;
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply = wipeClean.item;
            return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.WipeClean"), new global::PackageCacheAsync.PackageCacheAgentClosures.AcquireGlobalLockStep(this.@this, reply));
          }
          // TryGetPackage shares the default branch, so every tag not matched above reaches the
          // cast on the next line.
          case global::Vallavan.Workspace.PackageCacheAgentMessage.Tags.TryGetPackage:
          default: {
            global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage tryGet = (global::Vallavan.Workspace.PackageCacheAgentMessage.TryGetPackage)msg;
            global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply = tryGet.item2;
            // Delay defers TryGetPackageBody until the async runs, so creating the span and doing
            // the lookup both happen inside the try/with built on the next line, and any exception
            // they throw reaches FailReplyHandler instead of leaving Invoke.
            global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.TryGetPackageBody(this.@this, reply, tryGet.item1));
            return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.TryWithReplyAsync(reply, computation));
          }
        }
      }
    }

    /// <summary>
    /// Exception filter for the TryGetPackage try/with: it fails the caller's reply with the
    /// exception and returns Some, which tells TryWith the exception is handled, so the workflow
    /// ends with unit instead of rethrowing.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class FailReplyHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
      /// <summary>
      /// Reply of the TryGetPackage message; this class answers it only when the lookup workflow
      /// throws.
      /// </summary>
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal FailReplyHandler(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply) {
        this.reply = reply;
      }
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x) {
        this.reply.Fail(x);
        // Returning None would make TryWith rethrow; Some(Zero) means the handled branch completes
        // with nothing more to do.
        return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero());
      }

    }

    /// <summary>
    /// Installs FailReplyHandler around the stored computation when the async is started through
    /// MakeAsync; a fresh handler holding this message's reply is made on each start.
    /// </summary>
    [global::System.Serializable()]
    internal sealed class TryWithReplyAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal TryWithReplyAsync(global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) {
        this.reply = reply;
        this.computation = computation;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        // ctxt carries the caller's continuations, so both a normal finish of the computation and
        // a handled failure continue from it.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::PackageCacheAsync.PackageCacheAgentClosures.FailReplyHandler(this.reply));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class TryGetPackageBody
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      /// <summary>
      /// Agent whose map is read, reply to answer and path to look up for one TryGetPackage
      /// message.
      /// </summary>
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply;
      public global::Vallavan.FileSystem.FilePath path;
      /// <summary>
      /// Runs each time the delayed async starts: it opens a Debug span for the lookup and hands it
      /// to LookUpPackageAgent, which receives the span as its argument but does not use it.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(global::Vallavan.Workspace.PackageCacheAgent.trace.Debug("HandleMessage.TryGetPackage"), new global::PackageCacheAsync.PackageCacheAgentClosures.LookUpPackageAgent(this.@this, this.reply, this.path));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class LookUpPackageAgent
        : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>> reply;
      public global::Vallavan.FileSystem.FilePath path;
      /// <summary>
      /// Answers the reply with Some agent when the map holds the key and with None otherwise; a
      /// miss is a normal answer, not a failure.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity span) {
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent> getResult;
        // Reads the map field once into a local, so the lookup below works against that one map
        // even though RemoveDisposedAgent can assign a new one to the field.
        global::System.Collections.Generic.IReadOnlyDictionary<global::Vallavan.FileSystem.FilePath, global::Vallavan.Workspace.IPackageCacheModuleAgent> agentsByPath
          = this.@this.packageAgentsByFilePath;
        // The key is path.LastNameAsPath rather than path itself, so any two paths with equal
        // LastNameAsPath values find the same agent.
        global::Vallavan.FileSystem.FilePath key = this.path.LastNameAsPath;
        global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent> found;
        global::Vallavan.Workspace.IPackageCacheModuleAgent agent = null;
        if (agentsByPath.TryGetValue(key, out agent)) {
          found =
            global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Workspace.IPackageCacheModuleAgent>.Some(
                agent);
        }
        else {
          // null is how an F# option represents None, so the caller receives None for a path with
          // no agent.
          found = null;
        }
        getResult = found;
        // The reply is answered here, before the async finishes; a throw from Ok would still be
        // caught by the surrounding try/with and sent to FailReplyHandler.
        this.reply.Ok(getResult);
        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero();
      }

    }

    [global::System.Serializable()]
    internal sealed partial class StopFailureHandler
        : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
      public global::System.Diagnostics.Activity handleSpan;
      /// <summary>
      /// Handles any exception from the stop workflow: it records it on the HandleMessage.Stop
      /// span, logs it with the agent descriptor, fails the stop reply, and returns Some so TryWith
      /// treats the exception as handled.
      /// </summary>
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex) {
        // The exception is recorded while the span is still open; the Using in the Stop branch
        // disposes the span only after this handler has returned.
        global::Vallavan.Basis.Typex_OTel.RecordException(handleSpan, ex);
        // {agent:l} renders the agent descriptor as a literal string without quotes in the log
        // output.
        global::Vallavan.Basis.Typex_ILogger.ErrorSafely(this.@this.options.logger, ex, "{agent:l} could not completely stop.", new object[] { this.@this.agentDescriptor });
        this.reply.Fail(ex);
        return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(
            global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero());
      }

    }

    [global::System.Serializable()]
    internal sealed partial class StopTryWith
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      /// <summary>
      /// handleSpan is the Debug activity opened by the Stop branch, and computation is the delayed
      /// StopAllAgents workflow.
      /// </summary>
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
      public global::System.Diagnostics.Activity handleSpan;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Runs the delayed StopAllAgents workflow under StopFailureHandler, passing along the span
      /// so a failure can be recorded on it.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new
            global::PackageCacheAsync.PackageCacheAgentClosures.StopFailureHandler(this.@this, this.reply, this.handleSpan));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class StopWithSpan
        : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
      /// <summary>
      /// Called by Using with the freshly created span; Delay keeps StopAllAgents from reading the
      /// agent map until the workflow runs, which puts that read inside the try/with.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity handleSpan) {
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation =
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.StopAllAgents(this.@this, this.reply));
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new
              global::PackageCacheAsync.PackageCacheAgentClosures.StopTryWith(this.@this, this.reply, handleSpan, computation));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class CompleteAgentForPath
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.FileSystem.FilePath, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      /// <summary>
      /// Loop body for Stop: looks the key up in the current map, starts the agent's CompleteAsync
      /// workflow and binds it into StopAgentBinding along with the key and agent.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.FileSystem.FilePath agentKey) {
        // If the key is no longer in the map the indexer throws, and the exception travels up to
        // StopFailureHandler, which fails the stop reply.
        global::Vallavan.Workspace.IPackageCacheModuleAgent agent = this.@this.packageAgentsByFilePath[agentKey];
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> task = agent.CompleteAsync();
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new
              global::PackageCacheAsync.PackageCacheAgentClosures.StopAgentBinding(this.@this, agentKey, agent, task));
      }

    }

    [global::System.Serializable()]
    internal sealed class ReturnComputation2
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal ReturnComputation2(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2) {
        this.computation2 = computation2;
      }
      /// <summary>
      /// Continuation that ignores the unit result of the first computation and returns the stored
      /// one, so Bind starts computation2 only after computation1 has finished.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
        return this.computation2;
      }

    }

    [global::System.Serializable()]
    internal sealed class BindComputation
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
      [global::System.Diagnostics.DebuggerNonUserCode()]
      internal BindComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2) {
        this.computation1 = computation1;
        this.part2 = part2;
      }
      /// <summary>
      /// Runs computation1 and, on success, passes its unit result to part2 and continues with the
      /// async part2 returns; an exception in computation1 skips part2.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt,
              this.computation1, this.part2);
      }

    }

    [global::System.Serializable()]
    internal sealed partial class StopAllAgents
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.Basis.Agent.Reply<global::Microsoft.FSharp.Core.Unit> reply;
      /// <summary>
      /// Builds the stop sequence: complete every agent in turn, then run StopAgentAndReply. The
      /// reply is not passed to the per-agent steps, so it is handled only after the loop.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        // Keys are copied to an array first because RemoveDisposedAgent can assign a new map to
        // packageAgentsByFilePath; the loop walks the snapshot taken here. For runs its bodies one
        // after another, so with three agents the second CompleteAsync starts only after the first
        // body has finished.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 =
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.For<global::Vallavan.FileSystem.FilePath>(global::Microsoft.FSharp.Collections.SeqModule.ToArray(this.@this.packageAgentsByFilePath.Keys), new global::PackageCacheAsync.PackageCacheAgentClosures.CompleteAgentForPath(this.@this));
        // Delay keeps StopAgentAndReply from being built until the loop has ended and Bind reaches
        // it.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> replyStep =
          global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.PackageCacheAgentClosures.StopAgentAndReply(this.@this, this.reply));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> thenReply =
          new global::PackageCacheAsync.PackageCacheAgentClosures.ReturnComputation2(replyStep);
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new
              global::PackageCacheAsync.PackageCacheAgentClosures.BindComputation(computation1, thenReply));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class AwaitAgentCompletion
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.FileSystem.FilePath agentKey;
      public global::Vallavan.Workspace.IPackageCacheModuleAgent agent;
      /// <summary>
      /// Waits on the agent's Completion task and drops its PackageCommit result with Ignore, then
      /// binds RemoveAfterCompletion so the agent leaves the map only after that task ends. If the
      /// task faults, AwaitTask raises and the removal step does not run.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> task =
          global::Microsoft.FSharp.Control.FSharpAsync.Ignore<global::Vallavan.Workspace.PackageCommit>(global::Microsoft.FSharp.Control.FSharpAsync.AwaitTask<global::Vallavan.Workspace.PackageCommit>(
              this.agent.Completion));
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new
              global::PackageCacheAsync.PackageCacheAgentClosures.RemoveAfterCompletion(this.@this, this.agentKey, this.agent, task));
      }

    }

    [global::System.Serializable()]
    internal sealed partial class RemoveDisposedAgent
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.FileSystem.FilePath agentKey;
      public global::Vallavan.Workspace.IPackageCacheModuleAgent agent;
      /// <summary>
      /// Removes the agent's key once the agent has finished, assigning the result of Remove back
      /// to the field.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        if (this.@this.packageAgentsByFilePath.ContainsKey(agentKey)) {
          this.@this.packageAgentsByFilePath = this.@this.packageAgentsByFilePath.Remove(agentKey);
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero();
        }
        else {
          global::Serilog.ILogger log = this.@this.options.logger;
          string messageTemplate = "{agent:l} could not remove disposed package cache agent {package}.";
          string agentDescriptor = this.@this.agentDescriptor;
          global::Vallavan.FileSystem.FileName agentFileName = agent.FileName;
          log.Error<string, string>(messageTemplate, agentDescriptor, agentFileName.Name);
          return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.@DefaultAsyncBuilder.Zero();
        }
      }

    }

    [global::System.Serializable()]
    internal sealed partial class RemoveAfterCompletion
        : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn> {
      public global::Vallavan.Workspace.PackageCacheAgent @this;
      public global::Vallavan.FileSystem.FilePath agentKey;
      public global::Vallavan.Workspace.IPackageCacheModuleAgent agent;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
      /// <summary>
      /// Binds the completion wait to RemoveDisposedAgent, which runs only if the wait ends without
      /// an exception.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt) {
        return
          global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new
              global::PackageCacheAsync.PackageCacheAgentClosures.RemoveDisposedAgent(this.@this, this.agentKey, this.agent));
      }

    }

  }
}
#pragma warning restore 1182, 3370
