/*
 * Builds F# async computations for two jobs: loading a workspace symbol index into a
 * LoadedSymbolIndex, and starting a code graph service behind a Spectre.Console progress bar. For
 * loading, SymbolIndexLoader runs the index computation and hands the result to StrictIndexCheck,
 * which can reject it; a do-nothing step is sequenced ahead of LoadedIndexFactory, which then
 * builds the loaded index from the index value and a cache handle. For the graph,
 * ProgressDisplayAsync opens a progress display and ProgressTaskRunner drives
 * ProgressTaskStateMachine, which adds one task, starts the service and awaits it.
 * StartProgressReporter turns each progress report into the bar's description and value. Each step
 * object keeps its inputs in fields set by its constructor and passes them on to the next step it
 * creates.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Spectre.Console;
using Vallavan.Basis;
using Vallavan.Graph;
using Vallavan.Index.Symbol;
using Vallavan.Workspace;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Vallavan.PrismCmd;

public static partial class Report {
    /// <summary>
    /// Continuation that ignores its unit argument and returns the async it was built with, so an
    /// already-built computation can stand where a Unit-to-async function is required.
    /// </summary>
    internal sealed class AsyncThunk : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>> {
        public FSharpAsync<LoadedSymbolIndex> computation2;

        internal AsyncThunk(FSharpAsync<LoadedSymbolIndex> computation2) {
            this.computation2 = computation2;
        }

        public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unitVar0) {
            return computation2;
        }
    }

    /// <summary>
    /// When activated, runs computation1 and, once that yields unit, runs the async produced by
    /// part2; that async's LoadedSymbolIndex completes ctxt.
    /// </summary>
    internal sealed class SequencedAsyncStep : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn> {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>> part2;

        internal SequencedAsyncStep(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>> part2) {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt) {
            return AsyncPrimitives.Bind<LoadedSymbolIndex, Unit>(ctxt, computation1, part2);
        }
    }

    /// <summary>
    /// Continuation that receives the computed workspace index and decides whether it may become a
    /// LoadedSymbolIndex.
    /// </summary>
    internal sealed class StrictIndexCheck : FSharpFunc<ResetRef<WorkspaceSymbolIndex>, FSharpAsync<LoadedSymbolIndex>> {
        public bool isStrict;
        public SharedPackageCacheHandle cacheHandle;

        internal StrictIndexCheck(bool isStrict, SharedPackageCacheHandle cacheHandle) {
            this.isStrict = isStrict;
            this.cacheHandle = cacheHandle;
        }

        public override FSharpAsync<LoadedSymbolIndex> Invoke(ResetRef<WorkspaceSymbolIndex> symbols) {
            // In strict mode any compilation-unit error stops the load; for example a count of 3
            // with isStrict true throws, while the same count with isStrict false carries on. The
            // exception carries the index value.
            if (isStrict && symbols.Value.CompilationUnitErrorCount > 0) {
                throw new StrictSymbolIndexingException(symbols.Value, null);
            }

            // Zero is an async that completes with unit and does nothing; it only forms the first
            // half of the sequence below.
            FSharpAsync<Unit> check = ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            // Delay defers LoadedIndexFactory, so symbols.Value is read and LoadedSymbolIndex is
            // built only when the returned async runs, not when this continuation returns.
            FSharpAsync<LoadedSymbolIndex> loaded = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new LoadedIndexFactory(cacheHandle, symbols));
            FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>> continuation = new AsyncThunk(loaded);
            // Packs the sequence as an async: the empty step first, then the delayed construction
            // of the loaded index.
            return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new SequencedAsyncStep(check, continuation));
        }
    }

    /// <summary>
    /// Body of the symbol-loading async: runs computation for the workspace index and binds its
    /// result to StrictIndexCheck with the same strict flag and cache handle.
    /// </summary>
    internal sealed class SymbolIndexLoader : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn> {
        public bool isStrict;
        public SharedPackageCacheHandle cacheHandle;
        public FSharpAsync<ResetRef<WorkspaceSymbolIndex>> computation;

        internal SymbolIndexLoader(bool isStrict, SharedPackageCacheHandle cacheHandle, FSharpAsync<ResetRef<WorkspaceSymbolIndex>> computation) {
            this.isStrict = isStrict;
            this.cacheHandle = cacheHandle;
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt) {
            return AsyncPrimitives.Bind<LoadedSymbolIndex, ResetRef<WorkspaceSymbolIndex>>(ctxt, computation, new StrictIndexCheck(isStrict, cacheHandle));
        }
    }

    /// <summary>
    /// Reads symbols.Value when the delayed async starts, so it sees whatever the ResetRef holds at
    /// that moment.
    /// </summary>
    internal sealed class LoadedIndexFactory : FSharpFunc<Unit, FSharpAsync<LoadedSymbolIndex>> {
        public SharedPackageCacheHandle cacheHandle;
        public ResetRef<WorkspaceSymbolIndex> symbols;

        internal LoadedIndexFactory(SharedPackageCacheHandle cacheHandle, ResetRef<WorkspaceSymbolIndex> symbols) {
            this.cacheHandle = cacheHandle;
            this.symbols = symbols;
        }

        public override FSharpAsync<LoadedSymbolIndex> Invoke(Unit unitVar) {
            var loadedIdx = new LoadedSymbolIndex(symbols.Value, cacheHandle);
            // The async it returns completes at once with the freshly built index.
            return AsyncPrimitives.MakeAsync<LoadedSymbolIndex>(new LoadedIndexSuccess(loadedIdx));
        }
    }

    /// <summary>
    /// Completes the activation with the stored index; LoadedIndexFactory uses it as the last step
    /// of loading.
    /// </summary>
    internal sealed class LoadedIndexSuccess : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn> {
        public LoadedSymbolIndex value;

        internal LoadedIndexSuccess(LoadedSymbolIndex value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt) {
            return AsyncActivation<LoadedSymbolIndex>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Has the same body as LoadedIndexSuccess: it completes the activation with its stored index.
    /// </summary>
    internal sealed class LoadedIndexReturn : FSharpFunc<AsyncActivation<LoadedSymbolIndex>, AsyncReturn> {
        public LoadedSymbolIndex value;

        internal LoadedIndexReturn(LoadedSymbolIndex value) {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<LoadedSymbolIndex> ctxt) {
            return AsyncActivation<LoadedSymbolIndex>.Success(ctxt, value);
        }
    }

    /// <summary>
    /// Function that discards a double and returns unit, which is represented by null; one shared
    /// instance serves all callers.
    /// </summary>
    internal sealed class IgnoreDoubleFunc : FSharpFunc<double, Unit> {
        internal IgnoreDoubleFunc() {
        }

        public override Unit Invoke(double _arg1) {
            return null!;
        }

        internal static readonly IgnoreDoubleFunc Instance = new IgnoreDoubleFunc();
    }

    /// <summary>
    /// Factory for the graph-start async: each Invoke builds a new progress display with the
    /// columns from ProgressColumns.
    /// </summary>
    internal sealed class ProgressDisplayAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
        public ICodeGraphService graphService;
        public string taskTitle;
        public FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress;

        internal ProgressDisplayAsync(ICodeGraphService graphService, string taskTitle, FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress) {
            this.graphService = graphService;
            this.taskTitle = taskTitle;
            this.onProgress = onProgress;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar) {
            Progress progress = AnsiConsole.Progress().Columns(System.Linq.Enumerable.ToArray(ProgressColumns()));
            // StartAsync is called right here, so the display and the graph start begin as soon as
            // Invoke runs; the async returned below only awaits that task.
            FSharpAsync<Unit> computation = FSharpAsync.AwaitTask(
                progress.StartAsync<Unit>(new ProgressTaskRunner(graphService, taskTitle, onProgress).Invoke)
            );
            // UnitAsyncBind waits for the display task and then completes with unit through
            // UnitAsyncFactory.
            return AsyncPrimitives.MakeAsync<Unit>(new UnitAsyncBind(computation));
        }
    }

    /// <summary>
    /// Completes an activation with unit (null); one shared instance.
    /// </summary>
    internal sealed class UnitSuccessReturn : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        internal UnitSuccessReturn() {
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncActivation<Unit>.Success(ctxt, null!);
        }

        internal static readonly UnitSuccessReturn Instance = new UnitSuccessReturn();
    }

    /// <summary>
    /// Continuation that ignores its argument and returns an async completing with unit.
    /// </summary>
    internal sealed class UnitAsyncFactory : FSharpFunc<Unit, FSharpAsync<Unit>> {
        internal UnitAsyncFactory() {
        }

        public override FSharpAsync<Unit> Invoke(Unit _arg2) {
            return AsyncPrimitives.MakeAsync<Unit>(UnitSuccessReturn.Instance);
        }

        internal static readonly UnitAsyncFactory Instance = new UnitAsyncFactory();
    }

    /// <summary>
    /// Runs computation, then continues with UnitAsyncFactory, so the combined async yields unit
    /// once computation finishes.
    /// </summary>
    internal sealed class UnitAsyncBind : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
        public FSharpAsync<Unit> computation;

        internal UnitAsyncBind(FSharpAsync<Unit> computation) {
            this.computation = computation;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, UnitAsyncFactory.Instance);
        }
    }

    /// <summary>
    /// Called by the progress display with its context; copies its captured arguments into a new
    /// state machine for that context.
    /// </summary>
    internal sealed class ProgressTaskRunner {
        public ICodeGraphService graphService;
        public string taskTitle;
        public FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress;

        public ProgressTaskRunner(ICodeGraphService graphService, string taskTitle, FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress) {
            this.graphService = graphService;
            this.taskTitle = taskTitle;
            this.onProgress = onProgress;
        }

        internal Task<Unit> Invoke(ProgressContext ctx) {
            // The machine is a struct, so the copy set up here is the one that runs on the inline
            // path; the Task.Run path below passes it on by value.
            ProgressTaskStateMachine machine = default;
            machine.graphService = graphService;
            machine.taskTitle = taskTitle;
            machine.onProgress = onProgress;
            machine.ctx = ctx;

            // With no synchronization context and the default scheduler, the machine starts inline
            // on the current thread. Otherwise it is started inside Task.Run, so its steps up to
            // the first suspension run on a thread-pool thread.
            if (SynchronizationContext.Current == null && ReferenceEquals(TaskScheduler.Current, TaskScheduler.Default)) {
                machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
                machine.Data.MethodBuilder.Start(ref machine);
                return machine.Data.MethodBuilder.Task;
            }

            return Task.Run<Unit>(new ProgressTaskStarter(machine).Invoke);
        }
    }

    /// <summary>
    /// Hand-written async state machine: ResumptionPoint 0 means first entry, and 1 means it is
    /// resuming after the graph start suspended.
    /// </summary>
    internal struct ProgressTaskStateMachine : IAsyncStateMachine, IResumableStateMachine<TaskStateMachineData<Unit>> {
        public TaskStateMachineData<Unit> Data;
        public int ResumptionPoint;
        public ICodeGraphService graphService;
        public string taskTitle;
        public FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress;
        public ProgressContext ctx;
        public ProgressTask startingTask;
        public TaskAwaiter<Unit> awaiter;

        public void MoveNext() {
            try {
                // First entry only: creates the bar and starts the service. A resumed call skips
                // straight to collecting the result.
                if (ResumptionPoint != 1) {
                    ProgressTask task = ctx.AddTask(taskTitle);
                    // MaxValue 1.0 is the scale for the Value writes here and in
                    // StartProgressReporter; completion sets Value to 1.0 to fill the bar.
                    task.MaxValue = 1.0;
                    startingTask = task;
                    // Stays indeterminate until the first report that carries a percentage.
                    startingTask.IsIndeterminate = true;
                    // Progress<T> sends each report to the synchronization context captured when
                    // it is constructed, or to the thread pool if there is none, so reporter calls
                    // may arrive on other threads.
                    IProgress<CodeGraphStartProgressInfo> progress = new Progress<CodeGraphStartProgressInfo>(
                        new StartProgressReporter(onProgress, startingTask).Invoke
                    );
                    var computation = graphService.StartAsync(CodeGraphDetail.Procedural, progress);

                    // null is the F# None option, so no cancellation token is supplied.
                    // StartImmediateAsTask runs the computation on this thread until its first
                    // asynchronous wait.
                    awaiter = FSharpAsync.StartImmediateAsTask(computation, null).GetAwaiter();
                    // If the start is still pending, it records point 1 and registers this machine
                    // with the builder, which calls MoveNext again on completion and enters at
                    // GetResult.
                    if (!awaiter.IsCompleted) {
                        ResumptionPoint = 1;
                        Data.MethodBuilder.AwaitUnsafeOnCompleted(ref awaiter, ref this);
                        return;
                    }
                }

                // GetResult rethrows any failure of the graph start, and the catch below turns it
                // into a faulted task; on success the bar is filled.
                awaiter.GetResult();
                startingTask.Value = 1.0;
                // Clears the awaiter and the task reference before completing. Data.Result is not
                // assigned here, so it keeps its default, which serves as the unit result.
                awaiter = default;
                startingTask = null!;
                Data.MethodBuilder.SetResult(Data.Result);
            }
            catch (Exception ex) {
                Data.MethodBuilder.SetException(ex);
            }
        }

        /// <summary>
        /// Forwards a boxed copy of the machine to the builder, as IAsyncStateMachine requires.
        /// </summary>
        public void SetStateMachine(IAsyncStateMachine state) {
            Data.MethodBuilder.SetStateMachine(state);
        }

        int IResumableStateMachine<TaskStateMachineData<Unit>>.ResumptionPoint => ResumptionPoint;

        TaskStateMachineData<Unit> IResumableStateMachine<TaskStateMachineData<Unit>>.Data {
            get => Data;
            set => Data = value;
        }
    }

    /// <summary>
    /// Holds the machine by value for the Task.Run path; Invoke copies it once more and starts that
    /// copy with a new builder.
    /// </summary>
    internal sealed class ProgressTaskStarter {
        public ProgressTaskStateMachine Machine;

        public ProgressTaskStarter(ProgressTaskStateMachine machine) {
            Machine = machine;
        }

        internal Task<Unit> Invoke() {
            ProgressTaskStateMachine machine = Machine;
            machine.Data.MethodBuilder = AsyncTaskMethodBuilder<Unit>.Create();
            machine.Data.MethodBuilder.Start(ref machine);
            return machine.Data.MethodBuilder.Task;
        }
    }

    /// <summary>
    /// Progress callback that forwards each report to onProgress first and then mirrors it on the
    /// progress bar.
    /// </summary>
    internal sealed class StartProgressReporter {
        public FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress;
        public ProgressTask startingTask;

        public StartProgressReporter(FSharpFunc<CodeGraphStartProgressInfo, Unit> onProgress, ProgressTask startingTask) {
            this.onProgress = onProgress;
            this.startingTask = startingTask;
        }

        internal void Invoke(CodeGraphStartProgressInfo x) {
            onProgress.Invoke(x);

            ProgressInfo info;
            switch (x) {
                // Translator progress: the syntax and name-resolution cases set a description and
                // a percentage. A phase change only replaces the description, which leaves Value
                // and the indeterminate flag as they were.
                case CodeGraphStartProgressInfo.Provisioning1 provisioning1:
                    switch (provisioning1.Item) {
                        case WorkspaceCodeGraphTranslatorProgress.SyntaxTranslated syntaxTranslated:
                            SetProgressDescription(startingTask, "Syntax translated");
                            double progress4 = syntaxTranslated.Item.Percentage;
                            startingTask.IsIndeterminate = false;
                            startingTask.Value = progress4;
                            return;
                        case WorkspaceCodeGraphTranslatorProgress.NameResolutionTranslated nameResolutionTranslated:
                            SetProgressDescription(startingTask, "Name resolution translated");
                            double progress5 = nameResolutionTranslated.Item.Percentage;
                            startingTask.IsIndeterminate = false;
                            startingTask.Value = progress5;
                            return;
                        default:
                            // Any remaining translator case is treated as PhaseChanged through a
                            // cast, and its phase value's ToString becomes the description.
                            var phaseChanged = (WorkspaceCodeGraphTranslatorProgress.PhaseChanged)provisioning1.Item;
                            SetProgressDescription(startingTask, phaseChanged.Item.ToString());
                            return;
                    }
                // The Provisioning2, Activating and Recovering cases each carry a ProgressInfo, so
                // all three share the update after the switch; the default branch casts to
                // Recovering.
                case CodeGraphStartProgressInfo.Provisioning2 provisioning2:
                    info = provisioning2.Item;
                    break;
                case CodeGraphStartProgressInfo.Activating activating:
                    info = activating.Item;
                    break;
                default:
                    info = ((CodeGraphStartProgressInfo.Recovering)x).Item;
                    break;
            }

            // Shows the info title and its percentage, and switches the bar out of indeterminate
            // mode.
            SetProgressDescription(startingTask, info.Title);
            double progress = info.Progress.Percentage;
            startingTask.IsIndeterminate = false;
            startingTask.Value = progress;
        }
    }

    /// <summary>
    /// Progress callback that ignores every report and returns unit; one shared instance.
    /// </summary>
    internal sealed class GraphTaskCallbacks : FSharpFunc<CodeGraphStartProgressInfo, Unit> {
        internal GraphTaskCallbacks() {
        }

        public override Unit Invoke(CodeGraphStartProgressInfo _arg1) {
            return null!;
        }

        internal static readonly GraphTaskCallbacks Instance = new GraphTaskCallbacks();
    }

    /// <summary>
    /// Adds the given handler to the supervisor's ServiceChanged event and returns unit.
    /// </summary>
    internal sealed class ServiceChangedSubscriber : FSharpFunc<FSharpHandler<CodeGraphServiceSupervisorEvent>, Unit> {
        public ICodeGraphServiceSupervisor graphServiceSupervisor;

        internal ServiceChangedSubscriber(ICodeGraphServiceSupervisor graphServiceSupervisor) {
            this.graphServiceSupervisor = graphServiceSupervisor;
        }

        public override Unit Invoke(FSharpHandler<CodeGraphServiceSupervisorEvent> eventDelegate) {
            graphServiceSupervisor.ServiceChanged += eventDelegate;
            return null!;
        }
    }
}
