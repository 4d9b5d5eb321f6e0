/*
 * Sets up a workspace startup context before loading begins: each piece of shared state starts
 * fresh, and a nested progress reporter folds every LoadProgress report into the context's
 * presentation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Vallavan.Basis;
using Vallavan.Workspace;

namespace Vallavan.Index.Symbol;

public sealed partial class WorkspaceStartupContext
{
    /// <summary>
    /// A context that has not started: initial presentation, fresh cancellation, no discovery or
    /// workspace yet. Progress reports move the presentation on as they arrive.
    /// </summary>
    internal WorkspaceStartupContext(WorkspaceStartupAgentOptions options)
    {
        this.options = options;
        completion = new SafeTaskCompletionSource<ResetRef<WorkspaceSymbolIndex>>();
        cts = new CancellationTokenSource();
        stage = WorkspaceStartupStage.Initial;
        onDiscovery = new EventAgent<WorkspaceDiscovery>(new EventAgentOptions("WorkspaceStartupContext.OnDiscovery", options.logger));
        onNewModule = new EventAgent<IWorkspaceModule>(new EventAgentOptions("WorkspaceStartupContext.OnNewModule", options.logger));
        // The package cache pin scope starts with no pins and a lock of its own, and logs through
        // the options' logger.
        pinScope = new PackageCachePinScope { logger = options.logger, pins = new List<IPackageCachePackageHandle>(), gate = new Lock() };
        presentation = WorkspaceLoadPresentation.Initial;
        progressReporter = new PresentationProgress(this);
    }

    private sealed class PresentationProgress(WorkspaceStartupContext context) : IProgress<LoadProgress>
    {
        /// <summary>
        /// Each report replaces the presentation with the result of applying it to the current one,
        /// so reports build on each other in arrival order.
        /// </summary>
        public void Report(LoadProgress value) => context.presentation = context.presentation.Apply(value);
    }
}
