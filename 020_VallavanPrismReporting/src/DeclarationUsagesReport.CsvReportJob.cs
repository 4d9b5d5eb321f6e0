/*
 * These closure objects are the runtime pieces of an F# async workflow for a CSV report. They
 * cover two jobs. One step writes a trailer through the report options' writer sink. The other
 * pieces run a computation so that its success, failure or cancellation is each passed, together
 * with a second compensation async, to RunWithCompensationHandlers. Control flows from
 * CompensatedWorkflow, which reads the ambient cancellation token, through BindCancellationToken
 * to CancellableRun. CancellableRun wraps the result of CreateCompensatedComputation2 in
 * FromContinuations. CompensatedAsync starts the computation with the three Compensated
 * continuations. The Compensation handler classes pair a stored outcome with a second outcome and
 * give both to DispatchOutcomeChecked.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.Reporting
{
  public static partial class DeclarationUsagesReport
  {
    internal sealed partial class ReportOptionsHolder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Calls WriteTrailer synchronously while Invoke runs, before any async is returned, so the
      /// trailer is written when the workflow reaches this step rather than when the returned value
      /// is awaited.
      /// </summary>
      public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        options.WriterSink.WriteTrailer();
        // Zero is the builder's do-nothing async that completes with unit; it only gives this step
        // the async type the surrounding workflow expects.
        return Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
      }
    }

    /// <summary>
    /// A stateless async body that finishes an activation successfully with unit. It captures
    /// nothing, so one shared instance serves every use.
    /// </summary>
    [Serializable]
    internal sealed class SuccessReturner : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal SuccessReturner()
      {
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        // F# represents unit as null, so passing null completes the activation with the unit
        // value.
        return Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>.Success(ctxt, null);
      }

      /// <summary>
      /// Reusing this single instance is harmless because the class has no fields to differ between
      /// uses.
      /// </summary>
      internal static readonly SuccessReturner Instance = new SuccessReturner();
    }

    [Serializable]
    internal sealed partial class WriterHolder : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// The writer captured when the closure is built, stored by reference; the constructor
      /// accepts null without complaint.
      /// </summary>
      public StreamWriter streamWriter;

      [DebuggerNonUserCode]
      internal WriterHolder(StreamWriter streamWriter)
      {
        this.streamWriter = streamWriter;
      }
    }

    /// <summary>
    /// A continuation taking unit, used after a second step has completed normally. It holds the
    /// earlier outcome compResult and the caller's three continuations, so both results still exist
    /// when it fires.
    /// </summary>
    [Serializable]
    internal sealed class CompensationSuccessHandler<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
      /// <summary>
      /// The earlier outcome, held until this handler fires; its three cases line up with TResult,
      /// TError and TCancel.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;
      /// <summary>
      /// The caller's continuations are stored unchanged and only handed on to
      /// DispatchOutcomeChecked. This class never calls them itself.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensationSuccessHandler(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compResult = compResult;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0)
      {
        // Choice1Of3(null) tags the second outcome as a unit success. DispatchOutcomeChecked
        // receives the stored outcome, this one and all three continuations at once.
        DeclarationUsagesReport.DispatchOutcomeChecked<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice1Of3(null), onNext, onError, onCancel);
        // Returns unit; any result is reported only through the continuations passed to the
        // dispatcher.
        return null;
      }
    }

    /// <summary>
    /// Has the same captured state as the success handler but is invoked with an exception.
    /// Wrapping the exception as Choice2Of3 lets the dispatcher receive both the earlier outcome
    /// and this failure.
    /// </summary>
    [Serializable]
    internal sealed class CompensationErrorHandler<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensationErrorHandler(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compResult = compResult;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
      {
        // The exception is passed along as data, not rethrown, so it reaches
        // DispatchOutcomeChecked next to compResult.
        DeclarationUsagesReport.DispatchOutcomeChecked<TResult, TError, TCancel, global::System.Exception, global::System.Exception>(compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.Exception>.NewChoice2Of3(exn), onNext, onError, onCancel);
        return null;
      }
    }

    /// <summary>
    /// The cancellation variant. Its last type argument to DispatchOutcomeChecked is
    /// OperationCanceledException rather than Exception, so the cancellation keeps its own type in
    /// the third case of the choice.
    /// </summary>
    [Serializable]
    internal sealed class CompensationCancelHandler<TResult, TError, TCancel> : Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> where TError : global::System.Exception
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensationCancelHandler(Microsoft.FSharp.Core.FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<TCancel, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compResult = compResult;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
      {
        // Choice3Of3(exn) tags the second outcome as a cancellation. The same stored compResult
        // and continuations go along with it.
        DeclarationUsagesReport.DispatchOutcomeChecked<TResult, TError, TCancel, global::System.Exception, global::System.OperationCanceledException>(compResult, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
        return null;
      }
    }

    /// <summary>
    /// The success continuation given to StartWithContinuations for the main computation. The three
    /// Compensated classes share one shape: each captures the compensation async and the outer
    /// continuations. Whichever one fires wraps the computation's outcome in the matching choice
    /// case and calls RunWithCompensationHandlers, so the compensation is handed over on success,
    /// error and cancellation alike.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedSuccess : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// This class stores the async but does not start it; it only passes it to
      /// RunWithCompensationHandlers.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensatedSuccess(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit x)
      {
        // x is the unit result; Choice1Of3 tags it as success before it is passed on with the
        // compensation.
        DeclarationUsagesReport.RunWithCompensationHandlers<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
        return null;
      }
    }

    /// <summary>
    /// The error continuation for the main computation, with the same captured state as
    /// CompensatedSuccess.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedError : Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensatedError(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(global::System.Exception exn)
      {
        // A failure of the computation is not rethrown here. It travels as Choice2Of3 to the same
        // helper, so the compensation is passed along on this path too.
        DeclarationUsagesReport.RunWithCompensationHandlers<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
        return null;
      }
    }

    /// <summary>
    /// The cancel continuation for the main computation. StartWithContinuations calls it with the
    /// OperationCanceledException when the run is cancelled.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedCancel : Microsoft.FSharp.Core.FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel;

      [DebuggerNonUserCode]
      internal CompensatedCancel(FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError, FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel)
      {
        this.compensation = compensation;
        this.onNext = onNext;
        this.onError = onError;
        this.onCancel = onCancel;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(global::System.OperationCanceledException exn)
      {
        // Cancellation takes the same route as the other outcomes, tagged Choice3Of3.
        DeclarationUsagesReport.RunWithCompensationHandlers<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>(compensation, Microsoft.FSharp.Core.FSharpChoice<Microsoft.FSharp.Core.Unit, global::System.Exception, global::System.OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
        return null;
      }
    }

    /// <summary>
    /// The body given to FSharpAsync.FromContinuations. It receives the outer success, error and
    /// cancel continuations as one tuple and starts the main computation with continuations that
    /// route through the compensation.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedAsync : Microsoft.FSharp.Core.FSharpFunc<Tuple<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>>, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;
      /// <summary>
      /// The token captured from the outer workflow; this instance uses it each time it starts the
      /// computation.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::System.Threading.CancellationToken ct;

      [DebuggerNonUserCode]
      internal CompensatedAsync(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpAsync<Microsoft.FSharp.Core.Unit> compensation, global::System.Threading.CancellationToken ct)
      {
        this.computation = computation;
        this.compensation = compensation;
        this.ct = ct;
      }

      public override Microsoft.FSharp.Core.Unit Invoke(Tuple<FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>, FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit>, FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit>> tupledArg)
      {
        // The tuple order is fixed by FromContinuations: success, then error, then cancellation.
        FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> onNext = tupledArg.Item1;
        FSharpFunc<global::System.Exception, Microsoft.FSharp.Core.Unit> onError = tupledArg.Item2;
        FSharpFunc<global::System.OperationCanceledException, Microsoft.FSharp.Core.Unit> onCancel = tupledArg.Item3;

        // StartWithContinuations runs the computation on the calling thread until its first
        // asynchronous point. Passing ct explicitly ties the run to the outer workflow's token,
        // because a computation started this way otherwise runs under the default cancellation
        // token and would ignore the outer cancel.
        FSharpAsync.StartWithContinuations<Microsoft.FSharp.Core.Unit>(computation, new CompensatedSuccess(compensation, onNext, onError, onCancel), new CompensatedError(compensation, onNext, onError, onCancel), new CompensatedCancel(compensation, onNext, onError, onCancel), Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(ct));
        // Returns unit at once; completion is signalled only through the continuations, possibly
        // later and on another thread.
        return null;
      }
    }

    /// <summary>
    /// The binder that runs once the current token is known. It builds the compensated computation
    /// for that token and wraps it with FromContinuations, so it can be awaited like any other
    /// async.
    /// </summary>
    [Serializable]
    internal sealed class CancellableRun : Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

      [DebuggerNonUserCode]
      internal CancellableRun(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(global::System.Threading.CancellationToken ct)
      {
        // A new FromContinuations async is built for each token, so each run gets continuations
        // bound to its own ct.
        return FSharpAsync.FromContinuations<Microsoft.FSharp.Core.Unit>(DeclarationUsagesReport.CreateCompensatedComputation2(computation, compensation, ct));
      }
    }

    /// <summary>
    /// A low-level async body that performs one bind: it runs computation, feeds its result to
    /// binder, and continues in ctxt with the async that binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindCancellationToken : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder;

      [DebuggerNonUserCode]
      internal BindCancellationToken(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.CancellationToken> computation, FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt)
      {
        // Bind runs the token-reading computation first and then the async made by binder, both
        // within the activation ctxt.
        return AsyncPrimitives.Bind<Microsoft.FSharp.Core.Unit, global::System.Threading.CancellationToken>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// The entry point of the chain, built lazily. Each Invoke creates a fresh async, so nothing
    /// runs or reads a token until that async is started.
    /// </summary>
    [Serializable]
    internal sealed class CompensatedWorkflow : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Microsoft.FSharp.Core.Unit> compensation;

      [DebuggerNonUserCode]
      internal CompensatedWorkflow(FSharpAsync<Microsoft.FSharp.Core.Unit> computation, FSharpAsync<Microsoft.FSharp.Core.Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }

      public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar)
      {
        // FSharpAsync.CancellationToken yields the token of whoever runs the workflow. It must be
        // read before the inner computation starts so the token can be passed down to it.
        FSharpAsync<global::System.Threading.CancellationToken> cancellationToken = FSharpAsync.CancellationToken;
        FSharpFunc<global::System.Threading.CancellationToken, FSharpAsync<Microsoft.FSharp.Core.Unit>> binder = new CancellableRun(computation, compensation);
        // Trace: the outer workflow runs under token T, BindCancellationToken reads T,
        // CancellableRun receives T, and the FromContinuations body starts the computation under
        // T.
        return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new BindCancellationToken(cancellationToken, binder));
      }
    }

    [Serializable]
    internal sealed partial class CsvReportJob : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// The CSV options captured when the job closure is built; the constructor stores them
      /// without any null check.
      /// </summary>
      public CsvOptions options;

      [DebuggerNonUserCode]
      internal CsvReportJob(CsvOptions options)
      {
        this.options = options;
      }
    }
  }
}
