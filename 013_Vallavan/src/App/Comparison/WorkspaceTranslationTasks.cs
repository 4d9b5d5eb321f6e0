/*
 * Wraps loading and indexing of one object as tasks. Each translate method delays a closure that
 * loads the object into an F# async computation and starts it as a Task tied to the block options'
 * cancellation token. Each index method copies three shared concurrent dictionaries, the loaded
 * object and the translator into a new struct state machine, then starts it either on the calling
 * thread or through Task.Run. The plain and Alt pairs follow the same steps and differ only in the
 * closure or state machine type they use.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using FSharpList = Microsoft.FSharp.Collections.FSharpList<int>;
using GraphServerAsync;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Syntax;
using Vallavan.Workspace;
using TableRelation = Vallavan.Syntax.TableRelation;

namespace App.Comparison
{
    internal static class WorkspaceTranslationTasks
    {
        /// <summary>
        /// Starts the syntax-loading closure as a task for objectRef; the result is the loaded
        /// module item.
        /// </summary>
        internal static Task<ModuleItem<AlObject>> TranslateObjectAsync
        (
            WorkspaceCodeGraphTranslator @this,
            ExecutionDataflowBlockOptions blockOptions,
            QualifiedObjectReference objectRef
        )
        {
            // Delay keeps the closure from running until StartAsTask starts the computation below.
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleItem<AlObject>>(
                new WorkspaceCodeGraphTranslatorHelpers.LoadObjectForSyntaxClosure(objectRef, @this));

            // Null task creation options leave the defaults; the token comes from blockOptions, so
            // cancelling the block's token also reaches this computation.
            return FSharpAsync.StartAsTask
            (
                computation,
                null,
                FSharpOption<CancellationToken>.Some(blockOptions.CancellationToken)
            );
        }

        internal static Task IndexObjectAsync
        (
            WorkspaceCodeGraphTranslator @this,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList>> flowExpressionIndices,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices,
            ModuleItem<AlObject> alObject
        )
        {
            // The struct starts zeroed, so every field the state machine reads is assigned before
            // it starts.
            var stateMachine = default(WorkspaceCodeGraphTranslatorHelpers.IndexObjectStateMachine);

            stateMachine.identifierIndices = identifierIndices;
            stateMachine.flowExpressionIndices = flowExpressionIndices;
            stateMachine.tableRelationIndices = tableRelationIndices;
            stateMachine.alObject = alObject;
            stateMachine.@this = @this;

            // Starts inline only when there is no synchronization context and the scheduler is the
            // default; otherwise Task.Run moves the start onto the thread pool, away from the
            // caller's context or custom scheduler.
            if (SynchronizationContext.Current is null
                && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
            {
                // The builder must be set before Start, because Start runs the state machine on
                // this thread and completes the task through this builder.
                stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                stateMachine.Data.MethodBuilder.Start(ref stateMachine);
                return stateMachine.Data.MethodBuilder.Task;
            }

            // The starter gets a copy of the filled struct, so the fields assigned above go with
            // it.
            return Task.Run<Unit>(
                new System.Func<Task<Unit>>(
                    new WorkspaceCodeGraphTranslatorHelpers.IndexObjectStateMachineStarter(stateMachine).Invoke));
        }

        /// <summary>
        /// Same steps as TranslateObjectAsync, but with the name-resolution loading closure.
        /// </summary>
        internal static Task<ModuleItem<AlObject>> TranslateObjectAltAsync
        (
            WorkspaceCodeGraphTranslator @this,
            ExecutionDataflowBlockOptions blockOptions,
            QualifiedObjectReference objectRef
        )
        {
            var computation = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleItem<AlObject>>(
                new WorkspaceCodeGraphTranslatorHelpers.LoadObjectForNameResolutionClosure(objectRef, @this));

            return FSharpAsync.StartAsTask
            (
                computation,
                null,
                FSharpOption<CancellationToken>.Some(blockOptions.CancellationToken)
            );
        }

        internal static Task IndexObjectAltAsync
        (
            WorkspaceCodeGraphTranslator @this,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList>> flowExpressionIndices,
            ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices,
            ModuleItem<AlObject> alObject
        )
        {
            // Same setup and dispatch as IndexObjectAsync, with the name-resolution state machine
            // and starter.
            var stateMachine = default(WorkspaceCodeGraphTranslatorHelpers.NameResolutionIndexStateMachine);

            stateMachine.identifierIndices = identifierIndices;
            stateMachine.flowExpressionIndices = flowExpressionIndices;
            stateMachine.tableRelationIndices = tableRelationIndices;
            stateMachine.alObject = alObject;
            stateMachine.@this = @this;

            if (SynchronizationContext.Current is null
                && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default))
            {
                stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                stateMachine.Data.MethodBuilder.Start(ref stateMachine);
                return stateMachine.Data.MethodBuilder.Task;
            }

            return Task.Run<Unit>(
                new System.Func<Task<Unit>>(
                    new WorkspaceCodeGraphTranslatorHelpers.NameResolutionIndexStateMachineStarter(stateMachine).Invoke));
        }
    }
}
