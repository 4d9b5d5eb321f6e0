/*
 * Rebuilds trees of steps from a series of TraceStep calls, keeping the roots in trees and the
 * tree being extended in cursor. The first step starts a tree. A later step is placed by its
 * parent's key when one is given. Without a parent, TopologyTraceOps.traceViaTopMap searches the
 * current tree, and it may open a new tree instead.
 */
using System.Collections.Generic;
using App.Formatting;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace Vallavan.Basis.TreeTrace;

[global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::System.Serializable]
public sealed class LinkedTreeTracer<V, K>
{
    /// <summary>
    /// Maps each step to the key used to match steps against each other.
    /// </summary>
    internal FSharpFunc<V, K> getKey;
    internal List<LinkedTraceNode<V>> trees;
    /// <summary>
    /// The tree being extended; None until the first step arrives.
    /// </summary>
    internal FSharpOption<LinkedTraceNode<V>> cursor;

    public List<LinkedTraceNode<V>> Trees =>
        trees;

    public void TraceStep(FSharpOption<V> parentStep, V step)
    {
        K key = getKey.Invoke(step);

        switch (cursor)
        {
            case null:
                var root = new LinkedTraceNode<V>(step);

                trees.Add(root);
                cursor = FSharpOption<LinkedTraceNode<V>>.Some(root);

                break;

            default:
                var tracerCursor = cursor.Value;
                var cursorBottom = tracerCursor.Bottom;

                switch (parentStep)
                {
                    // No parent given: the nodes from a top-down walk of the cursor tree are
                    // searched by key. A false result starts a new root, and that root becomes the
                    // cursor.
                    case null:
                        var nodes = cursorBottom.Recurse(RecursionDirection.TopDown);
                        var lastItem = TopologyTraceOps.traceViaTopMap(this, key, nodes);

                        switch (lastItem)
                        {
                            case true:
                                break;

                            default:
                                var newRoot = new LinkedTraceNode<V>(step);

                                trees.Add(newRoot);
                                cursor = FSharpOption<LinkedTraceNode<V>>.Some(newRoot);

                                break;
                        }
                        break;

                    // With a parent step, its key and the step's key go to traceViaKeyMatch along
                    // with the cursor tree's bottom; the cursor itself is not changed here.
                    default:
                        var safeParent = parentStep.Value;
                        var parentKey = getKey.Invoke(safeParent);

                        TopologyTraceOps.traceViaKeyMatch(this, step, key, parentKey, cursorBottom);

                        break;
                }
                break;
        }
    }
}
