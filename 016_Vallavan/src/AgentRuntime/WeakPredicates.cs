/*
 * Wraps a WeakReference liveness check as an F# function value. Invoke reports whether the target
 * can still be retrieved, and each T has one stateless Instance that every caller shares.
 */
using System;

namespace AgentRuntime;

internal static class WeakPredicates {
	
	[Serializable]
	internal sealed class LiveReferenceTest<T>: Microsoft.FSharp.Core.FSharpFunc<WeakReference<T>, bool>
		where T: class {
	
		internal LiveReferenceTest() {
		}
	
		public override bool Invoke(System.WeakReference<T> x) {
			T a, b; b = default!; a = b;
			if (x.TryGetTarget(out a)) {
				return true; //true if has a value
			}
			return false; //false if no value
		}
		
		internal static readonly LiveReferenceTest<T> Instance = new LiveReferenceTest<T>();
	}
}
