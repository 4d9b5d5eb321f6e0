/*
 * Reacts only to the first element of an observable by applying Rx Take(1). SubscribeOnce hands
 * the subscription back to the caller. The DisposeAfterFirst overloads keep the subscription
 * internally and dispose a given object, synchronously or asynchronously, when the first element
 * arrives.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[global::Microsoft.FSharp.Core.AutoOpenAttribute]
public static class Typex_IObservable
{
	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static IDisposable SubscribeOnce<T>(System.IObservable<T> @this, FSharpFunc<T, Unit> handler)
	{
		return CommonExtensions.SubscribeToObservable(Observable.Take<T>(@this, 1), handler);
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static void DisposeAfterFirst<T>(System.IObservable<T> @this, IDisposable disposable)
	{
		// The subscription is stored in a SingleAssignmentDisposable. If the source emits during
		// Subscribe, Invoke disposes it before it is assigned, and the assignment then disposes
		// the subscription at once. No handle is returned, so the caller cannot cancel the wait.
		var sad = new SingleAssignmentDisposable();
		sad.Disposable = CommonExtensions.SubscribeToObservable(Observable.Take<T>(@this, 1), new Typex_IObservable.DisposeAfterFirstAction<T>(disposable, sad));
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static void DisposeAfterFirst<T>(System.IObservable<T> @this, IAsyncDisposable disposable)
	{
		var sad = new SingleAssignmentDisposable();
		sad.Disposable = CommonExtensions.SubscribeToObservable(Observable.Take<T>(@this, 1), new Typex_IObservable.DisposeAsyncAfterFirstAction<T>(disposable, sad));
	}

	[Serializable]
	internal sealed class DisposeAfterFirstAction<T> : FSharpFunc<T, Unit> {
		public IDisposable disposable;

		public SingleAssignmentDisposable Subscription;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		internal DisposeAfterFirstAction(IDisposable disposable, SingleAssignmentDisposable sad) {
			this.disposable = disposable;
			this.Subscription = sad;
		}

		/// <summary>
		/// The subscription is disposed first, then the target.
		/// </summary>
		public override Unit Invoke(T _arg1) {
			this.Subscription.Dispose();
			this.disposable.Dispose();
			return null;
		}
	}

	[Serializable]
	internal sealed class DisposeAsyncAfterFirstAction<T> : FSharpFunc<T, Unit> {
		public IAsyncDisposable disposable;

		public SingleAssignmentDisposable Subscription;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		internal DisposeAsyncAfterFirstAction(IAsyncDisposable disposable, SingleAssignmentDisposable sad) {
			this.disposable = disposable;
			this.Subscription = sad;
		}

		/// <summary>
		/// DisposeAsync is started after the subscription ends, but its task is discarded, so
		/// Invoke returns before asynchronous disposal completes.
		/// </summary>
		public override Unit Invoke(T _arg2) {
			this.Subscription.Dispose();
			var task = this.disposable.DisposeAsync();
			return null;
		}
	}
}
