/*
 * Builds IDisposable wrappers from actions or existing resources. Sync is the common base: each of
 * the other methods wraps its resource and behaviour in a DisposeHelpers closure and passes it to
 * Sync.
 */
using System;
using AgentRuntime;
using Microsoft.FSharp.Core;


namespace Vallavan.Basis.Cleanup {

  #pragma warning disable IDE0053
  [Serializable]
  [CompilationMapping (SourceConstructFlags.ObjectType)]
  [Sealed]
  [AbstractClass]
  public static class Disposable {
    #pragma warning restore IDE0053

    public static IDisposable Sync (
            FSharpFunc<Unit, Unit> action) {
            // Each returned disposable gets its own int cell, starting at 0, shared only with its
            // ActionDisposable.
            FSharpRef<int> disposed = new FSharpRef<int>(0);
      return new DisposeHelpers.ActionDisposable (action, disposed);
    }

    public static IDisposable Idempotize (IDisposable resource) {
      return Disposable.Sync (new DisposeHelpers.DisposeResourceFunc (resource));
    }

    public static IDisposable Catch (
            IDisposable resource,
            [InlineIfLambda] FSharpFunc<Exception, Unit> handler) {
      return Disposable.Sync (new DisposeHelpers.DisposeWithHandler (resource, handler));
    }

    public static IDisposable Silence (
            IDisposable resource,
            [OptionalArgument] FSharpOption<Microsoft.Extensions.Logging.ILogger> logger) {
      return Disposable.Sync (new DisposeHelpers.DisposeWithLogging (resource, logger));
    }

    /// <summary>
    /// The params array lets Combine take any number of disposables, and all of them go into one
    /// wrapper.
    /// </summary>
    public static IDisposable Combine<a> (params a[] disposables) where a : IDisposable {
      return Disposable.Sync (new DisposeHelpers.DisposeAll<a> (disposables));
    }
  }
}
