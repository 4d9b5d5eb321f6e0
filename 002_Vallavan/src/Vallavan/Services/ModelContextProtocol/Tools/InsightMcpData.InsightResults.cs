/*
 * Sorts, converts and pages a list of resolved insights, optionally resolves prism paths for the
 * items on the page, and hands the result to the query continuation that builds the final result
 * set, all inside cancellable task state machines. The binder classes carry out the awaits in that
 * pipeline. Each one checks the machine's cancellation token, wraps an awaiter in a ref cell, and
 * either runs its continuation inline when the awaiter has already completed or stores the awaiter
 * and resumption so the machine can suspend and resume later. The ref cell is shared between a
 * binder and the continuation it creates, so the resumed step reads the same awaiter the binder
 * stored. InsightResultContinuation takes the same list type that InsightAwaitBinder hands to its
 * continuation, and it ends by chaining to InsightQueryContinuation through ContinuationRunner.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools
{
    public static partial class InsightMcpData
    {
        /// <summary>
        /// Sort key for resolved insights: a pair of the procedural node value, then the runtime
        /// node value. Both are optional ints and compare with F# structural comparison, so None
        /// sorts before any Some.
        /// </summary>
        [System.Serializable()]
        internal sealed class SortKeySelector : Microsoft.FSharp.Core.FSharpFunc<ResolvedInsight, System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpOption<int>>>
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            internal SortKeySelector()
            {
            }

            /// <summary>
            /// Tuples compare on the first element and use the second only on ties. For example,
            /// keys (Some 2, None), (None, Some 5) and (Some 1, Some 9) sort as (None, Some 5),
            /// (Some 1, Some 9), (Some 2, None).
            /// </summary>
            public override System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpOption<int>> Invoke(Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight r)
            {
                return new System.Tuple<Microsoft.FSharp.Core.FSharpOption<int>, Microsoft.FSharp.Core.FSharpOption<int>>(r.ProceduralNodeValue, r.RuntimeNodeValue);
            }

            /// <summary>
            /// The selector is stateless, so one shared instance serves every sort.
            /// </summary>
            internal static readonly SortKeySelector Instance = new SortKeySelector();
        }

        /// <summary>
        /// Defers building the prism-resolution code until the state machine actually runs it, so
        /// that nothing is constructed when the machine is never started.
        /// </summary>
        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DelayedGenerator<Item>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>, Microsoft.FSharp.Collections.FSharpList<Item>>> generator;

            /// <summary>
            /// generator yields fresh resumable code each time it is called with unit.
            /// </summary>
            public DelayedGenerator(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>, Microsoft.FSharp.Collections.FSharpList<Item>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Builds the code by calling generator with unit, then runs it on the given machine.
            /// The bool result means finished (true) or suspended (false), as with the other Invoke
            /// methods here.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>> sm)
            {
                return generator.Invoke(default).Invoke(ref sm);
            }
        }

        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed partial class InitialResumptionInfo2<Item> : Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>>
        {
            /// <summary>
            /// Entry function the prism state machine runs first when its builder starts it. It is
            /// set from the resumable code that wraps DelayedGenerator.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>> initialResumptionFunc;
        }

        internal sealed partial class InsightResultContinuation<Item> : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>
        {
            /// <summary>
            /// Takes the resolved insights and returns code that completes with the paged result.
            /// The steps are: choose the detail level, sort and convert, count the total, page,
            /// optionally resolve prism paths for that page, and then continue into
            /// InsightQueryContinuation with the page and the paging facts.
            /// </summary>
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>> Invoke(Microsoft.FSharp.Collections.FSharpList<ResolvedInsight> resolved)
            {
                // Fresh state machine for the prism step. It is started only on the prism branch
                // below.
                Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>> k = default;
                // A missing level falls back to Full.
                InsightLevel o;
                if (level != null)
                {
                    o = level.Value;
                }
                else
                {
                    o = Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel.Full;
                }
                // a is false only for Metrics. In that case no items are returned, although the
                // total count is still computed.
                bool a = !(o == Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel.Metrics);
                bool p;
                if (includePrismPaths != null)
                {
                    p = includePrismPaths.Value;
                }
                else
                {
                    // Prism paths are off unless explicitly requested.
                    p = false;
                }
                bool b = p;
                // Sorting happens before toItems runs, so the item order follows the procedural
                // and then runtime node values. List.sortBy is stable, so insights with equal keys
                // keep their incoming order.
                Microsoft.FSharp.Collections.FSharpList<Item> c = toItems.Invoke(Microsoft.FSharp.Collections.ListModule.SortBy(InsightMcpData.SortKeySelector.Instance, resolved));
                // d counts every converted item before paging, so the continuation can report the
                // full total even when only one page, or no page, is returned.
                int d = c.Length;
                // The paging request is resolved into a concrete range, and the same range e is
                // passed on to the continuation.
                PageRange<int, int> e = Vallavan.Services.ModelContextProtocol.Data.McpPagination.resolveWith(200, paging);
                Microsoft.FSharp.Collections.FSharpList<Item> q;
                // If 7 insights resolve and level is Metrics, then d is 7, f is empty and the
                // prism lookup is skipped, because it runs only on a non-empty page.
                if (a)
                {
                    q = Vallavan.Services.ModelContextProtocol.Data.McpPagination.apply(e.Limit, e.Offset, c);
                }
                else
                {
                    q = Microsoft.FSharp.Collections.FSharpList<Item>.Empty;
                }
                Microsoft.FSharp.Collections.FSharpList<Item> f = q;
                System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<Item>> g;
                Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>, Microsoft.FSharp.Collections.FSharpList<Item>> h;
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>, Microsoft.FSharp.Collections.FSharpList<Item>>> i;
                Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>> l;
                Microsoft.FSharp.Core.CompilerServices.ResumptionDynamicInfo<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>> m;
                System.Threading.Tasks.Task<Microsoft.FSharp.Collections.FSharpList<Item>> r;
                // TailOrNull is null only for the empty F# list. The prism lookup therefore runs
                // only when it was requested and the page holds at least one item.
                if (b && f.TailOrNull != null)
                {
                    // The resolver receives only the current page f, so prism paths are looked up
                    // for the returned items and not for the whole sorted list.
                    i = new PagePrismResolver<Item>(symbols, itemPaths, ct, graphService, f);
                    // The resolver is wrapped as delayed resumable code, then as a resumption
                    // function and as dynamic resumption info, which is the form the state machine
                    // needs as its starting point.
                    h = new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>, Microsoft.FSharp.Collections.FSharpList<Item>>(new InsightMcpData.DelayedGenerator<Item>(i).Invoke);
                    l = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Microsoft.FSharp.Collections.FSharpList<Item>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>>>(h.Invoke);
                    m = new InitialResumptionInfo2<Item>(l);
                    // A token that is already cancelled yields a cancelled task without starting
                    // the machine. Awaiting that task then reports cancellation instead of running
                    // the lookup.
                    if (ct.IsCancellationRequested)
                    {
                        r = System.Threading.Tasks.Task.FromCanceled<Microsoft.FSharp.Collections.FSharpList<Item>>(ct);
                    }
                    else
                    {
                        // The token and resumption info must be set before Start, because Start
                        // runs the machine synchronously up to its first suspension, and the prism
                        // code reads the token from Data.
                        k.Data.CancellationToken = ct;
                        k.ResumptionDynamicInfo = m;
                        // Each run gets a new builder, whose Task becomes the handle for this
                        // lookup.
                        k.Data.MethodBuilder = System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Microsoft.FSharp.Collections.FSharpList<Item>>.Create();
                        k.Data.MethodBuilder.Start(ref k);
                        // The task is read after Start. It may already be complete if the lookup
                        // never suspended.
                        r = k.Data.MethodBuilder.Task;
                    }
                }
                else
                {
                    // Without a prism lookup, the page passes through unchanged as an already
                    // completed task.
                    r = System.Threading.Tasks.Task.FromResult(f);
                }
                // Both branches meet here: g is awaited by ContinuationRunner, whichever way r was
                // produced.
                g = r.GetAwaiter();
                // The next step receives the level flag a, the pre-paging total d and the resolved
                // range e along with the query inputs. The page itself arrives later through the
                // awaiter.
                Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Item>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> n = new InsightQueryContinuation<Item>(ct, graphService, nodeId, query, a, d, e);
                // The returned code awaits g and then invokes n with the awaited page, continuing
                // the outer machine.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>(new InsightMcpData.ContinuationRunner<Item>(g, n).Invoke);
            }
        }

        /// <summary>
        /// Resumption step run after the resolved-insight list is available, either inline or when
        /// the machine resumes after suspending.
        /// </summary>
        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed class ResolvedInsightsAwaitContinuation<Item>
        {
            /// <summary>
            /// Next step, which receives the resolved list. InsightResultContinuation has this
            /// shape.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation;

            /// <summary>
            /// Ref cell shared with InsightAwaitBinder, so this step reads the same awaiter the
            /// binder checked and stored.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>>> awaiter;

            public ResolvedInsightsAwaitContinuation(Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation, Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                // GetResult returns the list, or rethrows the fault or cancellation of the awaited
                // task, in which case the continuation never runs.
                Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight> a = awaiter.contents.GetResult();
                // The continuation's code runs on the same machine, so its result (finished or
                // suspended) is passed straight back.
                return continuation.Invoke(a).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Await step for a task that produces the resolved-insight list: it awaits an awaiter it
        /// was given and then feeds the result to its continuation.
        /// </summary>
        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed class InsightAwaitBinder<Item>
        {
            /// <summary>
            /// Awaiter for the resolved list, supplied already created.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>> awaiter;

            /// <summary>
            /// Step that runs once the list is available.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation;

            public InsightAwaitBinder(System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>> awaiter, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Collections.FSharpList<ResolvedInsight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation)
            {
                this.awaiter = awaiter;
                this.continuation = continuation;
            }

            /// <summary>
            /// Returns true when the continuation finished inline and false when the machine must
            /// suspend until the awaiter completes.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                var sm1 = sm.Data;
                // Cancellation is checked before awaiting, so a cancelled request throws here
                // instead of waiting.
                sm1.CancellationToken.ThrowIfCancellationRequested();
                // The awaiter is copied into a ref cell so the resumption built next and the
                // stored resumption data refer to the same cell.
                Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>> a = new Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<Microsoft.FSharp.Collections.FSharpList<Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.ResolvedInsight>>>(awaiter);
                Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> b = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>>(new InsightMcpData.ResolvedInsightsAwaitContinuation<Item>(continuation, a).Invoke);
                // Fast path: an already completed awaiter continues synchronously, with no
                // suspension and no scheduling.
                if (a.contents.IsCompleted)
                {
                    return b.Invoke(ref sm);
                }
                // Otherwise the awaiter is stored as the completion source and b as the code to
                // run on resume. Both must be set before returning false, because the machine uses
                // them to schedule the continuation.
                sm.ResumptionDynamicInfo.ResumptionData = (System.Runtime.CompilerServices.ICriticalNotifyCompletion)a.contents;
                sm.ResumptionDynamicInfo.ResumptionFunc = b;
                // False signals suspension to the machine's driver.
                return false;
            }
        }

        /// <summary>
        /// Resumption step run once the graph insights array is available, mirroring
        /// ResolvedInsightsAwaitContinuation for a different result type.
        /// </summary>
        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed class InsightsAwaitContinuation<Item>
        {
            /// <summary>
            /// Next step, which receives the raw insights array.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation;

            /// <summary>
            /// Ref cell shared with InsightSequenceBinder, holding the awaiter that binder
            /// obtained.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> awaiter;

            public InsightsAwaitContinuation(Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation, Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> awaiter)
            {
                this.continuation = continuation;
                this.awaiter = awaiter;
            }

            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                // GetResult yields the array, or rethrows the awaited task's fault or
                // cancellation.
                System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight> a = awaiter.contents.GetResult();
                return continuation.Invoke(a).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Await step that starts the insight fetch itself: it obtains an awaiter from a function
        /// of the cancellation token, then suspends or continues like InsightAwaitBinder.
        /// </summary>
        [System.Serializable()]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
        internal sealed class InsightSequenceBinder<Item>
        {
            /// <summary>
            /// Called with the machine's cancellation token to begin the work and return its
            /// awaiter. It is called once per Invoke.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> getAwaiter;

            /// <summary>
            /// Step that runs once the insights array is available.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation;

            public InsightSequenceBinder(Microsoft.FSharp.Core.FSharpFunc<System.Threading.CancellationToken, System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> getAwaiter, Microsoft.FSharp.Core.FSharpFunc<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>> continuation)
            {
                this.getAwaiter = getAwaiter;
                this.continuation = continuation;
            }

            /// <summary>
            /// Returns true when the rest of the chain finished inline and false when the machine
            /// suspends on the fetch.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> sm)
            {
                var sm1 = sm.Data;
                // A token that is already cancelled throws before getAwaiter is called, so no
                // fetch is started.
                sm1.CancellationToken.ThrowIfCancellationRequested();
                // The token comes from the machine's Data, so the fetch is cancelled by the same
                // token the whole chain checks.
                Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>> a = new Microsoft.FSharp.Core.FSharpRef<System.Runtime.CompilerServices.TaskAwaiter<System.Collections.Immutable.ImmutableArray<Vallavan.Graph.Insight>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
                Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>> b = new Microsoft.FSharp.Core.CompilerServices.ResumptionFunc<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<InsightResultSet<Item>>>>>(new InsightMcpData.InsightsAwaitContinuation<Item>(continuation, a).Invoke);
                // A fetch that completes synchronously continues inline, without suspending.
                if (a.contents.IsCompleted)
                {
                    return b.Invoke(ref sm);
                }
                else
                {
                    // Otherwise the awaiter and the resumption b are recorded for the machine to
                    // resume when the fetch completes.
                    sm.ResumptionDynamicInfo.ResumptionData = (System.Runtime.CompilerServices.ICriticalNotifyCompletion)a.contents;
                    sm.ResumptionDynamicInfo.ResumptionFunc = b;
                    return false;
                }
            }
        }
    }
}
