/*
 * Runs once, when the type is first used, to create each declaration and page-event equality
 * comparer singleton and then mark it as ready.
 */
#nullable enable

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Semantics;
using Vallavan.Syntax;

namespace GraphServerAsync
{
	internal static class DispatchKeyStatics
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static int initCounter;
		static DispatchKeyStatics()
		{
			DelarationNameDispatchKeyEqualityComparer.instance = new DelarationNameDispatchKeyEqualityComparer();
			// Volatile.Write publishes the flag after the instance is stored, so a thread that
			// reads the flag as 1 with a volatile read also sees the instance.
			Volatile.Write(ref DelarationNameDispatchKeyEqualityComparer.btv, 1);
			DelarationIdDispatchKeyEqualityComparer.instance = new DelarationIdDispatchKeyEqualityComparer();
			Volatile.Write(ref DelarationIdDispatchKeyEqualityComparer.bty, 1);
			PageEventEqualityComparer.instance = new PageEventEqualityComparer();
			Volatile.Write(ref PageEventEqualityComparer.bub, 1);
			PageFieldEventEqualityComparer.instance = new PageFieldEventEqualityComparer();
			Volatile.Write(ref PageFieldEventEqualityComparer.buf, 1);
		}
	}
}
