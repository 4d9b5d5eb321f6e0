/*
 * Stops a running graph server as a chain of F# async closures. A traced entry step resets the
 * service's activation data and configuration, asks the server process token to shut down, and
 * then disposes and clears the SPARQL client. Each closure is an FSharpFunc whose Invoke builds
 * the next piece, and Delay and Bind put the work into continuations, so each stage starts only
 * after the one before it ends. Two try/with layers keep failures local: errors from the process
 * shutdown and from disposing the client are logged and swallowed, so the later stages still run.
 * The static constructor fills shared statics (JSON options, a port range and the service's trace)
 * and then publishes the init count that the traced steps check before they use trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Threading;
using Vallavan.Graph.Server;
using Vallavan.Basis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace GraphServerAsync
{
    internal static partial class GraphServerClosures
    {
        /// <summary>
        /// Shared serializer options built from JsonSerializerDefaults.Web, which gives camelCase
        /// property names and case-insensitive property matching. The static constructor assigns it
        /// once, and the field is readonly after that.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Text.Json.JsonSerializerOptions JsonOptions;
        /// <summary>
        /// Lazy sequence of candidate ports from 3000 through 4000 inclusive, which is 1001 values,
        /// each passed through GraphServerUtils.UShortIdentityFunc.Instance. Because it is a mapped
        /// sequence, every enumeration evaluates it again from the start.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly global::System.Collections.Generic.IEnumerable<ushort> Ports;
        /// <summary>
        /// Nothing in this static constructor assigns it, so it starts at 0.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitCounter;
        /// <summary>
        /// Runs once before these statics are first used. The order matters: trace is assigned
        /// before instanceCount is published, so a step that reads instanceCount as 2 also sees
        /// trace set.
        /// </summary>
        static GraphServerClosures()
        {
            global::GraphServerAsync.GraphServerClosures.JsonOptions = new global::System.Text.Json.JsonSerializerOptions(global::System.Text.Json.JsonSerializerDefaults.Web);
            // RangeUInt16 takes start, step and end. Here it yields 3000, 3001, 3002 and so on, up
            // to and including 4000.
            global::GraphServerAsync.GraphServerClosures.Ports = global::Microsoft.FSharp.Collections.SeqModule.Map<ushort, ushort>((global::Microsoft.FSharp.Core.FSharpFunc<ushort, ushort>)global::Vallavan.Graph.Server.GraphServerUtils.UShortIdentityFunc.Instance, global::Microsoft.FSharp.Core.Operators.CreateSequence<ushort>(global::Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeUInt16((ushort)3000, (ushort)1, (ushort)4000)));
            // Builds the trace that every stop step uses to open activities, on top of the shared
            // PrismActivitySources.activitySource.
            global::Vallavan.Graph.Server.GraphServerService.trace = new global::Vallavan.Basis.Trace<global::Vallavan.Graph.Server.GraphServerService>(global::Vallavan.Basis.PrismActivitySources.activitySource);
            // Volatile.Write has release ordering, so the trace assignment above becomes visible
            // no later than the value 2. Readers pair it with Volatile.Read and call
            // FailStaticInit when they see less than 2.
            global::System.Threading.Volatile.Write(ref global::Vallavan.Graph.Server.GraphServerService.instanceCount, 2);
        }

        /// <summary>
        /// Entry closure of the stop sequence. It takes unit, holds the service and the caller's
        /// progress sink, and returns the whole stop as one async wrapped in a traced activity.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DeactivateAndResetStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Service whose process token, SPARQL client, activation data and configuration the
            /// later steps read and clear.
            /// </summary>
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Caller's progress sink. It is handed on unchanged to StopProcessBody, which wraps
            /// it.
            /// </summary>
            public global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress;
            internal DeactivateAndResetStep(global::Vallavan.Graph.Server.GraphServerService @this, global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress) { this.@this = @this; this.progress = progress; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Guard before trace is touched. A count below 2 means the static constructor has
                // not yet published trace, so FailStaticInit raises an exception rather than
                // letting an unset trace be used.
                if (global::System.Threading.Volatile.Read(ref global::Vallavan.Graph.Server.GraphServerService.instanceCount) < 2)
                {
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                else
                {
                }

                // The activity is created when Invoke runs, which is before the returned async
                // starts.
                global::System.Diagnostics.Activity activity = global::Vallavan.Graph.Server.GraphServerService.trace.Info("DeactivateAndResetStateAsync");
                // Using disposes the activity when the body's async ends, whether it completes or
                // fails, so the activity spans the whole stop.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(activity, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.StopProcessBody(this.@this, progress));
            }
        }

        /// <summary>
        /// Body that runs inside the outer activity; it ignores the Activity argument. It resets
        /// state right away, then returns the cancel-token stage followed by the SPARQL stage.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StopProcessBody : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Service whose fields this body clears; the same instance is passed to every later
            /// step.
            /// </summary>
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Caller's progress sink, wrapped below into the ObservableProgressInfo that the
            /// stages share.
            /// </summary>
            public global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress;
            internal StopProcessBody(global::Vallavan.Graph.Server.GraphServerService @this, global::System.IProgress<global::Vallavan.Basis.ProgressInfo> progress) { this.@this = @this; this.progress = progress; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity _arg2)
            {
                // Start time of the stop. ClearSparqlClientStep turns it into the elapsed time it
                // logs at the end.
                long timestamp = global::System.Diagnostics.Stopwatch.GetTimestamp();
                global::Vallavan.Basis.ObservableProgressInfo progress;
                // Wraps the caller's IProgress, so title, step and completion updates from every
                // stage go through this one object.
                global::Vallavan.Basis.ObservableProgressInfo observableProgressInfo = new global::Vallavan.Basis.ObservableProgressInfo();
                observableProgressInfo.Progress = this.progress;
                progress = observableProgressInfo;
                // Declares 5 units of work. Later in this chain the SPARQL stage calls Step once,
                // and the last step calls Complete.
                progress.SetTotal(5u);
                // Cleared before any asynchronous work, so readers of the service see no
                // activation data or configuration even while the process is still shutting down.
                this.@this.activationData = null;
                this.@this.configuration = null;
                // Title shown while the first stage, the process shutdown, runs.
                progress.Title = "Stopping graph server process";
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
                // First stage: the process-token cancel, delayed so that it starts only when the
                // bind below runs it.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.CancelProcessTokenStep(this.@this));
                // Wraps the cancel stage in try/with. StopWithErrorHandling keeps its own
                // reference to the current computation1 here, so reassigning computation1 on the
                // next line does not change which stage it guards.
                computation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.StopWithErrorHandling(this.@this, computation1));
                // Second stage, stored in the same variable: it removes the SPARQL client after
                // the first stage ends.
                computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.RemoveSparqlStep(this.@this, timestamp, progress));
                // Bind continuation that ignores the first stage's unit result and returns the
                // second stage.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2 = (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.ConstantAsyncStep(computation1);
                // Runs the guarded cancel stage and then the SPARQL stage. CancelErrorHandler
                // accepts every exception, so the second stage runs even when the shutdown fails.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.SequenceAsyncStep(computation, part2));
            }
        }

        /// <summary>
        /// Catch filter for the cancel stage; it handles exceptions of any type.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancelErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Service whose logger receives the error.
            /// </summary>
            public global::Vallavan.Graph.Server.GraphServerService @this;
            internal CancelErrorHandler(global::Vallavan.Graph.Server.GraphServerService @this) { this.@this = @this; }
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
            {
                // LogErrorSafely records the exception with a fixed message and no format
                // arguments.
                global::Vallavan.Basis.Typex_ILogger.LogErrorSafely(this.@this.logger, ex, "Error canceling or disposing graph server process token", global::System.Array.Empty<global::System.Object>());
                // Some marks the exception as handled: the empty async takes the place of the
                // failed stage, and the sequence continues with unit. Returning None would let the
                // exception continue outward.
                return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Async body that runs computation under try/with, with CancelErrorHandler as the filter.
        /// ctxt carries the continuations to resume once the stage or its handler ends.
        /// </summary>
        [global::System.Serializable]
        internal sealed class StopWithErrorHandling : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Delayed cancel stage that this body guards.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            internal StopWithErrorHandling(global::Vallavan.Graph.Server.GraphServerService @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) { this.@this = @this; this.computation = computation; }
            /// <summary>
            /// Each call creates a new CancelErrorHandler, bound to the same service.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new global::GraphServerAsync.GraphServerClosures.CancelErrorHandler(this.@this));
            }
        }

        /// <summary>
        /// Bind continuation that discards its unit argument and returns a prebuilt async. Every
        /// call returns the same instance.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantAsyncStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// Prebuilt stage that runs after the guarded one.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConstantAsyncStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Async body for running one stage and then another. Bind starts computation1 and passes
        /// its unit result to part2, whose async then runs with the same ctxt. If computation1
        /// raises an exception that is not handled, part2 is not called.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SequenceAsyncStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// First stage, here the cancel stage already wrapped in try/with.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
            /// <summary>
            /// Continuation that yields the second stage.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SequenceAsyncStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }

        /// <summary>
        /// Shuts down the server process if the service holds a process token; otherwise it
        /// completes immediately.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancelProcessTokenStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            internal CancelProcessTokenStep(global::Vallavan.Graph.Server.GraphServerService @this) { this.@this = @this; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Snapshot of the field; the rest of this step works from this value.
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.ProcessToken> processToken = this.@this.serverProcessToken;
                // An F# option is null when it is None. A null here means there is no process
                // token, so the step completes with nothing to do.
                if (processToken != null)
                {
                }
                else
                {
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Basis.ProcessToken> someToken = processToken;
                // Token to shut down; it is passed into CancelTokenBody.
                global::Vallavan.Basis.ProcessToken processToken1 = someToken.Value;
                // Same init guard as the entry step, because trace is used next.
                if (global::System.Threading.Volatile.Read(ref global::Vallavan.Graph.Server.GraphServerService.instanceCount) < 2)
                {
                    global::Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                else
                {
                }

                // Opens an activity for the cancel. Using disposes it when CancelTokenBody's async
                // ends.
                global::System.Diagnostics.Activity activity = global::Vallavan.Graph.Server.GraphServerService.trace.Info("serverProcessToken.Cancel");
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(activity, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.CancelTokenBody(this.@this, processToken1));
            }
        }

        /// <summary>
        /// Catch filter around the process shutdown that tolerates only ObjectDisposedException.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ObjectDisposedHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Cancel activity on which a tolerated exception is recorded.
            /// </summary>
            public global::System.Diagnostics.Activity span;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ObjectDisposedHandler(global::System.Diagnostics.Activity span)
            {
                this.span = span;
            }

            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception x)
            {
                // The as-cast gives null for any other exception type, which selects the rethrow
                // branch.
                global::System.ObjectDisposedException objectDisposedException = x as global::System.ObjectDisposedException;
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
                if (objectDisposedException != null)
                {
                    global::System.ObjectDisposedException disposedException = objectDisposedException;
                    // Records the exception on the span instead of failing, then continues with an
                    // empty async.
                    global::Vallavan.Basis.Typex_OTel.AddException(span, disposedException);
                    computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                else
                {
                    // Rethrows the original exception with its stack trace kept, so the exception
                    // leaves this handler and propagates outward toward the cancel stage's own
                    // try/with.
                    global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(x).Throw();
                    // Never reached, because Throw always throws; the assignment only satisfies C#
                    // definite assignment.
                    computation = null;
                }

                // Only the ObjectDisposedException branch gets here, so the returned option always
                // holds the empty async.
                return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(computation);
            }
        }

        /// <summary>
        /// Async body that runs the shutdown under try/with, with ObjectDisposedHandler as the
        /// filter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TryWithSpanAsync : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// Activity passed to the filter for recording exceptions.
            /// </summary>
            public global::System.Diagnostics.Activity span;
            /// <summary>
            /// Delayed shutdown stage that this body guards.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal TryWithSpanAsync(global::System.Diagnostics.Activity span, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
            {
                this.span = span;
                this.computation = computation;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new global::GraphServerAsync.GraphServerClosures.ObjectDisposedHandler(this.span));
            }
        }

        /// <summary>
        /// Body that runs inside the cancel activity. It receives that activity as span and uses it
        /// both for the killed event and for recording tolerated errors.
        /// </summary>
        [global::System.Serializable]
        internal sealed class CancelTokenBody : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Token whose ShutdownAsync is called.
            /// </summary>
            public global::Vallavan.Basis.ProcessToken processToken;
            internal CancelTokenBody(global::Vallavan.Graph.Server.GraphServerService @this, global::Vallavan.Basis.ProcessToken processToken) { this.@this = @this; this.processToken = processToken; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity span)
            {
                // Delayed, so ShutdownAsync is called only when the try/with starts it. That
                // places any exception from the call itself within the handler's reach.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.ShutdownProcessStep(this.@this, this.processToken, span));
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.TryWithSpanAsync(span, computation));
            }
        }

        /// <summary>
        /// Continuation that looks at how the process shutdown ended.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ShutdownKindHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.ProcessShutdownKind, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Cancel activity that receives the killed event.
            /// </summary>
            public global::System.Diagnostics.Activity span;
            internal ShutdownKindHandler(global::Vallavan.Graph.Server.GraphServerService @this, global::System.Diagnostics.Activity span) { this.@this = @this; this.span = span; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Vallavan.Basis.ProcessShutdownKind _arg4)
            {
                // Tag 1 is the case this handler reports as the process having been killed. Every
                // other case completes without further action.
                if (_arg4.Tag == 1)
                {
                }
                else
                {
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                // Adds a named event to the cancel activity and logs a warning. Neither action
                // stops the chain; the step still ends with an empty async.
                global::Vallavan.Basis.Typex_OTel.AddEvent(this.span, "GraphServerProcessKilled");
                this.@this.logger.Warning("Graph server process was killed");
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the ShutdownAsync result to ShutdownKindHandler within the current activation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ShutdownBindStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            public global::System.Diagnostics.Activity span;
            /// <summary>
            /// Async from ShutdownAsync whose result is the shutdown kind.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.ProcessShutdownKind> computation;
            internal ShutdownBindStep(global::Vallavan.Graph.Server.GraphServerService @this, global::System.Diagnostics.Activity span, global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.ProcessShutdownKind> computation) { this.@this = @this; this.span = span; this.computation = computation; }
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Vallavan.Basis.ProcessShutdownKind>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Basis.ProcessShutdownKind, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.ShutdownKindHandler(this.@this, this.span));
            }
        }

        /// <summary>
        /// Starts the token's shutdown with a two-second timeout and hands the outcome to
        /// ShutdownKindHandler.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ShutdownProcessStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            public global::Vallavan.Basis.ProcessToken processToken;
            public global::System.Diagnostics.Activity span;
            internal ShutdownProcessStep(global::Vallavan.Graph.Server.GraphServerService @this, global::Vallavan.Basis.ProcessToken processToken, global::System.Diagnostics.Activity span) { this.@this = @this; this.processToken = processToken; this.span = span; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The timeout is passed as Some(2 seconds). What happens when it elapses is
                // decided inside ProcessToken.ShutdownAsync.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Vallavan.Basis.ProcessShutdownKind> computation = this.processToken.ShutdownAsync(global::Microsoft.FSharp.Core.FSharpOption<global::System.TimeSpan>.Some(System.TimeSpan.FromSeconds(2.0)));
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.ShutdownBindStep(this.@this, this.span, computation));
            }
        }

        /// <summary>
        /// Second stage of the stop: it drops the process token, reports progress, then disposes
        /// and clears the SPARQL client.
        /// </summary>
        [global::System.Serializable]
        internal sealed class RemoveSparqlStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            /// <summary>
            /// Start timestamp from StopProcessBody, passed on to the final step.
            /// </summary>
            public long timestamp;
            /// <summary>
            /// Shared progress object from StopProcessBody.
            /// </summary>
            public global::Vallavan.Basis.ObservableProgressInfo progress;
            internal RemoveSparqlStep(global::Vallavan.Graph.Server.GraphServerService @this, long timestamp, global::Vallavan.Basis.ObservableProgressInfo progress) { this.@this = @this; this.timestamp = timestamp; this.progress = progress; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Cleared only after the cancel stage has ended, either normally or with an error
                // that was logged, so the service drops the token in both cases.
                this.@this.serverProcessToken = null;
                // Reports one of the 5 declared progress units, with this stage's text.
                this.progress.Step("Removing SPARQL client");
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
                // Dispose stage, delayed until the bind below runs it.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.DisposeSparqlClientStep(this.@this));
                // try/with around the dispose. Any disposal error is logged by
                // SparqlDisposeErrorHandler and swallowed. As in StopProcessBody, the wrapper
                // keeps the current computation1 before the variable is reassigned.
                computation = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.TryWithSparqlDispose(this.@this, computation1));
                // Final stage, which runs after disposal whether or not disposal failed.
                computation1 = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.ClearSparqlClientStep(this.@this, this.timestamp, this.progress));
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2 = (global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>)new global::GraphServerAsync.GraphServerClosures.ConstantSparqlStep(computation1);
                // Same two-stage shape as StopProcessBody: the guarded dispose, then the
                // clear-and-report step.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>((global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>)new global::GraphServerAsync.GraphServerClosures.SequenceSparqlStep(computation, part2));
            }
        }

        /// <summary>
        /// Catch filter for the SPARQL dispose: it logs every exception and treats it as handled.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SparqlDisposeErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            internal SparqlDisposeErrorHandler(global::Vallavan.Graph.Server.GraphServerService @this) { this.@this = @this; }
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
            {
                // Logs with a fixed message and no format arguments.
                global::Vallavan.Basis.Typex_ILogger.LogErrorSafely(this.@this.logger, ex, "Error disposing SPARQL client", global::System.Array.Empty<global::System.Object>());
                // Some with an empty async means handled, so the clear step still runs.
                return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Async body that runs the dispose stage under try/with, with SparqlDisposeErrorHandler as
        /// the filter.
        /// </summary>
        [global::System.Serializable]
        internal sealed class TryWithSparqlDispose : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            internal TryWithSparqlDispose(global::Vallavan.Graph.Server.GraphServerService @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation) { this.@this = @this; this.computation = computation; }
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, (global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>)new global::GraphServerAsync.GraphServerClosures.SparqlDisposeErrorHandler(this.@this));
            }
        }

        /// <summary>
        /// Bind continuation that ignores the dispose stage's unit result and returns the clear
        /// stage.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantSparqlStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConstantSparqlStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Runs the guarded dispose stage and then the clear stage, in that order, within one
        /// activation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SequenceSparqlStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SequenceSparqlStep(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }

        /// <summary>
        /// Disposes the SPARQL client if one is present. It leaves the field set;
        /// ClearSparqlClientStep clears it afterwards.
        /// </summary>
        [global::System.Serializable]
        internal sealed class DisposeSparqlClientStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            internal DisposeSparqlClientStep(global::Vallavan.Graph.Server.GraphServerService @this) { this.@this = @this; }
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.SparqlHttpClient> sparqlClient = this.@this.sparqlClient;
                // A null option is None: there is no client and nothing to dispose.
                if (sparqlClient != null)
                {
                }
                else
                {
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.Server.SparqlHttpClient> someClient = sparqlClient;
                // Disposed synchronously through IDisposable. An exception thrown here goes to
                // SparqlDisposeErrorHandler.
                global::Vallavan.Graph.Server.SparqlHttpClient sparqlHttpClient = someClient.Value;
                ((global::System.IDisposable)sparqlHttpClient).Dispose();
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class ClearSparqlClientStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            public global::Vallavan.Graph.Server.GraphServerService @this;
            public long timestamp;
            public global::Vallavan.Basis.ObservableProgressInfo progress;
            /// <summary>
            /// Captures the start timestamp and the shared progress object created in
            /// StopProcessBody.
            /// </summary>
            internal ClearSparqlClientStep(global::Vallavan.Graph.Server.GraphServerService @this, long timestamp, global::Vallavan.Basis.ObservableProgressInfo progress)
            {
                this.@this = @this;
                this.timestamp = timestamp;
                this.progress = progress;
            }

            /// <summary>
            /// Drops the (already disposed) client reference, logs the time the stop took and
            /// completes the progress.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                this.@this.sparqlClient = null;
                // Measured from the timestamp taken in StopProcessBody, so the figure covers the
                // whole stop, including the process shutdown.
                global::System.TimeSpan elapsed = global::System.Diagnostics.Stopwatch.GetElapsedTime(this.timestamp);
                // The activity only carries the message. The ?. operator skips Dispose when no
                // activity was returned, and Dispose ends the activity at once.
                global::Vallavan.Graph.Server.GraphServerService.trace.Info($"Graph server stopped in {elapsed}")?.Dispose();
                // Last call in the chain, completing the shared progress object.
                this.progress.Complete();
                // Completes the whole stop sequence with unit.
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

    }
}
