/*
 * Builds the asynchronous steps an agent runs when its work state changes, as F# Async
 * computations assembled from function objects that each carry the agent in an @this field.
 * StateUpdateWorkflow is the entry point: it leaves states with tag 3 or 4 in place, skips updates
 * that equal the current state, and otherwise opens a trace activity and hands off to
 * ApplyStateWorkflow. ApplyStateWorkflow stores the new state on the agent, runs the change
 * notification under a guard that logs any exception as a warning, and then logs the transition.
 * The notification depends on the new state's tag. Tags 0 and 1 raise the event synchronously.
 * Every other tag adjusts the extraction pin, raises the event asynchronously, and then settles
 * the agent's completion with the commit value, the failure's exception, or cancellation.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Workspace;
using Unit = Microsoft.FSharp.Core.Unit;

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        /// <summary>
        /// Runs before any static member of this class is used, so the agent's shared trace exists
        /// before any closure here reads it.
        /// </summary>
        static AsyncClosures()
        {
            // Every activity opened in StateUpdateWorkflow comes from this trace, which is bound
            // to the shared activity source.
            Vallavan.Workspace.PackageCacheModuleAgent.trace = new Vallavan.Basis.Trace<Vallavan.Workspace.PackageCacheModuleAgent>(Vallavan.Basis.PrismActivitySources.activitySource);
            // The volatile write makes the value 1 visible to other threads, and
            // StateUpdateWorkflow checks for it before touching the trace. If this constructor has
            // not finished, that check sees 0 and raises a static-initialization failure instead
            // of using an unset trace.
            System.Threading.Volatile.Write(ref Vallavan.Workspace.PackageCacheModuleAgent.moduleLoadCount, 1);
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitFlag;
        /// <summary>
        /// A parameterless step that yields the async builder's Zero, the empty computation that
        /// completes with unit and does nothing. One shared Instance is enough because it holds no
        /// state.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EmptyWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EmptyWorkflow()
            {
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }

            /// <summary>
            /// The single shared instance. Callers can reuse it because Invoke never reads or
            /// writes fields.
            /// </summary>
            internal static readonly global::PackageCacheAsync.AsyncClosures.EmptyWorkflow Instance = new global::PackageCacheAsync.AsyncClosures.EmptyWorkflow();
        }

        [global::System.Serializable]
        internal sealed partial class StateUpdateWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// The agent whose state, options and event every step below reads or changes. It is
            /// hidden from debugger variable views.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The state that was requested. It is compared with the agent's current state when
            /// Invoke runs, not when this object is built.
            /// </summary>
            public Vallavan.Workspace.PackageCacheModuleAgentState newState;
            /// <summary>
            /// Decides whether the requested state is applied. A current state with tag 3 or 4
            /// blocks any change. An equal state gives the empty computation. Otherwise the
            /// activity-wrapped ApplyStateWorkflow is returned. For example, current tag 2 and
            /// requested tag 3 applies the change, while current tag 3 and requested tag 2 is only
            /// logged at debug level.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The state is read once, here, so the terminal check, the equality check and the
                // oldState later passed on for logging all see the same value.
                Vallavan.Workspace.PackageCacheModuleAgentState oldState = this.@this.state;
                bool isTerminal;
                // Tags 3 and 4 count as terminal. NotifyStateChangedWorkflow handles them by
                // releasing the extraction pin and settling the completion, so leaving them must
                // not happen.
                switch (oldState.Tag)
                {
                    case 3:
                    case 4:
                        isTerminal = true;
                        break;
                    default:
                        isTerminal = false;
                        break;
                }
                if (isTerminal)
                {
                    // A terminal state ignores every update. A different requested state is
                    // reported at debug level so the dropped transition stays visible, and the
                    // agent's state is left unchanged.
                    if (!oldState.Equals(this.newState, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                    {
                        this.@this.options.Logger.Debug<string, string, string>("{agent:l} ignoring state update from terminal {oldState} to {newState}.", this.@this.agentDescriptor, oldState.Descriptor, this.newState.Descriptor);
                        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    }
                    // Asking again for the terminal state the agent already holds is silent and
                    // does nothing.
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Equality uses F# generic equality, so a requested state equal to the current one
                // triggers no notification and no log entry.
                if (!oldState.Equals(this.newState, global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer))
                {
                    // A count below 1 means the static constructor did not complete. Failing here
                    // avoids calling Verbose on a trace that may not be set.
                    if (System.Threading.Volatile.Read(ref Vallavan.Workspace.PackageCacheModuleAgent.moduleLoadCount) < 1)
                    {
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                    }

                    // The activity is created eagerly, when the update is chosen, not when the
                    // returned computation runs.
                    System.Diagnostics.Activity activity = Vallavan.Workspace.PackageCacheModuleAgent.trace.Verbose("updateWorkStateAsync");
                    // The builder's Using passes the activity to ApplyStateWorkflow and disposes
                    // it once that computation finishes or fails. The notification and the log
                    // line therefore fall inside the activity's span.
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Using<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Core.Unit>(activity, new global::PackageCacheAsync.AsyncClosures.ApplyStateWorkflow(this.@this, this.newState, oldState));
                }
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class ApplyStateWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Diagnostics.Activity, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// The agent that receives the new state and whose logger and event the later steps
            /// use.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            public Vallavan.Workspace.PackageCacheModuleAgentState newState;

            /// <summary>
            /// The state in force before the update, used only by the log message.
            /// </summary>
            public Vallavan.Workspace.PackageCacheModuleAgentState oldState;
            /// <summary>
            /// Runs when the Using scope starts. It assigns the state at once, then returns a
            /// two-step sequence: the guarded notification first, the log line second. The activity
            /// argument is not used; holding it in Using is enough to time the work.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Diagnostics.Activity activity)
            {
                // The state is stored before any event handler runs. Handlers, and code they call
                // back into, therefore see the new state, not the old one.
                this.@this.state = this.newState;
                // Delay defers NotifyStateChangedWorkflow's Invoke until the computation runs.
                // Work such as releasing the pin therefore happens inside the exception guard
                // built next.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> notifyComputation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.NotifyStateChangedWorkflow(this.@this, this.newState));
                // Wraps the notification so that any exception is logged as a warning and
                // swallowed. The log step still runs, and the update never fails its caller
                // because a handler threw.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> guardedNotify = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.TryWithWorkflow(this.@this, notifyComputation));
                // Also delayed, so the message is written only after the notification has
                // finished.
                global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> logComputation = global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.LogStateChangeWorkflow(this.@this, this.newState, this.oldState));
                // Adapts the ready log computation into the continuation form that Bind expects,
                // ignoring the unit result of the first step.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> logStep = new global::PackageCacheAsync.AsyncClosures.ReturnComputationFunc(logComputation);
                // Runs guardedNotify, then the log step, in that order, within the caller's async
                // context.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.SequenceWorkflow(guardedNotify, logStep));
            }
        }

        [global::System.Serializable]
        internal sealed partial class LogTransitionErrorHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// The agent whose logger and descriptor go into the warning.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;
            /// <summary>
            /// Handles any exception from a state transition. It writes a warning with the
            /// exception and the agent descriptor, then returns Some with the empty computation,
            /// which tells TryWith the exception is handled and the computation completes normally.
            /// </summary>
            public override global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> Invoke(global::System.Exception ex)
            {
                this.@this.options.Logger.Warning<string>(ex, "{agent:l} could not process state transition (event or completion).", this.@this.agentDescriptor);
                // Returning Some rather than None is what stops the exception from spreading; None
                // would let TryWith rethrow it.
                return global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>.Some(global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        [global::System.Serializable]
        internal sealed partial class TryWithWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            /// <summary>
            /// The agent passed on to the exception handler for its logger and descriptor.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The computation guarded by TryWith. It is already built when passed in, so anything
            /// its construction did has already happened outside the guard.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            /// <summary>
            /// Runs the computation in the given async context. Exceptions go to
            /// LogTransitionErrorHandler, which logs them and resumes with unit.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.TryWith<global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::PackageCacheAsync.AsyncClosures.LogTransitionErrorHandler(this.@this));
            }
        }

        /// <summary>
        /// A continuation that ignores its unit argument and always hands back the same stored
        /// computation. Bind uses it to put a fixed second step after a first.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ReturnComputationFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ReturnComputationFunc(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            /// <summary>
            /// The argument is unit, so nothing varies between calls; the stored computation is
            /// returned unchanged each time.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Sequences two unit computations. computation1 runs to completion first, then part2 is
        /// invoked for the computation to run next.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SequenceWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SequenceWorkflow(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Bind resumes the same async context with part2's computation once computation1
                // finishes. An exception in computation1 skips part2 and goes to the enclosing
                // handler.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }

        [global::System.Serializable]
        internal sealed partial class NotifyStateChangedWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The state just stored on the agent. Its tag chooses the notification path.
            /// </summary>
            public Vallavan.Workspace.PackageCacheModuleAgentState newState;
            /// <summary>
            /// Called through Delay, inside the guard built in ApplyStateWorkflow. Tags 0 and 1
            /// raise the event synchronously and return. Tag 3 and tag 4 release the pin first. Any
            /// other tag acquires the pin first. Those three paths then await the guarded async
            /// trigger and afterwards settle the completion. For example, a new tag-3 state ends
            /// with the completion holding the failure's exception.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                switch (this.newState.Tag)
                {
                    // These two tags do not touch the pin or the completion. The event is raised
                    // synchronously with a null second argument, and any handler exception reaches
                    // the outer guard.
                    case 0:
                    case 1:
                        this.@this.onWorkStateChanged.Trigger(this.newState, null);
                        return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                    case 3:
                    {
                        // Tag 3 is the Failed case, so the cast holds. Its payload supplies the
                        // exception used to fail the completion.
                        Vallavan.Workspace.PackageCacheModuleAgentState.Failed failedState = (Vallavan.Workspace.PackageCacheModuleAgentState.Failed)this.newState;
                        Vallavan.Workspace.PackageCacheModuleAgentFailure failure = failedState.item;
                        // Releasing the pin happens before handlers are notified. If it throws,
                        // the outer guard logs a warning and the completion step below never runs.
                        this.@this.releaseExtractionPin();
                        // TriggerAsync is called here but its computation runs later. Wrapping it
                        // in TryWithWorkflow means a handler exception is logged without stopping
                        // the completion from being failed.
                        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> notification = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.TryWithWorkflow(this.@this, this.@this.onWorkStateChanged.TriggerAsync(this.newState, null)));
                        // Runs the guarded notification, then fails the completion with the
                        // failure's exception, so waiters learn of the failure only after handlers
                        // have run.
                        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.AwaitFailWorkflow(this.@this, failure, notification));
                    }
                    case 4:
                    {
                        // Tag 4 releases the pin in the same way as Failed, before handlers run.
                        this.@this.releaseExtractionPin();
                        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> notification = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.TryWithWorkflow(this.@this, this.@this.onWorkStateChanged.TriggerAsync(this.newState, null)));
                        // Cancels the completion only after the guarded notification finishes,
                        // whether or not a handler threw.
                        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.AwaitCancelWorkflow(this.@this, notification));
                    }
                    default:
                    {
                        // This covers every tag other than 0, 1, 3 and 4. The pin is acquired
                        // before handlers see the new state.
                        this.@this.tryAcquireExtractionPin();
                        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> notification = global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.TryWithWorkflow(this.@this, this.@this.onWorkStateChanged.TriggerAsync(this.newState, null)));
                        // After the guarded notification, the completion is given the commit
                        // value.
                        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.Unit>(new global::PackageCacheAsync.AsyncClosures.AwaitNotifyWorkflow(this.@this, notification));
                    }
                }
            }
        }

        [global::System.Serializable]
        internal sealed partial class CompleteWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;
            /// <summary>
            /// Settles the completion with the current commit value, read at the moment this step
            /// runs, not when the state changed.
            /// </summary>
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // The returned flag is ignored, so whether or not this call was the one that set
                // the completion, the step yields the empty computation.
                bool completed = this.@this.completion.TrySetResult(this.@this.commit.Value);
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class AwaitNotifyWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            /// <summary>
            /// Runs the notification computation, then CompleteWorkflow. The result is set only
            /// after the notification, and its guard, have finished.
            /// </summary>
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::PackageCacheAsync.AsyncClosures.CompleteWorkflow(this.@this));
            }
        }

        [global::System.Serializable]
        internal sealed partial class FailCompletionWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The failure whose Exception is placed on the completion.
            /// </summary>
            public Vallavan.Workspace.PackageCacheModuleAgentFailure err;
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Waiters on the completion observe this failure's exception. The flag is ignored,
                // just as it is in CompleteWorkflow.
                bool completed = this.@this.completion.TrySetException(this.err.Exception);
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class AwaitFailWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The failure taken from the Failed state and passed on to FailCompletionWorkflow.
            /// </summary>
            public Vallavan.Workspace.PackageCacheModuleAgentFailure err;
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                // Fails the completion only after the guarded notification computation has
                // finished.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::PackageCacheAsync.AsyncClosures.FailCompletionWorkflow(this.@this, this.err));
            }
        }

        [global::System.Serializable]
        internal sealed partial class CancelCompletionWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // Marks the completion canceled. The flag is ignored, so the step yields the empty
                // computation either way.
                bool completed = this.@this.completion.TrySetCanceled();
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [global::System.Serializable]
        internal sealed partial class AwaitCancelWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation;
            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                // The order matches the other completion paths: the notification runs first, then
                // cancellation.
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation, new global::PackageCacheAsync.AsyncClosures.CancelCompletionWorkflow(this.@this));
            }
        }

        [global::System.Serializable]
        internal sealed partial class LogStateChangeWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            public Vallavan.Workspace.PackageCacheModuleAgentState newState;

            public Vallavan.Workspace.PackageCacheModuleAgentState oldState;
            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // If either side is tag 1, the short message with only the new state is written.
                // For example, 1 to 2 and 2 to 1 both log just the new state, while 2 to 3 logs
                // both states.
                if (this.oldState.Tag == 1 || this.newState.Tag == 1)
                {
                    this.@this.options.Logger.Verbose<string, string>("{agent:l} changed to state {newState}.", this.@this.agentDescriptor, this.newState.Descriptor);
                    return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                // Verbose level, so transitions are recorded without raising the log level of
                // normal operation.
                this.@this.options.Logger.Verbose<string, string, string>("{agent:l} changed state from {oldState} to {newState}.", this.@this.agentDescriptor, this.oldState.Descriptor, this.newState.Descriptor);
                return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Like ReturnComputationFunc, a continuation that ignores its unit argument and always
        /// returns the one stored computation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ConstantComputationFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ConstantComputationFunc(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation2)
            {
                this.computation2 = computation2;
            }

            public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar0)
            {
                return this.computation2;
            }
        }

        /// <summary>
        /// Sequences computation1 and then part2's computation through Bind, in the same way as
        /// SequenceWorkflow.
        /// </summary>
        [global::System.Serializable]
        internal sealed class SequenceThenWorkflow : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit>, global::Microsoft.FSharp.Control.AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SequenceThenWorkflow(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation1, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.Unit> ctxt)
            {
                return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>(ctxt, this.computation1, this.part2);
            }
        }

        [global::System.Serializable]
        internal sealed partial class ProgressUpdateClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// The agent that a progress update applies to.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Vallavan.Workspace.PackageCacheModuleAgent @this;

            /// <summary>
            /// The processing status carried with the progress update.
            /// </summary>
            public Vallavan.Workspace.PackageCacheProcessingStatus status;
        }

    }
}
