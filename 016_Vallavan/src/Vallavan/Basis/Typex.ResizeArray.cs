/*
 * Adds emptiness helpers for List<T>. One returns a boolean, and the other returns the same answer
 * as an int flag.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[global::Microsoft.FSharp.Core.AutoOpenAttribute]
public static class Typex_ResizeArray
{
	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static bool IsEmpty<T>(System.Collections.Generic.List<T> list)
	{
		return list.Count == 0;
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 0 })]
	public static int NonEmptyFlag<T>(System.Collections.Generic.List<T> list)
	{
		// The result is 0 for an empty list and 1 for any other count, so a list of 3 items gives
		// 1.
		return list.Count == 0
			? 0
			: 1;
	}
}
