/*
 * Builds the parts of an asynchronous evaluation of ReachabilityExpr trees whose result is an F#
 * Result: the Ok case holds a Map<int, int> and the Error case holds an McpError with an optional
 * string. The evaluator closures capture a symbol index, a graph service and a cancellation token,
 * and they call evaluateAsync for one expression at a time. NonNegatedChildPredicate and
 * NegatedChildSelector split expressions into Not cases, which are unwrapped to their child, and
 * all other cases. ChildrenIntersectionContinuation takes the result for a list of child maps,
 * stops on Error and folds the maps with intersectFurthest; only after that does it evaluate its
 * notChildren and hand both to ExcludeNodesContinuation. The bind classes chain a list-producing
 * async to such a continuation inside one AsyncActivation, and the step classes complete an
 * activation with a result that is already known.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
  public static partial class ReachabilityMcpData
  {
    internal sealed partial class BindListContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Stores the list-producing computation and the binder that turns its list result into a
      /// single-map result; neither argument is checked for null here.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal BindListContinuation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// AsyncPrimitives.Bind starts computation under ctxt, passes its list result to binder and
      /// continues ctxt with the async that binder returns, so the caller only ever sees the final
      /// map result.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        // The first type argument is the final map result, matching ctxt, and the second is the
        // intermediate list result, matching computation and the binder's input.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Closure that maps one ReachabilityExpr to its async evaluation by calling evaluateAsync with
    /// three captured values, so a single instance can be applied to every expression in a list.
    /// </summary>
    [global::System.Serializable]
    internal sealed class OrChildEvaluator : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>>
    {
      /// <summary>
      /// Symbol index passed unchanged to evaluateAsync for every expression this instance is
      /// applied to.
      /// </summary>
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

      /// <summary>
      /// Graph service passed unchanged to evaluateAsync alongside the symbol index.
      /// </summary>
      public global::Vallavan.Graph.ICodeGraphService graphService;

      /// <summary>
      /// Cancellation token captured once at construction, so every evaluation started through this
      /// instance observes the same token.
      /// </summary>
      public global::System.Threading.CancellationToken ct;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal OrChildEvaluator(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Graph.ICodeGraphService graphService, global::System.Threading.CancellationToken ct)
      {
        this.symbols = symbols;
        this.graphService = graphService;
        this.ct = ct;
      }

      /// <summary>
      /// The argument order symbols, graphService, ct, expr follows evaluateAsync's parameters, and
      /// the expression is the only input that changes from call to call.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> Invoke(global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr expr)
      {
        return global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.evaluateAsync(symbols, graphService, ct, expr);
      }
    }

    /// <summary>
    /// Async body that ignores everything but its activation and completes it with the stored
    /// result; MakeAsync can wrap it into an FSharpAsync that yields a value computed in advance.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SuccessValueStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The stored result may be Ok or Error. Invoke forwards it unchanged in either case, so an
      /// Error arrives as a normal completion and not as an exception.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessValueStep(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value)
      {
        this.value = value;
      }

      /// <summary>
      /// Success hands value to the activation's success continuation, which ends this step without
      /// any further asynchronous work.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Same shape as SuccessValueStep: it completes the activation with a fixed Result of a map or
    /// an McpError tuple.
    /// </summary>
    [global::System.Serializable]
    internal sealed class SuccessResultStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Held as a whole Result, so either case can be returned through the success path of the
      /// async.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal SuccessResultStep(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value)
      {
        this.value = value;
      }

      /// <summary>
      /// Completes ctxt with the stored value; nothing is recomputed, so invoking it twice gives
      /// the same result twice.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Predicate over ReachabilityExpr that is false only for the case whose tag is 3, which
    /// NegatedChildSelector casts to ReachabilityExpr.Not, and true for every other case.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NonNegatedChildPredicate : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr, bool>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NonNegatedChildPredicate()
      {
      }

      public override bool Invoke(global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr expr)
      {
        // This is a plain integer check on the union tag. It must stay equal to the tag tested in
        // NegatedChildSelector, or the two would no longer split expressions into disjoint groups.
        if (expr.Tag == 3)
          return false;

        return true;
      }

      /// <summary>
      /// The class has no state, so one shared instance serves every call and nothing is allocated
      /// per use.
      /// </summary>
      internal static readonly global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.NonNegatedChildPredicate Instance = new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.NonNegatedChildPredicate();
    }

    /// <summary>
    /// Chooser that unwraps a Not expression to its inner child and gives None for every other
    /// case; it returns Some exactly when NonNegatedChildPredicate returns false for the same
    /// expression.
    /// </summary>
    [global::System.Serializable]
    internal sealed class NegatedChildSelector : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr>>
    {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal NegatedChildSelector()
      {
      }

      public override global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr> Invoke(global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr expr)
      {
        // Uses the same tag number as NonNegatedChildPredicate, so an expression is either kept by
        // that predicate or unwrapped here, never both.
        if (expr.Tag == 3)
        {
          // The tag check has already selected the Not case, so this cast succeeds and its _child
          // field can be read.
          global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr.Not notExpr = (global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr.Not)expr;
          // Only one level of negation is removed: Not(Not x) gives Some(Not x), not Some(x).
          return global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr>.Some(notExpr._child);
        }

        // FSharpOption represents None as null, so callers see None for every expression that is
        // not a Not.
        return null;
      }

      /// <summary>
      /// Shared stateless instance, in the same way as NonNegatedChildPredicate.Instance.
      /// </summary>
      internal static readonly global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.NegatedChildSelector Instance = new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.NegatedChildSelector();
    }

    /// <summary>
    /// Continuation for a list of child results. It passes an Error on, gives an empty map for an
    /// empty list, and otherwise folds the maps with intersectFurthest before evaluating
    /// notChildren and handing both to ExcludeNodesContinuation.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ChildrenIntersectionContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>>
    {
      /// <summary>
      /// Passed on to the ChildExprEvaluator that is built only when notChildren need to be
      /// evaluated.
      /// </summary>
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

      /// <summary>
      /// Graph service forwarded with the symbol index to that ChildExprEvaluator.
      /// </summary>
      public global::Vallavan.Graph.ICodeGraphService graphService;

      /// <summary>
      /// Cancellation token forwarded to the ChildExprEvaluator, so the notChildren evaluation can
      /// be cancelled through it.
      /// </summary>
      public global::System.Threading.CancellationToken ct;

      /// <summary>
      /// These expressions are evaluated only after the fold; when the child results are an Error
      /// or an empty list, Invoke returns before touching them.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr> notChildren;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ChildrenIntersectionContinuation(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Graph.ICodeGraphService graphService, global::System.Threading.CancellationToken ct, global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr> notChildren)
      {
        this.symbols = symbols;
        this.graphService = graphService;
        this.ct = ct;
        this.notChildren = notChildren;
      }

      /// <summary>
      /// Invoke has three outcomes: the Error is rewrapped, an empty list gives Ok of an empty map,
      /// and a non-empty list leads to the fold followed by the notChildren evaluation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> Invoke(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> childResults)
      {
        // For FSharpResult, tag 0 is Ok, so any other tag means Error. The Ok types differ (a list
        // here, a map in the output), so the error tuple has to be rewrapped in a new Result.
        if (childResults.Tag != 0)
        {
          global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> error = global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>.NewError(childResults.ErrorValue);
          // ReturnMapStep returns the error as a completed async rather than throwing; notChildren
          // are never evaluated on this path.
          return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>(new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReturnMapStep(error));
        }

        global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>> maps = childResults.ResultValue;
        // Only the empty F# list has a null TailOrNull, so this branch handles zero child maps.
        if (maps.TailOrNull == null)
        {
          // With no child maps the result is an empty map and notChildren are skipped, so nothing
          // is excluded from it.
          global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> empty = global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>.NewOk(global::Microsoft.FSharp.Collections.MapModule.Empty<int, int>());
          return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>(new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReturnResultStep(empty));
        }

        // The fold starts from the first map. For [a; b; c] the result is
        // intersectFurthest(intersectFurthest(a, b), c), and for [a] the loop never runs and a is
        // kept as is.
        global::Microsoft.FSharp.Collections.FSharpMap<int, int> intersected = maps.HeadOrDefault;
        global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>> rest = maps.TailOrNull;
        // The loop runs while rest is non-empty, because a null TailOrNull marks the empty list.
        while (rest.TailOrNull != null)
        {
          // The accumulated map is always the first argument and the next list element the second,
          // so list order decides the argument order.
          intersected = global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.intersectFurthest(intersected, rest.HeadOrDefault);
          rest = rest.TailOrNull;
        }

        // notChildren are evaluated only now, through a fresh ChildExprEvaluator built from the
        // three captured fields.
        global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> asyncs = global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.evalChildren(new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ChildExprEvaluator(symbols, graphService, ct), notChildren);
        // ExcludeNodesContinuation keeps the folded map so it can be combined with the notChildren
        // results once they arrive.
        global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> binder = new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ExcludeNodesContinuation(intersected);
        // BindChildrenAsync chains the notChildren evaluation to that continuation, and the map
        // from the continuation's async becomes the result of this Invoke.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>(new global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.BindChildrenAsync(asyncs, binder));
      }
    }

    /// <summary>
    /// Same bind shape as BindListContinuation: it runs a computation that yields a list of maps,
    /// then continues the same activation with the single-map async returned by binder.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AndCombineComputation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Started first by Bind; its Ok or Error result goes to binder unchanged.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> computation;

      /// <summary>
      /// Receives the whole list result, Error included, so any error handling lies in the binder
      /// and not in this class.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> binder;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AndCombineComputation(global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> computation, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>> binder)
      {
        this.computation = computation;
        this.binder = binder;
      }

      /// <summary>
      /// The activation ctxt carries through both stages, so cancellation or an exception in either
      /// stage reaches the same caller.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        // The type arguments follow the same order as in BindListContinuation: the final map
        // result first, then the intermediate list result.
        return global::Microsoft.FSharp.Control.AsyncPrimitives.Bind<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>(ctxt, computation, binder);
      }
    }

    /// <summary>
    /// Another closure of the OrChildEvaluator kind: it maps one ReachabilityExpr to evaluateAsync
    /// with the captured index, graph service and token.
    /// </summary>
    [global::System.Serializable]
    internal sealed class AndChildEvaluator : global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>>
    {
      /// <summary>
      /// Symbol index passed unchanged to evaluateAsync.
      /// </summary>
      public global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols;

      /// <summary>
      /// Graph service passed unchanged to evaluateAsync.
      /// </summary>
      public global::Vallavan.Graph.ICodeGraphService graphService;

      /// <summary>
      /// Token shared by every evaluation started through this instance.
      /// </summary>
      public global::System.Threading.CancellationToken ct;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal AndChildEvaluator(global::Vallavan.Index.Symbol.WorkspaceSymbolIndex symbols, global::Vallavan.Graph.ICodeGraphService graphService, global::System.Threading.CancellationToken ct)
      {
        this.symbols = symbols;
        this.graphService = graphService;
        this.ct = ct;
      }

      /// <summary>
      /// Evaluates exactly one expression per call; combining the results of several children is
      /// left to the caller.
      /// </summary>
      public override global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> Invoke(global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.ReachabilityExpr expr)
      {
        return global::Vallavan.Services.ModelContextProtocol.Tools.ReachabilityMcpData.evaluateAsync(symbols, graphService, ct, expr);
      }
    }

    /// <summary>
    /// Step used by ChildrenIntersectionContinuation to return a rewrapped Error as a completed
    /// async.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnMapStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// Holds the Error result built from the child list's error value; Invoke returns it
      /// unchanged.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnMapStep(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value)
      {
        this.value = value;
      }

      /// <summary>
      /// Completes ctxt with the stored result, ending that branch without evaluating notChildren.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>.Success(ctxt, value);
      }
    }

    /// <summary>
    /// Step used by ChildrenIntersectionContinuation to return Ok of an empty map when there are no
    /// child maps.
    /// </summary>
    [global::System.Serializable]
    internal sealed class ReturnResultStep : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>, global::Microsoft.FSharp.Control.AsyncReturn>
    {
      /// <summary>
      /// The Result to return; on the empty-children path it holds Ok of MapModule.Empty.
      /// </summary>
      [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
      public global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value;

      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ReturnResultStep(global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>> value)
      {
        this.value = value;
      }

      /// <summary>
      /// Completes ctxt with the stored result through the success continuation.
      /// </summary>
      public override global::Microsoft.FSharp.Control.AsyncReturn Invoke(global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>> ctxt)
      {
        return global::Microsoft.FSharp.Control.AsyncActivation<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>.Success(ctxt, value);
      }
    }

    [global::System.Serializable]
    internal sealed partial class ExcludeNodesContinuation : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Microsoft.FSharp.Collections.FSharpMap<int, int>>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpMap<int, int>, global::System.Tuple<global::Vallavan.Services.ModelContextProtocol.Data.McpError, global::Microsoft.FSharp.Core.FSharpOption<string>>>>>
    {
      /// <summary>
      /// Map folded from the child results by ChildrenIntersectionContinuation, held until the
      /// notChildren results arrive.
      /// </summary>
      public global::Microsoft.FSharp.Collections.FSharpMap<int, int> intersected;

      /// <summary>
      /// Takes the folded map as it is; for an empty notChildren evaluation it is the only map this
      /// continuation has.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      internal ExcludeNodesContinuation(global::Microsoft.FSharp.Collections.FSharpMap<int, int> intersected)
      {
        this.intersected = intersected;
      }
    }
  }
}
