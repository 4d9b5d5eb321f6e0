/*
 * Helpers that build F# async computations from C#: they bound a computation by an extra
 * cancellation token, run a periodic update beside some work, share one run of a generator between
 * callers, and run a compensation step after a computation whatever its outcome. withCancellation
 * links the tokens and hands off to AwaitLinked. AwaitLinked starts the computation on its own and
 * awaits a TaskCompletionSource. Its cleanup goes through CreateCompensatedContinuation, which
 * passes each outcome to StartCompensation and then to RunCompensation, where the two outcomes
 * merge into one continuation call.
 */
namespace Vallavan.Basis;

using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// Each method returns a new computation; cache_experimental is the only one that keeps state, and
/// that state lives in the closure of the computation it returns.
/// </summary>
public static class AsyncEx
{
    private static FSharpAsyncBuilder Builder => ExtraTopLevelOperators.DefaultAsyncBuilder;

    /// <summary>
    /// Wraps a C# lambda as an F# function value; the lambdas below return null because null stands
    /// for F# unit.
    /// </summary>
    private static FSharpFunc<TInput, TOutput> Fn<TInput, TOutput>(Converter<TInput, TOutput> body)
    => FSharpFunc<TInput, TOutput>.FromConverter(body);

    /// <summary>Runs the computation under a token linked to both <paramref name="ct"/> and the caller's token.</summary>
    public static FSharpAsync<T> withCancellation<T>(CancellationToken ct, FSharpAsync<T> computation)
    => Builder.Delay(Fn<Unit, FSharpAsync<T>>(_ =>
           Builder.Bind(FSharpAsync.CancellationToken, Fn<CancellationToken, FSharpAsync<T>>(outerToken =>
               Builder.Using(CancellationTokenSource.CreateLinkedTokenSource(ct, outerToken),
                   Fn<CancellationTokenSource, FSharpAsync<T>>(cts => AwaitLinked(cts, computation)))))));

