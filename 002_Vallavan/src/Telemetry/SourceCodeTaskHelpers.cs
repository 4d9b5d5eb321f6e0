/*
 * Runs a get-source-code request as a cancellable task whose outcome is stored as a Result in the
 * state machine's data. It parses the request path, starts an asynchronous source lookup, and
 * turns the lookup outcome into a response. GetSourceCodeComputation wraps the parse and the
 * lookup in a try/with, so exceptions other than cancellation become error Results through
 * ExceptionToResultHandler. AwaitSourceQuery starts the lookup with the task's cancellation token.
 * It either continues at once, or stores its awaiter and continuation and returns false.
 * ResumableMoveNext then resumes through the stored function and completes the method builder once
 * a step returns true.
 */
using System;

namespace Telemetry
{
    static partial class SourceCodeTaskHelpers
    {
        /// <summary>
        /// Turns a function from unit to ResumableCode into a resumption step. The ResumableCode is
        /// produced only when Invoke runs, not when the invoker is built, so any work done while
        /// producing it waits until the state machine reaches this step.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class GeneratorInvoker
        {
            /// <summary>
            /// Called on every Invoke rather than cached, so the code it yields is produced at run
            /// time from the generator's inputs.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> generator;

            public GeneratorInvoker(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Returns true when the generated code finished synchronously and false when it
            /// suspended on an awaiter. The state machine is passed by reference, so the generated
            /// code writes its result and resumption data into the caller's instance.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // F# represents the unit value as null, so null supplies the generator's only
                // argument. The returned code is then run at once against the same state machine.
                return this.generator.Invoke((Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
            }
        }

        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class ResumableMoveNext : global::Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> initialResumptionFunc;

            /// <summary>
            /// Advances the task by one step each time the builder resumes it. The resumption
            /// function stored on the dynamic info runs until it finishes, suspends on an awaiter,
            /// or throws. These outcomes lead to SetResult, AwaitOnCompleted or SetException on the
            /// method builder.
            /// </summary>
            public override void MoveNext(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // Declared outside the try so that SetException is called after the catch block
                // has ended rather than from inside it.
                Exception error = null;
                try
                {
                    // Cleared before each step so that an awaiter left from the previous
                    // suspension is not taken for a new one. Only a step that suspends writes a
                    // fresh value here, as AwaitSourceQuery does.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    // ResumptionFunc is the function last stored on the dynamic info. A suspending
                    // step stores its continuation there, as AwaitSourceQuery does, so the next
                    // MoveNext carries on after the await rather than from the beginning.
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        // True means the step ran to its end. The Result written by a terminal
                        // step such as ResultState or SuccessResultState is handed to the builder,
                        // and the task completes with that value.
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                    }
                    else
                    {
                        // False means the step suspended; the pending awaiter was left in
                        // ResumptionData by the step that suspended.
                        object resumptionData = sm.ResumptionDynamicInfo.ResumptionData;
                        // Only a value that implements ICriticalNotifyCompletion is registered
                        // with the builder here; any other value leads to no builder call in this
                        // method.
                        if (resumptionData is global::System.Runtime.CompilerServices.ICriticalNotifyCompletion criticalNotifyCompletion)
                        {
                            global::System.Runtime.CompilerServices.ICriticalNotifyCompletion awaiter = criticalNotifyCompletion;
                            // The builder calls back into MoveNext once the awaiter completes,
                            // which runs the stored continuation. For AwaitSourceQuery the awaiter
                            // is the lookup's TaskAwaiter, so completion of the lookup task drives
                            // the resume.
                            sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
                        }
                    }
                }
                catch (Exception caught)
                {
                    // A RuntimeWrappedException is replaced by the object it wraps; every other
                    // exception is kept unchanged.
                    object unwrapped = ((!(caught is global::System.Runtime.CompilerServices.RuntimeWrappedException)) ? ((object)caught) : ((object)((global::System.Runtime.CompilerServices.RuntimeWrappedException)caught).WrappedException));
                    error = (Exception)unwrapped;
                }

                // Reached only when an exception escaped the whole step, for example a
                // cancellation rethrown by ExceptionToResultHandler. SetException then ends the
                // task that way instead of with a Result.
                if (error != null)
                {
                    sm.Data.MethodBuilder.SetException(error);
                }
            }

            /// <summary>
            /// Forwards the boxed state machine to AsyncTaskMethodBuilder, which uses it to know
            /// which instance to resume after an await.
            /// </summary>
            public override void SetStateMachine(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm, global::System.Runtime.CompilerServices.IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }

        /// <summary>
        /// Same shape as GeneratorInvoker. GetSourceCodeComputation uses it to wrap
        /// ParsePathAndLookup, so the parse and the lookup run only when the try/with body runs,
        /// and so under ExceptionToResultHandler.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ContinuationGeneratorInvoker
        {
            /// <summary>
            /// Set once by the constructor; in GetSourceCodeComputation it receives a
            /// ParsePathAndLookup instance.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> generator;

            public ContinuationGeneratorInvoker(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Builds the body's code on demand and runs it on the caller's state machine. It
            /// returns that code's completed-or-suspended flag unchanged.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // Because the code is built here and not in the constructor, an exception thrown
                // while parsing the request path is raised inside the try/with body.
                return this.generator.Invoke((Microsoft.FSharp.Core.Unit)null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Catch handler for the try/with built in GetSourceCodeComputation. It turns a failure
        /// into an error Result for the response but lets cancellation keep propagating as an
        /// exception. It holds no state, so one shared Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class ExceptionToResultHandler : global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ExceptionToResultHandler()
            {
            }

            /// <summary>
            /// Returns code to run in place of the failed body. That code finishes at once with the
            /// error Result, so the task completes normally with a failure value instead of
            /// faulting.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> Invoke(Exception ex)
            {
                // Cancellation is checked first, so a cancelled request is not reported as an
                // ordinary tool error. The exception is converted only when isCancel returns
                // false.
                if (!global::Vallavan.Basis.Ex.isCancel(ex))
                {
                    // ofException makes a Result of the response type from the exception. For
                    // example, a lookup that throws becomes an error Result that MoveNext later
                    // passes to SetResult.
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.ofException<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>(ex);
                    // ResultState stores the value and returns true, so the handler's code
                    // completes without any further await.
                    return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.ResultState(value).Invoke);
                }

                // Capture and Throw rethrow the same exception object with its original stack
                // trace. The cancellation then reaches MoveNext's catch as if this handler had not
                // caught it.
                global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                // Throw does not return, so this statement is not reached; it is there because
                // every path of the method must produce a value.
                return null;
            }

            /// <summary>
            /// Shared, stateless handler reused by every GetSourceCodeComputation.Invoke call.
            /// </summary>
            internal static readonly global::Telemetry.SourceCodeTaskHelpers.ExceptionToResultHandler Instance = new global::Telemetry.SourceCodeTaskHelpers.ExceptionToResultHandler();
        }

        /// <summary>
        /// Pairs a body with a handler and runs them as an F# try/with over resumable code.
        /// TryWithDynamic is the form of try/with used when resumption goes through the state
        /// machine's dynamic info, as it does here.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class TryWithComputation
        {
            /// <summary>
            /// Body of the try: the ContinuationGeneratorInvoker wrapped around ParsePathAndLookup.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> computation;

            /// <summary>
            /// Handler of the with: ExceptionToResultHandler.Instance, which receives the thrown
            /// exception and returns the code to run in its place.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> catchHandler;

            public TryWithComputation(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> computation, global::Microsoft.FSharp.Core.FSharpFunc<Exception, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> catchHandler)
            {
                this.computation = computation;
                this.catchHandler = catchHandler;
            }

            /// <summary>
            /// Returns what TryWithDynamic returns: true once the body or handler has finished,
            /// false while the body is suspended on an await.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // The state machine is passed by reference, so a Result written by the body or the
                // handler lands in the same data that MoveNext later reads for SetResult.
                return Microsoft.FSharp.Core.CompilerServices.ResumableCode.TryWithDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(ref sm, this.computation, this.catchHandler);
            }
        }

        /// <summary>
        /// Entry point of the request body. Given the tool and the request, Invoke assembles the
        /// parse and lookup inside a try/with and returns them as one ResumableCode for the state
        /// machine to run.
        /// </summary>
        [Serializable]
        internal sealed class GetSourceCodeComputation : global::Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>
        {
            /// <summary>
            /// Supplies the symbols used by the lookup. It is passed on to ParsePathAndLookup and
            /// then to the response builder.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool Tool;

            /// <summary>
            /// Carries Path, which is parsed first, and the optional IncludeMetadata flag.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal GetSourceCodeComputation(global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request)
            {
                this.Tool = tool;
                this.request = request;
            }

            /// <summary>
            /// Only wires objects together; the parse and the lookup happen later, when the
            /// returned code is invoked.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // The generator is not called here; ContinuationGeneratorInvoker calls it only
                // when the try body runs.
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> generator = new global::Telemetry.SourceCodeTaskHelpers.ParsePathAndLookup(Tool, request);
                // Wrapping the generator as ResumableCode makes it the try body, so the parse and
                // lookup inside it fall under the handler.
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> computation = new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.ContinuationGeneratorInvoker(generator).Invoke);
                // A non-cancellation exception from the body becomes an error Result through this
                // handler.
                Microsoft.FSharp.Core.FSharpFunc<Exception, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> catchHandler = global::Telemetry.SourceCodeTaskHelpers.ExceptionToResultHandler.Instance;
                // The state machine runs this returned code; its true or false result says whether
                // the request finished synchronously.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.TryWithComputation(computation, catchHandler).Invoke);
            }
        }

