/*
 * Finishes an Insight query asynchronously and declares the InsightLevel detail setting.
 * ContinuationRunner waits for a task that yields the item list. ListAwaitStateMachine then passes
 * that list to a continuation such as InsightQueryContinuation. That continuation picks a hint
 * computation, wraps it in AsyncToTaskAwaiter2 and returns an AwaitStringStateMachine step that
 * waits for the hint before an InsightResultBuilder makes the result. Both waiting steps check
 * cancellation, then either resume at once when their awaiter is complete or save the awaiter and
 * resume function in ResumptionDynamicInfo and return false to suspend. ResultFailureStep and
 * FailureStep write a prepared result and return true to finish.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text.Json.Serialization;
using System.Threading;
using IcedTasks;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Vallavan.Services.ModelContextProtocol.Tools;

/// <summary>
/// Insight (Prism) query result.
/// </summary>
public static partial class InsightMcpData {
   internal sealed partial class AwaitStringStateMachine<Item> {
      /// <summary>
      /// Starts the hint computation with the state machine's own cancellation token through
      /// getAwaiter. If that awaiter has already completed, the continuation runs at once on this
      /// stack and its return value is passed back. Otherwise the method returns false, and the
      /// machine later resumes through the stored ResumptionFunc.
      /// </summary>
      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) {
         ref var data = ref sm.Data;
         data.CancellationToken.ThrowIfCancellationRequested();
         // The awaiter is held in an FSharpRef so that this method and the StringAwaitContinuation
         // work on one shared cell rather than separate copies of the struct.
         var awaiter = new FSharpRef<TaskAwaiter<FSharpOption<string>>>(getAwaiter.Invoke(sm.Data.CancellationToken));
         var resume = new ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>>(
            new StringAwaitContinuation<Item>(continuation, awaiter).Invoke);
         if (awaiter.contents.IsCompleted)
            return resume(ref sm);
         // Both the awaiter and the resume function must be stored before returning false, because
         // the driver uses them to pick up the machine when the awaited task completes.
         sm.ResumptionDynamicInfo.ResumptionData = awaiter.contents;
         sm.ResumptionDynamicInfo.ResumptionFunc = resume;
         return false;
      }
   }

   /// <summary>
   /// A function that maps the fetched item list to the next resumable step. The query inputs it
   /// needs are copied into public fields by the constructor.
   /// </summary>
   internal sealed class InsightQueryContinuation<Item>
      : FSharpFunc<FSharpList<Item>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> {
      public CancellationToken Token;
      public ICodeGraphService graphService;
      public int nodeId;
      public InsightQuery query;
      public bool wantItems;
      public int count;
      public PageRange<int, int> page;

      internal InsightQueryContinuation(CancellationToken ct, ICodeGraphService graphService, int nodeId, InsightQuery query, bool wantItems, int count, PageRange<int, int> page) {
         Token = ct;
         this.graphService = graphService;
         this.nodeId = nodeId;
         this.query = query;
         this.wantItems = wantItems;
         this.count = count;
         this.page = page;
      }

      public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>> Invoke(FSharpList<Item> items) {
         // A no-flow hint for nodeId in the query's SearchDirection is looked up only when count
         // is zero. Any other count uses a delayed async that yields None, so no graph call is
         // made. For example, count 0 calls tryNoFlowHintAsync, while count 3 just produces None.
         FSharpAsync<FSharpOption<string>> hintAsync = count == 0
            ? PrismToolServiceHelper.tryNoFlowHintAsync(nodeId, query.SearchDirection, graphService, Token)
            : ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<FSharpOption<string>>(EmptyStringAsyncFactory.Instance);
         // Nothing starts here. The async runs only when the returned step is invoked and
         // AsyncToTaskAwaiter2 receives the machine's token.
         var getAwaiter = new AsyncToTaskAwaiter2(hintAsync);
         // The items, wantItems, count and page are held until the hint resolves, then combined
         // into the final result.
         var continuation = new InsightResultBuilder<Item>(wantItems, count, page, items);
         return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>(
            new AwaitStringStateMachine<Item>(getAwaiter, continuation).Invoke);
      }
   }

   /// <summary>
   /// The resume step after the item-list task. GetResult returns the list or rethrows the task's
   /// exception, and the continuation's step then runs on the same state machine.
   /// </summary>
   internal sealed class ListAwaitStateMachine<Item> {
      public FSharpFunc<FSharpList<Item>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation;
      public FSharpRef<TaskAwaiter<FSharpList<Item>>> awaiter;

      public ListAwaitStateMachine(FSharpFunc<FSharpList<Item>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation,
                                   FSharpRef<TaskAwaiter<FSharpList<Item>>> awaiter) {
         this.continuation = continuation;
         this.awaiter = awaiter;
      }

      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) {
         FSharpList<Item> items = awaiter.contents.GetResult();
         // Returning the inner step's value unchanged lets it report completion (true) or a
         // further suspension (false) to the driver.
         return continuation.Invoke(items).Invoke(ref sm);
      }
   }

   /// <summary>
   /// The entry step that waits for the item-list task. Its structure matches
   /// AwaitStringStateMachine, but it waits for FSharpList&lt;Item&gt; instead of an optional
   /// string.
   /// </summary>
   internal sealed class ContinuationRunner<Item> {
      public TaskAwaiter<FSharpList<Item>> awaiter;
      public FSharpFunc<FSharpList<Item>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation;

      public ContinuationRunner(TaskAwaiter<FSharpList<Item>> awaiter,
                                FSharpFunc<FSharpList<Item>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>, McpData.Result<InsightResultSet<Item>>>> continuation) {
         this.awaiter = awaiter;
         this.continuation = continuation;
      }

      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) {
         ref var data = ref sm.Data;
         // Cancellation is checked before the wait is set up, so a token cancelled beforehand
         // throws here instead of resuming.
         data.CancellationToken.ThrowIfCancellationRequested();
         // The struct awaiter is copied into a shared ref cell so that the resume step reads the
         // same awaiter that was checked for completion.
         var awaiterRef = new FSharpRef<TaskAwaiter<FSharpList<Item>>>(awaiter);
         var resume = new ResumptionFunc<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>>(
            new ListAwaitStateMachine<Item>(continuation, awaiterRef).Invoke);
         if (awaiterRef.contents.IsCompleted)
            return resume(ref sm);
         sm.ResumptionDynamicInfo.ResumptionData = awaiterRef.contents;
         sm.ResumptionDynamicInfo.ResumptionFunc = resume;
         return false;
      }
   }

   /// <summary>
   /// Turns an F# Async into a task awaiter. StartImmediateAsTask begins running the computation on
   /// the current thread, and the token passed as Some lets the computation observe cancellation.
   /// </summary>
   internal sealed class AsyncToTaskAwaiter2 : FSharpFunc<CancellationToken, TaskAwaiter<FSharpOption<string>>> {
      public FSharpAsync<FSharpOption<string>> asyncComputation;

      internal AsyncToTaskAwaiter2(FSharpAsync<FSharpOption<string>> asyncComputation) {
         this.asyncComputation = asyncComputation;
      }

      public override TaskAwaiter<FSharpOption<string>> Invoke(CancellationToken ct) {
         return FSharpAsync.StartImmediateAsTask(asyncComputation, FSharpOption<CancellationToken>.Some(ct)).GetAwaiter();
      }
   }

   /// <summary>
   /// A primitive async body that completes at once by handing its stored value to the activation's
   /// success path.
   /// </summary>
   internal sealed class SuccessAsyncContinuation : FSharpFunc<AsyncActivation<FSharpOption<string>>, AsyncReturn> {
      public FSharpOption<string> value;

      internal SuccessAsyncContinuation(FSharpOption<string> value) {
         this.value = value;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpOption<string>> ctxt) {
         return AsyncActivation<FSharpOption<string>>.Success(ctxt, value);
      }
   }

   /// <summary>
   /// Uses one shared Instance because it holds no state. Each invocation builds a fresh async that
   /// succeeds with no hint.
   /// </summary>
   internal sealed class EmptyStringAsyncFactory : FSharpFunc<Unit, FSharpAsync<FSharpOption<string>>> {
      internal static readonly EmptyStringAsyncFactory Instance = new EmptyStringAsyncFactory();

      internal EmptyStringAsyncFactory() {
      }

      public override FSharpAsync<FSharpOption<string>> Invoke(Unit unitVar) {
         // In F#, a null FSharpOption is how None is represented, so this makes the async yield
         // None.
         FSharpOption<string> none = null;
         return AsyncPrimitives.MakeAsync<FSharpOption<string>>(new SuccessAsyncContinuation(none));
      }
   }

   /// <summary>
   /// A step that ends the machine without waiting. It writes a prepared result into sm.Data.Result
   /// and returns true to mark completion.
   /// </summary>
   internal sealed class ResultFailureStep<Item> {
      public McpData.Result<InsightResultSet<Item>> value;

      public ResultFailureStep(McpData.Result<InsightResultSet<Item>> value) {
         this.value = value;
      }

      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) {
         sm.Data.Result = value;
         return true;
      }
   }

   /// <summary>
   /// Behaves the same as ResultFailureStep: it stores the given result and reports completion by
   /// returning true.
   /// </summary>
   internal sealed class FailureStep<Item> {
      public McpData.Result<InsightResultSet<Item>> value;

      public FailureStep(McpData.Result<InsightResultSet<Item>> value) {
         this.value = value;
      }

      internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<InsightResultSet<Item>>, AsyncTaskMethodBuilder<McpData.Result<InsightResultSet<Item>>>>> sm) {
         sm.Data.Result = value;
         return true;
      }
   }

   /// <summary>Detail level: 'metrics' (counts only) or 'full' (counts and node IDs).</summary>
   [Description("Detail level: 'metrics' (counts only) or 'full' (counts and node IDs)."),
    JsonConverter(typeof(ValidatingJsonStringEnumConverterFactory))]
   public enum InsightLevel {
      /// <summary>Only include occurrence counts.</summary>
      [JsonStringEnumMemberName("metrics"), Description("Only include occurrence counts.")]
      Metrics = 1,
      /// <summary>Include full details.</summary>
      [JsonStringEnumMemberName("full"), Description("Include full details.")]
      Full
   }
}
