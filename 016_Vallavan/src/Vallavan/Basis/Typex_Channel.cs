/*
 * Collects every item a channel reader will yield into one immutable array, waiting for more data
 * until the channel completes or the token is cancelled. DrainReader empties whatever is buffered
 * right now, and ReadAllToImmutableAsync repeats wait-then-drain. A ChannelClosedException raised
 * while waiting is rethrown as ChannelReadCollectException, carrying the items read before it. The
 * F# async wrapper passes the ambient async cancellation token to the task version and awaits it.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
namespace Vallavan.Basis
{
  /// <summary>
  /// Auto-Open
  /// </summary>
  [AutoOpen]
  [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class Typex_Channel
  {
    //--------------
    // Task versions
    [Serializable]
    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
    public partial class ChannelReadCollectException<T> : Exception
    {
      internal ImmutableArray<T> data;
      /// <summary>
      /// Hides the base Exception.Data with new, so it is only reached through a
      /// ChannelReadCollectException-typed reference. It holds the items collected before the
      /// failure.
      /// </summary>
      public new ImmutableArray<T> Data
      {
        get
        {
          return this.data;
        }
      }
    }
    /// <summary>
    /// Takes only items that are already available, without awaiting. It stops at the first failed
    /// TryRead or once cancellation is requested.
    /// </summary>
    internal static void DrainReader<T>(ChannelReader<T> @this, ImmutableArray<T>.Builder results, CancellationToken cancellationToken)
    {
      while (!cancellationToken.IsCancellationRequested)
      {
        T item = default(T);
        if (!@this.TryRead(out item))
          break;
        results.Add(item);
      }
    }
    /// Get all pending data from a channel at once
    public static async Task<ImmutableArray<T>> ReadAllToImmutableAsync<T>(this ChannelReader<T> @this, [OptionalArgument] FSharpOption<CancellationToken> cancellationToken)
    {
      ImmutableArray<T>.Builder results = ImmutableArray.CreateBuilder<T>(1);
      CancellationToken cancellationToken2 = cancellationToken == null ? CancellationToken.None : cancellationToken.Value;
      try
      {
        // Completion finishes only after the channel is marked complete and all its items have
        // been read, so the loop keeps waiting on a channel that is open but empty.
        while (!cancellationToken2.IsCancellationRequested && !@this.Completion.IsCompleted)
        {
          bool result = await @this.WaitToReadAsync(cancellationToken2);
          if (result)
            DrainReader<T>(@this, results, cancellationToken2);
        }
      }
      catch (ChannelClosedException exin)
      {
        throw new ChannelReadCollectException<T>(BlockBuilder.moveOrCopyToImmutable<T>(results), exin);
      }
      return BlockBuilder.moveOrCopyToImmutable<T>(results);
    }
    //--------------
    // FSharpAsync versions
    /// <summary>
    /// Get all pending data from a channel at once
    /// </summary>
    public static FSharpAsync<ImmutableArray<T>> ReadAllAsyncComputation<T>(this ChannelReader<T> @this)
    {
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(
        FSharpFunc<Unit, FSharpAsync<ImmutableArray<T>>>.FromConverter(unitVar =>
          ExtraTopLevelOperators.DefaultAsyncBuilder.Bind(
            FSharpAsync.CancellationToken,
            FSharpFunc<CancellationToken, FSharpAsync<ImmutableArray<T>>>.FromConverter(cancellationToken =>
              FSharpAsync.AwaitTask<ImmutableArray<T>>(ReadAllToImmutableAsync<T>(@this, FSharpOption<CancellationToken>.Some(cancellationToken)))))));
    }
  }
}
