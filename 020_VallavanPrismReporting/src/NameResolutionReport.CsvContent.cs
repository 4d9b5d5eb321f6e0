/*
 * Builds F# async workflows that run a computation and then pass its outcome on together with a
 * second workflow, called compensation. The nested classes are F# function objects that carry the
 * captured values. CompensatedWorkflow reads the ambient cancellation token through
 * BindCancellationToken and hands it to CompensatedAsync, which wraps the run in
 * FSharpAsync.FromContinuations. RunWithContinuations starts the computation with
 * StartWithContinuations and gives it three continuations, one per outcome, each holding the
 * compensation and the caller's onNext, onError and onCancel. The handlers tag an outcome as case
 * 1, 2 or 3 of a three-way FSharpChoice, and the Branch classes pair that original outcome with
 * the way the compensation itself ended.
 */
using CsvHelper;

namespace Vallavan.Prism.Reporting;

/// <summary>
/// Generate <see href="https://de.wikipedia.org/wiki/Comma-separated_values">CSV</see>-content for name-resolution!
/// </summary>
public static partial class NameResolutionReport
{
    internal sealed partial class CompensationHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>
    {
    /// <summary>
    /// Captures the compensation workflow and the three outer continuations so the failure path can
    /// forward them unchanged. DebuggerNonUserCode makes debuggers step over this constructor, as
    /// on every constructor below.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CompensationHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
    {
        // The four values are stored as given; nothing here checks them for null.
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
    }

    /// <summary>
    /// Error continuation for the computation started in RunWithContinuations. The exception is
    /// wrapped as Choice2Of3, the middle case of the Unit/Exception/OperationCanceledException
    /// choice, and RunCompensatedAsyncChoice receives it with the compensation and the outer
    /// continuations.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
    {
        RunCompensatedAsyncChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(
          compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
        // F# represents the unit value as null, so returning null is the ordinary unit result of
        // an FSharpFunc; the same holds for every Invoke below that returns null.
        return null;
    }
  }
  /// <summary>
  /// Cancellation continuation for the computation. It captures exactly what CompensationHandler
  /// captures but accepts an OperationCanceledException.
  /// </summary>
  [global::System.Serializable]
    internal sealed class CancellationContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>
    {
    /// <summary>
    /// Workflow handed on with the outcome; this class only forwards it and never starts it itself.
    /// </summary>
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    /// <summary>
    /// The caller's success continuation. Together with onError and onCancel below, it is passed
    /// unchanged to RunCompensatedAsyncChoice.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

    /// <summary>
    /// Receives any Exception, so it is not limited to the exception type carried in the choice.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

    /// <summary>
    /// Typed for OperationCanceledException only, matching the third case of the choice built in
    /// Invoke.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CancellationContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
    {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
    }

    /// <summary>
    /// Wraps the cancellation as Choice3Of3, so the receiver can tell it apart from an ordinary
    /// failure, which CompensationHandler sends as Choice2Of3.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
    {
        RunCompensatedAsyncChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(
          compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
        return null;
    }
  }
  /// <summary>
  /// Function of the (onNext, onError, onCancel) tuple, which is the shape
  /// FSharpAsync.FromContinuations expects for its argument. Invoking it starts the computation at
  /// once rather than building anything.
  /// </summary>
  [global::System.Serializable]
    internal sealed class RunWithContinuations : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>>, global::Microsoft.FSharp.Core.Unit>
    {
    /// <summary>
    /// The workflow whose outcome decides which of the three continuations fires.
    /// </summary>
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    /// <summary>
    /// Passed unchanged into all three continuations created in Invoke.
    /// </summary>
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    /// <summary>
    /// Given to StartWithContinuations as Some(ct), so cancelling this token cancels the
    /// computation.
    /// </summary>
    internal global::System.Threading.CancellationToken ct;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal RunWithContinuations(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
    {
        this.computation = computation;
        this.compensation = compensation;
        this.ct = ct;
    }

    /// <summary>
    /// Receives the continuations of whoever awaits the FromContinuations async and wires them
    /// behind the computation.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>> tupledArg)
    {
        // Item1 is the success continuation, Item2 the exception continuation and Item3 the
        // cancellation continuation; the next two lines read the others.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> item = tupledArg.Item1;
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> item2 = tupledArg.Item2;
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> item3 = tupledArg.Item3;
        // Each of the three continuations gets the same compensation and the same outer trio, so
        // whichever path fires, the next step sees identical context. StartWithContinuations
        // begins running the computation on the current thread.
        global::Microsoft.FSharp.Control.FSharpAsync.StartWithContinuations<global::Microsoft.FSharp.Core.Unit>(computation, new global::Vallavan.Prism.Reporting.NameResolutionReport.CompletionStep(compensation, item, item2, item3), new global::Vallavan.Prism.Reporting.NameResolutionReport.CompensationHandler(compensation, item, item2, item3), new global::Vallavan.Prism.Reporting.NameResolutionReport.CancellationContinuation(compensation, item, item2, item3), global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(ct));
        // Returns unit once StartWithContinuations returns. Results arrive only through the three
        // continuations, never through this return value.
        return null;
    }
  }
  /// <summary>
  /// Binder that turns a cancellation token into the compensated async. CompensatedWorkflow passes
  /// it to BindCancellationToken, which calls it after FSharpAsync.CancellationToken has produced
  /// the token.
  /// </summary>
  [global::System.Serializable]
    internal sealed class CompensatedAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    /// <summary>
    /// The workflow passed along with the computation into CreateCompensatedWorkflowLazy.
    /// </summary>
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CompensatedAsync(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation)
    {
        this.computation = computation;
        this.compensation = compensation;
    }

