/*
 * Builds the asynchronous steps that turn a resolved origin node, or a list of per-origin results,
 * into a map of node distances, carrying a (McpError, optional message) error through unchanged.
 * DistanceSearchContinuation receives the origin lookup result and, on success, starts a graph
 * search whose streamed steps BindStepsContinuation collects and hands to
 * DistancesFromOriginContinuation, which turns them into an Ok distance map.
 * MergeNearestMapsContinuation folds several such maps into one with unionNearest. The remaining
 * classes either bind one async computation to the next function or complete an activation with a
 * value they already hold.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools {
  public static partial class ReachabilityMcpData {
    internal sealed partial class DistanceSearchContinuation : FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> {
      /// <summary>
      /// Continues after the origin node has been resolved, so any error from that step
      /// short-circuits here and no graph search is started.
      /// </summary>
      public override FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> Invoke(FSharpResult<int, Tuple<McpError, FSharpOption<string>>> _arg1) {
        // Tag 0 is the Ok case of an F# Result; anything else is Error.
        if (_arg1.Tag == 0) {
          int originNode = _arg1.ResultValue;
          // The converted direction is kept in one local and passed to both the search and the
          // distance calculation, so the steps are read with the same direction they were produced
          // in.
          Vallavan.License.FlowDirection graphDirection = ReachabilityMcpData.toGraphDirection(direction);
          // The search results are collected into a single ImmutableArray before any distance is
          // computed, so the whole step list is available at once; ct goes along as an option so
          // the search can be cancelled.
          FSharpAsync<ImmutableArray<Vallavan.Graph.GraphSearchStep>> publishSteps = Vallavan.Basis.ChannelReader.toBlockAsync<Vallavan.Graph.GraphSearchStep>(graphService.FindGraphAsync(originNode, graphDirection, null, null, FSharpOption<CancellationToken>.Some(ct)));
          // Captures the origin and direction because the steps alone do not carry them into
          // distancesFromOrigin.
          FSharpFunc<ImmutableArray<Vallavan.Graph.GraphSearchStep>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder = new ReachabilityMcpData.DistancesFromOriginContinuation(originNode, graphDirection);
          // Only the description of the work is returned here; the search starts when the returned
          // async is run, through BindStepsContinuation.
          return AsyncPrimitives.MakeAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>(new ReachabilityMcpData.BindStepsContinuation(publishSteps, binder));
        } else {
          // The error tuple is taken apart and rebuilt because the Ok type changes from int to a
          // distance map.
          McpError a = _arg1.ErrorValue.Item1;
          FSharpOption<string> b = _arg1.ErrorValue.Item2;
          // Same McpError and optional message as the input, now typed as a distance-map result.
          FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> v = FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>.NewError(new Tuple<McpError, FSharpOption<string>>(a, b));
          return AsyncPrimitives.MakeAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>(new ReachabilityMcpData.DistancesSuccessReturn(v));
        }
      }
    }

    /// <summary>
    /// Runs an async that yields the origin lookup result and feeds that result to a continuation
    /// such as DistanceSearchContinuation, all within the caller's activation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindDistanceContinuation : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      /// <summary>
      /// Async that produces the origin node or an error; it runs before binder.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> computation;

      /// <summary>
      /// Receives the origin lookup result and returns the next async, which produces the distance
      /// map.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindDistanceContinuation(FSharpAsync<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>> computation, FSharpFunc<FSharpResult<int, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// Bind keeps the caller's activation, so cancellation and exceptions from either stage reach
      /// the same continuation.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncPrimitives.Bind<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>, FSharpResult<int, Tuple<McpError, FSharpOption<string>>>>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Completes an activation with a result computed in advance; DistanceSearchContinuation uses
    /// it to return the forwarded error.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DistancesSuccessReturn : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      /// <summary>
      /// Already-built result, either Ok or Error, returned as it stands.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DistancesSuccessReturn(FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value) {
        this.value = value;
      }

      /// <summary>
      /// Hands the stored value straight to the activation's success continuation without doing
      /// further work.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Final step of a single search, turning the collected steps into distances from the origin.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DistancesFromOriginContinuation : FSharpFunc<ImmutableArray<Vallavan.Graph.GraphSearchStep>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> {
      /// <summary>
      /// Node that the search started from, needed by distancesFromOrigin to measure from it.
      /// </summary>
      public int originNode;

      /// <summary>
      /// Direction that the search used, passed on so the distances are read with the same
      /// orientation.
      /// </summary>
      public Vallavan.License.FlowDirection graphDirection;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DistancesFromOriginContinuation(int originNode, Vallavan.License.FlowDirection graphDirection) {
        this.originNode = originNode;
        this.graphDirection = graphDirection;
      }

      /// <summary>
      /// Always produces Ok here: once the steps have arrived, nothing on this path yields an
      /// McpError.
      /// </summary>
      public override FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> Invoke(ImmutableArray<Vallavan.Graph.GraphSearchStep> steps) {
        // distancesFromOrigin takes direction, origin and steps in that order and returns a
        // node-to-int map.
        FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> v = FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>.NewOk(ReachabilityMcpData.distancesFromOrigin(this.graphDirection, this.originNode, steps));
        return AsyncPrimitives.MakeAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>(new ReachabilityMcpData.DistancesSuccessReturnFromSearch(v));
      }
    }

    /// <summary>
    /// Completes an activation with the Ok distance map built by DistancesFromOriginContinuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DistancesSuccessReturnFromSearch : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DistancesSuccessReturnFromSearch(FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value) {
        this.value = value;
      }

      /// <summary>
      /// Passes the stored result to the success continuation.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Runs the async that collects the search steps, then passes the array to binder to get the
    /// distance result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class BindStepsContinuation : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      /// <summary>
      /// Async that gathers the search's streamed steps into one array.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<ImmutableArray<Vallavan.Graph.GraphSearchStep>> computation;

      /// <summary>
      /// Turns the collected steps into the async distance result.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<ImmutableArray<Vallavan.Graph.GraphSearchStep>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal BindStepsContinuation(FSharpAsync<ImmutableArray<Vallavan.Graph.GraphSearchStep>> computation, FSharpFunc<ImmutableArray<Vallavan.Graph.GraphSearchStep>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder) {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// Bind runs computation first and only then calls binder, so distances are never computed
      /// from a partial step set.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncPrimitives.Bind<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>, ImmutableArray<Vallavan.Graph.GraphSearchStep>>(ctxt, this.computation, this.binder);
      }
    }

    /// <summary>
    /// Completes an activation with a result built in advance, the same as the other return
    /// classes.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DistancesResultReturn : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DistancesResultReturn(FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value) {
        this.value = value;
      }

      /// <summary>
      /// Reports the stored value as success, even when that value is an Error result.
      /// </summary>
      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Turns a PrismPath validation error into text by calling its ToString.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ValidationErrorFormatter : FSharpFunc<Vallavan.Syntax.PrismPath.PrismPathValidationError, string> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal ValidationErrorFormatter() {
      }

      /// <summary>
      /// The cast to object makes the call go through the type's own ToString override.
      /// </summary>
      public override string Invoke(Vallavan.Syntax.PrismPath.PrismPathValidationError _arg4) {
        return ((object)_arg4).ToString();
      }

      /// <summary>
      /// Holds no state, so one shared instance serves every use.
      /// </summary>
      internal static readonly ReachabilityMcpData.ValidationErrorFormatter Instance = new ReachabilityMcpData.ValidationErrorFormatter();
    }

    /// <summary>
    /// Completes an activation with a stored distance result.
    /// </summary>
    [global::System.Serializable]
    internal sealed class DistancesResultSuccess : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCode]
      internal DistancesResultSuccess(FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> value) {
        this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> ctxt) {
        return AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>.Success(ctxt, this.value);
      }
    }

    /// <summary>
    /// Combines the distance maps from several searches into one map, or forwards the first error.
    /// </summary>
    [global::System.Serializable]
    internal sealed class MergeNearestMapsContinuation : FSharpFunc<FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> {
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal MergeNearestMapsContinuation() {
      }

      /// <summary>
      /// On Ok, folds every map in list order into an accumulator; on Error, forwards the error
      /// tuple.
      /// </summary>
      public override FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>> Invoke(FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>> _arg5) {
        // Tag 0 is Ok, carrying the list of per-search maps.
        if (_arg5.Tag == 0) {
          FSharpList<FSharpMap<int, int>> distances = _arg5.ResultValue;
          // An empty list skips the loop and yields this empty map as the Ok result.
          FSharpMap<int, int> acc = MapModule.Empty<int, int>();
          FSharpMap<int, int> acc2 = acc;
          FSharpList<FSharpMap<int, int>> distanceList = distances;
          // An F# list ends with an empty node whose TailOrNull is null, so the loop stops there
          // without reading that node's head.
          FSharpList<FSharpMap<int, int>> tailOrNull = distanceList.TailOrNull;
          // For maps [m1; m2] the loop computes unionNearest(unionNearest(empty, m1), m2), so
          // later maps are combined into the result of earlier ones.
          while (!(tailOrNull is null)) {
            FSharpMap<int, int> d = distanceList.HeadOrDefault;
            // Each map is combined into the running result, so how keys present in more than one
            // map are resolved is left entirely to unionNearest.
            acc2 = ReachabilityMcpData.unionNearest(acc2, d);
            distanceList = tailOrNull;
            tailOrNull = distanceList.TailOrNull;
          }
          // The merged map is wrapped as Ok, even when it is empty.
          var result = FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>.NewOk(acc2);
          return AsyncPrimitives.MakeAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>(new ReachabilityMcpData.SuccessResultStep(result));
        } else {
          // The error tuple keeps its type, so it is reused rather than taken apart.
          Tuple<McpError, FSharpOption<string>> e = _arg5.ErrorValue;
          var result = FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>.NewError(e);
          return AsyncPrimitives.MakeAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>(new ReachabilityMcpData.SuccessValueStep(result));
        }
      }

      /// <summary>
      /// Holds no state, so a single shared instance is enough.
      /// </summary>
      internal static readonly ReachabilityMcpData.MergeNearestMapsContinuation Instance = new ReachabilityMcpData.MergeNearestMapsContinuation();
    }

    [global::System.Serializable]
    internal sealed partial class BindListContinuation : FSharpFunc<AsyncActivation<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>, AsyncReturn> {
      /// <summary>
      /// Async that yields the list of per-search distance maps or an error.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpAsync<FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>> computation;

      /// <summary>
      /// Continuation that receives that list result, for example MergeNearestMapsContinuation, and
      /// returns the merged distance result.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public FSharpFunc<FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> binder;
    }
  }
}
