/*
 * Finds whether a code-graph node can reach itself, caches that answer per declaration, and turns
 * a found loop into a readable chain of names. findAsync checks the answer table for the graph
 * index, maps the declaration to a pair of graph nodes, runs walkAsync from the pair's second node
 * and stores whatever comes back, including None, under the declaration key. shortestCycleAsync
 * reads a channel of search steps, recording each node's first predecessor until a step leads back
 * to the start node, then rebuilds the path with traceBack. describeAsync resolves each node of
 * such a path to a declaration and joins the names with arrows. tryFindSelfCallAsync runs a usages
 * search scoped to the declaration's owning object and keeps the first external link that resolves
 * to the declaration's localized form.
 */
#nullable disable
#pragma warning disable

namespace Vallavan.Services.WorkspaceQuery {
  [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
  [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static partial class CycleQuery {
    /// <summary>
    /// Shared answer store: one dictionary per graph index, keyed by declaration, holding Some path
    /// when a loop was found and None when the search finished without one. The table comes from
    /// Telemetry.WorkspaceGraphCache.PositionCache, and because it is a ConditionalWeakTable, the
    /// answers for an index stay reachable only as long as that index object does.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Value)]
    internal static global::System.Runtime.CompilerServices.ConditionalWeakTable<global::Vallavan.Graph.WorkspaceCodeGraphIndex, global::System.Collections.Concurrent.ConcurrentDictionary<global::System.ValueTuple<int, int>, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> answers {
      get {
        return global::Telemetry.WorkspaceGraphCache.PositionCache;
      }
    }
    /// <summary>
    /// Reads the cache without searching and has three outcomes. ValueNone means the declaration
    /// was never answered for this index. ValueSome(None) means a search ran and found no loop.
    /// ValueSome(Some path) returns the stored path.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1})]
    public static global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> tryKnown(global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.ValueTuple<int, int> declaration) {
      global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>> found;
      // A hit returns the stored option as is, so a cached "no loop" answer is reported as a known
      // answer and not as a miss.
      if (answersOf(graphIndex).TryGetValue(declaration, out found))
      {
        return global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>.NewValueSome(found);
      }
      else
      {
        return global::Microsoft.FSharp.Core.FSharpValueOption<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>.ValueNone;
      }
    }
    /// <summary>
    /// Rebuilds a path by walking predecessor links backwards from step and pushing each node onto
    /// the front of an immutable list, so the result reads from the earliest node to the node given
    /// as step. Example: start 1 with reachedFrom {2→1, 3→2} and step 3 gives [1;2;3]. A self-loop,
    /// where step equals start, gives just [start].
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1, 1})]
    internal static global::Microsoft.FSharp.Collections.FSharpList<int> traceBack(global::System.Collections.Generic.Dictionary<int, int> reachedFrom, int start, int step, global::Microsoft.FSharp.Collections.FSharpList<int> path) {
      while (true) {
        int pred;
        // The walk stops at the start node, or at any node with no recorded predecessor, which
        // then becomes the head of the list. The start node is never a key here, because a step
        // that reaches it ends the search instead of being recorded, so the predecessor chain
        // cannot loop.
        if (!reachedFrom.TryGetValue(step, out pred) || step == start)
        {
          break;
        }
        path = global::Microsoft.FSharp.Collections.FSharpList<int>.Cons(step, path);
        step = pred;
      }
      // The node that stopped the walk is added last, so the start node always leads the returned
      // list whenever the chain links back to it.
      return global::Microsoft.FSharp.Collections.FSharpList<int>.Cons(step, path);
    }
    /// <summary>
    /// Consumes search steps from reader until a step reaches node or the channel completes. The
    /// task yields Some path in the first case and None in the second. The reader is only read from
    /// here, never completed. Cancelling ct makes the pending wait throw, and the task then faults
    /// with that exception.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1})]
    internal static global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> shortestCycleAsync(int node, global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep> reader, global::System.Threading.CancellationToken ct) {
      var stateMachine = default(ShortestCycleStateMachine);
      stateMachine.node = node;
      stateMachine.reader = reader;
      stateMachine.ct = ct;
      // Start runs MoveNext inline on the caller's thread, so any steps already buffered are
      // processed before this method returns the task.
      stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>.Create();
      stateMachine.Data.MethodBuilder.Start<ShortestCycleStateMachine>(ref stateMachine);
      return stateMachine.Data.MethodBuilder.Task;
    }
    /// <summary>
    /// Only packages the inputs. No graph work happens until the returned function is invoked with
    /// a cancellation token, and each invocation starts from a fresh copy of the packaged state.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1})]
    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> walkAsync(global::Vallavan.Graph.ICodeGraphService graphService, int node) {
      var stateMachine = default(WalkStateMachine);
      stateMachine.graphService = graphService;
      stateMachine.node = node;
      return new WalkAsyncFunc(stateMachine);
    }
    /// <summary>
    /// Returns a cancellable function, so the cache lookup, the node mapping and the walk all run
    /// per invocation and not when findAsync itself is called. Results are cached per graph index
    /// and declaration pair.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1})]
    public static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> findAsync(global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex, global::System.ValueTuple<int, int> declaration) {
      var stateMachine = default(FindCycleStateMachine);
      stateMachine.graphService = graphService;
      stateMachine.graphIndex = graphIndex;
      stateMachine.declaration = declaration;
      return new FindAsyncFunc(stateMachine);
    }
    /// <summary>
    /// Returns a cancellable function that yields the first external link among the declaration's
    /// usages, searched within its owning object, that resolves back to the declaration itself. It
    /// yields None when the declaration has no owning object or no usage matches.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1})]
    public static global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>> tryFindSelfCallAsync(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Semantics.DeclarationReference declaration, global::Serilog.ILogger logger) {
      var stateMachine = default(TrySelfCallStateMachine);
      stateMachine.symbols = symbols;
      stateMachine.declaration = declaration;
      stateMachine.logger = logger;
      return new TrySelfCallFunc(stateMachine);
    }
    /// <summary>
    /// Wrapped in Delay, so the node lookups and name formatting rerun each time the returned async
    /// is started, and nothing happens at creation. objectSymbol is the owner whose members are
    /// printed without a parent prefix.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilationArgumentCountsAttribute(new int[]{1, 1, 1, 1})]
    public static global::Microsoft.FSharp.Control.FSharpAsync<string> describeAsync(global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol, global::Microsoft.FSharp.Collections.FSharpList<int> cycle) {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<string>(new DescribeCycleComputation(graphService, symbols, objectSymbol, cycle));
    }
    /// <summary>
    /// Picks the first usage, in the order the usages search returned them, that passes
    /// ExternalLinkFilter against the localized form of the declaration. The result is None when
    /// nothing qualifies, including when the usage list is empty.
    /// </summary>
    internal static global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link> FindLocalUsage(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Semantics.DeclarationReference declaration, global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult found) {
      var local = declaration.Localize;
      var usages = found.usages;
      return global::Microsoft.FSharp.Collections.SeqModule.TryFind<global::Vallavan.Semantics.Link>(new ExternalLinkFilter(symbols, local), usages);
    }
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal static class AnswerTableFactory {
      /// <summary>
      /// Ignores the graph index it receives and returns a new, empty, thread-safe answer table on
      /// every call.
      /// </summary>
      internal static global::System.Collections.Concurrent.ConcurrentDictionary<global::System.ValueTuple<int, int>, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Invoke(global::Vallavan.Graph.WorkspaceCodeGraphIndex _arg1) {
        return new global::System.Collections.Concurrent.ConcurrentDictionary<global::System.ValueTuple<int, int>, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>();
      }
    }
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal struct ShortestCycleStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> {
      public int node;
      public global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep> reader;
      public global::System.Threading.CancellationToken ct;
      /// <summary>
      /// Maps each reached node to the node it was first reached from. This is the input traceBack
      /// walks once a step returns to the start node.
      /// </summary>
      public global::System.Collections.Generic.Dictionary<int, int> reachedFrom;
      /// <summary>
      /// Kept in a ref cell so the loop condition and the draining loop see one shared value. null
      /// means None, that is, no loop found yet.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> found;
      /// <summary>
      /// Becomes false only when the channel reports that no more items will arrive. Together with
      /// found, it ends the outer loop.
      /// </summary>
      public global::Microsoft.FSharp.Core.FSharpRef<bool> more;
      public global::System.Runtime.CompilerServices.ConfiguredValueTaskAwaitable<bool>.ConfiguredValueTaskAwaiter awaiter;
      public global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Data;
      /// <summary>
      /// A value of 1 means the machine is suspended inside WaitToReadAsync, and the pending
      /// awaiter must be read on the next MoveNext.
      /// </summary>
      public int ResumptionPoint;
      public void MoveNext() {
        global::System.Exception error = null;
        try {
          // On resumption, initialization is skipped, because re-creating the map or the cells
          // would lose the predecessors recorded before the wait.
          bool resuming = this.ResumptionPoint == 1;
          if (!resuming) {
            this.reachedFrom = new global::System.Collections.Generic.Dictionary<int, int>();
            this.found = new global::Microsoft.FSharp.Core.FSharpRef<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>(null);
            this.more = new global::Microsoft.FSharp.Core.FSharpRef<bool>(true);
          }
          // The resuming flag forces one pass through the body even though the condition is
          // otherwise checked first, so the completed wait's result is consumed before any new
          // wait starts.
          while (resuming || (this.more.contents && this.found.contents == null)) {
            if (!resuming) {
              // ConfigureAwait(false) lets the continuation run on any thread rather than a
              // captured context. If the wait is already complete, the code falls straight through
              // without suspending.
              this.awaiter = this.reader.WaitToReadAsync(this.ct).ConfigureAwait(false).GetAwaiter();
              if (!this.awaiter.IsCompleted) {
                this.ResumptionPoint = 1;
                // Suspends with the awaiter stored in a field, since locals do not survive the
                // return. The builder calls MoveNext again when the wait finishes.
                this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.ConfiguredValueTaskAwaitable<bool>.ConfiguredValueTaskAwaiter, ShortestCycleStateMachine>(ref this.awaiter, ref this);
                return;
              }
            }
            // Cleared after the first resumed pass, so later iterations issue fresh waits instead
            // of re-reading an awaiter that has already been consumed.
            resuming = false;
            // true means items are available. false means the channel has completed and is empty.
            // A cancelled token or a faulted channel makes this call throw instead, and the catch
            // below routes that into the task.
            bool canRead = this.awaiter.GetResult();
            this.awaiter = default(global::System.Runtime.CompilerServices.ConfiguredValueTaskAwaitable<bool>.ConfiguredValueTaskAwaiter);
            if (!canRead) {
              // The channel has finished, so the loop exits with found still None, and the task
              // reports that no loop was found.
              this.more.contents = false;
            }
            else {
              // Reads everything already buffered without awaiting, and stops early once a loop is
              // found. Any steps left in the channel after that are never read.
              bool draining = true;
              while (draining && this.found.contents == null) {
                global::Vallavan.Graph.GraphSearchStep step;
                if (this.reader.TryRead(out step)) {
                  // Only Traversal steps affect the search. Every other step kind is read and
                  // discarded.
                  if (step is global::Vallavan.Graph.GraphSearchStep.Traversal traversal) {
                    // An edge whose target is the start node closes the loop. That edge is not
                    // recorded, and the path is rebuilt from its source node instead.
                    if (traversal.targetNode == this.node) {
                      // Example: with start 1 and traversals 1→2, 2→3 and then 3→1, the map holds
                      // {2→1, 3→2}, so traceBack from 3 produces Some [1;2;3].
                      this.found.contents = global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>.Some(global::Vallavan.Services.WorkspaceQuery.CycleQuery.traceBack(this.reachedFrom, this.node, traversal.sourceNode, global::Microsoft.FSharp.Collections.FSharpList<int>.Empty));
                    }
                    else {
                      // TryAdd keeps only the first predecessor seen for a node. Later edges into
                      // an already reached node are ignored, so the rebuilt path follows the
                      // earliest route reported by the channel.
                      this.reachedFrom.TryAdd(traversal.targetNode, traversal.sourceNode);
                    }
                  }
                }
                else {
                  draining = false;
                }
              }
            }
          }
          // The working collections are dropped before completing, so the finished state machine
          // no longer holds the predecessor map or the ref cells.
          this.Data.Result = this.found.contents;
          this.more = null;
          this.found = null;
          this.reachedFrom = null;
          this.Data.MethodBuilder.SetResult(this.Data.Result);
        }
        catch (global::System.Exception ex) {
          error = ex;
        }
        // Any exception from waiting, reading or rebuilding the path faults the returned task
        // instead of escaping MoveNext.
        if (error != null) {
          this.Data.MethodBuilder.SetException(error);
        }
      }
      /// <summary>
      /// SetStateMachine forwards to the builder, and the explicit interface members below expose
      /// the resume point and the builder data to the resumable-code runtime.
      /// </summary>
      public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine state) => this.Data.MethodBuilder.SetStateMachine(state);
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>.ResumptionPoint => this.ResumptionPoint;
      global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::Microsoft.FSharp.Control.TaskStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>.Data {
        get => this.Data;
        set => this.Data = value;
      }
    }
    /// <summary>
    /// A cancellable function value wrapping a WalkStateMachine template. The template is set once
    /// by walkAsync and copied on every invocation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class WalkAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public WalkStateMachine StateMachine;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal WalkAsyncFunc(WalkStateMachine stateMachine) {
        this.StateMachine = stateMachine;
      }
      public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Invoke(global::System.Threading.CancellationToken ct) {
        // An already cancelled token returns a cancelled task right away, without starting the
        // state machine.
        if (ct.IsCancellationRequested)
        {
          return global::System.Threading.Tasks.Task.FromCanceled<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>(ct);
        }
        // Works on a local copy, so the stored template is never mutated and the same function can
        // be invoked repeatedly or concurrently, each run with its own state.
        WalkStateMachine stateMachine = StateMachine;
        // The token is stored in the builder data, which is where the state machine reads its
        // cancellation token from.
        stateMachine.Data.CancellationToken = ct;
        stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>.Create();
        stateMachine.Data.MethodBuilder.Start<WalkStateMachine>(ref stateMachine);
        return stateMachine.Data.MethodBuilder.Task;
      }
    }
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal partial struct WalkStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>> {
      /// <summary>
      /// Captured inputs, which walkAsync copies in before any run: the graph service to search and
      /// the start node.
      /// </summary>
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public int node;
      public global::System.Threading.CancellationToken ct;
      public global::System.Threading.CancellationTokenSource resource;
      public global::System.Threading.CancellationTokenSource stop;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> awaiter;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> awaiter0;
      public global::System.Runtime.CompilerServices.ValueTaskAwaiter<global::System.Threading.CancellationToken> awaiter1;
      public global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> Data;
      public int ResumptionPoint;
      public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine state) => this.Data.MethodBuilder.SetStateMachine(state);
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>>.ResumptionPoint => this.ResumptionPoint;
      global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>>.Data {
        get => this.Data;
        set => this.Data = value;
      }
    }
    /// <summary>
    /// Adapts an F# async that produces a reader of search steps into a function from a token to a
    /// task awaiter.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReaderStartFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> asyncComputation;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReaderStartFunc(global::Microsoft.FSharp.Control.FSharpAsync<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> asyncComputation) {
        this.asyncComputation = asyncComputation;
      }
      public override global::System.Runtime.CompilerServices.TaskAwaiter<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>> Invoke(global::System.Threading.CancellationToken ct) {
        // StartImmediateAsTask begins the async on the calling thread with ct as its cancellation
        // token and returns the awaiter of the resulting task.
        return global::Microsoft.FSharp.Control.FSharpAsync.StartImmediateAsTask<global::System.Threading.Channels.ChannelReader<global::Vallavan.Graph.GraphSearchStep>>(asyncComputation, global::Microsoft.FSharp.Core.FSharpOption<global::System.Threading.CancellationToken>.Some(ct)).GetAwaiter();
      }
    }
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal struct FindCycleStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>> {
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Graph.WorkspaceCodeGraphIndex graphIndex;
      public global::System.ValueTuple<int, int> declaration;
      /// <summary>
      /// Holds the answer table for this graph index across the await, so the result is written
      /// into the same table the lookup used.
      /// </summary>
      public global::System.Collections.Concurrent.ConcurrentDictionary<global::System.ValueTuple<int, int>, global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> known;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> awaiter;
      public global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> Data;
      /// <summary>
      /// A value of 1 means the machine is suspended waiting for the walk's task.
      /// </summary>
      public int ResumptionPoint;
      public void MoveNext() {
        global::System.Exception error = null;
        try {
          if (this.ResumptionPoint != 1) {
            // The cache is consulted on every invocation, before any graph work, so repeated calls
            // for a declaration that has already been answered cost one dictionary lookup.
            this.known = answersOf(this.graphIndex);
            global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>> cached;
            // A cached None is returned as well, so declarations already known to have no loop are
            // not searched again.
            if (this.known.TryGetValue(this.declaration, out cached)) {
              this.Data.Result = cached;
              this.Data.MethodBuilder.SetResult(this.Data.Result);
              return;
            }
            // Maps the declaration to an optional pair of graph nodes. Only the pair's second node
            // is used as the walk's starting point.
            global::Microsoft.FSharp.Core.FSharpOption<global::System.ValueTuple<int, int>> nodes = global::Vallavan.Services.WorkspaceQuery.InsightsQuery.tryDeclarationNodes(this.graphIndex, this.declaration);
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> walk;
            if (nodes != null) {
              walk = global::Vallavan.Services.WorkspaceQuery.CycleQuery.walkAsync(this.graphService, nodes.Value.Item2);
            }
            else
            {
              // When the declaration has no graph nodes, a completed None stands in for the walk.
              // That None is then cached at the write below like any other answer.
              walk = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.ConstantResultFunc(null);
            }
            // Wraps the walk so that invoking it returns an awaiter directly. The walk starts at
            // the Invoke call on the next lines.
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> start = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.TaskAwaiterFunc(walk);
            // Checked before the walk starts, so a token cancelled after the cache miss produces
            // no walk at all.
            this.Data.CancellationToken.ThrowIfCancellationRequested();
            this.awaiter = start.Invoke(this.Data.CancellationToken);
            // If the walk finished synchronously, execution continues straight to reading its
            // result within this same call.
            if (!(this.awaiter.IsCompleted)) {
              this.ResumptionPoint = 1;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>, FindCycleStateMachine>(ref this.awaiter, ref this);
              return;
            }
          }
          // GetResult rethrows a failed or cancelled walk. In that case the cache write is
          // skipped, so only completed answers are stored.
          global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>> result = this.awaiter.GetResult();
          // The indexer overwrites any existing entry. Two overlapping searches for the same
          // declaration each run a walk, and the later write wins.
          this.known[this.declaration] = result;
          this.Data.Result = result;
          this.awaiter = default(global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>);
          this.Data.MethodBuilder.SetResult(this.Data.Result);
        }
        catch (global::System.Exception ex) {
          error = ex;
        }
        if (error != null) {
          this.Data.MethodBuilder.SetException(error);
        }
      }
      public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine state) => this.Data.MethodBuilder.SetStateMachine(state);
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>>.ResumptionPoint => this.ResumptionPoint;
      global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>>>.Data {
        get => this.Data;
        set => this.Data = value;
      }
    }
    /// <summary>
    /// The cancellable function returned by findAsync. It holds a FindCycleStateMachine template
    /// that is copied fresh on each invocation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class FindAsyncFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FindCycleStateMachine StateMachine;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal FindAsyncFunc(FindCycleStateMachine stateMachine) {
        this.StateMachine = stateMachine;
      }
      public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Invoke(global::System.Threading.CancellationToken ct) {
        if (ct.IsCancellationRequested)
        {
          // A pre-cancelled token yields a cancelled task without consulting the cache or touching
          // the graph.
          return global::System.Threading.Tasks.Task.FromCanceled<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>(ct);
        }
        // A local copy keeps the template's graph service, index and declaration intact for later
        // invocations.
        FindCycleStateMachine stateMachine = StateMachine;
        stateMachine.Data.CancellationToken = ct;
        stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>.Create();
        stateMachine.Data.MethodBuilder.Start<FindCycleStateMachine>(ref stateMachine);
        return stateMachine.Data.MethodBuilder.Task;
      }
    }
    /// <summary>
    /// Turns a token-to-task function into a token-to-awaiter function, starting the inner task as
    /// soon as it is invoked.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TaskAwaiterFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TaskAwaiterFunc(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> inner) {
        this.Inner = inner;
      }
      public override global::System.Runtime.CompilerServices.TaskAwaiter<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Invoke(global::System.Threading.CancellationToken ct) {
        return Inner.Invoke(ct).GetAwaiter();
      }
    }
    /// <summary>
    /// A function that ignores its token and always returns an already completed task holding the
    /// same item, so awaiting it never suspends.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ConstantResultFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>> item;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ConstantResultFunc(global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>> item) {
        this.item = item;
      }
      public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>> Invoke(global::System.Threading.CancellationToken _arg1) {
        return global::System.Threading.Tasks.Task.FromResult<global::Microsoft.FSharp.Core.FSharpOption<global::Microsoft.FSharp.Collections.FSharpList<int>>>(item);
      }
    }
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal struct TrySelfCallStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine, global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>>> {
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::Vallavan.Semantics.DeclarationReference declaration;
      public global::Serilog.ILogger logger;
      /// <summary>
      /// The declaration's owning object symbol. It is stored in a field because it is needed again
      /// after the first await, when the search options are built.
      /// </summary>
      public int objectSymbol;
      public global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult> awaiter;
      public global::System.Runtime.CompilerServices.ValueTaskAwaiter<global::System.Threading.CancellationToken> awaiter0;
      public global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>> Data;
      /// <summary>
      /// A value of 1 means the machine is suspended on the token await, and 2 means it is
      /// suspended on the usages search.
      /// </summary>
      public int ResumptionPoint;
      public void MoveNext() {
        global::System.Exception error = null;
        try {
          // The resume point is read once, so each block below can decide whether it has already
          // run in an earlier MoveNext.
          int resumeAt = this.ResumptionPoint;
          // Skipped after either suspension, because the owner lookup and the token hand-off
          // happen only on the first entry.
          if (resumeAt != 1 && resumeAt != 2) {
            global::Microsoft.FSharp.Core.FSharpValueOption<int> ukn = this.declaration.TryObjectSymbol(this.symbols);
            // Tag 1 is ValueSome. Any other tag means the declaration has no owning object, so the
            // result is None and no search runs.
            if (ukn.Tag != 1) {
              this.Data.Result = null;
              this.Data.MethodBuilder.SetResult(this.Data.Result);
              return;
            }
            this.objectSymbol = ukn.Item;
            this.Data.CancellationToken.ThrowIfCancellationRequested();
            // A ValueTask built from a plain value is already complete, so on this path the
            // awaiter reports completion and the token is read straight back below without
            // suspending.
            global::System.Threading.Tasks.ValueTask<global::System.Threading.CancellationToken> tokenTask = new global::System.Threading.Tasks.ValueTask<global::System.Threading.CancellationToken>(this.Data.CancellationToken);
            this.awaiter0 = tokenTask.GetAwaiter();
            if (!(this.awaiter0.IsCompleted)) {
              this.ResumptionPoint = 1;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.ValueTaskAwaiter<global::System.Threading.CancellationToken>, TrySelfCallStateMachine>(ref this.awaiter0, ref this);
              return;
            }
          }
          // Runs on first entry and after resuming from point 1, but it is skipped when resuming
          // from point 2, where only the search result remains to be read.
          if (resumeAt != 2) {
            global::System.Threading.CancellationToken token = this.awaiter0.GetResult();
            // The search is aimed at this declaration and limited to its own object, through both
            // the ValueSome object symbol and the Single object filter. The link predicate accepts
            // every link, so the narrowing to external links that resolve back to the declaration
            // happens afterwards in FindLocalUsage.
            global::Vallavan.Services.WorkspaceQuery.UsagesQueryOptions options = new global::Vallavan.Services.WorkspaceQuery.UsagesQueryOptions(this.symbols, new global::Vallavan.Semantics.DeclarationReferenceSearchOptions(global::Vallavan.Semantics.DeclarationTarget.Of(this.declaration), global::Microsoft.FSharp.Core.FSharpValueOption<int>.NewValueSome(this.objectSymbol), global::Vallavan.Semantics.SearchObjectFilter.NewSingle(this.objectSymbol), global::Microsoft.FSharp.Core.FSharpValueOption<bool>.ValueNone, global::Vallavan.Services.WorkspaceQuery.CycleQuery.AlwaysMatchFilter.Instance), true, token, this.logger);
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>> search = global::Vallavan.Services.WorkspaceQuery.UsagesQuery.findAsync(options);
            // The search function is wrapped so that invoking it with the token starts the usages
            // search and returns its awaiter.
            global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>> start = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.PipelineAwaiterFunc(search);
            // Checked again before the search starts, so cancellation during the earlier steps
            // stops the work before the usages query begins.
            this.Data.CancellationToken.ThrowIfCancellationRequested();
            this.awaiter = start.Invoke(this.Data.CancellationToken);
            if (!(this.awaiter.IsCompleted)) {
              this.ResumptionPoint = 2;
              this.Data.MethodBuilder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>, TrySelfCallStateMachine>(ref this.awaiter, ref this);
              return;
            }
          }
          // Reached directly when the search completed synchronously, or on resumption from point
          // 2. GetResult rethrows a failed search, and the catch below turns that into a faulted
          // task.
          global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult found = this.awaiter.GetResult();
          // None here means the search returned no external link resolving to the declaration.
          this.Data.Result = global::Vallavan.Services.WorkspaceQuery.CycleQuery.FindLocalUsage(this.symbols, this.declaration, found);
          // Fields are reset before completing, so the finished state machine keeps no references
          // to the search result or the token.
          this.awaiter = default(global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>);
          this.awaiter0 = default(global::System.Runtime.CompilerServices.ValueTaskAwaiter<global::System.Threading.CancellationToken>);
          this.objectSymbol = default(int);
          this.Data.MethodBuilder.SetResult(this.Data.Result);
        }
        catch (global::System.Exception ex) {
          error = ex;
        }
        if (error != null) {
          this.Data.MethodBuilder.SetException(error);
        }
      }
      public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine state) => this.Data.MethodBuilder.SetStateMachine(state);
      int global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>>>.ResumptionPoint => this.ResumptionPoint;
      global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>> global::Microsoft.FSharp.Core.CompilerServices.IResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>>>.Data {
        get => this.Data;
        set => this.Data = value;
      }
    }
    /// <summary>
    /// The cancellable function returned by tryFindSelfCallAsync. It copies its
    /// TrySelfCallStateMachine template on each invocation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class TrySelfCallFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public TrySelfCallStateMachine StateMachine;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal TrySelfCallFunc(TrySelfCallStateMachine stateMachine) {
        this.StateMachine = stateMachine;
      }
      public override global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>> Invoke(global::System.Threading.CancellationToken ct) {
        if (ct.IsCancellationRequested)
        {
          return global::System.Threading.Tasks.Task.FromCanceled<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>(ct);
        }
        TrySelfCallStateMachine stateMachine = StateMachine;
        // Each run receives the token passed to this invocation, and the state machine reads it
        // from the builder data.
        stateMachine.Data.CancellationToken = ct;
        stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.Link>>.Create();
        stateMachine.Data.MethodBuilder.Start<TrySelfCallStateMachine>(ref stateMachine);
        return stateMachine.Data.MethodBuilder.Task;
      }
    }
    /// <summary>
    /// A link predicate that accepts every link. One shared instance is kept in Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AlwaysMatchFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.Link, bool> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AlwaysMatchFilter() {
      }
      public override bool Invoke(global::Vallavan.Semantics.Link _arg1) {
        return true;
      }
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CycleQuery.AlwaysMatchFilter Instance = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.AlwaysMatchFilter();
    }
    /// <summary>
    /// Adapts the usages search function so that invoking it returns the search task's awaiter,
    /// starting the search at that moment.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PipelineAwaiterFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>> Inner;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PipelineAwaiterFunc(global::Microsoft.FSharp.Core.FSharpFunc<global::System.Threading.CancellationToken, global::System.Threading.Tasks.Task<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult>> inner) {
        this.Inner = inner;
      }
      public override global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.UsagesQueryPipelineResult> Invoke(global::System.Threading.CancellationToken ct) {
        return Inner.Invoke(ct).GetAwaiter();
      }
    }
    /// <summary>
    /// Accepts only ExternalReferenceLink usages with at least one resolved declaration equivalent
    /// to the localized declaration. Every other link case is rejected.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ExternalLinkFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.Link, bool> {
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::Vallavan.Semantics.DeclarationReference local;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExternalLinkFilter(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Semantics.DeclarationReference local) {
        this.symbols = symbols;
        this.local = local;
      }
      public override bool Invoke(global::Vallavan.Semantics.Link usage) {
        if (usage is global::Vallavan.Semantics.Link.ExternalReferenceLink externalLink) {
          global::Vallavan.Semantics.LinkInfo info = externalLink.Item;
          global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Semantics.DeclarationReference> resolution = info.Resolution;
          // Exists stops at the first equivalent declaration. An empty resolution array yields
          // false.
          return global::Microsoft.FSharp.Collections.SeqModule.Exists<global::Vallavan.Semantics.DeclarationReference>(new DeclarationMatchFilter(symbols, local), resolution);
        }
        else
        {
          return false;
        }
      }
    }
    /// <summary>
    /// Compares one resolved declaration against the target using IsEquivalentTo, with the symbol
    /// index supplied as context.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DeclarationMatchFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Semantics.DeclarationReference, bool> {
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public global::Vallavan.Semantics.DeclarationReference local;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DeclarationMatchFilter(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Semantics.DeclarationReference local) {
        this.symbols = symbols;
        this.local = local;
      }
      public override bool Invoke(global::Vallavan.Semantics.DeclarationReference within) {
        return within.IsEquivalentTo(local, symbols);
      }
    }
    /// <summary>
    /// Maps one graph node to an async lookup of its declaration. Nodes whose lookup yields None
    /// are dropped later by PathStringBinder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NodeDeclarationLookup : global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>>> {
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NodeDeclarationLookup(global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols) {
        this.graphService = graphService;
        this.symbols = symbols;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>> Invoke(int node) => global::Vallavan.Graph.Typex_ICodeGraphService.GetNodeDeclarationAsync(graphService, node, symbols);
    }
    /// <summary>
    /// Formats the resolved declarations of a path into one arrow-joined line that ends by
    /// repeating the first name, which shows the loop closing.
    /// </summary>
    [global::System.Serializable]
    internal sealed class PathStringBinder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[], global::Microsoft.FSharp.Control.FSharpAsync<string>> {
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public int objectSymbol;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal PathStringBinder(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol) {
        this.symbols = symbols;
        this.objectSymbol = objectSymbol;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<string> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[] steps) {
        // Choose with the identity function unwraps the Some entries and drops the None entries,
        // so unresolved nodes leave no gap in the chain.
        global::Vallavan.Semantics.DeclarationReference[] known = global::Microsoft.FSharp.Collections.ArrayModule.Choose<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>, global::Vallavan.Semantics.DeclarationReference>(global::Vallavan.Services.WorkspaceQuery.CycleQuery.IdentityFilter.Instance, steps);
        string[] names = new string[known.Length];
        for (int i = 0; i < names.Length; i++) {
          global::Vallavan.Semantics.DeclarationReference step = known[i];
          string name = step.Localize.Format(this.symbols, false);
          global::Microsoft.FSharp.Core.FSharpValueOption<int> ukn = step.TryObjectSymbol(this.symbols);
          // Names from a different owning object get that object's simple name or id as a prefix.
          // Example: with objectSymbol 7, a step "Run" owned by symbol 9 named "Worker" prints as
          // "Worker.Run". Steps owned by object 7, or by no object at all, print bare.
          if (ukn.Tag == 1 && ukn.Item != this.objectSymbol) {
            // The object reference is read with Value, so it relies on TryObjectRef being present
            // whenever TryObjectSymbol returned ValueSome.
            string parentName = global::Vallavan.Index.Symbol.Typex_WorkspaceSymbolIndex.FormatObjectReference(this.symbols, step.TryObjectRef.Value, global::Vallavan.Syntax.ObjectReferenceFormat.SimpleNameOrId);
            names[i] = parentName + "." + name;
          }
          else
          {
            names[i] = name;
          }
        }
        // The first name is appended once more to close the loop. For example, [A; B; C] becomes
        // "A → B → C → A", and a single name [A] becomes "A → A". When no step resolved, both
        // arrays are empty and so is the chain.
        string chain = global::System.String.Join(" → ", global::Microsoft.FSharp.Collections.ArrayModule.Append<string>(names, global::Microsoft.FSharp.Collections.ArrayModule.Truncate<string>(1, names)));
        // The finished string is wrapped as an async that succeeds immediately, which lets the
        // binder fit into the async bind.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<string>(new SuccessResultFunc(chain));
      }
    }
    /// <summary>
    /// Runs the declaration lookups first, then passes their results array to the formatter,
    /// continuing with the caller's activation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AsyncBindFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<string>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[]> computation;
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[], global::Microsoft.FSharp.Control.FSharpAsync<string>> binder;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AsyncBindFunc(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[]> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[], global::Microsoft.FSharp.Control.FSharpAsync<string>> binder) {
        this.computation = computation;
        this.binder = binder;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<string> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<string, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[]>(ctxt, computation, binder);
      }
    }
    /// <summary>
    /// The body that describeAsync delays. It builds the lookup, sequencing and formatting steps
    /// anew on each start.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DescribeCycleComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Control.FSharpAsync<string>> {
      public global::Vallavan.Graph.ICodeGraphService graphService;
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;
      public int objectSymbol;
      public global::Microsoft.FSharp.Collections.FSharpList<int> cycle;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal DescribeCycleComputation(global::Vallavan.Graph.ICodeGraphService graphService, global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, int objectSymbol, global::Microsoft.FSharp.Collections.FSharpList<int> cycle) {
        this.graphService = graphService;
        this.symbols = symbols;
        this.objectSymbol = objectSymbol;
        this.cycle = cycle;
      }
      public override global::Microsoft.FSharp.Control.FSharpAsync<string> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
        global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>>> lookup = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.NodeDeclarationLookup(graphService, symbols);
        // Creates one lookup per node, in path order. Nothing has run yet at this point.
        var steps = global::Microsoft.FSharp.Collections.ListModule.Map<int, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>>>(lookup, cycle);
        // A maximum degree of parallelism of 1 runs the lookups one at a time. The results array
        // keeps the path's order, which the arrow chain depends on.
        var computation = global::Microsoft.FSharp.Control.FSharpAsync.Parallel<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>>(steps, global::Microsoft.FSharp.Core.FSharpOption<int>.Some(1));
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>[], global::Microsoft.FSharp.Control.FSharpAsync<string>> binder = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.PathStringBinder(symbols, objectSymbol);
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<string>(new AsyncBindFunc(computation, binder));
      }
    }
    /// <summary>
    /// The identity function over optional declarations, used by Choose to keep the Some values.
    /// One shared instance is kept in Instance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class IdentityFilter : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference>> {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal IdentityFilter() {
      }
      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Semantics.DeclarationReference> x) {
        return x;
      }
      internal static readonly global::Vallavan.Services.WorkspaceQuery.CycleQuery.IdentityFilter Instance = new global::Vallavan.Services.WorkspaceQuery.CycleQuery.IdentityFilter();
    }
    /// <summary>
    /// Completes the async immediately with the stored string, through the activation's success
    /// path.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SuccessResultFunc : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<string>, global::Microsoft.FSharp.Control.AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public string value;
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessResultFunc(string value) {
        this.value = value;
      }
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<string> ctxt) {
        return global::Microsoft.FSharp.Control.AsyncActivation<string>.Success(ctxt, value);
      }
    }
  }
}