    /// <summary>
    /// The token argument is the one read from the running workflow, not one chosen by the caller
    /// of CompensatedWorkflow.
    /// </summary>
    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken ct)
    {
        // FromContinuations creates an async that, when run, calls the function built by
        // CreateCompensatedWorkflowLazy with the awaiting code's continuations. Nothing is started
        // when Invoke returns.
        return global::Microsoft.FSharp.Control.FSharpAsync.FromContinuations<global::Microsoft.FSharp.Core.Unit>(CreateCompensatedWorkflowLazy(computation, compensation, ct));
    }
  }
  /// <summary>
  /// Async body that runs an async producing a CancellationToken and then continues with the async
  /// its binder builds from that token.
  /// </summary>
  [global::System.Serializable]
    internal sealed class BindCancellationToken : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;

    /// <summary>
    /// Maps the produced token to the next async; CompensatedWorkflow supplies a CompensatedAsync
    /// here.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal BindCancellationToken(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder)
    {
        this.computation = computation;
        this.binder = binder;
    }

    /// <summary>
    /// ctxt is the activation of the async that MakeAsync wraps around this body.
    /// </summary>
    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
        // AsyncPrimitives.Bind runs computation under ctxt and then runs the async returned by
        // binder under the same activation. That async, not this object, completes ctxt.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::System.Threading.CancellationToken>(ctxt, computation, binder);
    }
  }
  /// <summary>
  /// Delayed factory keyed on unit. Invoking it only builds a new async; the token is read later,
  /// each time that async is run.
  /// </summary>
  [global::System.Serializable]
    internal sealed class CompensatedWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;

    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CompensatedWorkflow(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation)
    {
        this.computation = computation;
        this.compensation = compensation;
    }

    public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
    {
        // FSharpAsync.CancellationToken is itself an async that yields the token of whatever run
        // executes it. It does not fix a token at this point.
        global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> cancellationToken = global::Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
        // The computation and compensation captured here are what CompensatedAsync later hands to
        // CreateCompensatedWorkflowLazy.
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> binder = new global::Vallavan.Prism.Reporting.NameResolutionReport.CompensatedAsync(computation, compensation);
        // MakeAsync turns the BindCancellationToken body into an FSharpAsync. Running it reads the
        // token first, then runs the async that CompensatedAsync builds from it.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::Vallavan.Prism.Reporting.NameResolutionReport.BindCancellationToken(cancellationToken, binder));
    }
  }
  /// <summary>
  /// Async body that completes at once with unit, doing what async.Return () does.
  /// </summary>
  [global::System.Serializable]
    internal sealed class UnitSuccessActivation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
    /// <summary>
    /// Single shared instance; the class holds no fields, so one object can serve every use.
    /// </summary>
    internal static readonly global::Vallavan.Prism.Reporting.NameResolutionReport.UnitSuccessActivation Instance = new global::Vallavan.Prism.Reporting.NameResolutionReport.UnitSuccessActivation();

    /// <summary>
    /// The constructor stores nothing; callers use Instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessActivation()
    {
    }

    public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
    {
        // Success passes null, the .NET form of unit, straight to ctxt's success continuation
        // without running any further work.
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
    }
  }
  [global::System.Serializable]
    internal sealed partial class CsvWriteStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
    {
    /// <summary>
    /// The CsvHelper writer this step works with. It is set once by the constructor from the
    /// caller's writer and is public, so other code can replace it.
    /// </summary>
    public global::CsvHelper.CsvWriter csvWriter;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CsvWriteStep(global::CsvHelper.CsvWriter csvWriter)
    {
        this.csvWriter = csvWriter;
    }
  }
  /// <summary>
  /// Success continuation for the compensation. It pairs the original computation's outcome,
  /// compResult, with a Choice1Of3 that records that the compensation finished normally.
  /// </summary>
  [global::System.Serializable]
    internal sealed class ResultBranch<TResult, TError, TCancel> : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
  {
    /// <summary>
    /// Outcome of the original computation: case 1 carries a TResult, case 2 a TError and case 3 a
    /// TCancel.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

    /// <summary>
    /// tupledArg0, tupledArg1 and tupledArg2 are the success, exception and cancellation
    /// continuations, in the order of the FromContinuations tuple.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0;

    /// <summary>
    /// Accepts any Exception, not only TError.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

    /// <summary>
    /// Typed with TCancel, the same type as the third case of compResult.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ResultBranch(global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2)
    {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
    {
        // The compensation finished with unit, so it is reported as Choice1Of3(null). The last two
        // type arguments are the second and third case types of this new choice; both are
        // Exception here because only case 1 is filled.
        DispatchCompensatedOutcome<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
        return null;
    }
  }
  /// <summary>
  /// Exception continuation for the compensation. It holds the same captured state as ResultBranch
  /// but reports that the compensation itself failed.
  /// </summary>
  [global::System.Serializable]
    internal sealed class ExceptionBranch<TResult, TError, TCancel> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
  {
    /// <summary>
    /// Kept so DispatchCompensatedOutcome sees the original outcome even though the compensation
    /// has failed.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

    internal global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

    internal global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ExceptionBranch(global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2)
    {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
    }

    /// <summary>
    /// exn is the failure raised while running the compensation, not the computation's own
    /// exception, which stays inside compResult.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
    {
        // The compensation's exception becomes Choice2Of3 and is passed to
        // DispatchCompensatedOutcome beside compResult, so the dispatcher receives both results at
        // once.
        DispatchCompensatedOutcome<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
        return null;
    }
  }
  /// <summary>
  /// Cancellation continuation for the compensation. It captures the same four values as
  /// ResultBranch and ExceptionBranch.
  /// </summary>
  [global::System.Serializable]
    internal sealed class CancellationBranch<TResult, TError, TCancel> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
  {
    internal global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;

    internal global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1;

    internal global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CancellationBranch(global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, global::Microsoft.FSharp.Core.FSharpFunc<TResult, global::Microsoft.FSharp.Core.Unit> tupledArg0, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> tupledArg1, global::Microsoft.FSharp.Core.FSharpFunc<TCancel, global::Microsoft.FSharp.Core.Unit> tupledArg2)
    {
        this.compResult = compResult;
        this.tupledArg0 = tupledArg0;
        this.tupledArg1 = tupledArg1;
        this.tupledArg2 = tupledArg2;
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
    {
        // Unlike the other two branches, this one passes OperationCanceledException as the last
        // type argument, because its choice carries the cancellation in case 3.
        DispatchCompensatedOutcome<TResult, TError, TCancel, global::System.Exception, global::System.OperationCanceledException>(compResult, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
        return null;
    }
  }
  /// <summary>
  /// Success continuation that pairs with ExceptionHandler and CancellationHandler below. It tags
  /// the unit result as Choice1Of3 and hands it to RunCompensatedAsync with the compensation and
  /// the outer continuations.
  /// </summary>
  [global::System.Serializable]
    internal sealed class UnitSuccessHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>
    {
    /// <summary>
    /// Forwarded with every outcome; this class never runs it directly.
    /// </summary>
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal UnitSuccessHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
    {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.Unit x)
    {
        // x is unit, so Choice1Of3(x) carries null; the case tag alone records success.
        RunCompensatedAsync<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(
          compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
        return null;
    }
  }
  /// <summary>
  /// Captures the same values as CompensationHandler and also tags as Choice2Of3, but forwards to
  /// RunCompensatedAsync instead of RunCompensatedAsyncChoice.
  /// </summary>
  [global::System.Serializable]
    internal sealed class ExceptionHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit>
    {
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal ExceptionHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
    {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
    }

    /// <summary>
    /// The exception is passed on as data inside the choice rather than rethrown, so this Invoke
    /// returns normally.
    /// </summary>
    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
    {
        RunCompensatedAsync<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(
          compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
        return null;
    }
  }
  /// <summary>
  /// Cancellation handler in the trio that starts with UnitSuccessHandler. It tags the exception as
  /// Choice3Of3.
  /// </summary>
  [global::System.Serializable]
    internal sealed class CancellationHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit>
    {
    internal global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError;

    internal global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel;

    [global::System.Diagnostics.DebuggerNonUserCode]
    internal CancellationHandler(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> compensation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> onNext, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.Unit> onError, global::Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, global::Microsoft.FSharp.Core.Unit> onCancel)
    {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
    }

    public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
    {
        // Case 3 keeps cancellation separate from case 2, so downstream code can tell a cancelled
        // run from a failed one even though OperationCanceledException is itself an Exception.
        RunCompensatedAsync<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(
          compensation, global::Microsoft.FSharp.Core.FSharpChoice<global::Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
        return null;
    }
  }
}
