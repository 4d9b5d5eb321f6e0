/*
 * Runs a sequence of tagged cleanup steps one after another on F# async and gathers their failures
 * into one CleanupResult. executeMany enumerates the steps and runs each one through executeOne.
 * executeOne may first switch to the step's SynchronizationContext, then performs the step's
 * DisposeAction inside a try-with. Each Error result is pushed onto a ref list shared by the loop,
 * and a final stage reverses that list into a CleanupResult. executeSync blocks on that
 * computation, and ensureSuccess, logFailure and countFailureExceptions read the result
 * afterwards. The nested FSharpFunc classes are the continuations the async pipeline is built
 * from; most either bind one computation to the next or return a stored value.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Basis.Cleanup;

/// <summary>
/// Coordinated cleanup orchestration with tagged steps and error aggregation.
/// </summary>
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Cleanup
{
  /// <summary>
  /// Converts the ValueTask to a Task because FSharpAsync.AwaitTask accepts only Task. The same
  /// ValueTask should not be awaited again elsewhere, since a ValueTask is meant to be consumed
  /// once.
  /// </summary>
  internal static FSharpAsync<Unit> awaitValueTask(ValueTask vt)
  {
    return FSharpAsync.AwaitTask(vt.AsTask());
  }

  /// <summary>
  /// True only when T is exactly the F# unit type; it looks at the static type, not at any value.
  /// </summary>
  public static bool isUnitType<T>()
  {
    return typeof(T) == typeof(Unit);
  }

  /// <summary>
  /// Decides whether a tag carries no useful identity, so that log entries and exception messages
  /// leave it out. Strings count as empty when null, empty or whitespace; value types, nullable
  /// ones included, count when equal to their default. Every other reference type gives false, even
  /// a null reference. Examples: int 0 gives true, int 5 false, "" or "  " true, "db" false,
  /// Guid.Empty true.
  /// </summary>
  public static bool isTagDefaultOrUnit<T>(T tag)
  {
    // Holds default(T) for the nullable comparison below; it is reassigned before the plain
    // value-type comparison.
    T defaultTag = default;
    object obj = tag;
    // A boxed Unit instance counts as an empty tag.
    if (obj is Unit)
      return true;
    if (obj is string str)
      return string.IsNullOrWhiteSpace(str);
    Type type = typeof(T);
    // For Nullable<U>, compare with default(T), which is the no-value state. A nullable that holds
    // a value is not default even if that value is 0: int? null gives true, int? 0 gives false,
    // because the boxed 0 is not equal to null.
    if (type.IsValueType && type.IsGenericType)
    {
      Type genericTypeDefinition = type.GetGenericTypeDefinition();
      Type nullable = typeof(Nullable<>);
      Type equals;
      // typeof(Nullable<>) is itself a generic type definition, so equals ends up as Nullable<> on
      // either branch.
      if (!nullable.IsGenericType)
        equals = nullable;
      else
        equals = nullable.GetGenericTypeDefinition();
      if (genericTypeDefinition == equals)
        return object.Equals(tag, defaultTag);
    }
    // Remaining value types compare boxed against boxed default, so structs use their Equals
    // override; for example, a TimeSpan.Zero tag counts as empty.
    if (type.IsValueType)
    {
      object obj1 = tag;
      defaultTag = default(T);
      return object.Equals(obj1, defaultTag);
    }
    // Non-string reference types are always treated as meaningful here, even when null;
    // FailureToExceptionMapper then prints a null tag as an empty string.
    return false;
  }

  /// <summary>
  /// Builds the async for a single step without running it. Delay defers all work until the async
  /// is started, so each start runs the step again. The result type carries either Ok or a (tag,
  /// exception) pair.
  /// </summary>
  public static FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> executeOne<T>(TaggedDisposeAction<T> step)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ExecuteStepAsync<T>(step));
  }

  /// <summary>
  /// Builds the async that runs every given step in order, one at a time, and folds their Error
  /// results into a CleanupResult. The sequence is enumerated only when the async runs, and each
  /// run gets a fresh error list.
  /// </summary>
  public static FSharpAsync<CleanupResult<T>> executeMany<T>(IEnumerable<TaggedDisposeAction<T>> steps)
  {
    return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<CleanupResult<T>>(new ExecuteStepsAsync<T>(steps));
  }

  /// <summary>
  /// Blocks the calling thread until all steps finish. Passing null for the timeout and the
  /// cancellation token makes RunSynchronously use its defaults. An exception that escapes the
  /// async pipeline is rethrown here.
  /// </summary>
  public static CleanupResult<T> executeSync<T>(IEnumerable<TaggedDisposeAction<T>> steps)
  {
    FSharpAsync<CleanupResult<T>> fsharpAsync = executeMany<T>(steps);
    return FSharpAsync.RunSynchronously<CleanupResult<T>>(fsharpAsync, null, null);
  }

  /// <summary>
  /// Does nothing on Success. On Failure it throws one AggregateException whose inner exceptions
  /// follow the failure list order, each one wrapping the original step exception.
  /// </summary>
  public static void ensureSuccess<T>(CleanupResult<T> result)
  {
    if (!(result is CleanupResult<T>.Failure))
      return;
    CleanupResult<T>.Failure failure = (CleanupResult<T>.Failure) result;
    FSharpList<Tuple<T, Exception>> fsharpList = failure.item;
    // Each (tag, exception) pair becomes a new Exception with the original as InnerException;
    // FailureToExceptionMapper holds the message rules.
    FSharpList<Exception> exceptions = ListModule.Map<Tuple<T, Exception>, Exception>(FailureToExceptionMapper<T>.Instance, fsharpList);
    throw new AggregateException("One or more cleanup steps failed.", exceptions);
  }

  /// <summary>
  /// Logs one failed step at error level. The :l format writes the descriptor without quotes. The
  /// tag is added to the template only when isTagDefaultOrUnit says it carries identity. For
  /// example, tag "db" with descriptor "Shutdown" renders as: Shutdown failed disposing resource
  /// "db".
  /// </summary>
  public static void logSingleFailure<T>(T tag, Exception ex, ILogger logger, string descriptor)
  {
    if (isTagDefaultOrUnit<T>(tag))
    {
      Typex_ILogger.ErrorSafely(logger, ex, "{Descriptor:l} failed disposing resource", new object[] { descriptor });
    }
    else
    {
      string template = "{Descriptor:l} failed disposing resource {Tag}";
      object[] items = new object[2]{ descriptor, tag };
      Typex_ILogger.ErrorSafely(logger, ex, template, items);
    }
  }

  /// <summary>
  /// Writes one log entry per failure, in list order, via logSingleFailure; Success writes nothing.
  /// </summary>
  public static void logFailure<T>(CleanupResult<T> result, ILogger logger, string descriptor)
  {
    if (!(result is CleanupResult<T>.Failure))
      return;
    CleanupResult<T>.Failure failure = (CleanupResult<T>.Failure) result;
    FSharpList<Tuple<T, Exception>> fsharpList = failure.item;
    FSharpList<Tuple<T, Exception>> unitVar = fsharpList;
    // The empty node that ends an F# list has a null TailOrNull, so the loop stops right after the
    // last real element.
    while (unitVar.TailOrNull != null)
    {
      FSharpList<Tuple<T, Exception>> tailOrNull = unitVar.TailOrNull;
      Tuple<T, Exception> headOrDefault = unitVar.HeadOrDefault;
      T tag = headOrDefault.Item1;
      Exception ex = headOrDefault.Item2;
      Cleanup.logSingleFailure<T>(tag, ex, logger, descriptor);
      unitVar = tailOrNull;
    }
  }

  /// <summary>
  /// Returns the number of failed steps: 0 for Success, otherwise the length of the failure list,
  /// which holds one entry per recorded failure.
  /// </summary>
  public static int countFailureExceptions<T>(CleanupResult<T> result)
  {
    if (!(result is CleanupResult<T>.Failure))
      return 0;
    CleanupResult<T>.Failure failure = (CleanupResult<T>.Failure) result;
    return failure.item.Length;
  }

  [Serializable]
  internal sealed partial class ExceptionHandler2<T> : FSharpFunc<Exception, FSharpOption<FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>>
  {
    /// <summary>
    /// The step whose tag the exception handler can pair with a caught exception. The handler maps
    /// an exception to an optional replacement async.
    /// </summary>
    public TaggedDisposeAction<T> step;

    [DebuggerNonUserCode]
    internal ExceptionHandler2(TaggedDisposeAction<T> step)
    {
      this.step = step;
    }
  }

  [Serializable]
  internal sealed class TryStepAsync<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    /// <summary>
    /// Runs the step's computation under AsyncPrimitives.TryWith. An exception thrown while the
    /// dispose action starts, or later while it is awaited, reaches the ExceptionHandler2 built
    /// from the same step.
    /// </summary>
    public TaggedDisposeAction<T> step;
    public FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation;

    [DebuggerNonUserCode]
    internal TryStepAsync(TaggedDisposeAction<T> step, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation)
    {
      this.step = step;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncPrimitives.TryWith<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(ctxt, this.computation, new ExceptionHandler2<T>(this.step));
    }
  }

  [Serializable]
  internal sealed class ExecuteStepAsync<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Body of executeOne. It wraps the context switch and the dispose action in one delayed
    /// computation and guards that computation with TryStepAsync.
    /// </summary>
    public TaggedDisposeAction<T> step;

    [DebuggerNonUserCode]
    internal ExecuteStepAsync(TaggedDisposeAction<T> step)
    {
      this.step = step;
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit unitVar)
    {
      // Delay is needed so that the context switch and the dispose action throw inside the
      // try-with, not while the computation is being built.
      FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ExecuteStepWithContext<T>(this.step));
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new TryStepAsync<T>(this.step, computation));
    }
  }

  [Serializable]
  internal sealed class ConstantAsync<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Continuation that ignores its unit argument and returns a computation built earlier; it runs
    /// the dispose action after the context switch.
    /// </summary>
    public FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation2;

    [DebuggerNonUserCode]
    internal ConstantAsync(FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  [Serializable]
  internal sealed class SequenceAsync<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>> part2;

    [DebuggerNonUserCode]
    internal SequenceAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Runs computation1 to completion, then continues with part2; the combined result is part2's
    /// result.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed class ExecuteStepWithContext<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Chooses where the dispose action runs. With no SynchronizationContext on the step it
    /// continues where it is; otherwise it first moves onto that context.
    /// </summary>
    public TaggedDisposeAction<T> step;

    [DebuggerNonUserCode]
    internal ExecuteStepWithContext(TaggedDisposeAction<T> step)
    {
      this.step = step;
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit unitVar)
    {
      FSharpAsync<Unit> awaitValueTask1;
      SynchronizationContext ctx = this.step.Context;
      // Zero is an already finished unit async, so the null case adds no hop.
      if (ctx == null)
      {
        awaitValueTask1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
      else
      {
        FSharpAsync<Unit> computation1 = FSharpAsync.SwitchToContext(ctx);
        // SwitchToContext moves the remaining work onto ctx; BindUnitAsync then completes with
        // unit.
        awaitValueTask1 = AsyncPrimitives.MakeAsync<Unit>(new BindUnitAsync(computation1));
      }
      FSharpAsync<Unit> computation2 = awaitValueTask1;
      // Delayed so that the action's side effects start only after the switch above has happened.
      FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation3 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new RunDisposeActionAsync<T>(this.step));
      FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>> part2 = new ConstantAsync<T>(computation3);
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new SequenceAsync<T>(computation2, part2));
    }
  }

  [Serializable]
  internal sealed class CompletedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Shared continuation that completes at once with unit, which F# represents as null.
    /// </summary>
    internal static readonly CompletedUnit Instance = new CompletedUnit();

    [DebuggerNonUserCode]
    internal CompletedUnit()
    {
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncActivation<Unit>.Success(ctxt, null);
    }
  }

  [Serializable]
  internal sealed class UnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Discards the result of the context switch and yields an already finished unit async.
    /// </summary>
    internal static readonly UnitAsync Instance = new UnitAsync();

    [DebuggerNonUserCode]
    internal UnitAsync()
    {
    }

    public override FSharpAsync<Unit> Invoke(Unit _arg1)
    {
      return AsyncPrimitives.MakeAsync<Unit>(CompletedUnit.Instance);
    }
  }

  [Serializable]
  internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    /// <summary>
    /// Runs the wrapped unit computation and then UnitAsync, so the outcome is plain unit.
    /// </summary>
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal BindUnitAsync(FSharpAsync<Unit> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, UnitAsync.Instance);
    }
  }

  [Serializable]
  internal sealed class RunDisposeActionAsync<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Performs the step's action according to its DisposeAction case and yields Ok when it
    /// completes. Sync, Disposable and the DisposeAsync call itself run during Invoke, so their
    /// exceptions are thrown right here. The Async case and the awaited DisposeAsync task fail
    /// later, inside the async. Either way the failure stays within the try-with that TryStepAsync
    /// set up.
    /// </summary>
    public TaggedDisposeAction<T> step;

    [DebuggerNonUserCode]
    internal RunDisposeActionAsync(TaggedDisposeAction<T> step)
    {
      this.step = step;
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit unitVar)
    {
      DisposeAction disposeAction = this.step.Action;
      switch (disposeAction)
      {
        case DisposeAction.Sync sync:
          FSharpFunc<Unit, Unit> fsharpFunc = sync.item;
          // F# unit arguments are passed as null.
          fsharpFunc.Invoke(null);
          Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> fsharpResult1 = Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>.NewOk(null);
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ResultReturn<T>(fsharpResult1));
        case DisposeAction.Async asyncAction:
          FSharpAsync<Unit> action = asyncAction.item;
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ContinueAsync<T>(action));
        case DisposeAction.Disposable disposable:
          IDisposable fsharpResult2 = disposable.item;
          fsharpResult2.Dispose();
          Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> fsharpResult3 = Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>.NewOk(null);
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ResultComplete<T>(fsharpResult3));
        case DisposeAction.AsyncDisposable asyncDisposable:
          IAsyncDisposable item = asyncDisposable.item;
          // DisposeAsync is called once, and its ValueTask is turned into a Task straight away, as
          // in awaitValueTask.
          ValueTask task = item.DisposeAsync();
          FSharpAsync<Unit> action1 = FSharpAsync.AwaitTask(task.AsTask());
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ContinueOkAsync<T>(action1));
        // A value matching none of the cases, including a null action, does no work and counts as
        // success.
        default:
          Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value = Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>.NewOk(null);
          return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ResultDone<T>(value));
      }
    }
  }

  [Serializable]
  internal sealed class ResultReturn<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    /// <summary>
    /// Completes the async at once with the stored result. ResultSuccess, ResultComplete,
    /// ResultFinish, ResultDone and CleanupResultReturn do the same at their own call sites.
    /// </summary>
    public Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value;

    [DebuggerNonUserCode]
    internal ResultReturn(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class OkUnitAsync<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Continuation for the Async case: it discards the action's unit and returns Ok.
    /// </summary>
    internal static readonly OkUnitAsync<T> Instance = new OkUnitAsync<T>();

    [DebuggerNonUserCode]
    internal OkUnitAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit _arg2)
    {
      Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value = Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>.NewOk(null);
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ResultSuccess<T>(value));
    }
  }

  [Serializable]
  internal sealed class ResultSuccess<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    public Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value;

    [DebuggerNonUserCode]
    internal ResultSuccess(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ContinueAsync<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    /// <summary>
    /// Awaits the step's own async action, then yields Ok. If the action fails, OkUnitAsync is
    /// skipped and the exception propagates to the enclosing try-with.
    /// </summary>
    public FSharpAsync<Unit> Computation;

    [DebuggerNonUserCode]
    internal ContinueAsync(FSharpAsync<Unit> computation)
    {
      this.Computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>, Unit>(ctxt, this.Computation, OkUnitAsync<T>.Instance);
    }
  }

  [Serializable]
  internal sealed class ResultComplete<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    public Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value;

    [DebuggerNonUserCode]
    internal ResultComplete(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class OkAsync<T> : FSharpFunc<Unit, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>>
  {
    /// <summary>
    /// Same as OkUnitAsync, but used after the awaited DisposeAsync task.
    /// </summary>
    internal static readonly OkAsync<T> Instance = new OkAsync<T>();

    [DebuggerNonUserCode]
    internal OkAsync()
    {
    }

    public override FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> Invoke(Unit _arg3)
    {
      Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value = Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>.NewOk(null);
      return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(new ResultFinish<T>(value));
    }
  }

  [Serializable]
  internal sealed class ResultFinish<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    public Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value;

    [DebuggerNonUserCode]
    internal ResultFinish(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ContinueOkAsync<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    /// <summary>
    /// Awaits the DisposeAsync task, then yields Ok through OkAsync; a faulted task ends the step
    /// with its exception instead.
    /// </summary>
    public FSharpAsync<Unit> computation;

    [DebuggerNonUserCode]
    internal ContinueOkAsync(FSharpAsync<Unit> computation)
    {
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncPrimitives.Bind<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>, Unit>(ctxt, this.computation, OkAsync<T>.Instance);
    }
  }

  [Serializable]
  internal sealed class ResultDone<T> : FSharpFunc<AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>, AsyncReturn>
  {
    public Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value;

    [DebuggerNonUserCode]
    internal ResultDone(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> ctxt)
    {
      return AsyncActivation<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class ExecuteStepsAsync<T> : FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>>
  {
    /// <summary>
    /// Body of executeMany; it runs once per start of the async.
    /// </summary>
    public IEnumerable<TaggedDisposeAction<T>> steps;

    [DebuggerNonUserCode]
    internal ExecuteStepsAsync(IEnumerable<TaggedDisposeAction<T>> steps)
    {
      this.steps = steps;
    }

    public override FSharpAsync<CleanupResult<T>> Invoke(Unit unitVar)
    {
      // The ref cell is shared by every step's handler and by the final result builder. It is
      // created here, inside the delayed body, so two runs of the same async never share errors.
      // Errors are consed onto the front, so they are stored newest first.
      FSharpRef<FSharpList<Tuple<T, Exception>>> errors = new FSharpRef<FSharpList<Tuple<T, Exception>>>(FSharpList<Tuple<T, Exception>>.Empty);
      // For enumerates the steps lazily and runs each step's async to completion before moving on,
      // so steps never overlap and run in enumeration order.
      FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For<TaggedDisposeAction<T>>(this.steps, new ExecuteStepHandler<T>(errors));
      // Delayed so that the list is read only after the loop has finished, not when this
      // computation is built.
      FSharpAsync<CleanupResult<T>> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<CleanupResult<T>>(new BuildCleanupResultAsync<T>(errors));
      FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>> part2 = new ConstantCleanupAsync<T>(computation2);
      return AsyncPrimitives.MakeAsync<CleanupResult<T>>(new SequenceCleanupAsync<T>(computation1, part2));
    }
  }

  [Serializable]
  internal sealed class ExecuteStepHandler<T> : FSharpFunc<TaggedDisposeAction<T>, FSharpAsync<Unit>>
  {
    /// <summary>
    /// Loop body: runs one step via executeOne and records its Error result, if any, in the shared
    /// list.
    /// </summary>
    public FSharpRef<FSharpList<Tuple<T, Exception>>> errors;

    [DebuggerNonUserCode]
    internal ExecuteStepHandler(FSharpRef<FSharpList<Tuple<T, Exception>>> errors)
    {
      this.errors = errors;
    }

    public override FSharpAsync<Unit> Invoke(TaggedDisposeAction<T> step)
    {
      FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation = Cleanup.executeOne<T>(step);
      return AsyncPrimitives.MakeAsync<Unit>(new CollectErrorsAsync<T>(this.errors, computation));
    }
  }

  [Serializable]
  internal sealed class ConstantCleanupAsync<T> : FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>>
  {
    /// <summary>
    /// Ignores the loop's unit result and continues with the prebuilt result computation.
    /// </summary>
    public FSharpAsync<CleanupResult<T>> computation2;

    [DebuggerNonUserCode]
    internal ConstantCleanupAsync(FSharpAsync<CleanupResult<T>> computation2)
    {
      this.computation2 = computation2;
    }

    public override FSharpAsync<CleanupResult<T>> Invoke(Unit unitVar0)
    {
      return this.computation2;
    }
  }

  [Serializable]
  internal sealed class SequenceCleanupAsync<T> : FSharpFunc<AsyncActivation<CleanupResult<T>>, AsyncReturn>
  {
    public FSharpAsync<Unit> computation1;
    public FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>> part2;

    [DebuggerNonUserCode]
    internal SequenceCleanupAsync(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>> part2)
    {
      this.computation1 = computation1;
      this.part2 = part2;
    }

    /// <summary>
    /// Runs the step loop and then the result builder; the final value is the CleanupResult.
    /// </summary>
    public override AsyncReturn Invoke(AsyncActivation<CleanupResult<T>> ctxt)
    {
      return AsyncPrimitives.Bind<CleanupResult<T>, Unit>(ctxt, this.computation1, this.part2);
    }
  }

  [Serializable]
  internal sealed class CollectErrorHandler<T> : FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>, FSharpAsync<Unit>>
  {
    public FSharpRef<FSharpList<Tuple<T, Exception>>> errors;

    [DebuggerNonUserCode]
    internal CollectErrorHandler(FSharpRef<FSharpList<Tuple<T, Exception>>> errors)
    {
      this.errors = errors;
    }

    public override FSharpAsync<Unit> Invoke(Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>> result)
    {
      // Ok results add nothing, and each Error prepends its (tag, exception) pair. For example, if
      // step A succeeds and steps B and C fail, the list ends as [C; B].
      if (result.IsError)
      {
        Tuple<T, Exception> failure = result.ErrorValue;
        this.errors.contents = FSharpList<Tuple<T, Exception>>.Cons(failure, this.errors.contents);
      }
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
    }
  }

  [Serializable]
  internal sealed class CollectErrorsAsync<T> : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
  {
    public FSharpRef<FSharpList<Tuple<T, Exception>>> errors;
    /// <summary>
    /// Runs one step's async and hands its result to CollectErrorHandler. Only a result that
    /// reaches the handler is recorded; an exception that escapes executeOne ends the whole loop.
    /// </summary>
    public FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation;

    [DebuggerNonUserCode]
    internal CollectErrorsAsync(FSharpRef<FSharpList<Tuple<T, Exception>>> errors, FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>> computation)
    {
      this.errors = errors;
      this.computation = computation;
    }

    public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
    {
      return AsyncPrimitives.Bind<Unit, Microsoft.FSharp.Core.FSharpResult<Unit, Tuple<T, Exception>>>(ctxt, this.computation, new CollectErrorHandler<T>(this.errors));
    }
  }

  [Serializable]
  internal sealed class BuildCleanupResultAsync<T> : FSharpFunc<Unit, FSharpAsync<CleanupResult<T>>>
  {
    public FSharpRef<FSharpList<Tuple<T, Exception>>> errors;

    [DebuggerNonUserCode]
    internal BuildCleanupResultAsync(FSharpRef<FSharpList<Tuple<T, Exception>>> errors)
    {
      this.errors = errors;
    }

    public override FSharpAsync<CleanupResult<T>> Invoke(Unit unitVar)
    {
      CleanupResult<T> value;
      // TailOrNull is null only on the empty list, which means no step reported an error.
      if (this.errors.contents.TailOrNull == null)
      {
        value = CleanupResult<T>.Success;
      }
      else
      {
        // Reverse restores step order: [C; B] becomes [B; C], so failures are reported in the
        // order the steps ran.
        FSharpList<Tuple<T, Exception>> failures = ListModule.Reverse<Tuple<T, Exception>>(this.errors.contents);
        value = CleanupResult<T>.NewFailure(failures);
      }
      CleanupResult<T> result = value;
      return AsyncPrimitives.MakeAsync<CleanupResult<T>>(new CleanupResultReturn<T>(result));
    }
  }

  [Serializable]
  internal sealed class CleanupResultReturn<T> : FSharpFunc<AsyncActivation<CleanupResult<T>>, AsyncReturn>
  {
    public CleanupResult<T> value;

    [DebuggerNonUserCode]
    internal CleanupResultReturn(CleanupResult<T> value)
    {
      this.value = value;
    }

    public override AsyncReturn Invoke(AsyncActivation<CleanupResult<T>> ctxt)
    {
      return AsyncActivation<CleanupResult<T>>.Success(ctxt, this.value);
    }
  }

  [Serializable]
  internal sealed class FailureToExceptionMapper<T> : FSharpFunc<Tuple<T, Exception>, Exception>
  {
    /// <summary>
    /// Turns one failure into an Exception that keeps the step's exception as InnerException.
    /// </summary>
    internal static readonly FailureToExceptionMapper<T> Instance = new FailureToExceptionMapper<T>();

    [DebuggerNonUserCode]
    internal FailureToExceptionMapper()
    {
    }

    public override Exception Invoke(Tuple<T, Exception> tupledArg)
    {
      T item1 = tupledArg.Item1;
      Exception innerException = tupledArg.Item2;
      // Tags with no identity get a generic message; for example, int tag 0 gives "Cleanup step
      // failed".
      if (Cleanup.isTagDefaultOrUnit<T>(item1))
        return new Exception("Cleanup step failed", innerException);
      object boxed = item1;
      string text;
      // IFormattable tags are formatted with the invariant culture, so messages don't vary with
      // the thread culture: 1.5 stays "1.5" even where the local culture would write "1,5". A null
      // tag, or a null ToString result, becomes an empty string.
      if (boxed is IFormattable formattable)
        text = formattable.ToString(null, CultureInfo.InvariantCulture) ?? "";
      else if (boxed == null)
        text = "";
      else
        text = item1.ToString() ?? "";
      // For example, tag "db" gives the message: Cleanup failed at step 'db'.
      return new Exception("Cleanup failed at step '" + text + "'", innerException);
    }
  }
}
