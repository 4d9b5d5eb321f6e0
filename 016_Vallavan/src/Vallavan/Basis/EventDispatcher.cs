/*
 * Dispatches events of type TEvent through a message agent, so that subscribers are notified when
 * the agent processes a queued message rather than when a caller asks for it. DispatchAgent's
 * public methods post one of three Message cases. Trigger posts TriggerAndForget. The
 * TriggerAndReply variants post a Trigger case carrying a reply channel, built by small factory
 * classes from the channel the agent supplies. FlushAsync posts a Flush. For each queued message,
 * OnMessageAsync returns a delayed MessageProcessor, which raises eventSource for both trigger
 * cases and resolves the reply for Flush. Exceptions from subscribers of a fire-and-forget event
 * are swallowed. Every DispatchAgent member first checks initializationCount and raises an
 * initialization failure while it is below 1.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Vallavan.Basis {

    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class EventDispatcher {

        /// <summary>
        /// Message handled by the dispatch agent, in one of three cases. TriggerAndForget holds
        /// only the event, Trigger holds the event plus a reply channel its sender waits on, and
        /// Flush holds only a reply channel. Tag numbers them 0, 1 and 2, and equality, hashing and
        /// the Reply property all branch on the case first.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class Message<TEvent> : IEquatable<Message<TEvent>>, IStructuralEquatable, Agent.IAgentMessage {

            /// <summary>
            /// Internal, so new messages come through the NewX factory methods and the three nested
            /// case classes.
            /// </summary>
            [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
            [DebuggerNonUserCode]
            internal Message() {
            }

            /// <summary>
            /// Builds case 0, used by DispatchAgent.Trigger, whose caller does not wait for the
            /// subscribers to run.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            [DebuggerNonUserCode]
            public static Message<TEvent> NewTriggerAndForget(TEvent item) => new TriggerAndForget(item);

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTriggerAndForget {
                [DebuggerNonUserCode]
                get { return this is Message<TEvent>.TriggerAndForget; }
            }
            /// <summary>
            /// Builds case 1. item2 is the reply that MessageProcessor completes around raising
            /// item1, which is how the TriggerAndReply family learns the dispatch happened.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            [DebuggerNonUserCode]
            public static Message<TEvent> NewTrigger(TEvent item1, Agent.Reply<Microsoft.FSharp.Core.Unit> item2) => new Trigger(item1, item2);

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsTrigger {
                [DebuggerNonUserCode]
                get { return this is Message<TEvent>.Trigger; }
            }
            /// <summary>
            /// Builds case 2. Its reply is resolved when the agent processes it, and no event is
            /// raised.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            [DebuggerNonUserCode]
            public static Message<TEvent> NewFlush(Agent.Reply<Microsoft.FSharp.Core.Unit> item) => new Flush(item);

            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public bool IsFlush {
                [DebuggerNonUserCode]
                get { return this is Message<TEvent>.Flush; }
            }

            /// <summary>
            /// Derived by type tests rather than stored: Flush gives 2, Trigger gives 1, and
            /// anything else, which can only be TriggerAndForget, gives 0.
            /// </summary>
            [DebuggerNonUserCode]
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int Tag {
                [DebuggerNonUserCode]
                get { return this is Message<TEvent>.Flush ? 2 : this is Message<TEvent>.Trigger ? 1 : 0; }
            }

            /// <summary>
            /// Text shown by the DebuggerDisplay attributes on this type and its cases, produced by
            /// F# structured printing of the whole message.
            /// </summary>
            [SpecialName]
            [DebuggerNonUserCode]
            internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Message<TEvent>, string>>(new PrintfFormat<FSharpFunc<Message<TEvent>, string>, Microsoft.FSharp.Core.Unit, string, string, string>("%+0.8A")).Invoke(this);
            /// <summary>
            /// Formats the message with F# %A structured printing, showing the case and its fields.
            /// </summary>
            public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Message<TEvent>, string>>(new PrintfFormat<FSharpFunc<Message<TEvent>, string>, Microsoft.FSharp.Core.Unit, string, string, Message<TEvent>>("%+A")).Invoke(this);

            /// <summary>
            /// Seeds the hash with the case tag and folds each field in as hash = constant +
            /// (fieldHash + (hash &lt;&lt; 6) + (hash &gt;&gt; 2)), with field hashes taken through
            /// comp. For a Trigger, the seed 1 contributes 1 &lt;&lt; 6 = 64 and 1 &gt;&gt; 2 = 0
            /// before item2's hash is added; item1 is then mixed in on top of that result.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp) {
                if (this is not null) {
                    var hash = 0;
                    Message<TEvent> _unionEqualityHelper = this;
                    // default is reached only by TriggerAndForget, since the other two cases have
                    // their own branches; the cast inside it relies on that.
                    switch (_unionEqualityHelper) {
                        default: {
                                var i = (Message<TEvent>.TriggerAndForget)this;
                                hash = 0;
                                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, i.item) + (hash << 6) + (hash >> 2));
                                break;
                            }
                        case Message<TEvent>.Trigger: {
                                var i = (Message<TEvent>.Trigger)this;
                                hash = 1;
                                // item2 is folded in before item1, so swapping these two lines
                                // changes every Trigger hash, though not equality.
                                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, i.item2) + (hash << 6) + (hash >> 2));
                                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, i.item1) + (hash << 6) + (hash >> 2));
                                break;
                            }
                        case Message<TEvent>.Flush: {
                                var i = (Message<TEvent>.Flush)this;
                                hash = 2;
                                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, i.item) + (hash << 6) + (hash >> 2));
                                break;
                            }
                    }
                    return hash;
                }
                return 0;
            }

            /// <summary>
            /// The parameterless hash delegates to the comparer overload, passing F#'s generic
            /// equality comparer.
            /// </summary>
            public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

            /// <summary>
            /// Two messages are equal only when they are the same case and every field compares
            /// equal under comp. A null obj gives false.
            /// </summary>
            public bool Equals(Message<TEvent> obj, IEqualityComparer comp) {
                if (this is not null) {
                    if (obj is not null) {
                        // Comparing tags first guarantees that the casts of obj in each branch
                        // below succeed.
                        if ((this is Message<TEvent>.Flush ? 2 : this is Message<TEvent>.Trigger ? 1 : 0) == (obj is Message<TEvent>.Flush ? 2 : obj is Message<TEvent>.Trigger ? 1 : 0)) {
                            Message<TEvent> _unionEqualityHelper = this;
                            switch (_unionEqualityHelper) {
                                default: {
                                        var projectValue = (Message<TEvent>.TriggerAndForget)this;
                                        var projectValue_ = (Message<TEvent>.TriggerAndForget)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, projectValue.item, projectValue_.item);
                                    }
                                case Message<TEvent>.Trigger: {
                                        var projectValue = (Message<TEvent>.Trigger)this;
                                        var projectValue_ = (Message<TEvent>.Trigger)obj;
                                        // item1, the event, is compared first, and item2, the
                                        // reply, only when the events match.
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, projectValue.item1, projectValue_.item1) ? LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, projectValue.item2, projectValue_.item2) : false;
                                    }
                                case Message<TEvent>.Flush: {
                                        var projectValue = (Message<TEvent>.Flush)this;
                                        var projectValue_ = (Message<TEvent>.Flush)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, projectValue.item, projectValue_.item);
                                    }
                            }
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                }
                return obj is not null ? false : true;
            }

            /// <summary>
            /// Any object that is not a Message, null included, is unequal rather than an error.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp) => obj is Message<TEvent> ? Equals((Message<TEvent>)obj, comp) : false;

            /// <summary>
            /// Exposes through IAgentMessage the reply channel of the cases that carry one. Trigger
            /// and Flush return it as Some, while TriggerAndForget returns null, which is None for
            /// FSharpOption.
            /// </summary>
            FSharpOption<Agent.IReply> Agent.IAgentMessage.Reply {
                get {
                    Message<TEvent> _unionEqualityHelper = this;
                    return _unionEqualityHelper switch {
                        Message<TEvent>.Trigger => FSharpOption<Agent.IReply>.Some((Agent.IReply)((Message<TEvent>.Trigger)this).item2),
                        Message<TEvent>.Flush => FSharpOption<Agent.IReply>.Some((Agent.IReply)((Message<TEvent>.Flush)this).item),
                        _ => null
                    };
                }
            }

            /// <summary>
            /// Same case-then-fields rule as the comparer overload, but fields use F# ER equality
            /// instead of a supplied comparer; under ER equality, for instance, NaN equals NaN.
            /// </summary>
            public bool Equals(Message<TEvent> obj) {
                if (this is not null) {
                    if (obj is not null) {
                        if ((this is Message<TEvent>.Flush ? 2 : this is Message<TEvent>.Trigger ? 1 : 0) == (obj is Message<TEvent>.Flush ? 2 : obj is Message<TEvent>.Trigger ? 1 : 0)) {
                            Message<TEvent> _unionEqualityHelper = this;
                            switch (_unionEqualityHelper) {
                                default: {
                                        var projectValue = (Message<TEvent>.TriggerAndForget)this;
                                        var projectValue_ = (Message<TEvent>.TriggerAndForget)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(projectValue.item, projectValue_.item);
                                    }
                                case Message<TEvent>.Trigger: {
                                        var projectValue = (Message<TEvent>.Trigger)this;
                                        var projectValue_ = (Message<TEvent>.Trigger)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(projectValue.item1, projectValue_.item1) ? LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(projectValue.item2, projectValue_.item2) : false;
                                    }
                                case Message<TEvent>.Flush: {
                                        var projectValue = (Message<TEvent>.Flush)this;
                                        var projectValue_ = (Message<TEvent>.Flush)obj;
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(projectValue.item, projectValue_.item);
                                    }
                            }
                        } else {
                            return false;
                        }
                    } else {
                        return false;
                    }
                }
                return obj is not null ? false : true;
            }

            /// <summary>
            /// A non-Message object is unequal; a Message goes through the ER-equality overload
            /// above.
            /// </summary>
            public sealed override bool Equals(object obj) => obj is Message<TEvent> ? Equals((Message<TEvent>)obj) : false;

            /// <summary>
            /// Case 0: carries only the event and no reply, so nothing waits on its dispatch.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Message<>.TriggerAndForgetDebugView))]
            public class TriggerAndForget : Message<TEvent> {
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                internal TriggerAndForget(TEvent item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public TEvent Item {
                    [DebuggerNonUserCode]
                    get { return this.item; }
                }

                /// <summary>
                /// Read directly by equality, hashing and MessageProcessor; the Item property above
                /// exposes it publicly.
                /// </summary>
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TEvent item;
            }

            /// <summary>
            /// Case 1: the event, plus the reply channel that MessageProcessor completes around
            /// raising it.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Message<>.TriggerDebugView))]
            public class Trigger : Message<TEvent> {
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                internal Trigger(TEvent item1, Agent.Reply<Microsoft.FSharp.Core.Unit> item2) {
                    this.item1 = item1;
                    this.item2 = item2;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public TEvent Item1 {
                    [DebuggerNonUserCode]
                    get { return this.item1; }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public Agent.Reply<Microsoft.FSharp.Core.Unit> Item2 {
                    [DebuggerNonUserCode]
                    get { return this.item2; }
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TEvent item1;

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Agent.Reply<Microsoft.FSharp.Core.Unit> item2;
            }

            /// <summary>
            /// Case 2: only a reply channel, which MessageProcessor resolves without dispatching
            /// anything.
            /// </summary>
            [Serializable]
            [SpecialName]
            [DebuggerDisplay("{__DebugDisplay(),nq}")]
            [DebuggerTypeProxy(typeof(Message<>.FlushDebugView))]
            public class Flush : Message<TEvent> {
                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                internal Flush(Agent.Reply<Microsoft.FSharp.Core.Unit> item) {
                    this.item = item;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public Agent.Reply<Microsoft.FSharp.Core.Unit> Item {
                    [DebuggerNonUserCode]
                    get { return this.item; }
                }

                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly Agent.Reply<Microsoft.FSharp.Core.Unit> item;
            }

            /// <summary>
            /// Debugger proxy named by the DebuggerTypeProxy attribute on TriggerAndForget, showing
            /// just its event.
            /// </summary>
            [SpecialName]
            internal class TriggerAndForgetDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal TriggerAndForget _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                public TriggerAndForgetDebugView(TriggerAndForget obj) {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                [DebuggerNonUserCode]
                public TEvent Item {
                    [DebuggerNonUserCode]
                    get { return this._obj.item; }
                }
            }

            /// <summary>
            /// Debugger proxy for Trigger, showing the event and its reply channel.
            /// </summary>
            [SpecialName]
            internal class TriggerDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Trigger _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                public TriggerDebugView(Trigger obj) {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                [DebuggerNonUserCode]
                public TEvent Item1 {
                    [DebuggerNonUserCode]
                    get { return this._obj.item1; }
                }

                [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
                [DebuggerNonUserCode]
                public Agent.Reply<Microsoft.FSharp.Core.Unit> Item2 {
                    [DebuggerNonUserCode]
                    get { return this._obj.item2; }
                }
            }

            /// <summary>
            /// Debugger proxy for Flush, showing its reply channel.
            /// </summary>
            [SpecialName]
            internal class FlushDebugView {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal Flush _obj;

                [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Message<>))]
                [DebuggerNonUserCode]
                public FlushDebugView(Flush obj) {
                    this._obj = obj;
                }

                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                [DebuggerNonUserCode]
                public Agent.Reply<Microsoft.FSharp.Core.Unit> Item {
                    [DebuggerNonUserCode]
                    get { return this._obj.item; }
                }
            }
        }

        [Serializable]
        [CompilationMapping(SourceConstructFlags.ObjectType)]
        [Microsoft.FSharp.Core.Sealed]
        public sealed partial class DispatchAgent<TEvent> : Agent.ChannelAgent<Message<TEvent>>, Agent.IAgentProtocol<Message<TEvent>> {
            /// <summary>
            /// Event that subscribers attach to through Publish. Only the continuations built by
            /// MessageProcessor raise it, so handlers run while the agent processes a message, not
            /// inside the Trigger methods.
            /// </summary>
            internal Microsoft.FSharp.Control.FSharpEvent<TEvent> eventSource;

            /// <summary>
            /// Checked at the start of every member below, each of which raises an initialization
            /// failure while the value is still below 1.
            /// </summary>
            internal int initializationCount;

            /// <summary>
            /// Returns the subscribe side of eventSource; handlers added here are what each trigger
            /// message invokes.
            /// </summary>
            public Microsoft.FSharp.Control.IEvent<FSharpHandler<TEvent>, TEvent> Publish {
                get {
                    if (initializationCount < 1)
                        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                    else { }

                    return eventSource.Publish;
                }
            }

            /// This function will be completed as soon as the message is enqueued.
            public void Trigger(TEvent @event) {
                var __ = this;

                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // Post gets null for its second argument. Subscribers run later when the agent
                // reaches this message, and any exception they throw is swallowed by
                // SafeAsyncRunner, so this caller never sees it.
                __.Post(Message<TEvent>.NewTriggerAndForget(@event), null);
            }

            /// This function will be completed as soon as the event (all the event subscribers will be notified) will be dispatched. Dispatching will happen in order.
            public void TriggerAndReply(TEvent @event) {
                var __ = this;

                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // PostAndReply hands the agent's reply channel to TriggerMessageFactory, which
                // wraps it with the event in a Trigger message. This void call returns only after
                // MessageProcessor completes that reply.
                __.PostAndReply<Microsoft.FSharp.Core.Unit>(new TriggerMessageFactory<TEvent>(@event));
            }

            /// This function will be completed as soon as the event (all the event subscribers will be notified) will be dispatched. Dispatching will happen in order.
            public FSharpAsync<Unit> TriggerAndAsyncReply(TEvent @event) {
                var __ = this;

                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // Same Trigger message, but returned as an async that finishes when the reply is
                // completed. The null option means no cancellation token is supplied.
                return __.PostAndAsyncReply<Microsoft.FSharp.Core.Unit>(new AsyncTriggerMessageFactory<TEvent>(@event), (FSharpOption<CancellationToken>)null);
            }

            /// This function will be completed as soon as the event (all the event subscribers will be notified) will be dispatched and returns Some, otherwise None.
            public FSharpAsync<FSharpOption<Unit>> TriggerAndTryAsyncReply(TEvent @event, TimeSpan timeout) {
                var __ = this;

                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // Builds the same Trigger case as the two calls above through its own factory
                // class; only the waiting differs, because timeout bounds it.
                return __.PostAndTryAsyncReply<Microsoft.FSharp.Core.Unit>(new TimedTriggerMessageFactory<TEvent>(@event), timeout);
            }

            /// This function will be completed as soon as reaches the tail of agent's message queue.
            public FSharpAsync<Unit> FlushAsync() {
                var __ = this;

                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // One shared FlushMessageFactory serves every flush, since it keeps no state. The
                // reply is resolved when MessageProcessor reaches the Flush message.
                return __.PostAndAsyncReply<Microsoft.FSharp.Core.Unit>(FlushMessageFactory<TEvent>.Instance, (FSharpOption<CancellationToken>)null);
            }

            /// <summary>
            /// Called for each message the agent processes. Delay wraps the handling, so nothing
            /// runs until the returned async is started; the initialization check is the only work
            /// done at call time.
            /// </summary>
            FSharpAsync<Unit> Agent.IAgentProtocol<Message<TEvent>>.OnMessageAsync(Message<TEvent> msg) {
                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                // MessageProcessor captures this agent and the message; its Invoke chooses what to
                // do by case.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new MessageProcessor<TEvent>(this, msg));
            }

            /// <summary>
            /// Disposal does no work here and returns an already completed ValueTask.
            /// </summary>
            ValueTask Agent.IAgentProtocol<Message<TEvent>>.OnDisposeAsync() {
                if (initializationCount < 1)
                    Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailInit();
                else { }

                return ValueTask.CompletedTask;
            }
        }

        [Serializable]
        internal sealed partial class MessageProcessor<TEvent> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// Captured state for one OnMessageAsync call: the agent whose eventSource is raised,
            /// and the message to handle.
            /// </summary>
            public DispatchAgent<TEvent> @this;

            public Message<TEvent> msg;

            public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                Message<TEvent> _unionEqualityHelper = msg;

                // Trigger and Flush do their work synchronously and fall through to the empty
                // async at the end, while TriggerAndForget returns its own guarded async.
                switch (_unionEqualityHelper) {
                    case Message<TEvent>.Trigger: {
                            var i = (Message<TEvent>.Trigger)msg;
                            var complete = i.item2;
                            // Passes the caller's reply and a continuation that raises item1 to
                            // ReplyModule.complete, which ties the completion of the caller's wait
                            // to that dispatch.
                            Agent.ReplyModule.complete<Microsoft.FSharp.Core.Unit>(complete, new ReplyTriggerContinuation<TEvent>(@this, i.item1));
                            break;
                        }
                    case Message<TEvent>.Flush: {
                            var i = (Message<TEvent>.Flush)msg;
                            var flushAsyncReply = i.item;
                            // Resolves the waiter with null, the runtime value of F# unit; the
                            // boolean that TrySetResult returns is discarded.
                            _ = flushAsyncReply.completion.TrySetResult(null);
                            break;
                        }
                    default: {
                            var i = (Message<TEvent>.TriggerAndForget)msg;
                            // Only the fire-and-forget case is guarded here. The raise is delayed
                            // into an async and wrapped in SafeAsyncRunner, so an exception from
                            // any subscriber ends this message quietly instead of escaping the
                            // computation handed back to the agent.
                            var wrapperComputation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Microsoft.FSharp.Core.Unit>(new DeferredTriggerContinuation<TEvent>(@this, i.item));
                            return AsyncPrimitives.MakeAsync<Microsoft.FSharp.Core.Unit>(new SafeAsyncRunner(wrapperComputation));
                        }
                }

                // Empty async returned after the Trigger and Flush branches, whose work is already
                // done.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Handler for TryWith that treats every exception as handled. Its Some of an empty async
        /// makes the failed computation complete normally with unit, and the exception is dropped.
        /// </summary>
        [Serializable]
        internal sealed class SwallowExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>> {
            [DebuggerNonUserCode]
            internal SwallowExceptionHandler() {
            }

            public override FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>> Invoke(Exception x) {
                return FSharpOption<FSharpAsync<Microsoft.FSharp.Core.Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
            }

            /// <summary>
            /// Stateless, so one shared instance serves every SafeAsyncRunner.
            /// </summary>
            internal static readonly SwallowExceptionHandler Instance = new SwallowExceptionHandler();
        }

        /// <summary>
        /// Async body built through MakeAsync that runs the wrapped computation under TryWith with
        /// SwallowExceptionHandler, the same as a try ... with _ -&gt; () block in an F# async
        /// workflow.
        /// </summary>
        [Serializable]
        internal sealed class SafeAsyncRunner : FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit>, Microsoft.FSharp.Control.AsyncReturn> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [DebuggerNonUserCode]
            internal SafeAsyncRunner(FSharpAsync<Microsoft.FSharp.Core.Unit> computation) {
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Microsoft.FSharp.Core.Unit> ctxt) {
                return AsyncPrimitives.TryWith<Microsoft.FSharp.Core.Unit>(ctxt, computation, SwallowExceptionHandler.Instance);
            }
        }

        [Serializable]
        internal sealed partial class DeferredTriggerContinuation<TEvent> : FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// Async continuation for TriggerAndForget: raises the event once the delayed
            /// computation starts, then returns an empty async.
            /// </summary>
            public DispatchAgent<TEvent> @this;

            public TEvent eventToDispatch;

            public override FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                // FSharpEvent.Trigger invokes the subscribed handlers in turn before returning. A
                // throwing handler raises out of here and is caught by SafeAsyncRunner.
                @this.eventSource.Trigger(eventToDispatch);
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed partial class ReplyTriggerContinuation<TEvent> : FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> {
            /// <summary>
            /// Plain unit function for the Trigger case, called through ReplyModule.complete rather
            /// than run as an async.
            /// </summary>
            public DispatchAgent<TEvent> @this;

            public TEvent eventToDispatch;

            public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) {
                @this.eventSource.Trigger(eventToDispatch);
                // null is how F# unit is represented.
                return null;
            }
        }

        /// <summary>
        /// Turns the reply channel the agent supplies into a Trigger message for TriggerAndReply,
        /// with the event captured when the factory is constructed.
        /// </summary>
        [Serializable]
        internal sealed class TriggerMessageFactory<TEvent> : FSharpFunc<Agent.Reply<Microsoft.FSharp.Core.Unit>, Message<TEvent>> {
            public TEvent @event;

            [DebuggerNonUserCode]
            internal TriggerMessageFactory(TEvent @event) {
                this.@event = @event;
            }

            public override Message<TEvent> Invoke(Agent.Reply<Microsoft.FSharp.Core.Unit> ch) {
                return Message<TEvent>.NewTrigger(@event, ch);
            }
        }

        /// <summary>
        /// Same construction as TriggerMessageFactory, used by TriggerAndAsyncReply.
        /// </summary>
        [Serializable]
        internal sealed class AsyncTriggerMessageFactory<TEvent> : FSharpFunc<Agent.Reply<Microsoft.FSharp.Core.Unit>, Message<TEvent>> {
            public TEvent @event;

            [DebuggerNonUserCode]
            internal AsyncTriggerMessageFactory(TEvent @event) {
                this.@event = @event;
            }

            public override Message<TEvent> Invoke(Agent.Reply<Microsoft.FSharp.Core.Unit> ch) {
                return Message<TEvent>.NewTrigger(@event, ch);
            }
        }

        /// <summary>
        /// Same construction again, used by TriggerAndTryAsyncReply, which adds the timeout.
        /// </summary>
        [Serializable]
        internal sealed class TimedTriggerMessageFactory<TEvent> : FSharpFunc<Agent.Reply<Microsoft.FSharp.Core.Unit>, Message<TEvent>> {
            public TEvent @event;

            [DebuggerNonUserCode]
            internal TimedTriggerMessageFactory(TEvent @event) {
                this.@event = @event;
            }

            public override Message<TEvent> Invoke(Agent.Reply<Microsoft.FSharp.Core.Unit> ch) {
                return Message<TEvent>.NewTrigger(@event, ch);
            }
        }

        /// <summary>
        /// Builds a Flush message from the supplied reply. It captures nothing, hence the single
        /// static Instance.
        /// </summary>
        [Serializable]
        internal sealed class FlushMessageFactory<TEvent> : FSharpFunc<Agent.Reply<Microsoft.FSharp.Core.Unit>, Message<TEvent>> {
            [DebuggerNonUserCode]
            internal FlushMessageFactory() {
            }

            public override Message<TEvent> Invoke(Agent.Reply<Microsoft.FSharp.Core.Unit> Item) {
                return Message<TEvent>.NewFlush(Item);
            }

            /// <summary>
            /// There is one instance per TEvent, since a static field of a generic class exists
            /// once for each closed type.
            /// </summary>
            internal static readonly FlushMessageFactory<TEvent> Instance = new FlushMessageFactory<TEvent>();
        }
    }
}
