/*
 * Starts a workspace load in the background and reports its outcome through the shared startup
 * context. StartupRunner sets the presentation to the discovery stage and builds discovery and
 * load options whose callbacks record discovery and scan results on the context. It then launches
 * a workflow on the context's cancellation token without waiting for it. That workflow registers a
 * cancel callback for the length of the load, runs the loader inside an exception handler, and
 * settles the context's completion as a result, a cancellation or an error. CancelStartup cancels
 * the load, and DisposeStartupAsync releases the context's token source and event sources.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Vallavan.Basis;
using Vallavan.Workspace;
using Vallavan.Index.Symbol;

namespace App.NameResolution
{
    internal static partial class StartupClosures
    {
        /// <summary>
        /// Entry point of the startup sequence, as a unit-to-async function that prepares the
        /// options and starts the load.
        /// </summary>
        [Serializable]
        internal sealed class StartupRunner : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            /// <summary>
            /// Shared startup state; every function object in this class reads or writes the same
            /// context instance it is given.
            /// </summary>
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal StartupRunner(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // Shows the discovery stage at zero progress before anything is loaded, storing
                // the result of Apply back into the context.
                Context.presentation = Context.presentation.Apply(new LoadProgress(LoadStage.Discovering, 0.0, null));
                // Discovery options are drawn from Context.options fields; the source reference is
                // wrapped in Some, and one slot is passed as null.
                WorkspaceDiscoveryOptions options = new WorkspaceDiscoveryOptions(FSharpOption<WorkspaceSourceRef>.Some(Context.options.bky), Context.options.bkx, Context.options.bld, Context.options.bkz, Context.options.bla, Context.options.blb, Context.options.blj, null, Context.options.ble);
                // The load options carry the discovery options plus two callbacks:
                // DiscoveryResultHandler, called with a discovery result, and ScanResultHandler,
                // called with the workspace and a scan result. Both write into this same Context.
                WorkspaceLoadOptions loadOptions = new WorkspaceLoadOptions(options, Context.options.bld, Context.options.bli, Context.pinScope, Context.options.blf, Context.options.blg, Context.options.blc, Context.options.blj, FSharpOption<FSharpFunc<DiscoveryResult, Unit>>.Some(new StartupClosures.DiscoveryResultHandler(Context)), FSharpOption<FSharpFunc<IWorkspace, FSharpFunc<ScanResult, Unit>>>.Some(new StartupClosures.ScanResultHandler(Context)));
                // The same token goes both to the workflow, which passes it on to the loader, and
                // to FSharpAsync.Start, so cancelling Context.cts reaches the load and the
                // OnCancel registration.
                CancellationToken ct = Context.cts.Token;
                // Start runs the workflow without waiting for it; its outcome reaches callers only
                // through Context.completion, not through the value returned here.
                FSharpAsync.Start(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartupClosures.LoadWorkflow(Context, loadOptions, ct)), FSharpOption<CancellationToken>.Some(ct));
                // Returns an empty computation at once, so awaiting this runner ends when the load
                // has been started, not when it finishes.
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Discovery callback given to the loader; stores a snapshot of the result on the context,
        /// then raises the discovery events.
        /// </summary>
        [Serializable]
        internal sealed class DiscoveryResultHandler : FSharpFunc<DiscoveryResult, Unit>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal DiscoveryResultHandler(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override Unit Invoke(DiscoveryResult discovery)
            {
                // The snapshot is stored before the events fire, so the context already holds it
                // while they are raised.
                Context.discoveryRef = new WorkspaceIndexBuilder.DiscoverySnapshot(discovery);
                Context.fireDiscoveryEvents(discovery);
                // null is the F# unit value returned by these callbacks.
                return null;
            }
        }

        /// <summary>
        /// Two-argument callback matching the curried workspace-then-scan slot of the load options;
        /// records the workspace, then raises module events for the scan.
        /// </summary>
        [Serializable]
        internal sealed class ScanResultHandler : OptimizedClosures.FSharpFunc<IWorkspace, ScanResult, Unit>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal ScanResultHandler(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override Unit Invoke(IWorkspace workspace, ScanResult scan)
            {
                Context.workspaceRef = workspace;
                Context.fireModuleEvents(scan);
                return null;
            }
        }

        /// <summary>
        /// Body of the using block: runs the loader through LoadTryWith, so failures and
        /// cancellations from the load become completion states instead of escaping the workflow.
        /// </summary>
        [Serializable]
        internal sealed class LoadScopeClosure : FSharpFunc<IDisposable, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;
            public WorkspaceLoadOptions loadOptions;
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal LoadScopeClosure(WorkspaceStartupContext context, WorkspaceLoadOptions loadOptions, CancellationToken ct)
            {
                this.Context = context;
                this.loadOptions = loadOptions;
                this.ct = ct;
            }

            public override FSharpAsync<Unit> Invoke(IDisposable disposable)
            {
                // Delay keeps the loader from being called until the try-with actually runs this
                // computation.
                FSharpAsync<Unit> computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new StartupClosures.LoadWorkspaceAsync(Context, loadOptions, ct));
                return AsyncPrimitives.MakeAsync<Unit>(new StartupClosures.LoadTryWith(Context, computation));
            }
        }

        /// <summary>
        /// Receives the registration returned by OnCancel and scopes it with Using, so it is
        /// disposed when the guarded load body finishes.
        /// </summary>
        [Serializable]
        internal sealed class LoadWithDisposable : FSharpFunc<IDisposable, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;
            public WorkspaceLoadOptions loadOptions;
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal LoadWithDisposable(WorkspaceStartupContext context, WorkspaceLoadOptions loadOptions, CancellationToken ct)
            {
                this.Context = context;
                this.loadOptions = loadOptions;
                this.ct = ct;
            }

            public override FSharpAsync<Unit> Invoke(IDisposable disposable)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<IDisposable, Unit>(disposable, new StartupClosures.LoadScopeClosure(Context, loadOptions, ct));
            }
        }

        /// <summary>
        /// Binds the OnCancel registration to LoadWithDisposable, so the registration exists before
        /// the load body starts.
        /// </summary>
        [Serializable]
        internal sealed class DisposeAfterCancelBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceStartupContext Context;
            public WorkspaceLoadOptions loadOptions;
            public CancellationToken ct;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<IDisposable> computation;

            [DebuggerNonUserCode]
            internal DisposeAfterCancelBinder(WorkspaceStartupContext context, WorkspaceLoadOptions loadOptions, CancellationToken ct, FSharpAsync<IDisposable> computation)
            {
                this.Context = context;
                this.loadOptions = loadOptions;
                this.ct = ct;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, IDisposable>(ctxt, computation, new StartupClosures.LoadWithDisposable(Context, loadOptions, ct));
            }
        }

        /// <summary>
        /// Top of the background workflow: registers CancelCompletion with OnCancel, then passes
        /// the registration down the bind, using and try-with chain to the load.
        /// </summary>
        [Serializable]
        internal sealed class LoadWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;
            public WorkspaceLoadOptions loadOptions;
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal LoadWorkflow(WorkspaceStartupContext context, WorkspaceLoadOptions loadOptions, CancellationToken ct)
            {
                this.Context = context;
                this.loadOptions = loadOptions;
                this.ct = ct;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<IDisposable> computation = FSharpAsync.OnCancel(new StartupClosures.CancelCompletion(Context));
                return AsyncPrimitives.MakeAsync<Unit>(new StartupClosures.DisposeAfterCancelBinder(Context, loadOptions, ct, computation));
            }
        }

        /// <summary>
        /// Runs if the workflow is cancelled while the registration is active, and marks the
        /// completion as cancelled.
        /// </summary>
        [Serializable]
        internal sealed class CancelCompletion : FSharpFunc<Unit, Unit>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal CancelCompletion(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // The returned flag is ignored; LoadExceptionHandler can report the same
                // cancellation through its own TrySetCanceled call.
                bool flag = Context.completion.TrySetCanceled();
                return null;
            }
        }

        /// <summary>
        /// Maps an exception from the load to a completion state and always reports it as handled.
        /// </summary>
        [Serializable]
        internal sealed class LoadExceptionHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<Unit>>>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal LoadExceptionHandler(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override FSharpOption<FSharpAsync<Unit>> Invoke(Exception x)
            {
                // A direct cancellation becomes a cancelled completion rather than an error.
                if (x is OperationCanceledException)
                {
                    bool flag = Context.completion.TrySetCanceled();
                    // Returning Some marks the exception as handled, so the workflow ends normally
                    // after the state is recorded.
                    return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
                }
                else
                {
                    if (x is AggregateException)
                    {
                        // InnerException of an AggregateException is its first inner exception, so
                        // only that one decides between cancelled and faulted.
                        Exception inner = (x as AggregateException).InnerException;
                        if (inner is OperationCanceledException)
                        {
                            bool flag = Context.completion.TrySetCanceled();
                            return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
                        }
                        else
                        {
                            // The whole aggregate is stored, not its inner exception; for example,
                            // an aggregate wrapping an IOException faults the completion with the
                            // aggregate itself.
                            bool flag = Context.completion.TrySetException(x);
                            return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
                        }
                    }
                    else
                    {
                        bool flag = Context.completion.TrySetException(x);
                        return FSharpOption<FSharpAsync<Unit>>.Some(ExtraTopLevelOperators.DefaultAsyncBuilder.Zero());
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the load computation in an F# try-with whose handler is LoadExceptionHandler.
        /// </summary>
        [Serializable]
        internal sealed class LoadTryWith : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceStartupContext Context;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerNonUserCode]
            internal LoadTryWith(WorkspaceStartupContext context, FSharpAsync<Unit> computation)
            {
                this.Context = context;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.TryWith<Unit>(ctxt, computation, new StartupClosures.LoadExceptionHandler(Context));
            }
        }

        /// <summary>
        /// Success path of the load; receives the loader's result.
        /// </summary>
        [Serializable]
        internal sealed class LoadResultHandler : FSharpFunc<WorkspaceLoadResult, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal LoadResultHandler(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override FSharpAsync<Unit> Invoke(WorkspaceLoadResult result)
            {
                // The index from the load result is wrapped with ResetRef.Of and set as the
                // completion's result.
                bool flag = Context.completion.TrySetResult(ResetRef<WorkspaceSymbolIndex>.Of(result.IndexValue));
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Binds the loader's computation to LoadResultHandler, so the result is handled only after
        /// the load finishes.
        /// </summary>
        [Serializable]
        internal sealed class LoadResultBinder : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            public WorkspaceStartupContext Context;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<WorkspaceLoadResult> computation;

            [DebuggerNonUserCode]
            internal LoadResultBinder(WorkspaceStartupContext context, FSharpAsync<WorkspaceLoadResult> computation)
            {
                this.Context = context;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, WorkspaceLoadResult>(ctxt, computation, new StartupClosures.LoadResultHandler(Context));
            }
        }

        /// <summary>
        /// Calls the loader and continues with the result binder; this is the innermost step of the
        /// workflow.
        /// </summary>
        [Serializable]
        internal sealed class LoadWorkspaceAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;
            public WorkspaceLoadOptions loadOptions;
            public CancellationToken ct;

            [DebuggerNonUserCode]
            internal LoadWorkspaceAsync(WorkspaceStartupContext context, WorkspaceLoadOptions loadOptions, CancellationToken ct)
            {
                this.Context = context;
                this.loadOptions = loadOptions;
                this.ct = ct;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The loader gets the options carrying both callbacks, the context's progress
                // reporter and the token, so progress, discovery and scan notifications flow back
                // into Context while it runs.
                FSharpAsync<WorkspaceLoadResult> computation = WorkspaceLoader.loadAsync(loadOptions, Context.progressReporter, ct);
                return AsyncPrimitives.MakeAsync<Unit>(new StartupClosures.LoadResultBinder(Context, computation));
            }
        }

        /// <summary>
        /// Cancels a running startup by signalling the token that the load and its OnCancel
        /// registration use.
        /// </summary>
        [Serializable]
        internal sealed class CancelStartup : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public WorkspaceStartupContext Context;

            [DebuggerNonUserCode]
            internal CancelStartup(WorkspaceStartupContext context)
            {
                this.Context = context;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // After this, the load can end as cancelled through CancelCompletion or
                // LoadExceptionHandler, each of which sets the completion to cancelled.
                Context.cts.Cancel();
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// Releases the token source, then disposes the two event sources one after the other; each
        /// cast throws InvalidCastException if that source does not implement IAsyncDisposable.
        /// </summary>
        internal static async ValueTask DisposeStartupAsync(WorkspaceStartupContext context)
        {
            // Disposing the source does not cancel it; cancellation within this class comes from
            // CancelStartup.
            context.cts.Dispose();
            await ((IAsyncDisposable)context.onDiscovery).DisposeAsync();
            await ((IAsyncDisposable)context.onNewModule).DisposeAsync();
        }
    }
}
