/*
 * Closure objects that build the agent's start, complete and stop operations and its
 * directory-processing step as F# async computations, using AsyncPrimitives directly. Each
 * operation is a chain of closures. A scope closure checks static initialization and opens a trace
 * activity, a step closure decides whether to post a message to the agent and await its reply, and
 * small Bind continuations end the chain with a unit result. The stop step cancels the agent's
 * shared package cancellation token source and sets the work state to Stopped. It then answers a
 * Reply with Ok, or with Fail if any step throws.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using IcedTasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis.Agent;
using Vallavan.Workspace;

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        /// <summary>
        /// Final continuation that completes the activation with the unit value, which is
        /// represented as null. A single shared instance is enough because it holds no state.
        /// </summary>
        [Serializable]
        internal sealed class SucceedUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SucceedUnit()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SucceedUnit SucceedUnitInstance = new SucceedUnit();
        }

        /// <summary>
        /// Turns the unit result of a bound computation into an async that simply succeeds.
        /// BindComputation passes it as the continuation to Bind.
        /// </summary>
        [Serializable]
        internal sealed class MakeUnitAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal MakeUnitAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return AsyncPrimitives.MakeAsync(SucceedUnit.SucceedUnitInstance);
            }

            internal static readonly MakeUnitAsync MakeUnitInstance = new MakeUnitAsync();
        }

        /// <summary>
        /// Runs the stored computation and then continues with MakeUnitAsync, so the async finishes
        /// with unit once the computation has finished.
        /// </summary>
        [Serializable]
        internal sealed class BindComputation : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindComputation(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Bind starts the computation on this activation. When it succeeds, Bind invokes
                // MakeUnitInstance with its unit result. An exception or cancellation takes the
                // activation's own paths and skips the continuation.
                return AsyncPrimitives.Bind(ctxt, computation, MakeUnitAsync.MakeUnitInstance);
            }
        }

        [Serializable]
        internal sealed partial class ProcessDirectoryStep : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public override FSharpAsync<Unit> Invoke(Activity activity)
            {
                // processDirectoryAsync is called as soon as this closure is invoked, which only
                // builds the async value. The work itself runs when the returned async is started.
                // The activity argument is not used here.
                FSharpAsync<Unit> computation = @this.processDirectoryAsync();
                return AsyncPrimitives.MakeAsync(new BindComputation(computation));
            }
        }

        /// <summary>
        /// Exception filter for TryWith. Every exception is turned into a failed reply, and the
        /// exception is then treated as handled.
        /// </summary>
        [Serializable]
        internal sealed class FailReplyOnError : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public Reply<Unit> reply;

            [DebuggerNonUserCode]
            internal FailReplyOnError(Reply<Unit> reply)
            {
                this.reply = reply;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                // Reporting the exception through the reply lets the caller waiting on
                // PostAndAsyncReply see the failure rather than waiting for an answer.
                reply.Fail(x);
                // Returning Some tells TryWith that the exception is handled, so the surrounding
                // async completes normally with unit and the agent loop does not see the
                // exception.
                return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }
        }

        /// <summary>
        /// Wraps the computation so that any exception raised while it runs goes to
        /// FailReplyOnError for the same reply.
        /// </summary>
        [Serializable]
        internal sealed class TryReplyWithFailure : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<Unit> reply;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal TryReplyWithFailure(Reply<Unit> reply, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith(ctxt, computation, new FailReplyOnError(reply));
            }
        }

        [Serializable]
        internal sealed partial class StopAgentDelayed : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public Reply<Unit> reply;

            public override FSharpAsync<Unit> Invoke(Activity activity)
            {
                // Delay defers CancelAndStopWorkState.Invoke until the async starts inside
                // TryWith. Without it, the cancellation and the state update call would run here,
                // outside the handler, and an exception from them would escape instead of failing
                // the reply.
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new CancelAndStopWorkState(@this, reply));
                // The same reply object goes to both the success path and the failure handler, so
                // whichever path runs answers the same waiting caller.
                return AsyncPrimitives.MakeAsync(new TryReplyWithFailure(reply, computation));
            }
        }

        [Serializable]
        internal sealed partial class CancelAndStopWorkState : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public Reply<Unit> reply;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Cancellation is requested before the state changes, so work tied to this token
                // source sees cancellation before the agent is marked Stopped.
                @this.packageCancellationTokenSource.Cancel();
                FSharpAsync<Unit> computation = @this.updateWorkStateAsync(PackageCacheModuleAgentState.Stopped);
                // Ok is sent only after updateWorkStateAsync finishes. If that update throws,
                // ReplyOkUnit never runs and the enclosing TryWith fails the reply instead.
                return AsyncPrimitives.MakeAsync(new ReplyOkAfter(reply, computation));
            }
        }

        /// <summary>
        /// Continuation that answers the reply with Ok and then ends with an empty async.
        /// </summary>
        [Serializable]
        internal sealed class ReplyOkUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Reply<Unit> reply;

            [DebuggerNonUserCode]
            internal ReplyOkUnit(Reply<Unit> reply)
            {
                this.reply = reply;
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                // null is the runtime representation of the F# unit value that Reply<Unit>
                // expects.
                reply.Ok(null);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Runs the computation, then answers the reply with Ok through ReplyOkUnit. If the
        /// computation throws, no Ok is sent.
        /// </summary>
        [Serializable]
        internal sealed class ReplyOkAfter : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public Reply<Unit> reply;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal ReplyOkAfter(Reply<Unit> reply, FSharpAsync<Unit> computation)
            {
                this.reply = reply;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, new ReplyOkUnit(reply));
            }
        }

        /// <summary>
        /// Completes an ErrorDirective activation with the stored value. It is the ErrorDirective
        /// counterpart of SucceedUnit.
        /// </summary>
        [Serializable]
        internal sealed class ReturnDirective : FSharpFunc<AsyncActivation<ErrorDirective>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ErrorDirective value;

            [DebuggerNonUserCode]
            internal ReturnDirective(ErrorDirective value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ErrorDirective> ctxt)
            {
                return AsyncActivation<ErrorDirective>.Success(ctxt, value);
            }
        }

        /// <summary>
        /// Builds an async that yields ErrorDirective.Fail. The closure holds no state, so one
        /// shared instance serves every call.
        /// </summary>
        [Serializable]
        internal sealed class FailDirectiveAsync : FSharpFunc<Unit, FSharpAsync<ErrorDirective>>
        {
            [DebuggerNonUserCode]
            internal FailDirectiveAsync()
            {
            }

            public override FSharpAsync<ErrorDirective> Invoke(Unit unitVar)
            {
                ErrorDirective directive = ErrorDirective.Fail;
                // A new ReturnDirective is allocated per invocation, but each one carries the same
                // Fail value.
                return AsyncPrimitives.MakeAsync(new ReturnDirective(directive));
            }

            internal static readonly FailDirectiveAsync FailDirectiveInstance = new FailDirectiveAsync();
        }

        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal partial struct ResumableStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>
        {
            /// <summary>
            /// Holds the method builder and result for a resumable task that uses
            /// AsyncValueTaskMethodBuilder.
            /// </summary>
            public TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> Data;

            /// <summary>
            /// Records where execution resumes after a suspension. It is exposed through the
            /// interface so the resumable-code machinery can read it.
            /// </summary>
            public int ResumptionPoint;

            public PackageCacheModuleAgent @this;

            /// <summary>
            /// Keeps the pending ValueTask awaiter alive across a suspension so it can be read when
            /// the machine resumes.
            /// </summary>
            public ValueTaskAwaiter awaiter;

            /// <summary>
            /// Holds an exception captured while running, as an option, so the machine can deal
            /// with it at a later step rather than straight away.
            /// </summary>
            public FSharpOption<Exception> savedExn;

            public void SetStateMachine(IAsyncStateMachine state)
            {
                // Forwarding to the builder lets the runtime link the boxed copy of this struct to
                // the builder, which is how the awaiting state machine pattern expects
                // SetStateMachine to behave.
                Data.MethodBuilder.SetStateMachine(state);
            }

            int IResumableStateMachine<TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.ResumptionPoint
            {
                get { return ResumptionPoint; }
            }

            TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder> IResumableStateMachine<TaskBase.TaskBaseStateMachineData<Unit, AsyncValueTaskMethodBuilder>>.Data
            {
                get { return Data; }
                set { Data = value; }
            }
        }

        [Serializable]
        internal sealed partial class StartAsyncScope : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // A count below 1 means the agent type's static initialization has not run.
                // FailStaticInit then raises the F# static-initialization error instead of letting
                // the code read uninitialized statics.
                if (Volatile.Read(ref PackageCacheModuleAgent.moduleLoadCount) < 1)
                {
                    LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }

                Activity activity = PackageCacheModuleAgent.trace.Info("StartAsync");
                // Using disposes the activity when the inner async completes, fails or is
                // cancelled, so the trace span covers the whole start operation.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, new StartIfInitial(@this));
            }
        }

        [Serializable]
        internal sealed partial class StartIfInitial : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            /// <summary>
            /// Posts Start only while the agent is in its Initial state. In any other state the
            /// call completes at once without contacting the agent.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Activity activity)
            {
                PackageCacheModuleAgentState packageCacheModuleAgentState = @this.state;
                PackageCacheModuleAgentState packageCacheModuleAgentState2 = PackageCacheModuleAgentState.Initial;
                // Equality uses F#'s generic structural comparer, so any state value equal to
                // Initial matches, not just the same instance.
                if (packageCacheModuleAgentState.Equals(packageCacheModuleAgentState2, LanguagePrimitives.GenericEqualityComparer))
                {
                    // PostAndAsyncReply hands the agent a fresh reply channel through
                    // CreateStartInstance. The returned async completes when the agent answers
                    // that reply. The ambient post token governs cancellation of the wait.
                    FSharpAsync<Unit> computation = @this.PostAndAsyncReply(CreateStartMessage.CreateStartInstance, AgentCancellation.AmbientPostToken);
                    // The unit answer from the agent is discarded, and BindSucceedAsync ends the
                    // chain with unit.
                    return AsyncPrimitives.MakeAsync(new BindSucceedAsync(computation));
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Same unit-completing continuation as SucceedUnit, kept as a separate singleton for the
        /// start path.
        /// </summary>
        [Serializable]
        internal sealed class SucceedUnitAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SucceedUnitAsync()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SucceedUnitAsync SucceedUnitAsyncInstance = new SucceedUnitAsync();
        }

        [Serializable]
        internal sealed class MakeSucceedAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal MakeSucceedAsync()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return AsyncPrimitives.MakeAsync(SucceedUnitAsync.SucceedUnitAsyncInstance);
            }

            internal static readonly MakeSucceedAsync MakeSucceedInstance = new MakeSucceedAsync();
        }

        /// <summary>
        /// Awaits the Start reply computation and then succeeds with unit through
        /// MakeSucceedInstance.
        /// </summary>
        [Serializable]
        internal sealed class BindSucceedAsync : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSucceedAsync(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, MakeSucceedAsync.MakeSucceedInstance);
            }
        }

        /// <summary>
        /// Message factory passed to PostAndAsyncReply. It wraps the reply channel that the agent
        /// must answer into a Start message.
        /// </summary>
        [Serializable]
        internal sealed class CreateStartMessage : FSharpFunc<Reply<Unit>, PackageCacheModuleAgentMessage>
        {
            [DebuggerNonUserCode]
            internal CreateStartMessage()
            {
            }

            public override PackageCacheModuleAgentMessage Invoke(Reply<Unit> reply)
            {
                return PackageCacheModuleAgentMessage.NewStart(reply);
            }

            internal static readonly CreateStartMessage CreateStartInstance = new CreateStartMessage();
        }

        [Serializable]
        internal sealed partial class CompleteAsyncScope : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Same static-initialization guard as StartAsyncScope. It has to run before the
                // static trace field below is used.
                if (Volatile.Read(ref PackageCacheModuleAgent.moduleLoadCount) < 1)
                {
                    LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
                }

                Activity activity = PackageCacheModuleAgent.trace.Info("CompleteAsync");
                // The CompleteAsync activity stays open until the whole completion chain finishes,
                // because Using disposes it only at the end.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using(activity, new CompleteIfRunning(@this));
            }
        }

        [Serializable]
        internal sealed partial class CompleteIfRunning : FSharpFunc<Activity, FSharpAsync<Unit>>
        {
            public PackageCacheModuleAgent @this;

            public override FSharpAsync<Unit> Invoke(Activity activity)
            {
                // The switch is on the state's union tag. For example, a state whose tag is 3
                // returns at once, while a state with tag 0 reaches the post below and waits for
                // the agent's reply.
                switch (@this.state.Tag)
                {
                    case 3:
                    case 4:
                        // For tags 3 and 4, no Complete message is sent and the caller gets an
                        // immediately completed async.
                        return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                FSharpAsync<Unit> computation = @this.PostAndAsyncReply(CreateCompleteMessage.CreateCompleteInstance, AgentCancellation.AmbientPostToken);
                // As on the start path, the agent's unit reply is awaited and discarded before the
                // chain succeeds.
                return AsyncPrimitives.MakeAsync(new BindSucceedNoop(computation));
            }
        }

        /// <summary>
        /// Unit-completing continuation used by the complete path. It behaves the same as
        /// SucceedUnit.
        /// </summary>
        [Serializable]
        internal sealed class SucceedUnitNoop : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerNonUserCode]
            internal SucceedUnitNoop()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncActivation<Unit>.Success(ctxt, null);
            }

            internal static readonly SucceedUnitNoop SucceedNoopInstance = new SucceedUnitNoop();
        }

        [Serializable]
        internal sealed class MakeSucceedNoop : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [DebuggerNonUserCode]
            internal MakeSucceedNoop()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unit)
            {
                return AsyncPrimitives.MakeAsync(SucceedUnitNoop.SucceedNoopInstance);
            }

            internal static readonly MakeSucceedNoop MakeSucceedNoopInstance = new MakeSucceedNoop();
        }

        /// <summary>
        /// Awaits the Complete reply computation, then finishes with unit through
        /// MakeSucceedNoopInstance.
        /// </summary>
        [Serializable]
        internal sealed class BindSucceedNoop : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal BindSucceedNoop(FSharpAsync<Unit> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind(ctxt, computation, MakeSucceedNoop.MakeSucceedNoopInstance);
            }
        }

        /// <summary>
        /// Message factory that wraps the reply channel into a Complete message, which
        /// CompleteIfRunning posts to the agent.
        /// </summary>
        [Serializable]
        internal sealed class CreateCompleteMessage : FSharpFunc<Reply<Unit>, PackageCacheModuleAgentMessage>
        {
            [DebuggerNonUserCode]
            internal CreateCompleteMessage()
            {
            }

            public override PackageCacheModuleAgentMessage Invoke(Reply<Unit> reply)
            {
                return PackageCacheModuleAgentMessage.NewComplete(reply);
            }

            internal static readonly CreateCompleteMessage CreateCompleteInstance = new CreateCompleteMessage();
        }
    }
}
