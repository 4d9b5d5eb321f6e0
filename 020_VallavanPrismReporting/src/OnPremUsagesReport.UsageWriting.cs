/*
 * Writes usage rows to one shared StreamWriter as a chain of F# async steps, each a small function
 * object that binds one computation to the next. ProgressWorkflowBinder runs a prior computation
 * and then ForEachUsageWorkflow. That workflow walks the usage/declaration array in order and,
 * after the last element, marks progress complete. For each element, UsageLineWriter writes the
 * usage node, DeclWriteBinder and DeclWriteStep write the declaration node, and ScopeWriteBinder
 * hands the scope flag to ScopeWriteStep. Every write is bound before the next one starts, so no
 * two writes from this chain are pending on the writer at once.
 */
using System;
using System.IO;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Basis;

namespace Vallavan.Prism.Reporting
{
    public static partial class OnPremUsagesReport
    {
        // Writes the usage row, then the declaration row, for one usage/declaration pair.
        internal sealed class UsageLineWriter : FSharpFunc<Tuple<FlatGraphNode, FlatGraphNode, bool>, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Every element of the loop uses this same writer, so each element's rows follow the
            /// previous element's rows in array order.
            /// </summary>
            public StreamWriter output;

            internal UsageLineWriter(StreamWriter output)
            {
                this.output = output;
            }

            public override FSharpAsync<Unit> Invoke(Tuple<FlatGraphNode, FlatGraphNode, bool> usageXdecl)
            {
                FlatGraphNode usage = usageXdecl.Item1;
                bool isObjectScope = usageXdecl.Item3;
                FlatGraphNode decl = usageXdecl.Item2;
                // WriteNodeAsync starts its Task as soon as Invoke is called, not when the
                // workflow is bound. AwaitTask only waits for it. The For loop calls Invoke for an
                // element only after the previous element's workflow has finished, so writes still
                // do not overlap.
                FSharpAsync<Unit> writeUsage = FSharpAsync.AwaitTask(WriteNodeAsync(output, usage));
                // The declaration row is written through DeclWriteBinder only after the usage
                // write has completed. A failed usage write skips it.
                return AsyncPrimitives.MakeAsync<Unit>(new DeclWriteBinder(output, isObjectScope, decl, writeUsage));
            }
        }

        /// <summary>
        /// Wraps an already built workflow as a continuation that ignores its unit argument, so it
        /// can be used as the second half of a Bind.
        /// </summary>
        internal sealed class DeferredComputation : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public FSharpAsync<Unit> computation2;

