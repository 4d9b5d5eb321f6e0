/*
 * Runs posted messages one at a time through an unbounded channel: the constructor starts a
 * background read loop, Post queues, and Dispose completes the writer so the loop stops.
 */
namespace Vallavan.Prism.Mvvm.Helpers.Bindings;

using System.Threading.Channels;

internal sealed class Actor<TMessage> : IDisposable
{
    private readonly Channel<TMessage> mailbox = Channel.CreateUnbounded<TMessage>();
    private readonly Func<TMessage, Task> handler;
    private bool disposed = false;

    public Actor(Func<TMessage, Task> messageHandler)
    {
        // The handler must be assigned before the loop starts, since the loop may call it at once.
        this.handler = messageHandler;

        _ = this.RunAsync();
    }

    public void Post(TMessage message)
    {
        if (message is null)
        {
            throw new ArgumentNullException(nameof(message));
        }

        // After Dispose, TryWrite fails and the message is silently dropped.
        _ = this.mailbox.Writer.TryWrite(message);
    }

    private async Task RunAsync()
    {
        await foreach (TMessage message in this.mailbox.Reader.ReadAllAsync())
        {
            // Dispose also skips messages that were queued but not yet handled.
            if (disposed)
            {
                break;
            }

            try
            {
                await this.handler(message).ConfigureAwait(false);
            }
            catch
            {
                // A failing message does not stop the mailbox
            }
        }
    }

    public void Dispose()
    {
        if (mailbox.Writer.TryComplete(new TaskCanceledException()))
        {
            this.disposed = true;
        }
    }
}