    /// <summary>
    /// Runs the computation on its own under the linked token and returns a computation that waits
    /// for its outcome under the caller's token and then disposes the cancel registration;
    /// withCancellation disposes the linked source once that returned computation ends.
    /// </summary>
    private static FSharpAsync<T> AwaitLinked<T>(CancellationTokenSource cts, FSharpAsync<T> computation)
    {
        // Carries the outcome from the separately started worker to the waiting side; each TrySet
        // call lets the first of result, exception or cancellation win and ignores the rest.
        var tcs = new TaskCompletionSource<T>();
        // Cancels the task as soon as either linked token fires, so the waiting side stops without
        // depending on the worker reacting; TryWith in the worker does not see F# cancellation, so
        // this registration is what reports it.
        var registration = cts.Token.Register(() => tcs.TrySetCanceled());

        // The worker only forwards the computation's result or exception into the task and itself
        // ends with unit.
        var worker = Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(_ =>
            Builder.TryWith(
                Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(_ =>
                    Builder.Bind(computation, Fn<T, FSharpAsync<Unit>>(result => {
                        tcs.TrySetResult(result);
                        return Builder.Zero();
                    })))),
                Fn<Exception, FSharpAsync<Unit>>(exn => {
                    tcs.TrySetException(exn);
                    return Builder.Zero();
                }))));
        // Starts the worker on the thread pool without waiting, under the linked token, so
        // cancelling either token also reaches the computation.
        FSharpAsync.Start(worker, FSharpOption<CancellationToken>.Some(cts.Token));

        var awaited = FSharpAsync.AwaitTask(tcs.Task);
        var release = Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(_ => {
            // Disposing the registration asynchronously waits for its callback if that callback is
            // already running, so no TrySetCanceled is still in flight once release ends.
            var pending = registration.DisposeAsync();
            // A disposal that has already finished needs no await and no Task from AsTask.
            return pending.IsCompletedSuccessfully
                ? Builder.Zero()
                : global::IcedTasks.AsyncEx.AwaitTask(pending.AsTask());
        }));

        // Runs awaited and then release as one computation: CreateCompensatedContinuation runs
        // release after success, failure and cancellation alike, and the caller's token, read
        // here, governs the waiting.
        return Builder.Delay(Fn<Unit, FSharpAsync<T>>(_ =>
            Builder.Bind(FSharpAsync.CancellationToken, Fn<CancellationToken, FSharpAsync<T>>(token =>
                FSharpAsync.FromContinuations(CreateCompensatedContinuation(awaited, release, token))))));
    }

    public static FSharpAsync<T> withOptionalCancellation<T>(FSharpOption<CancellationToken> ct, FSharpAsync<T> computation)
    {
        // A null option is how FSharpOption represents None, so with no token the computation
        // comes back unchanged, with no linking and no separate worker.
        if (ct is null) return computation;

        return withCancellation(ct.Value, computation);
    }

    /// <summary>
    /// Runs <paramref name="work"/> as a child while repeating <paramref name="update"/> every
    /// <paramref name="interval"/>; once the work has finished, <paramref name="update"/> runs one more time.
    /// </summary>
    public static FSharpAsync<T> withPeriodic<T>(TimeSpan interval, FSharpAsync<Unit> update, FSharpAsync<T> work)
    => Builder.Delay(Fn<Unit, FSharpAsync<T>>(_ =>
           Builder.Bind(FSharpAsync.StartChild(work, null), Fn<FSharpAsync<T>, FSharpAsync<T>>(child => {
               // Yields Some with the work's result once the started child finishes; a failure of
               // the work comes out of this branch.
               var part1 = Builder.Delay(Fn<Unit, FSharpAsync<FSharpOption<T>>>(_ =>
                   Builder.Bind(child, Fn<T, FSharpAsync<FSharpOption<T>>>(result =>
                       Builder.Return(FSharpOption<T>.Some(result))))));
               var part2 = Builder.Delay(Fn<Unit, FSharpAsync<FSharpOption<T>>>(_ => {
                   // Runs update first and sleeps afterwards, so the first update happens at once;
                   // the cast truncates, e.g. an interval of 1.5 ms sleeps 1 ms, and the loop
                   // condition never turns false.
                   var ticks = Builder.While(Fn<Unit, bool>(_ => true), Builder.Delay(Fn<Unit, FSharpAsync<Unit>>(_ =>
                       Builder.Bind(update, Fn<Unit, FSharpAsync<Unit>>(_ =>
                           FSharpAsync.Sleep((int)interval.TotalMilliseconds))))));
                   // Reached only if the loop ended, which it does not; it gives part2 the option
                   // type that Choice needs.
                   return Builder.Bind(ticks, Fn<Unit, FSharpAsync<FSharpOption<T>>>(_ =>
                       Builder.Return(FSharpOption<T>.None)));
               }));
               // Choice returns the first Some and cancels the other branch, so finished work
               // stops the ticking; since part2 yields nothing, the choice ends when part1 does or
               // when either branch fails, and on failure the final update below does not run.
               var result = FSharpAsync.Choice(new[] { part1, part2 });
               // outcome is Some here, because the only None comes from the unreachable end of
               // part2; update runs once more before the result is returned.
               return Builder.Bind(result, Fn<FSharpOption<T>, FSharpAsync<T>>(outcome =>
                   Builder.Bind(update, Fn<Unit, FSharpAsync<T>>(_ => Builder.Return(outcome.Value)))));
           }))));

    /// <summary>
    /// Shares one run of <paramref name="generator"/> between callers.
    /// The shared entry is cleared when the generator gets cancelled.
    /// </summary>
    /// <typeparam name="T">The type that the asynchronous computation returns.</typeparam>
    /// <param name="generator">The asynchronous computation to run.</param>
    public static FSharpAsync<T> cache_experimental<T>(FSharpAsync<T> generator)
    {
        // Holds the shared run: null while no run exists, otherwise an async yielding the awaiter
        // of the started task; each call to cache_experimental gets its own.
        var op_public = new FSharpRef<FSharpOption<FSharpAsync<FSharpAsync<T>>>>(null);
        // Guards every read and write of op_public, in callers and in the cancel handler alike.
        var gate = new Lock();

        // this nested op is for cancellation, and this nested generator is for actual execution
        var generator_public = Builder.Delay(Fn<Unit, FSharpAsync<T>>(_ =>
            Builder.Bind(
                FSharpAsync.OnCancel(Fn<Unit, Unit>(_ => {
                    // Clearing the entry makes the next caller start a new run; only cancellation
                    // clears it, so a finished or failed run stays cached and later callers get
                    // the same outcome.
                    lock (gate) op_public.contents = null;
                    return null;
                })),
                Fn<IDisposable, FSharpAsync<T>>(registration =>
                    Builder.Using(registration, Fn<IDisposable, FSharpAsync<T>>(_ => generator))))));

        // The token is read on every run of the returned computation, but only the caller that
        // finds no entry passes it to the run.
        return Builder.Delay(Fn<Unit, FSharpAsync<T>>(_ => Builder.Bind(FSharpAsync.CancellationToken, Fn<CancellationToken, FSharpAsync<T>>(token => {
            FSharpAsync<FSharpAsync<T>> op;
            // Checking and setting inside the lock makes concurrent callers share one generator
            // run, started under the first caller's token, instead of each starting their own.
            lock (gate) {
                // StartAsTask queues generator_public to the thread pool at once, so the run
                // begins when the entry is set and the lock is held only while starting it.
                if (op_public.contents is null)
                    op_public.contents = FSharpOption<FSharpAsync<FSharpAsync<T>>>.Some(Builder.Return(FSharpAsync.AwaitTask(FSharpAsync.StartAsTask(generator_public, null, FSharpOption<CancellationToken>.Some(token)))));
                op = op_public.contents.Value;
            }
            // Binding op yields an async awaiting the started run; the second bind waits for the
            // generator's result.
            return Builder.Bind(op, Fn<FSharpAsync<T>, FSharpAsync<T>>(started => started));
        }))));
    }

    /// <summary>Combines the outcome of a computation with the outcome of its compensation.</summary>
    /// <param name="f">Receives the result when both succeeded.</param>
    /// <param name="g">Receives the error of the computation or of the compensation.</param>
    internal static void RunCompensation<TResult, TError, TCancel, TCompError, TCompCancel>(
        FSharpChoice<TResult, TError, TCancel> tupledArg0,
        FSharpChoice<Unit, TCompError, TCompCancel> tupledArg1,
        FSharpFunc<TResult, Unit> f, FSharpFunc<Exception, Unit> g,
        FSharpFunc<TCancel, Unit> tupledArg2
    )
    where TError : Exception
    where TCompError : Exception
    where TCompCancel : Exception
    {
        if (tupledArg0 is FSharpChoice<TResult, TError, TCancel>.Choice1Of3 result) {
            // A compensation cancellation is never passed on as cancellation; here and below it
            // becomes a plain Exception wrapping the original, so g sees a failure and the result
            // is dropped.
            if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 ccRes)
                g.Invoke(ccRes.Item);
            else if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 ccException)
                g.Invoke(
                    new Exception(
                        "Unexpected cancellation.",
                        ccException.Item));
            else
                f.Invoke(result.Item);
        }
        else if (tupledArg0 is FSharpChoice<TResult, TError, TCancel>.Choice2Of3 exn) {
            // A compensation failure is joined with the computation's, e.g. an IOException and
            // then an ObjectDisposedException become one AggregateException holding both in that
            // order.
            if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 ccException)
                g.Invoke(
                    new Exception(
                        "Unexpected cancellation.",
                        ccException.Item));
            else if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 ccRes) {
                var edi = ccRes.Item;
                g.Invoke(new AggregateException(exn.Item, edi));
            }
            else
                g.Invoke(exn.Item);
        }
        else {
            // The cast holds because Choice3Of3 is the only case left; the cancel continuation
            // runs only when the compensation succeeded.
            var oce = (FSharpChoice<TResult, TError, TCancel>.Choice3Of3)tupledArg0;
            if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice2Of3 ccRes)
                g.Invoke(ccRes.Item);
            else if (tupledArg1 is FSharpChoice<Unit, TCompError, TCompCancel>.Choice3Of3 ccException)
                g.Invoke(
                    new Exception(
                        "Unexpected cancellation.",
                        ccException.Item));
            else
                tupledArg2.Invoke(oce.Item);
        }
    }

    /// <summary>Starts the compensation and then reports the combined outcome.</summary>
    /// <param name="tupledArg0">The success continuation.</param>
    /// <param name="tupledArg1">The error continuation.</param>
    /// <param name="tupledArg2">The cancellation continuation.</param>
    internal static void StartCompensation<TResult, TError, TCancel>(
        FSharpAsync<Unit> compensation,
        FSharpChoice<TResult, TError, TCancel> compResult,
        FSharpFunc<TResult, Unit> tupledArg0,
        FSharpFunc<Exception, Unit> tupledArg1,
        FSharpFunc<TCancel, Unit> tupledArg2
    )
    where TError : Exception
    => FSharpAsync.StartWithContinuations(
       compensation,
       Fn<Unit, Unit>(_ => {
           // Success of the compensation lets the computation's own outcome pick the continuation;
           // the trailing null passes None as token, so the compensation runs under the library's
           // default token, not the caller's.
           RunCompensation(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice1Of3(null),
               tupledArg0, tupledArg1, tupledArg2);
           return null;
       }),
       Fn<Exception, Unit>(edi => {
           RunCompensation(compResult, FSharpChoice<Unit, Exception, Exception>.NewChoice2Of3(edi),
               tupledArg0, tupledArg1, tupledArg2);
           return null;
       }),
       Fn<OperationCanceledException, Unit>(oce => {
           RunCompensation(compResult, FSharpChoice<Unit, Exception, OperationCanceledException>.NewChoice3Of3(oce),
               tupledArg0, tupledArg1, tupledArg2);
           return null;
       }),
       null
    );

    /// <summary>Runs the computation and then the compensation, whatever the computation's outcome.</summary>
    /// <param name="compensation">Runs after the computation to free its resources.</param>
    internal static FSharpFunc<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>
    CreateCompensatedContinuation<T>(FSharpAsync<T> computation, FSharpAsync<Unit> compensation, CancellationToken ct)
    => Fn<Tuple<FSharpFunc<T, Unit>, FSharpFunc<Exception, Unit>, FSharpFunc<OperationCanceledException, Unit>>, Unit>(tupledArg0 => {
            // FromContinuations hands over the success, error and cancel continuations as one
            // tuple.
            var onNext = tupledArg0.Item1;
            var onError = tupledArg0.Item2;
            var onCancel = tupledArg0.Item3;
            // Starts the computation on the current thread under ct; each outcome is captured as a
            // choice for StartCompensation, so the caller's continuations run only after the
            // compensation ends.
            FSharpAsync.StartWithContinuations(
                computation,
                Fn<T, Unit>(res => {
                    StartCompensation(compensation, FSharpChoice<T, Exception, OperationCanceledException>.NewChoice1Of3(res), onNext, onError, onCancel);
                    return null;
                }),
                Fn<Exception, Unit>(edi => {
                    StartCompensation(compensation, FSharpChoice<T, Exception, OperationCanceledException>.NewChoice2Of3(edi), onNext, onError, onCancel);
                    return null;
                }),
                Fn<OperationCanceledException, Unit>(oce => {
                    StartCompensation(compensation, FSharpChoice<T, Exception, OperationCanceledException>.NewChoice3Of3(oce), onNext, onError, onCancel);
                    return null;
                }),
                FSharpOption<CancellationToken>.Some(ct)
            );
            // The result arrives later through the continuations, not through this return.
            return null;
    });
}
