/*
 * Builds the asynchronous pipeline that loads the workspace symbol index, written as a chain of F#
 * async continuation objects in which each step closes over its inputs and builds the next.
 * Control runs in a fixed order: an initial unit computation, then expiry of the shared package
 * cache, then creation of the workspace startup context with transitive package resolution, then
 * starting it, and last a console progress display that waits for the context to complete. Every
 * step copies the shared settings (strict flag, progress callback, cache handle) into the next,
 * and each step begins only after the one before it finishes. The final index task goes to
 * SymbolIndexLoader inside a try/with whose handler rethrows, so a failure reaches the caller with
 * its original stack trace.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;
using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using ResetRef = Vallavan.Basis.ResetRef<Vallavan.Index.Symbol.WorkspaceSymbolIndex>;

namespace Vallavan.PrismCmd
{
    public static partial class Report
    {
        internal sealed partial class CacheExpiryStep : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>>
        {
            /// <summary>
            /// Runs once the initial unit computation has finished. It only builds the expiry
            /// computation here, and BindExpiryStep binds it, so startup creation waits until
            /// expiry has finished.
            /// </summary>
            public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unit)
            {
                // Expiry uses the same cache agent that the startup context gets later, so the
                // startup sees the cache after expiry.
                FSharpAsync<int> expiry = PackageCacheExpiry.expireAsync(cacheHandle.Agent, logger);
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new BindExpiryStep(sourceRef, logger, isStrict, onProgress, cacheHandle, expiry));
            }
        }

        /// <summary>
        /// Continuation that receives the expiry result and builds the workspace startup
        /// computation.
        /// </summary>
        internal sealed class CreateStartupStep : FSharpFunc<int, FSharpAsync<LoadedSymbolIndex>>
        {
            public WorkspaceSourceRef sourceRef;
            public ILogger logger;
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;

            internal CreateStartupStep(WorkspaceSourceRef sourceRef, ILogger logger, bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
            }

            public override FSharpAsync<LoadedSymbolIndex> Invoke(int expiredCount)
            {
                // Passes the cache agent and logger, asks for transitive package resolution, and
                // passes null, which F# reads as None, for every other optional setting. The
                // source ref is used only here.
                FSharpAsync<WorkspaceStartupContext> startup = WorkspaceStartup.CreateAdaptiveAsync(
                    sourceRef,
                    cacheHandle.Agent,
                    logger,
                    null,
                    null,
                    null,
                    FSharpOption<PackageResolutionDepth>.Some(PackageResolutionDepth.Transitive),
                    null,
                    null,
                    null);
                // From this step on, the source ref and logger are no longer carried forward.
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new BindStartupStep(isStrict, onProgress, cacheHandle, startup));
            }
        }

        /// <summary>
        /// Continuation that receives the created startup context and starts it.
        /// </summary>
        internal sealed class StartStartupStep : FSharpFunc<WorkspaceStartupContext, FSharpAsync<LoadedSymbolIndex>>
        {
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;

            internal StartStartupStep(bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle)
            {
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
            }

            public override FSharpAsync<LoadedSymbolIndex> Invoke(WorkspaceStartupContext workspaceStartupAgent)
            {
                // The same context object is passed on, because ProgressRunner later reads its
                // Fraction and Completion.
                FSharpAsync<Unit> start = workspaceStartupAgent.StartAsync();
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new BindStartStep(isStrict, onProgress, cacheHandle, workspaceStartupAgent, start));
            }
        }

        /// <summary>
        /// Exception handler for the try/with around the progress and loading stage.
        /// </summary>
        internal sealed class RethrowHandler : FSharpFunc<Exception, FSharpOption<FSharpAsync<LoadedSymbolIndex>>>
        {
            internal static readonly RethrowHandler Instance = new RethrowHandler();

            internal RethrowHandler()
            {
            }

            public override FSharpOption<FSharpAsync<LoadedSymbolIndex>> Invoke(Exception ex)
            {
                // Capture(...).Throw() rethrows the exception without resetting its stack trace,
                // so the handler never returns an option.
                ExceptionDispatchInfo.Capture(ex).Throw();
                // Gives the method a path that ends in a throw, since Throw() is not known to the
                // method's return checking.
                throw new Exception("Unreachable code detected.");
            }
        }

        /// <summary>
        /// Wraps a computation so that exceptions from it pass through RethrowHandler.
        /// </summary>
        internal sealed class TryWithStep : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn>
        {
            public FSharpAsync<LoadedSymbolIndex> computation;

            internal TryWithStep(FSharpAsync<LoadedSymbolIndex> computation)
            {
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt)
            {
                // Any exception thrown while running the computation goes to RethrowHandler, which
                // rethrows it.
                return AsyncPrimitives.TryWith<LoadedSymbolIndex>(ctxt, computation, RethrowHandler.Instance);
            }
        }

        /// <summary>
        /// Runs after StartAsync has finished. It defers building the progress display until the
        /// async runs, so the display is not created when this step is made.
        /// </summary>
        internal sealed class DelayedProgressStep : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>>
        {
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public WorkspaceStartupContext workspaceStartupAgent;

            internal DelayedProgressStep(bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, WorkspaceStartupContext workspaceStartupAgent)
            {
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.workspaceStartupAgent = workspaceStartupAgent;
            }

            public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unit)
            {
                // Delay makes sure ProgressDisplayStep.Invoke runs only when the async starts, and
                // inside the try/with, so errors it throws while setting up the console are caught
                // there too.
                FSharpAsync<LoadedSymbolIndex> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<LoadedSymbolIndex>(
                    new ProgressDisplayStep(isStrict, onProgress, cacheHandle, workspaceStartupAgent));
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new TryWithStep(delayed));
            }
        }

        /// <summary>
        /// Binds the startup context's start computation, then moves on to the delayed progress
        /// stage.
        /// </summary>
        internal sealed class BindStartStep : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn>
        {
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public WorkspaceStartupContext workspaceStartupAgent;
            public FSharpAsync<Unit> computation;

            internal BindStartStep(bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, WorkspaceStartupContext workspaceStartupAgent, FSharpAsync<Unit> computation)
            {
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.workspaceStartupAgent = workspaceStartupAgent;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<LoadedSymbolIndex, Unit>(ctxt, computation, new DelayedProgressStep(isStrict, onProgress, cacheHandle, workspaceStartupAgent));
            }
        }

        /// <summary>
        /// Binds the startup creation computation and hands the context it produces to
        /// StartStartupStep.
        /// </summary>
        internal sealed class BindStartupStep : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn>
        {
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public FSharpAsync<WorkspaceStartupContext> computation;

            internal BindStartupStep(bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, FSharpAsync<WorkspaceStartupContext> computation)
            {
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<LoadedSymbolIndex, WorkspaceStartupContext>(ctxt, computation, new StartStartupStep(isStrict, onProgress, cacheHandle));
            }
        }

        /// <summary>
        /// Binds the cache expiry computation, so CreateStartupStep receives the expiry count only
        /// after expiry has finished.
        /// </summary>
        internal sealed class BindExpiryStep : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn>
        {
            public WorkspaceSourceRef sourceRef;
            public ILogger logger;
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public FSharpAsync<int> computation;

            internal BindExpiryStep(WorkspaceSourceRef sourceRef, ILogger logger, bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, FSharpAsync<int> computation)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<LoadedSymbolIndex, int>(ctxt, computation, new CreateStartupStep(sourceRef, logger, isStrict, onProgress, cacheHandle));
            }
        }

        /// <summary>
        /// Entry activation of the chain. It binds the unit computation it is given, and only after
        /// that does it begin cache expiry.
        /// </summary>
        internal sealed class LoadSymbolIndexActivation : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn>
        {
            public WorkspaceSourceRef sourceRef;
            public ILogger logger;
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public FSharpAsync<Unit> computation;

            internal LoadSymbolIndexActivation(WorkspaceSourceRef sourceRef, ILogger logger, bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, FSharpAsync<Unit> computation)
            {
                this.sourceRef = sourceRef;
                this.logger = logger;
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.computation = computation;
            }

            public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt)
            {
                return AsyncPrimitives.Bind<LoadedSymbolIndex, Unit>(ctxt, computation, new CacheExpiryStep(sourceRef, logger, isStrict, onProgress, cacheHandle));
            }
        }

        /// <summary>
        /// Shows a console progress bar while the startup context completes, then passes the
        /// resulting index task to SymbolIndexLoader.
        /// </summary>
        internal sealed class ProgressDisplayStep : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>>
        {
            public bool isStrict;
            public FSharpFunc<double, Unit> onProgress;
            public SharedPackageCacheHandle cacheHandle;
            public WorkspaceStartupContext workspaceStartupAgent;

            internal ProgressDisplayStep(bool isStrict, FSharpFunc<double, Unit> onProgress, SharedPackageCacheHandle cacheHandle, WorkspaceStartupContext workspaceStartupAgent)
            {
                this.isStrict = isStrict;
                this.onProgress = onProgress;
                this.cacheHandle = cacheHandle;
                this.workspaceStartupAgent = workspaceStartupAgent;
            }

            public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unitVar)
            {
                // Builds a Spectre.Console progress display with the columns from ProgressColumns,
                // materialized into an array.
                var progress = AnsiConsole
                    .Progress()
                    .Columns(System.Linq.Enumerable.ToArray(ProgressColumns()));
                // StartAsync runs ProgressRunner inside the live display and returns a Task.
                // AwaitTask turns that task into an F# async.
                FSharpAsync<ResetRef> indexAsync = FSharpAsync.AwaitTask<ResetRef>(
                    progress.StartAsync<ResetRef>(new ProgressRunner(onProgress, workspaceStartupAgent).Invoke));
                return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new SymbolIndexLoader(isStrict, cacheHandle, indexAsync));
            }
        }

        /// <summary>
        /// Mirrors the startup context's progress into both the console bar and the onProgress
        /// callback, then returns the context's completion result.
        /// </summary>
        internal sealed class ProgressRunner
        {
            public FSharpFunc<double, Unit> onProgress;
            public WorkspaceStartupContext workspaceStartupAgent;

            public ProgressRunner(FSharpFunc<double, Unit> onProgress, WorkspaceStartupContext workspaceStartupAgent)
            {
                this.onProgress = onProgress;
                this.workspaceStartupAgent = workspaceStartupAgent;
            }

            /// <summary>
            /// Called by the progress display with its context. It chooses where RunAsync's awaits
            /// will resume.
            /// </summary>
            internal Task<ResetRef> Invoke(ProgressContext ctx)
            {
                // With no synchronization context and the default scheduler, await continuations
                // already run on the thread pool, so RunAsync can run directly.
                if (SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
                {
                    return RunAsync(ctx);
                }

                // Otherwise RunAsync moves to the thread pool, so that its awaits do not post back
                // to the captured context or scheduler.
                return Task.Run(() => RunAsync(ctx));
            }

            async Task<ResetRef> RunAsync(ProgressContext ctx)
            {
                // Adds one auto-started bar whose maximum is first set to 100.
                var indexTask = ctx.AddTask("Indexing workspace", true, 100d);
                // Setting the maximum to 1 lets the raw Fraction be used as the value. For
                // example, a Fraction of 0.42 shows as 42 percent.
                indexTask.MaxValue = 1d;
                // Polls the context instead of waiting on Completion, so the bar keeps updating
                // until the task ends, whether it succeeds or fails.
                while (!workspaceStartupAgent.Completion.IsCompleted)
                {
                    var v = workspaceStartupAgent.Fraction;
                    indexTask.Value = v;
                    // The callback gets the same value as the bar on every poll, so it can receive
                    // repeated values.
                    onProgress.Invoke(v);
                    // Samples progress about ten times a second. Each pass yields the thread, so
                    // polling does not spin.
                    await Task.Delay(100);
                }

                // Fills the bar after completion, because the last sampled Fraction can be below
                // 1.
                indexTask.Value = 1d;
                // Awaits the already finished Completion task, so a faulted or cancelled startup
                // rethrows here and its result becomes the display's result. The null argument
                // leaves the cancellation token unset.
                return await FSharpAsync.StartImmediateAsTask(FSharpAsync.AwaitTask(workspaceStartupAgent.Completion), null);
            }
        }
    }
}
