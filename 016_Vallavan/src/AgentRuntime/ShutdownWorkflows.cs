/*
 * Shuts down a process as an F# async that cancels its token, waits for it to exit and for its
 * completion task, and then yields Normal or Killed. ShutdownAfterTimeout.Invoke is the entry
 * point: it makes a shared result cell set to Normal, can start a background timer that sleeps for
 * killAfter, kills the process by id and writes Killed into that cell, and then runs the
 * cancel-and-wait chain. The chain reads the cell only after both waits end, so a kill that fired
 * during them shows in the result. A finally step cancels the timer's token when the chain ends,
 * so a kill that has not fired yet does not run. The other classes are small closures and bind
 * steps that wire these stages together.
 */
#nullable disable

namespace AgentRuntime
{
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using System;
  using System.Diagnostics;
  using System.Runtime.ExceptionServices;
  using System.Threading;

  static partial class ShutdownWorkflows
  {
    [Serializable]
    internal sealed partial class ShutdownAfterTimeout : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      /// <summary>
      /// The process being shut down. Its processId, cancellation source and completion task are
      /// all read further down the chain.
      /// </summary>
      public Vallavan.Basis.ProcessToken @this;

      /// <summary>
      /// None skips the kill timer entirely. Some d kills the process if the shutdown is still
      /// running d after it starts; for example, Some 5 seconds gives a 5000 ms sleep.
      /// </summary>
      public FSharpOption<System.TimeSpan> killAfter;

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // Shared cell passed to both the kill path and the final read. It starts as Normal and
        // only KillProcess changes it, so without a kill the workflow yields Normal.
        var result = new FSharpRef<Vallavan.Basis.ProcessShutdownKind>(Vallavan.Basis.ProcessShutdownKind.Normal);
        // Owns the token that the kill timer runs on. Cancelling it in the finally step stops a
        // pending sleep before it reaches the kill.
        var timer = new CancellationTokenSource();
        FSharpAsync<Microsoft.FSharp.Core.Unit> killer;
        // F# represents None as null, so this checks whether a timeout was configured.
        if (killAfter != null)
        {
          var delayedKill = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
            new DelayedKill(@this, result, killAfter.Value));
          // The start step is bound once by BindUnitAsync, which only starts the timer on its own
          // token and never waits for it. The shutdown then goes ahead at once while the kill timer
          // runs alongside it. That token is cancelled when the shutdown ends, normally or by
          // cancellation, so a pending kill is dropped then.
          var child = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
            FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(_ =>
            {
              // The returned task is dropped, so nothing here waits on the kill. The kill affects
              // the result only through the shared cell.
              Microsoft.FSharp.Control.FSharpAsync.StartAsTask<Microsoft.FSharp.Core.Unit>(delayedKill,
                default(FSharpOption<System.Threading.Tasks.TaskCreationOptions>), FSharpOption<CancellationToken>.Some(timer.Token));
              return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }));
          // Binding child and then a unit step makes killer an Async<unit> that finishes as soon
          // as the timer has been started.
          killer = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindUnitAsync(child));
        }
        else
        {
          // With no timeout the first stage does nothing, and the result cell can only stay
          // Normal.
          killer = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }

        // Delay defers building CancellableShutdown's work until the sequence reaches it, so the
        // process is cancelled only after the kill timer has been started.
        var shutdown = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Vallavan.Basis.ProcessShutdownKind>(
          new CancellableShutdown(@this, result));
        // Wraps the prebuilt shutdown as a continuation so it can be bound after killer. It
        // ignores the unit it is given.
        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2 = new ConstantShutdownAsync(shutdown);
        // Runs killer and then shutdown. The finally step runs whether the chain succeeds, fails
        // or is cancelled.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.TryFinally<Vallavan.Basis.ProcessShutdownKind>
        (
          Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Vallavan.Basis.ProcessShutdownKind>
          (
            new SequenceShutdown(killer, part2)
          ),
          FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>.FromConverter(_ =>
          {
            // Cancels the kill timer's token. If the kill has already run, this does not undo the
            // Killed already written.
            timer.Cancel();
            return null;
          })
        );
      }
    }

    /// <summary>
    /// Continuation that returns the same prebuilt shutdown computation each time, whatever unit it
    /// receives.
    /// </summary>
    [Serializable]
    internal sealed class ConstantShutdownAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Vallavan.Basis.ProcessShutdownKind> computation2;

      [DebuggerNonUserCode]
      internal ConstantShutdownAsync(FSharpAsync<Vallavan.Basis.ProcessShutdownKind> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Bind step that runs computation1 to completion, then runs the async that part2 returns and
    /// passes on its ProcessShutdownKind.
    /// </summary>
    [Serializable]
    internal sealed class SequenceShutdown : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2;

      [DebuggerNonUserCode]
      internal SequenceShutdown(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Vallavan.Basis.ProcessShutdownKind, Microsoft.FSharp.Core.Unit>
        (
          ctxt, computation1, part2
        )
        ;
      }
    }

    /// <summary>
    /// Async body that completes at once with unit. It holds no state, so the one shared Instance
    /// serves every use.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnit : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal CompletedUnit()
      {
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)default);
      }

      internal static readonly CompletedUnit Instance = new CompletedUnit();
    }

    /// <summary>
    /// Continuation that turns the unit from a finished step into an already-completed
    /// Async&lt;unit&gt;, ending a bind chain.
    /// </summary>
    [Serializable]
    internal sealed class UnitAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerNonUserCode]
      internal UnitAsync()
      {
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg2)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(CompletedUnit.Instance);
      }

      internal static readonly UnitAsync Instance = new UnitAsync();
    }

    /// <summary>
    /// Runs computation and then completes with unit, so the result is an Async&lt;unit&gt; that
    /// ends when computation ends.
    /// </summary>
    [Serializable]
    internal sealed class BindUnitAsync : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [DebuggerNonUserCode]
      internal BindUnitAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
        this.computation = computation;
      }

      /// <summary>
      /// UnitAsync.Instance takes computation's unit and completes, so the whole step keeps the
      /// type Async&lt;unit&gt;.
      /// </summary>
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, UnitAsync.Instance);
      }
    }

    [Serializable]
    internal sealed partial class KillProcess : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg1)
      {
        // The kill comes before the cell is written, so Killed is recorded only after the kill
        // call has returned without throwing.
        Vallavan.Basis.Process.kill(@this.processId);
        // Overwrites Normal. ReadShutdownResult reads the cell later, once the waits for the
        // process have ended.
        result.contents = Vallavan.Basis.ProcessShutdownKind.Killed;
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    [Serializable]
    internal sealed partial class AwaitThenKill : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      /// <summary>
      /// Waits for the sleep in computation and then kills. If the timer token is cancelled during
      /// the sleep, the kill step is never reached.
      /// </summary>
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation,
        new KillProcess(@this, result)
        )
        ;
      }
    }

    [Serializable]
    internal sealed partial class DelayedKill : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      /// <summary>
      /// Delay before the kill, taken from the Some value of ShutdownAfterTimeout.killAfter.
      /// </summary>
      public System.TimeSpan killAfter;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // The cast truncates fractional milliseconds toward zero; for example, 1500.7 ms gives a
        // 1500 ms sleep.
        var computation = Microsoft.FSharp.Control.FSharpAsync.Sleep((int)killAfter.TotalMilliseconds);
        // Builds the sleep-then-kill async each time it is run, because Delay calls this on every
        // run.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new AwaitThenKill(@this, result, computation));
      }
    }

    [Serializable]
    internal sealed partial class CancellableShutdown : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // The process's own token source. Using disposes it once the cancel-and-wait chain ends,
        // whether it ends normally or by exception.
        var cts = @this.cancellation;
        // The token source is handed to Using as the resource. CancelAndAwaitExit receives it but
        // works through @this.cancellation, which is the same object.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<System.Threading.CancellationTokenSource, Vallavan.Basis.ProcessShutdownKind>(cts,
        new CancelAndAwaitExit(@this, result)
        )
        ;
      }
    }

    [Serializable]
    internal sealed partial class CancelAndAwaitExit : FSharpFunc<System.Threading.CancellationTokenSource, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(System.Threading.CancellationTokenSource _arg3)
      {
        // Cancel is requested before the exit wait is built, so the wait starts only after the
        // process's token has been signalled.
        @this.cancellation.Cancel();
        // First of two waits: this one waits for exit by processId, and ShutdownWithWait then
        // waits on the completion task.
        var computation = Vallavan.Basis.Process.waitForExitAsync(@this.processId);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Vallavan.Basis.ProcessShutdownKind>(new AwaitThenShutdown(@this, result, computation));
      }
    }

    /// <summary>
    /// Exception handler for the completion wait. An exception that Ex.isCancel accepts is absorbed
    /// as a normal unit result, and any other exception is rethrown.
    /// </summary>
    [Serializable]
    internal sealed class CancellationFilter : FSharpFunc<System.Exception, FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>>
    {
      [DebuggerNonUserCode]
      internal CancellationFilter()
      {
      }

      public override FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(System.Exception ex)
      {
        FSharpAsync<Microsoft.FSharp.Core.Unit> t;
        if (Vallavan.Basis.Ex.isCancel(ex))
        {
          t = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
        else
        {
          // Rethrows the exception with its original stack trace kept.
          ExceptionDispatchInfo.Capture(ex).Throw();
          t = default(FSharpAsync<Microsoft.FSharp.Core.Unit>);
        }

        // Reached only for an exception that Ex.isCancel accepts, since any other has already been
        // rethrown.
        return FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(t);
      }

      internal static readonly CancellationFilter Instance = new CancellationFilter();
    }

    /// <summary>
    /// Runs computation and sends any exception it raises through CancellationFilter, so an
    /// exception that Ex.isCancel accepts does not fail the shutdown.
    /// </summary>
    [Serializable]
    internal sealed class TryWithCancellation : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [DebuggerNonUserCode]
      internal TryWithCancellation(FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
        this.computation = computation;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, computation, CancellationFilter.Instance);
      }
    }

    /// <summary>
    /// Same shape as ConstantShutdownAsync: it returns the stored computation2 regardless of the
    /// unit passed in.
    /// </summary>
    [Serializable]
    internal sealed class ReturnShutdownAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Vallavan.Basis.ProcessShutdownKind> computation2;

      [DebuggerNonUserCode]
      internal ReturnShutdownAsync(FSharpAsync<Vallavan.Basis.ProcessShutdownKind> computation2)
      {
        this.computation2 = computation2;
      }

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        return computation2;
      }
    }

    /// <summary>
    /// Same shape as SequenceShutdown: it runs computation1 and then the async from part2.
    /// </summary>
    [Serializable]
    internal sealed class BindShutdownSequence : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2;

      [DebuggerNonUserCode]
      internal BindShutdownSequence(FSharpAsync<Microsoft.FSharp.Core.Unit> computation1, FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2)
      {
        this.computation1 = computation1;
        this.part2 = part2;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Vallavan.Basis.ProcessShutdownKind, Microsoft.FSharp.Core.Unit>
        (
          ctxt, computation1, part2
        )
        ;
      }
    }

    [Serializable]
    internal sealed partial class ShutdownWithWait : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit _arg4)
      {
        // Waits on the completion task. Delay defers this, so the task is read when this step
        // runs.
        var computation1 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(
          new AwaitExitTask(@this));
        // Wrapping in TryWithCancellation means a cancellation during the completion wait still
        // lets the result be read below.
        var computation = Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new TryWithCancellation(computation1));
        // Delay makes ReadShutdownResult read the cell only after the completion wait, so a kill
        // that ran during either wait is reported as Killed.
        var computation2 = Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Vallavan.Basis.ProcessShutdownKind>(
          new ReadShutdownResult(result));
        FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>> part2 = new ReturnShutdownAsync(computation2);
        // The completion wait runs first and the result read second. This order lets the read see
        // a late write from KillProcess.
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Vallavan.Basis.ProcessShutdownKind>
        (
          new BindShutdownSequence(computation, part2)
        )
        ;
      }
    }

    [Serializable]
    internal sealed partial class AwaitThenShutdown : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind>, Microsoft.FSharp.Control.AsyncReturn>
    {
      public Vallavan.Basis.ProcessToken @this;

      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      /// <summary>
      /// Binds the exit wait from CancelAndAwaitExit, then continues with the completion wait and
      /// the result read in ShutdownWithWait.
      /// </summary>
      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Vallavan.Basis.ProcessShutdownKind, Microsoft.FSharp.Core.Unit>(ctxt, computation,
        new ShutdownWithWait(@this, result)
        )
        ;
      }
    }

    /// <summary>
    /// Same as CompletedUnit: it completes at once with unit, with its own shared instance for
    /// ChainUnitSignal.
    /// </summary>
    [Serializable]
    internal sealed class CompletedUnitSignal : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal CompletedUnitSignal()
      {
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, (Microsoft.FSharp.Core.Unit)default);
      }

      internal static readonly CompletedUnitSignal Instance = new CompletedUnitSignal();
    }

    /// <summary>
    /// Same as UnitAsync. ChainUnitSignal uses it to end its bind.
    /// </summary>
    [Serializable]
    internal sealed class UnitSignalAsync : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerNonUserCode]
      internal UnitSignalAsync()
      {
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit _arg5)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(CompletedUnitSignal.Instance);
      }

      internal static readonly UnitSignalAsync Instance = new UnitSignalAsync();
    }

    /// <summary>
    /// Same as BindUnitAsync: it runs computation and then completes with unit.
    /// </summary>
    [Serializable]
    internal sealed class ChainUnitSignal : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

      [DebuggerNonUserCode]
      internal ChainUnitSignal(FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
        this.computation = computation;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>(ctxt, computation, UnitSignalAsync.Instance);
      }
    }

    [Serializable]
    internal sealed partial class AwaitExitTask : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// The process whose completion task the second wait awaits.
      /// </summary>
      public Vallavan.Basis.ProcessToken @this;

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // AwaitTask turns the completion task into an async. Its outcome, including any exception,
        // flows to TryWithCancellation.
        var computation = Microsoft.FSharp.Control.FSharpAsync.AwaitTask(@this.completion);
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new ChainUnitSignal(computation));
      }
    }

    /// <summary>
    /// Continuation that reads the shared cell at the moment it runs, not when it is built.
    /// </summary>
    [Serializable]
    internal sealed class ReadShutdownResult : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Vallavan.Basis.ProcessShutdownKind>>
    {
      public FSharpRef<Vallavan.Basis.ProcessShutdownKind> result;

      [DebuggerNonUserCode]
      internal ReadShutdownResult(FSharpRef<Vallavan.Basis.ProcessShutdownKind> result)
      {
        this.result = result;
      }

      public override FSharpAsync<Vallavan.Basis.ProcessShutdownKind> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // Takes a snapshot of the cell, so a later write does not change the returned value. For
        // example, a kill that lands after this read still yields Normal.
        var value = result.contents;
        return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Vallavan.Basis.ProcessShutdownKind>(
        new ShutdownResultValue(value)
        )
        ;
      }
    }

    /// <summary>
    /// Async body that completes at once with the ProcessShutdownKind it was built with.
    /// </summary>
    [Serializable]
    internal sealed class ShutdownResultValue : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Basis.ProcessShutdownKind value;

      [DebuggerNonUserCode]
      internal ShutdownResultValue(Vallavan.Basis.ProcessShutdownKind value)
      {
        this.value = value;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind> ctxt)
      {
        return Microsoft.FSharp.Control.AsyncActivation<Vallavan.Basis.ProcessShutdownKind>.Success(ctxt, value);
      }
    }
  }
}