        /// <summary>
        /// Checks the request path, resolves the metadata flag and starts the source lookup. The
        /// code it returns either finishes with a parse failure or awaits the lookup and builds the
        /// response.
        /// </summary>
        [Serializable]
        internal sealed class ParsePathAndLookup : global::Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>
        {
            /// <summary>
            /// Read for its symbols when the lookup starts, then passed on to
            /// SourceQueryResponseBuilder.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool Tool;

            /// <summary>
            /// Kept so the response builder also sees the original request, not only the parsed
            /// path.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ParsePathAndLookup(global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request)
            {
                this.Tool = tool;
                this.request = request;
            }

            /// <summary>
            /// Every branch returns code rather than a value: the failure branch finishes at once,
            /// while the success branch may suspend on the lookup.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                // A throw from tryParsePrismPath is handled by the enclosing try/with, while a
                // returned failure is handled by the branch just below.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Syntax.PrismPath.PrismPath> result = global::Vallavan.Services.ModelContextProtocol.Tools.PrismToolServiceHelper.tryParsePrismPath(request.Path);
                // Any case other than Success is treated as a failure.
                if (!(result is global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Syntax.PrismPath.PrismPath>.Success))
                {
                    // castFailure re-types the failure from the path Result type to the response
                    // Result type, so the parse error is reported without doing a lookup.
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.castFailure<global::Vallavan.Syntax.PrismPath.PrismPath, global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>(result);
                    // FailureResultState writes the failure and returns true, so the task
                    // completes with it and the lookup is not started.
                    return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.FailureResultState(value).Invoke);
                }

