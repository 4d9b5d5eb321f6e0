/*
 * Copies a params array into an ImmutableArray through a builder that is sized exactly to the
 * array.
 */
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[global::Microsoft.FSharp.Core.AutoOpenAttribute]
public static class Typex_Block
{
	public static global::System.Collections.Immutable.ImmutableArray<T> CreateImmutable<T>(params T[] items)
	{
		var builder = global::System.Collections.Immutable.ImmutableArray.CreateBuilder<T>(items.Length);

		builder.AddRange(items);
		// MoveToImmutable throws unless Capacity equals Count, so this pins the two together (for
		// example, 3 items give capacity 3).
		builder.Capacity = builder.Count;
		var result = builder.MoveToImmutable();
		return result;
	}
}
