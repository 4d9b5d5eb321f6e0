/*
 * Drains the items already buffered in a channel without waiting, and cancels the reply that each
 * one carries, if it has one.
 */
using System.Threading.Channels;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace App.Formatting;

internal static class ReplyCanceller
{
    internal static void CancelReplies<TItem>(
        ChannelReader<TItem> reader,
        FSharpFunc<TItem, FSharpOption<Vallavan.Basis.Agent.IReply>> replyOf
    )
    {
        while (reader.TryRead(out var item))
        {
            // An F# None arrives here as null, so this non-null pattern matches only Some.
            if (replyOf.Invoke(item) is { } maybeReply) maybeReply.Value.Cancel();
        }
    }
}
