/*
 * Answers a namespace-dependency query against the tool's symbol index as a cancellable task.
 * First the request's namespace and optional module id are checked. Then the dependency graph is
 * read, either directly or transitively, in the requested direction. The resulting namespaces are
 * sorted, turned into entries, narrowed to one module if asked and cut into a page inside a
 * success result. FindNamespaceDependenciesComputation is where this starts: it delays
 * ValidateRequestComputation through GeneratorInvoker and wraps it in TryWithHandler with
 * FailureHandler, so any exception except a cancellation ends as an UnknownError failure result.
 * Every finished path stores its Result in the state machine's Data.Result through a small setter
 * whose Invoke returns true, and the lookup, filter, sort-key and mapping classes are function
 * objects that carry only the values they were built with.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Quotations;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using FSharp.Control;
using IcedTasks;
using static IcedTasks.CancellableTaskBase;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using Vallavan.Index;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.ModelContextProtocol;
using Vallavan.Syntax;
namespace Telemetry
{
    /// <summary>
    /// Each nested class keeps only the values given to its constructor. Each exposes one Invoke,
    /// or MoveNext, that a resumable state machine or an F# list or sequence function calls, so the
    /// query's steps can be passed around as values.
    /// </summary>
    internal static class FindDependenciesWorkflow
    {
        /// <summary>
        /// Calls its stored generator to get a fresh ResumableCode and runs that code on the state
        /// machine passed in; it has the same shape and behaviour as GeneratorInvoker.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ResumableGenerator
        {
            /// <summary>
            /// The generator is called again on every Invoke, so the code it returns is built when
            /// the state machine runs, not when this wrapper is created.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> generator;

            public ResumableGenerator(FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Returns whatever the produced code returns: true when that step completed and false
            /// when it suspended on an await.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                // Unit is passed as null, which is how F# represents the unit value at run time.
                ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> resumableCode = this.generator.Invoke((Unit)null);
                return resumableCode.Invoke(ref sm);
            }
        }


        /// <summary>
        /// Drives the state machine when its step function is held in ResumptionDynamicInfo rather
        /// than run inline. Each MoveNext runs the current ResumptionFunc once, then completes,
        /// suspends or faults the task through the method builder stored in sm.Data.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ResumptionRunner : ResumptionDynamicInfo<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>>
        {
            /// <summary>
            /// MoveNext calls the inherited ResumptionFunc property rather than this field, so this
            /// field only keeps the function the runner was built with.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumptionFunc<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> initialResumptionFunc;

            /// <summary>
            /// The base class and this field both receive the same starting function.
            /// </summary>
            public ResumptionRunner(ResumptionFunc<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> initialResumptionFunc) : base(initialResumptionFunc)
            {
                this.initialResumptionFunc = initialResumptionFunc;
            }

            /// <summary>
            /// There are four outcomes. If the step returns true, the task completes through
            /// SetResult with Data.Result. If it returns false and leaves an awaiter in
            /// ResumptionData, AwaitOnCompleted arranges for MoveNext to run again once that
            /// awaiter finishes. If it throws, the task faults through SetException. If it returns
            /// false with no awaiter, MoveNext returns and the task stays unfinished.
            /// </summary>
            public override void MoveNext(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                // Stays null unless the catch block runs; the check after the try relies on this
                // to tell a thrown exception from a plain return.
                Exception ex = default(Exception);
                object obj;
                ICriticalNotifyCompletion awaiter;
                try
                {
                    // Cleared before the step runs, so an awaiter left behind by an earlier step
                    // cannot be mistaken for one set by this step.
                    sm.ResumptionDynamicInfo.ResumptionData = null;
                    if (ResumptionFunc.Invoke(ref sm))
                    {
                        // The step has finished, so the value it stored in Data.Result becomes the
                        // task's result.
                        sm.Data.MethodBuilder.SetResult(sm.Data.Result);
                        return;
                    }

                    // A step that suspends leaves the object it is waiting on in ResumptionData;
                    // only an ICriticalNotifyCompletion is treated as an awaiter.
                    obj = sm.ResumptionDynamicInfo.ResumptionData;
                    if (obj is ICriticalNotifyCompletion)
                    {
                        awaiter = (ICriticalNotifyCompletion)obj;
                        // Passing sm by reference lets the builder register this state machine so
                        // that MoveNext runs again when the awaiter completes.
                        sm.Data.MethodBuilder.AwaitOnCompleted(ref awaiter, ref sm);
                        return;
                    }
                }
                catch (Exception exception)
                {
                    object obj2 = exception;
                    // When the caught exception is a RuntimeWrappedException, its WrappedException
                    // is used instead, so the task faults with the object that was actually thrown
                    // and not with the wrapper.
                    if (obj2 is RuntimeWrappedException)
                    {
                        RuntimeWrappedException ex2 = (RuntimeWrappedException)obj2;
                        obj2 = ex2.WrappedException;
                    }

                    ex = (Exception)obj2;
                }

                // Reached after the catch block, or after a suspended step that left no awaiter.
                // Only a captured exception goes on to SetException; otherwise the method just
                // returns.
                Exception exception2 = ex;
                if (exception2 == null)
                {
                    return;
                }

                // The exception faults the task through the builder. It is not rethrown to whoever
                // called MoveNext.
                sm.Data.MethodBuilder.SetException(exception2);
            }

            /// <summary>
            /// Hands the boxed state machine to the builder, which needs it to resume later awaits.
            /// </summary>
            public override void SetStateMachine(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm, IAsyncStateMachine state)
            {
                sm.Data.MethodBuilder.SetStateMachine(state);
            }
        }


        /// <summary>
        /// Delays the workflow body: the generator is stored now and called only when the state
        /// machine runs this code. FindNamespaceDependenciesComputation relies on this, because it
        /// makes validation and the graph query run inside the try/with set up by TryWithHandler.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class GeneratorInvoker
        {
            /// <summary>
            /// Holds the ValidateRequestComputation built by FindNamespaceDependenciesComputation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> generator;

            public GeneratorInvoker(FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// An exception thrown while the generator builds or runs its code leaves from here
            /// into the enclosing TryWithDynamic, where FailureHandler receives it.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> resumableCode = this.generator.Invoke((Unit)null);
                return resumableCode.Invoke(ref sm);
            }
        }


        /// <summary>
        /// Turns an exception raised by the workflow into the code that finishes it. Cancellations
        /// are rethrown, and every other exception becomes an UnknownError failure result, so for
        /// ordinary errors the caller gets a Result value instead of a faulted task.
        /// </summary>
        [Serializable]
        internal sealed class FailureHandler : FSharpFunc<Exception, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>
        {
            /// <summary>
            /// One shared instance is enough because the handler has no fields.
            /// </summary>
            internal static readonly FailureHandler Instance = new FailureHandler();

            [DebuggerNonUserCode]
            internal FailureHandler()
            {
            }

            public override ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> Invoke(Exception ex)
            {
                // This check comes first so that a cancellation keeps travelling as an exception
                // and is never turned into an error result.
                if (Ex.isCancel(ex))
                {
                    // ExceptionDispatchInfo rethrows the same exception object and keeps its
                    // original stack trace.
                    ExceptionDispatchInfo.Capture(ex).Throw();
                    // Throw never returns; the null only satisfies the method's return type.
                    return null;
                }

                // The failure carries the text McpErrorModule.detailOf gives for the exception and
                // the UnknownError code. It uses the same failureWith(detail, code) form as the
                // validation path.
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> result = McpErrorModule.failureWith<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>(McpErrorModule.detailOf(ex), global::Vallavan.Services.ModelContextProtocol.Data.McpError.UnknownError);
                // The returned code stores that failure in Data.Result and reports completion at
                // once, with no await.
                return new ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(new ErrorResultSetter(result).Invoke);
            }

        }


        /// <summary>
        /// Runs a computation under try/with. ResumableCode.TryWithDynamic invokes the computation
        /// and, if it throws, runs the code that catchHandler returns for that exception instead.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class TryWithHandler
        {
            /// <summary>
            /// The guarded code. FindNamespaceDependenciesComputation sets it to the
            /// GeneratorInvoker that runs ValidateRequestComputation.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> computation;

            /// <summary>
            /// FindNamespaceDependenciesComputation passes FailureHandler.Instance here. It is
            /// called once with the exception and returns the code that finishes the step.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Exception, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> catchHandler;

            public TryWithHandler(ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> computation, FSharpFunc<Exception, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> catchHandler)
            {
                this.computation = computation;
                this.catchHandler = catchHandler;
            }

            /// <summary>
            /// Returns true when either the computation or the handler's code finished, and false
            /// when the step is suspended.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                return ResumableCode.TryWithDynamic<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(ref sm, this.computation, this.catchHandler);
            }
        }


        /// <summary>
        /// Starting point of the query. Calling it with unit builds the whole workflow for one tool
        /// and one request: ValidateRequestComputation, delayed by GeneratorInvoker and guarded by
        /// FailureHandler through TryWithHandler. Nothing runs until the returned code is invoked
        /// on a state machine.
        /// </summary>
        [Serializable]
        internal sealed class FindNamespaceDependenciesComputation : FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>
        {
            /// <summary>
            /// Supplies symbols, which holds the module lookup, namespace index and dependency
            /// graph, and supplies toEntry for building result entries.
            /// </summary>
            public FindNamespaceDependenciesTool Tool;

            /// <summary>
            /// Passed unchanged to ValidateRequestComputation.
            /// </summary>
            public NamespaceDependencyMcpData.Request request;

            [DebuggerNonUserCode]
            internal FindNamespaceDependenciesComputation(FindNamespaceDependenciesTool Tool, NamespaceDependencyMcpData.Request request)
            {
                this.Tool = Tool;
                this.request = request;
            }

            public override ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> Invoke(Unit unitVar)
            {
                // Each invocation creates a new ValidateRequestComputation with the same tool and
                // request.
                FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> generator = new ValidateRequestComputation(Tool, request);
                // Wrapping it in GeneratorInvoker defers the call to
                // ValidateRequestComputation.Invoke, so its exceptions are raised inside the
                // try/with and not here.
                ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> computation = new ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(new GeneratorInvoker(generator).Invoke);
                // For each exception, the handler either rethrows a cancellation or returns an
                // UnknownError failure.
                FSharpFunc<Exception, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>> catchHandler = FailureHandler.Instance;
                // The guard must wrap the delayed body. If it did not, an exception thrown while
                // validating or querying would escape without passing through FailureHandler.
                return new ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(new TryWithHandler(computation, catchHandler).Invoke);
            }

        }


        /// <summary>
        /// Body of the query; it runs to the end without any await. It validates the namespace and
        /// module id, reads the dependency graph, builds sorted entries narrowed by module, and
        /// pages them. Each path ends in a setter that stores a Result and returns true, so the
        /// step always completes at once unless something throws.
        /// </summary>
        [Serializable]
        internal sealed class ValidateRequestComputation : FSharpFunc<Unit, ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>
        {
            /// <summary>
            /// Source of symbols and of toEntry. It is also handed to EntryMapper.
            /// </summary>
            public FindNamespaceDependenciesTool Tool;

            /// <summary>
            /// Read for moduleId, direction, transitive and paging, and given to
            /// McpValidate.required for the namespace value.
            /// </summary>
            public NamespaceDependencyMcpData.Request request;

            [DebuggerNonUserCode]
            internal ValidateRequestComputation(FindNamespaceDependenciesTool Tool, NamespaceDependencyMcpData.Request request)
            {
                this.Tool = Tool;
                this.request = request;
            }

            /// <summary>
            /// The namespace and module checks both run first. A failed check ends the step with a
            /// failure result before the graph is touched.
            /// </summary>
            public override ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>> Invoke(Unit unitVar)
            {
                // Ok holds the validated namespace. Error holds an (McpError, message) pair ready
                // for failureWith.
                FSharpResult<NamespaceName, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>> nsResult;
                // McpValidate.required receives a quoted accessor on Request together with the
                // request itself. It returns the accessed string as Ok, or an (McpError, message)
                // pair as Error. The byte array is the serialized form of that quotation and is
                // read together with the type array passed beside it.
                FSharpResult<string, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>> val = McpValidate.required<NamespaceDependencyMcpData.Request, string>(FSharpExpr.Cast<FSharpFunc<NamespaceDependencyMcpData.Request, string>>(FSharpExpr.Deserialize40(typeof(FindDependenciesWorkflow), new Type[5] { typeof(NamespaceDependencyMcpData.Request), typeof(Tuple<,>), typeof(string), typeof(Tuple<,,,,>), typeof(int) }, new Type[0], new FSharpExpr[0], new byte[]
				{
					1, 5, 95, 97, 114, 103, 49, 1, 1, 48,
					1, 0, 1, 13, 78, 97, 109, 101, 115, 112,
					97, 99, 101, 78, 97, 109, 101, 1, 1, 49,
					1, 1, 50, 1, 1, 51, 1, 1, 52, 1,
					10, 68, 101, 98, 117, 103, 82, 97, 110, 103,
					101, 1, 117, 67, 58, 92, 119, 111, 114, 107,
					115, 112, 97, 99, 101, 92, 114, 101, 112, 111,
					115, 92, 115, 116, 97, 116, 105, 99, 97, 108,
					45, 112, 114, 105, 115, 109, 92, 80, 114, 105,
					115, 109, 70, 111, 114, 65, 76, 92, 115, 114,
					99, 92, 83, 101, 114, 118, 105, 99, 101, 115,
					92, 77, 111, 100, 101, 108, 67, 111, 110, 116,
					101, 120, 116, 80, 114, 111, 116, 111, 99, 111,
					108, 92, 84, 111, 111, 108, 115, 92, 70, 105,
					110, 100, 78, 97, 109, 101, 115, 112, 97, 99,
					101, 68, 101, 112, 101, 110, 100, 101, 110, 99,
					105, 101, 115, 84, 111, 111, 108, 46, 102, 115,
					0, 128, 188, 5, 2, 0, 1, 2, 1, 2,
					0, 0, 0, 4, 1, 2, 3, 0, 1, 1,
					0, 0, 1, 0, 8, 1, 1, 2, 4, 2,
					1, 1, 2, 5, 2, 0, 1, 1, 2, 6,
					2, 1, 1, 2, 5, 2, 0, 1, 1, 2,
					7, 2, 0, 1, 1, 2, 7, 2, 0, 1,
					1, 2, 7, 2, 0, 1, 1, 2, 7, 2,
					0, 0, 0, 0, 1, 0, 12, 8, 1, 1,
					2, 5, 2, 0, 0, 0, 1, 0, 8, 1,
					1, 2, 6, 2, 1, 1, 2, 5, 2, 0,
					1, 1, 2, 7, 2, 0, 1, 1, 2, 7,
					2, 0, 1, 1, 2, 7, 2, 0, 1, 1,
					2, 7, 2, 0, 0, 0, 1, 0, 12, 9,
					1, 1, 2, 5, 2, 0, 0, 0, 1, 0,
					20, 128, 136, 1, 1, 2, 7, 2, 0, 0,
					0, 1, 0, 20, 51, 1, 1, 2, 7, 2,
					0, 0, 0, 1, 0, 20, 128, 136, 1, 1,
					2, 7, 2, 0, 0, 0, 1, 0, 20, 66,
					1, 1, 2, 7, 2, 0, 0, 0, 0, 0,
					0
				})), request);
                // Only a present value is parsed as a namespace; an error from required is carried
                // forward unchanged.
                if (val.IsOk)
                {
                    string resultValue = val.ResultValue;
                    // The name "namespaceName" is passed to McpValidate.namespaceName along with
                    // the raw string, and the result keeps the same error pair type as required.
                    nsResult = McpValidate.namespaceName("namespaceName", resultValue);
                }
                else
                {
                    // The error is wrapped again because the Ok type changes from string to
                    // NamespaceName while the error pair stays the same.
                    nsResult = FSharpResult<NamespaceName, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>>.NewError(val.ErrorValue);
                }

                FSharpResult<NamespaceName, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>> item = nsResult;
                FSharpResult<FSharpOption<Guid>, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>> fSharpResult;
                // An absent moduleId is the null option. It validates as Ok None, so later the
                // entries are not narrowed by module.
                FSharpOption<Guid> fSharpOption = request.moduleId;
                if (fSharpOption == null)
                {
                    fSharpResult = FSharpResult<FSharpOption<Guid>, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>>.NewOk((FSharpOption<Guid>)null);
                }
                else
                {
                    Guid value = fSharpOption.Value;
                    // A module id is accepted only if Tool.symbols.TryGetModule finds it. A null
                    // reply, which is the absent option, means there is no such module.
                    if (Tool.symbols.TryGetModule(value) == null)
                    {
                        global::Vallavan.Services.ModelContextProtocol.Data.McpError item2 = global::Vallavan.Services.ModelContextProtocol.Data.McpError.ModuleNotFound;
                        string format = "No module with id '{0}' exists in the workspace.";
                        Guid guid = value;
                        // The id is formatted with the invariant culture in the default hyphenated
                        // form, so the message reads the same on every machine, e.g. "No module
                        // with id '3f2504e0-4f89-11d3-9a0c-0305e82c3301' exists in the workspace."
                        fSharpResult = FSharpResult<FSharpOption<Guid>, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>>.NewError(new Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>(item2, string.Format((IFormatProvider)CultureInfo.InvariantCulture, format, guid.ToString(null, CultureInfo.InvariantCulture))));
                    }
                    else
                    {
                        Guid value3 = value;
                        // The checked id is kept as Some so that it can narrow the entries after
                        // they are built.
                        fSharpResult = FSharpResult<FSharpOption<Guid>, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>>.NewOk(FSharpOption<Guid>.Some(value3));
                    }
                }

                FSharpResult<FSharpOption<Guid>, Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string>> item3 = fSharpResult;
                // Both checks have already run, but only one error is reported.
                if (!item.IsOk || !item3.IsOk)
                {
                    // The namespace error wins. If the namespace fails validation and the module
                    // id is unknown, the caller gets the namespace error; the ModuleNotFound error
                    // appears only when the namespace is valid.
                    Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, string> tuple = item.IsOk ? item3.ErrorValue : item.ErrorValue;
                    // failureWith takes the message first and the code second, which is the
                    // reverse of the pair's order.
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> result2 = McpErrorModule.failureWith<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>(tuple.Item2, tuple.Item1);
                    // The failure is stored in Data.Result and the step completes at once, so a
                    // rejected request never reaches the dependency graph.
                    return new ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(new SuccessResultSetter(result2).Invoke);
                }

                // Reached only when item is Ok, so ResultValue holds the validated namespace.
                NamespaceName resultValue2 = item.ResultValue;
                // The namespace index is kept for EntryMapper, which turns each dependency name
                // into an entry.
                NamespaceSymbolIndex namespaces = Tool.symbols.Namespaces;
                McpDirection mcpDirection;
                // A missing direction defaults to Out. Out reads Usings, and every other direction
                // reads Usages.
                if (request.direction == null)
                {
                    mcpDirection = global::Vallavan.Services.ModelContextProtocol.Data.McpDirection.Out;
                }
                else
                {
                    global::Vallavan.Services.ModelContextProtocol.Data.McpDirection value4 = request.direction.Value;
                    mcpDirection = value4;
                }

                global::Vallavan.Services.ModelContextProtocol.Data.McpDirection direction = mcpDirection;
                // A missing transitive flag counts as false, so only direct neighbours are
                // returned unless the request sets it to true.
                FSharpOption<bool> fSharpOption2 = request.transitive;
                bool flag = false;
                if (fSharpOption2 != null)
                {
                    bool value5 = fSharpOption2.Value;
                    flag = value5;
                }

                bool includeTransitive = flag;
                // The graph is read once, so both branches and the neighbour functions work on the
                // same graph instance.
                NamespaceDependencyGraph namespaceDependencyGraph = Tool.symbols.NamespaceDependencyGraph;
                FSharpList<NamespaceName> list;
                // In the transitive branch the graph is expanded from the query namespace through
                // the chosen neighbour function. In the direct branch there is a single lookup in
                // the chosen map.
                if (includeTransitive)
                {
                    FSharpFunc<NamespaceName, IEnumerable<NamespaceName>> adjacency;
                    if (direction == global::Vallavan.Services.ModelContextProtocol.Data.McpDirection.Out)
                    {
                        // UsingsLookup and UsagesLookup return an empty sequence for a namespace
                        // with no entry, so such a namespace adds no neighbours instead of causing
                        // an error.
                        adjacency = new UsingsLookup(namespaceDependencyGraph);
                    }
                    else
                    {
                        adjacency = new UsagesLookup(namespaceDependencyGraph);
                    }

                    // TransitiveClosure receives the start namespace and the neighbour function
                    // and returns a frozen set of names.
                    FrozenSet<NamespaceName> frozenSet = namespaceDependencyGraph.TransitiveClosure(resultValue2, adjacency);
                    // The query namespace is removed from the returned set, so it never lists
                    // itself. If the set came back as {A, B, C} for query A, the list holds B and
                    // C, in the set's order until they are sorted below.
                    list = SeqModule.ToList<NamespaceName>(SeqModule.Filter<NamespaceName>((FSharpFunc<NamespaceName, bool>)(new NotSourceNamespace(resultValue2)), frozenSet));
                }
                else
                {
                    FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> frozenDictionary;
                    if (direction == global::Vallavan.Services.ModelContextProtocol.Data.McpDirection.Out)
                    {
                        // Out reads Usings and any other direction reads Usages, the same choice
                        // made for the transitive branch.
                        frozenDictionary = namespaceDependencyGraph.Usings;
                    }
                    else
                    {
                        frozenDictionary = namespaceDependencyGraph.Usages;
                    }

                    FrozenDictionary<NamespaceName, FrozenSet<NamespaceName>> frozenDictionary2 = (frozenDictionary);
                    FrozenSet<NamespaceName> value6 = null;
                    FSharpOption<FrozenSet<NamespaceName>> fSharpOption3;
                    // A namespace that passed validation but has no entry in the map gives an
                    // empty list, not an error, so the result reports zero dependencies.
                    if (frozenDictionary2.TryGetValue(resultValue2, out value6))
                    {
                        FSharpOption<FrozenSet<NamespaceName>> fSharpOption4 = FSharpOption<FrozenSet<NamespaceName>>.Some(value6);
                        fSharpOption3 = fSharpOption4;
                    }
                    else
                    {
                        fSharpOption3 = null;
                    }

                    FSharpOption<FrozenSet<NamespaceName>> source = fSharpOption3;
                    if (source != null)
                    {
                        FSharpOption<FrozenSet<NamespaceName>> fSharpOption5 = source;
                        value6 = fSharpOption5.Value;
                        FrozenSet<NamespaceName> source2 = (value6);
                        // Self-references are removed here as well: a set {A, B} for query A
                        // becomes [B].
                        list = SeqModule.ToList<NamespaceName>(SeqModule.Filter<NamespaceName>((FSharpFunc<NamespaceName, bool>)(new NotSourceNamespaceDirect(resultValue2)), source2));
                    }
                    else
                    {
                        list = ListModule.Empty<NamespaceName>();
                    }
                }

                FSharpList<NamespaceName> source3 = list;
                // Names are sorted before mapping, using (upper-invariant name, name) as the key.
                // F# compares strings ordinally, so letter case is ignored first and only breaks
                // ties: "beta", "Alpha", "alpha" sort as Alpha, alpha, beta. Each sorted name then
                // becomes an entry through EntryMapper and Tool.toEntry, so the sorted order
                // carries over to the entries.
                FSharpList<NamespaceDependencyMcpData.DependencyEntry> source4 = ListModule.Map<NamespaceName, NamespaceDependencyMcpData.DependencyEntry>((FSharpFunc<NamespaceName, NamespaceDependencyMcpData.DependencyEntry>)(new EntryMapper(Tool, namespaces)), ListModule.SortBy<NamespaceName, Tuple<string, string>>((FSharpFunc<NamespaceName, Tuple<string, string>>)SortKeySelector.Instance, source3));
                FSharpList<NamespaceDependencyMcpData.DependencyEntry> fSharpList;
                // A Some module id keeps only the entries that ModuleFilter accepts; None keeps
                // every entry.
                if (item3.ResultValue != null)
                {
                    FSharpOption<Guid> fSharpOption6 = item3.ResultValue;
                    Guid value7 = fSharpOption6.Value;
                    fSharpList = ListModule.Filter<NamespaceDependencyMcpData.DependencyEntry>((FSharpFunc<NamespaceDependencyMcpData.DependencyEntry, bool>)new ModuleFilter(value7), source4);
                }
                else
                {
                    fSharpList = source4;
                }

                FSharpList<NamespaceDependencyMcpData.DependencyEntry> item5 = fSharpList;
                // Counted after the module filter and before paging, so the count is the full
                // number of matching entries and not the size of the page.
                int length = item5.Length;
                // resolveWith turns the request's optional paging input into the Limit and Offset
                // that are used both to cut the page and to describe it.
                PageRange<int, int> val5 = McpPagination.resolveWith(200, request.paging);
                // The result repeats the query: the namespace text through AlString, the direction
                // actually used (Out when none was given) and the transitive flag. Beside these it
                // holds the total, the page of entries from McpPagination.apply, and the page
                // description from McpPagination.result; both of those get the same limit and
                // offset.
                NamespaceDependencyMcpData.FindNamespaceDependenciesResult findNamespaceDependenciesResult = new NamespaceDependencyMcpData.FindNamespaceDependenciesResult(resultValue2.AlString, direction, includeTransitive, length, McpPagination.apply<NamespaceDependencyMcpData.DependencyEntry>(val5.Limit, val5.Offset, item5), McpPagination.result(length, val5.Limit, val5.Offset));
                global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> result = global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>.NewSuccess(findNamespaceDependenciesResult);
                // Stores the success in Data.Result and completes synchronously.
                return new ResumableCode<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>(new ResultSetter(result).Invoke);
            }

        }


        /// <summary>
        /// Holds a prebuilt Result and writes it into the state machine when run.
        /// ValidateRequestComputation stores its validation failure here.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SuccessResultSetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value;

            public SuccessResultSetter(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value)
            {
                this.value = value;
            }

            /// <summary>
            /// Always completes the step; it never suspends.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                // Writes the value that ResumptionRunner passes to SetResult once the step reports
                // completion.
                sm.Data.Result = this.value;
                // Returning true tells the resumable code machinery that this step finished
                // without suspending.
                return true;
            }
        }


        /// <summary>
        /// Neighbour function for the Out direction. It returns the Usings set of a namespace, or
        /// an empty sequence when the namespace has no entry.
        /// </summary>
        [Serializable]
        internal sealed class UsingsLookup : FSharpFunc<NamespaceName, IEnumerable<NamespaceName>>
        {
            /// <summary>
            /// The graph whose Usings map is read on every call.
            /// </summary>
            public NamespaceDependencyGraph depGraph;

            [DebuggerNonUserCode]
            internal UsingsLookup(NamespaceDependencyGraph depGraph)
            {
                this.depGraph = depGraph;
            }

            public override IEnumerable<NamespaceName> Invoke(NamespaceName ns)
            {
                FrozenSet<NamespaceName> value = null;
                FSharpOption<FrozenSet<NamespaceName>> fSharpOption;
                // TryGetValue is used because an indexer would throw for a namespace that has no
                // entry.
                if (depGraph.Usings.TryGetValue(ns, out value))
                {
                    FSharpOption<FrozenSet<NamespaceName>> fSharpOption2 = FSharpOption<FrozenSet<NamespaceName>>.Some(value);
                    fSharpOption = fSharpOption2;
                }
                else
                {
                    fSharpOption = null;
                }

                FSharpOption<FrozenSet<NamespaceName>> source = fSharpOption;
                if (source != null)
                {
                    FSharpOption<FrozenSet<NamespaceName>> fSharpOption3 = source;
                    value = fSharpOption3.Value;
                    FrozenSet<NamespaceName> source2 = (value);
                    // SeqModule.Cast exposes the frozen set as an IEnumerable<NamespaceName> for
                    // TransitiveClosure to walk.
                    return SeqModule.Cast<NamespaceName>(source2);
                }

                // A missing key means the namespace has no neighbours, not that something went
                // wrong.
                return SeqModule.Empty<NamespaceName>();
            }
        }


        /// <summary>
        /// Neighbour function for every direction other than Out. It returns the Usages set of a
        /// namespace, or an empty sequence when the namespace has no entry.
        /// </summary>
        [Serializable]
        internal sealed class UsagesLookup : FSharpFunc<NamespaceName, IEnumerable<NamespaceName>>
        {
            /// <summary>
            /// The graph whose Usages map is read on every call.
            /// </summary>
            public NamespaceDependencyGraph depGraph;

            [DebuggerNonUserCode]
            internal UsagesLookup(NamespaceDependencyGraph depGraph)
            {
                this.depGraph = depGraph;
            }

            public override IEnumerable<NamespaceName> Invoke(NamespaceName ns)
            {
                FrozenSet<NamespaceName> value = null;
                FSharpOption<FrozenSet<NamespaceName>> fSharpOption;
                // TryGetValue keeps namespaces with no recorded usages from throwing during the
                // expansion.
                if (depGraph.Usages.TryGetValue(ns, out value))
                {
                    FSharpOption<FrozenSet<NamespaceName>> fSharpOption2 = FSharpOption<FrozenSet<NamespaceName>>.Some(value);
                    fSharpOption = fSharpOption2;
                }
                else
                {
                    fSharpOption = null;
                }

                FSharpOption<FrozenSet<NamespaceName>> source = fSharpOption;
                if (source != null)
                {
                    FSharpOption<FrozenSet<NamespaceName>> fSharpOption3 = source;
                    value = fSharpOption3.Value;
                    FrozenSet<NamespaceName> source2 = (value);
                    return SeqModule.Cast<NamespaceName>(source2);
                }

                // No entry means no neighbours here, so the expansion adds nothing from this
                // namespace.
                return SeqModule.Empty<NamespaceName>();
            }
        }


        /// <summary>
        /// Filter for the transitive branch that drops the query namespace. It compares with F#
        /// generic equality, which calls the type's Equals rather than checking reference identity.
        /// </summary>
        [Serializable]
        internal sealed class NotSourceNamespace : FSharpFunc<NamespaceName, bool>
        {
            /// <summary>
            /// The namespace being queried, captured once for the filter.
            /// </summary>
            public NamespaceName queryNs;

            [DebuggerNonUserCode]
            internal NotSourceNamespace(NamespaceName queryNs)
            {
                this.queryNs = queryNs;
            }

            public override bool Invoke(NamespaceName ns)
            {
                return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<NamespaceName>(ns, queryNs);
            }
        }


        /// <summary>
        /// The same test as NotSourceNamespace, used in the direct branch to drop a namespace's
        /// reference to itself.
        /// </summary>
        [Serializable]
        internal sealed class NotSourceNamespaceDirect : FSharpFunc<NamespaceName, bool>
        {
            public NamespaceName queryNs;

            [DebuggerNonUserCode]
            internal NotSourceNamespaceDirect(NamespaceName queryNs)
            {
                this.queryNs = queryNs;
            }

            public override bool Invoke(NamespaceName ns)
            {
                return !LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<NamespaceName>(ns, queryNs);
            }
        }


        /// <summary>
        /// Sort key for the result: the name upper-cased with the invariant culture, followed by
        /// the name itself. One shared instance is used because the class holds nothing.
        /// </summary>
        [Serializable]
        internal sealed class SortKeySelector : FSharpFunc<NamespaceName, Tuple<string, string>>
        {
            internal static readonly SortKeySelector Instance = new SortKeySelector();

            [DebuggerNonUserCode]
            internal SortKeySelector()
            {
            }

            public override Tuple<string, string> Invoke(NamespaceName ns)
            {
                // For example, "System.IO" gives ("SYSTEM.IO", "System.IO"), so names that differ
                // only in case sit next to each other and are then ordered by their exact text.
                return new Tuple<string, string>(ns.AlString.ToUpperInvariant(), ns.AlString);
            }

        }


        /// <summary>
        /// Connects list mapping to Tool.toEntry, with the namespace index captured once and used
        /// for every name.
        /// </summary>
        [Serializable]
        internal sealed class EntryMapper : FSharpFunc<NamespaceName, NamespaceDependencyMcpData.DependencyEntry>
        {
            public FindNamespaceDependenciesTool Tool;

            /// <summary>
            /// The index captured in ValidateRequestComputation from Tool.symbols.Namespaces.
            /// </summary>
            public NamespaceSymbolIndex nsIndex;

            [DebuggerNonUserCode]
            internal EntryMapper(FindNamespaceDependenciesTool Tool, NamespaceSymbolIndex nsIndex)
            {
                this.Tool = Tool;
                this.nsIndex = nsIndex;
            }

            public override NamespaceDependencyMcpData.DependencyEntry Invoke(NamespaceName ns)
            {
                // Each call builds one entry for one dependency name; the entry's moduleIds are
                // what ModuleFilter checks later.
                return Tool.toEntry(nsIndex, ns);
            }
        }


        /// <summary>
        /// Predicate for narrowing by moduleId: an entry that gets true stays in the list.
        /// </summary>
        [Serializable]
        internal sealed class ModuleFilter : FSharpFunc<NamespaceDependencyMcpData.DependencyEntry, bool>
        {
            /// <summary>
            /// The module id already confirmed by TryGetModule during validation.
            /// </summary>
            public Guid modId;

            [DebuggerNonUserCode]
            internal ModuleFilter(Guid modId)
            {
                this.modId = modId;
            }

            public override bool Invoke(NamespaceDependencyMcpData.DependencyEntry e)
            {
                // The entry's module ids are passed to Analysis.ModuleIdLookup.ContainsModuleId
                // together with the requested id, and its answer decides whether the entry stays.
                FSharpList<Guid> moduleIds = e.moduleIds;
                return global::Analysis.ModuleIdLookup.ContainsModuleId<Guid>(modId, modId, moduleIds);
            }
        }


        /// <summary>
        /// Holds the success result built at the end of ValidateRequestComputation and writes it
        /// into Data.Result.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ResultSetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value;

            public ResultSetter(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value)
            {
                this.value = value;
            }

            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                // The builder later passes this value to SetResult.
                sm.Data.Result = this.value;
                // True completes the step without suspending.
                return true;
            }
        }


        /// <summary>
        /// Holds the UnknownError failure built by FailureHandler and writes it into Data.Result,
        /// so an exception still ends the task with a Result value.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ErrorResultSetter
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value;

            public ErrorResultSetter(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult> value)
            {
                this.value = value;
            }

            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>, AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.NamespaceDependencyMcpData.FindNamespaceDependenciesResult>>>> sm)
            {
                // Replaces whatever Data.Result held when the guarded code threw.
                sm.Data.Result = this.value;
                // Completing here finishes the task normally, with the failure as its result.
                return true;
            }
        }
    }
}
