/*
 * Walks an exception and its inner exceptions as a lazy sequence and searches that sequence by
 * type. TryFindInTree feeds the walk through TypeFilter with TryPick, which stops at the first
 * match. ContainsInTree reduces that result to a bool.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;


[global::Microsoft.FSharp.Core.AutoOpen()]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class Typex_Exception {
	
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static IEnumerable<Exception> ToExceptionTree(Exception a) { return EnumerateTree(a); }
	
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static FSharpOption<T> TryFindInTree<T>(Exception a) where T : Exception {
		return SeqModule.TryPick<Exception, T>(
			TypeFilter<T>.Instance, 
			ToExceptionTree(a)
		);
	}
	
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static bool ContainsInTree<T>(Exception a) where T : Exception {
		// F# None is represented as null, so a non-null option means a match was found.
		return (TryFindInTree<T>(a) != null);
	}
	
	
	internal static IEnumerable<Exception> EnumerateTree(Exception ex) {
		if (ex == null) {
			yield break;
		}
		// Aggregates are never yielded themselves. Flatten lifts the inner exceptions of nested
		// aggregates, and each is walked in turn, so Aggregate[A(inner B), C] yields A, B, C.
		if (ex is AggregateException aggregate) {
			foreach (var e in aggregate.Flatten().InnerExceptions) {
				foreach (var x in EnumerateTree(e)) {
					yield return x;
				}
			}
		} else {
			yield return ex;
			foreach (var x in EnumerateTree(ex.InnerException)) {
				yield return x;
			}
		}
	}
	
	
	[global::System.Serializable()]
	internal sealed class TypeFilter<T> : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Exception, global::Microsoft.FSharp.Core.FSharpOption<T>>
		where T: global::System.Exception {
		internal TypeFilter() {
		}
		
		public override global::Microsoft.FSharp.Core.FSharpOption<T> Invoke(global::System.Exception ex) {
			// Matches T or any subclass. It returns Some of the cast exception, and otherwise
			// null, which is None.
			if (ex is T match) {
				return global::Microsoft.FSharp.Core.FSharpOption<T>.Some(match);
			} else {
				return null!;
			}
		}
		
		internal static readonly TypeFilter<T> Instance = new TypeFilter<T>();
	}
}
