/*
 * Keeps a ConcurrentQueue of tagged dispose actions, so several threads can add to it at once. Add
 * calls Guard first, then enqueues, stamping the action with the queue's synchronization context
 * when one is set. WithTag wraps the queue with one fixed tag for tagless callers. Synchronous
 * Dispose blocks until the asynchronous disposal completes.
 */
using System;
using AgentRuntime;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis.Cleanup {

  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  [Sealed]
  public sealed partial class CleanupQueue<T> :
    IDisposable, IAsyncDisposable {

    internal FSharpOption<SynchronizationContext> synchronizationContext;

    internal FSharpOption<bool> raiseExceptionOnFailure;

    internal ILogger logger;

    internal string descriptor;

    internal ResourceTracker<CleanupQueue<T>> usage;

    internal ConcurrentQueue<TaggedDisposeAction<T>> actions;

    public ResourceTracker<CleanupQueue<T>> Usage {
      get {
        return usage;
      }
    }

    public ConcurrentQueue<TaggedDisposeAction<T>> Actions {
      get {
        return actions;
      }
    }

    public void Add (TaggedDisposeAction<T> action) {
        usage.Guard (FSharpOption<string>.Some (descriptor));
        FSharpOption<SynchronizationContext> synchronizationContext = this.synchronizationContext;
        // Only a present, non-null context replaces the action's own; the action is rebuilt with
        // the same tag and action. Otherwise it is enqueued unchanged.
        if (synchronizationContext != null) {
          SynchronizationContext value = synchronizationContext.Value;
          if (value != null) {
            value = synchronizationContext.Value;
            actions.Enqueue(new TaggedDisposeAction<T>(action.tag, action.action, value));
            return;
          }
        }
        actions.Enqueue(action);
    }

    public ITaglessCleanupQueue WithTag (T tag) {
      // The adapter holds this queue and the tag, so later adds through it carry that tag.
      return new TaggedQueueAdapter { Queue = this, Tag = tag };
    }

        void IDisposable.Dispose () {
            CleanupQueue<T> queue = this;
            FSharpAsync<Unit> action = queue.DisposeAsync();
            // RunSynchronously blocks the calling thread until the F# Async from DisposeAsync
            // completes.
            FSharpAsync.RunSynchronously<Unit>(action, null, null);
        }
  }
}
