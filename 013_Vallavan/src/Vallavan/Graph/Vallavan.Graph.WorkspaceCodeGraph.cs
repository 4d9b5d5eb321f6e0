/*
 * Holds the state of a two-stage dataflow pipeline that translates workspace objects into a code
 * graph. One stage handles syntax and one handles name resolution. Each stage pairs a
 * TransformBlock, which turns a QualifiedObjectReference into a loaded ModuleItem of AlObject,
 * with an ActionBlock that consumes those items. Each block also has a name string and a progress
 * counter, and failed items are recorded per stage in concurrent error maps keyed by int. Frozen
 * lookup tables map module Guids, ints and TypeIds to int positions. Translate forces a Lazy that
 * yields the final WorkspaceCodeGraphIndex task, so repeated calls return the same cached task.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

[global::System.Serializable]
[global::Vallavan.Workspace.Resource(global::Vallavan.Workspace.ResourceOptions.Atomic)]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.ObjectType)]
[global::Microsoft.FSharp.Core.Sealed]
public sealed partial class WorkspaceCodeGraphTranslator
{
    internal WorkspaceCodeGraphTranslatorOptions options;
    /// <summary>
    /// Static, so it is shared by every translator instance.
    /// </summary>
    internal static global::Vallavan.Basis.Trace<WorkspaceCodeGraphTranslator> trace;
    /// <summary>
    /// Read publicly through Phase. Nothing shown here updates it.
    /// </summary>
    internal WorkspaceCodeGraphTranslatorPhase phase;

    /// <summary>
    /// Frozen dictionaries are read-only once built, so parallel lookups need no locking.
    /// </summary>
    internal global::System.Collections.Frozen.FrozenDictionary<global::System.Guid, int> moduleIndex;
    internal global::System.Collections.Frozen.FrozenDictionary<int, int> objectIndex;
    internal global::System.Collections.Frozen.FrozenDictionary<global::Vallavan.Syntax.TypeId, int> typeIndex;
    /// <summary>
    /// A two-level lookup: an int key first, then a name string, giving an int.
    /// </summary>
    internal global::System.Collections.Frozen.FrozenDictionary<int, global::System.Collections.Frozen.FrozenDictionary<string, int>> dotNetIndex;

    /// <summary>
    /// An F# option, so None is represented as null. Check IsSome before using Value.
    /// </summary>
    internal global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Graph.DispatchIndex> dispatchIndex;
    internal global::System.Collections.Generic.IReadOnlyDictionary<global::Vallavan.Syntax.TypeId, global::System.Collections.Generic.IReadOnlyDictionary<string, int>> builtInFunctionIndex;
    /// <summary>
    /// A ConcurrentDictionary, so dataflow blocks running in parallel can add entries to it at
    /// once.
    /// </summary>
    internal global::System.Collections.Concurrent.ConcurrentDictionary<int, global::System.Collections.Generic.IReadOnlyDictionary<int, int>> declarationIndices;

    /// <summary>
    /// Holds one map per stage. Keys are unique, so each int key holds at most one exception per
    /// stage.
    /// </summary>
    internal global::System.Collections.Concurrent.ConcurrentDictionary<int, global::System.Exception> translateObjectSyntaxNodesErrors;
    internal global::System.Collections.Concurrent.ConcurrentDictionary<int, global::System.Exception> translateObjectNameResolutionErrors;

    /// <summary>
    /// One counter tracks items processed in the syntax stage; the other tracks how many syntax
    /// blocks have completed.
    /// </summary>
    internal global::Vallavan.Basis.ProgressCounter dataflowSyntaxProgressCounter;
    internal global::Vallavan.Basis.ProgressCounter dataflowSyntaxBlockCompletionCounter;

    internal string loadObjectForSyntaxGraphBlockName;
    /// <summary>
    /// Paired with the name field above so that completion handling can report which block
    /// finished.
    /// </summary>
    internal global::System.Threading.Tasks.Dataflow.TransformBlock<global::Vallavan.Workspace.QualifiedObjectReference, global::Vallavan.Workspace.ModuleItem<global::Vallavan.Syntax.AlObject>> loadObjectForSyntaxGraphBlock;

    internal string translateObjectSyntaxGraphBlockName;
    internal global::System.Threading.Tasks.Dataflow.ActionBlock<global::Vallavan.Workspace.ModuleItem<global::Vallavan.Syntax.AlObject>> translateObjectSyntaxGraphBlock;

    internal global::Vallavan.Basis.ProgressCounter dataflowNameResolutionProgressCounter;
    internal global::Vallavan.Basis.ProgressCounter dataflowNameResolutionBlockCompletionCounter;

    internal string loadObjectForNameResolutionGraphBlockName;
    internal global::System.Threading.Tasks.Dataflow.TransformBlock<global::Vallavan.Workspace.QualifiedObjectReference, global::Vallavan.Workspace.ModuleItem<global::Vallavan.Syntax.AlObject>> loadObjectForNameResolutionGraphBlock;

    internal string translateObjectNameResolutionGraphBlockName;
    internal global::System.Threading.Tasks.Dataflow.ActionBlock<global::Vallavan.Workspace.ModuleItem<global::Vallavan.Syntax.AlObject>> translateObjectNameResolutionGraphBlock;

    /// <summary>
    /// Lazy caches its first value, so every Translate call returns the same task, and Completion
    /// can detect whether the pipeline has started.
    /// </summary>
    internal global::System.Lazy<global::System.Threading.Tasks.Task<global::Vallavan.Graph.WorkspaceCodeGraphIndex>> startDataflowLazy;

    /// <summary>
    /// Static and shared across all instances, unlike the per-instance counters.
    /// </summary>
    internal static int InstanceCounter;

    public global::Vallavan.Graph.WorkspaceCodeGraphTranslatorPhase Phase => phase;
    public global::Vallavan.Basis.ProgressIndex SyntaxProgress => dataflowSyntaxProgressCounter.Progress;
    public global::Vallavan.Basis.ProgressIndex NameResolutionProgress => dataflowNameResolutionProgressCounter.Progress;

    /// <summary>
    /// Merges the progress of both stages. When the merged total is unknown but the syntax total is
    /// known, the total is estimated as twice the syntax total, treating name resolution as
    /// covering the same count. For example, a syntax total of 50 gives a reported total of 100,
    /// with the index taken from the merged value.
    /// </summary>
    public global::Vallavan.Basis.ProgressIndex Progress
    {
        get
        {
            var combined = dataflowSyntaxProgressCounter.Progress.Add(dataflowNameResolutionProgressCounter.Progress);
            if (combined.Total.IsNone && dataflowSyntaxProgressCounter.Progress.Total.IsSome)
            {
                var syntaxTotal = dataflowSyntaxProgressCounter.Progress.Total;
                return new global::Vallavan.Basis.ProgressIndex(
                    combined.Index,
                    syntaxTotal.IsSome
                        ? global::Microsoft.FSharp.Core.FSharpValueOption<uint>.NewValueSome(syntaxTotal.Item * 2u)
                        : global::Microsoft.FSharp.Core.FSharpValueOption<uint>.ValueNone);
            }

            return combined;
        }
    }

    public global::Vallavan.Basis.ProgressIndex DataflowBlockCompletionProgress => dataflowSyntaxBlockCompletionCounter.Progress;
    /// <summary>
    /// Returns null (default for Task) until Translate has created the lazy value. Reading this
    /// property never starts the pipeline.
    /// </summary>
    public global::System.Threading.Tasks.Task<global::Vallavan.Graph.WorkspaceCodeGraphIndex> Completion { get => startDataflowLazy.IsValueCreated ? startDataflowLazy.Value : default; }

    public global::System.Threading.Tasks.Task<global::Vallavan.Graph.WorkspaceCodeGraphIndex> Translate() => startDataflowLazy.Value;

    /// <summary>
    /// Fills a struct state machine with this instance, the block name and the block. With no
    /// SynchronizationContext and the default TaskScheduler, it starts inline on the current thread
    /// up to its first await. Otherwise Task.Run moves it to the thread pool so it does not resume
    /// on the caller's context. The method returns void, so the caller does not wait for the task.
    /// </summary>
    internal void handleSyntaxCompletion(
        string blockName,
        global::System.Threading.Tasks.Dataflow.IDataflowBlock block)
    {
        var stateMachine = default(global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.AwaitSyntaxBlockCompletionStateMachine);
        stateMachine.@this = this;
        stateMachine.blockName = blockName;
        stateMachine.block = block;
        if (global::System.Threading.SynchronizationContext.Current == null
            && ReferenceEquals(global::System.Threading.Tasks.TaskScheduler.Current, global::System.Threading.Tasks.TaskScheduler.Default))
        {
            stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.Unit>.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
        }
        else
        {
            _ = global::System.Threading.Tasks.Task.Run<global::Microsoft.FSharp.Core.Unit>(
                new global::System.Func<global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>>(
                    new global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.AwaitSyntaxBlockCompletionStarter(stateMachine).Invoke));
        }
    }

    /// <summary>
    /// Works the same way as handleSyntaxCompletion but runs the name-resolution state machine. Its
    /// task is likewise not returned to the caller.
    /// </summary>
    internal void handleNameResolutionCompletion(
        string blockName,
        global::System.Threading.Tasks.Dataflow.IDataflowBlock block)
    {
        var stateMachine = default(global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.AwaitNameResolutionBlockCompletionStateMachine);
        stateMachine.@this = this;
        stateMachine.blockName = blockName;
        stateMachine.block = block;
        if (global::System.Threading.SynchronizationContext.Current == null
            && ReferenceEquals(global::System.Threading.Tasks.TaskScheduler.Current, global::System.Threading.Tasks.TaskScheduler.Default))
        {
            stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Microsoft.FSharp.Core.Unit>.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
        }
        else
        {
            _ = global::System.Threading.Tasks.Task.Run<global::Microsoft.FSharp.Core.Unit>(
                new global::System.Func<global::System.Threading.Tasks.Task<global::Microsoft.FSharp.Core.Unit>>(
                    new global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.AwaitNameResolutionBlockCompletionStarter(stateMachine).Invoke));
        }
    }

    /// <summary>
    /// Uses the same inline-or-Task.Run choice as the completion handlers, but returns the task.
    /// Task.Run with a Func returning Task unwraps it, so both branches yield a task of the
    /// WorkspaceCodeGraphIndex itself.
    /// </summary>
    internal global::System.Threading.Tasks.Task<global::Vallavan.Graph.WorkspaceCodeGraphIndex> startDataflow()
    {
        var stateMachine = default(global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.TranslateWorkspaceStateMachine);
        stateMachine.@this = this;
        if (global::System.Threading.SynchronizationContext.Current == null
            && ReferenceEquals(global::System.Threading.Tasks.TaskScheduler.Current, global::System.Threading.Tasks.TaskScheduler.Default))
        {
            stateMachine.Data.MethodBuilder = global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Graph.WorkspaceCodeGraphIndex>.Create();
            stateMachine.Data.MethodBuilder.Start(ref stateMachine);
            // Start returns at the first incomplete await, so this task is usually still running
            // when it is returned.
            return stateMachine.Data.MethodBuilder.Task;
        }

        return global::System.Threading.Tasks.Task.Run<global::Vallavan.Graph.WorkspaceCodeGraphIndex>(
            new global::System.Func<global::System.Threading.Tasks.Task<global::Vallavan.Graph.WorkspaceCodeGraphIndex>>(
                new global::GraphServerAsync.WorkspaceCodeGraphTranslatorHelpers.TranslateWorkspaceStateMachineStarter(stateMachine).Invoke));
    }
}
