/*
 * Turns graph paths into a lookup from node id to namespace name, inside cancellable tasks built
 * from resumable code steps. An await step checks the state machine's token and starts an F# async
 * that yields GraphNodePath arrays. It then either continues at once or parks the awaiter so the
 * task can resume later. The continuation reads the paths, builds the lookup and stores it as the
 * task result. For each path, the bottom node id is paired with the namespace of the object node
 * nearest the bottom, mapped through the reverse object index. Small function objects supply
 * empty, identity, validity and map-backed lookups, and another runs an insight generator.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools {
  using System;
  using System.Collections.Immutable;
  using System.Diagnostics;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using System.Threading;
  using IcedTasks;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Core.CompilerServices;
  using Vallavan.Graph;
  using Vallavan.Index.Symbol;
  using Vallavan.Syntax;
  
  public static partial class InsightMcpData
  {
    internal sealed partial class NamespaceNameSource : FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>>
    {
      /// <summary>
      /// Only stores the symbol index, graph service, set of node ids and cancellation token; no
      /// lookup work happens until the object is invoked.
      /// </summary>
      [DebuggerNonUserCodeAttribute]
      internal NamespaceNameSource(WorkspaceSymbolIndex symbols, ICodeGraphService graphService, FSharpSet<int> allMcpNodeIds, CancellationToken ct)
        : base() {
        this.symbols = symbols;
        this.graphService = graphService;
        this.allMcpNodeIds = allMcpNodeIds;
        this.ct = ct;
      }
    }

    /// <summary>
    /// Lookup that finds nothing for any id: Invoke returns null, which is how F# None is
    /// represented at runtime, so callers see every id as unmapped. It holds no state, so one
    /// shared Instance is enough.
    /// </summary>
    [Serializable]    
    internal sealed class NoneNamespaceLookup<TValue> : FSharpFunc<int, FSharpOption<TValue>> {
      [DebuggerNonUserCodeAttribute]
      internal NoneNamespaceLookup()
        : base() {
        
      }
      
      public override FSharpOption<TValue> Invoke(int _arg1) {
        return null;
      }

      /// <summary>
      /// One shared instance exists for each closed TValue type, created once when that generic
      /// type is first used.
      /// </summary>
      internal static readonly NoneNamespaceLookup<TValue> Instance = new NoneNamespaceLookup<TValue>();
    }

    /// <summary>
    /// Resumable step that completes at once, with the empty namespace lookup as the task result.
    /// Returning true tells the state machine the step finished without suspending.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DefaultNamespaceResultState {
      internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>> sm) {
        sm.Data.Result = EmptyNamespaceLookup<NamespaceName>();
        return true;
      }
    }

    /// <summary>
    /// Identity mapping on ints: 7 maps to 7. It holds no state and is shared through Instance.
    /// </summary>
    [Serializable]    
    internal sealed class IdentityIntFunc : FSharpFunc<int, int> {
      [DebuggerNonUserCodeAttribute]
      internal IdentityIntFunc()
        : base() {
        
      }
      
      public override int Invoke(int id) {
        return id;
      }

      internal static readonly IdentityIntFunc Instance = new IdentityIntFunc();
    }

    /// <summary>
    /// Predicate over node ids that defers to PrismToolServiceHelper.isValidNodeId with the
    /// captured graph service, so every call consults the same service instance.
    /// </summary>
    [Serializable]    
    internal sealed class ValidNodeIdFunc : FSharpFunc<int, bool> {
      public ICodeGraphService graphService;
      [DebuggerNonUserCodeAttribute]
      internal ValidNodeIdFunc(ICodeGraphService graphService)
        : base() {
        this.graphService = graphService;
      }
      
      public override bool Invoke(int id) {
        return PrismToolServiceHelper.isValidNodeId(graphService, id);
      }
    }

    /// <summary>
    /// Behaves the same as DefaultNamespaceResultState: it sets the result to EmptyNamespaceLookup
    /// and reports that the step completed without suspending.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal static class DefaultNamespaceResultStep {
      internal static bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>> sm) {
        sm.Data.Result = EmptyNamespaceLookup<NamespaceName>();
        return true;
      }
    }

    /// <summary>
    /// Final step of the namespace task. It holds a lookup that is already built, writes it into
    /// the state machine's Result and returns true, so the task completes without awaiting.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class ResultValueState {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpOption<NamespaceName>> value;
      public ResultValueState(FSharpFunc<int, FSharpOption<NamespaceName>> value) {
        this.value = value;
      }
      
      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>> sm) {
        sm.Data.Result = value;
        return true;
      }
    }

    /// <summary>
    /// Continuation that runs once the paths are available. It builds the lookup synchronously with
    /// BuildNamespaceLookup from the captured indexes, then wraps it in code that only stores it as
    /// the result.
    /// </summary>
    [Serializable]    
    internal sealed class PathsToNamespaceStarter : FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>> {
      public WorkspaceSymbolIndex symbols;
      public WorkspaceCodeGraphIndex graphIndex;
      [DebuggerNonUserCodeAttribute]
      internal PathsToNamespaceStarter(WorkspaceSymbolIndex symbols, WorkspaceCodeGraphIndex graphIndex)
        : base() {
        this.symbols = symbols;
        this.graphIndex = graphIndex;
      }
      
      public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>> Invoke(ImmutableArray<GraphNodePath> v) {
        // The lookup is built before the ResumableCode is created, so any exception from
        // BuildNamespaceLookup is raised here, inside the running step.
        var lookup = BuildNamespaceLookup(symbols, graphIndex, v);
        return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>(new ResultValueState(lookup).Invoke);
      }
    }

    /// <summary>
    /// Resumption step after the paths awaiter completes: it reads the paths, feeds them to the
    /// continuation, then runs the resulting code on the same state machine.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AwaiterContinuation {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>> continuation;
      /// <summary>
      /// This is the same reference cell created by AwaitableContinuationState, so this object and
      /// that step both see one awaiter.
      /// </summary>
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter;
      public AwaiterContinuation(FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>> continuation, FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>> awaiter) {
        this.continuation = continuation;
        this.awaiter = awaiter;
      }
      
      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>> sm) {
        // GetResult rethrows any exception or cancellation from the awaited task, so a failed or
        // cancelled path search propagates into the state machine at this point.
        var paths = awaiter.contents.GetResult();
        return continuation.Invoke(paths).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Await step for the paths: getAwaiter starts the work with the state machine's token, and the
    /// continuation consumes the resulting paths.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class AwaitableContinuationState {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter;
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>> continuation;
      public AwaitableContinuationState(FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> getAwaiter, FSharpFunc<ImmutableArray<GraphNodePath>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>, FSharpFunc<int, FSharpOption<NamespaceName>>>> continuation) {
        this.getAwaiter = getAwaiter;
        this.continuation = continuation;
      }
      
      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>> sm) {
        ref var sm_data_0 = ref sm.Data;
        // The token is checked before any work starts, so a cancelled token throws
        // OperationCanceledException without ever invoking getAwaiter.
        sm_data_0.CancellationToken.ThrowIfCancellationRequested();
        // Holding the awaiter in a reference cell lets the continuation read the same awaiter,
        // whether it runs now or after the task resumes.
        var awaiter = new FSharpRef<TaskAwaiter<ImmutableArray<GraphNodePath>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
        var cont = new ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpFunc<int, FSharpOption<NamespaceName>>, AsyncTaskMethodBuilder<FSharpFunc<int, FSharpOption<NamespaceName>>>>>(new AwaiterContinuation(continuation, awaiter).Invoke);
        // Fast path: if the task has already finished, for example because the async completed
        // synchronously, the continuation runs inline and its return value becomes this step's
        // result.
        if (awaiter.contents.IsCompleted) {
          return cont.Invoke(ref sm);
        }
        // Otherwise the awaiter, typed as ICriticalNotifyCompletion, and the resumption function
        // are recorded on the state machine. Returning false signals suspension, and the task
        // later re-enters through cont.
        sm.ResumptionDynamicInfo.ResumptionData = (object)(ICriticalNotifyCompletion)(object)awaiter.contents;
        sm.ResumptionDynamicInfo.ResumptionFunc = cont;
        return false;
      }
    }

    /// <summary>
    /// Adapts an F# async that produces path arrays into a TaskAwaiter, so the resumable steps can
    /// await it.
    /// </summary>
    [Serializable]    
    internal sealed class AsyncToTaskAwaiter : FSharpFunc<CancellationToken, TaskAwaiter<ImmutableArray<GraphNodePath>>> {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation;
      [DebuggerNonUserCodeAttribute]
      internal AsyncToTaskAwaiter(FSharpAsync<ImmutableArray<GraphNodePath>> asyncComputation)
        : base() {
        this.asyncComputation = asyncComputation;
      }
      
      public override TaskAwaiter<ImmutableArray<GraphNodePath>> Invoke(CancellationToken ct) {
        // StartImmediateAsTask begins running the async on the current thread and passes ct as its
        // cancellation token, so cancelling the task's token also cancels the async.
        return FSharpAsync.StartImmediateAsTask<ImmutableArray<GraphNodePath>>(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
      }
    }

    /// <summary>
    /// Maps one path to a pair of its bottom node id and a namespace name, or to None when no
    /// namespace can be found.
    /// </summary>
    [Serializable]    
    internal sealed class NamespaceNameMapper : FSharpFunc<GraphNodePath, FSharpOption<Tuple<int, NamespaceName>>> {
      public WorkspaceSymbolIndex symbols;
      public WorkspaceCodeGraphIndex graphIndex;
      [DebuggerNonUserCodeAttribute]
      internal NamespaceNameMapper(WorkspaceSymbolIndex symbols, WorkspaceCodeGraphIndex graphIndex)
        : base() {
        this.symbols = symbols;
        this.graphIndex = graphIndex;
      }
      
      public override FSharpOption<Tuple<int, NamespaceName>> Invoke(GraphNodePath path) {
        var mcpNodeId = GraphNodePathModule.bottomId(path);
        FSharpOption<NamespaceName> objectNamespace;
        // TryPick walks the nodes from bottom to top and stops at the first node the selector
        // accepts, so the object node nearest the bottom wins.
        var matchValue = SeqModule.TryPick<GraphNode, int>(ObjectNodeIdSelector2.Instance, GraphNodePathModule.bottomUp(path));
        if (matchValue is null) {
          objectNamespace = null;
        } else {
          var propertyOwnerId = matchValue.Value;
          // The object node id is translated through ReverseObjectIndex. A missing entry yields
          // None rather than an exception.
          if (graphIndex.ReverseObjectIndex.TryGetValue(propertyOwnerId, out int ownerId)) {
            objectNamespace = symbols.TryNamespaceName(ownerId);
          } else {
            objectNamespace = null;
          }
        }
        // A path is dropped with None (null) when it has no object node, no reverse-index entry,
        // or no namespace from the symbol index. Example: object node 12, reverse index maps 12 to
        // 40, TryNamespaceName(40) gives N, so the result is (bottom id, N).
        if (objectNamespace is null) {
          return null;
        }
        return FSharpOption<Tuple<int, NamespaceName>>.Some(new Tuple<int, NamespaceName>(mcpNodeId, objectNamespace.Value));
      }
    }

    [Serializable]    
    internal sealed class ObjectNodeIdSelector2 : FSharpFunc<GraphNode, FSharpOption<int>> {
      [DebuggerNonUserCodeAttribute]
      internal ObjectNodeIdSelector2()
        : base() {
        
      }
      
      /// <summary>
      /// Returns the node id only for nodes whose Tag is 1, which are then cast to
      /// GraphNode.Object. Any other tag gives None, so TryPick keeps searching upward.
      /// </summary>
      public override FSharpOption<int> Invoke(GraphNode node) {
        if (node.Tag == 1) {
          GraphNode.Object objectNode = (GraphNode.Object)(object)node;
          return FSharpOption<int>.Some(objectNode.nodeId);
        }
        return null;
      }

      internal static readonly ObjectNodeIdSelector2 Instance = new ObjectNodeIdSelector2();
    }

    /// <summary>
    /// Lookup backed by an immutable F# map, where ids absent from the map give None. For example,
    /// with a map of 5 to N, Invoke(5) returns Some N and Invoke(6) returns None.
    /// </summary>
    [Serializable]    
    internal sealed class NamespaceByNodeLookup : FSharpFunc<int, FSharpOption<NamespaceName>> {
      public FSharpMap<int, NamespaceName> namespaceByNodeId;
      [DebuggerNonUserCodeAttribute]
      internal NamespaceByNodeLookup(FSharpMap<int, NamespaceName> namespaceByNodeId)
        : base() {
        this.namespaceByNodeId = namespaceByNodeId;
      }
      
      public override FSharpOption<NamespaceName> Invoke(int mcpNodeId) {
        return MapModule.TryFind<int, NamespaceName>(mcpNodeId, namespaceByNodeId);
      }
    }

    /// <summary>
    /// Runs an insight generator: invokes it with the unit value (null) to obtain its
    /// ResumableCode, then executes that code on the given state machine and returns whether it
    /// completed.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class InsightGeneratorRunner {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpList<ResolvedInsight>, AsyncTaskMethodBuilder<FSharpList<ResolvedInsight>>>, FSharpList<ResolvedInsight>>> generator;
      public InsightGeneratorRunner(FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpList<ResolvedInsight>, AsyncTaskMethodBuilder<FSharpList<ResolvedInsight>>>, FSharpList<ResolvedInsight>>> generator) {
        this.generator = generator;
      }
      
      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpList<ResolvedInsight>, AsyncTaskMethodBuilder<FSharpList<ResolvedInsight>>>> sm) {
        return generator.Invoke(null).Invoke(ref sm);
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class InitialResumptionInfo : ResumptionDynamicInfo<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpList<ResolvedInsight>, AsyncTaskMethodBuilder<FSharpList<ResolvedInsight>>>> {
      [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
      public ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<FSharpList<ResolvedInsight>, AsyncTaskMethodBuilder<FSharpList<ResolvedInsight>>>> initialResumptionFunc;
    }
  }
}
