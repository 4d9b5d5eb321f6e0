/*
 * Implements the package cache agent's message handling as chained async closures.
 * HandleMessageWorkflow checks whether the agent can take a message, then sends Start, Complete or
 * ProcessDirectory into a workflow wrapped in a trace activity that is disposed when that workflow
 * ends. For Start, InitialOptionsWorkflow either launches package processing as a separate task or
 * processes a directory, and confirms the caller's reply only afterwards; an exception fails the
 * reply instead. A package commit result becomes either a Failed work state or a ProcessDirectory
 * message posted back to the agent. The small Sequence, Factory and Activation classes chain a
 * unit computation with an already completed unit async.
 */
using Serilog;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;

namespace PackageCacheAsync
{
  internal static partial class AsyncClosures
  {
    internal sealed partial class CommitResultHandler : FSharpFunc<bool, FSharpAsync<Unit>>
    {
      /// <summary>
      /// Handles the boolean produced by the commit computation that BindCommitResult binds. On
      /// false, the agent's work state becomes Failed with a PackageCommitError, and the returned
      /// async finishes after that state update has run. On true, the cached file's name is logged
      /// and a ProcessDirectory message is posted to the agent, while this workflow itself
      /// completes at once with unit.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(bool commitOk)
      {
          PackageCacheModuleAgentFailure hack;
          FSharpAsync<Unit> updateWorkState;
          if (!commitOk)
          {
            // The exception only carries the message inside the failure value; it is never thrown
            // here.
            hack = PackageCacheModuleAgentFailure.NewPackageCommitError(new Exception("Package commit error."));
            updateWorkState = @this.updateWorkStateAsync(PackageCacheModuleAgentState.NewFailed(hack));
            // SequenceWithUnitAsync runs the state update and then finishes with unit, so the
            // update completes before this async does.
            return AsyncPrimitives.MakeAsync<Unit>(new SequenceWithUnitAsync(updateWorkState));
          }
          else
          {
            Serilog.ILogger logger = @this.options.Logger;
            string template = "{agent:l} cached package file {package}.";
            string descriptor = @this.agentDescriptor;
            FilePath path = packageAccessor.Path;
            logger.Debug<string, string>(template, descriptor, path.Name);
            // Directory processing is requested as a new message to the agent rather than run
            // inside this workflow.
            agent.Post(PackageCacheModuleAgentMessage.ProcessDirectory, null);
            return DefaultAsyncBuilder.Zero();
          }
      }
    }

