using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Cleanup {

  public sealed partial class AdHocCleanup {

    /// <summary>
    /// A null descriptor names the clean-up after its type and instance number. With a
    /// synchronization context every step runs on it.
    /// </summary>
    public AdHocCleanup (string descriptor, [OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext) {
      this.descriptor = descriptor ?? InstanceDescriptor.get<AdHocCleanup> ();
      this.synchronizationContext = synchronizationContext;
      this.usage = new ResourceTracker<AdHocCleanup> ();
      this.actions = FSharpList<TaggedDisposeAction<string>>.Empty;
    }

    /// <summary>One step per resource, in the sequence's order.</summary>
    public AdHocCleanup AddAsyncDisposables<T> (System.Collections.Generic.IEnumerable<T> resources) where T : System.IAsyncDisposable {
      foreach (T resource in resources) {
        AddAsyncDisposable (resource);
      }
      return this;
    }
  }
}
