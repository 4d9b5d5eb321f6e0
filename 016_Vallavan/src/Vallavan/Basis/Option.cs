/*
 * Converts between F# reference options and value options, and adds a lazy fallback and an
 * equality test. In the .NET form the F# None option is null, so each method checks for null,
 * directly or through OptionModule.IsNone.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

[global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
public static class Option
{
	public static Microsoft.FSharp.Core.FSharpOption<T> ofValueOption<T>(Microsoft.FSharp.Core.FSharpValueOption<T> option)
	{
		// A ValueNone input becomes null, which is F# None; otherwise the payload is wrapped in a
		// fresh Some.
		return !option.IsValueSome
			? null
			: Microsoft.FSharp.Core.FSharpOption<T>.Some(option.Item);
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static Microsoft.FSharp.Core.FSharpOption<T> orElseLazy<T>(System.Lazy<Microsoft.FSharp.Core.FSharpOption<T>> ifNoneLazy, Microsoft.FSharp.Core.FSharpOption<T> option)
	{
		// The lazy fallback is forced only when the option is None. A Some input is rewrapped in a
		// new Some holding the same value.
		return !OptionModule.IsNone<T>(option)
			? Microsoft.FSharp.Core.FSharpOption<T>.Some(OptionModule.GetValue<T>(option))
			: ifNoneLazy.Value;
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static Microsoft.FSharp.Core.FSharpValueOption<U> mapToValueOption<T, U>(
		[global::Microsoft.FSharp.Core.InlineIfLambdaAttribute] Microsoft.FSharp.Core.FSharpFunc<
			T,
			U
		> mapping,
		Microsoft.FSharp.Core.FSharpOption<T> option
	)
	{
		// Mapping runs only for Some, so a None input never invokes it.
		return option is null
			? Microsoft.FSharp.Core.FSharpValueOption<U>.ValueNone
			: Microsoft.FSharp.Core.FSharpValueOption<U>.NewValueSome(mapping.Invoke(option.Value));
	}

	[Microsoft.FSharp.Core.CompilationArgumentCounts(new int[] { 1, 1 })]
	public static bool hasEquatable<T>(T item, Microsoft.FSharp.Core.FSharpOption<T> opt) where T : IEquatable<T>
	{
		// None always gives false; otherwise the item is compared with the contained value through
		// IEquatable.
		return opt is not null
			&& opt.Value.Equals(item);
	}
}
