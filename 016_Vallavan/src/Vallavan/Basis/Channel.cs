/*
 * Helpers for System.Threading.Channels used from F# async code: a factory for a one-item channel
 * that is already completed, a loop that reads and discards everything a reader yields, and a
 * filtered transfer that pumps items from a reader through a chooser into a writer. During a
 * transfer, the counts live in captured locals that a per-item handler updates. They are packed
 * into a TranferMetrics record only after the whole iteration finishes. The record compares field
 * by field over its four counts, and its hash folds the same four fields, so equal records hash
 * equally.
 */
using System;
using System.Collections;
using System.Threading.Channels;
using System.Threading.Tasks;
using FSharp.Control;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Basis;

[CompilationMapping(SourceConstructFlags.Module)]
[RequireQualifiedAccess]
public static class Channel
{
    /// <summary>
    /// Wraps a .NET delegate as an F# function value so the lambdas below can be handed to the F#
    /// async builder.
    /// </summary>
    private static FSharpFunc<T, TResult> Fun<T, TResult>(Func<T, TResult> f) =>
        FSharpFunc<T, TResult>.FromConverter(new Converter<T, TResult>(f));

    /// <summary>
    /// The returned channel holds the item and its writer is completed here, so a reader that
    /// drains it finishes after the single item.
    /// </summary>
    public static FSharpAsync<Channel<T>> createCompletedSingletonChannel<T>(T item)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        // Delay defers the work, so each run of the returned async creates and fills a fresh
        // channel instead of sharing one.
        return builder.Delay(Fun<Unit, FSharpAsync<Channel<T>>>(unit =>
        {
            // Capacity 1 is enough because the new channel is empty, so the single write below
            // finishes without waiting for space.
            var ch = System.Threading.Channels.Channel.CreateBounded<T>(1);

            return builder.Bind(
                FSharpAsync.AwaitTask(ch.Writer.WriteAsync(item).AsTask()),
                Fun<Unit, FSharpAsync<Channel<T>>>(written =>
                {
                    // Completing only after the write leaves the item readable; a reader gets it
                    // and then sees the channel end.
                    ch.Writer.Complete();
                    return builder.Return(ch);
                }));
        }));
    }

    public static async Task<Unit> drainTaskAsync<T>(ChannelReader<T> reader)
    {
        // WaitToReadAsync yields false once the writer is completed and the buffer is empty, which
        // ends the loop; the inner loop empties whatever is buffered before waiting again.
        while (await reader.WaitToReadAsync())
        {
            while (reader.TryRead(out _))
            {
                // Ignore the item
            }
        }
        // F# unit is represented by null.
        return null;
    }

    /// <summary>
    /// Reads every item, maps it through the chooser and writes the chosen values to the writer,
    /// returning counts once the reader is exhausted. With limit Some 2, items 1..5 and a chooser
    /// keeping even numbers, the results are: item 1 is rejected (skippedByChoice 1), item 2 is
    /// written (taken 1), and items 3, 4 and 5 hit the limit (skippedByLimit 3), giving metrics (5,
    /// 1, 1, 3).
    /// </summary>
    public static FSharpAsync<TranferMetrics> transferAsync<A, B>(
        ChannelReader<A> reader,
        ChannelWriter<B> writer,
        FSharpFunc<A, FSharpOption<B>> chooser,
        FSharpOption<int> limit)
    {
        var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;

        return builder.Delay(Fun<Unit, FSharpAsync<TranferMetrics>>(unit =>
            builder.Bind(
                FSharpAsync.OnCancel(Fun<Unit, Unit>(cancelled =>
                {
                    writer.TryComplete(new OperationCanceledException());
                    return null;
                })),
                Fun<IDisposable, FSharpAsync<TranferMetrics>>(registration =>
                    builder.Using(registration, Fun<IDisposable, FSharpAsync<TranferMetrics>>(used =>
                    {
                        // Plain mutable locals captured by the handler; iterAsync awaits each
                        // item's handler before starting the next.
                        int total = 0;
                        int skippedByLimit = 0;
                        int skippedByChoice = 0;
                        int takenByChoice = 0;

                        var handler = Fun<A, FSharpAsync<Unit>>(x =>
                            builder.Delay(Fun<Unit, FSharpAsync<Unit>>(start =>
                            {
                                FSharpAsync<Unit> step;

                                // The limit is checked against total, the number of items seen so
                                // far, not the number written. With limit Some 0, every item
                                // counts as skippedByLimit and the chooser is never called.
                                if (limit == null || total < limit.Value)
                                {
                                    var choice = chooser.Invoke(x);

                                    // A None choice is counted and nothing is written.
                                    if (choice == null)
                                    {
                                        skippedByChoice = skippedByChoice + 1;
                                        step = builder.Zero();
                                    }
                                    else if (writer.TryWrite(choice.Value))
                                    {
                                        takenByChoice = takenByChoice + 1;
                                        step = builder.Zero();
                                    }
                                    else
                                    {
                                        // When TryWrite fails, for example because a bounded
                                        // writer is full, the code awaits WriteAsync and counts
                                        // the item only after that write finishes.
                                        step = builder.Bind(
                                            FSharpAsync.AwaitTask(writer.WriteAsync(choice.Value).AsTask()),
                                            Fun<Unit, FSharpAsync<Unit>>(written =>
                                            {
                                                takenByChoice = takenByChoice + 1;
                                                return builder.Zero();
                                            }));
                                    }
                                }
                                else
                                {
                                    skippedByLimit = skippedByLimit + 1;
                                    step = builder.Zero();
                                }

                                // The total increment runs after every branch, including the limit
                                // branch, so total always equals taken plus both kinds of skipped.
                                return builder.Combine(
                                    step,
                                    builder.Delay(Fun<Unit, FSharpAsync<Unit>>(next =>
                                    {
                                        total = total + 1;
                                        return builder.Zero();
                                    })));
                            })));

                        // The metrics are built only after the async returned by withCompletion
                        // finishes, so they reflect every item the handler processed.
                        var completion =
                            ChannelWriter.withCompletion(writer, FSharp.Control.AsyncSeq.iterAsync(handler, reader.ReadAllAsync()));

                        return builder.Bind(
                            completion,
                            Fun<Unit, FSharpAsync<TranferMetrics>>(done =>
                                builder.Return(new TranferMetrics(total, takenByChoice, skippedByChoice, skippedByLimit))));
                    }))))));
    }

    /// <summary>
    /// Orders records by Total, then TakenByChoice, then SkippedByChoice, then SkippedByLimit. For
    /// example, (5,1,1,3) sorts before (5,2,0,3) because the totals tie and 1 &lt; 2.
    /// </summary>
    internal static int CompareMetrics(TranferMetrics @this, TranferMetrics obj, Unit unitVar)
    {
        int result = @this.TotalCount.CompareTo(obj.TotalCount);
        if (result != 0)
        {
            return result;
        }
        result = @this.TakenByChoiceCount.CompareTo(obj.TakenByChoiceCount);
        if (result != 0)
        {
            return result;
        }
        result = @this.SkippedByChoiceCount.CompareTo(obj.SkippedByChoiceCount);
        if (result != 0)
        {
            return result;
        }
        return @this.SkippedByLimitCount.CompareTo(obj.SkippedByLimitCount);
    }

    /// <summary>
    /// Uses the same field order as CompareMetrics; the structural CompareTo calls it and ignores
    /// its comparer.
    /// </summary>
    internal static int CompareMetricsDirect(TranferMetrics @this, TranferMetrics objTemp, Unit unitVar)
    {
        int result = @this.TotalCount.CompareTo(objTemp.TotalCount);
        if (result != 0)
        {
            return result;
        }
        result = @this.TakenByChoiceCount.CompareTo(objTemp.TakenByChoiceCount);
        if (result != 0)
        {
            return result;
        }
        result = @this.SkippedByChoiceCount.CompareTo(objTemp.SkippedByChoiceCount);
        if (result != 0)
        {
            return result;
        }
        return @this.SkippedByLimitCount.CompareTo(objTemp.SkippedByLimitCount);
    }

    /// <summary>
    /// Represents the tallies of a transfer being performed with a chooser.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class TranferMetrics :
        IEquatable<TranferMetrics>, IStructuralEquatable, IComparable<TranferMetrics>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These fields are set only by the constructor in this code; the public properties read
        /// them.
        /// </summary>
        internal int TotalCount;
        internal int TakenByChoiceCount;
        internal int SkippedByChoiceCount;
        internal int SkippedByLimitCount;

        /// <summary>
        /// The total number of times the chooser was called.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Total => TotalCount;

        /// <summary>
        /// The number of times the chooser chose something.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int TakenByChoice => TakenByChoiceCount;

        /// <summary>
        /// The number of times the chooser chose nothing.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int SkippedByChoice => SkippedByChoiceCount;

        /// <summary>
        /// The number of times a limit prevented calling the chooser.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int SkippedByLimit => SkippedByLimitCount;

        public TranferMetrics(int total, int takenByChoice, int skippedByChoice, int skippedByLimit)
        {
            TotalCount = total;
            TakenByChoiceCount = takenByChoice;
            SkippedByChoiceCount = skippedByChoice;
            SkippedByLimitCount = skippedByLimit;
        }

        /// <summary>
        /// %+A renders the record with F#'s structured formatting, including field names.
        /// </summary>
        public override string ToString() =>
            ExtraTopLevelOperators.PrintFormatToString(
                new PrintfFormat<FSharpFunc<TranferMetrics, string>, Unit, string, string, TranferMetrics>("%+A"))
            .Invoke(this);

        /// <summary>
        /// A null argument returns 1, so null sorts before any instance.
        /// </summary>
        public int CompareTo(TranferMetrics obj)
        {
            if (obj is null)
            {
                return 1;
            }
            return CompareMetrics(this, obj, null);
        }

        public int CompareTo(object obj) => CompareTo((TranferMetrics)obj);

        /// <summary>
        /// The IComparer argument is not consulted; ordering is always by the four counts.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (TranferMetrics)obj;
            if (other is null)
            {
                return 1;
            }
            return CompareMetricsDirect(this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Folds the fields in reverse declaration order, so Total is mixed in last, and each
            // step shifts and adds the previous hash; the comparer is unused.
            int hash = 0;
            hash = -1640531527 + (SkippedByLimitCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (SkippedByChoiceCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (TakenByChoiceCount + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (TotalCount + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Delegates to the structural hash so both overloads agree.
        /// </summary>
        public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

        /// <summary>
        /// Compares all four counts directly; the comparer is not used.
        /// </summary>
        public bool Equals(TranferMetrics obj, IEqualityComparer comp)
        {
            if (obj is null)
            {
                return false;
            }
            return TotalCount == obj.TotalCount
                && TakenByChoiceCount == obj.TakenByChoiceCount
                && SkippedByChoiceCount == obj.SkippedByChoiceCount
                && SkippedByLimitCount == obj.SkippedByLimitCount;
        }

        /// <summary>
        /// Any argument that is not a TranferMetrics, including null, yields false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (obj is TranferMetrics other)
            {
                return Equals(other, comp);
            }
            return false;
        }

        public bool Equals(TranferMetrics obj)
        {
            if (obj is null)
            {
                return false;
            }
            return TotalCount == obj.TotalCount
                && TakenByChoiceCount == obj.TakenByChoiceCount
                && SkippedByChoiceCount == obj.SkippedByChoiceCount
                && SkippedByLimitCount == obj.SkippedByLimitCount;
        }

        /// <summary>
        /// Routes to the typed Equals, so equality matches the structural overloads.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TranferMetrics other)
            {
                return Equals(other);
            }
            return false;
        }
    }
}
