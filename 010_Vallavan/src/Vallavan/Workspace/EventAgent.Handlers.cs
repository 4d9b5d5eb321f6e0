/*
 * Runs an event hub on an agent mailbox. Public calls post messages through PostAndReply, and
 * ProcessMessage handles each one by changing the handler map, running the handlers or answering
 * the reply channel. Each subscription gets an id and a disposable that posts Unsubscribe for that
 * id. NotifyHandlers runs the handlers one after another in ascending id order, which F# Map
 * iteration gives. It logs each failure and swallows it, so later handlers still run.
 * ClearHandlers replaces the map directly instead of posting a message.
 */
namespace Vallavan.Workspace;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Agent = Vallavan.Basis.Agent;
using Cleanup = Vallavan.Basis.Cleanup;

public partial class EventAgent<T>
{
	private static FSharpAsyncBuilder Builder => ExtraTopLevelOperators.DefaultAsyncBuilder;

	public IDisposable On(Action<T> handler) =>
		PostAndReply(FSharpFunc<Agent.Reply<IDisposable>, EventAgentMessage<T>>.FromConverter(reply =>
			EventAgentMessage<T>.NewSubscribe(EventHandlerChoice<T>.NewSync(FuncConvert.FromAction(handler)), reply)));

	public IDisposable OnAsync(Func<T, FSharpAsync<Unit>> handler) =>
		PostAndReply(FSharpFunc<Agent.Reply<IDisposable>, EventAgentMessage<T>>.FromConverter(reply =>
			EventAgentMessage<T>.NewSubscribe(EventHandlerChoice<T>.NewAsync(FuncConvert.FromFunc(handler)), reply)));

	/// <summary>
	/// Only OnNext is forwarded, so the observer's OnError and OnCompleted are never called.
	/// </summary>
	public IDisposable Subscribe(IObserver<T> observer) => On(observer.OnNext);

	/// <summary>
	/// The reply comes only once ProcessMessage reaches the Flush message, which does nothing but
	/// acknowledge it.
	/// </summary>
	public void Flush() =>
		PostAndReply(FSharpFunc<Agent.Reply<Unit>, EventAgentMessage<T>>.FromConverter(EventAgentMessage<T>.NewFlush));

	public void TriggerAndWait(T data) =>
		PostAndReply(FSharpFunc<Agent.Reply<Unit>, EventAgentMessage<T>>.FromConverter(reply =>
			EventAgentMessage<T>.NewTriggerAsync(data, reply)));

	public ValueTask ClearHandlers()
	{
		// This assignment happens on the caller's thread rather than inside ProcessMessage.
		handlers = MapModule.Empty<int, EventHandlerChoice<T>>();
		return default;
	}

	private FSharpAsync<Unit> ProcessMessage(EventAgentMessage<T> msg)
	{
		switch (msg)
		{
			case EventAgentMessage<T>.Flush flush:
				flush.Item.Ok(null!);
				return Builder.Zero();

			// Trigger carries no reply channel, and its handler failures are logged at Verbose,
			// while TriggerAsync logs them at Error.
			case EventAgentMessage<T>.Trigger trigger:
				return NotifyHandlers(trigger.Item, (ex, handlerId) =>
					options.Logger.Verbose(ex, "Event agent {agent:l} experienced a failure from an observer while triggering an event synchronously for subscription {subscriptionId}.", name, handlerId));

			case EventAgentMessage<T>.TriggerAsync triggerAsync:
			{
				var reply = triggerAsync.Item2;
				var data = triggerAsync.Item1;
				// Delay keeps NotifyHandlers from building its loop until the async runs inside
				// TryFinally.
				var notify = Builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
					NotifyHandlers(data, (ex, handlerId) =>
						options.Logger.Error(ex, "Event agent {agent:l} experienced a failure from an observer while triggering an event asynchronously for subscription {subscriptionId}.", name, handlerId))));
				// The reply is sent in the finally step, so the waiting caller is answered even if
				// the notification itself fails.
				return Builder.TryFinally(notify, FSharpFunc<Unit, Unit>.FromConverter(_ =>
				{
					reply.Ok(null!);
					return null!;
				}));
			}

			case EventAgentMessage<T>.Subscribe subscribe:
			{
				// Each subscription takes the counter's next value, so ids grow with subscription
				// order.
				var handlerId = Interlocked.Increment(ref lastHandlerId);
				handlers = handlers.Add(handlerId, subscribe.Item1);
				// The closure captures handlerId, so disposing posts Unsubscribe for exactly this
				// handler and waits for the reply.
				var unsubscribe = FSharpFunc<Unit, Unit>.FromConverter(_ =>
					PostAndReply(FSharpFunc<Agent.Reply<Unit>, EventAgentMessage<T>>.FromConverter(replyChannel =>
						EventAgentMessage<T>.NewUnsubscribe(handlerId, replyChannel))));
				subscribe.Item2.Ok(Cleanup.Disposable.Sync(unsubscribe));
				options.Logger.Verbose("Subscribed EventAgent {agent:l} handler {handlerId}", name, handlerId);
				return Builder.Zero();
			}

			case EventAgentMessage<T>.Unsubscribe unsubscribe:
				// Removing an id that is already gone leaves the map unchanged, so disposing twice
				// only logs again.
				handlers = handlers.Remove(unsubscribe.Item1);
				options.Logger.Verbose("Unsubscribed EventAgent {agent:l} handler {handlerId}", name, unsubscribe.Item1);
				unsubscribe.Item2.Ok(null!);
				return Builder.Zero();

			default:
				return Builder.Zero();
		}
	}

	private FSharpAsync<Unit> NotifyHandlers(T @event, Action<Exception, int> onFailure) =>
		Builder.For<KeyValuePair<int, EventHandlerChoice<T>>>(handlers,
			FSharpFunc<KeyValuePair<int, EventHandlerChoice<T>>, FSharpAsync<Unit>>.FromConverter(handlerKV =>
			{
				var handlerId = handlerKV.Key;
				var handler = handlerKV.Value;
				// Delay makes an exception thrown at once by a sync handler surface inside the
				// async, where TryWith catches it.
				var invocation = Builder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ => InvokeHandler(handler, @event)));
				return Builder.TryWith(invocation, FSharpFunc<Exception, FSharpAsync<Unit>>.FromConverter(ex =>
				{
					onFailure(ex, handlerId);
					return Builder.Zero();
				}));
			}));

	private static FSharpAsync<Unit> InvokeHandler(EventHandlerChoice<T> handler, T @event)
	{
		// An async handler returns its own computation to run, while a sync handler runs here
		// immediately.
		if (handler is EventHandlerChoice<T>.Async asyncHandler)
		{
			return asyncHandler.Item.Invoke(@event);
		}

		((EventHandlerChoice<T>.Sync)handler).Item.Invoke(@event);
		return Builder.Zero();
	}
}
