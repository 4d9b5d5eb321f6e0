/*
 * Runs an object-to-source request as a cancellable task built from F# resumable-code steps. It
 * resolves the request's object address against the tool's symbol index, looks up the object,
 * loads its source file, reads the file's text and builds a response. Each step returns the next
 * step as a ResumableCode delegate. An await step either continues at once when its task is
 * already complete, or parks an awaiter and a resumption function in the state machine's
 * ResumptionDynamicInfo; CancellableTaskResumption.MoveNext then registers these with the
 * AsyncTaskMethodBuilder. The whole body runs inside a try-with whose handler rethrows
 * cancellation and turns any other exception into an error result, while resolution and lookup
 * failures become error results directly.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;


namespace Telemetry
{
  internal static partial class ObjectToSourceStateMachines
  {
    /// <summary>
    /// Turns a generator that produces a step from unit into a method with the ResumableCode
    /// delegate shape, so the step is built only when the state machine actually runs it. It has
    /// the same shape as GeneratorInvoker.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class ResumableStepRunner
    {
      /// <summary>
      /// Function from unit to the step to run; it is called again on every Invoke, so whatever it
      /// does to build the step happens at run time, not when this runner is created.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator;

      public ResumableStepRunner(
        FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator)
      {
        this.generator = generator;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Invoke(null) passes F#'s unit value, which is represented as null. The returned step
        // then runs at once against the same state machine, and its flag (true for finished, false
        // for suspended) is passed straight back to the caller.
        return this.generator.Invoke(null).Invoke(ref sm);
      }
    }

    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed partial class CancellableTaskResumption : global::Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>
    {
      /// <summary>
      /// Drives the step chain in dynamic mode. It inherits ResumptionFunc and ResumptionData from
      /// ResumptionDynamicInfo, and the state machine's MoveNext and SetStateMachine are forwarded
      /// to it. This field holds a ResumptionFunc over the same state machine type, while MoveNext
      /// below reads the inherited ResumptionFunc.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> initialResumptionFunc;

      /// <summary>
      /// Runs one resumption and reports the outcome to the AsyncTaskMethodBuilder. If the step
      /// returns true, the result is ready and the task completes. If it leaves an awaiter in
      /// ResumptionData, the step has suspended and the machine is registered to run again. If it
      /// throws, the task ends with that exception. Each await in the chain can add one more call,
      /// made after its awaiter completes.
      /// </summary>
      public override void MoveNext(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Stays null unless the try block throws; it is checked after the block so that
        // SetException is called outside the catch.
        Exception result = null;
        try
        {
          // Cleared before every resumption so that an awaiter left by the previous suspension is
          // not picked up again when this step finishes, or suspends without storing a new one.
          sm.ResumptionDynamicInfo.ResumptionData = null;
          // The inherited ResumptionFunc is the step to run now. At first it is the chain's entry;
          // after a suspension it is whichever continuation an await starter stored before
          // returning false.
          if (this.ResumptionFunc.Invoke(ref sm))
          {
            // sm.Data.Result was written just before by one of the setter steps
            // (SymbolErrorSetter, AlObjectMissingSetter, ConvertedResultSetter or
            // FinalResultSetter), so the task completes with whatever that step stored.
            sm.Data.MethodBuilder.SetResult(sm.Data.Result);
            return;
          }
          object resumptionData = sm.ResumptionDynamicInfo.ResumptionData;
          // A suspending await starter stores its TaskAwaiter here as a boxed value.
          // TaskAwaiter<T> implements ICriticalNotifyCompletion, so this match picks it up.
          if (resumptionData is ICriticalNotifyCompletion awaiter)
          {
            ICriticalNotifyCompletion await = awaiter;
            // Registers this state machine to be moved forward when the awaiter completes. The
            // builder then calls MoveNext again, which runs the stored ResumptionFunc; that
            // function reads the awaiter's result and continues the chain.
            sm.Data.MethodBuilder.AwaitOnCompleted<ICriticalNotifyCompletion, global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>>(ref await, ref sm);
            return;
          }
        }
        catch (Exception ex)
        {
          // A RuntimeWrappedException is unwrapped so that the builder receives the inner thrown
          // object rather than the wrapper; any other exception is kept as it is.
          object obj = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException wrappedException ? wrappedException.WrappedException : (object) ex;
          result = (Exception) obj;
        }
        Exception exception = result;
        // A null here means the try block did not throw, so there is nothing to report to the
        // builder.
        if (exception == null)
          return;
        // Ends the builder's task with the exception. For an OperationCanceledException,
        // AsyncTaskMethodBuilder marks the task canceled rather than faulted. This is how
        // cancellation rethrown by ExceptionToResultHandler, or raised by
        // ThrowIfCancellationRequested, reaches the caller.
        sm.Data.MethodBuilder.SetException(exception);
      }

      public override void SetStateMachine(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm,
        global::System.Runtime.CompilerServices.IAsyncStateMachine state)
      {
        // Passes the boxed state machine on to the builder, which needs that instance in order to
        // resume the same machine after an await.
        sm.Data.MethodBuilder.SetStateMachine(state);
      }
    }

    /// <summary>
    /// Same shape as ResumableStepRunner. It wraps a generator that produces a step from unit, so
    /// creating the TryWithStep does not yet build ResolveSymbolStep's work. That work is built and
    /// run only when TryWithDynamic invokes the body inside its exception handling.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class GeneratorInvoker
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator;

      public GeneratorInvoker(
        FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> generator)
      {
        this.generator = generator;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Calls the generator with unit (null) and runs the returned step at once. With
        // ResolveSymbolStep as the generator, an exception from symbol resolution, object lookup
        // or starting the source load is thrown here, inside TryWithDynamic's protection.
        return this.generator.Invoke(null).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Catch handler for the whole request: it decides whether an exception escapes the task or
    /// becomes an error result. It keeps no state, so the single shared Instance serves every
    /// request.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class ExceptionToResultHandler : 
      FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ExceptionToResultHandler()
      {
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(Exception ex)
      {
        // Cancellation is not turned into a result. Ex.isCancel decides what counts as
        // cancellation, and such exceptions are rethrown so that the task ends canceled rather
        // than completing with an error response.
        if (global::Vallavan.Basis.Ex.isCancel(ex))
        {
          // ExceptionDispatchInfo rethrows the exception with its original stack trace kept,
          // instead of starting a new trace at this line.
          global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
          // Throw never returns, so this null is never handed back; it only satisfies the method's
          // return type.
          return null;
        }
        // Any other exception is mapped by McpErrorModule.ofException into an error result for the
        // response type. The returned step stores that result, so the caller sees a normal
        // completion that carries the error.
        return new ObjectToSourceStateMachines.FinalResultSetter(global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.ofException<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(ex)).Invoke;
      }

      /// <summary>
      /// Shared instance passed to every TryWithStep that ObjectToSourceBody builds.
      /// </summary>
      internal static readonly ObjectToSourceStateMachines.ExceptionToResultHandler Instance = new ObjectToSourceStateMachines.ExceptionToResultHandler();
    }

    /// <summary>
    /// Pairs a protected step with its exception handler and runs both through
    /// ResumableCode.TryWithDynamic, the try-with form that works with state machines driven
    /// through ResumptionDynamicInfo.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class TryWithStep
    {
      /// <summary>
      /// The protected body; here it is the GeneratorInvoker that builds and runs
      /// ResolveSymbolStep.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> computation;
      /// <summary>
      /// Maps a caught exception to the step that runs in place of the body; here it is
      /// ExceptionToResultHandler.Instance.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> catchHandler;

      public TryWithStep(
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> computation,
        FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> catchHandler)
      {
        this.computation = computation;
        this.catchHandler = catchHandler;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // TryWithDynamic runs the body inside a try. If the body suspends, the stored resumption
        // function is wrapped in the same handling. Failures raised after an await, such as
        // GetResult rethrowing a failed load, therefore also reach catchHandler.
        return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>(ref sm, this.computation, this.catchHandler);
      }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed partial class ObjectToSourceBody : 
      FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>
    {
      /// <summary>
      /// Entry point of the request's task body. These two fields capture the tool instance, whose
      /// symbols index the later steps use, and the incoming request, and both are passed to each
      /// step built below.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;

      /// <summary>
      /// Builds the outer step without running it: a TryWithStep around a GeneratorInvoker of
      /// ResolveSymbolStep. Resolution, lookup, source loading, text reading and response building
      /// therefore all run under ExceptionToResultHandler.
      /// </summary>
      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(
        Unit unitVar)
      {
        return new ObjectToSourceStateMachines.TryWithStep(new ObjectToSourceStateMachines.GeneratorInvoker(new ObjectToSourceStateMachines.ResolveSymbolStep(this.@this, this.request)).Invoke, ObjectToSourceStateMachines.ExceptionToResultHandler.Instance).Invoke;
      }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed partial class ResolveSymbolStep : 
      FSharpFunc<Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>
    {
      /// <summary>
      /// Same tool and request as ObjectToSourceBody, handed to this first working step.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;

      /// <summary>
      /// Runs the first stage of the request and returns one of three steps: an error result from
      /// address resolution, an AlObjectNotFound result, or an await on the object's source file
      /// that continues into SourceFileContinuation. The first two finish in the same call with no
      /// await.
      /// </summary>
      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(
        Unit unitVar)
      {
        // resolveSymbol checks request.objectAddress against the tool's symbol index. Ok carries
        // an integer that is used below as the key for both the object lookup and the source load.
        // Error carries an McpError together with an optional hint string.
        FSharpResult<int, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, FSharpOption<string>>> result = global::Vallavan.Services.ModelContextProtocol.Tools.McpObjectAddress.resolveSymbol(this.request.objectAddress, this.@this.symbols);
        if (result.IsError)
        {
          Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, FSharpOption<string>> errorValue1 = result.ErrorValue;
          global::Vallavan.Services.ModelContextProtocol.Data.McpError error = errorValue1.Item1;
          FSharpOption<string> hint = errorValue1.Item2;
          // failureWithOpt builds the error result from the hint and the error. The returned step
          // stores that result and reports completion at once.
          return new ObjectToSourceStateMachines.SymbolErrorSetter(global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWithOpt<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(hint, error)).Invoke;
        }
        // For example, if resolveSymbol returns Ok 12, the value 12 is passed unchanged to
        // TryAlObject and then to LoadObjectSourceAsync.
        int resultValue = result.ResultValue;
        FSharpOption<Tuple<global::Vallavan.Workspace.CompilationUnitInfo, global::Vallavan.Workspace.AlObjectInfo>> fsharpOption1 = this.@this.symbols.TryAlObject(resultValue);
        // F# represents None as null, so a null option means the index returned nothing for this
        // key.
        if (fsharpOption1 == null)
        {
          // The missing-object case becomes a failure result carrying McpError.AlObjectNotFound,
          // and the request finishes without loading any source.
          global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> notFound = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failure<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>(global::Vallavan.Services.ModelContextProtocol.Data.McpError.AlObjectNotFound);
          return new ObjectToSourceStateMachines.AlObjectMissingSetter(notFound).Invoke;
        }
        FSharpOption<Tuple<global::Vallavan.Workspace.CompilationUnitInfo, global::Vallavan.Workspace.AlObjectInfo>> fsharpOption3 = fsharpOption1;
        Tuple<global::Vallavan.Workspace.CompilationUnitInfo, global::Vallavan.Workspace.AlObjectInfo> tuple = fsharpOption3.Value;
        // Only the compilation unit is kept for the response; the AlObjectInfo half of the pair is
        // not used further in this chain.
        global::Vallavan.Workspace.CompilationUnitInfo item1 = tuple.Item1;
        // LoadObjectSourceAsync returns an F# Async, which does not run until started. Wrapping it
        // in SourceFileAwaiterFactory delays the start until SourceFileAwaitStarter supplies the
        // task's cancellation token.
        FSharpFunc<System.Threading.CancellationToken, TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> getAwaiter = new ObjectToSourceStateMachines.SourceFileAwaiterFactory(global::Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.LoadObjectSourceAsync(this.@this.symbols, resultValue));
        // The continuation carries the tool, the request and the compilation unit forward, so they
        // are still available when the source file info arrives.
        FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation = new ObjectToSourceStateMachines.SourceFileContinuation(this.@this, this.request, item1);
        // The starter checks for cancellation, starts the load, and then either continues at once
        // or suspends the task.
        return new ObjectToSourceStateMachines.SourceFileAwaitStarter(getAwaiter, continuation).Invoke;
      }
    }

    /// <summary>
    /// Final step for a failed address resolution; it holds the error result prepared by
    /// ResolveSymbolStep.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class SymbolErrorSetter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;

      public SymbolErrorSetter(
        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value)
      {
        this.value = value;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Writing sm.Data.Result and then returning true tells MoveNext that the task is done, and
        // MoveNext passes this value to SetResult.
        sm.Data.Result = this.value;
        return true;
      }
    }

    /// <summary>
    /// Final step for an address that resolved but has no object in the index. It works in the same
    /// way as SymbolErrorSetter.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class AlObjectMissingSetter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;

      public AlObjectMissingSetter(
        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value)
      {
        this.value = value;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        sm.Data.Result = this.value;
        return true;
      }
    }

    /// <summary>
    /// Turns the stored F# Async for the source file into a TaskAwaiter once a cancellation token
    /// is known.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class SourceFileAwaiterFactory : FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<global::Vallavan.Workspace.SourceFileInfo> asyncComputation;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal SourceFileAwaiterFactory(
        FSharpAsync<global::Vallavan.Workspace.SourceFileInfo> asyncComputation)
      {
        this.asyncComputation = asyncComputation;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo> Invoke(
        global::System.Threading.CancellationToken ct)
      {
        // StartImmediateAsTask begins the Async on the current thread and passes ct to it, so the
        // load observes the same token as the state machine. GetAwaiter gives the starter
        // something to test with IsCompleted and to suspend on.
        return global::Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<global::Vallavan.Workspace.SourceFileInfo>(this.asyncComputation, FSharpOption<global::System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
      }
    }

    /// <summary>
    /// Final step on the success path; it holds the result built from the object's source text.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class ConvertedResultSetter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;

      public ConvertedResultSetter(
        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value)
      {
        this.value = value;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        sm.Data.Result = this.value;
        return true;
      }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed partial class ConvertSourceStep : 
      FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>
    {
      /// <summary>
      /// Everything responseFor needs apart from the text: the tool, the request, the object's
      /// compilation unit and the loaded source file info.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
      public global::Vallavan.Workspace.CompilationUnitInfo compilationUnit;
      public global::Vallavan.Workspace.SourceFileInfo sourceInfo;

      /// <summary>
      /// Receives the text read from the source file, builds the final result from it, and returns
      /// a step that stores that result.
      /// </summary>
      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(
        string v)
      {
        // responseFor may itself return an error result, and whatever it returns is stored as it
        // is. An exception thrown inside responseFor is caught by ExceptionToResultHandler
        // instead.
        return new ObjectToSourceStateMachines.ConvertedResultSetter(global::Analysis.ObjectToSourceResponseBuilder.responseFor(this.@this, this.request, this.compilationUnit, this.sourceInfo, v)).Invoke;
      }
    }

    /// <summary>
    /// Resumption step for the text read: it takes the finished awaiter's value and runs the next
    /// step with it.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class StringAwaitContinuation
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
      /// <summary>
      /// Held in an FSharpRef so that this continuation and StringAwaitStarter refer to one
      /// TaskAwaiter. The struct is not copied into separate fields.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<TaskAwaiter<string>> awaiter;

      public StringAwaitContinuation(
        FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation,
        FSharpRef<TaskAwaiter<string>> awaiter)
      {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Runs only after IsCompleted was true, or after the builder resumed the machine on
        // completion. GetResult rethrows the read's exception or cancellation, which then goes to
        // the enclosing try-with.
        string result = this.awaiter.contents.GetResult();
        // Runs ConvertSourceStep with the text and returns its flag, which is true once
        // ConvertedResultSetter has stored the result.
        return this.continuation.Invoke(result).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Await step for the source text. It follows the same order as SourceFileAwaitStarter but
    /// works on a string.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class StringAwaitStarter
    {
      /// <summary>
      /// Starts the read once given the token; here it is a StringAwaiterFactory around
      /// ReadTextAsync.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<string>> getAwaiter;
      /// <summary>
      /// Next step to run with the text; here it is ConvertSourceStep.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;

      public StringAwaitStarter(
        FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<string>> getAwaiter,
        FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation)
      {
        this.getAwaiter = getAwaiter;
        this.continuation = continuation;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        ref global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> local1 = ref sm.Data;
        // A request that is already cancelled stops here, before any read is started. The
        // OperationCanceledException passes through ExceptionToResultHandler unchanged.
        local1.CancellationToken.ThrowIfCancellationRequested();
        // The read starts now with the task's own token, so cancelling the task also reaches the
        // read.
        FSharpRef<TaskAwaiter<string>> awaiter2 = new FSharpRef<TaskAwaiter<string>>(this.getAwaiter.Invoke(sm.Data.CancellationToken));
        // The continuation is built before the completion test, so the immediate path and the
        // suspended path run the same code.
        global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> resumptionFunc = new global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>(new ObjectToSourceStateMachines.StringAwaitContinuation(this.continuation, awaiter2).Invoke);
        // Fast path: if the read has already finished, continue at once without going back to the
        // builder, so no suspension happens.
        if (awaiter2.contents.IsCompleted)
          return resumptionFunc.Invoke(ref sm);
        // Suspension: MoveNext finds this boxed awaiter in ResumptionData and registers the
        // machine on it.
        sm.ResumptionDynamicInfo.ResumptionData = awaiter2.contents;
        // The next MoveNext runs this function, which reads the text and continues into
        // ConvertSourceStep.
        sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
        // false tells the caller that the step has suspended and no result has been set yet.
        return false;
      }
    }

    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed partial class SourceFileContinuation : 
      FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>
    {
      /// <summary>
      /// Values carried from ResolveSymbolStep; the source file info is added when Invoke receives
      /// it.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceTool @this;
      public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Request request;
      public global::Vallavan.Workspace.CompilationUnitInfo compilationUnit;

      /// <summary>
      /// Runs once the source file info is available and sets up the next await, which reads that
      /// file's text.
      /// </summary>
      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>> Invoke(
        global::Vallavan.Workspace.SourceFileInfo sourceInfo)
      {
        // ReadTextAsync gives an F# Async, which StringAwaiterFactory starts only later, under the
        // task's cancellation token.
        FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<string>> getAwaiter = new ObjectToSourceStateMachines.StringAwaiterFactory(sourceInfo.Source.ReadTextAsync());
        // sourceInfo is captured again here because responseFor needs both the file info and its
        // text.
        FSharpFunc<string, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation = new ObjectToSourceStateMachines.ConvertSourceStep(this.@this, this.request, this.compilationUnit, sourceInfo);
        // The returned starter either continues into ConvertSourceStep in the same call or
        // suspends the task until the read completes.
        return new ObjectToSourceStateMachines.StringAwaitStarter(getAwaiter, continuation).Invoke;
      }
    }

    /// <summary>
    /// Resumption step for the source-file load: it reads the awaiter's result and runs
    /// SourceFileContinuation with it.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class SourceFileAwaitContinuation
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;
      /// <summary>
      /// Shared through an FSharpRef with SourceFileAwaitStarter, which created the awaiter, so
      /// both refer to the same one.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpRef<TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> awaiter;

      public SourceFileAwaitContinuation(
        FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation,
        FSharpRef<TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> awaiter)
      {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Rethrows any failure of LoadObjectSourceAsync, including cancellation, into the
        // surrounding try-with.
        global::Vallavan.Workspace.SourceFileInfo result = this.awaiter.contents.GetResult();
        // Its flag is that of the whole rest of the chain: true only if the text read and response
        // building also finished in this call.
        return this.continuation.Invoke(result).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Await step for loading the object's source file. The order in Invoke matters: check for
    /// cancellation, start the load, build the continuation, and then either run it now or store
    /// the awaiter and continuation for MoveNext.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class SourceFileAwaitStarter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> getAwaiter;
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation;

      public SourceFileAwaitStarter(
        FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> getAwaiter,
        FSharpFunc<global::Vallavan.Workspace.SourceFileInfo, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> continuation)
      {
        this.getAwaiter = getAwaiter;
        this.continuation = continuation;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        ref global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>> local1 = ref sm.Data;
        // If cancellation was requested before this point, the request stops without starting the
        // load.
        local1.CancellationToken.ThrowIfCancellationRequested();
        // The awaiter goes into an FSharpRef so that the continuation built next reads the very
        // awaiter started here.
        FSharpRef<TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>> awaiter2 = new FSharpRef<TaskAwaiter<global::Vallavan.Workspace.SourceFileInfo>>(this.getAwaiter.Invoke(sm.Data.CancellationToken));
        global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> resumptionFunc = new global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>>(new ObjectToSourceStateMachines.SourceFileAwaitContinuation(this.continuation, awaiter2).Invoke);
        // For example, if the load completes at once, IsCompleted is true and the continuation
        // runs in this call. The chain may then go on into the text read within the same MoveNext.
        if (awaiter2.contents.IsCompleted)
          return resumptionFunc.Invoke(ref sm);
        // Both assignments are needed to suspend. MoveNext registers the machine on
        // ResumptionData, and on completion it runs ResumptionFunc, which holds the same FSharpRef
        // as this awaiter.
        sm.ResumptionDynamicInfo.ResumptionData = awaiter2.contents;
        sm.ResumptionDynamicInfo.ResumptionFunc = resumptionFunc;
        // false means suspended; MoveNext will see the awaiter stored above.
        return false;
      }
    }

    /// <summary>
    /// Like SourceFileAwaiterFactory, but for the text read: it starts the stored F# Async once a
    /// token is known.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class StringAwaiterFactory : FSharpFunc<global::System.Threading.CancellationToken, TaskAwaiter<string>>
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<string> asyncComputation;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal StringAwaiterFactory(FSharpAsync<string> asyncComputation)
      {
        this.asyncComputation = asyncComputation;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override TaskAwaiter<string> Invoke(
        global::System.Threading.CancellationToken ct)
      {
        // Starts the read on the current thread under ct and returns the awaiter that
        // StringAwaitStarter tests and, if needed, suspends on.
        return global::Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<string>(this.asyncComputation, FSharpOption<global::System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
      }
    }

    /// <summary>
    /// Function value that renders a QualifiedName with ToAlString. It keeps no state, so the
    /// shared Instance can be reused.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class QualifiedNameFormatter : FSharpFunc<global::Vallavan.Syntax.QualifiedName, string>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal QualifiedNameFormatter()
      {
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override string Invoke(
        global::Vallavan.Syntax.QualifiedName qualifiedName)
      {
        // The null argument is F#'s None for the optional char parameter, so ToAlString runs with
        // no char supplied.
        return qualifiedName.ToAlString((FSharpOption<char>) null);
      }

      internal static readonly ObjectToSourceStateMachines.QualifiedNameFormatter Instance = new ObjectToSourceStateMachines.QualifiedNameFormatter();
    }

    /// <summary>
    /// Returns its optional string argument unchanged, None included; one shared Instance serves
    /// every caller.
    /// </summary>
    [Serializable]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class OptionalStringIdentity : 
      FSharpFunc<FSharpOption<string>, FSharpOption<string>>
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal OptionalStringIdentity()
      {
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      public override FSharpOption<string> Invoke(
        FSharpOption<string> x)
      {
        return x;
      }

      internal static readonly ObjectToSourceStateMachines.OptionalStringIdentity Instance = new ObjectToSourceStateMachines.OptionalStringIdentity();
    }

    /// <summary>
    /// Final step used by ExceptionToResultHandler: it stores the error result made from a caught
    /// exception, so the task completes normally rather than faulting.
    /// </summary>
    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    internal sealed class FinalResultSetter
    {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value;

      public FinalResultSetter(
        global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response> value)
      {
        this.value = value;
      }

      [global::System.Runtime.CompilerServices.CompilerGenerated]
      internal bool Invoke(
        ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectToSourceMcpData.Response>>>> sm)
      {
        // Overwrites any earlier value in sm.Data.Result, and returning true makes MoveNext call
        // SetResult with it.
        sm.Data.Result = this.value;
        return true;
      }
    }
  }
}
