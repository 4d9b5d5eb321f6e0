using System;
using System.Threading.Tasks;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Agent;

/// <summary>Internal helpers for creating and completing reply channels.</summary>
public static class ReplyModule
{
    /// <summary>Creates a new reply channel with no pending work.</summary>
    /// <typeparam name="T">
    /// The type of the value that will eventually be delivered through the channel.
    /// </typeparam>
    public static Reply<T> create<T>() =>
        new Reply<T>(
            new TaskCompletionSource<T>(
                TaskCreationOptions.RunContinuationsAsynchronously
            )
        );

    /// <summary>
    /// Runs the given computation synchronously and delivers its result to the
    /// caller on the same thread. Any exception raised by the computation is
    /// forwarded identically. Use when the work is cheap enough that a thread
    /// pool dispatch would dominate. Otherwise, use <see cref="completeAsync" />.
    /// </summary>
    /// <param name="replyChannel">The reply channel to complete.</param>
    /// <param name="computation">A function producing the result value.</param>
    public static void complete<T>(Reply<T> replyChannel, FSharpFunc<Unit, T> computation)
    {
        // TrySet* rather than Set* so a reply that something else has already completed or
        // cancelled is left as it is, without throwing.
        try
        {
            // F# passes unit as null, so null is the argument expected here.
            var result = computation.Invoke(null);
            replyChannel.completion.TrySetResult(result);
        }
        catch (Exception ex)
        {
            // A throwing computation still completes the reply, so an awaiting caller never waits
            // on a reply that is never set.
            replyChannel.completion.TrySetException(ex);
        }
    }

    /// <summary>
    /// Builds an asynchronous computation that runs the given computation and
    /// delivers its result to the reply channel. Any exception raised by the
    /// computation is forwarded to the reply channel, and cancellation of the
    /// running computation sets the reply to cancelled.
    /// </summary>
    /// <param name="replyChannel">The reply channel to complete.</param>
    /// <param name="computation">An async computation producing the result value.</param>
    public static FSharpAsync<Unit> completeAsync<T>(
        Reply<T> replyChannel,
        FSharpAsync<T> computation
    )
    {
        // The default async builder stands in for an F# async { } block, so Delay, Bind, Using and
        // TryWith run in the order that block would.
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Delay keeps the cancellation registration from being made until the returned async is
        // started, and makes it again each time it runs.
        return builder.Delay(
            FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unit =>
                builder.Bind(
                    // Register cancellation: if the computation is cancelled while
                    // still running, set the reply to cancelled so the awaiting
                    // fiber observes a completed Task instead of stalling.
                    FSharpAsync.OnCancel(
                        FuncConvert.FromAction(() => { replyChannel.completion.TrySetCanceled(); })
                    ),
                    FuncConvert.FromFunc<IDisposable, FSharpAsync<Unit>>(registration =>
                        builder.Using(
                            registration,
                            FuncConvert.FromFunc<IDisposable, FSharpAsync<Unit>>(_cts =>
                                builder.TryWith(
                                    builder.Delay(
                                        FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(ignored =>
                                            builder.Bind(
                                                computation,
                                                FuncConvert.FromFunc<T, FSharpAsync<Unit>>(result =>
                                                {
                                                    // If cancellation has already set the reply, this
                                                    // TrySetResult returns false and the result is
                                                    // dropped.
                                                    replyChannel.completion.TrySetResult(result);
                                                    // Zero stands for the unit result that ends the
                                                    // async block.
                                                    return builder.Zero();
                                                })
                                            )
                                        )
                                    ),
                                    FuncConvert.FromFunc<Exception, FSharpAsync<Unit>>(ex =>
                                    {
                                        // Errors from the computation go to the reply instead of
                                        // out of the returned async, so running it reports
                                        // failures only through the reply.
                                        replyChannel.completion.TrySetException(ex);
                                        return builder.Zero();
                                    })
                                )
                            )
                        )
                    )
                )
            )
        );
    }
}
