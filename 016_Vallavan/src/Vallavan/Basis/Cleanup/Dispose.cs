/*
 * Offers short entry points: AdHoc starts an AdHocCleanup, and Sync and Async pass straight to the
 * resource's own dispose method.
 */
using System;
using Microsoft.FSharp.Core;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.Basis.Cleanup {

  #pragma warning disable IDE3001
  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  [Sealed]
  [AbstractClass]
  public static class Dispose {
    #pragma warning restore IDE3001

    public static AdHocCleanup AdHoc (
            [OptionalArgument] FSharpOption<SynchronizationContext> synchronizationContext) {
      // The first constructor argument is null; the context option goes through as given.
      return new AdHocCleanup (null, synchronizationContext);
    }

    public static void Sync (IDisposable resource) {
      // A null resource throws a NullReferenceException here.
      resource.Dispose ();
    }

    public static ValueTask Async (IAsyncDisposable resource) {
      return resource.DisposeAsync ();
    }
  }
}