                // The type test above ensures this cast succeeds.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Syntax.PrismPath.PrismPath>.Success success = (global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Syntax.PrismPath.PrismPath>.Success)(object)result;
                // The parsed path is used for the lookup and again when the response is built.
                global::Vallavan.Syntax.PrismPath.PrismPath path = success._data;
                // F# options use null for None, so the null check below tells an omitted flag
                // apart from an explicit true or false.
                global::Microsoft.FSharp.Core.FSharpOption<bool> includeMetadataOption = request.IncludeMetadata;
                bool includeMetadata;
                if (includeMetadataOption != null)
                {
                    includeMetadata = includeMetadataOption.Value;
                }
                else
                {
                    // An omitted flag defaults to true: None gives true, Some false gives false
                    // and Some true gives true.
                    includeMetadata = true;
                }

                // Builds the lookup as an F# Async. Its workflow runs only when
                // CancellableAsyncRunner starts it with the task's token.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>> lookup = global::Vallavan.Services.WorkspaceQuery.SourceQuery.lookUpSourceCode(path, Tool.symbols, includeMetadata);
                // Delays the start so that the cancellation token from the state machine data can
                // be supplied at await time.
                Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> getAwaiter = new global::Telemetry.SourceCodeTaskHelpers.CancellableAsyncRunner(lookup);
                // Receives the lookup's Ok or Error outcome after the await and turns it into the
                // response.
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> continuation = new global::Telemetry.SourceCodeTaskHelpers.SourceQueryResponseBuilder(Tool, request, path, includeMetadata);
                // AwaitSourceQuery performs the await itself; this code may still complete
                // synchronously if the lookup has already finished.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.AwaitSourceQuery(getAwaiter, continuation).Invoke);
            }
        }

        /// <summary>
        /// Terminal step for a path that failed to parse: it writes the prepared failure Result and
        /// reports completion.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class FailureResultState
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value;

            public FailureResultState(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Returning true tells the caller that no await is pending, so MoveNext passes the
            /// stored Result to SetResult.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // On the parse-failure path, this is the write that SetResult later reads.
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Terminal step after the lookup, used by SourceQueryResponseBuilder; it holds the Result
        /// that responseFor produced and ends the chain.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SuccessResultState
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value;

            public SuccessResultState(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Completes synchronously; nothing follows this step in the chain.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // MoveNext reads this value for SetResult once the enclosing code has returned
                // true.
                sm.Data.Result = value;
                return true;
            }
        }

        /// <summary>
        /// Continuation run after the lookup completes. It combines the lookup outcome with the
        /// tool, the request, the parsed path and the resolved flag, all captured when the lookup
        /// started, to form the final Result.
        /// </summary>
        [Serializable]
        internal sealed class SourceQueryResponseBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>
        {
            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool Tool;

            public global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request;

            /// <summary>
            /// Parsed once in ParsePathAndLookup and carried here, so the request path is not
            /// parsed again.
            /// </summary>
            public global::Vallavan.Syntax.PrismPath.PrismPath path;

            /// <summary>
            /// Already resolved from the optional request flag, so an omitted value has become true
            /// by this point.
            /// </summary>
            public bool includeMetadata;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SourceQueryResponseBuilder(global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Request request, global::Vallavan.Syntax.PrismPath.PrismPath path, bool includeMetadata)
            {
                this.Tool = tool;
                this.request = request;
                this.path = path;
                this.includeMetadata = includeMetadata;
            }

            /// <summary>
            /// Called from AwaiterContinuation with the awaited value; the code it returns
            /// completes without suspending.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>> Invoke(Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string> v)
            {
                // Both Ok and Error outcomes of the lookup are passed to responseFor. That function alone
                // decides how a lookup failure string appears in the response.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value = global::Analysis.SourceCodeResponseBuilder.responseFor(Tool, request, path, includeMetadata, v);
                // Whatever responseFor returns, success or failure, is stored as the final result. It is
                // not rethrown.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>(new global::Telemetry.SourceCodeTaskHelpers.SuccessResultState(value).Invoke);
            }
        }

        /// <summary>
        /// Resumption step run after the lookup awaiter completes, or at once when it was already
        /// done. It reads the lookup outcome and hands it to the response builder.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AwaiterContinuation
        {
            /// <summary>
            /// A SourceQueryResponseBuilder, passed from ParsePathAndLookup through
            /// AwaitSourceQuery.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> continuation;

            /// <summary>
            /// Held in an FSharpRef so that this step and AwaitSourceQuery share one cell, rather
            /// than separate copies of the TaskAwaiter struct.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> awaiter;

            public AwaiterContinuation(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> continuation, global::Microsoft.FSharp.Core.FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            /// <summary>
            /// Returns the continuation's completion flag. With SourceQueryResponseBuilder that
            /// code finishes at once, so the flag is true unless something throws first.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // GetResult rethrows if the lookup task faulted or was cancelled. That exception
                // then propagates toward the enclosing handler, like any other thrown from the
                // body.
                Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string> result = awaiter.contents.GetResult();
                // Builds the continuation's code from the outcome and runs it on the same state
                // machine in one step.
                return continuation.Invoke(result).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Await point for the lookup. It checks cancellation, starts the lookup with the task's
        /// token, and then either continues inline or records what MoveNext needs to resume later.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class AwaitSourceQuery
        {
            /// <summary>
            /// In this flow a CancellableAsyncRunner; invoking it starts the lookup.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> getAwaiter;

            /// <summary>
            /// Receives the lookup outcome; it is wrapped in an AwaiterContinuation for both the
            /// inline path and the resumed path.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> continuation;

            public AwaitSourceQuery(global::Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> getAwaiter, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            /// <summary>
            /// Returns true when the lookup had already finished and the response code completed
            /// inline. Returns false when the caller must wait for the awaiter.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // Binds the state machine data by reference so that the cancellation token is read
                // from the live state machine.
                ref IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>> data = ref sm.Data;
                // A request cancelled before the await throws here, before the lookup starts.
                // ExceptionToResultHandler rethrows it when isCancel recognises it, so the task
                // then ends through SetException.
                data.CancellationToken.ThrowIfCancellationRequested();
                // The runner calls StartImmediateAsTask with the token, so the lookup starts on
                // the current thread and may have finished by the time this line returns.
                global::Microsoft.FSharp.Core.FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>> awaiter = new global::Microsoft.FSharp.Core.FSharpRef<global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>>(this.getAwaiter.Invoke(sm.Data.CancellationToken));
                // Built before the completion check, so one continuation serves both the inline
                // path and the suspended path.
                Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> continuation = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>>(new global::Telemetry.SourceCodeTaskHelpers.AwaiterContinuation(this.continuation, awaiter).Invoke);
                // If the lookup finished without yielding, IsCompleted is true and the response is
                // built during this call. Otherwise the state machine must suspend.
                if (awaiter.contents.IsCompleted)
                {
                    // Inline path: the awaited value is read and the response is built without
                    // going back through MoveNext.
                    return continuation.Invoke(ref sm);
                }

                // The TaskAwaiter is boxed as ICriticalNotifyCompletion, since MoveNext registers
                // only values of that interface with the builder.
                sm.ResumptionDynamicInfo.ResumptionData = (global::System.Runtime.CompilerServices.ICriticalNotifyCompletion)awaiter.contents;
                // The continuation reads the awaiter through the shared FSharpRef, so it sees the
                // same completed task when MoveNext runs it.
                sm.ResumptionDynamicInfo.ResumptionFunc = continuation;
                // False reports suspension; MoveNext then calls AwaitOnCompleted with the awaiter
                // stored above.
                return false;
            }
        }

        /// <summary>
        /// Turns the lookup Async into an awaiter once a cancellation token is known, so the token
        /// comes from the running task rather than being fixed when the lookup is built.
        /// </summary>
        [Serializable]
        internal sealed class CancellableAsyncRunner : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>> asyncComputation;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CancellableAsyncRunner(global::Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>> asyncComputation)
            {
                this.asyncComputation = asyncComputation;
            }

            /// <summary>
            /// Each call starts a new run of the Async; AwaitSourceQuery calls it once per pass
            /// through its Invoke.
            /// </summary>
            public override global::System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.WorkspaceQuery.SourceQueryResult, string>> Invoke(global::System.Threading.CancellationToken ct)
            {
                // StartImmediateAsTask runs the workflow on the calling thread until its first
                // asynchronous wait. Some(ct) makes that run observe the task's cancellation
                // token, and GetAwaiter yields the TaskAwaiter that AwaitSourceQuery checks.
                return global::Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask(this.asyncComputation, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
            }
        }

        /// <summary>
        /// Function object that turns a QualifiedName into a string through ToAlString. It holds no
        /// state, so the single Instance can be shared.
        /// </summary>
        [Serializable]
        internal sealed class QualifiedNameFormatter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Syntax.QualifiedName, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal QualifiedNameFormatter()
            {
            }

            public override string Invoke(global::Vallavan.Syntax.QualifiedName name)
            {
                // The null argument is None for ToAlString's optional char parameter, so no
                // character is supplied.
                return name.ToAlString((Microsoft.FSharp.Core.FSharpOption<char>)null);
            }

            internal static readonly global::Telemetry.SourceCodeTaskHelpers.QualifiedNameFormatter Instance = new global::Telemetry.SourceCodeTaskHelpers.QualifiedNameFormatter();
        }

        /// <summary>
        /// Terminal step used by ExceptionToResultHandler: it stores the error Result made from the
        /// exception and ends the chain.
        /// </summary>
        [Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ResultState
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value;

            public ResultState(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Returning true completes the step synchronously, so the catch handler's code does
            /// not suspend.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.GetSourceCodeMcpData.Response>>>> sm)
            {
                // Whatever the failed body left in the data, this write decides the Result that
                // SetResult receives.
                sm.Data.Result = value;
                return true;
            }
        }
    }
}
