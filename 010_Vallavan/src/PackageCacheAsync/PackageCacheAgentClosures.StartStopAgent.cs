/*
 * These classes build the start, stop and create-and-start async workflows of a package cache
 * agent out of FSharpFunc objects chained with AsyncPrimitives.Bind. StartNewAgentAsync,
 * StartAgentAsync and StopAgentAsync each open a trace activity and hand it to Using, so the
 * activity is disposed when the inner workflow ends or fails. The start and stop paths read the
 * agent's state field and post a Start or Stop message through PostAndAsyncReply only when that
 * state allows it. Otherwise they finish at once with Zero. ReplyWithErrors answers a pending
 * Reply from a list of collected errors and then raises the WipedClean event, always in that
 * order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis.Agent;
using Vallavan.Workspace;

namespace PackageCacheAsync {
    internal static partial class PackageCacheAgentClosures {
        /// <summary>
        /// Continuation that ignores its unit argument and returns the same stored computation on
        /// every call, which lets a fixed second step follow a Bind.
        /// </summary>
        [Serializable]
        internal sealed class ConstantAsyncFunc : FSharpFunc<Unit, FSharpAsync<Unit>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [DebuggerNonUserCode]
            internal ConstantAsyncFunc(FSharpAsync<Unit> computation2) {
                this.computation2 = computation2;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar0) {
                return computation2;
            }
        }

        /// <summary>
        /// Runs computation1 and then the async that part2 produces, both on the caller's
        /// activation context, so cancellation and the final continuation carry through both steps.
        /// </summary>
        [Serializable]
        internal sealed class BindAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [DebuggerNonUserCode]
            internal BindAsync2(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2) {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation1, part2);
            }
        }

        /// <summary>
        /// The agent, the reply channel and the error list are assigned by whoever creates this
        /// object, and Invoke needs all three to be non-null.
        /// </summary>
        [Serializable]
        internal sealed class ReplyWithErrors : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;

            public Reply<Unit> reply;

            public List<Exception> errors;

            /// <summary>
            /// The reply is sent while Invoke runs, before the returned async starts; the returned
            /// async carries only the WipedClean event trigger.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                FSharpAsync<Unit> replyComputation;
                Exception exception;
                FSharpAsync<Unit> async;
                // An empty list answers Ok, and a single error is passed through unwrapped. Two or
                // more errors go into an AggregateException whose inner exceptions keep list
                // order, so errors [A, B] fail the reply with an aggregate holding A then B.
                if (errors.Count == 0) {
                    reply.Ok(null);
                    async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                } else if (errors.Count == 1) {
                    reply.Fail(errors[0]);
                    async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                } else {
                    exception = new AggregateException(errors.ToArray());
                    reply.Fail(exception);
                    async = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                replyComputation = async;
                // Delay postpones TriggerAsync until the bound workflow reaches this step, which
                // is after the already-completed reply step.
                FSharpAsync<Unit> triggerComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new TriggerWipedCleanAsync(this.@this));
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 = new ConstantAsyncFunc(triggerComputation);
                // The result is the reply step (already done) followed by the event trigger, so
                // listeners see WipedClean only after the caller has been answered.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindAsync2(replyComputation, part2));
            }
        }

        /// <summary>
        /// Holds no state and finishes the activation with unit at once, so one shared Instance
        /// serves every use.
        /// </summary>
        [Serializable]
        internal sealed class CompletedUnit2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerNonUserCode]
            internal CompletedUnit2() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly CompletedUnit2 Instance = new CompletedUnit2();
        }

        /// <summary>
        /// Continuation that discards its unit input and returns an async that completes
        /// immediately, which ends a Bind chain with unit.
        /// </summary>
        [Serializable]
        internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
            [DebuggerNonUserCode]
            internal UnitAsyncFactory() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)CompletedUnit2.Instance);
            }

            internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
        }

        /// <summary>
        /// Waits for the stored computation and then completes with unit through UnitAsyncFactory,
        /// whatever value the computation produced.
        /// </summary>
        [Serializable]
        internal sealed class BindUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindUnitAsync(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<Unit, FSharpAsync<Unit>>)UnitAsyncFactory.Instance);
            }
        }

        [Serializable]
        internal sealed partial class TriggerWipedCleanAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            /// <summary>
            /// Agent whose onEvent is triggered; it must be set before Invoke runs.
            /// </summary>
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // TriggerAsync is called as soon as Invoke runs, with WipedClean and a null
                // argument; only the awaiting of its async is deferred into the Bind.
                FSharpAsync<Unit> async = this.@this.onEvent.TriggerAsync(PackageCacheAgentEvent.WipedClean, null);
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindUnitAsync(async));
            }
        }

        /// <summary>
        /// Completes the activation with the stored ErrorDirective value as soon as it runs.
        /// </summary>
        [Serializable]
        internal sealed class ErrorDirectiveResult : FSharpFunc<AsyncActivation<ErrorDirective>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ErrorDirective value;

            [DebuggerNonUserCode]
            internal ErrorDirectiveResult(ErrorDirective value) {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ErrorDirective> ctxt) {
                return AsyncActivation<ErrorDirective>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Produces an async that yields ErrorDirective.Fail. It is stateless, so one shared
        /// Instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class FailDirectiveAsync : FSharpFunc<Unit, FSharpAsync<ErrorDirective>> {
            [DebuggerNonUserCode]
            internal FailDirectiveAsync() {
            }

            public override FSharpAsync<ErrorDirective> Invoke(Unit unitVar) {
                ErrorDirective value = ErrorDirective.Fail;
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<ErrorDirective>, AsyncReturn>)new ErrorDirectiveResult(value));
            }

            internal static readonly FailDirectiveAsync Instance = new FailDirectiveAsync();
        }

        /// <summary>
        /// Entry workflow that creates a fresh agent from the given options, starts it, and yields
        /// it.
        /// </summary>
        [Serializable]
        internal sealed class StartNewAgentAsync : FSharpFunc<Unit, FSharpAsync<IPackageCacheAgent>> {
            public PackageCacheAgentOptions options;

            [DebuggerNonUserCode]
            internal StartNewAgentAsync(PackageCacheAgentOptions options) {
                this.options = options;
            }

            public override FSharpAsync<IPackageCacheAgent> Invoke(Unit unitVar) {
                // When the static counter, read with Volatile.Read, is below 3, FailStaticInit is
                // called before the static trace field is used.
                if (Volatile.Read(ref PackageCacheAgent.instanceCount) < 3) {
                    LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                // The activity is named "StartNewAsync". Using keeps it open across both
                // constructing and starting the agent, and disposes it afterwards, including on
                // failure.
                Activity activity = PackageCacheAgent.trace.Info("StartNewAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, (FSharpFunc<Activity, FSharpAsync<IPackageCacheAgent>>)new CreateAndStartAgent(options));
            }
        }

        [Serializable]
        internal sealed class CreateAndStartAgent : FSharpFunc<Activity, FSharpAsync<IPackageCacheAgent>> {
            public PackageCacheAgentOptions options;

            [DebuggerNonUserCode]
            internal CreateAndStartAgent(PackageCacheAgentOptions options) {
                this.options = options;
            }

            public override FSharpAsync<IPackageCacheAgent> Invoke(Activity activity) {
                // Each invocation constructs a new agent, so running the workflow twice yields two
                // separate agents.
                IPackageCacheAgent iPackageCacheAgent = new PackageCacheAgent(options);
                FSharpAsync<Unit> startComputation = iPackageCacheAgent.StartAsync();
                // The agent is yielded only after its StartAsync computation completes. If that
                // start fails, the failure propagates and no agent is returned.
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<IPackageCacheAgent>, AsyncReturn>)new BindAgentStart(iPackageCacheAgent, startComputation));
            }
        }

        /// <summary>
        /// Continuation run after start completes; it ignores the unit result and wraps the
        /// captured agent in a completed async.
        /// </summary>
        [Serializable]
        internal sealed class ReturnAgentAsync : FSharpFunc<Unit, FSharpAsync<IPackageCacheAgent>> {
            public IPackageCacheAgent agent;

            [DebuggerNonUserCode]
            internal ReturnAgentAsync(IPackageCacheAgent agent) {
                this.agent = agent;
            }

            public override FSharpAsync<IPackageCacheAgent> Invoke(Unit unitVar) {
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<IPackageCacheAgent>, AsyncReturn>)new AgentSuccess(agent));
            }
        }

        /// <summary>
        /// Completes the activation with the captured agent as the workflow's result.
        /// </summary>
        [Serializable]
        internal sealed class AgentSuccess : FSharpFunc<AsyncActivation<IPackageCacheAgent>, AsyncReturn> {
            public IPackageCacheAgent agent;

            [DebuggerNonUserCode]
            internal AgentSuccess(IPackageCacheAgent agent) {
                this.agent = agent;
            }

            public override AsyncReturn Invoke(AsyncActivation<IPackageCacheAgent> ctxt) {
                return AsyncActivation<IPackageCacheAgent>.Success(ctxt, agent);
            }
        }

        /// <summary>
        /// Binds the agent's start computation to ReturnAgentAsync, turning a unit-valued start
        /// into an agent-valued result.
        /// </summary>
        [Serializable]
        internal sealed class BindAgentStart : FSharpFunc<AsyncActivation<IPackageCacheAgent>, AsyncReturn> {
            public IPackageCacheAgent agent;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindAgentStart(IPackageCacheAgent agent, FSharpAsync<Unit> computation) {
                this.agent = agent;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<IPackageCacheAgent> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<Unit, FSharpAsync<IPackageCacheAgent>>)new ReturnAgentAsync(agent));
            }
        }

        /// <summary>
        /// Start workflow for an existing agent; it traces under "StartAsync" and delegates the
        /// decision to PostStartIfInitial inside the activity scope.
        /// </summary>
        [Serializable]
        internal sealed class StartAgentAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // Same static counter check as the other entry points, run before trace is read.
                if (Volatile.Read(ref PackageCacheAgent.instanceCount) < 3) {
                    LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                Activity activity = PackageCacheAgent.trace.Info("StartAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, (FSharpFunc<Activity, FSharpAsync<Unit>>)new PostStartIfInitial(this.@this));
            }
        }

        [Serializable]
        internal sealed partial class PostStartIfInitial : FSharpFunc<Activity, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Activity activity) {
                // The state is read once, and the decision rests on that single read.
                PackageCacheAgentState state = this.@this.state;
                PackageCacheAgentState v = PackageCacheAgentState.Initial;
                // Only the Initial state posts Start. Any other state, such as one reached after
                // an earlier start, completes at once with Zero and sends no message.
                if (state.Equals(v, LanguagePrimitives.GenericEqualityComparer)) {
                    // ToStartMessage turns the reply channel created by PostAndAsyncReply into a
                    // Start message.
                    FSharpFunc<Reply<Unit>, PackageCacheAgentMessage> newMessage = ToStartMessage.Instance;
                    FSharpAsync<Unit> computation;
                    // The ambient post token is handed to PostAndAsyncReply along with the message
                    // factory.
                    AgentCancellation ambientPostToken = AgentCancellation.AmbientPostToken;
                    computation = this.@this.PostAndAsyncReply(newMessage, ambientPostToken);
                    // The caller waits for the agent's reply to Start and then completes with
                    // unit.
                    return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindSucceedAsync(computation));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Stateless activation that finishes with unit at once; a single shared Instance is
        /// reused.
        /// </summary>
        [Serializable]
        internal sealed class SucceedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerNonUserCode]
            internal SucceedUnit() {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SucceedUnit Instance = new SucceedUnit();
        }

        /// <summary>
        /// Continuation that drops the reply's unit value and returns a completed unit async
        /// through SucceedUnit.
        /// </summary>
        [Serializable]
        internal sealed class UnitSucceedAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            [DebuggerNonUserCode]
            internal UnitSucceedAsync() {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)SucceedUnit.Instance);
            }

            internal static readonly UnitSucceedAsync Instance = new UnitSucceedAsync();
        }

        /// <summary>
        /// Waits for the posted message's reply computation, then ends with unit via
        /// UnitSucceedAsync.
        /// </summary>
        [Serializable]
        internal sealed class BindSucceedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSucceedAsync(FSharpAsync<Unit> computation) {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                return AsyncPrimitives.Bind(ctxt, computation, (FSharpFunc<Unit, FSharpAsync<Unit>>)UnitSucceedAsync.Instance);
            }
        }

        /// <summary>
        /// Stateless factory mapping a reply channel to a Start message, shared through Instance.
        /// </summary>
        [Serializable]
        internal sealed class ToStartMessage : FSharpFunc<Reply<Unit>, PackageCacheAgentMessage> {
            [DebuggerNonUserCode]
            internal ToStartMessage() {
            }

            public override PackageCacheAgentMessage Invoke(Reply<Unit> Item) {
                return PackageCacheAgentMessage.NewStart(Item);
            }

            internal static readonly ToStartMessage Instance = new ToStartMessage();
        }

        /// <summary>
        /// Stop workflow; it traces under "StopAsync" and delegates to PostStopIfRunning inside the
        /// activity scope.
        /// </summary>
        [Serializable]
        internal sealed class StopAgentAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // Same static counter guard as the start paths, checked before trace is read.
                if (Volatile.Read(ref PackageCacheAgent.instanceCount) < 3) {
                    LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }
                Activity activity = PackageCacheAgent.trace.Info("StopAsync");
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, (FSharpFunc<Activity, FSharpAsync<Unit>>)new PostStopIfRunning(this.@this));
            }
        }

        [Serializable]
        internal sealed partial class PostStopIfRunning : FSharpFunc<Activity, FSharpAsync<Unit>> {
            public PackageCacheAgent @this;

            public override FSharpAsync<Unit> Invoke(Activity activity) {
                PackageCacheAgentState state = this.@this.state;
                PackageCacheAgentState v = PackageCacheAgentState.Stopped;
                // Any state other than Stopped posts Stop, including Initial. An agent that was
                // never started is therefore still sent Stop, while a stopped agent completes at
                // once with Zero.
                if (!state.Equals(v, LanguagePrimitives.GenericEqualityComparer)) {
                    FSharpFunc<Reply<Unit>, PackageCacheAgentMessage> newMessage = ToStopMessage.Instance;
                    FSharpAsync<Unit> computation;
                    // As on the start path, the ambient post token is passed to PostAndAsyncReply
                    // along with the message factory.
                    AgentCancellation ambientPostToken = AgentCancellation.AmbientPostToken;
                    computation = this.@this.PostAndAsyncReply(newMessage, ambientPostToken);
                    return AsyncPrimitives.MakeAsync((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new BindComputation2(computation));
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        internal sealed partial class EmptyAsyncContinuation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            [DebuggerNonUserCode]
            internal EmptyAsyncContinuation() {
            }
        }
    }
}
