using System;
using System.Runtime.ExceptionServices;
using Microsoft.FSharp.Collections;

namespace Vallavan.Basis;


[global::Microsoft.FSharp.Core.RequireQualifiedAccess(), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static class Ex {
	public static ExceptionDispatchInfo capture(Exception ex)
		=> ExceptionDispatchInfo.Capture(ex);
	
	
	///<summary>Heuristically attempt to identify a 'cancellation' exception.</summary>
	public static bool isCancel(Exception ex) {
		// Cancellation counts as expected caller behaviour and is not flagged to the user.
		if (ex is OperationCanceledException) {
			return true;
				//`System.OperationCanceledException`. Generally, if this exception is thrown, it implies that the operation
				//represents some desired behavior of the caller and need not be flagged to the user.
		} else if (ex is AggregateException aggregate && SeqModule.ForAll(CancelPredicate.Instance, aggregate.InnerExceptions)) {
			return true;
				//`System.AggregateException`. Mainly used to aggregate cancellation for parallel and async tasks. We
				//identify this kind of exception only if every exception inside it is cancellation itself.

		} else {
			return false;
		}
	}

	///<summary>Heuristically attempt to identify a 'return' exception.</summary>
	public static bool isReturn(Exception ex) {
		if (ex is ReturnException) {
			return true;
				//`Basis.ReturnException`. Generally used to flow control flow in imperative scenarios, such as in a
				//computation expressions. Should always be handled and transformed into either return or internal
				//computation error.
		} else if (ex is AggregateException aggregate && SeqModule.ForAll(ReturnPredicate.Instance, aggregate.InnerExceptions)) {
			return true;
				//`System.AggregateException`. We identify this kind of exception only if every exception inside it is
				//a return itself.

		} else {
			return false;
		}
	}

	/* .NET/WPF doesn't like some very specific things we may do, which is unfortunate for the
	 * platform because it's a nuance that users of the platform are probably hitting as well if
	 * they try to do something fancy. What happens below shouldn't be of any real consequence:
	 * all of the dispatcher stuff is based on live objects, so even when the presentation system
	 * throws, it tends to not actually break anything really important. */
	public static bool isKnownWpfIssue(Exception ex) {
		// Only argument exceptions whose stack trace passes through the virtualizing panel's
		// uniform-size sync are treated as known; any other argument exception still propagates.
		if (ex is ArgumentException) {
			return ex.StackTrace.Contains("VirtualizingStackPanel.SyncUniformSizeFlags");
				//Setting AllowsTransparency rewires the VSP to lay out on a different thread. The 'scrollOffset' variable
				//in the layout code gets clobbered in a race condition or something. Best just to brute force swallow any
				//errors from this component since it can result in a half-drawn uniform-size list, which is worse, but at
				//least the app continues to function.
		}
		return false;
	}
	
		
	/* Identifies a render-thread failure in the exception itself, in its direct inner exception,
	 * or in any of the inner exceptions of an aggregate. */
	public static bool isWpfRenderThreadFailure(Exception ex) {
		{
			bool b;
			// Checks the exception itself first: either the render-thread HResult or an
			// invalid-operation message mentioning "render thread", matched case-insensitively.
			if (ex != null && ex.HResult is -2003303418) {
				b = true;
					//HResult 0x88980406.

			} else if (ex is InvalidOperationException e && e.Message is not null && 0 <= e.Message.IndexOf("render thread", StringComparison.OrdinalIgnoreCase)) {
				b = true;
			} else {
				b = false;
			}

			if (b) {
				return true;
			} else {
				// Then the direct inner exception only, one level deep; deeper chains are reached
				// only through aggregate members.
				var e = ex.InnerException;
				
				bool d;
				if (e != null && e.HResult is -2003303418) {
					d = true;
				} else if (e is InvalidOperationException innerInvalid && innerInvalid.Message is not null && 0 <= innerInvalid.Message.IndexOf("render thread", StringComparison.OrdinalIgnoreCase)) {
					d = true;
				} else {
					d = false;
				}
				
				if (d) {
					return true;
				}
			}
		}
		
		// For aggregates, any single matching member is enough, unlike the all-members rule used
		// for cancel and return.
		if (ex is AggregateException aggregate) {
			return SeqModule.Exists(RenderThreadPredicate.Instance, aggregate.InnerExceptions);
		} else {
			return false;
		}
	}
	
	
	
	public static bool isOutOfMemory(Exception ex) {
		if (ex is OutOfMemoryException) {
			return true;
		}
		
		return false;
	}
	
	public static bool isInsufficientMemory(Exception ex) {
		if (ex is InsufficientMemoryException) {
			return true;
		}
		
		return false;
	}
	
	
	public static bool isMemoryCapacityIssue(Exception ex) {
		return ex
			is OutOfMemoryException
			|| ex is InsufficientMemoryException
			;
	}
	
	/// <summary>
	/// Rethrows through dispatch info so the original stack trace is kept; memory exhaustion is not
	/// meant to be swallowed by callers. The final throw only satisfies the compiler.
	/// </summary>
	public static void rethrowMemoryCapacityIssue(Exception ex) {
		if (isMemoryCapacityIssue(ex)) {
			ExceptionDispatchInfo.Capture(ex).Throw();
			throw new Exception("Unreachable code detected.");
		}
	}
	
	
	
	
	/// <summary>
	/// Searches the whole tree, aggregates flattened and inner chains included, not just the top
	/// exception.
	/// </summary>
	public static Microsoft.FSharp.Core.FSharpOption<T> tryFindInStack<T>(Exception ex)
		where T: Exception
	{
		return Typex_Exception.TryFindInTree<T>(ex);
	}
	
	
	[Serializable]
	internal sealed class CancelPredicate : Microsoft.FSharp.Core.FSharpFunc<Exception, bool> {
		internal CancelPredicate() {
		}
		
		public override bool Invoke(Exception ex) {
			return Ex.isCancel(ex);
		}
		
		internal static readonly CancelPredicate Instance = new CancelPredicate();
	}
	
	[Serializable]
	internal sealed class ReturnPredicate : Microsoft.FSharp.Core.FSharpFunc<Exception, bool> {
		internal ReturnPredicate() {
		}
		
		public override bool Invoke(Exception ex) {
			return Ex.isReturn(ex);
		}
		
		internal static readonly ReturnPredicate Instance = new ReturnPredicate();
	}
	
	[Serializable]
	internal sealed class RenderThreadPredicate : Microsoft.FSharp.Core.FSharpFunc<Exception, bool> {
		internal RenderThreadPredicate() {
		}
		
		public override bool Invoke(Exception e) {
			if (e != null && e.HResult == -2003303418) {
				return true;
			}
			if (e is InvalidOperationException) {
				if (e.Message != null) {
					return e.Message.Contains("render thread", StringComparison.OrdinalIgnoreCase);
				}
				return false;
			}
			return false;
		}
		
		internal static readonly RenderThreadPredicate Instance = new RenderThreadPredicate();
	}
}
