/*
 * Builds the small objects that carry a process shutdown's state from one async step to the next.
 * Each one stores the ProcessToken it acts on and, where it has them, a result cell, a kill
 * timeout and an async computation to run first. Most of them take an FSharpRef of
 * ProcessShutdownKind, which is a mutable reference cell. Every object built with the same cell
 * therefore reads and writes one shared result rather than a copy. The constructors only assign
 * fields and check nothing, so a null token or cell goes unnoticed until it is used.
 */
#nullable disable

namespace AgentRuntime
{
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;

  // Constructors of the process shutdown closures (each takes its fields in declaration order).
  static partial class ShutdownWorkflows
  {
    internal sealed partial class ShutdownAfterTimeout
    {
      /// <summary>
      /// The timeout here is an FSharpOption, unlike the plain TimeSpan that DelayedKill takes, so
      /// a missing value can be carried as None.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownAfterTimeout(Vallavan.Basis.ProcessToken @this, FSharpOption<System.TimeSpan> killAfter)
      {
        this.@this = @this;
        this.killAfter = killAfter;
      }
    }

    internal sealed partial class KillProcess
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal KillProcess(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result)
      {
        this.@this = @this;
        this.result = result;
      }
    }

    internal sealed partial class AwaitThenKill
    {
      /// <summary>
      /// Holds the async computation itself rather than its result; storing an F# async does not
      /// start it.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AwaitThenKill(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result, FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.result = result;
        this.computation = computation;
      }
    }

    internal sealed partial class DelayedKill
    {
      /// <summary>
      /// Takes a plain TimeSpan, so unlike ShutdownAfterTimeout it always has a kill delay on hand.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DelayedKill(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result, System.TimeSpan killAfter)
      {
        this.@this = @this;
        this.result = result;
        this.killAfter = killAfter;
      }
    }

    internal sealed partial class CancellableShutdown
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CancellableShutdown(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result)
      {
        this.@this = @this;
        this.result = result;
      }
    }

    internal sealed partial class CancelAndAwaitExit
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal CancelAndAwaitExit(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result)
      {
        this.@this = @this;
        this.result = result;
      }
    }

    internal sealed partial class ShutdownWithWait
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ShutdownWithWait(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result)
      {
        this.@this = @this;
        this.result = result;
      }
    }

    internal sealed partial class AwaitThenShutdown
    {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AwaitThenShutdown(Vallavan.Basis.ProcessToken @this, FSharpRef<Vallavan.Basis.ProcessShutdownKind> result, FSharpAsync<Microsoft.FSharp.Core.Unit> computation)
      {
        this.@this = @this;
        this.result = result;
        this.computation = computation;
      }
    }

    internal sealed partial class AwaitExitTask
    {
      /// <summary>
      /// Holds only the token: it carries no result cell and no timeout.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal AwaitExitTask(Vallavan.Basis.ProcessToken @this)
      {
        this.@this = @this;
      }
    }

  }
}
