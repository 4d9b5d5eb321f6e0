/*
 * Runs a callback on every NodePath from a starting path up through each parent that TryUp yields,
 * stopping when TryUp holds no parent. iterBottomUp loops upward and visits the start first and
 * the topmost path last. iterTopDown recurses up first and runs the callback while unwinding, so
 * it visits in the reverse order. The callback is the only effect.
 */
#nullable enable
namespace Vallavan.Semantics
{
    using System;
    using global::Vallavan.Semantics;
    using Microsoft.FSharp.Core;

    [CompilationMapping(SourceConstructFlags.Module)]
    [RequireQualifiedAccess]
    public static class NodePathVisitor
    {
        [CompilationArgumentCounts(new int[] {1, 1})]
        public static void iterBottomUp([InlineIfLambda] FSharpFunc<NodePath, Unit> action, NodePath ctx)
        {
            var cursor = ctx;
            var done = false;
            while (!done)
            {
                {
                    var action_1 = action;
                    action_1.Invoke(cursor);
                }

                var tupleValue = cursor.TryUp;
                // Tag 1 is the case that carries a parent; any other tag ends the loop after the
                // current path has already been visited.
                if (tupleValue.Tag == 1)
                {
                    var path1 = tupleValue.Item;
                    cursor = path1;
                }
                else
                {
                    done = true;
                }
            }
        }

        [CompilationArgumentCounts(new int[] {1, 1})]
        public static void iterTopDown([InlineIfLambda] FSharpFunc<NodePath, Unit> action, NodePath ctx)
        {
            // The closure keeps the callback so its Invoke can call itself, one stack frame per
            // path in the chain.
            FSharpFunc<NodePath, Unit> iterTopDown = new IterTopDownClosure(action);
            iterTopDown.Invoke(ctx);
        }

        [Serializable]
        internal sealed class IterTopDownClosure : FSharpFunc<NodePath, Unit>
        {
            public FSharpFunc<NodePath, Unit> action;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal IterTopDownClosure(FSharpFunc<NodePath, Unit> action) : base()
            {
                this.action = action;
            }

            public override Unit Invoke(NodePath cursor)
            {
                var tupleValue = cursor.TryUp;
                if (tupleValue.Tag == 1)
                {
                    var path1 = tupleValue.Item;
                    // Recursing before the action makes every parent run before this path.
                    Invoke(path1);
                }

                {
                    var action_1 = action;
                    return action_1.Invoke(cursor);
                }
            }
        }
    }
}
