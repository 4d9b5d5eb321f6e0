/*
 * Supplies the pieces behind a translator that turns workspace objects into a code graph. Function
 * objects load one object from the symbol index inside a traced span, under the translator's
 * exception policy. Invokers hand one object to the per-object translate or index task, and struct
 * async state machines, each with a starter class, run the workspace-level steps. The syntax and
 * name-resolution paths use parallel sets of types that differ in span name, block tag, target
 * task and failure text. A static constructor assigns the shared trace and then publishes
 * InstanceCounter, which each load closure checks before using trace.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using App.Comparison;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index;
using Vallavan.Index.Symbol;
using Vallavan.Syntax;
using Vallavan.Workspace;

namespace GraphServerAsync;

internal static partial class WorkspaceCodeGraphTranslatorHelpers
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int TranslationCount;

    /// <summary>
    /// Runs once, before the helper class is first used. It assigns the translator's shared trace,
    /// which the load closures call Verbose on to open their spans. Only after that does it mark
    /// static setup as done. In the reverse order, a closure could pass the counter check and still
    /// find trace unassigned.
    /// </summary>
    static WorkspaceCodeGraphTranslatorHelpers()
    {
        WorkspaceCodeGraphTranslator.trace =
          new Trace<WorkspaceCodeGraphTranslator>(PrismActivitySources.activitySource);
        // Volatile.Write has release semantics, so a thread whose Volatile.Read returns 1 also
        // sees the trace assignment above. A value below 1 makes the load closures call
        // FailStaticInit instead of touching trace.
        Volatile.Write(ref WorkspaceCodeGraphTranslator.InstanceCounter, 1);
    }

    /// <summary>
    /// Stateless predicate with the shape of ExceptionHandler.TryHandle. It answers false for every
    /// (block, exception) pair, so a handler built on it never claims an exception and always falls
    /// through to its default handler.
    /// </summary>
    [Serializable]
    internal sealed class NeverHandleFilter :
      FSharpFunc<Tuple<WorkspaceCodeGraphTranslatorBlock, Exception>, bool>
    {
        [DebuggerNonUserCode]
        internal NeverHandleFilter()
        {
        }

        public override bool Invoke(Tuple<WorkspaceCodeGraphTranslatorBlock, Exception> blockAndException) => false;

        /// <summary>
        /// One shared instance is enough, because the class carries no state.
        /// </summary>
        internal static readonly NeverHandleFilter AlwaysFalseInstance = new NeverHandleFilter();
    }

    /// <summary>
    /// Function with the shape of ExceptionHandler.RunDefaultHandler: it takes a block tag and a
    /// body, runs the body, and decides from the tag and a process-wide setting whether an
    /// exception from the body is rethrown or dropped. When a RunDefaultHandler call in the load
    /// exception handlers below returns normally, the handler yields a default ModuleItem.
    /// </summary>
    [Serializable]
    internal sealed class RunBlockWithFaultHandling :
      FSharpFunc<Tuple<WorkspaceCodeGraphTranslatorBlock, FSharpFunc<Unit, Unit>>, Unit>
    {
        [DebuggerNonUserCode]
        internal RunBlockWithFaultHandling()
        {
        }

        public override Unit Invoke(
          Tuple<WorkspaceCodeGraphTranslatorBlock, FSharpFunc<Unit, Unit>> tupledArg)
        {
            WorkspaceCodeGraphTranslatorBlock graphTranslatorBlock = tupledArg.Item1;
            FSharpFunc<Unit, Unit> fSharpFunc1 = tupledArg.Item2;

            try
            {
                // In the load handlers below, the body is a closure that rethrows an exception
                // caught earlier, so this catch receives that exception with its original stack.
                fSharpFunc1.Invoke(null);
            }
            catch (Exception)
            {
                // The environment is fixed to ReleaseMsix at this point. isRelease therefore
                // depends only on whether ReleaseMsix equals Debug under F# generic equality.
                PrismTargetEnvironment targetEnvironment = PrismTargetEnvironment.ReleaseMsix;
                bool isRelease = !targetEnvironment.Equals(
                    PrismTargetEnvironment.Debug, LanguagePrimitives.GenericEqualityComparer);

                // Three swallow rules, any of which drops the exception: a TranslateObjectSyntax
                // failure outside Debug, a TranslateObjectNameResolution failure outside Debug, or
                // a TranslateObjectSyntax failure whenever CodeGraphFault.objectName is set. For
                // example, a LoadObjectForSyntax failure matches none of the terms and is
                // rethrown. A TranslateObjectNameResolution failure is dropped only when isRelease
                // is true. A TranslateObjectSyntax failure with objectName non-null is dropped
                // even in Debug.
                bool swallow =
                    (isRelease && graphTranslatorBlock.Equals(
                        WorkspaceCodeGraphTranslatorBlock.TranslateObjectSyntax,
                        LanguagePrimitives.GenericEqualityComparer))
                    || (isRelease && graphTranslatorBlock.Equals(
                        WorkspaceCodeGraphTranslatorBlock.TranslateObjectNameResolution,
                        LanguagePrimitives.GenericEqualityComparer))
                    || (CodeGraphFault.objectName != null && graphTranslatorBlock.Equals(
                        WorkspaceCodeGraphTranslatorBlock.TranslateObjectSyntax,
                        LanguagePrimitives.GenericEqualityComparer));

                // A bare throw rethrows the caught exception without resetting its stack trace, so
                // callers still see where the body failed.
                if (!swallow)
                    throw;
            }

            // Unit is represented by null, so null is the normal completed result.
            return null;
        }

        /// <summary>
        /// Single shared runner; a new instance would behave the same.
        /// </summary>
        internal static readonly RunBlockWithFaultHandling RethrowRunnerInstance = new RunBlockWithFaultHandling();
    }

    [Serializable]
    internal sealed partial class LoadObjectForSyntaxClosure : FSharpFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>
    {
        /// <summary>
        /// Object to load. It is passed on to the span closure, which tags the span with it.
        /// </summary>
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Builds, without running, the async that loads one object for the syntax path. Each run
        /// checks static setup, opens a Verbose span named Block.LoadObjectForSyntax, and performs
        /// the load inside that span.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Unit unitVar)
        {
            // Fails fast through FailStaticInit if InstanceCounter is still below 1, which means
            // trace has not been assigned yet.
            if (Volatile.Read(ref WorkspaceCodeGraphTranslator.InstanceCounter) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            // Using disposes the Activity when the inner async ends, whether it returned a value,
            // handled a failure or let one escape. The span therefore covers the lookup, the load
            // and any exception handling.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, ModuleItem<AlObject>>(
                WorkspaceCodeGraphTranslator.trace.Verbose("Block.LoadObjectForSyntax"),
                new LoadObjectForSyntaxSpanClosure(objectRef, @this));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForSyntaxSpanClosure : FSharpFunc<Activity, FSharpAsync<ModuleItem<AlObject>>>
    {
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Runs inside the open span. It tags the span with the object reference under the key
        /// object, then wraps a delayed symbol lookup in a try-with whose handler applies the
        /// ExceptionHandler policy for the LoadObjectForSyntax block.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Activity blockSpan)
        {
            ActivityQualifiedObjectReferenceExtension.SetQualifiedObjectReferenceTag(blockSpan, "object", objectRef);
            // Delay keeps the lookup from running until the try-with starts it. As a result,
            // exceptions thrown while resolving the symbol reach the handler, not only those
            // thrown by the load itself.
            FSharpAsync<ModuleItem<AlObject>> fSharpAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleItem<AlObject>>(
                new ContextFreeObjectSymbolLookup(objectRef, @this));
            return AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(
                new LoadObjectForSyntaxTryWith(@this, fSharpAsync));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForSyntaxExceptionHandler :
      FSharpFunc<Exception, FSharpOption<FSharpAsync<ModuleItem<AlObject>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Called by the try-with with the exception from the lookup or load, and it returns Some
        /// on every path that returns. If the policy handles the failure, the result is a default
        /// ModuleItem. Otherwise the default handler runs a rethrowing closure: if that handler
        /// lets the rethrow escape, the exception leaves this method instead of producing a value.
        /// </summary>
        public override FSharpOption<FSharpAsync<ModuleItem<AlObject>>> Invoke(Exception ex)
        {
            ModuleItem<AlObject> moduleItem;

            // The policy comes from the translator's options, so each translator instance can
            // handle load failures differently.
            ExceptionHandler<WorkspaceCodeGraphTranslatorBlock> exceptionHandler =
                this.@this.options.ExceptionHandler;

            WorkspaceCodeGraphTranslatorBlock graphTranslatorBlock =
                WorkspaceCodeGraphTranslatorBlock.LoadObjectForSyntax;

            // TryHandle returning true means the policy has dealt with the failure. The load then
            // completes with default(ModuleItem<AlObject>) rather than an object, so downstream
            // steps must accept that default.
            if (exceptionHandler.TryHandle.Invoke(new Tuple<WorkspaceCodeGraphTranslatorBlock, Exception>(graphTranslatorBlock, ex)))
            {
                moduleItem = default(ModuleItem<AlObject>);
            }
            else
            {
                // The cell starts at the default item, and RethrowExceptionClosure never writes to
                // it. Every path that reaches the read below therefore yields the default item.
                FSharpRef<ModuleItem<AlObject>> result = new FSharpRef<ModuleItem<AlObject>>(default(ModuleItem<AlObject>));
                FSharpFunc<Unit, Unit> fSharpFunc = new RethrowExceptionClosure(ex, result);
                // The default handler chooses between propagating and dropping the exception. If
                // it lets the closure's rethrow escape, the exception leaves this method; if it
                // catches it, execution continues with the default item.
                exceptionHandler.RunDefaultHandler.Invoke(new Tuple<WorkspaceCodeGraphTranslatorBlock, FSharpFunc<Unit, Unit>>(graphTranslatorBlock, fSharpFunc));
                moduleItem = result.contents;
            }

            // Wrapping the value in an async that completes at once lets the try-with continue as
            // if the load had succeeded with that value.
            return FSharpOption<FSharpAsync<ModuleItem<AlObject>>>.Some(
              AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(
                              new SuccessValueContinuation(moduleItem)));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForSyntaxTryWith :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ModuleItem<AlObject>> computation;

        /// <summary>
        /// AsyncPrimitives.TryWith runs computation under ctxt and sends any exception it raises to
        /// a new LoadObjectForSyntaxExceptionHandler bound to the same translator.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncPrimitives.TryWith<ModuleItem<AlObject>>(
            ctxt, computation, new LoadObjectForSyntaxExceptionHandler(@this));
    }

    [Serializable]
    internal sealed partial class ContextFreeObjectSymbolLookup : FSharpFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>
    {
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Resolves the object reference to an integer symbol with the symbol index's context-free
        /// lookup, then loads that symbol's ModuleItem asynchronously. The resolution runs
        /// synchronously when this delayed body starts, so a failure there still happens inside the
        /// surrounding try-with.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Unit unitVar)
        {
            int objectSymbol = this.@this.options.SymbolIndex.ContextFreeObjectSymbol(objectRef);
            FSharpAsync<ModuleItem<AlObject>> computation =
              Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(this.@this.options.SymbolIndex, objectSymbol);
            // Binding the load to an identity return passes its ModuleItem through unchanged while
            // keeping it in this async's continuation chain.
            return AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(new BindResultAsync(computation));
        }
    }

    /// <summary>
    /// Stateless bind function that wraps a loaded ModuleItem back into an async that completes at
    /// once with the same value.
    /// </summary>
    [Serializable]
    internal sealed class ReturnResultAsync :
      FSharpFunc<ModuleItem<AlObject>, FSharpAsync<ModuleItem<AlObject>>>
    {
        [DebuggerNonUserCode]
        internal ReturnResultAsync()
        {
        }

        public override FSharpAsync<ModuleItem<AlObject>> Invoke(ModuleItem<AlObject> result) =>
          AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(new SuccessResultContinuation(result));

        /// <summary>
        /// Shared instance used as the bind function by BindResultAsync.
        /// </summary>
        internal static readonly ReturnResultAsync IdentityResultInstance = new ReturnResultAsync();
    }

    /// <summary>
    /// Async body that ends immediately by passing its stored result to the success continuation of
    /// the activation it runs under.
    /// </summary>
    [Serializable]
    internal sealed class SuccessResultContinuation :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        public ModuleItem<AlObject> result;

        [DebuggerNonUserCode]
        internal SuccessResultContinuation(ModuleItem<AlObject> result) => this.result = result;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncActivation<ModuleItem<AlObject>>.Success(ctxt, this.result);
    }

    /// <summary>
    /// Async body that runs computation and feeds its result through ReturnResultAsync, so the
    /// caller's continuation receives the same ModuleItem the load produced.
    /// </summary>
    [Serializable]
    internal sealed class BindResultAsync :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ModuleItem<AlObject>> computation;

        [DebuggerNonUserCode]
        internal BindResultAsync(FSharpAsync<ModuleItem<AlObject>> computation) => this.computation = computation;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncPrimitives.Bind<ModuleItem<AlObject>, ModuleItem<AlObject>>(
            ctxt, computation, ReturnResultAsync.IdentityResultInstance);
    }

    /// <summary>
    /// Rethrow closure handed to the default handler on the syntax load path. It also holds the
    /// result cell the exception handler reads afterwards, but Invoke leaves that cell untouched.
    /// </summary>
    [Serializable]
    internal sealed class RethrowExceptionClosure : FSharpFunc<Unit, Unit>
    {
        public Exception ex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<ModuleItem<AlObject>> result;

        [DebuggerNonUserCode]
        internal RethrowExceptionClosure(
          Exception ex,
          FSharpRef<ModuleItem<AlObject>> result)
        {
            this.ex = ex;
            this.result = result;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // ExceptionDispatchInfo rethrows the same exception object with its original stack
            // trace kept. A log of the rethrown exception still points at the failing lookup or
            // load, not at this closure.
            ExceptionDispatchInfo.Capture(this.ex).Throw();
            // Throw always throws, so this return is never reached; it only satisfies the Unit
            // return type.
            return null;
        }
    }

    /// <summary>
    /// Async body that completes at once with the value the exception handler chose. In both
    /// handler branches, that value is default(ModuleItem&lt;AlObject&gt;).
    /// </summary>
    [Serializable]
    internal sealed class SuccessValueContinuation : FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ModuleItem<AlObject> value;

        [DebuggerNonUserCode]
        internal SuccessValueContinuation(ModuleItem<AlObject> value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncActivation<ModuleItem<AlObject>>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Binds a translator and a set of block options so that a single object reference can be
    /// passed to TranslateObjectAsync. Every call through the same instance uses the same options.
    /// </summary>
    [Serializable]
    internal sealed class LoadObjectForSyntaxInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        public ExecutionDataflowBlockOptions blockOptions;

        internal Task<ModuleItem<AlObject>> Invoke(QualifiedObjectReference arg) =>
            WorkspaceTranslationTasks.TranslateObjectAsync(this.@this, this.blockOptions, arg);
    }

    internal partial struct IndexObjectStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        /// <summary>
        /// Holds the AsyncTaskMethodBuilder and the result slot; the interface Data property reads
        /// and writes this same field.
        /// </summary>
        public TaskStateMachineData<Unit> Data;
        /// <summary>
        /// Resume position, exposed through the IResumableStateMachine interface.
        /// </summary>
        public int ResumptionPoint;
        /// <summary>
        /// Int-keyed map of per-key dictionaries. Because it is a ConcurrentDictionary, several
        /// index runs can add entries to it at the same time.
        /// </summary>
        public ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<int>>> flowExpressionIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices;

        /// <summary>
        /// The loaded object that this machine indexes.
        /// </summary>
        public ModuleItem<AlObject> alObject;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Forwards to the builder, which records the boxed machine once the first real await has
        /// moved it to the heap.
        /// </summary>
        public void SetStateMachine(IAsyncStateMachine state) =>
                      this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Holds an initial copy of the index machine and starts a fresh run from it on each Invoke.
    /// </summary>
    [Serializable]
    internal sealed class IndexObjectStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IndexObjectStateMachine sm;

        public IndexObjectStateMachineStarter(IndexObjectStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            // Copying the struct leaves sm untouched, so two Invoke calls start two independent
            // runs from the same initial fields. Only reference-type fields, such as the
            // dictionaries and @this, are shared between runs.
            IndexObjectStateMachine pr = this.sm;
            // A builder owns exactly one Task, so each run needs a new one.
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            // Start runs MoveNext synchronously on the calling thread until the first await that
            // is not already complete.
            pr.Data.MethodBuilder.Start<IndexObjectStateMachine>(ref pr);
            // The returned Task completes when the machine calls SetResult or SetException on this
            // builder.
            return pr.Data.MethodBuilder.Task;
        }
    }

    /// <summary>
    /// Failure closure for a syntax translation: Invoke throws a new Exception naming the object
    /// and its module, with the original exception kept as InnerException. The result cell is
    /// stored but never written.
    /// </summary>
    [Serializable]
    internal sealed class SyntaxTranslateFailureThrower : FSharpFunc<Unit, Unit>
    {
        public ModuleItem<AlObject> alObject;

        public Exception ex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<Unit> result;

        [DebuggerNonUserCode]
        internal SyntaxTranslateFailureThrower(
            ModuleItem<AlObject> alObject,
            Exception ex,
            FSharpRef<Unit> result)
        {
            this.alObject = alObject;
            this.ex = ex;
            this.result = result;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            ObjectReference nameReference = this.alObject.Item.NameReference;
            // A null name string becomes empty, and the message then reads "for object  in
            // module".
            string objectName = nameReference.ToString() ?? "";
            // For a module id that formats as 42, the text is "Graph syntax translate failure for
            // object ", the name, " in module 42. Inner stack trace: ", then the inner trace. The
            // invariant culture keeps the module id text independent of the current culture.
            throw new Exception(
              string.Concat("Graph syntax translate failure for object ",
                  objectName,
                  " in module ",
                  this.alObject.ModuleId.ToString(null, CultureInfo.InvariantCulture),
                  ". Inner stack trace: ", this.ex.StackTrace), this.ex);
        }
    }

    /// <summary>
    /// Binds a translator and three index dictionaries so that a single loaded object can be passed
    /// to IndexObjectAsync. Every call through the same instance writes into the same dictionaries.
    /// </summary>
    [Serializable]
    internal sealed class IndexObjectInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<int>>> flowExpressionIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices;

        internal Task Invoke(ModuleItem<AlObject> arg) =>
            WorkspaceTranslationTasks.IndexObjectAsync(this.@this, identifierIndices, flowExpressionIndices, tableRelationIndices, arg);
    }

    /// <summary>
    /// Waits for one dataflow block of the syntax pipeline to finish, logs how it ended, and counts
    /// the wait as started and finished on the translator's syntax completion counter. The returned
    /// task succeeds whether the block completed, faulted or was canceled. Only an exception thrown
    /// outside the inner try faults it.
    /// </summary>
    internal struct AwaitSyntaxBlockCompletionStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        public string blockName;
        public IDataflowBlock block;

        /// <summary>
        /// Stored in a field so it survives the suspension between the first MoveNext and the
        /// resumed one.
        /// </summary>
        public TaskAwaiter awaiter;

        public void MoveNext()
        {
            // ResumptionPoint 1 means this call is the continuation after Completion finished; any
            // other value means a first entry.
            bool resuming = this.ResumptionPoint == 1;
            try
            {
                // Logged and counted only on first entry. Repeating the count on resume would add
                // each wait to the total twice.
                if (!resuming)
                {
                    this.@this.options.Logger.Verbose<string, string>(
                      "{descriptor:l} waiting for {blockName} dataflow block completion...", "WorkspaceCodeGraphTranslator",
                      this.blockName);
                    this.@this.dataflowSyntaxBlockCompletionCounter.IncrementTotal();
                }

                try
                {
                    if (!resuming)
                    {
                        this.awaiter = this.block.Completion.GetAwaiter();
                        // If Completion has already finished, the machine continues synchronously
                        // without suspending.
                        if (!this.awaiter.IsCompleted)
                        {
                            // Must be set before AwaitUnsafeOnCompleted, because the continuation
                            // can run on another thread as soon as it is registered.
                            this.ResumptionPoint = 1;
                            // On the first suspension the builder boxes the machine and later
                            // calls MoveNext on the boxed copy. The early return hands the
                            // remaining steps to that call.
                            this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
                            return;
                        }
                    }

                    // GetResult throws if Completion faulted or was canceled. Those endings
                    // therefore go to the catch below instead of the completed-status log.
                    this.awaiter.GetResult();
                    this.@this.options.Logger.Debug<string, string, TaskStatus>(
                      "{descriptor:l}[{block}] dataflow block completed with status {status}", "WorkspaceCodeGraphTranslator", this.blockName,
                      this.block.Completion.Status);
                    // Resetting the awaiter releases its reference to the finished Completion
                    // task.
                    this.awaiter = default(TaskAwaiter);
                }
                catch (Exception ex)
                {
                    // A canceled block is logged only at Debug level. Any other exception,
                    // including one from a faulted Completion, is logged as an Error with the
                    // block's final status. In both cases the wait still counts as finished.
                    if (this.block.Completion.IsCanceled)
                    {
                        this.@this.options.Logger.Debug<string, string>(
                          "{descriptor:l}[{block}] dataflow block was canceled", "WorkspaceCodeGraphTranslator", this.blockName);
                    }
                    else
                    {
                        this.@this.options.Logger.Error(
                          ex,
                          "{descriptor:l}[{block}] dataflow block completed with the exceptional status {status}",
                          new object[]
                          {
                            "WorkspaceCodeGraphTranslator",
                            this.blockName,
                            this.block.Completion.Status
                          });
                    }
                }

                // Runs after both the normal and the exceptional ending, so this Increment pairs
                // with the earlier IncrementTotal for every wait that gets this far.
                this.@this.dataflowSyntaxBlockCompletionCounter.Increment();
                // Completes with Data.Result, which MoveNext never assigns, so the caller receives
                // the Unit default.
                this.Data.MethodBuilder.SetResult(this.Data.Result);
            }
            catch (Exception ex)
            {
                // Reached only by exceptions raised outside the inner try, such as those from the
                // Verbose log, the counter calls or the inner catch's own logging.
                this.Data.MethodBuilder.SetException(ex);
            }
        }

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Starts a fresh copy of the syntax await machine, with its own builder, on each Invoke.
    /// </summary>
    [Serializable]
    internal sealed class AwaitSyntaxBlockCompletionStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AwaitSyntaxBlockCompletionStateMachine sm;

        public AwaitSyntaxBlockCompletionStarter(AwaitSyntaxBlockCompletionStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            AwaitSyntaxBlockCompletionStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<AwaitSyntaxBlockCompletionStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForNameResolutionClosure : FSharpFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>
    {
        /// <summary>
        /// Object to load on the name-resolution path.
        /// </summary>
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Builds the name-resolution load with the same guard, span and try-with as the syntax
        /// load. The span is named Block.LoadObjectForNameResolution, and failures are tagged
        /// LoadObjectForNameResolution, so the exception policy can tell the two paths apart.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Unit unitVar)
        {
            // Each load closure performs this check itself. An InstanceCounter below 1 means trace
            // is not yet assigned, and FailStaticInit throws.
            if (Volatile.Read(ref WorkspaceCodeGraphTranslator.InstanceCounter) < 1)
                LanguagePrimitives.IntrinsicFunctions.FailStaticInit();
            // The span is disposed when the inner async ends, on success and on failure alike.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Using<Activity, ModuleItem<AlObject>>(
              WorkspaceCodeGraphTranslator.trace.Verbose("Block.LoadObjectForNameResolution"),
              new LoadObjectForNameResolutionSpanClosure(this.objectRef, this.@this));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForNameResolutionSpanClosure : FSharpFunc<Activity, FSharpAsync<ModuleItem<AlObject>>>
    {
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Tags the span with the object reference, then runs the delayed lookup under the
        /// name-resolution exception handler.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Activity blockSpan)
        {
            ActivityQualifiedObjectReferenceExtension.SetQualifiedObjectReferenceTag(
              blockSpan, "object", this.objectRef);
            // Delayed so that symbol resolution happens inside the try-with and its failures also
            // reach the name-resolution handler.
            FSharpAsync<ModuleItem<AlObject>> fSharpAsync =
              ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<ModuleItem<AlObject>>(new NameResolutionObjectSymbolLookup(this.objectRef, this.@this));
            return AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(
              new LoadObjectForNameResolutionTryWith(this.@this, fSharpAsync));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForNameResolutionExceptionHandler :
      FSharpFunc<Exception, FSharpOption<FSharpAsync<ModuleItem<AlObject>>>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Follows the syntax handler's rules, but for the LoadObjectForNameResolution block.
        /// Handled failures and failures the default handler drops both yield
        /// default(ModuleItem&lt;AlObject&gt;). A failure the default handler lets through leaves
        /// this method.
        /// </summary>
        public override FSharpOption<FSharpAsync<ModuleItem<AlObject>>> Invoke(Exception ex)
        {
            ModuleItem<AlObject> moduleItem;
            ExceptionHandler<WorkspaceCodeGraphTranslatorBlock> exceptionHandler = this.@this.options.ExceptionHandler;
            WorkspaceCodeGraphTranslatorBlock graphTranslatorBlock = WorkspaceCodeGraphTranslatorBlock.LoadObjectForNameResolution;

            if (exceptionHandler.TryHandle.Invoke(new Tuple<WorkspaceCodeGraphTranslatorBlock, Exception>(graphTranslatorBlock, ex)))
                moduleItem = default(ModuleItem<AlObject>);
            else
            {
                FSharpRef<ModuleItem<AlObject>> result = new FSharpRef<ModuleItem<AlObject>>(default(ModuleItem<AlObject>));

                // The closure only rethrows the captured exception; whether the default handler
                // catches it or lets it propagate decides the outcome.
                FSharpFunc<Unit, Unit> fSharpFunc = new RethrowNameResolutionException(ex, result);

                exceptionHandler.RunDefaultHandler.Invoke(new Tuple<WorkspaceCodeGraphTranslatorBlock, FSharpFunc<Unit, Unit>>(graphTranslatorBlock, fSharpFunc));

                moduleItem = result.contents;
            }

            // Returning Some tells the try-with that this level has produced a replacement value,
            // which here is always the default item.
            return FSharpOption<FSharpAsync<ModuleItem<AlObject>>>.Some(
              AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(new SuccessNameResolutionValue(moduleItem)));
        }
    }

    [Serializable]
    internal sealed partial class LoadObjectForNameResolutionTryWith :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ModuleItem<AlObject>> computation;

        /// <summary>
        /// Every run creates its own exception handler bound to the same translator.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncPrimitives.TryWith<ModuleItem<AlObject>>(
            ctxt, computation, new LoadObjectForNameResolutionExceptionHandler(@this));
    }

    [Serializable]
    internal sealed partial class NameResolutionObjectSymbolLookup : FSharpFunc<Unit, FSharpAsync<ModuleItem<AlObject>>>
    {
        public QualifiedObjectReference objectRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Resolves the reference through the same ContextFreeObjectSymbol call as the syntax path,
        /// then loads the ModuleItem for the resulting symbol.
        /// </summary>
        public override FSharpAsync<ModuleItem<AlObject>> Invoke(Unit unitVar)
        {
            int objectSymbol = this.@this.options.SymbolIndex.ContextFreeObjectSymbol(this.objectRef);
            FSharpAsync<ModuleItem<AlObject>> computation =
              Typex_WorkspaceSymbolIndex.LoadModuleItemAsync(this.@this.options.SymbolIndex, objectSymbol);
            // Bound to an identity return so the loaded ModuleItem passes through unchanged.
            return AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(new BindNameResolutionResultAsync(computation));
        }
    }

    /// <summary>
    /// Stateless bind function that wraps a loaded ModuleItem into an async that completes at once
    /// with it.
    /// </summary>
    [Serializable]
    internal sealed class ReturnNameResolutionResultAsync :
      FSharpFunc<ModuleItem<AlObject>, FSharpAsync<ModuleItem<AlObject>>>
    {
        [DebuggerNonUserCode]
        internal ReturnNameResolutionResultAsync()
        {
        }

        public override FSharpAsync<ModuleItem<AlObject>> Invoke(ModuleItem<AlObject> result) =>
          AsyncPrimitives.MakeAsync<ModuleItem<AlObject>>(
            new SuccessNameResolutionContinuation(result));

        internal static readonly ReturnNameResolutionResultAsync IdentityNameResolutionInstance = new ReturnNameResolutionResultAsync();
    }

    /// <summary>
    /// Async body that passes its stored result straight to the activation's success continuation.
    /// </summary>
    [Serializable]
    internal sealed class SuccessNameResolutionContinuation :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        public ModuleItem<AlObject> result;

        [DebuggerNonUserCode]
        internal SuccessNameResolutionContinuation(ModuleItem<AlObject> result) => this.result = result;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncActivation<ModuleItem<AlObject>>.Success(ctxt, this.result);
    }

    /// <summary>
    /// Runs the load computation and forwards its ModuleItem to the caller through
    /// ReturnNameResolutionResultAsync.
    /// </summary>
    [Serializable]
    internal sealed class BindNameResolutionResultAsync :
      FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpAsync<ModuleItem<AlObject>> computation;

        [DebuggerNonUserCode]
        internal BindNameResolutionResultAsync(FSharpAsync<ModuleItem<AlObject>> computation) => this.computation = computation;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncPrimitives.Bind<ModuleItem<AlObject>, ModuleItem<AlObject>>(ctxt, computation, ReturnNameResolutionResultAsync.IdentityNameResolutionInstance);
    }

    /// <summary>
    /// Rethrow closure for the name-resolution load. Invoke never writes the result cell, so the
    /// handler's read of it always gives the default item.
    /// </summary>
    [Serializable]
    internal sealed class RethrowNameResolutionException : FSharpFunc<Unit, Unit>
    {
        public Exception ex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<ModuleItem<AlObject>> result;

        [DebuggerNonUserCode]
        internal RethrowNameResolutionException(
          Exception ex,
          FSharpRef<ModuleItem<AlObject>> result)
        {
            this.ex = ex;
            this.result = result;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            // Keeps the original stack trace of the lookup or load failure on rethrow.
            ExceptionDispatchInfo.Capture(this.ex).Throw();
            return null;
        }
    }

    /// <summary>
    /// Completes at once with the value chosen by the name-resolution exception handler.
    /// </summary>
    [Serializable]
    internal sealed class SuccessNameResolutionValue : FSharpFunc<AsyncActivation<ModuleItem<AlObject>>, AsyncReturn>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ModuleItem<AlObject> value;

        [DebuggerNonUserCode]
        internal SuccessNameResolutionValue(ModuleItem<AlObject> value) => this.value = value;

        public override AsyncReturn Invoke(AsyncActivation<ModuleItem<AlObject>> ctxt) =>
          AsyncActivation<ModuleItem<AlObject>>.Success(ctxt, this.value);
    }

    /// <summary>
    /// Binds translator and block options so that a single object reference can be passed to
    /// TranslateObjectAltAsync instead of TranslateObjectAsync.
    /// </summary>
    [Serializable]
    internal sealed class NameResolutionInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;
        public ExecutionDataflowBlockOptions blockOptions;

        internal Task<ModuleItem<AlObject>> Invoke(QualifiedObjectReference arg) =>
          WorkspaceTranslationTasks.TranslateObjectAltAsync(this.@this, this.blockOptions, arg);
    }

    internal partial struct NameResolutionIndexStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        /// <summary>
        /// Builder and result slot for the name-resolution index run; the interface Data property
        /// reads and writes this field.
        /// </summary>
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;
        /// <summary>
        /// Concurrent int-keyed map, so parallel index runs can add entries without extra locking.
        /// </summary>
        public ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<int>>> flowExpressionIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices;

        /// <summary>
        /// The loaded object this machine indexes.
        /// </summary>
        public ModuleItem<AlObject> alObject;

        public WorkspaceCodeGraphTranslator @this;

        public void SetStateMachine(IAsyncStateMachine state) =>
            this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Starts an independent run from a copy of the stored machine. Reference-type fields such as
    /// the dictionaries stay shared across runs.
    /// </summary>
    [Serializable]
    internal sealed class NameResolutionIndexStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public NameResolutionIndexStateMachine sm;

        public NameResolutionIndexStateMachineStarter(NameResolutionIndexStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            NameResolutionIndexStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<NameResolutionIndexStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    /// <summary>
    /// Failure closure for a name-resolution translation: it throws a new Exception naming the
    /// object and module, with the original exception as InnerException.
    /// </summary>
    [Serializable]
    internal sealed class NameResolutionTranslateFailureThrower : FSharpFunc<Unit, Unit>
    {
        public ModuleItem<AlObject> alObject;

        public Exception ex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<Unit> result;

        [DebuggerNonUserCode]
        internal NameResolutionTranslateFailureThrower(
            ModuleItem<AlObject> alObject,
            Exception ex,
            FSharpRef<Unit> result)
        {
            this.alObject = alObject;
            this.ex = ex;
            this.result = result;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            ObjectReference nameReference = this.alObject.Item.NameReference;
            string objectName = nameReference.ToString() ?? "";
            // For a module id that formats as 42, the text is "Graph name resolution translate
            // failure for object ", the name, " in module 42. Inner stack trace: ", then the inner
            // trace.
            throw new Exception(
              string.Concat("Graph name resolution translate failure for object ",
                  objectName,
                  " in module ",
                  this.alObject.ModuleId.ToString(null, CultureInfo.InvariantCulture),
                  ". Inner stack trace: ", this.ex.StackTrace), this.ex);
        }
    }

    /// <summary>
    /// Binds a translator and three index dictionaries so that a single loaded object can be passed
    /// to IndexObjectAltAsync. All calls through the same instance share these dictionaries.
    /// </summary>
    [Serializable]
    internal sealed class NameResolutionIndexInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;
        public ConcurrentDictionary<int, IReadOnlyDictionary<int, int>> identifierIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<int>>> flowExpressionIndices;

        public ConcurrentDictionary<int, IReadOnlyDictionary<int, FSharpList<TableRelation>>> tableRelationIndices;

        internal Task Invoke(ModuleItem<AlObject> arg) =>
          WorkspaceTranslationTasks.IndexObjectAltAsync(this.@this, identifierIndices, flowExpressionIndices, tableRelationIndices, arg);
    }

    /// <summary>
    /// Waits for one name-resolution dataflow block and logs its ending, counting on
    /// dataflowNameResolutionBlockCompletionCounter instead of the syntax counter. A faulted or
    /// canceled block is logged but still yields a successful task.
    /// </summary>
    internal struct AwaitNameResolutionBlockCompletionStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        public string blockName;
        public IDataflowBlock block;

        public TaskAwaiter awaiter;

        public void MoveNext()
        {
            // ResumptionPoint 1 marks the call that resumes after Completion finished.
            bool resuming = this.ResumptionPoint == 1;
            try
            {
                if (!resuming)
                {
                    this.@this.options.Logger.Verbose<string, string>(
                      "{descriptor:l} waiting for {blockName} dataflow block completion...", "WorkspaceCodeGraphTranslator",
                      this.blockName);
                    // Counted once per wait, on first entry only, so that resuming does not add to
                    // the total again.
                    this.@this.dataflowNameResolutionBlockCompletionCounter.IncrementTotal();
                }

                try
                {
                    if (!resuming)
                    {
                        this.awaiter = this.block.Completion.GetAwaiter();

                        if (!this.awaiter.IsCompleted)
                        {
                            // Set before registering the continuation, which may run on another
                            // thread immediately.
                            this.ResumptionPoint = 1;
                            // The builder boxes the machine on this first suspension and later
                            // resumes the boxed copy.
                            this.Data.MethodBuilder.AwaitUnsafeOnCompleted(ref this.awaiter, ref this);
                            return;
                        }
                    }

                    // Throws for a faulted or canceled Completion, sending those endings to the
                    // catch below.
                    this.awaiter.GetResult();
                    this.@this.options.Logger.Debug<string, string, TaskStatus>(
                      "{descriptor:l}[{block}] dataflow block completed with status {status}", "WorkspaceCodeGraphTranslator", this.blockName,
                      this.block.Completion.Status);
                    this.awaiter = default(TaskAwaiter);
                }
                catch (Exception ex)
                {
                    // Cancellation is logged at Debug level; every other exception is logged as an
                    // Error together with the block's final status.
                    if (this.block.Completion.IsCanceled)
                    {
                        this.@this.options.Logger.Debug<string, string>(
                          "{descriptor:l}[{block}] dataflow block was canceled", "WorkspaceCodeGraphTranslator", this.blockName);
                    }
                    else
                    {
                        this.@this.options.Logger.Error( ex,
                          "{descriptor:l}[{block}] dataflow block completed with the exceptional status {status}", new object[]
                          {
                            "WorkspaceCodeGraphTranslator",
                            this.blockName,
                            this.block.Completion.Status
                          });
                    }
                }

                // Paired with IncrementTotal for every wait that gets this far, whatever the
                // block's final status.
                this.@this.dataflowNameResolutionBlockCompletionCounter.Increment();
                this.Data.MethodBuilder.SetResult(this.Data.Result);
            }
            catch (Exception ex)
            {
                // Only failures outside the inner try, such as in logging or counting, fault the
                // returned task.
                this.Data.MethodBuilder.SetException(ex);
            }
        }

        public void SetStateMachine(IAsyncStateMachine state) =>
           this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Starts a fresh copy of the name-resolution await machine with a new builder on each Invoke.
    /// </summary>
    [Serializable]
    internal sealed class AwaitNameResolutionBlockCompletionStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AwaitNameResolutionBlockCompletionStateMachine sm;

        public AwaitNameResolutionBlockCompletionStarter(AwaitNameResolutionBlockCompletionStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            AwaitNameResolutionBlockCompletionStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<AwaitNameResolutionBlockCompletionStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct TranslateWorkspaceStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<WorkspaceCodeGraphIndex>>
    {
        /// <summary>
        /// Builder and result slot; this machine's task yields a WorkspaceCodeGraphIndex.
        /// </summary>
        public TaskStateMachineData<WorkspaceCodeGraphIndex> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Activity stored in a field so it stays available across awaits.
        /// </summary>
        public Activity resource;
        /// <summary>
        /// FSharpRef is a class, so copying this struct copies only the reference. All copies,
        /// including the one a starter runs, read and write one shared cell.
        /// </summary>
        public FSharpRef<FSharpOption<WorkspaceCodeGraphIndex>> resultIndex;

        /// <summary>
        /// Shared ref cell, of the same type as the includedObjects fields of the collect, filter
        /// and iterate machines. A list placed in a cell is visible to every holder of that cell.
        /// </summary>
        public FSharpRef<FSharpList<QualifiedObjectReference>> includedObjects;

        /// <summary>
        /// One awaiter per Task&lt;Unit&gt; wait, each kept in a field so it survives the
        /// suspension at its await.
        /// </summary>
        public TaskAwaiter<Unit> awaiter;
        public TaskAwaiter<Unit> awaiter0;
        public TaskAwaiter<Unit> awaiter1;
        public TaskAwaiter<Unit> awaiter2;
        public TaskAwaiter<Unit> awaiter3;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<WorkspaceCodeGraphIndex>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<WorkspaceCodeGraphIndex> IResumableStateMachine<TaskStateMachineData<WorkspaceCodeGraphIndex>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    /// <summary>
    /// Starts the workspace translation machine; unlike the other starters, its Task yields a
    /// WorkspaceCodeGraphIndex.
    /// </summary>
    [Serializable]
    internal sealed class TranslateWorkspaceStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public TranslateWorkspaceStateMachine sm;

        public TranslateWorkspaceStateMachineStarter(TranslateWorkspaceStateMachine sm) => this.sm = sm;

        internal Task<WorkspaceCodeGraphIndex> Invoke()
        {
            TranslateWorkspaceStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<WorkspaceCodeGraphIndex>.Create();
            pr.Data.MethodBuilder.Start<TranslateWorkspaceStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct WriteCodeGraphStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Activity held across the write step's awaits.
        /// </summary>
        public Activity resource;
        /// <summary>
        /// Writer the code graph is written to; it is a reference, so every copy of this machine
        /// targets the same writer.
        /// </summary>
        public ICodeGraphWriter writer;

        /// <summary>
        /// Awaiters for the Task&lt;Unit&gt; steps of the write, kept in fields across suspensions.
        /// </summary>
        public TaskAwaiter<Unit> awaiter;
        public TaskAwaiter<Unit> awaiter0;
        public TaskAwaiter<Unit> awaiter1;
        public TaskAwaiter<Unit> awaiter2;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class WriteCodeGraphStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WriteCodeGraphStateMachine sm;

        public WriteCodeGraphStateMachineStarter(WriteCodeGraphStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            WriteCodeGraphStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<WriteCodeGraphStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct CompleteCodeGraphStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Writer shared by reference with whoever built this machine.
        /// </summary>
        public ICodeGraphWriter writer;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class CompleteCodeGraphStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CompleteCodeGraphStateMachine sm;

        public CompleteCodeGraphStateMachineStarter(CompleteCodeGraphStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            CompleteCodeGraphStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<CompleteCodeGraphStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct FlushCodeGraphStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Writer shared by reference with whoever built this machine.
        /// </summary>
        public ICodeGraphWriter writer;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class FlushCodeGraphStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FlushCodeGraphStateMachine sm;

        public FlushCodeGraphStateMachineStarter(FlushCodeGraphStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            FlushCodeGraphStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<FlushCodeGraphStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct CloseCodeGraphStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Writer shared by reference with whoever built this machine.
        /// </summary>
        public ICodeGraphWriter writer;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class CloseCodeGraphStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CloseCodeGraphStateMachine sm;

        public CloseCodeGraphStateMachineStarter(CloseCodeGraphStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            CloseCodeGraphStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<CloseCodeGraphStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct DisposeCodeGraphStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Writer shared by reference with whoever built this machine.
        /// </summary>
        public ICodeGraphWriter writer;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class DisposeCodeGraphStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DisposeCodeGraphStateMachine sm;

        public DisposeCodeGraphStateMachineStarter(DisposeCodeGraphStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            DisposeCodeGraphStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<DisposeCodeGraphStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    /// <summary>
    /// Stateless projection that returns a symbol index node's Descriptor.
    /// </summary>
    [Serializable]
    internal sealed class ObjectSymbolNodeDescriptorSelector : FSharpFunc<ObjectSymbolIndexNode, ObjectDescriptor>
    {
        [DebuggerNonUserCode]
        internal ObjectSymbolNodeDescriptorSelector()
        {
        }

        public override ObjectDescriptor Invoke(ObjectSymbolIndexNode node) => node.Descriptor;

        /// <summary>
        /// One shared instance, since the projection holds no state.
        /// </summary>
        internal static readonly ObjectSymbolNodeDescriptorSelector DescriptorSelectorInstance = new ObjectSymbolNodeDescriptorSelector();
    }

    /// <summary>
    /// Key projection over entries whose values are frozen string-to-int dictionaries. Together
    /// with ToOrdinalIgnoreCaseFrozenDictionary, it can rebuild such a map while keeping the int
    /// keys.
    /// </summary>
    internal static class SelectIntKeyOfFrozenEntry
    {
        internal static int Invoke(KeyValuePair<int, FrozenDictionary<string, int>> entry)
          => entry.Key;
    }

    internal static class ToOrdinalIgnoreCaseFrozenDictionary
    {
        /// <summary>
        /// Copies the inner dictionary into a new FrozenDictionary that uses OrdinalIgnoreCase. A
        /// lookup of "customer" then finds a key stored as "Customer", whatever comparer the source
        /// dictionary used. Freezing costs more up front in exchange for faster reads.
        /// </summary>
        internal static FrozenDictionary<string, int> Invoke(KeyValuePair<int, FrozenDictionary<string, int>> entry)
          => FrozenDictionary.ToFrozenDictionary<string, int>(entry.Value, StringComparer.OrdinalIgnoreCase);
    }

    internal partial struct CollectIncludedObjectsStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Shared cell for the objects to include; holders of the same cell see the list written
        /// into it.
        /// </summary>
        public FSharpRef<FSharpList<QualifiedObjectReference>> includedObjects;

        /// <summary>
        /// Shared cell for the objects to exclude, kept separate from the included list.
        /// </summary>
        public FSharpRef<FSharpList<QualifiedObjectReference>> excludedObjects;

        /// <summary>
        /// Activity stored in a field so it stays available across awaits.
        /// </summary>
        public Activity resource;

        public TaskAwaiter<Unit> awaiter;
        /// <summary>
        /// Unlike the other awaiters here, this one waits on a non-generic Task.
        /// </summary>
        public TaskAwaiter awaiter0;
        public TaskAwaiter<Unit> awaiter1;
        public TaskAwaiter<Unit> awaiter2;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class CollectIncludedObjectsStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public CollectIncludedObjectsStateMachine sm;

        public CollectIncludedObjectsStateMachineStarter(CollectIncludedObjectsStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            CollectIncludedObjectsStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<CollectIncludedObjectsStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct FilterObjectsStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Same pair of shared cells as the collect machine has; since both are references, a list
        /// written into one is seen by every holder of that cell.
        /// </summary>
        public FSharpRef<FSharpList<QualifiedObjectReference>> includedObjects;

        public FSharpRef<FSharpList<QualifiedObjectReference>> excludedObjects;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class FilterObjectsStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FilterObjectsStateMachine sm;

        public FilterObjectsStateMachineStarter(FilterObjectsStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            FilterObjectsStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<FilterObjectsStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct FinalizeTranslatorStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class FinalizeTranslatorStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FinalizeTranslatorStateMachine sm;

        public FinalizeTranslatorStateMachineStarter(FinalizeTranslatorStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            FinalizeTranslatorStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<FinalizeTranslatorStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct ShutdownTranslatorStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class ShutdownTranslatorStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ShutdownTranslatorStateMachine sm;

        public ShutdownTranslatorStateMachineStarter(ShutdownTranslatorStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            ShutdownTranslatorStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<ShutdownTranslatorStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    internal partial struct IterateObjectsStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        public FSharpRef<FSharpList<QualifiedObjectReference>> includedObjects;

        public Activity resource;

        /// <summary>
        /// Shared cell holding an optional int. Because it is a reference, a value written during
        /// iteration stays readable by any ObjectIterationFailure built from the same cell.
        /// </summary>
        public FSharpRef<FSharpOption<int>> currentObjectRef;

        public TaskAwaiter<Unit> awaiter;
        /// <summary>
        /// These three awaiters wait on non-generic Tasks; awaiter waits on a Task&lt;Unit&gt;.
        /// </summary>
        public TaskAwaiter awaiter0;
        public TaskAwaiter awaiter1;
        public TaskAwaiter awaiter2;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class IterateObjectsStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public IterateObjectsStateMachine sm;

        public IterateObjectsStateMachineStarter(IterateObjectsStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            IterateObjectsStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<IterateObjectsStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    [Serializable]
    internal sealed partial class ObjectIterationFailure : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Cell of the same type as IterateObjectsStateMachine.currentObjectRef; it is read at
        /// failure time, so it shows the value last written to it.
        /// </summary>
        public FSharpRef<FSharpOption<int>> currentObjectRef;

        public Exception ex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<Unit> result;

        /// <summary>
        /// Stores the cell, the exception and the result cell. No work happens until Invoke.
        /// </summary>
        [DebuggerNonUserCode]
        internal ObjectIterationFailure(
          FSharpRef<FSharpOption<int>> currentObjectRef,
          Exception ex,
          FSharpRef<Unit> result)
        {
            this.currentObjectRef = currentObjectRef;
            this.ex = ex;
            this.result = result;
        }
    }

    internal partial struct FindIndexStateMachine : IAsyncStateMachine,
        IResumableStateMachine<TaskStateMachineData<Unit>>
    {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;

        public WorkspaceCodeGraphTranslator @this;

        /// <summary>
        /// Shared cell of the same type as the workspace machine's resultIndex; writes through it
        /// are seen by every holder of the cell.
        /// </summary>
        public FSharpRef<FSharpOption<WorkspaceCodeGraphIndex>> resultIndex;

        public void SetStateMachine(IAsyncStateMachine state) =>
          this.Data.MethodBuilder.SetStateMachine(state);

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => this.ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data
        {
            get => this.Data;
            set => this.Data = value;
        }
    }

    [Serializable]
    internal sealed class FindIndexStateMachineStarter
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FindIndexStateMachine sm;

        public FindIndexStateMachineStarter(FindIndexStateMachine sm) => this.sm = sm;

        internal Task<Unit> Invoke()
        {
            FindIndexStateMachine pr = this.sm;
            pr.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            pr.Data.MethodBuilder.Start<FindIndexStateMachine>(ref pr);
            return pr.Data.MethodBuilder.Task;
        }
    }

    /// <summary>
    /// Key projection over TypeId-keyed entries whose values map strings to ints.
    /// </summary>
    internal static class SelectTypeIdKey
    {
        internal static TypeId Invoke(KeyValuePair<TypeId, IReadOnlyDictionary<string, int>> entry) => entry.Key;
    }

    /// <summary>
    /// Key and value projections for string-to-int entries, usable as a pair to rebuild such a map.
    /// </summary>
    internal static class SelectNameKey
    {
        internal static string Invoke(KeyValuePair<string, int> entry) => entry.Key;
    }

    internal static class SelectNameValue
    {
        internal static int Invoke(KeyValuePair<string, int> entry) => entry.Value;
    }

    /// <summary>
    /// Key projection over entries whose values are int-to-int dictionaries; pairs with
    /// ToFrozenIntDictionary.
    /// </summary>
    internal static class SelectNestedIntKey
    {
        internal static int Invoke(KeyValuePair<int, IReadOnlyDictionary<int, int>> entry) => entry.Key;
    }

    internal static class ToFrozenIntDictionary
    {
        /// <summary>
        /// A null comparer selects the default equality comparer for int. The copy is a frozen
        /// dictionary, which reads faster and cannot be changed afterwards.
        /// </summary>
        internal static FrozenDictionary<int, int> Invoke(KeyValuePair<int, IReadOnlyDictionary<int, int>> entry) =>
            FrozenDictionary.ToFrozenDictionary<int, int>(entry.Value, comparer: null);
    }

    /// <summary>
    /// Defers the call to startDataflow until Invoke; each Invoke makes a new call and returns the
    /// Task it produces.
    /// </summary>
    [Serializable]
    internal sealed class StartDataflowInvoker : FSharpFunc<Unit, Task<WorkspaceCodeGraphIndex>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WorkspaceCodeGraphTranslator @this;

        public override Task<WorkspaceCodeGraphIndex> Invoke(Unit unitVar) =>
          this.@this.startDataflow();
    }
}