    [Serializable]
    internal sealed partial class BindCommitResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public PackageCacheModuleAgent @this;
      public Vallavan.FileSystem.IFileAccessor packageAccessor;
      public ChannelAgent<PackageCacheModuleAgentMessage> agent;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<bool> computation;
      /// <summary>
      /// Binding means the handler runs only after the commit computation succeeds; an exception or
      /// cancellation in the commit goes to ctxt's continuations and never reaches the handler.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, bool>(ctxt,
              this.computation,
              new CommitResultHandler(this.@this,
              this.packageAccessor,
              this.agent));
      }
    }

    /// <summary>
    /// An async body that completes immediately with unit; the single static instance is shared by
    /// every use.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal UnitSuccessActivation()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly UnitSuccessActivation UnitSuccessInstance = new UnitSuccessActivation();
    }

    /// <summary>
    /// Ignores the previous unit result and returns an async built on the shared
    /// UnitSuccessActivation.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal UnitAsyncFactory()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg24)
      {
        return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessActivation.UnitSuccessInstance);
      }

      internal static readonly UnitAsyncFactory UnitAsyncInstance = new UnitAsyncFactory();
    }

    /// <summary>
    /// Runs the stored computation and then the completed unit async. If the computation fails or
    /// is cancelled, the second step is skipped and that outcome passes to ctxt.
    /// </summary>
    [Serializable]
    internal sealed class SequenceWithUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      internal SequenceWithUnitAsync(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt,
              this.computation,
              UnitAsyncFactory.UnitAsyncInstance);
      }
    }

    /// <summary>
    /// An async body that completes immediately with unit, shared through one static instance.
    /// </summary>
    [Serializable]
    internal sealed class UnitSuccessContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal UnitSuccessContinuation2()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly UnitSuccessContinuation2 UnitSuccessContinuationInstance = new UnitSuccessContinuation2();
    }

    /// <summary>
    /// Returns an async built on the shared UnitSuccessContinuation2, ignoring its input.
    /// </summary>
    [Serializable]
    internal sealed class ZeroAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal ZeroAsyncFactory()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg26)
      {
        return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessContinuation2.UnitSuccessContinuationInstance);
      }

      internal static readonly ZeroAsyncFactory ZeroAsyncInstance = new ZeroAsyncFactory();
    }

    /// <summary>
    /// Same shape as SequenceWithUnitAsync, but it continues through ZeroAsyncFactory.
    /// </summary>
    [Serializable]
    internal sealed class SequenceWithZero : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      internal SequenceWithZero(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt,
              this.computation,
              ZeroAsyncFactory.ZeroAsyncInstance);
      }
    }

    [Serializable]
    internal sealed partial class HandleMessageWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      /// <summary>
      /// The agent that received the message, and the message to dispatch.
      /// </summary>
      public PackageCacheModuleAgent @this;
      public PackageCacheModuleAgentMessage msg;
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
          // A message the agent cannot process gets a dropped reply and a log entry, with false as
          // the last argument, and no further work: the result is the empty Zero async.
          if (!this.@this.canProcess(msg))
          {
            msg.ReplyToDroppedMessage();
            msg.Descriptor.LogTo(this.@this.options.Logger, this.@this.agentDescriptor, false);
            return DefaultAsyncBuilder.Zero();
          }
          else
          {
            // Case order is ProcessDirectory first, then Complete; any other message is cast to
            // Start, so a message of another case would fail that cast.
            PackageCacheModuleAgentMessage tag = msg;
            if (!(tag is PackageCacheModuleAgentMessage._ProcessDirectory))
            {
              if (!(tag is PackageCacheModuleAgentMessage.Complete))
              {
                PackageCacheModuleAgentMessage.Start start = (PackageCacheModuleAgentMessage.Start)msg;
                Reply<Unit> reply = start.item;
                // Each branch reads the static module load counter before using the static trace
                // source and calls FailStaticInit when it reads below 1; Volatile.Read gives a
                // fresh value across threads.
                if (Volatile.Read(ref PackageCacheModuleAgent.moduleLoadCount) < 1)
                {
                  FailStaticInit();
                }
                // Using disposes the debug activity when the Start workflow completes, fails or is
                // cancelled, so its span covers the whole start sequence.
                Activity startActivity = PackageCacheModuleAgent.trace.Debug("HandleMessage.Start");
                return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(startActivity, new StartWorkflowActivity(this.@this, reply));
              }

              PackageCacheModuleAgentMessage.Complete complete = (PackageCacheModuleAgentMessage.Complete)msg;
              Reply<Unit> stopReply = complete.item;
              if (Volatile.Read(ref PackageCacheModuleAgent.moduleLoadCount) < 1)
              {
                FailStaticInit();
              }

              Activity stopActivity = PackageCacheModuleAgent.trace.Debug("HandleMessage.Stop");
              // The stop workflow receives the Complete message's reply, and the activity is
              // disposed once StopAgentDelayed finishes.
              return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(stopActivity, new StopAgentDelayed(this.@this, stopReply));
            }

            if (Volatile.Read(ref PackageCacheModuleAgent.moduleLoadCount) < 1)
            {
              FailStaticInit();
            }
            // ProcessDirectoryStep runs under this activity, which is disposed when that step
            // ends.
            Activity activity = PackageCacheModuleAgent.trace.Debug("HandleMessage.ProcessDiscovery");
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, Unit>(activity, new ProcessDirectoryStep(this.@this));
          }
      }
    }

    [Serializable]
    internal sealed class ReplyFailureHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
    {
      public Reply<Unit> reply;

      internal ReplyFailureHandler(Reply<Unit> reply)
      {
        this.reply = reply;
      }

      /// <summary>
      /// Reports the exception to the waiting caller and returns Some of an empty async, which
      /// tells TryWith the exception is handled, so the enclosing message workflow completes
      /// normally instead of faulting.
      /// </summary>
      public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
      {
        this.reply.Fail(x);
        return FSharpOption<FSharpAsync<Unit>>.Some(DefaultAsyncBuilder.Zero());
      }
    }

    [Serializable]
    internal sealed class TryReplyWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public Reply<Unit> reply;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      internal TryReplyWorkflow(Reply<Unit> reply, FSharpAsync<Unit> computation)
      {
        this.reply = reply;
        this.computation = computation;
      }

      /// <summary>
      /// A normal completion of computation passes through unchanged, so the computation itself
      /// must complete the reply on success; only exceptions are routed to ReplyFailureHandler.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<
                Unit>(ctxt,
              this.computation,
              new ReplyFailureHandler(this.reply));
      }
    }

    [Serializable]
    internal sealed partial class StartWorkflowActivity : FSharpFunc<Activity, FSharpAsync<Unit>>
    {
      public PackageCacheModuleAgent @this;
      public Reply<Unit> reply;
      /// <summary>
      /// The activity argument is not read here; Using only keeps it alive. Delay defers building
      /// InitialOptionsWorkflow until the async runs, so an exception thrown while choosing the
      /// branch is also caught by TryReplyWorkflow and sent to the reply.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Activity _arg27)
      {
      FSharpAsync<Unit> computation2 = DefaultAsyncBuilder.Delay<Unit>(new InitialOptionsWorkflow(this.@this, this.reply));
      return AsyncPrimitives.MakeAsync<Unit>(new TryReplyWorkflow(this.reply, computation2));
      }
    }

    /// <summary>
    /// Returns the stored async whatever the input; it serves as the second half of
    /// SequencedWorkflow.
    /// </summary>
    [Serializable]
    internal sealed class ConstantAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation2;

      internal ConstantAsync(FSharpAsync<Unit> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar0)
      {
        return this.computation2;
      }
    }

    /// <summary>
    /// Runs computation1, then passes its unit result to part2.
    /// </summary>
    [Serializable]
    internal sealed class SequencedWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

      internal SequencedWorkflow(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt,
              this.computation1,
              this.part2);
      }
    }

    [Serializable]
    internal sealed partial class InitialOptionsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public PackageCacheModuleAgent @this;
      public Reply<Unit> reply;
      /// <summary>
      /// Example: with Package options the caller's Start reply is confirmed once the Starting
      /// state is written and the package task has been launched, not when that task finishes; with
      /// any other options it is confirmed only after processDirectoryAsync's work completes.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
          FSharpAsync<Unit> SpecificCase;
          if (this.@this.options is InitialPackageCacheModuleState.Package)
          {
            InitialPackageCacheModuleState.Package package = (InitialPackageCacheModuleState.Package)this.@this.options;
            InitialPackageOptions opt = package.item;
            this.@this.options.Logger.Debug<string>("{agent:l} processing package file", this.@this.agentDescriptor);
            // This only builds the state update; it runs later, first inside
            // PackageProcessingWorkflow and before the package task starts.
            FSharpAsync<Unit> updateWorkState = this.@this.updateWorkStateAsync(PackageCacheModuleAgentState.NewProcessingPackage(PackageCacheProcessingStatus.NewPackageProcessing(PackageProcessingStatus.Starting)));
            SpecificCase = AsyncPrimitives.MakeAsync<Unit>(new PackageProcessingWorkflow(this.@this, opt, updateWorkState));
            FSharpAsync<Unit> proc = SpecificCase;
            // Because of Delay, reply.Ok runs only when this second half runs, after proc
            // succeeded; if proc throws, Ok is skipped and TryReplyWorkflow fails the reply.
            FSharpAsync<Unit> delay = DefaultAsyncBuilder.Delay<Unit>(new ReplyOkWorkflow(this.reply));
            FSharpFunc<Unit, FSharpAsync<Unit>> fSharpFunc = new ConstantAsync(delay);
            return AsyncPrimitives.MakeAsync<Unit>(new SequencedWorkflow(proc, fSharpFunc));
          }
          else
          {

            // Reached only for options that are not Package, since the Package branch returns
            // above. processDirectoryAsync is called while the workflow is built, but the async it
            // returns runs later inside SequenceWithEmpty.
            FSharpAsync<Unit> process = this.@this.processDirectoryAsync();
            SpecificCase = AsyncPrimitives.MakeAsync<Unit>(new SequenceWithEmpty(process));
          }

          FSharpAsync<Unit> proc2 = SpecificCase;
          FSharpAsync<Unit> delay2 = DefaultAsyncBuilder.Delay<Unit>(new ReplyOkWorkflow(this.reply));
          FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantAsync(delay2);
          return AsyncPrimitives.MakeAsync<Unit>(new SequencedWorkflow(proc2, part2));
      }
    }

    /// <summary>
    /// An async body that completes immediately with unit, shared through one static instance.
    /// </summary>
    [Serializable]
    internal sealed class EmptySuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      internal EmptySuccessActivation()
      {
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
        return AsyncActivation<Unit>.Success(ctxt, null);
      }

      internal static readonly EmptySuccessActivation EmptySuccessInstance = new EmptySuccessActivation();
    }

    /// <summary>
    /// Returns an async built on the shared EmptySuccessActivation.
    /// </summary>
    [Serializable]
    internal sealed class EmptyAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      internal EmptyAsyncFactory()
      {
      }

      public override FSharpAsync<Unit> Invoke(Unit _arg28)
      {
        return AsyncPrimitives.MakeAsync<Unit>(EmptySuccessActivation.EmptySuccessInstance);
      }

      internal static readonly EmptyAsyncFactory EmptyAsyncInstance = new EmptyAsyncFactory();
    }
    /// <summary>
    /// Runs the stored computation, then the completed empty async; failure or cancellation of the
    /// computation skips the second step.
    /// </summary>
    [Serializable]
    internal sealed class SequenceWithEmpty : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      internal SequenceWithEmpty(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt,
              this.computation,
              EmptyAsyncFactory.EmptyAsyncInstance);
      }
    }

    [Serializable]
    internal sealed partial class StartPackageProcessing : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public PackageCacheModuleAgent @this;
      public InitialPackageOptions opt;
      /// <summary>
      /// StartAsTask begins processPackageAsync on the thread pool with the agent's package
      /// cancellation token. The task is kept only in a local, so this step returns without waiting
      /// and the package outcome never reaches the Start reply; cancelling
      /// packageCancellationTokenSource is the way to stop it.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit _arg29)
      {
        Vallavan.FileSystem.IFileAccessor packageAccessor = this.opt.packageAccessor;
        // The agent object itself is passed in its ChannelAgent form.
        ChannelAgent<PackageCacheModuleAgentMessage> agent = this.@this;
        FSharpAsync<Unit> process = this.@this.processPackageAsync(packageAccessor, agent);
        System.Threading.Tasks.Task<Unit> task = Microsoft.FSharp.Control.FSharpAsync.StartAsTask<Unit>(process, null, FSharpOption<CancellationToken>.Some(this.@this.packageCancellationTokenSource.Token));
        return DefaultAsyncBuilder.Zero();
      }
    }

    [Serializable]
    internal sealed partial class PackageProcessingWorkflow : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      public PackageCacheModuleAgent @this;
      public InitialPackageOptions opt;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;
      /// <summary>
      /// Runs the state update held in computation first, then StartPackageProcessing, so the
      /// Starting state is recorded before the package task exists.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
      {
      return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt,
              this.computation,
              new StartPackageProcessing(this.@this, this.opt));
      }
    }

    [Serializable]
    internal sealed class ReplyOkWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      public Reply<Unit> reply;

      internal ReplyOkWorkflow(Reply<Unit> reply)
      {
        this.reply = reply;
      }

      /// <summary>
      /// Completes the caller's reply with unit; since callers wrap this in Delay, it happens only
      /// when that delayed async runs.
      /// </summary>
      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        this.reply.Ok(null);
        return DefaultAsyncBuilder.Zero();
      }
    }
  }
}
