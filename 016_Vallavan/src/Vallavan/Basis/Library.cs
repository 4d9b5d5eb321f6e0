/*
 * Bridges System.Threading.Channels with F# async workflows, built by hand through the default
 * async builder and FuncConvert wrappers. The writer side wraps a computation so that its channel
 * is completed however the computation ends: normally, with an exception, or by cancellation. The
 * reader side exposes a reader as an async sequence, collects it into an immutable array, or
 * inspects its count and drained state.
 */
namespace Vallavan.Basis;

using System;
using System.Collections.Generic;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Unit = Microsoft.FSharp.Core.Unit;
using AsyncBuilder = Microsoft.FSharp.Control.FSharpAsyncBuilder;
using System.Collections.Immutable;

[CompilationMapping(SourceConstructFlags.Module)]
public static class ChannelWriter {

	private static AsyncBuilder Builder => ExtraTopLevelOperators.DefaultAsyncBuilder;

	private static FSharpFunc<TIn, TOut> Fn<TIn, TOut>(Func<TIn, TOut> f) => FuncConvert.FromFunc(f);

	/// <summary>
	/// The OnCancel registration is disposed by Using once the body ends, so cancellation completes
	/// the writer only while the computation still runs. An exception is swallowed after
	/// TryComplete(error) records it, so the returned async succeeds and readers see the failure
	/// when they await Completion.
	/// </summary>
	public static FSharpAsync<Unit> withCompletion<T>(ChannelWriter<T> writer, FSharpAsync<Unit> computation)
		=> Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(start =>
			Builder.Bind(
				FSharpAsync.OnCancel(Fn<Unit, Unit>(cancelled => { writer.TryComplete(); return null; })),
				Fn<IDisposable, FSharpAsync<Unit>>(registration =>
					Builder.Using(registration, Fn<IDisposable, FSharpAsync<Unit>>(used =>
						Builder.TryWith(
							Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(body =>
								Builder.Bind(computation, Fn<Unit, FSharpAsync<Unit>>(done => {
									writer.TryComplete();
									return Builder.Zero();
								})))),
							Fn<Exception, FSharpAsync<Unit>>(error => {
								writer.TryComplete(error);
								return Builder.Zero();
							}))))))));
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class ChannelReader {

	private static AsyncBuilder Builder => ExtraTopLevelOperators.DefaultAsyncBuilder;

	private static FSharpFunc<TIn, TOut> Fn<TIn, TOut>(Func<TIn, TOut> f) => FuncConvert.FromFunc(f);

	public static IAsyncEnumerable<T> toAsyncSeq<T>(ChannelReader<T> reader)
		=> reader.ReadAllAsync();

	public static FSharpAsync<ImmutableArray<T>> toBlock<T>(ChannelReader<T> reader)
		=> Builder.Delay(Fn<Unit, FSharpAsync<ImmutableArray<T>>>(start =>
			AsyncSeq.toBlock(reader.ReadAllAsync())));

	public static FSharpAsync<ImmutableArray<T>> toBlockAsync<T>(FSharpAsync<ChannelReader<T>> readerAsync)
		=> Builder.Delay(Fn<Unit, FSharpAsync<ImmutableArray<T>>>(start =>
			Builder.Bind(readerAsync, Fn<ChannelReader<T>, FSharpAsync<ImmutableArray<T>>>(toBlock))));

	public static FSharpValueOption<int> tryCount<T>(ChannelReader<T> reader)
		=> reader.CanCount ? FSharpValueOption<int>.NewValueSome(reader.Count)
		: FSharpValueOption<int>.ValueNone;

	/// <summary>
	/// True only once the writer has completed and no item remains; an empty reader whose writer is
	/// still open is not drained.
	/// </summary>
	public static bool isDrained<T>(ChannelReader<T> reader)
		=> reader.Completion.IsCompleted && !reader.TryRead(out _);
}
