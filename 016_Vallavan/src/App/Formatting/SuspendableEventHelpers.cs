using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace App.Formatting;

/// <summary>The message loop of <see cref="SuspendableEvent{T}"/>, built from its compiled closures in AgentRuntime.</summary>
internal static class SuspendableEventHelpers
{
    /// <summary>
    /// One turn of the loop: receive the next message and handle it with the given paused state and
    /// buffer; the handler builds the next turn.
    /// </summary>
    internal static FSharpAsync<Unit> CreateProcessingAsync<T>(SuspendableEvent<T> @this, FSharpFunc<T, FSharpFunc<T, T>> aggregate,
        FSharpMailboxProcessor<Msg<T>> inbox, bool isPaused, FSharpOption<T> buffered) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new AgentRuntime.AsyncClosures.EventLoopBody<T>(@this, aggregate, inbox, isPaused, buffered, @this));
}
