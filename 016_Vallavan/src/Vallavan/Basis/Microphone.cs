/*
 * Routes values through an F# mailbox agent, so triggering, pausing, resuming and stopping an
 * event are each queued as a Msg value and handled one at a time. SuspendableEvent checks its
 * usage tracker before each post. It delivers values to subscribers either directly or through a
 * captured synchronization context, and logs any handler exception instead of letting it reach the
 * caller. RefCountedSuspendableEvent shares one SuspendableEvent and pauses it on the first
 * outstanding suspension. NonInterleavingScope keeps a started flag and an owning thread id, and
 * Stop reads and resets them under its lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using AgentRuntime;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis.Cleanup;
using Events = Microsoft.FSharp.Control;

namespace Vallavan.Basis;

/// <summary>
/// Tagged message for the agent: tag 0 is Pause, 1 is Resume, 2 is Next carrying a value, and 3 is
/// Stop carrying a reply channel.
/// </summary>
internal class Msg<T> : IEquatable<Msg<T>>, IStructuralEquatable {

	internal readonly int tag;
	/// <summary>
	/// Pause and Resume carry no data, so one shared instance of each is reused for every post.
	/// </summary>
	internal static readonly Msg<T> uniquePause = new Msg<T>(0);
	internal static readonly Msg<T> uniqueResume = new Msg<T>(1);

	internal Msg(int tag) {
		this.tag = tag;
	}

	internal static Msg<T> Pause => uniquePause;

	internal bool IsPause => this.Tag == 0;

	internal static Msg<T> Resume => uniqueResume;

	internal bool IsResume => this.Tag == 1;

	internal static Msg<T> NewNext(T item) {
		return new Next(item);
	}

	internal bool IsNext => this.Tag == 2;

	internal static Msg<T> NewStop(FSharpAsyncReplyChannel<Unit> item) {
		return new Stop(item);
	}

	internal bool IsStop => this.Tag == 3;

	internal int Tag => this.tag;

	public override string ToString() {
		return $"Msg {{ Tag = {this.Tag} }}";
	}

	public int GetHashCode(IEqualityComparer comp) {
		int seed = this.tag;
		// Only Next and Stop mix their payload's hash into a value derived from the tag; Pause and
		// Resume hash to their tag alone.
		return this switch {
			Next next => -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, next.item) + ((seed << 6) + (seed >> 2))),
			Stop stop => -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, stop.item) + ((seed << 6) + (seed >> 2))),
			_ => this.tag,
		};
	}

	public sealed override int GetHashCode() {
		return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
	}

	internal bool Equals(Msg<T>? obj, IEqualityComparer comp) {
		// Messages with different tags are never equal, so the payload comparison below only runs
		// for matching cases.
		if (obj is null || this.tag != obj.tag) {
			return false;
		}
		return (this, obj) switch {
			(Next next, Next other) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, next.item, other.item),
			(Stop stop, Stop other) => LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, stop.item, other.item),
			_ => true,
		};
	}

	public bool Equals(object? obj, IEqualityComparer comp) {
		return obj is Msg<T> other && Equals(other, comp);
	}

	public bool Equals(Msg<T>? obj) {
		if (obj is null || this.tag != obj.tag) {
			return false;
		}
		return (this, obj) switch {
			(Next next, Next other) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(next.item, other.item),
			(Stop stop, Stop other) => LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(stop.item, other.item),
			_ => true,
		};
	}

	public sealed override bool Equals(object? obj) {
		return obj is Msg<T> other && Equals(other);
	}

	internal sealed class Next : Msg<T> {
		internal readonly T item;

		internal Next(T item) : base(2) {
			this.item = item;
		}

		internal T Item => this.item;
	}

	internal sealed class Stop : Msg<T> {
		internal readonly FSharpAsyncReplyChannel<Unit> item;

		internal Stop(FSharpAsyncReplyChannel<Unit> item) : base(3) {
			this.item = item;
		}

		internal FSharpAsyncReplyChannel<Unit> Item => this.item;
	}

}


[SealedAttribute()]
public sealed class SuspendableEvent<T>: IAsyncDisposable {

	internal FSharpOption<SynchronizationContext> syncContext;
	internal string descriptor;
	internal ResourceTracker<SuspendableEvent<T>> usage;
	internal ILogger logger;
	internal Events.FSharpEvent<T> output;
	internal FSharpMailboxProcessor<Msg<T>> agent;

	public Events.IEvent<FSharpHandler<T>, T> Event {
		get {
			return this.output.Publish;
		}
	}


	public void Trigger(T v) {
		// Guard is called with the descriptor before anything is posted, so the tracker can refuse
		// the call before a message reaches the agent.
		this.usage.Guard(FSharpOption<string>.Some(this.descriptor));
		this.agent.Post(Msg<T>.NewNext(v));
	}


	public void Pause() {
		this.usage.Guard(FSharpOption<string>.Some(this.descriptor));
		this.agent.Post(Msg<T>.Pause);
	}


	public void Resume() {
		this.usage.Guard(FSharpOption<string>.Some(this.descriptor));
		this.agent.Post(Msg<T>.Resume);
	}

	async ValueTask IAsyncDisposable.DisposeAsync() {
		await FSharpAsync.StartAsTask(this.agent.PostAndAsyncReply(FuncConvert.FromFunc((FSharpAsyncReplyChannel<Unit> replyChannel) => {
			// This wait runs inside the message builder, before the Stop message is queued, and
			// gives current users up to three seconds to finish. The outer await completes only
			// when the agent replies on the channel.
			this.usage.SpinWaitUnused(TimeSpan.FromSeconds((double)3));
			return Msg<T>.NewStop(replyChannel);
		}), null), null, null);
	}

	internal void triggerDirect(T value) {
		try {
			// Catching here keeps a throwing subscriber from escaping into the agent or the
			// synchronization context.
			this.output.Trigger(value);
		} catch (Exception ex) {
			this.logger.Error(ex, string.Format(CultureInfo.InvariantCulture, "{0:l}", this.descriptor) + " failed sending event to consumer");
		}
	}

	internal void trigger(T value) {
		var t1 = this;
		var synchronizationContext = this.syncContext?.Value;
		// Without a captured context, handlers run on the calling thread.
		if (synchronizationContext == null) {
			t1.triggerDirect(value);
		} else {
			// Make sure outputs are raised on a single context
			synchronizationContext.Post(delegate(object? x) { t1.triggerDirect(value); }, null);
		}
	}
}


[SealedAttribute()]
public sealed class RefCountedSuspendableEvent<T> : IAsyncDisposable {

	internal SuspendableEvent<T> inner;
	internal readonly Lock gate = new();
	internal int count;

	public Events.IEvent<FSharpHandler<T>, T> Event {
		get {
			var inner = this.inner;
			// Subscribers attach directly to the inner event's output, so they get the same values
			// as the inner event's own subscribers.
			return inner.output.Publish;
		}
	}


	public void Trigger(T v) {
		this.inner.Trigger(v);
	}


	public IDisposable Suspend() {
		Lock gate = this.gate;
		{
			using var scope = gate.EnterScope();
			// Incrementing under the gate means only the call that takes the count from 0 to 1
			// pauses the inner event; later suspensions only raise the count.
			var item = Interlocked.Increment(ref count);
			if (item == 1) {
				this.inner.Pause();
			}
		}

		var usage = new ResourceTracker<object>();
		// The returned handle holds this wrapper and a fresh tracker.
		return new AsyncClosures.RefCountedSubscription<T>(this, usage);
	}

	ValueTask IAsyncDisposable.DisposeAsync() {
		return ((IAsyncDisposable)this.inner).DisposeAsync();
	}
}


[SealedAttribute()]
public sealed class NonInterleavingScope {

	internal string scopeName;
	internal static Trace<NonInterleavingScope> trace = Trace.Create<NonInterleavingScope>();
	internal readonly Lock gate = new();
	/// <summary>
	/// -1 marks that no thread owns the scope, and Stop restores it.
	/// </summary>
	internal int threadId = -1;
	internal bool started;
	internal static int scopeCounter;


	public string Name {
		get {
			return this.scopeName;
		}
	}

	internal void Stop() {
		Lock gate = this.gate;
		{
			using var scope = gate.EnterScope();
			var result = this.started;
			// Stopping a scope that was not started changes nothing.
			if (result) {
				this.started = false;
				this.threadId = -1;
			}
		}
	}
}
