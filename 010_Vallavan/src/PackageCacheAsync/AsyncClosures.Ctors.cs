/*
 * Gives each async closure of the package cache module agent a constructor that stores the agent
 * and the values its step needs. Every closure captures the agent first. Others add the new and
 * old states, a failure, a reply, package options, a status, an FSharpAsync computation, or the
 * package accessor together with the channel agent. Parameters follow field order, so adding a
 * field means adding its parameter at the same position and updating every call site.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using App.PackageCacheMessages;
using Vallavan.Basis;
using Vallavan.Basis.Agent;
using Vallavan.FileSystem;
using Vallavan.Workspace;
using Serilog;
using System.Diagnostics;
using System.Threading.Tasks;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using IcedTasks;
using Microsoft.FSharp.Core.CompilerServices;
using Unit = Microsoft.FSharp.Core.Unit;
// Constructors of closures that are built with arguments but had none: each takes the
// closure's fields in the order they are declared.

namespace PackageCacheAsync
{
    internal static partial class AsyncClosures
    {
        internal sealed partial class ApplyStateWorkflow
        {
        /// <summary>
        /// Both states are captured together, new then old, in the same order as
        /// LogStateChangeWorkflow's parameters.
        /// </summary>
        internal ApplyStateWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentState newState, Vallavan.Workspace.PackageCacheModuleAgentState oldState)
        {
            // Every constructor here needs the this. prefix because each parameter has the same
            // name as the field it fills. @this is the verbatim form that lets the keyword serve
            // as a name.
            this.@this = @this;
            this.newState = newState;
            this.oldState = oldState;
        }
        }

        internal sealed partial class AwaitCancelWorkflow
        {
        /// <summary>
        /// AwaitCancelWorkflow, AwaitNotifyWorkflow and TryWithWorkflow capture the same pair: the
        /// agent and a unit computation.
        /// </summary>
        internal AwaitCancelWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class AwaitFailWorkflow
        {
        /// <summary>
        /// The failure comes before the computation, and FailCompletionWorkflow likewise keeps the
        /// failure right after the agent.
        /// </summary>
        internal AwaitFailWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentFailure err, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.err = err;
            this.computation = computation;
        }
        }

        internal sealed partial class AwaitNotifyWorkflow
        {
        internal AwaitNotifyWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class BindCommitResult
        {
        /// <summary>
        /// This is the only closure in this file whose computation yields a bool rather than unit.
        /// Otherwise it shares the agent, accessor and channel trio of CommitResultHandler and
        /// DelayedPackageStep.
        /// </summary>
        internal BindCommitResult(PackageCacheModuleAgent @this, Vallavan.FileSystem.IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent, FSharpAsync<bool> computation)
        {
            this.@this = @this;
            this.packageAccessor = packageAccessor;
            this.agent = agent;
            this.computation = computation;
        }
        }

        internal sealed partial class CancelAndStopWorkState
        {
        /// <summary>
        /// One of four closures that hold a Reply&lt;Unit&gt;, along with InitialOptionsWorkflow,
        /// StartWorkflowActivity and StopAgentDelayed. Each stores the reply beside the agent and
        /// nothing else.
        /// </summary>
        internal CancelAndStopWorkState(PackageCacheModuleAgent @this, Reply<Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class CancelCompletionWorkflow
        {
        /// <summary>
        /// Captures only the agent, like CompleteAsyncScope, CompleteIfRunning, CompleteWorkflow
        /// and the other one-argument closures. Anything further it needs must reach it through the
        /// agent or through its invocation.
        /// </summary>
        internal CancelCompletionWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class CommitResultHandler
        {
        /// <summary>
        /// Arguments are stored without null checks, here and in every constructor of this file.
        /// </summary>
        internal CommitResultHandler(PackageCacheModuleAgent @this, IFileAccessor packageAccessor, Vallavan.Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent)
        {
            this.@this = @this;
            this.packageAccessor = packageAccessor;
            this.agent = agent;
        }
        }

        internal sealed partial class CompleteAsyncScope
        {
        internal CompleteAsyncScope(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class CompleteIfRunning
        {
        internal CompleteIfRunning(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class CompleteWorkflow
        {
        internal CompleteWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class DelayedPackageStep
        {
        internal DelayedPackageStep(PackageCacheModuleAgent @this, global::Vallavan.FileSystem.IFileAccessor packageAccessor, global::Vallavan.Basis.Agent.ChannelAgent<PackageCacheModuleAgentMessage> agent)
        {
            this.@this = @this;
            this.packageAccessor = packageAccessor;
            this.agent = agent;
        }
        }

        internal sealed partial class FailCompletionWorkflow
        {
        internal FailCompletionWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentFailure err)
        {
            this.@this = @this;
            this.err = err;
        }
        }

        internal sealed partial class HandleMessageWorkflow
        {
        /// <summary>
        /// Each instance holds exactly one message, fixed at construction.
        /// </summary>
        internal HandleMessageWorkflow(PackageCacheModuleAgent @this, PackageCacheModuleAgentMessage msg)
        {
            this.@this = @this;
            this.msg = msg;
        }
        }

        internal sealed partial class InitialOptionsWorkflow
        {
        /// <summary>
        /// Holds the same agent and reply pair as CancelAndStopWorkState; only the closure type
        /// tells the two apart.
        /// </summary>
        internal InitialOptionsWorkflow(PackageCacheModuleAgent @this, Reply<Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class LogStateChangeWorkflow
        {
        internal LogStateChangeWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentState newState, Vallavan.Workspace.PackageCacheModuleAgentState oldState)
        {
            this.@this = @this;
            this.newState = newState;
            this.oldState = oldState;
        }
        }

        internal sealed partial class LogTransitionErrorHandler
        {
        internal LogTransitionErrorHandler(Vallavan.Workspace.PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class NotifyStateChangedWorkflow
        {
        internal NotifyStateChangedWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentState newState)
        {
            this.@this = @this;
            this.newState = newState;
        }
        }

        internal sealed partial class OpenPackageResultHandler
        {
        /// <summary>
        /// Adds a PackageSignature to the accessor and channel trio. It is the only closure in this
        /// file that holds one.
        /// </summary>
        internal OpenPackageResultHandler(PackageCacheModuleAgent @this, IFileAccessor packageAccessor, ChannelAgent<PackageCacheModuleAgentMessage> agent, PackageSignature signature)
        {
            this.@this = @this;
            this.packageAccessor = packageAccessor;
            this.agent = agent;
            this.signature = signature;
        }
        }

        internal sealed partial class PackageFailureHandler
        {
        /// <summary>
        /// PackageFailureHandler and LogTransitionErrorHandler hold just the agent. Unlike
        /// FailCompletionWorkflow, they capture no failure value at construction.
        /// </summary>
        internal PackageFailureHandler(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class PackageProcessingWorkflow
        {
        /// <summary>
        /// Holds the InitialPackageOptions and a computation. StartPackageProcessing holds the same
        /// options without a computation.
        /// </summary>
        internal PackageProcessingWorkflow(PackageCacheModuleAgent @this, InitialPackageOptions opt, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.opt = opt;
            this.computation = computation;
        }
        }

        internal sealed partial class PackageProgressAsyncStep
        {
        /// <summary>
        /// Takes a PackageProcessingStatus, which is a different type from the
        /// PackageCacheProcessingStatus held by the progress closures of the companion file.
        /// </summary>
        internal PackageProgressAsyncStep(PackageCacheModuleAgent @this, PackageProcessingStatus status)
        {
            this.@this = @this;
            this.status = status;
        }
        }

        internal sealed partial class ProcessDirectoryStep
        {
        internal ProcessDirectoryStep(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class StartAsyncScope
        {
        /// <summary>
        /// StartAsyncScope and StartIfInitial, like their Complete counterparts, carry only the
        /// agent.
        /// </summary>
        internal StartAsyncScope(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class StartIfInitial
        {
        internal StartIfInitial(PackageCacheModuleAgent @this)
        {
            this.@this = @this;
        }
        }

        internal sealed partial class StartPackageProcessing
        {
        internal StartPackageProcessing(PackageCacheModuleAgent @this, InitialPackageOptions opt)
        {
            this.@this = @this;
            this.opt = opt;
        }
        }

        internal sealed partial class StartWorkflowActivity
        {
        internal StartWorkflowActivity(PackageCacheModuleAgent @this, Reply<Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class StateUpdateWorkflow
        {
        /// <summary>
        /// Holds only the new state, as NotifyStateChangedWorkflow does. Across these files, only
        /// ApplyStateWorkflow and LogStateChangeWorkflow keep the old state.
        /// </summary>
        internal StateUpdateWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, Vallavan.Workspace.PackageCacheModuleAgentState newState)
        {
            this.@this = @this;
            this.newState = newState;
        }
        }

        internal sealed partial class StopAgentDelayed
        {
        /// <summary>
        /// Holds the reply like the other reply closures, with the agent first as everywhere in
        /// this file.
        /// </summary>
        internal StopAgentDelayed(PackageCacheModuleAgent @this, Reply<Unit> reply)
        {
            this.@this = @this;
            this.reply = reply;
        }
        }

        internal sealed partial class TryPackageStep
        {
        /// <summary>
        /// Captures the agent and a unit computation, the same pair that TryWithWorkflow and the
        /// await closures take.
        /// </summary>
        internal TryPackageStep(PackageCacheModuleAgent @this, FSharpAsync<Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

        internal sealed partial class TryWithWorkflow
        {
        internal TryWithWorkflow(Vallavan.Workspace.PackageCacheModuleAgent @this, global::Microsoft.FSharp.Control.FSharpAsync<global::Microsoft.FSharp.Core.Unit> computation)
        {
            this.@this = @this;
            this.computation = computation;
        }
        }

    }
}
