#nullable disable

namespace Vallavan.Services.WorkspaceQuery {
  public static partial class CycleQuery {
    /// <summary>
    /// The answer table of one graph index, created empty on first use.
    /// </summary>
    internal static global::System.Collections.Concurrent.ConcurrentDictionary<global::System.ValueTuple<int, int>, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> answersOf(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex) =>
      answers.GetValue(graphIndex, AnswerTableFactory.Invoke);

    internal partial struct WalkStateMachine {
      /// <summary>
      /// Takes the token (point 1), opens an outbound graph search from node whose reader stops
      /// with <c>stop</c> (point 2), and reads it for the shortest edge back into node (point 3).
      /// The search is stopped and its token source disposed when the walk ends either way.
      /// </summary>
      public void MoveNext() {
        global::System.Exception error = null;
        try {
          int resumeAt = this.ResumptionPoint;
          if (resumeAt == 0) {
            this.awaiter1 = new global::System.Threading.Tasks.ValueTask<global::System.Threading.CancellationToken>(this.Data.CancellationToken).GetAwaiter();
            if (!this.awaiter1.IsCompleted) {
              this.ResumptionPoint = 1;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.ValueTaskAwaiter<global::System.Threading.CancellationToken>, WalkStateMachine>(ref this.awaiter1, ref this);
              return;
            }
          }
          if (resumeAt <= 1) {
            this.ct = this.awaiter1.GetResult();
            this.awaiter1 = default;
            this.stop = global::System.Threading.CancellationTokenSource.CreateLinkedTokenSource(this.ct);
            this.resource = this.stop;
            var readerAsync = this.graphService.FindGraphAsync(this.node, global::Vallavan.License.FlowDirection.Out, null, null, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(this.stop.Token));
            this.Data.CancellationToken.ThrowIfCancellationRequested();
            this.awaiter0 = new ReaderStartFunc(readerAsync).Invoke(this.ct);
            if (!this.awaiter0.IsCompleted) {
              this.ResumptionPoint = 2;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.TaskAwaiter<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>>, WalkStateMachine>(ref this.awaiter0, ref this);
              return;
            }
          }
          if (resumeAt <= 2) {
            var reader = this.awaiter0.GetResult();
            this.awaiter0 = default;
            this.awaiter = shortestCycleAsync(this.node, reader, this.ct).GetAwaiter();
            if (!this.awaiter.IsCompleted) {
              this.ResumptionPoint = 3;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>, WalkStateMachine>(ref this.awaiter, ref this);
              return;
            }
          }
          this.Data.Result = this.awaiter.GetResult();
          this.awaiter = default;
        }
        catch (global::System.Exception ex) {
          error = ex;
        }
        // Reached only when the walk has ended: a cycle found early leaves the search running, so
        // it is stopped here before its token source goes.
        if (this.resource != null) {
          this.stop.Cancel();
          this.resource.Dispose();
          this.resource = null;
          this.stop = null;
        }
        if (error != null) {
          this.Data.MethodBuilder.SetException(error);
        }
        else {
          this.Data.MethodBuilder.SetResult(this.Data.Result);
        }
      }
    }
  }
}
