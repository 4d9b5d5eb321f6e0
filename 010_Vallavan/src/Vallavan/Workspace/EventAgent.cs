/*
 * Runs an event hub on top of a channel agent: callers post Trigger, Subscribe and Flush messages,
 * and the agent handles them one at a time through OnMessageAsync, which defers to ProcessMessage.
 * Subscribers arrive as plain functions, as async functions, or as IObserver instances wrapped
 * into plain functions, and each subscribe call waits for the agent to reply with an IDisposable.
 * The public and interface members first check initState, which copies the static nextHandlerId of
 * 1 at construction, and call FailInit when it is below 1. Disposing the agent clears the handler
 * map.
 */
using System;
using System.Threading.Tasks;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class EventAgent<T> : ChannelAgent<EventAgentMessage<T>>, IEventAgent<T>, IObservable<T>, IAgentProtocol<EventAgentMessage<T>>
{
    internal EventAgentOptions options;
    internal static int lastHandlerId = 0;

    internal string name;
    /// <summary>
    /// Subscribed handlers keyed by an int id; replaced with an empty map in OnDisposeAsync, so no
    /// subscriber survives disposal.
    /// </summary>
    internal FSharpMap<int, EventHandlerChoice<T>> handlers;

    internal static int nextHandlerId = 1;
    internal int initState = EventAgent<T>.nextHandlerId;

    public FSharpAsync<Microsoft.FSharp.Core.Unit> FlushAsync
    {
        get
        {
            if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

            // Passes no cancellation token, unlike the IEventAgent FlushAsync further down, which
            // passes AgentCancellation.AmbientPostToken.
            return this.PostAndAsyncReply(FSharpFunc<Reply<Microsoft.FSharp.Core.Unit>, EventAgentMessage<T>>.FromConverter(EventAgentMessage<T>.NewFlush), (FSharpOption<System.Threading.CancellationToken>)null);
        }
    }

    public void Trigger(T data, [OptionalArgument] FSharpOption<System.TimeSpan> timeout)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Without a timeout the message is posted and the caller returns at once, without waiting
        // for handlers. With a timeout a TriggerAsync message is sent instead and the calling
        // thread blocks until the agent replies or the timeout passes; Ignore throws the reply
        // away.
        if (timeout is null)
        {
            this.Post(EventAgentMessage<T>.NewTrigger(data), (FSharpOption<System.Threading.CancellationToken>)null);
        }
        else
        {
            var timeoutValue = timeout.Value;
            FSharpAsync.RunSynchronously(FSharpAsync.Ignore(this.PostAndTryAsyncReply(FSharpFunc<Reply<Microsoft.FSharp.Core.Unit>, EventAgentMessage<T>>.FromConverter(reply => EventAgentMessage<T>.NewTriggerAsync(data, reply)), timeoutValue)), (FSharpOption<int>)null, (FSharpOption<System.Threading.CancellationToken>)null);
        }
    }

    public FSharpAsync<Microsoft.FSharp.Core.Unit> TriggerAsync(T data, [OptionalArgument] FSharpOption<System.TimeSpan> timeout)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Both branches wait for the agent's reply to a TriggerAsync message and discard its
        // value; only the timeout branch bounds the wait, using the Try reply variant.
        return timeout switch
        {
            null => FSharpAsync.Ignore(this.PostAndAsyncReply(FSharpFunc<Reply<Microsoft.FSharp.Core.Unit>, EventAgentMessage<T>>.FromConverter(reply => EventAgentMessage<T>.NewTriggerAsync(data, reply)), (FSharpOption<System.Threading.CancellationToken>)null)),
            _ => FSharpAsync.Ignore(this.PostAndTryAsyncReply(FSharpFunc<Reply<Microsoft.FSharp.Core.Unit>, EventAgentMessage<T>>.FromConverter(reply => EventAgentMessage<T>.NewTriggerAsync(data, reply)), timeout.Value))
        };
    }

    FSharpAsync<Microsoft.FSharp.Core.Unit> IAgentProtocol<EventAgentMessage<T>>.OnMessageAsync(EventAgentMessage<T> msg)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Delay means ProcessMessage runs only when the agent loop starts the returned async, not
        // at the moment OnMessageAsync is called.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(unitVar => ProcessMessage(msg)));
    }

    FSharpAsync<ErrorDirective> IAgentProtocol<EventAgentMessage<T>>.OnErrorAsync(EventAgentMessage<T> msg, Exception ex)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Answers Continue for every message and exception; the exception itself is not inspected
        // or logged here.
        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<ErrorDirective>>.FromConverter(unitVar => ExtraTopLevelOperators.DefaultAsyncBuilder.Return(ErrorDirective.Continue)));
    }

    FSharpAsync<Microsoft.FSharp.Core.Unit> IAgentProtocol<EventAgentMessage<T>>.OnShutdownAsync()
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Microsoft.FSharp.Core.Unit, FSharpAsync<Microsoft.FSharp.Core.Unit>>.FromConverter(unitVar => ExtraTopLevelOperators.DefaultAsyncBuilder.Zero()));
    }

    ValueTask IAgentProtocol<EventAgentMessage<T>>.OnDisposeAsync()
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // The returned default ValueTask is already complete, so disposal does no asynchronous
        // work.
        this.handlers = MapModule.Empty<int, EventHandlerChoice<T>>();
        return default;
    }

    IDisposable IObservable<T>.Subscribe(IObserver<T> observer)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Only OnNext is forwarded; this adapter never calls the observer's OnError or
        // OnCompleted.
        FSharpFunc<T, Microsoft.FSharp.Core.Unit> handler = FSharpFunc<T, Microsoft.FSharp.Core.Unit>.FromConverter(data =>
        {
            observer.OnNext(data);
            return null;
        });

        // Blocks the calling thread until the agent handles the Subscribe message and hands back
        // the IDisposable.
        return FSharpAsync.RunSynchronously(((IEventAgent<T>)this).SubscribeAsync(handler), (FSharpOption<int>)null, (FSharpOption<System.Threading.CancellationToken>)null)!;
    }

    Serilog.ILogger IEventAgent<T>.Logger
    {
        get
        {
            if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

            return this.options.agentLogger;
        }
    }

    FSharpAsync<IDisposable> IEventAgent<T>.SubscribeAsync(FSharpFunc<T, Microsoft.FSharp.Core.Unit> handler)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        // Wraps the plain function as a Sync handler choice; the overload below wraps an async
        // function as Async, so the agent can tell the two kinds apart.
        return this.PostAndAsyncReply(FSharpFunc<Reply<IDisposable>, EventAgentMessage<T>>.FromConverter(reply => EventAgentMessage<T>.NewSubscribe(EventHandlerChoice<T>.NewSync(handler), reply)), (FSharpOption<System.Threading.CancellationToken>)null);
    }

    FSharpAsync<IDisposable> IEventAgent<T>.SubscribeAsync(FSharpFunc<T, FSharpAsync<Microsoft.FSharp.Core.Unit>> handler)
    {
        if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

        return this.PostAndAsyncReply(FSharpFunc<Reply<IDisposable>, EventAgentMessage<T>>.FromConverter(reply => EventAgentMessage<T>.NewSubscribe(EventHandlerChoice<T>.NewAsync(handler), reply)), (FSharpOption<System.Threading.CancellationToken>)null);
    }

    FSharpAsync<Microsoft.FSharp.Core.Unit> IEventAgent<T>.FlushAsync
    {
        get
        {
            if (this.initState < 1) LanguagePrimitives.IntrinsicFunctions.FailInit();

            // Unlike the public FlushAsync, this path carries the ambient post token as the
            // cancellation token.
            return this.PostAndAsyncReply(FSharpFunc<Reply<Microsoft.FSharp.Core.Unit>, EventAgentMessage<T>>.FromConverter(EventAgentMessage<T>.NewFlush), AgentCancellation.AmbientPostToken);
        }
    }

    internal void sendEvent(T data)
    {
    }
}
