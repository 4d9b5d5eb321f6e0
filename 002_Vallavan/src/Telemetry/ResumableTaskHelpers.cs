/*
 * Builds the cancellable task that turns a GetModuleGraphTool request into an
 * McpData.Result<RdfOutput>, out of small closure objects that all target one IcedTasks
 * state-machine data type. When ModuleGraphRunner is invoked, it wraps GetModuleGraphRdfBody in a
 * ResumableInvoker and pairs it with CancelOrFailureHandler inside a TryWithComputation.
 * Exceptions from the body become failure results, unless Ex.isCancel accepts them, in which case
 * they are rethrown. ResumableStateMachineInfo drives the machine one step per MoveNext: it
 * completes the method builder when a step finishes, registers the awaiter when a step suspends,
 * and reports escaped exceptions through the builder. The ResumableStateMachine is passed by ref
 * through these pieces, so its Data, holding the builder and the result, is the state they share.
 */
using System;
using System.Numerics;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;
using IcedTasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using ModelContextProtocol.Server;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.License;
using Vallavan.Semantics;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Telemetry
{
  internal static partial class ResumableTaskHelpers
  {
    [global::System.Serializable]
    internal sealed partial class LabelTextAppender : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, global::System.Int32, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// The StringBuilder handed to the constructor is stored by reference, not copied, so text
      /// written through this closure lands in the caller's own builder.
      /// </summary>
      public global::System.Text.StringBuilder TextBuffer;
      /// <summary>
      /// The closure takes a ToolLabel and an int and yields resumable code with a unit result; the
      /// captured buffer is its only state.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal LabelTextAppender(global::System.Text.StringBuilder sb)
      {
        this.TextBuffer = sb;
      }
    }

    [global::System.Serializable]
    internal sealed partial class JsonLdBuilderClosure : global::Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, global::System.Int32, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>>
    {
      /// <summary>
      /// Captured ModuleGraphJsonLdBuilder, held by reference; this closure has the same
      /// two-argument ToolLabel and int shape as LabelTextAppender.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal JsonLdBuilderClosure(global::Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder builder)
      {
        this.builder = builder;
      }
    }

    /// <summary>
    /// Adapts a unit-taking generator of ResumableCode into a method that can run against a state
    /// machine passed by ref.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ResumableGenerator
    {
      /// <summary>
      /// Function that produces the resumable code when given unit; it is stored as it was
      /// received.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;
      public ResumableGenerator(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator)
      {
        this.generator = generator;
      }
      /// <summary>
      /// Returns true when the produced code ran to completion and false when it suspended to
      /// await, which is the contract ResumableCode follows.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
      {
        // The generator is asked for its code on every call, not once at construction, so the code
        // is obtained only when the state machine runs this step; null is how the F# unit value is
        // passed.
        return generator.Invoke((global::Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
      }
    }

    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed partial class ResumableStateMachineInfo : global::Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>
    {
      /// <summary>
      /// Resumption function field typed on the same state-machine data; MoveNext below runs the
      /// inherited ResumptionFunc property.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> initialResumptionFunc;
      /// <summary>
      /// Runs one step of the state machine. On completion it hands the result to the method
      /// builder. On suspension it registers the awaiter the step left behind, so the builder calls
      /// MoveNext again when that await finishes. Any exception, including one thrown by SetResult
      /// or AwaitOnCompleted, is passed to the builder and not allowed to escape.
      /// </summary>
      public override void MoveNext(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
      {
        // The failure is captured inside the catch and reported after the try block, so
        // SetException is called only once the try/catch has fully unwound, and only when
        // something was actually caught.
        global::System.Exception failure = null;
        try
        {
          // Clears the slot before the step so that an awaiter left there by an earlier step
          // cannot be read back and registered a second time if this step suspends without storing
          // a new one.
          sm.ResumptionDynamicInfo.ResumptionData = (object)null;
          // A true return means the step reached the end of the code and sm.Data.Result holds the
          // final value.
          if (ResumptionFunc.Invoke(ref sm))
          {
            // Completes the task that callers are awaiting, using the result the step stored in
            // the shared data.
            sm.Data.MethodBuilder.SetResult(sm.Data.Result);
          }
          else
          {
            // On suspension the step is expected to leave its awaiter in ResumptionData; anything
            // that is not an ICriticalNotifyCompletion is ignored.
            global::System.Runtime.CompilerServices.ICriticalNotifyCompletion awaiter = sm.ResumptionDynamicInfo.ResumptionData as global::System.Runtime.CompilerServices.ICriticalNotifyCompletion;
            // If no awaiter was left, this MoveNext neither completes the task nor schedules
            // another step.
            if (awaiter != null)
            {
              // The state machine is passed by ref so the builder resumes the same instance,
              // keeping its data and resumption point.
              sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
            }
          }
        }
        catch (global::System.Exception e)
        {
          // A RuntimeWrappedException is replaced by its wrapped exception, so the task faults
          // with the inner error and not the wrapper; any other exception is used as it is.
          failure = e is global::System.Runtime.CompilerServices.RuntimeWrappedException ? (global::System.Exception)((global::System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : e;
        }
        if (!object.ReferenceEquals((object)failure, (object)null))
        {
          // Faults the task with the captured exception, so an awaiting caller sees it rethrown.
          sm.Data.MethodBuilder.SetException(failure);
        }
      }
      /// <summary>
      /// Forwards the boxed state machine to the method builder, which keeps it so later MoveNext
      /// calls reach the same machine.
      /// </summary>
      public override void SetStateMachine(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm, global::System.Runtime.CompilerServices.IAsyncStateMachine state)
      {
        sm.Data.MethodBuilder.SetStateMachine(state);
      }
    }

    /// <summary>
    /// Same shape as ResumableGenerator. ModuleGraphRunner uses it to turn GetModuleGraphRdfBody
    /// into the protected code of its try/with.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class ResumableInvoker
    {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;
      public ResumableInvoker(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator)
      {
        this.generator = generator;
      }
      /// <summary>
      /// Returns true if the body finished and false if it suspended. The body is only built when
      /// this runs.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
      {
        return generator.Invoke((global::Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Catch handler for the module-graph task. It splits exceptions into those rethrown as they
    /// are and those turned into an McpData failure result, so a tool error can reach the caller as
    /// data and not as a faulted task.
    /// </summary>
    [global::System.Serializable]
    internal sealed class CancelOrFailureHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
    {
      /// <summary>
      /// The handler captures no state, so one shared instance serves every try/with that uses it.
      /// </summary>
      internal static readonly global::Telemetry.ResumableTaskHelpers.CancelOrFailureHandler Default = new global::Telemetry.ResumableTaskHelpers.CancelOrFailureHandler();
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal CancelOrFailureHandler()
      {
      }
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(global::System.Exception ex)
      {
        // Exceptions that Ex.isCancel accepts keep propagating, so they still fault or cancel the
        // task and do not become a failure result.
        if (global::Vallavan.Basis.Ex.isCancel(ex))
        {
          // ExceptionDispatchInfo rethrows the same exception object with its original stack trace
          // kept, and does not start a new trace at this point.
          global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
          // Throw never returns normally; this return exists only to satisfy the method's return
          // type.
          return null;
        }
        else
        {
          // Any other exception becomes a Result<RdfOutput> failure. The text comes from
          // McpErrorModule.detailOf applied to the exception, and the code is
          // McpError.UnknownError, whatever the exception's type.
          global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput> failure = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWith<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>(global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.detailOf(ex), global::Vallavan.Services.ModelContextProtocol.Data.McpError.UnknownError);
          // The failure value is wrapped in resumable code, so the try/with finishes with it as
          // the task's result and not with a thrown exception.
          return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new global::Telemetry.ResumableTaskHelpers.ReturnResultCode(failure).Invoke);
        }
      }
    }

    /// <summary>
    /// Pairs a protected computation with a handler and runs both through FSharp.Core's dynamic
    /// try/with for resumable code.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    internal sealed class TryWithComputation
    {
      /// <summary>
      /// Code that runs inside the try; it may suspend and resume several times before finishing.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> computation;
      /// <summary>
      /// Called with the caught exception to produce the resumable code whose result replaces the
      /// failed computation's.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> catchHandler;
      public TryWithComputation(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> catchHandler)
      {
        this.computation = computation;
        this.catchHandler = catchHandler;
      }
      /// <summary>
      /// Returns true when either the computation or the handler's code has finished, and false
      /// while one of them is suspended on an await.
      /// </summary>
      internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
      {
        // TryWithDynamic keeps track, across suspensions, of whether execution is still inside the
        // try, so that an exception raised after a resume still reaches catchHandler.
        return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, computation, catchHandler);
      }
    }

    /// <summary>
    /// Entry closure for a module-graph request. When invoked, it builds the whole protected
    /// pipeline for one Tool and request pair.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ModuleGraphRunner : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
    {
      /// <summary>
      /// Tool and request are captured when the closure is created and passed on unchanged to the
      /// body each time Invoke runs.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphTool Tool;
      public global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphMcpData.Request request;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ModuleGraphRunner(global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphMcpData.Request request)
      {
        this.Tool = tool;
        this.request = request;
      }

      /// <summary>
      /// Only assembles resumable code and returns it; nothing runs against the state machine until
      /// that code is invoked.
      /// </summary>
      public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
      {
        global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> protectedCode;
        // The body closure gets the same tool and request this runner captured.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> body = new global::Telemetry.ResumableTaskHelpers.GetModuleGraphRdfBody(Tool, request);
        // Wrapping the body in ResumableInvoker delays its construction until the try/with
        // actually runs the protected code.
        protectedCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new global::Telemetry.ResumableTaskHelpers.ResumableInvoker(body).Invoke);
        // The shared handler is used, so failures from this tool's body are turned into
        // McpError.UnknownError results.
        global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> handler = global::Telemetry.ResumableTaskHelpers.CancelOrFailureHandler.Default;
        // The returned code runs the body under the try/with, so the task's result is either the
        // body's own result or the failure result the handler builds.
        return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new global::Telemetry.ResumableTaskHelpers.TryWithComputation(protectedCode, handler).Invoke);
      }
    }

    [global::System.Serializable]
    internal sealed partial class GetModuleGraphRdfBody : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>
    {
      /// <summary>
      /// Tool instance and request captured for producing the module-graph result;
      /// ModuleGraphRunner sets both.
      /// </summary>
      public global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphTool Tool;
      public global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphMcpData.Request request;
      /// <summary>
      /// Stores references only and does no work; the body runs when the closure is invoked with
      /// unit.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal GetModuleGraphRdfBody(global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.GetModuleGraphMcpData.Request request)
      {
        this.Tool = tool;
        this.request = request;
      }
    }
  }
}
