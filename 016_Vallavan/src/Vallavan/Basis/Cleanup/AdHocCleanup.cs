/*
 * Collects dispose actions for later cleanup, each tagged and tied to the instance's
 * synchronization context. Every public method first calls usage.Guard with the descriptor. Add
 * prepends to an immutable F# list, and Build reverses it, so actions come back in the order they
 * were added. ExecuteSync and ExecuteAsync hand the instance and the ensureSuccess option to the
 * tracker's DisposeSync or DisposeAsync through closure objects.
 */
using System;
using AgentRuntime;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Basis.Cleanup {

  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  [Sealed]
  public sealed partial class AdHocCleanup {

    internal FSharpOption<SynchronizationContext> synchronizationContext;

    internal string descriptor;

    internal ResourceTracker<AdHocCleanup> usage;

    /// <summary>
    /// Held newest-first because Add conses onto the head; buildUnguarded reverses it.
    /// </summary>
    internal FSharpList<TaggedDisposeAction<string>> actions;

    public FSharpList<TaggedDisposeAction<string>> Build () {
      AdHocCleanup cleanup = this;
      usage.Guard (FSharpOption<string>.Some (descriptor));
      // Adding A and then B stores [B; A], so Build returns [A; B].
      return cleanup.buildUnguarded ();
    }

    public void ExecuteSync ([OptionalArgument] FSharpOption<bool> ensureSuccess) {
      usage.DisposeSync (new DisposeHelpers.CleanupClosure (this, ensureSuccess));
    }

    public Task ExecuteAsync ([OptionalArgument] FSharpOption<bool> ensureSuccess) {
      // The tracker returns a ValueTask, and AsTask turns it into a Task for callers.
      ValueTask disposal = usage.DisposeAsync (new DisposeHelpers.RunCleanupAsyncFunc (this, ensureSuccess), null);
      return disposal.AsTask ();
    }

    public AdHocCleanup Add (DisposeAction action, [OptionalArgument] FSharpOption<string> tag) {
        usage.Guard (FSharpOption<string>.Some (descriptor));
        string tagValue;
        // An absent tag (None is null here) gives the action a null tag.
        if (tag != null) {
          tagValue = tag.Value;
        } else {
          tagValue = null;
        }
        string tag2 = tagValue;
      TaggedDisposeAction<string> head = TaglessDisposeAction.CreateTagged<string> (action, tag2, this.synchronizationContext);
      // The field is replaced with a new list whose head is the new action; the chained return
      // lets calls be strung together.
      this.actions = FSharpList<TaggedDisposeAction<string>>.Cons (head, this.actions);
      return this;
    }

    public AdHocCleanup AddDisposable (IDisposable resource) {
        AdHocCleanup cleanup = this;
        usage.Guard (FSharpOption<string>.Some (descriptor));
        // A null resource adds nothing and returns the instance unchanged; otherwise Add runs
        // Guard a second time.
        if (!object.ReferenceEquals (resource, null)) {
        return cleanup.Add (DisposeAction.NewDisposable (resource), null);
      }
      return this;
    }

    public AdHocCleanup AddSync (
            FSharpFunc<Unit, Unit> action) {
      AdHocCleanup cleanup = this;
      cleanup.usage.Guard (FSharpOption<string>.Some (descriptor));
      return cleanup.Add (DisposeAction.NewSync (action), null);
    }

    public AdHocCleanup AddAsync (FSharpAsync<Unit> action) {
      AdHocCleanup cleanup = this;
      cleanup.usage.Guard (FSharpOption<string>.Some (descriptor));
      return cleanup.Add (DisposeAction.NewAsync (action), null);
    }

    public AdHocCleanup AddAsyncDisposable (IAsyncDisposable resource) {
      AdHocCleanup cleanup = this;
      cleanup.usage.Guard (FSharpOption<string>.Some (descriptor));
      return cleanup.Add (DisposeAction.NewAsyncDisposable (resource), null);
    }

    public AdHocCleanup AddCancellationTokenSource (CancellationTokenSource cts, bool cancel) {
            AdHocCleanup cleanup = this;
            cleanup.usage.Guard (FSharpOption<string>.Some (descriptor));
            // The source and the cancel flag go into a sync action, so the choice of whether to
            // cancel is left to CancelSourceAction.
            FSharpFunc<Unit, Unit> action = new DisposeHelpers.CancelSourceAction (cts, cancel);
            return cleanup.Add (DisposeAction.NewSync (action), null);
    }

    /// <summary>
    /// Unlike Build, this skips Guard; Reverse makes a new list and leaves actions as it was.
    /// </summary>
    internal FSharpList<TaggedDisposeAction<string>> buildUnguarded () {
      return ListModule.Reverse (actions);
    }
  }
}
