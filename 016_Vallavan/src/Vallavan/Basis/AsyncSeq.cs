/*
 * Turns async sequences into F# Async computations: one gathers all items into an immutable array,
 * one copies them into a channel writer, and one also hands that copy to
 * ChannelWriter.withCompletion. A fourth wrapper makes a sequence check a cancellation token at
 * each item. The computations are built inside Delay, so nothing runs until the returned Async is
 * started.
 */
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// C#-compatible AsyncSeq module.
/// </summary>
public static class AsyncSeq
{
    public static FSharpAsync<ImmutableArray<T>> toBlock<T>(
        IAsyncEnumerable<T> aSeq)
    {
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<ImmutableArray<T>>>.FromConverter(unitVar =>
        {
            // The builder is created inside the delayed function, so each start of the returned
            // Async collects into its own builder. Created outside, repeated runs would keep
            // adding to the same items.
            var builder = ImmutableArray.CreateBuilder<T>(10);

            var computation =
                FSharp.Control.AsyncSeq.iter(
                    FSharpFunc<T, Unit>.FromConverter(item =>
                    {
                        builder.Add(item);
                        // F# represents the unit value as null, so returning null satisfies the
                        // Unit result type.
                        return null!;
                    }),
                    aSeq);

            return
                asyncBuilder.Bind(
                    computation,
                    FSharpFunc<Unit, FSharpAsync<ImmutableArray<T>>>.FromConverter(done =>
                    {
                        // Runs only after iteration has finished, so the array holds every item in
                        // sequence order.
                        var value = builder.ToImmutable();
                        return asyncBuilder.Return(value);
                    }));
        }));
    }

    public static FSharpAsync<Unit> writeToChannel<T>(
        ChannelWriter<T> writer,
        IAsyncEnumerable<T> asyncSequence)
    {
        var asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(unitVar =>
        {
            var computation =
                FSharp.Control.AsyncSeq.iterAsync(
                    FSharpFunc<T, FSharpAsync<Unit>>.FromConverter(item =>
                    {
                        return
                            asyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(itemUnit =>
                            {
                                // TryWrite is a synchronous fast path that succeeds when the
                                // channel has room. Otherwise WriteAsync waits for space, and
                                // iterAsync waits for it before taking the next item, so items
                                // keep their order.
                                if (writer.TryWrite(item))
                                {
                                    return asyncBuilder.Zero();
                                }
                                else
                                {
                                    // WriteAsync returns a ValueTask, which AwaitTask cannot take
                                    // directly, so it is converted with AsTask first.
                                    var writeComputation = FSharpAsync.AwaitTask(writer.WriteAsync(item).AsTask());
                                    return
                                        asyncBuilder.Bind(
                                            writeComputation,
                                            FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(written => asyncBuilder.Return<Unit>(null!)));
                                }
                            }));
                    }),
                    asyncSequence);

            return
                asyncBuilder.Bind(
                    computation,
                    FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(done => asyncBuilder.Return<Unit>(null!)));
        }));
    }

    public static FSharpAsync<Unit> writeToChannelAndComplete<T>(
        ChannelWriter<T> writer,
        IAsyncEnumerable<T> asyncSequence)
    {
        // The writer and the copy computation are both passed to ChannelWriter.withCompletion.
        return ChannelWriter.withCompletion<T>(
            writer,
            writeToChannel(writer, asyncSequence)
        );
    }

    public static IAsyncEnumerable<T> alsoCancelableBy<T>(
        CancellationToken cancellationToken, IAsyncEnumerable<T> asyncSequence)
    {
        // CancellationToken.None can never be canceled, so the sequence is returned unwrapped.
        if (cancellationToken == CancellationToken.None)
        {
            return asyncSequence;
        }
        else
        {
            return
                FSharp.Control.AsyncSeq.delay(FSharpFunc<Unit, IAsyncEnumerable<T>>.FromConverter(unitVar =>
                {
                    return
                        FSharp.Control.AsyncSeq.collect(
                            FSharpFunc<T, IAsyncEnumerable<T>>.FromConverter(item =>
                            {
                                // The token is checked only when an item arrives. A sequence that
                                // is waiting for its next item is not interrupted, and once
                                // canceled, the next item raises OperationCanceledException
                                // instead of being yielded.
                                cancellationToken.ThrowIfCancellationRequested();
                                return FSharp.Control.AsyncSeq.singleton(item);
                            }),
                            asyncSequence);
                }));
        }
    }
}
