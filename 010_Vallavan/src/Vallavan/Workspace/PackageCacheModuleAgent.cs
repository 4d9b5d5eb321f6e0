/*
 * Runs one package module as a channel agent whose messages, errors, shutdown and disposal are
 * handled through the agent protocol members. Each handler returns a delayed F# async built from a
 * closure over this agent, so no work starts until the returned workflow is run. A work-state tag
 * decides which messages are accepted, and progress is extraction progress plus any
 * symbol-partition progress. The on-disk extraction pin lives in pinState and is released through
 * setPinState; callers await the resulting PackageCommit through Completion.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using PackageCacheAsync;

using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    /// <summary>
    /// An agent that extracts a single cached package module and publishes its commit.
    /// </summary>
    public sealed partial class PackageCacheModuleAgent : ChannelAgent<PackageCacheModuleAgentMessage>, IPackageCacheModuleAgent, IProcessAgent<PackageCommit>, IAgentProtocol<PackageCacheModuleAgentMessage>
    {
        /// <summary>
        /// The tag value 2 has no constant, so a state with that tag takes the last branch of
        /// canProcess: Start and _ProcessDirectory are refused and every other message is accepted.
        /// </summary>
        private const int InitialStateTag = 0;
        private const int StartedStateTag = 1;
        private const int CompletedStateTag = 3;
        private const int FailedStateTag = 4;

        internal InitialPackageCacheModuleState options;
        /// <summary>
        /// Static, so one trace is shared by all agent instances.
        /// </summary>
        internal static Trace<PackageCacheModuleAgent> trace;
        internal string agentDescriptor;
        internal CancellationTokenSource packageCancellationTokenSource;
        internal SafeTaskCompletionSource<PackageCommit> completion;
        internal EventAgent<PackageCacheModuleAgentState> onWorkStateChanged;
        internal PackageCacheModuleAgentState state;
        internal ProgressIndex packageExtractionProgress;
        /// <summary>
        /// While this is ValueNone, Progress reports extraction progress alone.
        /// </summary>
        internal FSharpValueOption<ProgressIndex> symbolPartitionProgress;
        internal FSharpOption<PackageCommit> commit;
        internal ExtractionPinState pinState;

        /// <summary>
        /// Create a new agent for the given initial state.
        /// </summary>
        public static IPackageCacheModuleAgent New(InitialPackageCacheModuleState options)
        {
            return new PackageCacheModuleAgent(options);
        }

        FSharpAsync<Unit> IAgentProtocol<PackageCacheModuleAgentMessage>.OnMessageAsync(PackageCacheModuleAgentMessage msg)
        {
            // Delay defers creating the handler workflow until the agent runs it, so each message
            // gets a fresh closure holding this agent and that message.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.HandleMessageWorkflow(this, msg));
        }

        FSharpAsync<ErrorDirective> IAgentProtocol<PackageCacheModuleAgentMessage>.OnErrorAsync(PackageCacheModuleAgentMessage msg, Exception ex)
        {
            // Every failed message, whatever the exception, gets the directive produced by the
            // same shared FailDirectiveInstance workflow.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ErrorDirective>(AsyncClosures.FailDirectiveAsync.FailDirectiveInstance);
        }

        FSharpAsync<Unit> IAgentProtocol<PackageCacheModuleAgentMessage>.OnShutdownAsync()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(AsyncClosures.EmptyWorkflow.Instance);
        }

        ValueTask IAgentProtocol<PackageCacheModuleAgentMessage>.OnDisposeAsync()
        {
            // The state machine is a struct driven by hand: it gets the agent and a new builder,
            // and Start runs it synchronously up to its first await. The returned ValueTask
            // completes when the machine finishes.
            AsyncClosures.ResumableStateMachine stateMachine = default(AsyncClosures.ResumableStateMachine);
            stateMachine.@this = this;
            stateMachine.Data.MethodBuilder = AsyncValueTaskMethodBuilder.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            return stateMachine.Data.MethodBuilder.Task;
        }

        string IProcessAgent<PackageCommit>.Descriptor => agentDescriptor;

        Task<PackageCommit> IProcessAgent<PackageCommit>.Completion => completion.Task;

        ProgressIndex IProcessAgent<PackageCommit>.Progress
        {
            get
            {
                FSharpValueOption<ProgressIndex> partitionProgress = symbolPartitionProgress;
                if (partitionProgress.IsSome)
                {
                    // For example, if extraction has reached its index and partitioning reports
                    // its own, the two are combined with Add into one overall index.
                    return packageExtractionProgress.Add(partitionProgress.Item);
                }

                return packageExtractionProgress;
            }
        }

        FSharpAsync<Unit> IProcessAgent<PackageCommit>.StartAsync()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.StartAsyncScope(this));
        }

        FSharpAsync<Unit> IProcessAgent<PackageCommit>.CompleteAsync()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.CompleteAsyncScope(this));
        }

        FSharpOption<PackageCommit> IPackageCacheModuleAgent.Commit => commit;

        FileName IPackageCacheModuleAgent.FileName => options.FileName;

        FilePath IPackageCacheModuleAgent.LocalPath => options.LocalPath;

        IFileProvider IPackageCacheModuleAgent.FileProvider => options.FileProvider;

        Module IPackageCacheModuleAgent.Module => options.Module;

        IEventAgent<PackageCacheModuleAgentState> IPackageCacheModuleAgent.WorkStateChanged => onWorkStateChanged;

        PackageCacheModuleAgentState IPackageCacheModuleAgent.WorkState => state;

        ProgressIndex IPackageCacheModuleAgent.PackageExtractionProgress => packageExtractionProgress;

        FSharpValueOption<ProgressIndex> IPackageCacheModuleAgent.SymbolPartitionProgress => symbolPartitionProgress;

        /// <summary>
        /// Replace the pin state, releasing a held on-disk pin first.
        /// </summary>
        internal void setPinState(ExtractionPinState next)
        {
            // Only a Held pin owns a handle that needs disposing; any other state is simply
            // replaced.
            if (pinState is ExtractionPinState.Held held)
            {
                try
                {
                    held.Item.Dispose();
                }
                catch (Exception ex)
                {
                    // A failed release is logged as a warning and swallowed, so the new state is
                    // still stored.
                    options.Logger.Warning<string, string>(ex, "{agent:l} failed to release on-disk pin for {leaf}.", agentDescriptor, options.LocalPath.LastName.ToString());
                }

                // The release metric is recorded even when Dispose threw.
                WorkspaceMetrics.PackageCache.RecordPinReleased("on_disk");
            }

            // Assigned only after any held pin is released, so the old handle is never dropped
            // while still open.
            pinState = next;
        }

        internal void releaseExtractionPin()
        {
            setPinState(ExtractionPinState.Released);
        }

        /// <summary>
        /// Decide whether the message can be handled in the current work state.
        /// </summary>
        internal bool canProcess(PackageCacheModuleAgentMessage msg)
        {
            int stateTag = state.Tag;

            if (msg is PackageCacheModuleAgentMessage.Start)
            {
                // Start is accepted only once, from the initial state.
                return stateTag == InitialStateTag;
            }

            if (msg is PackageCacheModuleAgentMessage._ProcessDirectory)
            {
                // Directory processing may be queued either before or after Start, but not after
                // that.
                return stateTag == InitialStateTag || stateTag == StartedStateTag;
            }

            // All remaining messages are refused once the agent has completed or failed.
            return stateTag != CompletedStateTag && stateTag != FailedStateTag;
        }

        internal FSharpAsync<Unit> updateWorkStateAsync(PackageCacheModuleAgentState newState)
        {
            // The state change and its notification run only when the returned workflow executes,
            // not when this method is called.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.StateUpdateWorkflow(this, newState));
        }

        internal FSharpAsync<Unit> handlePackageProgressAsync(PackageCacheProcessingStatus status)
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.ProgressUpdateClosure(this, status));
        }

        internal FSharpAsync<Unit> processDirectoryAsync()
        {
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.DirectoryProcessingStart(this));
        }

        internal FSharpAsync<Unit> processPackageAsync(IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent)
        {
            // The accessor and the agent are captured in the closure, so the package is read only
            // when the workflow runs.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncClosures.PackageCommitLoadClosure(this, packageAccessor, agent));
        }
    }
}
