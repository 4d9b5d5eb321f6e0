/*
 * Wraps F# async computations for C# callers: caching one result, awaiting value tasks, and
 * running a unit-returning computation in an endless sleep-then-run loop. The nested FSharpFunc
 * classes act as closures. Each Invoke either builds the next step with DefaultAsyncBuilder or
 * chains steps through AsyncPrimitives.Bind and MakeAsync, so a run passes from a Delay wrapper
 * through a chain of these objects down to a success callback. CacheAsync shares one cache cell
 * and one lock across every run of its result. StartRepeating ties the loop to a
 * CancellationTokenSource that is both the loop's token and the handle the caller disposes to stop
 * it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using IcedTasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis
{
   /// <summary>
   /// Async helpers.
   /// </summary>
   [AutoOpen()]
   [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
   public static partial class Typex_Async
   {
      /// <summary>
      /// Every run of the returned computation shares one cache cell and one lock, both created
      /// here. The generator is started as a task once, on the first run, and each later run binds
      /// a stored computation that awaits that same task.
      /// </summary>
      public static FSharpAsync<T> CacheAsync<T>(FSharpAsync<T> generator) => ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CachedChildAsync<T>(generator, new FSharpRef<FSharpValueOption<FSharpAsync<FSharpAsync<T>>>>(FSharpValueOption<FSharpAsync<FSharpAsync<T>>>.ValueNone), gate: new Lock()));

      /// <summary>
      /// AsTask runs when this method is called, not when the returned computation runs, so the
      /// ValueTask is consumed once and every run of the result awaits that same Task.
      /// </summary>
      public static FSharpAsync<Unit> AwaitValueTask(ValueTask valueTask) => FSharpAsync.AwaitTask(valueTask.AsTask());

      /// <summary>
      /// Works like AwaitValueTask, but the Task's result becomes the computation's value; running
      /// the result twice awaits the same Task and gives the same value or exception.
      /// </summary>
      public static FSharpAsync<T> AwaitValueTaskResult<T>(ValueTask<T> valueTask) => FSharpAsync.AwaitTask(valueTask.AsTask());

      /// <summary>
      /// Builds, but does not start, a computation that optionally switches to the given context
      /// once and then loops forever: sleep for interval, then run generator. The wait counts from
      /// the end of each generator run. With a 1 s interval and a 300 ms generator, runs start near
      /// 1 s, 2.3 s and 3.6 s. There is no exit condition: the loop ends only by cancellation or by
      /// an exception from the generator.
      /// </summary>
      internal static FSharpAsync<Unit> RepeatEvery(TimeSpan interval, FSharpAsync<Unit> generator, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext)
      {
         // Delay defers building the loop until each run, so each run gets a fresh
         // IntervalLoop.Invoke and its own context switch.
         return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new IntervalLoop(interval, generator, synchronizationContext));
      }

      /// <summary>
      /// Starts the repeating loop at once in the background and returns a handle whose Dispose
      /// cancels it. Dropping the handle without disposing it leaves the loop running, because
      /// nothing else cancels cts.
      /// </summary>
      public static IDisposable StartRepeating(TimeSpan interval, FSharpAsync<Unit> generator, [global::Microsoft.FSharp.Core.OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext)
      {
         // Shared by three users: the token given to FSharpAsync.Start, the Using in
         // CancellableTimer that disposes it when the loop ends, and the returned handle.
         var cts = new CancellationTokenSource();

         FSharpAsync<Unit> abb_syncChecked()
         {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CancellableTimer(interval, generator, synchronizationContext, cts));
         }

         // Passing cts.Token makes the loop observe cancellation at its next check, such as during
         // Sleep, so cancelling the handle stops it without running the generator again.
         FSharpAsync.Start(abb_syncChecked(), FSharpOption<global::System.Threading.CancellationToken>.Some(cts.Token));

         return new CancellationDisposable(cts);
      }

      /// <summary>
      /// Continuation for CachedBindAsync that hands back the inner computation unchanged, so Bind
      /// goes on to run it and the cached task's result becomes the run's result. There is one
      /// stateless Instance per T.
      /// </summary>
      [Serializable]
      internal sealed class IdentityAsync<T> : FSharpFunc<FSharpAsync<T>, FSharpAsync<T>>
      {
         [DebuggerNonUserCode()]
         internal IdentityAsync() {}
         public override FSharpAsync<T> Invoke(FSharpAsync<T> child) => child;

         internal static readonly IdentityAsync<T> Instance = new IdentityAsync<T>();
      }

      /// <summary>
      /// Runs the cached outer computation, which yields an async that awaits the generator task,
      /// then runs that inner async through IdentityAsync. Each run gets its own instance, but all
      /// of them hold the same computation from the cache cell.
      /// </summary>
      [Serializable]
      internal sealed class CachedBindAsync<T> : FSharpFunc<AsyncActivation<T>, AsyncReturn>
      {
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<FSharpAsync<T>> computation;

         [DebuggerNonUserCode()]
         internal CachedBindAsync(FSharpAsync<FSharpAsync<T>> computation)
         {
            this.computation = computation;
         }
         public override AsyncReturn Invoke(AsyncActivation<T> ctxt) => AsyncPrimitives.Bind<T, FSharpAsync<T>>(ctxt, computation, IdentityAsync<T>.Instance);
      }

      /// <summary>
      /// Delayed body of CacheAsync's result. Each run calls Invoke, which fills the shared cell on
      /// the first call and then returns a new bind over what the cell holds.
      /// </summary>
      [Serializable]
      internal sealed class CachedChildAsync<T> : FSharpFunc<Unit, FSharpAsync<T>>
      {
         public FSharpAsync<T> generator;

         /// <summary>
         /// Empty until the first Invoke, then holding Return(AwaitTask(task)) for the single
         /// generator task.
         /// </summary>
         public FSharpRef<FSharpValueOption<FSharpAsync<FSharpAsync<T>>>> cache;

         /// <summary>
         /// Created once in CacheAsync and shared by every run, so it serializes the check-and-fill
         /// of cache.
         /// </summary>
         public Lock gate;

         [DebuggerNonUserCode()]
         internal CachedChildAsync(FSharpAsync<T> generator, FSharpRef<FSharpValueOption<FSharpAsync<FSharpAsync<T>>>> cache, Lock gate)
         {
            this.generator = generator;
            this.cache = cache;
            this.gate = gate;
         }
         public override FSharpAsync<T> Invoke(Unit unitVar)
         {
            FSharpAsync<FSharpAsync<T>> computation;
            // The lock keeps concurrent first runs from each starting their own generator task.
            // Only the first run to enter fills the cell.
            using (gate.EnterScope())
            {
               // StartAsTask starts the generator right here while the lock is held. The task is
               // not tied to the token of the run that started it, so cancelling that run does not
               // stop the generator for later runs.
               if (cache.contents.IsValueNone)
               {
                  // Null means StartAsTask uses its default options and token. The cell is only ever moved from empty
                  // to filled and never cleared, so a failed result is not retried here.
                  cache.contents = FSharpValueOption<FSharpAsync<FSharpAsync<T>>>.NewValueSome(ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpAsync.AwaitTask(FSharpAsync.StartAsTask(generator, null, null))));
               }
               // Read before leaving the lock, so this run uses the value set by whichever run
               // filled the cell first.
               computation = cache.contents.Value;
            }

            // The await happens outside the lock, so a slow generator does not block other runs
            // from reaching the same task. If the task faults, every run that awaits it gets the
            // same exception.
            return AsyncPrimitives.MakeAsync<T>(new CachedBindAsync<T>(computation));
         }
      }

      /// <summary>
      /// Continuation that ignores its unit input and yields a fixed computation. IntervalLoop uses
      /// it to start the loop after the optional context switch.
      /// </summary>
      [Serializable]
      internal sealed class ReturnComputationFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation2;

         [DebuggerNonUserCode()]
         internal ReturnComputationFunc(FSharpAsync<Unit> computation2)
         {
            this.computation2 = computation2;
         }
         public override FSharpAsync<Unit> Invoke(Unit unitVar0) => computation2;
      }

      /// <summary>
      /// Binds computation1 and then runs whatever part2 returns; an exception or cancellation in
      /// computation1 skips part2.
      /// </summary>
      [Serializable]
      internal sealed class SequentialAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation1;

         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

         [DebuggerNonUserCode()]
         internal SequentialAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
         {
            this.computation1 = computation1;
            this.part2 = part2;
         }
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
      }

      /// <summary>
      /// Delayed body of RepeatEvery, rebuilt on each run of that computation.
      /// </summary>
      [Serializable]
      internal sealed class IntervalLoop : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         public TimeSpan interval;

         public FSharpAsync<Unit> generator;

         public FSharpOption<SynchronizationContext> synchronizationContext;

         [DebuggerNonUserCode()]
         internal IntervalLoop(TimeSpan interval, FSharpAsync<Unit> generator, FSharpOption<SynchronizationContext> synchronizationContext)
         {
            this.interval = interval;
            this.generator = generator;
            this.synchronizationContext = synchronizationContext;
         }
         public override FSharpAsync<Unit> Invoke(Unit unitVar)
         {
            // An F# None option is null as a .NET reference, so the null test picks Zero, with no
            // switch, when no context was given. With a context, the switch runs once before the
            // loop, not before each generator run.
            var t = synchronizationContext is null ? ExtraTopLevelOperators.DefaultAsyncBuilder.Zero() : AsyncPrimitives.MakeAsync<Unit>(new BindComputationFunc(FSharpAsync.SwitchToContext(synchronizationContext.Value)));

            // Delaying this part means RepeatDelay builds the While only after the context switch
            // has completed.
            var delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new RepeatDelay(interval, generator));
            FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ReturnComputationFunc(delayed);

            return AsyncPrimitives.MakeAsync<Unit>(new SequentialAsync(t, part2));
         }
      }

      /// <summary>
      /// Completes the activation with unit, whose .NET value is null, ending a chain without
      /// further work.
      /// </summary>
      [Serializable]
      internal sealed class ReturnSuccessFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         [DebuggerNonUserCode()]
         internal ReturnSuccessFunc() {}
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
         {
            return AsyncActivation<Unit>.Success(ctxt, null);
         }

         internal static readonly ReturnSuccessFunc Instance = new ReturnSuccessFunc();
      }

      /// <summary>
      /// Continuation after the context switch in BindComputationFunc: drops the unit result and
      /// returns a computation that just succeeds.
      /// </summary>
      [Serializable]
      internal sealed class EmptyUnitAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         [DebuggerNonUserCode()]
         internal EmptyUnitAsyncFunc() { }
         public override FSharpAsync<Unit> Invoke(Unit _arg2)
         {
            return AsyncPrimitives.MakeAsync<Unit>(ReturnSuccessFunc.Instance);
         }

         internal static readonly EmptyUnitAsyncFunc Instance = new EmptyUnitAsyncFunc();
      }

      /// <summary>
      /// Runs the given computation, here SwitchToContext, then finishes with unit through
      /// EmptyUnitAsyncFunc, so its only effect is the switch.
      /// </summary>
      [Serializable]
      internal sealed class BindComputationFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

         [DebuggerNonUserCode()]
         internal BindComputationFunc(FSharpAsync<Unit> computation)
         {
            this.computation = computation;
         }
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, EmptyUnitAsyncFunc.Instance);
      }

      /// <summary>
      /// Continuation after one generator run. It returns a computation that succeeds at once,
      /// ending that loop body so While can check its condition again.
      /// </summary>
      [Serializable]
      internal sealed class EmptyUnitFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         [DebuggerNonUserCode()]
         internal EmptyUnitFunc() {}
         public override FSharpAsync<Unit> Invoke(Unit _arg4) => AsyncPrimitives.MakeAsync<Unit>(SuccessActivation.Instance);

         internal static readonly EmptyUnitFunc Instance = new EmptyUnitFunc();
      }

      /// <summary>
      /// Success step reused by EmptyUnitFunc on every iteration; the single Instance holds no
      /// state.
      /// </summary>
      [Serializable]
      internal sealed class SuccessActivation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         [DebuggerNonUserCode()]
         internal SuccessActivation() {}
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
         {
            return AsyncActivation<Unit>.Success(ctxt, null);
         }

         internal static readonly SuccessActivation Instance = new SuccessActivation();
      }

      /// <summary>
      /// Runs the generator for one iteration. An exception from it propagates out of Bind and so
      /// out of the While loop.
      /// </summary>
      [Serializable]
      internal sealed class BindGeneratorFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         public FSharpAsync<Unit> generator;

         [DebuggerNonUserCode()]
         internal BindGeneratorFunc(FSharpAsync<Unit> generator)
         {
            this.generator = generator;
         }
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, generator, EmptyUnitFunc.Instance);
      }

      /// <summary>
      /// Continuation after the sleep that builds the generator step only once Sleep has finished,
      /// so a sleep cancelled midway never runs the generator.
      /// </summary>
      [Serializable]
      internal sealed class WrapGeneratorFunc : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         public FSharpAsync<Unit> generator;

         [DebuggerNonUserCode()]
         internal WrapGeneratorFunc(FSharpAsync<Unit> generator)
         {
            this.generator = generator;
         }
         public override FSharpAsync<Unit> Invoke(Unit _arg3) => AsyncPrimitives.MakeAsync<Unit>(new BindGeneratorFunc(generator));
      }

      /// <summary>
      /// One loop body: runs computation, the Sleep built by SleepStep, then the generator through
      /// WrapGeneratorFunc.
      /// </summary>
      [Serializable]
      internal sealed class SleepAndGenerate : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         public FSharpAsync<Unit> generator;

         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

         [DebuggerNonUserCode()]
         internal SleepAndGenerate(FSharpAsync<Unit> generator, FSharpAsync<Unit> computation)
         {
            this.generator = generator;
            this.computation = computation;
         }
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new WrapGeneratorFunc(generator));
      }

      /// <summary>
      /// Builds the endless loop, once for each run of the RepeatEvery computation.
      /// </summary>
      [Serializable]
      internal sealed class RepeatDelay : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         public TimeSpan interval;

         public FSharpAsync<Unit> generator;

         [DebuggerNonUserCode()]
         internal RepeatDelay(TimeSpan interval, FSharpAsync<Unit> generator)
         {
            this.interval = interval;
            this.generator = generator;
         }

         public override FSharpAsync<Unit> Invoke(Unit unitVar)
         {
            // --- delay
            var t = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SleepStep(interval, generator));

            // --- return type
            var p =
               ExtraTopLevelOperators.DefaultAsyncBuilder.While(AlwaysContinue.Instance, t);

            // A While whose condition is always true never finishes normally, so this computation
            // ends only by cancellation or by an exception from Sleep or the generator.
            return p;
         }
      }

      /// <summary>
      /// Loop condition that While checks before each iteration.
      /// </summary>
      [Serializable]
      internal sealed class AlwaysContinue : FSharpFunc<Unit, bool>
      {
         [DebuggerNonUserCode()]
         internal AlwaysContinue() {}
         public override bool Invoke(Unit unitVar) => true;

         internal static readonly AlwaysContinue Instance = new AlwaysContinue();
      }

      /// <summary>
      /// Body passed to While, delayed so that each iteration builds a fresh Sleep(interval)
      /// followed by the generator. The sleep comes first, so the first generator run waits a full
      /// interval.
      /// </summary>
      [Serializable]
      internal sealed class SleepStep : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         public TimeSpan interval;

         public FSharpAsync<Unit> generator;

         [DebuggerNonUserCode()]
         internal SleepStep(TimeSpan interval, FSharpAsync<Unit> generator)
         {
            this.interval = interval;
            this.generator = generator;
         }
         public override FSharpAsync<Unit> Invoke(Unit unitVar) => AsyncPrimitives.MakeAsync<Unit>(new SleepAndGenerate(generator, FSharpAsync.Sleep(interval)));
      }

      [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
      [global::System.Runtime.CompilerServices.SpecialName]
      [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
      [Serializable]
      internal sealed partial class CancellationDisposable : IDisposable
      {
         /// <summary>
         /// The same source that StartRepeating passed to FSharpAsync.Start and to
         /// CancellableTimer's Using.
         /// </summary>
         public CancellationTokenSource tokenSource;

         void IDisposable.Dispose()
         {
            // Cancel comes before Dispose because a disposed source can no longer be cancelled.
            // A loop that already ended has disposed it, and then there is nothing to cancel.
            try { tokenSource.Cancel(); } catch (ObjectDisposedException) { }
            // Also reached when Cancel was skipped. Disposing a CancellationTokenSource a second
            // time, after the loop's Using already did, does not throw.
            tokenSource.Dispose();
         }
      }

      /// <summary>
      /// Delayed body of StartRepeating's computation. Using disposes tokenSource once the loop
      /// ends, by any route, so the source lives exactly as long as the loop.
      /// </summary>
      [Serializable]
      internal sealed class CancellableTimer : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         public TimeSpan interval;

         public FSharpAsync<Unit> generator;

         public FSharpOption<SynchronizationContext> synchronizationContext;

         public CancellationTokenSource tokenSource;

         [DebuggerNonUserCode()]
         internal CancellableTimer(TimeSpan interval, FSharpAsync<Unit> generator, FSharpOption<SynchronizationContext> synchronizationContext, CancellationTokenSource tokenSource)
         {
            this.interval = interval;
            this.generator = generator;
            this.synchronizationContext = synchronizationContext;
            this.tokenSource = tokenSource;
         }
         public override FSharpAsync<Unit> Invoke(Unit unitVar)
         {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(tokenSource, new TimerStarter(interval, generator, synchronizationContext));
         }
      }

      /// <summary>
      /// Body of the Using: builds the RepeatEvery loop and binds it, so the Using scope lasts as
      /// long as the loop runs.
      /// </summary>
      [Serializable]
      internal sealed class TimerStarter : FSharpFunc<CancellationTokenSource, FSharpAsync<Unit>>
      {
         public TimeSpan interval;

         public FSharpAsync<Unit> generator;

         public FSharpOption<SynchronizationContext> synchronizationContext;

         [DebuggerNonUserCode()]
         internal TimerStarter(TimeSpan interval, FSharpAsync<Unit> generator, FSharpOption<SynchronizationContext> synchronizationContext)
         {
            this.interval = interval;
            this.generator = generator;
            this.synchronizationContext = synchronizationContext;
         }
         public override FSharpAsync<Unit> Invoke(CancellationTokenSource _arg5)
         {
            var abb_syncChecked = Typex_Async.RepeatEvery(interval, generator, synchronizationContext);
            return AsyncPrimitives.MakeAsync<Unit>(new BindEmptyFunc(abb_syncChecked));
         }
      }

      /// <summary>
      /// Runs the loop computation and then finishes with unit through EmptyUnitActivation.
      /// </summary>
      [Serializable]
      internal sealed class BindEmptyFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {

         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         public FSharpAsync<Unit> computation;

         [DebuggerNonUserCode()]
         internal BindEmptyFunc(FSharpAsync<Unit> computation)
         {
            this.computation = computation;
         }
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, EmptyUnitActivation.Instance);
      }

      /// <summary>
      /// Continuation after the loop that discards its unit result and succeeds.
      /// </summary>
      [Serializable]
      internal sealed class EmptyUnitActivation : FSharpFunc<Unit, FSharpAsync<Unit>>
      {
         [DebuggerNonUserCode()]
         internal EmptyUnitActivation() {}
         public override FSharpAsync<Unit> Invoke(Unit _arg6) => AsyncPrimitives.MakeAsync<Unit>(UnitSuccessFunc.Instance);

         internal static readonly EmptyUnitActivation Instance = new EmptyUnitActivation();
      }

      /// <summary>
      /// Completes the activation with the unit value, null, as the last step of the StartRepeating
      /// chain.
      /// </summary>
      [Serializable]
      internal sealed class UnitSuccessFunc : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
      {
         [DebuggerNonUserCode()]
         internal UnitSuccessFunc() {}
         public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
         {
            return AsyncActivation<Unit>.Success(ctxt, null);
         }

         internal static readonly UnitSuccessFunc Instance = new UnitSuccessFunc();
      }
   }
}
