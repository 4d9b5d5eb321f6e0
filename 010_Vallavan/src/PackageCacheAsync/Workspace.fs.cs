using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace PackageCacheAsync
{
  internal static partial class RecorderAsyncClosures
  {
    internal sealed partial class CompensatedWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCode]
      internal CompensatedWorkflow(FSharpAsync<Unit> computation, FSharpAsync<Unit> compensation)
      {
        this.computation = computation;
        this.compensation = compensation;
      }

      public override FSharpAsync<Unit> Invoke(Unit unitVar)
      {
        FSharpAsync<CancellationToken> ct = FSharpAsync.CancellationToken;

        FSharpFunc<CancellationToken, FSharpAsync<Unit>> protectedContinuation = new CancellableStartFunc(computation, compensation);

        // Nothing runs when Invoke returns. The token is read only when the returned async starts,
        // so it is the caller's token at that moment.
        return AsyncPrimitives.MakeAsync<Unit>(new BindCancellationTokenFunc(ct, protectedContinuation));
      }
    }

    [Serializable]
    internal sealed class ReturnUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerNonUserCode]
      internal ReturnUnit()
      {

      }

      /// <summary>
      /// F# stores the unit value as null, so this null is the completed unit result, not a missing
      /// one.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncActivation<Unit>.Success(ctxt, null);

      /// <summary>
      /// Stateless, so one shared instance serves every caller.
      /// </summary>
      internal static readonly ReturnUnit Instance = new ReturnUnit();
    }

    [Serializable]
    internal sealed class ReturnAsyncUnit : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
      [DebuggerNonUserCode]
      internal ReturnAsyncUnit()
      {

      }

      public override FSharpAsync<Unit> Invoke(Unit _arg50) => AsyncPrimitives.MakeAsync<Unit>(ReturnUnit.Instance);

      internal static readonly ReturnAsyncUnit Instance = new ReturnAsyncUnit();
    }

    [Serializable]
    internal sealed class SequentialAsync2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpAsync<Unit> computation;

      [DebuggerNonUserCode]
      internal SequentialAsync2(FSharpAsync<Unit> computation)
      {
        this.computation = computation;
      }

      /// <summary>
      /// The continuation runs only after the computation completes; an exception or cancellation
      /// in it skips the continuation.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, ReturnAsyncUnit.Instance);
    }

    [Serializable]
    internal sealed partial class WriteRedactionReportBody : FSharpFunc<Unit, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Vallavan.Workspace.Recorder.WorkspaceRecorder @this;
    }
  }
}
