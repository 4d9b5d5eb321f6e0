/*
 * Assembles the resumable steps behind an outline search task: a loop over skipped-extension
 * enumerators, delay, combine and zero steps, and a closure that narrows outline trees by compiled
 * clauses. The closure keeps trees through ClauseOutlineFilter, which fills a match-index
 * dictionary. Only when some clause passes ClauseFilterPredicates does it start
 * BodyFilterStateMachine. Otherwise it wraps the kept trees in a completed task. Either way the
 * awaiter and a SearchObjectContinuation go to AwaitTreesStep, so the continuation sees the same
 * dictionary and global-vars flag. The small step classes hold captured values and forward Invoke
 * to the shared state machine.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Analysis;
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Services.ModelContextProtocol.Tools;
using Vallavan.Services.WorkspaceQuery;
using OutlineTaskData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>;

namespace Telemetry
{
  internal static partial class BodyMatchFilters
  {
    /// <summary>
    /// Turns a per-element body into loop code for one enumerator: EnumeratorStep and ResumeStep
    /// are built around the same enumerator instance, so both work on one cursor.
    /// </summary>
    [SerializableAttribute]
    internal sealed class EnumeratorBodyFunc : FSharpFunc<IEnumerator<OutlineSkippedExtension>, ResumableCode<OutlineTaskData, Unit>>
    {
      /// <summary>
      /// Per-element code, handed unchanged to a new EnumeratorStep on every Invoke.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<OutlineSkippedExtension, ResumableCode<OutlineTaskData, Unit>> body;

      [DebuggerNonUserCode]
      internal EnumeratorBodyFunc
      (
        FSharpFunc<OutlineSkippedExtension, ResumableCode<OutlineTaskData, Unit>> body
      )
      {
        this.body = body;
      }

      public override ResumableCode<OutlineTaskData, Unit> Invoke(IEnumerator<OutlineSkippedExtension> enumerator)
      {
        // The per-element step is wrapped as ResumableCode first so ResumeStep can receive it as a
        // value.
        ResumableCode<OutlineTaskData, Unit> loopBody = new ResumableCode<OutlineTaskData, Unit>(new EnumeratorStep(body, enumerator).Invoke);
        // A fresh pair of steps is created per call, so two enumerators given to the same
        // EnumeratorBodyFunc keep separate steps.
        return new ResumableCode<OutlineTaskData, Unit>(new ResumeStep(enumerator, loopBody).Invoke);
      }
    }

    /// <summary>
    /// Pairs an enumerator with the function that builds loop code from it and runs that code on
    /// demand.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal sealed class UsingEnumeratorStep
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<OutlineSkippedExtension> resource;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IEnumerator<OutlineSkippedExtension>, ResumableCode<OutlineTaskData, Unit>> body;

      public UsingEnumeratorStep
      (
        IEnumerator<OutlineSkippedExtension> resource,
        FSharpFunc<IEnumerator<OutlineSkippedExtension>, ResumableCode<OutlineTaskData, Unit>> body
      )
      {
        this.resource = resource;
        this.body = body;
      }

      internal bool Invoke(ref ResumableStateMachine<OutlineTaskData> sm)
      {
        // The code is rebuilt on each Invoke and run at once against the caller's state machine;
        // the returned flag is true when the code finished and false when it suspended.
        return body.Invoke(resource).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Holds only the enumerator; nothing in this class reads or advances it.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal sealed class EnumeratorResource
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<OutlineSkippedExtension> resource;

      public EnumeratorResource(IEnumerator<OutlineSkippedExtension> resource)
      {
        this.resource = resource;
      }
    }

    /// <summary>
    /// Stores a body and its compensation code as a pair; this class has no Invoke of its own.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal sealed class TryFinallyStep
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<OutlineTaskData, Unit> body;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<OutlineTaskData, Unit> compensation;

      public TryFinallyStep
      (
        ResumableCode<OutlineTaskData, Unit> body,
        ResumableCode<OutlineTaskData, Unit> compensation
      )
      {
        this.body = body;
        this.compensation = compensation;
      }
    }

    /// <summary>
    /// Defers building the result-producing code until the state machine actually reaches this
    /// step.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal sealed class DelayedStep
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>> generator;

      public DelayedStep
      (
        FSharpFunc<Unit, ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>> generator
      )
      {
        this.generator = generator;
      }

      internal bool Invoke(ref ResumableStateMachine<OutlineTaskData> sm)
      {
        // Null is the runtime value of F# unit, so this is the unit argument the generator
        // expects.
        return generator.Invoke(null).Invoke(ref sm);
      }
    }

    /// <summary>
    /// Sequences unit-returning code before code that yields the outline result.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal sealed class CombinedStep
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<OutlineTaskData, Unit> task1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>> task2;

      public CombinedStep
      (
        ResumableCode<OutlineTaskData, Unit> task1,
        ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>> task2
      )
      {
        this.task1 = task1;
        this.task2 = task2;
      }

      internal bool Invoke(ref ResumableStateMachine<OutlineTaskData> sm)
      {
        // CombineDynamic runs task1 and moves on to task2 only once task1 has completed, including
        // after a resume if task1 suspended.
        return ResumableCode.CombineDynamic<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>(ref sm, task1, task2);
      }
    }

    /// <summary>
    /// The empty step for branches that do nothing.
    /// </summary>
    [SerializableAttribute]
    [CompilationMappingAttribute(SourceConstructFlags.Closure)]
    internal static class ZeroStep
    {
      internal static bool Invoke(ref ResumableStateMachine<OutlineTaskData> sm)
      {
        // Returning true reports immediate completion, so this step never suspends the state
        // machine.
        return true;
      }
    }

    /// <summary>
    /// Captures every input of an outline search so the work can start later, when the task runs
    /// it.
    /// </summary>
    [SerializableAttribute]
    internal sealed class SearchObjectOutlineClosure : FSharpFunc<Unit, ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>>
    {
      public SearchObjectOutlineTool searchTool;
      public CancellationToken cancellationToken;
      public int objectSymbol;
      public McpObjectKind mcpObjectKind;
      public string objectName;
      public PageRange<int, int> paging;
      public bool isSummary;
      public List<string> messages;
      public FSharpList<CompiledClause> compiledClauses;
      public FSharpList<OutlineTree> trees;

      [DebuggerNonUserCode]
      internal SearchObjectOutlineClosure
      (
        SearchObjectOutlineTool searchTool,
        CancellationToken cancellationToken,
        int objectSymbol,
        McpObjectKind mcpObjectKind,
        string objectName,
        PageRange<int, int> paging,
        bool isSummary,
        List<string> messages,
        FSharpList<CompiledClause> compiledClauses,
        FSharpList<OutlineTree> trees
      )
      {
        this.searchTool = searchTool;
        this.cancellationToken = cancellationToken;
        this.objectSymbol = objectSymbol;
        this.mcpObjectKind = mcpObjectKind;
        this.objectName = objectName;
        this.paging = paging;
        this.isSummary = isSummary;
        this.messages = messages;
        this.compiledClauses = compiledClauses;
        this.trees = trees;
      }

      public override ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>> Invoke(Unit unitVar)
      {
        // Computed once and passed to both the tree filter and the continuation, so the two agree
        // on whether global variables appear.
        bool showGlobalVars = OutlineQueryHelpers.AnyClauseWantsGlobalVars(compiledClauses);
        // A new dictionary per Invoke; ClauseOutlineFilter writes into it during Choose and the
        // continuation reads it afterwards, so separate runs never share match indexes.
        Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes = new Dictionary<AlOutlineWriter.MemberKey, HashSet<int>>();
        // Choose drops every tree for which the filter returns None and keeps the unwrapped value
        // of the rest, in their original order.
        FSharpList<OutlineTree> filteredTrees = ListModule.Choose<OutlineTree, OutlineTree>(new ClauseOutlineFilter(compiledClauses, showGlobalVars, clauseMatchIndexes), trees);
        // Clauses kept here decide whether the second, asynchronous filtering pass is needed at
        // all.
        FSharpList<CompiledClause> clausesWithBody = ListModule.Filter<CompiledClause>(ClauseFilterPredicates.Instance, compiledClauses);
        Task<Tuple<FSharpList<OutlineTree>, FSharpOption<string>>> bodyFilterTask;

        // With no such clauses the state machine is skipped and the first-pass trees are the final
        // ones.
        if (clausesWithBody.IsEmpty)
        {
          // The null second item is the F# None option, meaning no message accompanies the trees.
          bodyFilterTask = Task.FromResult<Tuple<FSharpList<OutlineTree>, FSharpOption<string>>>(new Tuple<FSharpList<OutlineTree>, FSharpOption<string>>(filteredTrees, null));
        }
        else
        {
          // The state machine is a struct set up field by field and then passed by reference to
          // Start.
          BodyFilterStateMachine stateMachine = default(BodyFilterStateMachine);
          stateMachine.tool = searchTool;
          stateMachine.ct = cancellationToken;
          stateMachine.objectSymbol = objectSymbol;
          stateMachine.compiledClauses = compiledClauses;
          stateMachine.filteredTrees = filteredTrees;
          stateMachine.clausesWithBody = clausesWithBody;
          stateMachine.Data.MethodBuilder = AsyncTaskMethodBuilder<Tuple<FSharpList<OutlineTree>, FSharpOption<string>>>.Create();
          // Start runs the machine on the current thread until its first incomplete await, so the
          // task read next may already be finished.
          stateMachine.Data.MethodBuilder.Start<BodyFilterStateMachine>(ref stateMachine);
          bodyFilterTask = stateMachine.Data.MethodBuilder.Task;
        }

        // One awaiter covers both branches, so the continuation does not need to know which path
        // produced the task.
        TaskAwaiter<Tuple<FSharpList<OutlineTree>, FSharpOption<string>>> awaiter = bodyFilterTask.GetAwaiter();

        FSharpFunc<FSharpList<OutlineTree>, FSharpFunc<FSharpOption<string>, ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>>> continuation =
          new SearchObjectContinuation(searchTool, cancellationToken, objectSymbol, mcpObjectKind, objectName, paging, isSummary, messages, compiledClauses, showGlobalVars, clauseMatchIndexes);

        // AwaitTreesStep is given the awaiter together with the continuation that will receive the
        // trees and optional message.
        return new ResumableCode<OutlineTaskData, McpData.Result<OutlineMcpData.AlOutlineResult>>(new AwaitTreesStep(awaiter, continuation).Invoke);
      }
    }

    [SerializableAttribute]
    internal sealed partial class ClauseOutlineFilter : FSharpFunc<OutlineTree, FSharpOption<OutlineTree>>
    {
      /// <summary>
      /// The clauses every outline tree is tested against.
      /// </summary>
      public FSharpList<CompiledClause> compiledClauses;
      /// <summary>
      /// Shares the value computed once in SearchObjectOutlineClosure.
      /// </summary>
      public bool showGlobalVars;
      /// <summary>
      /// Same instance the continuation later reads, so entries added here reach it.
      /// </summary>
      public Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes;

      [DebuggerNonUserCode]
      internal ClauseOutlineFilter
      (
        FSharpList<CompiledClause> compiledClauses,
        bool showGlobalVars,
        Dictionary<AlOutlineWriter.MemberKey, HashSet<int>> clauseMatchIndexes
      )
      {
        this.compiledClauses = compiledClauses;
        this.showGlobalVars = showGlobalVars;
        this.clauseMatchIndexes = clauseMatchIndexes;
      }
    }
  }
}
