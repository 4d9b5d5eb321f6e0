/*
 * Lets callers register cleanup work on an ITaglessCleanupQueue without building DisposeAction
 * values themselves. Each method wraps its argument in the matching DisposeAction case
 * (disposable, sync, async or async disposable) and passes it to the queue's Add. When and in what
 * order the actions run is left to the queue. AddCancellation packages a CancellationTokenSource
 * and a flag as a sync action.
 */
using Vallavan.Basis;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

namespace Vallavan.Basis.Cleanup;

[Microsoft.FSharp.Core.AutoOpen]
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Typex_CleanupQueue
{
	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
	{
		1,
		1
	})]
	public static void AddDisposable(ITaglessCleanupQueue _this, IDisposable resource)
	{
		// Only AddDisposable checks its argument up front, so a null resource fails at
		// registration with ArgumentNullException instead of at cleanup time. The other Add
		// methods pass their argument through unchecked.
		ArgumentNullException.ThrowIfNull(resource);
		_this.Add(DisposeAction.NewDisposable(resource));
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
	{
		1,
		1
	})]
	public static void AddSync(ITaglessCleanupQueue _this, FSharpFunc<Unit,Unit> action)
	{
		_this.Add(DisposeAction.NewSync(action));
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
	{
		1,
		1
	})]
	public static void AddAsync(ITaglessCleanupQueue _this, FSharpAsync<Unit> action)
	{
		_this.Add(DisposeAction.NewAsync(action));
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
	{
		1,
		1
	})]
	public static void AddAsyncDisposable(ITaglessCleanupQueue _this, IAsyncDisposable resource)
	{
		_this.Add(DisposeAction.NewAsyncDisposable(resource));
	}

	[global::Microsoft.FSharp.Core.CompilationArgumentCounts(new int[]
	{
		1,
		2
	})]
	public static void AddCancellation(ITaglessCleanupQueue _this, CancellationTokenSource cts, bool cancel)
	{
		FSharpFunc<Unit,Unit> action = new CancelSourceAction(cts, cancel);
		_this.Add(DisposeAction.NewSync(action));
	}

	[Serializable]
	internal sealed partial class CancelSourceAction : FSharpFunc<Unit,Unit>
	{
		public CancellationTokenSource cts;
		public bool cancel;

		internal CancelSourceAction(CancellationTokenSource cts, bool cancel)
		{
			this.cts = cts;
			this.cancel = cancel;
		}
	}
}
