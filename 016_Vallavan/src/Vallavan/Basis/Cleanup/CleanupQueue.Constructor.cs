namespace Vallavan.Basis.Cleanup;

using System.Collections.Concurrent;
using System.Threading;
using Microsoft.FSharp.Core;
using Serilog;

public partial class CleanupQueue<T>
{
    /// <summary>
    /// A queue whose steps run in the order they were added when it is disposed. Without a
    /// descriptor the queue is named after its type and instance number; without a logger the
    /// global one is used; with a synchronization context every step runs on it; a failing step
    /// raises on disposal unless raiseExceptionOnFailure is false.
    /// </summary>
    public CleanupQueue(
        [OptionalArgument] FSharpOption<string> descriptor,
        [OptionalArgument] FSharpOption<ILogger> logger,
        [OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext,
        [OptionalArgument] FSharpOption<bool> raiseExceptionOnFailure)
    {
        this.descriptor = descriptor != null ? descriptor.Value : InstanceDescriptor.get<CleanupQueue<T>>();
        this.logger = logger != null ? logger.Value : Log.Logger;
        this.synchronizationContext = synchronizationContext;
        this.raiseExceptionOnFailure = raiseExceptionOnFailure;
        this.usage = new ResourceTracker<CleanupQueue<T>>();
        this.actions = new ConcurrentQueue<TaggedDisposeAction<T>>();
    }
}
