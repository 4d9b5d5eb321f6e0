// Stand-in for the FSharp.Control.AsyncSeq package (3.x and later, where an async sequence is a
// System.Collections.Generic.IAsyncEnumerable<T>), written from the callers: the module functions they
// call and the asyncSeq computation builder members that compiled code uses.
// Every sequence is cold: nothing runs until it is enumerated, and each enumeration runs it anew.
// F# async work inside a sequence runs under the enumerator's cancellation token, and the sequence
// functions that return an F# async enumerate under that async's token.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace FSharp.Control;

[CompilationMapping(SourceConstructFlags.Module)]
public static class AsyncSeq
{
    public static IAsyncEnumerable<T> empty<T>() => Empty<T>();

    private static async IAsyncEnumerable<T> Empty<T>()
    {
        yield break;
    }

    public static async IAsyncEnumerable<T> singleton<T>(T value)
    {
        yield return value;
    }

    /// <summary>Calls <paramref name="generator"/> anew each time the sequence is enumerated.</summary>
    public static IAsyncEnumerable<T> delay<T>(FSharpFunc<Unit, IAsyncEnumerable<T>> generator)
        => DelayImpl(generator);

    private static async IAsyncEnumerable<T> DelayImpl<T>(FSharpFunc<Unit, IAsyncEnumerable<T>> generator,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var item in generator.Invoke(null).WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            yield return item;
        }
    }

    public static IAsyncEnumerable<T> ofSeq<T>(IEnumerable<T> source) => OfSeqImpl(source);

    private static async IAsyncEnumerable<T> OfSeqImpl<T>(IEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        foreach (var item in source)
        {
            cancellationToken.ThrowIfCancellationRequested();
            yield return item;
        }
    }

    /// <summary>Maps each item to a sequence and yields the items of those sequences in order.</summary>
    public static IAsyncEnumerable<U> collect<T, U>(FSharpFunc<T, IAsyncEnumerable<U>> mapping, IAsyncEnumerable<T> source)
        => CollectImpl(mapping, source);

    private static async IAsyncEnumerable<U> CollectImpl<T, U>(FSharpFunc<T, IAsyncEnumerable<U>> mapping, IAsyncEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            await foreach (var inner in mapping.Invoke(item).WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                yield return inner;
            }
        }
    }

    public static IAsyncEnumerable<U> map<T, U>(FSharpFunc<T, U> mapping, IAsyncEnumerable<T> source)
        => MapImpl(mapping, source);

    private static async IAsyncEnumerable<U> MapImpl<T, U>(FSharpFunc<T, U> mapping, IAsyncEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            yield return mapping.Invoke(item);
        }
    }

    /// <summary>Runs the mapping of one item to its end before the next item is read.</summary>
    public static IAsyncEnumerable<U> mapAsync<T, U>(FSharpFunc<T, FSharpAsync<U>> mapping, IAsyncEnumerable<T> source)
        => MapAsyncImpl(mapping, source);

    private static async IAsyncEnumerable<U> MapAsyncImpl<T, U>(FSharpFunc<T, FSharpAsync<U>> mapping, IAsyncEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            yield return await Run(mapping.Invoke(item), cancellationToken).ConfigureAwait(false);
        }
    }

    /// <summary>The first <paramref name="count"/> items; the source is not read past them.</summary>
    public static IAsyncEnumerable<T> take<T>(int count, IAsyncEnumerable<T> source)
        => TakeImpl(count, source);

    private static async IAsyncEnumerable<T> TakeImpl<T>(int count, IAsyncEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        if (count < 0)
        {
            throw new ArgumentException("The input must be non-negative.", nameof(count));
        }
        if (count == 0)
        {
            yield break;
        }
        var taken = 0;
        await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            yield return item;
            taken++;
            if (taken == count)
            {
                yield break;
            }
        }
    }

    /// <summary>Yields items while the predicate holds; the first item for which it fails ends the sequence and is not yielded.</summary>
    public static IAsyncEnumerable<T> takeWhileAsync<T>(FSharpFunc<T, FSharpAsync<bool>> predicate, IAsyncEnumerable<T> source)
        => TakeWhileAsyncImpl(predicate, source);

    private static async IAsyncEnumerable<T> TakeWhileAsyncImpl<T>(FSharpFunc<T, FSharpAsync<bool>> predicate, IAsyncEnumerable<T> source,
        [EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
        {
            if (!await Run(predicate.Invoke(item), cancellationToken).ConfigureAwait(false))
            {
                yield break;
            }
            yield return item;
        }
    }

    public static FSharpAsync<Unit> iter<T>(FSharpFunc<T, Unit> action, IAsyncEnumerable<T> source)
        => FromTask(async cancellationToken =>
        {
            await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                action.Invoke(item);
            }
            return (Unit)null;
        });

    /// <summary>Runs the action of one item to its end before the next item is read.</summary>
    public static FSharpAsync<Unit> iterAsync<T>(FSharpFunc<T, FSharpAsync<Unit>> action, IAsyncEnumerable<T> source)
        => FromTask(async cancellationToken =>
        {
            await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                await Run(action.Invoke(item), cancellationToken).ConfigureAwait(false);
            }
            return (Unit)null;
        });

    public static FSharpAsync<FSharpList<T>> toListAsync<T>(IAsyncEnumerable<T> source)
        => FromTask(async cancellationToken =>
        {
            var items = new List<T>();
            await foreach (var item in source.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                items.Add(item);
            }
            return ListModule.OfSeq(items);
        });

    /// <summary>Starts an F# async on the current thread under the given token.</summary>
    internal static Task<T> Run<T>(FSharpAsync<T> computation, CancellationToken cancellationToken)
        => FSharpAsync.StartImmediateAsTask(computation, FSharpOption<CancellationToken>.Some(cancellationToken));

    /// <summary>An F# async that runs the task-returning function under its own cancellation token each time it is run.</summary>
    private static FSharpAsync<T> FromTask<T>(Func<CancellationToken, Task<T>> run)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc((Unit _) =>
            builder.Bind(FSharpAsync.CancellationToken, FuncConvert.FromFunc((CancellationToken cancellationToken) =>
                FSharpAsync.AwaitTask(run(cancellationToken))))));
    }

    /// <summary>The computation builder behind <c>asyncSeq { ... }</c>; only the members that compiled code calls.</summary>
    public sealed class AsyncSeqBuilder
    {
        internal AsyncSeqBuilder()
        {
        }

        /// <summary>Runs the async when the sequence is enumerated and continues with the sequence its result gives.</summary>
        public IAsyncEnumerable<U> Bind<T, U>(FSharpAsync<T> computation, FSharpFunc<T, IAsyncEnumerable<U>> binder)
            => BindImpl(computation, binder);

        private static async IAsyncEnumerable<U> BindImpl<T, U>(FSharpAsync<T> computation, FSharpFunc<T, IAsyncEnumerable<U>> binder,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            var value = await Run(computation, cancellationToken).ConfigureAwait(false);
            await foreach (var item in binder.Invoke(value).WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                yield return item;
            }
        }

        /// <summary>The items of <paramref name="first"/>, then those of <paramref name="second"/>.</summary>
        public IAsyncEnumerable<T> Combine<T>(IAsyncEnumerable<T> first, IAsyncEnumerable<T> second)
            => CombineImpl(first, second);

        private static async IAsyncEnumerable<T> CombineImpl<T>(IAsyncEnumerable<T> first, IAsyncEnumerable<T> second,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            await foreach (var item in first.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                yield return item;
            }
            await foreach (var item in second.WithCancellation(cancellationToken).ConfigureAwait(false))
            {
                yield return item;
            }
        }

        public IAsyncEnumerable<U> For<T, U>(IEnumerable<T> source, FSharpFunc<T, IAsyncEnumerable<U>> body)
            => ForImpl(source, body);

        private static async IAsyncEnumerable<U> ForImpl<T, U>(IEnumerable<T> source, FSharpFunc<T, IAsyncEnumerable<U>> body,
            [EnumeratorCancellation] CancellationToken cancellationToken = default)
        {
            foreach (var item in source)
            {
                await foreach (var inner in body.Invoke(item).WithCancellation(cancellationToken).ConfigureAwait(false))
                {
                    yield return inner;
                }
            }
        }

        /// <summary>
        /// The resource is disposed when enumeration of the body ends: when it finishes, fails, or the
        /// enumerator is disposed early. A null resource is not disposed.
        /// </summary>
        public IAsyncEnumerable<U> Using<T, U>(T resource, FSharpFunc<T, IAsyncEnumerable<U>> body) where T : IDisposable
            => UsingImpl(resource, body);

        private static async IAsyncEnumerable<U> UsingImpl<T, U>(T resource, FSharpFunc<T, IAsyncEnumerable<U>> body,
            [EnumeratorCancellation] CancellationToken cancellationToken = default) where T : IDisposable
        {
            try
            {
                await foreach (var item in body.Invoke(resource).WithCancellation(cancellationToken).ConfigureAwait(false))
                {
                    yield return item;
                }
            }
            finally
            {
                resource?.Dispose();
            }
        }
    }
}

[CompilationMapping(SourceConstructFlags.Module)]
public static class AsyncSeqExtensions
{
    /// <summary>The <c>asyncSeq { ... }</c> builder.</summary>
    public static AsyncSeq.AsyncSeqBuilder asyncSeq { get; } = new AsyncSeq.AsyncSeqBuilder();
}
