/*
 * Runs an async evaluator over a list of reachability expressions from left to right and gathers
 * the results into one async result holding a list of maps. Each child's evaluation finishes
 * before the rest of the list is handled by recursing on the tail. An error from any child ends
 * the walk, so later children are never evaluated.
 */
using System;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol.Data;
using Semantics;
using Vallavan;
using Basis;
using Workspace;
using Syntax;

namespace Vallavan.Services.ModelContextProtocol.Tools;

public static partial class ReachabilityMcpData {

    /// <summary>Evaluates the child expressions in order and collects one
    /// per-node map for each. The first error stops the walk and is passed on.</summary>
    private static FSharpAsync<FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>>
    evalChildren (
        FSharpFunc<ReachabilityExpr, FSharpAsync<FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>>>> evalOne,
        FSharpList<ReachabilityExpr> children) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay (FuncConvert.FromFunc (() => {
            var builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            // An F# list's empty node is the one whose tail is null, so this test finds the empty
            // list without reading a head.
            if (children.TailOrNull == null)
                // Empty children — return an empty list.
                return builder.Return (
                    FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>.NewOk (
                        FSharpList<FSharpMap<int, int>>.Empty));

            // HeadOrDefault is read only after the empty check, so it holds a real element here.
            var head = children.HeadOrDefault;
            var tail = children.TailOrNull;
            // Tag 1 is the Error case of FSharpResult, so a failing head returns at once and the
            // tail is never evaluated: for [a; b] with a failing, b's evaluator never runs.
            return builder.Bind (
                evalOne.Invoke (head),
                FuncConvert.FromFunc ((FSharpResult<FSharpMap<int, int>, Tuple<McpError, FSharpOption<string>>> headEval) =>
                    headEval.Tag == 1
                        ? builder.Return (
                            FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>.NewError (headEval.ErrorValue))
                        : builder.Bind (
                            evalChildren (evalOne, tail),
                            FuncConvert.FromFunc ((FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>> restEval) => {
                                switch (restEval.Tag) {
                                    case 1:
                                        // An error from deeper in the list is returned unchanged,
                                        // so the first failure in list order is the one reported.
                                        return builder.Return (
                                            FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>.NewError (
                                                restEval.ErrorValue));
                                    default: {
                                        var nodeIds = headEval.ResultValue;
                                        var restState = restEval.ResultValue;
                                        // Consing the head's map onto the rest keeps the input
                                        // order: for [a; b] yielding m1 and m2, the result is Ok
                                        // [m1; m2].
                                        return builder.Return (
                                            FSharpResult<FSharpList<FSharpMap<int, int>>, Tuple<McpError, FSharpOption<string>>>.NewOk (
                                                FSharpList<FSharpMap<int, int>>.Cons (nodeIds, restState)));
                                    }
                                }
                            }))));
        }));
}
