/*
 * Runs the object-dependency lookup as a cancellable task made of resumable-code steps.
 * FindDependenciesBody places FindDependenciesStep inside a try/with whose handler is
 * ErrorHandler, and DynamicResumption drives the state machine, completing its method builder with
 * sm.Data.Result or with an exception. FindDependenciesStep resolves the requested object address,
 * reads either outgoing usings or incoming usages from the object graph, narrows them by
 * dependency kind, then sorts, pages and optionally enriches them with withPrismPath. Each step
 * that stores a result stores a Result in sm.Data.Result and returns true, so that code finishes
 * without suspending. An unresolved address keeps its own error code, any other exception becomes
 * UnknownError, and exceptions that Ex.isCancel recognises are rethrown. The mapper, selector and
 * converter types are function objects handed to the F# list and sequence functions along the way.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Telemetry;

static internal class FindObjectDependenciesTasks
{
    /// <summary>
    /// Adapts a function from unit to ResumableCode into a method that runs against a state
    /// machine. Each Invoke calls the function afresh to obtain the code and then runs that code on
    /// the caller's sm. It has the same shape as GeneratorRunner below.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GeneratorStepper
    {
        /// <summary>
        /// Function that yields the code to run. It is called once per Invoke, so the code it
        /// builds is not cached between calls. The attribute hides the field from the debugger's
        /// variable views.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> generator;
        public GeneratorStepper(
          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> generator)
        {
            this.generator = generator;
        }
        
        /// <summary>
        /// Passes null as the unit argument, since F# represents the unit value as null. The
        /// returned code then runs on sm by reference, so anything it writes into sm.Data stays
        /// visible to the caller. The bool is that code's own answer: true when it has finished,
        /// and false when it has suspended and left an awaiter behind.
        /// </summary>
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            return this.generator.Invoke(null).Invoke(ref sm);
        }
    }
    
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed partial class DynamicResumption : global::Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>>
    {
        /// <summary>
        /// Drives the state machine when it is executed through dynamic resumption. Each MoveNext
        /// reruns the current resumption function and turns its outcome into method-builder calls.
        /// This field keeps the function given at construction, which the base class also receives.
        /// MoveNext reads the current one through the base ResumptionFunc property rather than
        /// through this field.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> initialResumptionFunc;
        public DynamicResumption(global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> initialResumptionFunc) : base(initialResumptionFunc)
        {
            this.initialResumptionFunc = initialResumptionFunc;
        }
        /// <summary>
        /// Performs one step of the state machine. When ResumptionFunc returns true the builder
        /// receives sm.Data.Result. When it returns false, the awaiter that the code left in
        /// ResumptionData is registered so the builder calls MoveNext again once that awaiter
        /// completes. An exception never escapes this method; it is handed to SetException, so
        /// callers see it on the task instead.
        /// </summary>
        public override void MoveNext(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // Holds an exception caught in the try block so that SetException can be called after
            // the try/catch, outside the handler.
            Exception __caughtException = null;
            try
            {
                // Cleared before each run. Only an awaiter stored during this run is considered
                // afterwards, so one left over from an earlier suspension cannot be registered a
                // second time.
                sm.ResumptionDynamicInfo.ResumptionData = null;
                // By the ResumableCode convention, true means the code ran to the end and
                // sm.Data.Result already holds the value to publish.
                if (this.ResumptionFunc.Invoke(ref sm))
                    sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                else
                {
                    // A suspended step leaves its awaiter in ResumptionData.
                    object resumptionData = sm.ResumptionDynamicInfo.ResumptionData;
                    ICriticalNotifyCompletion notifyCompletion;
                    // Only an ICriticalNotifyCompletion reaches AwaitOnCompleted. Any other value,
                    // including null, leaves MoveNext returning without scheduling a continuation.
                    if ((notifyCompletion = resumptionData as ICriticalNotifyCompletion) != null)
                        sm.Data.MethodBuilder.AwaitOnCompleted<ICriticalNotifyCompletion, global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>>>(ref notifyCompletion, ref sm);
                }
            }
            catch (Exception ex)
            {
                // A thrown object that is not an Exception arrives wrapped in
                // RuntimeWrappedException. WrappedException is taken so that the task fails with
                // what was thrown rather than with the wrapper.
                object obj2 = ex is global::System.Runtime.CompilerServices.RuntimeWrappedException ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
                Exception __exn = (Exception) obj2;
                __caughtException = __exn;
            }
            // Null here means the run either completed or suspended normally, and the builder has
            // already been told. Only a caught exception reaches SetException.
            Exception source = __caughtException;
            if (source == null)
                return;
            sm.Data.MethodBuilder.SetException(source);
        }
        
        /// <summary>
        /// Forwards the boxed state machine to the method builder, which keeps it in order to call
        /// MoveNext on it later.
        /// </summary>
        public override void SetStateMachine(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm, global::System.Runtime.CompilerServices.IAsyncStateMachine state)
        {
            sm.Data.MethodBuilder.SetStateMachine(state);
        }
    }
    
    /// <summary>
    /// Same adapter as GeneratorStepper. FindDependenciesBody uses it to turn the
    /// FindDependenciesStep function into the computation that the try/with protects.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class GeneratorRunner
    {
        /// <summary>
        /// Function that builds the protected code; in this file it is always a
        /// FindDependenciesStep.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> generator;
        public GeneratorRunner(
          global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> generator)
        {
            this.generator = generator;
        }
        
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // Because the code is built here, FindDependenciesStep's work runs only when the state
            // machine executes this step. That work covers symbol resolution, the graph query,
            // sorting and paging. Since it runs inside TryWithDynamic, any exception it throws
            // reaches ErrorHandler.
            return this.generator.Invoke(null).Invoke(ref sm);
        }
    }
    
    /// <summary>
    /// Catch handler for the try/with. It turns an exception into one of two outcomes: a rethrow,
    /// or a failure Result with which the task then completes normally. The class holds no state,
    /// so a single shared Instance serves every call.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>
    {
        internal static readonly global::Telemetry.FindObjectDependenciesTasks.ErrorHandler Instance = new global::Telemetry.FindObjectDependenciesTasks.ErrorHandler();
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal ErrorHandler()
        {
        }
        
        public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> Invoke(Exception ex)
        {
            // Exceptions that Ex.isCancel recognises are not converted to a Result. They propagate
            // out of the try/with instead of being reported as an UnknownError failure.
            if (global::Vallavan.Basis.Ex.isCancel(ex))
            {
                // ExceptionDispatchInfo.Throw rethrows the same exception object and keeps its
                // original stack trace, which a plain "throw ex" would reset. Throw does not
                // return, so the following return is never reached; it exists only because every
                // path of the method must return a value.
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                return null;
            }
            // Any other exception becomes a failure that carries detailOf(ex) as its detail and
            // McpError.UnknownError as its code.
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> result = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWith<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>(global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.detailOf(ex), global::Vallavan.Services.ModelContextProtocol.Data.McpError.UnknownError);
            // ResultReturnStep stores this failure as the task result and returns true. The
            // handler's code therefore finishes at once and never suspends.
            return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>(new global::Telemetry.FindObjectDependenciesTasks.ResultReturnStep(result).Invoke);
        }
    }
    
    /// <summary>
    /// Pairs a computation with its exception handler. TryWithDynamic runs the computation and, if
    /// it throws, calls catchHandler with the exception and runs the code the handler returns in
    /// its place.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class TryWithStep
    {
        /// <summary>
        /// Protected code; in this file it is GeneratorRunner.Invoke wrapping FindDependenciesStep.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> computation;
        /// <summary>
        /// Handler consulted only when computation throws; in this file it is
        /// ErrorHandler.Instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> catchHandler;
        public TryWithStep(
          global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> computation, 
          global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> catchHandler)
        {
            this.computation = computation;
            this.catchHandler = catchHandler;
        }
        
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // The state machine is passed by reference, so the computation and the handler both
            // write into the same sm.Data.Result.
            return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>(ref sm, this.computation, this.catchHandler);
        }
    }
    
    /// <summary>
    /// Entry function of the task. It holds the tool and the request and, when called with unit,
    /// returns code that has not yet run anything.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FindDependenciesBody : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>
    {
        /// <summary>
        /// Tool whose symbols, toDependency and withPrismPath do the work of the lookup.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this;
        /// <summary>
        /// Incoming request. It supplies objectAddress, direction, dependencyTypes, paging and
        /// includePrismPaths, all of which FindDependenciesStep reads.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Request request;
        public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // FindDependenciesStep receives the same tool and request. It runs only when the
            // GeneratorRunner code is invoked, which happens inside the try/with.
            global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> body = new global::Telemetry.FindObjectDependenciesTasks.FindDependenciesStep(this.@this, this.request);
            global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> computation = new global::Telemetry.FindObjectDependenciesTasks.GeneratorRunner(body).Invoke;
            // Shared stateless handler; the same Instance is used for every request.
            global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>> catchHandler = global::Telemetry.FindObjectDependenciesTasks.ErrorHandler.Instance;
            // The return value is code, not a result. Nothing runs until the state machine invokes
            // TryWithStep.
            return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>(new global::Telemetry.FindObjectDependenciesTasks.TryWithStep(computation, catchHandler).Invoke);
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class FindDependenciesStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>
    {
        /// <summary>
        /// Performs the lookup when invoked and returns code that stores either a success or a
        /// failure Result. Both branches end in a step that returns true, so this part of the task
        /// never suspends. Steps run in a fixed order: resolve the address, read the graph in the
        /// requested direction, narrow by kind, sort, count, page, and then shape each entry.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this;
        public global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Request request;
        internal FindDependenciesStep(global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Request request)
        {
            this.@this = @this;
            this.request = request;
        }
        public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
        {
            // resolveSymbol maps the request's object address to an integer symbol using the
            // tool's symbols. On failure it returns an McpError paired with optional context text.
            global::Microsoft.FSharp.Core.FSharpResult<int, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> objectAddress = global::Vallavan.Services.ModelContextProtocol.Tools.McpObjectAddress.resolveSymbol(this.request.objectAddress, this.@this.symbols);
            // A resolution error becomes a failure Result without touching the object graph. It
            // keeps the resolver's own error code rather than UnknownError, because no exception
            // is involved.
            if (objectAddress.IsError)
            {
                Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>> error = objectAddress.ErrorValue;
                global::Vallavan.Services.ModelContextProtocol.Data.McpError source = error.Item1;
                global::Microsoft.FSharp.Core.FSharpOption<string> context = (global::Microsoft.FSharp.Core.FSharpOption<string>) error.Item2;
                // failureWithOpt takes the context first and the error code second, the reverse of
                // the tuple's order.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> failure = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWithOpt<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>(context, source);
                return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>(new global::Telemetry.FindObjectDependenciesTasks.FailureResultStep(failure).Invoke);
            }
            int symbol = objectAddress.ResultValue;
            // The object graph is read from the same symbols instance that resolved the address,
            // so the symbol id and the graph agree.
            global::Vallavan.Index.ObjectDependencyGraph objectGraph = this.@this.symbols.ObjectGraph;
            // A missing direction (None, which is null here) defaults to Out. The defaulted value
            // is also what the response reports back.
            global::Vallavan.Services.ModelContextProtocol.Data.McpDirection direction = this.request.direction == null ? global::Vallavan.Services.ModelContextProtocol.Data.McpDirection.Out : this.request.direction.Value;
            FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> filterSet;
            // A filter is built only when the list is present and non-empty. Both None and an
            // empty list leave typeFilter as None, so an empty list is treated the same as no
            // list.
            if (this.request.dependencyTypes != null && !this.request.dependencyTypes.Value.IsEmpty)
            {
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Data.McpObjectDependencyKind> value = this.request.dependencyTypes.Value;
                // Each requested kind is converted by KindConverter and gathered into a set, so
                // duplicates collapse. For example, a request of [A; A; B] gives the set {A, B}.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Index.ObjectDependencyKind> items = global::Microsoft.FSharp.Collections.ListModule.Map<global::Vallavan.Services.ModelContextProtocol.Data.McpObjectDependencyKind, global::Vallavan.Index.ObjectDependencyKind>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpObjectDependencyKind, global::Vallavan.Index.ObjectDependencyKind>) global::Telemetry.FindObjectDependenciesTasks.KindConverter.Instance, value);
                filterSet = FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>>.Some(new global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>((IEnumerable<global::Vallavan.Index.ObjectDependencyKind>) items));
            }
            else
                filterSet = null;
            FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter = filterSet;
            FSharpList<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>> dependencies;
            // Out reads what the symbol uses. Every other direction value takes the else branch
            // and reads what uses the symbol.
            if (direction == global::Vallavan.Services.ModelContextProtocol.Data.McpDirection.Out)
            {
                // UsingsAsAggregates takes the bare symbol id. UsagesAsAggregates below takes an
                // ObjectGraphNode built with NewSymbolic instead.
                ImmutableArray<global::Vallavan.Index.ObjectGraphUsingAggregate> usingAggregates = objectGraph.UsingsAsAggregates(symbol);
                // Choose keeps only the aggregates for which the mapper returns Some. Entries
                // whose kinds are all filtered out therefore disappear before sorting and
                // counting, and are not part of total.
                dependencies = SeqModule.ToList<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>(SeqModule.Choose<global::Vallavan.Index.ObjectGraphUsingAggregate, Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectGraphUsingAggregate, FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>>) new global::Telemetry.FindObjectDependenciesTasks.UsingAggregateMapper(this.@this, typeFilter), (IEnumerable<global::Vallavan.Index.ObjectGraphUsingAggregate>) usingAggregates));
            }
            else
            {
                // Incoming usages are keyed by node, so the resolved symbol is first wrapped with
                // NewSymbolic.
                ImmutableArray<global::Vallavan.Index.ObjectGraphUsageAggregate> usageAggregates = objectGraph.UsagesAsAggregates(global::Vallavan.Index.ObjectGraphNode.NewSymbolic(symbol));
                // Same Choose pattern as the outgoing branch. Here UsageAggregateMapper pairs each
                // dependency with the node of its source.
                dependencies = SeqModule.ToList<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>(SeqModule.Choose<global::Vallavan.Index.ObjectGraphUsageAggregate, Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>((global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectGraphUsageAggregate, FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>>) new global::Telemetry.FindObjectDependenciesTasks.UsageAggregateMapper(this.@this, typeFilter), (IEnumerable<global::Vallavan.Index.ObjectGraphUsageAggregate>) usageAggregates));
            }
            // Ordered by the key that sortKey derives from each Dependency alone; the graph node
            // plays no part. List.sortBy is stable, so entries with equal keys keep the order the
            // aggregates arrived in.
            FSharpList<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>> sorted = global::Microsoft.FSharp.Collections.ListModule.SortBy<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, Tuple<FSharpOption<string>, FSharpOption<string>, string, FSharpOption<int>, FSharpOption<string>>>((global::Microsoft.FSharp.Core.FSharpFunc<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, Tuple<FSharpOption<string>, FSharpOption<string>, string, FSharpOption<int>, FSharpOption<string>>>) global::Telemetry.FindObjectDependenciesTasks.SortKeySelector.Instance, dependencies);
            // total is counted after filtering but before paging, so it reports the full number of
            // matches. With 450 matches and a limit of 200, data holds at most 200 entries while
            // total stays 450.
            int total = sorted.Length;
            // Limit and offset come from resolveWith, given 200 and the request's paging.
            global::PageRange<int, int> range = global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.resolveWith(200, this.request.paging);
            // Paging runs on the already sorted list. Limit and offset therefore index into a
            // stable order, not into the graph's enumeration order.
            FSharpList<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>> page = global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.apply<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>(range.Limit, range.Offset, sorted);
            global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency> data;
            // Enrichment happens only when includePrismPaths is Some true; None and Some false
            // both take the plain branch. Because this step follows paging, withPrismPath is
            // called only for entries on the returned page.
            if (this.request.includePrismPaths != null && this.request.includePrismPaths.Value)
                data = global::Microsoft.FSharp.Collections.ListModule.Map<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>((global::Microsoft.FSharp.Core.FSharpFunc<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>) new global::Telemetry.FindObjectDependenciesTasks.PrismPathMapper(this.@this), page);
            else
                data = global::Microsoft.FSharp.Collections.ListModule.Map<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>((global::Microsoft.FSharp.Core.FSharpFunc<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>) global::Telemetry.FindObjectDependenciesTasks.DependencySelector.Instance, page);
            // The response carries the resolved direction, the page's dependencies, and pagination
            // metadata built from the pre-paging total together with the same limit and offset
            // used for the slice.
            global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult findObjectDependenciesResult = new global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult(direction, data, global::Vallavan.Services.ModelContextProtocol.Data.McpPagination.result(total, range.Limit, range.Offset));
            global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> result = global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>.NewSuccess(findObjectDependenciesResult);
            // SuccessResultStep stores the success as the task result and reports completion, so
            // no suspension follows.
            return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>(new global::Telemetry.FindObjectDependenciesTasks.SuccessResultStep(result).Invoke);
        }
    }
    
    /// <summary>
    /// Final step for an unresolved address. It stores the failure in sm.Data.Result and returns
    /// true to report that the code has finished.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class FailureResultStep
    {
        /// <summary>
        /// Failure Result from failureWithOpt, stored unchanged when the step runs.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value;
        public FailureResultStep(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value)
        {
            this.value = value;
        }
        
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // Writing sm.Data.Result before returning true matters, because DynamicResumption
            // passes exactly this field to SetResult.
            sm.Data.Result = this.value;
            return true;
        }
    }
    
    /// <summary>
    /// Converts a request-side kind to the index-side kind with an explicit cast and no lookup
    /// table. The result therefore depends entirely on how the two kinds correspond value for
    /// value. The class is stateless, so one shared Instance is used.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KindConverter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Data.McpObjectDependencyKind, global::Vallavan.Index.ObjectDependencyKind>
    {
        internal static readonly global::Telemetry.FindObjectDependenciesTasks.KindConverter Instance = new global::Telemetry.FindObjectDependenciesTasks.KindConverter();
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal KindConverter()
        {
        }

        public override global::Vallavan.Index.ObjectDependencyKind Invoke(global::Vallavan.Services.ModelContextProtocol.Data.McpObjectDependencyKind k)
        {
            return (global::Vallavan.Index.ObjectDependencyKind) k;
        }
    }
    
    /// <summary>
    /// Predicate that is true when a kind belongs to filterSet, tested with FSharpSet.Contains.
    /// </summary>
    [global::System.Serializable]
    internal sealed class KindFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, bool>
    {
        /// <summary>
        /// Set of accepted kinds; the filter does not change it after construction.
        /// </summary>
        public global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind> filterSet;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal KindFilter(global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind> filterSet)
        {
            this.filterSet = filterSet;
        }
        
        public override bool Invoke(global::Vallavan.Index.ObjectDependencyKind value)
        {
            return this.filterSet.Contains(value);
        }
    }
    
    /// <summary>
    /// Curried folder for building a Flags64 from kinds. Given the accumulator so far, it returns a
    /// FlagAccumulator that adds one kind. This gives the acc -&gt; kind -&gt; acc shape that a
    /// fold expects. The class is stateless, so one shared Instance is used.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FlagAccumulatorFactory : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>, global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>>>
    {
        internal static readonly global::Telemetry.FindObjectDependenciesTasks.FlagAccumulatorFactory Instance = new global::Telemetry.FindObjectDependenciesTasks.FlagAccumulatorFactory();
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FlagAccumulatorFactory()
        {
        }

        public override global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>> Invoke(global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> acc)
        {
            return (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>>) new global::Telemetry.FindObjectDependenciesTasks.FlagAccumulator(acc);
        }
    }
    
    [global::System.Serializable]
    internal sealed class FlagAccumulator : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectDependencyKind, global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind>>
    {
        /// <summary>
        /// Flags collected so far, captured when the factory creates this function.
        /// </summary>
        public global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> Accumulator;
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal FlagAccumulator(global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> acc)
        {
            this.Accumulator = acc;
        }
        
        /// <summary>
        /// Returns the result of Add. The returned value carries the added kind, so a fold has to
        /// pass it on to the next step.
        /// </summary>
        public override global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> Invoke(global::Vallavan.Index.ObjectDependencyKind flag)
        {
            return this.Accumulator.Add(flag);
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class UsingAggregateMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectGraphUsingAggregate, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>>
    {
        /// <summary>
        /// Maps one outgoing aggregate to a pair of its target node and a Dependency. typeFilter
        /// narrows the aggregate's kinds first. If nothing is left, the mapper returns None and
        /// Choose drops the target.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this;
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter;
        internal UsingAggregateMapper(global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter)
        {
            this.@this = @this;
            this.typeFilter = typeFilter;
        }
        public override global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>> Invoke(global::Vallavan.Index.ObjectGraphUsingAggregate agg)
        {
            // FilterKinds receives the optional filter and the aggregate's kinds. Its Flags64
            // result is both the emptiness test here and the kinds passed to toDependency.
            global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> flags = global::Analysis.DependencyFilter.FilterKinds(this.typeFilter, agg.Types);
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Index.ObjectDependencyKind> items = flags.Items;
            // The node in the pair is agg.Target, the object being used. It is kept beside the
            // Dependency so that PrismPathMapper can later pass it to withPrismPath. None is
            // returned as null, which F# treats as an empty option.
            return (items.Length > 0 ? new FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>(new Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>(agg.Target, this.@this.toDependency(this.@this.symbols, agg.Target, flags))) : (FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>) null);
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class UsageAggregateMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Index.ObjectGraphUsageAggregate, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>>
    {
        /// <summary>
        /// Counterpart of UsingAggregateMapper for incoming usages. The node is built from
        /// agg.Source, the side that uses the looked-up symbol, and the same kind narrowing and
        /// None rule apply.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this;
        public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter;
        internal UsageAggregateMapper(global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpSet<global::Vallavan.Index.ObjectDependencyKind>> typeFilter)
        {
            this.@this = @this;
            this.typeFilter = typeFilter;
        }
        public override global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>> Invoke(global::Vallavan.Index.ObjectGraphUsageAggregate agg)
        {
            // The node is built once and used both in the pair and in toDependency, so the two
            // always refer to the same node.
            global::Vallavan.Index.ObjectGraphNode symbol = global::Vallavan.Index.ObjectGraphNode.NewSymbolic(agg.Source);
            global::Vallavan.Basis.Flags64<global::Vallavan.Index.ObjectDependencyKind> flags = global::Analysis.DependencyFilter.FilterKinds(this.typeFilter, agg.Types);
            global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Index.ObjectDependencyKind> items = flags.Items;
            // If no kind survives FilterKinds, this source is left out of the results entirely.
            return (items.Length > 0 ? new FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>(new Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>(symbol, this.@this.toDependency(this.@this.symbols, symbol, flags))) : (FSharpOption<Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>>) null);
        }
    }
    
    /// <summary>
    /// Key selector for the sort. It returns the five-part tuple that sortKey builds from the
    /// Dependency and ignores the node. Tuples compare part by part, and within an option part None
    /// orders before any Some. The class is stateless, so one shared Instance is used.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SortKeySelector : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::System.Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Core.FSharpOption<string>, string, global::Microsoft.FSharp.Core.FSharpOption<int>, global::Microsoft.FSharp.Core.FSharpOption<string>>>
    {
        internal static readonly global::Telemetry.FindObjectDependenciesTasks.SortKeySelector Instance = new global::Telemetry.FindObjectDependenciesTasks.SortKeySelector();
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal SortKeySelector()
        {
        }

        public override Tuple<global::Microsoft.FSharp.Core.FSharpOption<string>, global::Microsoft.FSharp.Core.FSharpOption<string>, string, global::Microsoft.FSharp.Core.FSharpOption<int>, global::Microsoft.FSharp.Core.FSharpOption<string>> Invoke(Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency> x)
        {
            return global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.sortKey(x.Item2);
        }
    }
    
    [global::System.Serializable]
    internal sealed partial class PrismPathMapper : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>
    {
        /// <summary>
        /// Used only when includePrismPaths is true. It hands the tool's symbols, the node and the
        /// Dependency to withPrismPath and returns whatever Dependency that produces.
        /// </summary>
        public global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this;
        internal PrismPathMapper(global::Vallavan.Services.ModelContextProtocol.Tools.FindObjectDependenciesTool @this)
        {
            this.@this = @this;
        }
        public override global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency Invoke(Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency> tupledArg)
        {
            global::Vallavan.Index.ObjectGraphNode source = tupledArg.Item1;
            global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency dependency = tupledArg.Item2;
            // The node from the pair is the one the mapper chose: the target for outgoing usings,
            // or the source for incoming usages.
            return this.@this.withPrismPath(this.@this.symbols, source, dependency);
        }
    }
    
    /// <summary>
    /// Plain projection for the default case. It drops the node and returns the Dependency
    /// unchanged, and the shared Instance holds no state.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DependencySelector : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency>
    {
        internal static readonly global::Telemetry.FindObjectDependenciesTasks.DependencySelector Instance = new global::Telemetry.FindObjectDependenciesTasks.DependencySelector();
        
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal DependencySelector()
        {
        }

        public override global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency Invoke(Tuple<global::Vallavan.Index.ObjectGraphNode, global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.Dependency> tupledArg)
        {
            return tupledArg.Item2;
        }
    }

    /// <summary>
    /// Final step on the success path. It publishes the assembled result through sm.Data.Result and
    /// reports that the code has finished.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class SuccessResultStep
    {
        /// <summary>
        /// Success Result built by FindDependenciesStep, holding the page and its pagination
        /// metadata.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value;
        public SuccessResultStep(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value)
        {
            this.value = value;
        }
        
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // Storing the result before returning true matters, because DynamicResumption passes
            // exactly this field to SetResult.
            sm.Data.Result = this.value;
            return true;
        }
    }

    /// <summary>
    /// Final step used by ErrorHandler. It stores the UnknownError failure as the result so the
    /// task completes normally instead of faulting.
    /// </summary>
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class ResultReturnStep
    {
        /// <summary>
        /// Failure Result built from the caught exception's detail.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value;
        public ResultReturnStep(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult> value)
        {
            this.value = value;
        }
        
        internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.ObjectDependencyMcpData.FindObjectDependenciesResult>>>> sm)
        {
            // Same store-and-finish pattern as the other result steps, so a handled exception
            // completes the task exactly as a normal result would.
            sm.Data.Result = this.value;
            return true;
        }
    }
}
