/*
 * Builds F# function objects and helpers around workspace and code-graph state. Three unit-taking
 * closures produce a graph availability value. One function summarises a symbol index into
 * workspace metrics by counting objects per object type, and an ordering compares those metrics
 * count by count, falling back to the object-type map. Reload bookkeeping on the workspace
 * provider numbers reloads, records the latest one and stores a queued reloader. A last closure
 * carries the provider, reload, reloader, previous snapshot and prior availability into the
 * provider's RunReload.
 */
namespace Telemetry
{
  using Microsoft.FSharp.Core;
  using Vallavan.Graph;
  using Vallavan.Services.ModelContextProtocol.Tools;
  using System;
  /// <summary>
  /// Each closure defers building an availability value until it is invoked with unit; the result
  /// depends only on what the closure captured.
  /// </summary>
  static class GraphAvailabilityFactories {
    [Serializable]
    internal sealed class AvailableGraphClosure : FSharpFunc<Unit,GraphServiceAvailability> {
      public ICodeGraphService graph;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AvailableGraphClosure(ICodeGraphService graph) {
        this.graph = graph;
      }
      /// <summary>
      /// The unit argument is ignored; every call wraps the same captured graph in the Available
      /// case.
      /// </summary>
      public override GraphServiceAvailability Invoke(Unit unitVar0) {
        return GraphServiceAvailability.NewAvailable(graph);
      }
    }
    [Serializable]
    internal sealed class AvailableServiceClosure : FSharpFunc<Unit,GraphServiceAvailability> {
      public ICodeGraphService service;
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AvailableServiceClosure(ICodeGraphService service) {
        this.service = service;
      }
      public override GraphServiceAvailability Invoke(Unit unitVar0) {
        return GraphServiceAvailability.NewAvailable(service);
      }
    }
    [Serializable]
    internal sealed class UnavailableClosure : FSharpFunc<Unit,GraphServiceAvailability> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal UnavailableClosure() {
      }
      public override GraphServiceAvailability Invoke(Unit unitVar0) {
        return GraphServiceAvailability.Unavailable;
      }
      /// <summary>
      /// This closure captures nothing, so one shared instance serves every caller.
      /// </summary>
      internal static readonly UnavailableClosure Instance = new UnavailableClosure();
    }
  }
}
namespace Vallavan.Services.ModelContextProtocol.Tools
{
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Collections;
  using Vallavan.Index.Symbol;
  using System;
  [global::Microsoft.FSharp.Core.RequireQualifiedAccess, global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
  public static class WorkspaceMetricsModule {
    /// <summary>
    /// A null index yields all-zero metrics with an empty map instead of throwing. Otherwise the
    /// map counts nodes per object type: nodes of types A, B, A give {A → 2, B → 1}. The file count
    /// comes from Seq.length, which enumerates CompilationUnitFiles.
    /// </summary>
    public static WorkspaceMetrics ofSymbols(WorkspaceSymbolIndex symbols) {
      {
        FSharpMap<Vallavan.Syntax.ObjectType, int> objectTypes;
        if (symbols != null) {
          objectTypes = MapModule.Empty<Vallavan.Syntax.ObjectType, int>();
          foreach (var node in symbols.ObjectNodes) {
            // Map.change hands the current entry (None when the type is new) to the incrementer
            // and stores what it returns. F# maps are immutable, so the variable must be
            // reassigned with the new map.
            objectTypes = MapModule.Change(node.ObjectType, WorkspaceMetricsModule.ReloadCountIncrementer.Instance, objectTypes);
          }
          return new WorkspaceMetrics(symbols.ModuleCount, symbols.Namespaces.all.Count, symbols.ObjectCount, symbols.CompilationUnitErrorCount, Microsoft.FSharp.Collections.SeqModule.Length<Vallavan.Workspace.CompilationUnitFile>(symbols.CompilationUnitFiles), objectTypes);
        }
        else {
          return new WorkspaceMetrics(0, 0, 0, 0, 0, MapModule.Empty<Vallavan.Syntax.ObjectType, int>());
        }
      }
    }
    [Serializable]
    internal sealed class ReloadCountIncrementer : FSharpFunc<FSharpOption<int>,FSharpOption<int>> {
      [System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReloadCountIncrementer() {
      }
      /// <summary>
      /// None, which is null in compiled form, becomes Some 1, and Some n becomes Some (n + 1).
      /// Because None is never returned, Map.change never removes a key.
      /// </summary>
      public override FSharpOption<int> Invoke(FSharpOption<int> _arg1) {
        {
          var totalCount = _arg1;
          if (totalCount != null) {
            var n = totalCount.Value;
            return FSharpOption<int>.Some(n + 1);
          }
        }
        return FSharpOption<int>.Some(1);
      }
      internal static readonly ReloadCountIncrementer Instance = new ReloadCountIncrementer();
    }
  }
}
namespace Analysis {
  using Vallavan.Services.ModelContextProtocol.Tools;
  using WorkspaceMetrics = Vallavan.Services.ModelContextProtocol.Tools.WorkspaceMetrics;
  using Vallavan.Services;
  using Vallavan.Workspace;
  using Vallavan.Index.Symbol;
  using Vallavan.Semantics;
  using Microsoft.FSharp.Core;
  using Vallavan.Syntax;
  using Microsoft.FSharp.Collections;
  using Microsoft.FSharp.Control;
  using System;
  static class WorkspaceMetricsComparer {
    /// <summary>
    /// Only a positive n from an earlier comparison returns at once. Otherwise objectCount,
    /// compilationErrorCount and compilationFileCount are compared in that order, and the first
    /// nonzero result is returned. If all three tie, the object-type maps decide.
    /// </summary>
    static internal int CompareMetrics(WorkspaceMetrics @this, WorkspaceMetrics obj, int n, Unit unitVar) {
      if (n > 0) {
        return n;
      }
      int n2;
      // Subtracting two flags gives the sign without computing a difference that could overflow: 5
      // vs 3 gives 1 - 0 = 1, 3 vs 5 gives 0 - 1 = -1, and equal counts give 0.
      n2 = (@this.objectCount > obj.objectCount ? 1 : 0) - (@this.objectCount < obj.objectCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      n2 = (@this.compilationErrorCount > obj.compilationErrorCount ? 1 : 0) - (@this.compilationErrorCount < obj.compilationErrorCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      n2 = (@this.compilationFileCount > obj.compilationFileCount ? 1 : 0) - (@this.compilationFileCount < obj.compilationFileCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      // The final tie-break uses the library's generic comparer on the maps.
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<ObjectType, int>>(LanguagePrimitives.GenericComparer, @this.objectsByKindMap, obj.objectsByKindMap);
    }
    /// <summary>
    /// Same field order as CompareMetrics, but the caller's comparer is used for the map tie-break.
    /// </summary>
    static internal int CompareMetricsWithComparer(System.Collections.IComparer comp, WorkspaceMetrics @this, WorkspaceMetrics objTemp, int n, Unit unitVar) {
      if (n > 0) {
        return n;
      }
      int n2;
      n2 = (@this.objectCount > objTemp.objectCount ? 1 : 0) - (@this.objectCount < objTemp.objectCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      n2 = (@this.compilationErrorCount > objTemp.compilationErrorCount ? 1 : 0) - (@this.compilationErrorCount < objTemp.compilationErrorCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      n2 = (@this.compilationFileCount > objTemp.compilationFileCount ? 1 : 0) - (@this.compilationFileCount < objTemp.compilationFileCount ? 1 : 0);
      if (n2 < 0) {
        return n2;
      }
      else if (n2 > 0) {
        return n2;
      }
      return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<ObjectType, int>>(comp, @this.objectsByKindMap, objTemp.objectsByKindMap);
    }
    /// <summary>
    /// Walks the list in a loop rather than by recursion and returns the first Some entry whose id
    /// matches. None entries are skipped. An empty list, or no match, returns null, which stands
    /// for None.
    /// </summary>
    static internal FSharpOption<WorkspaceReload> FindReloadById(int id, FSharpList<FSharpOption<WorkspaceReload>> list) {
      while (true) {
        var tail = list.TailOrNull;
        var head = list.HeadOrDefault;
        FSharpOption<WorkspaceReload> result;
        // A null head is the None case, so it is never dereferenced.
        if (head != null && head.Value.id == id) {
          result = head;
        }
        else {
          result = null;
        }
        if (result != null) {
          return result;
        }
        // TailOrNull is null once the end of the list is reached, which ends the search.
        if (tail == null) {
          return null;
        }
        list = tail;
      }
    }
    /// <summary>
    /// The counter is incremented before it is read, so a provider starting at 0 issues ids 1, 2, 3
    /// and so on. The new reload also becomes the provider's latest.
    /// </summary>
    static internal WorkspaceReload NextReload(McpWorkspaceProvider @this, Unit unitVar0) {
      @this.lastReloadId = @this.lastReloadId + 1;
      var id = @this.lastReloadId;
      var @new = new WorkspaceReload(id);
      @this.latest = FSharpOption<WorkspaceReload>.Some(@new);
      return @new;
    }
    /// <summary>
    /// Allocates a fresh reload id and stores it with the reloader as the single queued pair,
    /// replacing any earlier one. The reloader is not run here. The result is always Ok, so TError
    /// only shapes the return type.
    /// </summary>
    static internal FSharpResult<WorkspaceReload,TError> QueueReload<TError>(McpWorkspaceProvider @this, FSharpFunc<Unit,FSharpAsync<FSharpResult<WorkspaceSnapshot,string>>> reload, Unit unitVar0) {
      var reload1 = NextReload(@this, null);
      @this.queued = FSharpOption<Tuple<WorkspaceReload,FSharpFunc<Unit,FSharpAsync<FSharpResult<WorkspaceSnapshot,string>>>>>.Some(Tuple.Create<Vallavan.Services.ModelContextProtocol.Tools.WorkspaceReload, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.FSharpResult<Vallavan.Services.ModelContextProtocol.Tools.WorkspaceSnapshot, string>>>>(reload1, reload));
      return FSharpResult<WorkspaceReload,TError>.NewOk(reload1);
    }
  }
}
namespace Telemetry {
  using Vallavan.Services.ModelContextProtocol.Tools;
  using System;
  using Microsoft.FSharp.Core;
  using Microsoft.FSharp.Control;
  using System.Threading.Tasks;
  static class ReloadWorkflow {
    [Serializable, System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto), global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    internal sealed class RunReloadClosure {
      public McpWorkspaceProvider @this;
      public WorkspaceReload reload;
      public FSharpFunc<Unit,FSharpAsync<FSharpResult<WorkspaceSnapshot, string>>> reloader;
      public FSharpOption<WorkspaceSnapshot> previous;
      public WorkspaceAvailability availabilityBefore;
      internal Task<Unit> Invoke() {
        return this.@this.RunReload(this.reload, this.reloader, this.previous, this.availabilityBefore);
      }
    }
  }
}
