/*
 * Builds collectors fed by an event agent that gather its events either into a list, finished as
 * an ImmutableArray snapshot, or into an unbounded channel whose reader is handed back. Each
 * public function returns a delayed F# async. When it runs, a Start closure creates a fresh store
 * and passes EventCollector.StartNew the agent, the store, a per-event accumulator, a finishing
 * selector and the agent's Logger. The list path adds each event synchronously. Each channel event
 * goes through a chain of closures: read the async cancellation token, write the event with it,
 * await the write, then return the same channel.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.Threading.Channels;
using System.Buffers.Text;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;

namespace Vallavan.Workspace
{
    [Microsoft.FSharp.Core.AutoOpen()]
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Typex_IEventAgent
    {
        /// <summary>
        /// Because the body is wrapped in Delay, nothing is collected until the returned async is
        /// run, and each run starts a new collector with its own empty list.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Collections.Immutable.ImmutableArray<T>>> CollectToListAsync<T>(Vallavan.Workspace.IEventAgent<T> agent)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IEventAccumulator<ImmutableArray<T>>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<IEventAccumulator<ImmutableArray<T>>>>)(new ListCollectorStart<T>(agent)));
        }

        /// <summary>
        /// As with the list version, each run of the async creates a new unbounded channel, so two
        /// runs never share buffered events.
        /// </summary>
        [Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
        public static Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Threading.Channels.ChannelReader<T>>> CollectToChannelAsync<T>(Vallavan.Workspace.IEventAgent<T> agent)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<IEventAccumulator<ChannelReader<T>>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<IEventAccumulator<ChannelReader<T>>>>)(new ChannelCollectorStart<T>(agent)));
        }

        [Serializable]
        internal sealed partial class ListCollectorStart<T> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Collections.Immutable.ImmutableArray<T>>>>
        {
            /// <summary>
            /// The agent whose events are collected; it also supplies the Logger placed in the
            /// options.
            /// </summary>
            public Vallavan.Workspace.IEventAgent<T> @this;

            public override Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Collections.Immutable.ImmutableArray<T>>> Invoke(
                Microsoft.FSharp.Core.Unit unitVar)
            {
                // The accumulator is a shared stateless singleton; all per-run state lives in the
                // new List passed to the options.
                Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<List<T>, Synchronicity<List<T>>>> accumulate = ListAccumulator<T>.Instance;
                return EventCollector<T, List<T>, ImmutableArray<T>>.StartNew(new EventCollectorOptions<T, System.Collections.Generic.List<T>, System.Collections.Immutable.ImmutableArray<T>>(@this, new List<T>(), accumulate, ListToImmutableArray<T>.Instance, @this.Logger));
            }
        }

        [Serializable]
        internal sealed class ListAccumulator<T> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<T,
            System.Collections.Generic.List<T>, Synchronicity<System.Collections.Generic.List<T>>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ListAccumulator()
            {
            }

            /// <summary>
            /// Mutates the list in place and returns that same instance marked synchronous, so the
            /// accumulated value keeps its identity across events and no async step is needed per
            /// event.
            /// </summary>
            public override Synchronicity<System.Collections.Generic.List<T>> Invoke(T @event,
                System.Collections.Generic.List<T> accum)
            {
                accum.Add(@event);
                return Synchronicity<List<T>>.NewSync(accum);
            }

            /// <summary>
            /// One shared instance per T is enough because the closure holds no fields.
            /// </summary>
            internal static readonly ListAccumulator<T> Instance = new ListAccumulator<T>();
        }

        [Serializable]
        internal sealed class ListToImmutableArray<T> : Microsoft.FSharp.Core.FSharpFunc<
            System.Collections.Generic.List<T>, System.Collections.Immutable.ImmutableArray<T>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ListToImmutableArray()
            {
            }

            public override System.Collections.Immutable.ImmutableArray<T> Invoke(System.Collections.Generic.List<T> xs)
            {
                // Copies the list contents, so the ImmutableArray is a snapshot that later
                // additions to the list do not reach; an empty list yields an empty array.
                return ImmutableArray.CreateRange<T>((IEnumerable<T>)xs);
            }

            internal static readonly ListToImmutableArray<T> Instance = new ListToImmutableArray<T>();
        }

        [Serializable]
        internal sealed partial class ChannelCollectorStart<T> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit,
            Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Threading.Channels.ChannelReader<T>>>>
        {
            public Vallavan.Workspace.IEventAgent<T> @this;

            public override Microsoft.FSharp.Control.FSharpAsync<Vallavan.Workspace.IEventAccumulator<System.Threading.Channels.ChannelReader<T>>> Invoke(
                Microsoft.FSharp.Core.Unit unitVar)
            {
                Microsoft.FSharp.Core.FSharpFunc<T, Microsoft.FSharp.Core.FSharpFunc<Channel<T>, Synchronicity<Channel<T>>>> accumulate = ChannelWriteAccumulator<T>.Instance;
                // Because the channel is unbounded, writes never wait for free capacity; the
                // channel itself is the accumulated state, and only its reader is exposed at the
                // end.
                return EventCollector<T, Channel<T>, ChannelReader<T>>.StartNew(new EventCollectorOptions<T, System.Threading.Channels.Channel<T>, System.Threading.Channels.ChannelReader<T>>(@this, System.Threading.Channels.Channel.CreateUnbounded<T>(), accumulate, ChannelReaderSelector<T>.Instance, @this.Logger));
            }
        }

        [Serializable]
        internal sealed class ChannelWriteAccumulator<T> : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<
            T, System.Threading.Channels.Channel<T>, Synchronicity<System.Threading.Channels.Channel<T>>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelWriteAccumulator()
            {
            }

            public override Synchronicity<System.Threading.Channels.Channel<T>> Invoke(T @event,
                System.Threading.Channels.Channel<T> accum)
            {
                // Unlike the list path, this returns an async because a channel write is
                // awaitable; Delay defers the whole write chain until the collector runs the
                // computation for this event.
                return Synchronicity<Channel<T>>.NewAsync(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Channel<T>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Channel<T>>>)(new ChannelWriteComputation<T>(@event, accum))));
            }

            /// <summary>
            /// Stateless, so one instance per T serves every event; each call builds a new
            /// ChannelWriteComputation that holds that event and channel.
            /// </summary>
            internal static readonly ChannelWriteAccumulator<T> Instance = new ChannelWriteAccumulator<T>();
        }

        [Serializable]
        internal sealed class ChannelWriteAsyncFunc<T> : Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken,
            Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>>>
        {
            public T @event;

            public Channel<T> accum;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelWriteAsyncFunc(T @event, System.Threading.Channels.Channel<T> accum)
            {
                this.@event = @event;
                this.accum = accum;
            }

            /// <summary>
            /// Invoked with the token of the surrounding async, so cancelling that async can cancel
            /// the write. WriteAsync starts as soon as this continuation runs. AsTask turns the
            /// ValueTask into a Task that AwaitTask can consume, and a faulted or cancelled write
            /// surfaces as an exception in the async.
            /// </summary>
            public override Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>> Invoke(CancellationToken cancellationToken)
            {
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> writeComputation;
                // Channel<T> derives from Channel<T,T>, so this cast always succeeds; it exposes
                // Writer.
                ValueTask write = ((System.Threading.Channels.Channel<T, T>)accum).Writer.WriteAsync(@event, cancellationToken);
                writeComputation = Microsoft.FSharp.Control.FSharpAsync.AwaitTask(write.AsTask());
                return AsyncPrimitives.MakeAsync<Channel<T>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>,
                    AsyncReturn>)(new ChannelBindWriteContinuation<T>(accum, writeComputation)));
            }
        }


        [Serializable]
        internal sealed class ReturnChannelAsyncFunc<T> : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>>>
        {
            public Channel<T> accum;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ReturnChannelAsyncFunc(System.Threading.Channels.Channel<T> accum)
            {
                this.accum = accum;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>> Invoke(
                Microsoft.FSharp.Core.Unit _arg2)
            {
                // Runs only after the write has completed and finishes the async with the same
                // channel instance it was given.
                return AsyncPrimitives.MakeAsync<Channel<T>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>,
                    AsyncReturn>)(new ChannelSuccessReturn<T>(accum)));
            }
        }


        [Serializable]
        internal sealed class ChannelSuccessReturn<T> : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>, Microsoft.FSharp.Control.AsyncReturn>
        {
            public Channel<T> accum;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelSuccessReturn(System.Threading.Channels.Channel<T> accum)
            {
                this.accum = accum;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(
                Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>> ctxt)
            {
                // Success hands accum to the continuation carried by ctxt, ending the per-event
                // chain with the channel passed in at construction.
                return AsyncActivation<Channel<T>>.Success(ctxt, accum);
            }
        }


        [Serializable]
        internal sealed class ChannelBindWriteContinuation<T> : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>, Microsoft.FSharp.Control.AsyncReturn>
        {
            public Channel<T> accum;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelBindWriteContinuation(System.Threading.Channels.Channel<T> accum,
                Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
            {
                this.accum = accum;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(
                Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>> ctxt)
            {
                // Runs the write computation first and calls ReturnChannelAsyncFunc only when it
                // succeeds; a failed or cancelled write skips the return and propagates through
                // ctxt instead.
                return AsyncPrimitives.Bind<Channel<T>, Unit>(ctxt, computation, (Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>>>)(new ReturnChannelAsyncFunc<T>(accum)));
            }
        }

        [Serializable]
        internal sealed class ChannelCancellationBind<T> : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>, Microsoft.FSharp.Control.AsyncReturn>
        {

            public T @event;

            public Channel<T> accum;

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelCancellationBind(T @event, System.Threading.Channels.Channel<T> accum,
                Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> computation)
            {
                this.@event = @event;
                this.accum = accum;
                this.computation = computation;
            }

            public override Microsoft.FSharp.Control.AsyncReturn Invoke(
                Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>> ctxt)
            {
                // computation is Async.CancellationToken, so the token bound here belongs to the
                // async that runs this chain; it goes, together with the event, into
                // ChannelWriteAsyncFunc.
                return AsyncPrimitives.Bind<Channel<T>, System.Threading.CancellationToken>(ctxt, computation, (Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>>>)(new ChannelWriteAsyncFunc<T>(@event, accum)));
            }
        }

        [Serializable]
        internal sealed class ChannelWriteComputation<T> : Microsoft.FSharp.Core.FSharpFunc<
            Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>>>
        {

            public T @event;

            public Channel<T> accum;

            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelWriteComputation(T @event, System.Threading.Channels.Channel<T> accum)
            {
                this.@event = @event;
                this.accum = accum;
            }

            public override Microsoft.FSharp.Control.FSharpAsync<System.Threading.Channels.Channel<T>> Invoke(
                Microsoft.FSharp.Core.Unit unitVar)
            {
                // Only the token-reading async is built here. It is not run until the MakeAsync
                // result executes, so the token comes from the context in which the write actually
                // runs.
                Microsoft.FSharp.Control.FSharpAsync<System.Threading.CancellationToken> cancellationToken = Microsoft.FSharp.Control.FSharpAsync.CancellationToken;
                return AsyncPrimitives.MakeAsync<Channel<T>>((Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<System.Threading.Channels.Channel<T>>, AsyncReturn>)(new ChannelCancellationBind<T>(@event, accum, cancellationToken)));
            }
        }

        [Serializable]
        internal sealed class ChannelReaderSelector<T> : Microsoft.FSharp.Core.FSharpFunc<
            System.Threading.Channels.Channel<T>, System.Threading.Channels.ChannelReader<T>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ChannelReaderSelector()
            {
            }

            public override System.Threading.Channels.ChannelReader<T> Invoke(System.Threading.Channels.Channel<T> ch)
            {
                // Only the reader is returned, so code holding this value can read events but
                // cannot write to or complete the channel through it.
                return ((System.Threading.Channels.Channel<T, T>)ch).Reader;
            }

            internal static readonly ChannelReaderSelector<T> Instance = new ChannelReaderSelector<T>();
        }
    }
}
