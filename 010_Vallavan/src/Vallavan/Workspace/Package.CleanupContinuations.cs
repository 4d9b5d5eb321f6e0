/*
 * Runs a load computation and routes its outcome (a result tuple, an exception or a cancellation)
 * through a compensation step to the caller's callbacks. CancellableComputation reads the ambient
 * cancellation token and binds it to ResultFromContinuations, which wraps the value of
 * Package.CreateCompensatedLoadWorkflow in FSharpAsync.FromContinuations.
 * StartWithContinuationsHandler starts the computation under the token it holds. Each of its three
 * continuation objects tags the outcome as one case of a three-way choice. It then hands that
 * choice, the compensation and the callbacks to Package.StartWithCompensationFallback. The generic
 * continuations pair a stored choice with a second, unit-based outcome for
 * Package.HandleCompensationOutcome.
 */
using System;
using System.IO;
using System.Threading;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace
{
	using LoadResult = Microsoft.FSharp.Core.FSharpResult<System.Tuple<Module, Microsoft.FSharp.Core.FSharpOption<PackageSignature>, string>, System.Exception>;

	public static partial class Package
	{
		internal sealed partial class UnitAsyncReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
		{
			/// <summary>
			/// Completes the activation at once with the unit value, so it acts as an async step
			/// that does nothing and succeeds.
			/// </summary>
			public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
			{
				return AsyncActivation<Unit>.Success(ctxt, null);
			}

			/// <summary>
			/// The class has no instance fields, so one shared object serves every caller.
			/// </summary>
			internal static readonly UnitAsyncReturn Instance = new UnitAsyncReturn();
		}

		[Serializable]
		internal sealed partial class StreamClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
		{
			/// <summary>
			/// The stream captured by the closure, stored as given with no null check.
			/// </summary>
			public Stream stream;

			internal StreamClosure(Stream stream)
			{
				this.stream = stream;
			}
		}

		/// <summary>
		/// Success-side continuation: it passes the stored compResult, Choice1Of3 of unit and the
		/// three callbacks to HandleCompensationOutcome.
		/// </summary>
		[Serializable]
		internal sealed class CompletionContinuation<TResult, TError, TCancel> : FSharpFunc<Unit, Unit> where TError : Exception
		{
			/// <summary>
			/// The three-way choice captured at construction (result, error or cancellation value);
			/// it is forwarded unchanged.
			/// </summary>
			public FSharpChoice<TResult, TError, TCancel> compResult;
			public FSharpFunc<TResult, Unit> tupledArg0;
			public FSharpFunc<Exception, Unit> tupledArg1;
			public FSharpFunc<TCancel, Unit> tupledArg2;

			internal CompletionContinuation(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
			{
				this.compResult = compResult;
				this.tupledArg0 = tupledArg0;
				this.tupledArg1 = tupledArg1;
				this.tupledArg2 = tupledArg2;
			}

			/// <summary>
			/// F# represents unit as null, so both the choice payload and the return value are
			/// null.
			/// </summary>
			public override Unit Invoke(Unit unitVar0)
			{
				Package.HandleCompensationOutcome<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null), tupledArg0, tupledArg1, tupledArg2);
				return null;
			}
		}

		/// <summary>
		/// Exception-side counterpart holding the same four captured values; the exception it
		/// receives is wrapped as Choice2Of3.
		/// </summary>
		[Serializable]
		internal sealed class ExceptionContinuation2<TResult, TError, TCancel> : FSharpFunc<Exception, Unit> where TError : Exception
		{
			public FSharpChoice<TResult, TError, TCancel> compResult;
			public FSharpFunc<TResult, Unit> tupledArg0;
			public FSharpFunc<Exception, Unit> tupledArg1;
			public FSharpFunc<TCancel, Unit> tupledArg2;

			internal ExceptionContinuation2(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
			{
				this.compResult = compResult;
				this.tupledArg0 = tupledArg0;
				this.tupledArg1 = tupledArg1;
				this.tupledArg2 = tupledArg2;
			}

			public override Unit Invoke(Exception exn)
			{
				Package.HandleCompensationOutcome<TResult, TError, TCancel, Exception, Exception>(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(exn), tupledArg0, tupledArg1, tupledArg2);
				return null;
			}
		}

		/// <summary>
		/// Cancellation-side counterpart. Its fifth type argument is OperationCanceledException, so
		/// the third case of the choice carries the cancellation exception itself rather than a
		/// general Exception.
		/// </summary>
		[Serializable]
		internal sealed class CancellationContinuation2<TResult, TError, TCancel> : FSharpFunc<OperationCanceledException, Unit> where TError : Exception
		{
			public FSharpChoice<TResult, TError, TCancel> compResult;
			public FSharpFunc<TResult, Unit> tupledArg0;
			public FSharpFunc<Exception, Unit> tupledArg1;
			public FSharpFunc<TCancel, Unit> tupledArg2;

			internal CancellationContinuation2(FSharpChoice<TResult, TError, TCancel> compResult, FSharpFunc<TResult, Unit> tupledArg0, FSharpFunc<Exception, Unit> tupledArg1, FSharpFunc<TCancel, Unit> tupledArg2)
			{
				this.compResult = compResult;
				this.tupledArg0 = tupledArg0;
				this.tupledArg1 = tupledArg1;
				this.tupledArg2 = tupledArg2;
			}

			public override Unit Invoke(OperationCanceledException exn)
			{
				Package.HandleCompensationOutcome<TResult, TError, TCancel, Exception, OperationCanceledException>(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(exn), tupledArg0, tupledArg1, tupledArg2);
				return null;
			}
		}

		/// <summary>
		/// Success continuation for the load computation: the LoadResult is tagged Choice1Of3 and
		/// given, with the compensation and the caller's callbacks, to
		/// StartWithCompensationFallback.
		/// </summary>
		[Serializable]
		internal sealed class ResultContinuation2 : FSharpFunc<LoadResult, Unit>
		{
			public FSharpAsync<Unit> compensation;
			public FSharpFunc<LoadResult, Unit> onNext;
			public FSharpFunc<Exception, Unit> onError;
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			internal ResultContinuation2(FSharpAsync<Unit> compensation, FSharpFunc<LoadResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(LoadResult x)
			{
				Package.StartWithCompensationFallback<LoadResult, Exception, OperationCanceledException>(compensation, FSharpChoice<LoadResult, Exception, OperationCanceledException>.NewChoice1Of3(x), onNext, onError, onCancel);
				return null;
			}
		}

		/// <summary>
		/// Error continuation with the same captured values; the exception is tagged Choice2Of3.
		/// </summary>
		[Serializable]
		internal sealed class ErrorContinuation2 : FSharpFunc<Exception, Unit>
		{
			public FSharpAsync<Unit> compensation;
			public FSharpFunc<LoadResult, Unit> onNext;
			public FSharpFunc<Exception, Unit> onError;
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			internal ErrorContinuation2(FSharpAsync<Unit> compensation, FSharpFunc<LoadResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(Exception exn)
			{
				Package.StartWithCompensationFallback<LoadResult, Exception, OperationCanceledException>(compensation, FSharpChoice<LoadResult, Exception, OperationCanceledException>.NewChoice2Of3(exn), onNext, onError, onCancel);
				return null;
			}
		}

		/// <summary>
		/// Cancellation continuation; the OperationCanceledException is tagged Choice3Of3.
		/// </summary>
		[Serializable]
		internal sealed class CancelledContinuation : FSharpFunc<OperationCanceledException, Unit>
		{
			public FSharpAsync<Unit> compensation;
			public FSharpFunc<LoadResult, Unit> onNext;
			public FSharpFunc<Exception, Unit> onError;
			public FSharpFunc<OperationCanceledException, Unit> onCancel;

			internal CancelledContinuation(FSharpAsync<Unit> compensation, FSharpFunc<LoadResult, Unit> onNext, FSharpFunc<Exception, Unit> onError, FSharpFunc<OperationCanceledException, Unit> onCancel)
			{
				this.compensation = compensation;
				this.onNext = onNext;
				this.onError = onError;
				this.onCancel = onCancel;
			}

			public override Unit Invoke(OperationCanceledException exn)
			{
				Package.StartWithCompensationFallback<LoadResult, Exception, OperationCanceledException>(compensation, FSharpChoice<LoadResult, Exception, OperationCanceledException>.NewChoice3Of3(exn), onNext, onError, onCancel);
				return null;
			}
		}

		/// <summary>
		/// Receives the caller's three callbacks as one tuple, which is the shape FromContinuations
		/// supplies, and starts the computation with them.
		/// </summary>
		[Serializable]
		internal sealed class StartWithContinuationsHandler : FSharpFunc<Tuple<FSharpFunc<LoadResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
		{
			public FSharpAsync<LoadResult> computation;
			public FSharpAsync<Unit> compensation;
			public CancellationToken Token;

			internal StartWithContinuationsHandler(FSharpAsync<LoadResult> computation, FSharpAsync<Unit> compensation, CancellationToken token)
			{
				this.computation = computation;
				this.compensation = compensation;
				this.Token = token;
			}

			public override Unit Invoke(Tuple<FSharpFunc<LoadResult, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>> tupledArg)
			{
				FSharpFunc<LoadResult, Unit> onNext = tupledArg.Item1;
				FSharpFunc<Exception, Unit> onError = tupledArg.Item2;
				FSharpFunc<OperationCanceledException, Unit> onCancel = tupledArg.Item3;
				// Each continuation gets its own object holding the same compensation and
				// callbacks, so whichever path fires goes through StartWithCompensationFallback.
				// The token is passed as Some, so the computation runs under the captured token
				// rather than the default one.
				FSharpAsync.StartWithContinuations<LoadResult>(computation, new ResultContinuation2(compensation, onNext, onError, onCancel), new ErrorContinuation2(compensation, onNext, onError, onCancel), new CancelledContinuation(compensation, onNext, onError, onCancel), FSharpOption<CancellationToken>.Some(Token));
				return null;
			}
		}

		/// <summary>
		/// Builds the compensated async once the cancellation token is known.
		/// </summary>
		[Serializable]
		internal sealed class ResultFromContinuations : FSharpFunc<CancellationToken, FSharpAsync<LoadResult>>
		{
			public FSharpAsync<LoadResult> computation;
			public FSharpAsync<Unit> compensation;

			internal ResultFromContinuations(FSharpAsync<LoadResult> computation, FSharpAsync<Unit> compensation)
			{
				this.computation = computation;
				this.compensation = compensation;
			}

			public override FSharpAsync<LoadResult> Invoke(CancellationToken ct)
			{
				// The ct value comes from BindCancellationToken and is passed on to
				// CreateCompensatedLoadWorkflow. FromContinuations then calls that value with the
				// onNext, onError and onCancel triple when the async is run.
				return FSharpAsync.FromContinuations<LoadResult>(Package.CreateCompensatedLoadWorkflow(computation, compensation, ct));
			}
		}

		/// <summary>
		/// An async body that runs computation (here, the token fetch), feeds its value to binder,
		/// and continues the activation with the async that binder returns.
		/// </summary>
		[Serializable]
		internal sealed class BindCancellationToken : FSharpFunc<AsyncActivation<LoadResult>, AsyncReturn>
		{
			public FSharpAsync<CancellationToken> computation;
			public FSharpFunc<CancellationToken, FSharpAsync<LoadResult>> binder;

			internal BindCancellationToken(FSharpAsync<CancellationToken> computation, FSharpFunc<CancellationToken, FSharpAsync<LoadResult>> binder)
			{
				this.computation = computation;
				this.binder = binder;
			}

			public override AsyncReturn Invoke(AsyncActivation<LoadResult> ctxt)
			{
				// Bind keeps the same activation context, so binder's async reports to the same
				// continuations and sees the same cancellation token.
				return AsyncPrimitives.Bind<LoadResult, CancellationToken>(ctxt, computation, binder);
			}
		}

		/// <summary>
		/// Entry closure: each call with unit builds a fresh async and does not start anything.
		/// </summary>
		[Serializable]
		internal sealed class CancellableComputation : FSharpFunc<Unit, FSharpAsync<LoadResult>>
		{
			public FSharpAsync<LoadResult> computation;
			public FSharpAsync<Unit> compensation;

			internal CancellableComputation(FSharpAsync<LoadResult> computation, FSharpAsync<Unit> compensation)
			{
				this.computation = computation;
				this.compensation = compensation;
			}

			public override FSharpAsync<LoadResult> Invoke(Unit unitVar)
			{
				// FSharpAsync.CancellationToken yields the token of whichever workflow runs it.
				// The token is therefore read when the returned async runs, not when this method
				// is called.
				FSharpAsync<CancellationToken> tokenSource = FSharpAsync.CancellationToken;
				FSharpFunc<CancellationToken, FSharpAsync<LoadResult>> binder = new ResultFromContinuations(computation, compensation);
				// MakeAsync wraps the bind closure as an FSharpAsync; no work happens until that
				// async is started.
				return AsyncPrimitives.MakeAsync<LoadResult>(new BindCancellationToken(tokenSource, binder));
			}
		}
	}
}
