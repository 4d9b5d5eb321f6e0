/*
 * Runs the outline query for one object. The object's own trees are looked up first, then its
 * extensions one at a time in symbol order; their trees and mods are merged, change sections are
 * optionally resolved, and virtual trigger events are added last. The struct state machine drives
 * runQueryAsync for the cancellable task builder and passes its result or exception to that
 * builder.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.WorkspaceQuery;

public static partial class OutlineQuery
{
    /// <summary>
    /// The outline query started by run: the object's own trees (from its parsed body), merged with
    /// its extensions when asked (an extension that cannot be read is reported, not fatal), change
    /// sections resolved when asked, then the virtual trigger events other objects subscribe to.
    /// </summary>
    internal struct OutlineQueryStateMachine : IAsyncStateMachine
    {
        public OutlineQueryOptions opts;
        public IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<OutlineQueryResult, AsyncTaskMethodBuilder<OutlineQueryResult>> Data;
        private TaskAwaiter<OutlineQueryResult> awaiter;
        private bool started;

        public void MoveNext()
        {
            try
            {
                // The first call starts the query; a resumed call finds started set and goes
                // straight to the result.
                if (!started)
                {
                    started = true;
                    awaiter = runQueryAsync(opts).GetAwaiter();
                    if (!awaiter.IsCompleted)
                    {
                        // started and awaiter are set before this call, so the copy that the
                        // builder later resumes already holds them.
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }
                Data.MethodBuilder.SetResult(awaiter.GetResult());
            }
            catch (Exception e)
            {
                // Any exception, whether from starting the query or from GetResult, faults the
                // task instead of escaping MoveNext.
                Data.MethodBuilder.SetException(e);
            }
        }

        public void SetStateMachine(IAsyncStateMachine stateMachine) => Data.MethodBuilder.SetStateMachine(stateMachine);
    }

    internal static async Task<OutlineQueryResult> runQueryAsync(OutlineQueryOptions opts)
    {
        var symbols = opts.Symbols;
        var ct = opts.CancellationToken;
        var own = await lookupTreesAsync(symbols, opts.ObjectSymbol, null, opts);
        // An object without a body yields no trees and skips the extensions and the merge, but it
        // still gets virtual trigger events.
        var trees = own is null ? FSharpList<OutlineTree>.Empty : own.Item1;
        var extensions = new List<int>();
        var skipped = new List<OutlineSkippedExtension>();
        if (own != null)
        {
            // The own trees also go through the merge, which puts fields in source order.
            var all = new List<Tuple<FSharpOption<int>, FSharpList<OutlineTree>>> { new(null, trees) };
            // all and mods are always appended together, so their entries stay index-aligned for
            // the merge.
            var mods = new List<ObjectMods> { own.Item2 };
            if (opts.IncludeExtensions)
            {
                var ordered = ListModule.SortBy(new SymbolOrderMapper(symbols), ListModule.OfSeq(symbols.FindObjectExtensions(opts.ObjectSymbol)));
                foreach (var ext in ordered)
                {
                    // Cancellation is checked before each extension and, unlike other failures, is
                    // not caught, so it ends the whole query.
                    ct.ThrowIfCancellationRequested();
                    try
                    {
                        var extTrees = await lookupTreesAsync(symbols, ext, FSharpOption<int>.Some(ext), opts);
                        // An extension without a body is left out silently: it is not merged,
                        // listed or reported.
                        if (extTrees is null)
                            continue;
                        all.Add(new(FSharpOption<int>.Some(ext), extTrees.Item1));
                        mods.Add(extTrees.Item2);
                        extensions.Add(ext);
                    }
                    catch (Exception e) when (e is not OperationCanceledException)
                    {
                        // Example: extensions 7, 9 and 12, where 9 has no body and 12 throws, give
                        // extensions [7] and skipped [12].
                        skipped.Add(new OutlineSkippedExtension(ext, e));
                    }
                }
            }
            trees = mergeTrees(ListModule.OfSeq(all), ListModule.OfSeq(mods));
            // Change sections are resolved only when extensions were also asked for.
            if (opts.IncludeExtensions && opts.ResolveChangeSections)
                trees = resolveChangeSections(trees);
        }
        trees = addVirtualTriggerEvents(symbols, opts.ObjectSymbol, trees);
        return new OutlineQueryResult(trees, ListModule.OfSeq(extensions), ListModule.OfSeq(skipped));
    }

    /// <summary>The trees and mods of one object, or null when its body is not available.</summary>
    static async Task<Tuple<FSharpList<OutlineTree>, ObjectMods>> lookupTreesAsync(WorkspaceSymbolIndex symbols, int symbol, FSharpOption<int> src, OutlineQueryOptions opts)
    {
        // The F# async runs as a task under the query's cancellation token; null leaves the task
        // creation options at their default.
        var lookup = await FSharpAsync.StartAsTask(Typex_WorkspaceSymbolIndex.LookupObjectAsync(symbols, symbol), null, FSharpOption<System.Threading.CancellationToken>.Some(opts.CancellationToken));
        return lookup.Body.IsSome ? extractTree(lookup.Body.Item, src) : null;
    }
}