            internal DeferredComputation(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                // Returns the same instance on every call. It stays inert until bound because it
                // was built with Delay.
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 in the caller's async context and continues with part2 only on
        /// success. An exception or cancellation in computation1 passes straight through and part2
        /// never runs.
        /// </summary>
        internal sealed class SequenceBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation1;
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            internal SequenceBinder(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation1, part2);
            }
        }

        // Emits one row pair per cross-object call site, then reports completion.
        internal sealed class ForEachUsageWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ObservableProgressInfo progress;
            public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;
            public StreamWriter output;

            internal ForEachUsageWorkflow(ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray, StreamWriter output)
            {
                this.progress = progress;
                this.usageXdeclArray = usageXdeclArray;
                this.output = output;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // One UsageLineWriter is shared by all elements. For runs its workflow once per
                // element, in array order. An empty array writes no rows but still reaches the
                // progress step.
                FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.For(
                    usageXdeclArray,
                    new UsageLineWriter(output));

                // Without Delay, ProgressCompleter would run here and mark the report completed
                // before any row was written.
                FSharpAsync<Unit> computation2 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
                    new ProgressCompleter(progress));

                // The completion step is sequenced strictly after the whole loop, so progress
                // reports completion only after every row pair has succeeded.
                return AsyncPrimitives.MakeAsync<Unit>(
                    new SequenceBinder(computation1, new DeferredComputation(computation2)));
            }
        }

        /// <summary>
        /// Runs computation first. Only after it succeeds is ForEachUsageWorkflow invoked to build
        /// the per-usage loop, so no usage row is written before computation finishes.
        /// </summary>
        internal sealed class ProgressWorkflowBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public ObservableProgressInfo progress;
            public Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray;
            public StreamWriter output;
            public FSharpAsync<Unit> computation;

            internal ProgressWorkflowBinder(ObservableProgressInfo progress, Tuple<FlatGraphNode, FlatGraphNode, bool>[] usageXdeclArray, StreamWriter output, FSharpAsync<Unit> computation)
            {
                this.progress = progress;
                this.usageXdeclArray = usageXdeclArray;
                this.output = output;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ForEachUsageWorkflow(progress, usageXdeclArray, output));
            }
        }

        /// <summary>
        /// Continuation that runs after the usage row has been written. It writes the declaration
        /// node and then passes the scope flag on.
        /// </summary>
        internal sealed class DeclWriteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public StreamWriter output;
            public bool isObjectScope;
            public FlatGraphNode decl;

            internal DeclWriteStep(StreamWriter output, bool isObjectScope, FlatGraphNode decl)
            {
                this.output = output;
                this.isObjectScope = isObjectScope;
                this.decl = decl;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // This Task starts only when the continuation runs, which is after the usage write
                // has completed.
                FSharpAsync<Unit> writeDecl = FSharpAsync.AwaitTask(WriteNodeAsync(output, decl));
                return AsyncPrimitives.MakeAsync<Unit>(new ScopeWriteBinder(output, isObjectScope, writeDecl));
            }
        }

        internal sealed partial class ScopeWriteStep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Carries the writer and the current element's Item3 scope flag into the step that
            /// follows the declaration row.
            /// </summary>
            public StreamWriter output;
            public bool isObjectScope;

            internal ScopeWriteStep(StreamWriter output, bool isObjectScope)
            {
                this.output = output;
                this.isObjectScope = isObjectScope;
            }
        }

        internal sealed class SuccessContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            /// <summary>
            /// Stateless, so a single shared instance serves every use.
            /// </summary>
            internal static readonly SuccessContinuation SuccessInstance = new SuccessContinuation();

            internal SuccessContinuation()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Unit is represented as null, so this completes the context with the unit value.
                return AsyncActivation<Unit>.Success(ctxt, null);
            }
        }

        internal sealed class ZeroWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Stateless shared instance, used as the final continuation after a write.
            /// </summary>
            internal static readonly ZeroWorkflow ZeroInstance = new ZeroWorkflow();

            internal ZeroWorkflow()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Produces a workflow that succeeds immediately without doing any I/O.
                return AsyncPrimitives.MakeAsync<Unit>(SuccessContinuation.SuccessInstance);
            }
        }

        internal sealed class ZeroBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public FSharpAsync<Unit> computation;

            internal ZeroBinder(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Waits for computation to finish, then completes with unit. An exception from the
                // write still propagates instead of reaching ZeroWorkflow.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ZeroWorkflow.ZeroInstance);
            }
        }

        /// <summary>
        /// Writes the writer's line terminator and finishes only once that write has completed.
        /// </summary>
        internal sealed class NewLineWriter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public StreamWriter output;

            internal NewLineWriter(StreamWriter output)
            {
                this.output = output;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // WriteLineAsync with no argument writes just StreamWriter.NewLine. The Task
                // starts here, when the continuation runs.
                FSharpAsync<Unit> writeNewLine = FSharpAsync.AwaitTask(output.WriteLineAsync());
                return AsyncPrimitives.MakeAsync<Unit>(new ZeroBinder(writeNewLine));
            }
        }

        /// <summary>
        /// Runs computation, then ends the current row by writing a line terminator to the same
        /// writer.
        /// </summary>
        internal sealed class NewLineBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public StreamWriter output;
            public FSharpAsync<Unit> computation;

            internal NewLineBinder(StreamWriter output, FSharpAsync<Unit> computation)
            {
                this.output = output;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new NewLineWriter(output));
            }
        }

        /// <summary>
        /// Binds the declaration write to the scope step. The flag is not examined here, only
        /// forwarded.
        /// </summary>
        internal sealed class ScopeWriteBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public StreamWriter output;
            public bool isObjectScope;
            public FSharpAsync<Unit> computation;

            internal ScopeWriteBinder(StreamWriter output, bool isObjectScope, FSharpAsync<Unit> computation)
            {
                this.output = output;
                this.isObjectScope = isObjectScope;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new ScopeWriteStep(output, isObjectScope));
            }
        }

        /// <summary>
        /// Waits for the usage write, then continues with DeclWriteStep, which carries the same
        /// writer, flag and declaration forward.
        /// </summary>
        internal sealed class DeclWriteBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public StreamWriter output;
            public bool isObjectScope;
            public FlatGraphNode decl;
            public FSharpAsync<Unit> computation;

            internal DeclWriteBinder(StreamWriter output, bool isObjectScope, FlatGraphNode decl, FSharpAsync<Unit> computation)
            {
                this.output = output;
                this.isObjectScope = isObjectScope;
                this.decl = decl;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, new DeclWriteStep(output, isObjectScope, decl));
            }
        }

        /// <summary>
        /// Runs once, after the last element of the loop, because ForEachUsageWorkflow reaches it
        /// only through Delay and the sequencing Bind.
        /// </summary>
        internal sealed class ProgressCompleter : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ObservableProgressInfo progress;

            internal ProgressCompleter(ObservableProgressInfo progress)
            {
                this.progress = progress;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The stage number and label are passed to GoTo as they stand.
                progress.GoTo(4u, "Completed");
                // Zero returns an already completed unit workflow, so nothing else happens after
                // the progress update.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }
    }
}

namespace Reporting.Defaults
{
    /// <summary>
    /// Holds a single static tracer shared by the reporting code.
    /// </summary>
    internal static class ReportTracing
    {
        /// <summary>
        /// nameof yields only the simple class name "OnPremUsagesReport", without its namespace, so
        /// that is the name the tracer is created with.
        /// </summary>
        internal static readonly ATrace ReportTrace =
            Tracers.atrace(nameof(Vallavan.Prism.Reporting.OnPremUsagesReport));
    }
}
