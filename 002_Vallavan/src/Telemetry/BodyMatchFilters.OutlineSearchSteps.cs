/*
 * Builds the cancellable-task steps that answer an outline search request: request advisories are
 * recorded, the selection clauses are compiled, the workspace outline query is started, and its
 * result goes to a continuation. OutlineClosure is the entry point; calling it runs
 * OutlineUnitClosure at once, so the advisory is already in the shared messages list before any
 * step runs, and then it joins that finished step with a deferred remainder. OutlineSearchClosure
 * turns a clause compile error into a failed result through ResultAssignStep, and otherwise starts
 * OutlineQuery.run and gives its awaiter and an OutlineResultHandler to OutlineAwaitStep. The
 * Sequenced and Delayed classes chain steps with ResumableCode.CombineDynamic or build a step only
 * when it is invoked, and the Completed classes are steps that finish at once. Every step works on
 * one state machine passed by reference, whose Data.Result holds the final value.
 */
#pragma warning disable 1182

namespace Telemetry
{
    using global::System;
    using global::System.Diagnostics;
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::Microsoft.FSharp.Core;
    using global::IcedTasks;
    using global::System.Threading;
    using global::System.Threading.Tasks;
    using global::System.Collections.Generic;
    using global::Microsoft.FSharp.Collections;
    using global::Vallavan.Services.ModelContextProtocol.Data;
    
    internal static partial class BodyMatchFilters
    {
        internal sealed partial class DelayedStepRunner {
            /// <summary>
            /// Calls the stored generator on each Invoke and runs the step it returns against the
            /// same state machine, so the step is built only when this runner is reached, not when
            /// the runner is constructed; the returned bool is passed through unchanged, true
            /// meaning the step finished and false meaning it suspended.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return this.generator.Invoke(null).Invoke(ref sm);
            }
        }
        
        /// <summary>
        /// Joins a step that yields no value with a step that yields the outline result, so the
        /// pair behaves as one result-producing step that runs task1 and then task2.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedStep {
            /// <summary>
            /// The first step; it produces no value of its own and must finish before task2 starts.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task1;
            /// <summary>
            /// The second step; whatever it leaves in the state machine's Data.Result is the result
            /// of the pair.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>> task2;
            public SequencedStep(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>> task2) {
                this.task1 = task1;
                this.task2 = task2;
            }
            /// <summary>
            /// CombineDynamic runs task1; if task1 finishes in this call, task2 runs straight after
            /// it and its bool is returned; if task1 suspends, false is returned and task2 is
            /// chained so that it runs once task1 resumes and finishes, keeping the order either
            /// way.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>(ref sm, this.task1, this.task2);
            }
        }
        
        /// <summary>
        /// Entry step of the outline search: it holds everything the search needs and, when
        /// invoked, hands the same values to the later stages. The messages list is shared by
        /// reference, so text added by any stage is seen by every other stage that holds the list.
        /// </summary>
        [Serializable()]
        internal sealed class OutlineClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>> {
            /// <summary>
            /// The tool instance whose symbols field is later read to build the outline query
            /// options.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool Tool;
            public global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request;
            public global::System.Threading.CancellationToken ct;
            /// <summary>
            /// Identifies the object whose outline is requested; it is passed unchanged to both the
            /// query options and the result handler.
            /// </summary>
            public int objectSymbol;
            public global::Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind;
            public string objectName;
            /// <summary>
            /// Paging to apply to the result, carried through as given to the result handler.
            /// </summary>
            public global::PageRange<int, int> paging;
            /// <summary>
            /// Whether a summary is wanted; this stage only carries it on to the result handler.
            /// </summary>
            public bool isSummary;
            /// <summary>
            /// Advisory texts collected for the reply; the same instance is passed to
            /// OutlineUnitClosure and to the remainder, never copied here.
            /// </summary>
            public global::System.Collections.Generic.List<string> messages;
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OutlineClosure(global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request, global::System.Threading.CancellationToken ct, int objectSymbol, global::Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind, string objectName, global::PageRange<int, int> paging, bool isSummary, global::System.Collections.Generic.List<string> messages) {
                this.Tool = tool;
                this.request = request;
                this.ct = ct;
                this.objectSymbol = objectSymbol;
                this.mcpObjectKind = mcpObjectKind;
                this.objectName = objectName;
                this.paging = paging;
                this.isSummary = isSummary;
                this.messages = messages;
            }

            /// <summary>
            /// Reports the request-level advisories first, then continues with the clause checks
            /// and the search.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
                // The advisory check runs here, during this call and not when the returned step
                // runs, so a paging-with-summary note is in messages before the search even
                // starts; what is kept is only the step it returns, which finishes at once.
                var advisories = new OutlineUnitClosure(this.request, this.messages).Invoke(null);
                // The rest of the work is only captured here, with the same values this closure
                // holds, so nothing of the search runs until that step is reached.
                var rest = new OutlineClosureArgs(this.Tool, this.request, this.ct, this.objectSymbol, this.mcpObjectKind, this.objectName, this.paging, this.isSummary, this.messages);
                // TaskSequence receives the finished advisory step first and the remainder second;
                // the remainder is wrapped in DelayedStepRunner so that its step is only built
                // when the runner is invoked.
                return new(new TaskSequence(advisories, new(new DelayedStepRunner(rest).Invoke)).Invoke);
            }
        }
        
        /// <summary>
        /// A step that reports completion at once and writes nothing into Data.Result.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedResultStep {
            /// <summary>
            /// Returning true tells the state machine that this step finished in this call without
            /// suspending.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return true;
            }
        }
        
        /// <summary>
        /// Defers building a no-value step until the moment it is run, by holding a generator
        /// instead of the step itself.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DelayedUnitStep {
            /// <summary>
            /// Called with unit each time Invoke runs; a new step is produced on each call.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit>> generator;
            public DelayedUnitStep(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit>> generator) {
                this.generator = generator;
            }
            /// <summary>
            /// Builds the step from the generator and runs it at once against the same state
            /// machine, returning its finished or suspended flag unchanged.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return this.generator.Invoke(null).Invoke(ref sm);
            }
        }
        
        /// <summary>
        /// Joins two steps that produce no value into one step that produces no value, with task2
        /// running only after task1 finishes.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedUnitStep {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task2;
            public SequencedUnitStep(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> task2) {
                this.task1 = task1;
                this.task2 = task2;
            }
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                // Same chaining as SequencedStep: task2 runs in this call if task1 finishes,
                // otherwise it is chained to run after task1 resumes and completes, and false is
                // returned meanwhile.
                return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit>(ref sm, this.task1, this.task2);
            }
        }
        
        /// <summary>
        /// A step that finishes at once and leaves Data.Result as it is.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedOutlineStep {
            /// <summary>
            /// True means finished without suspending.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return true;
            }
        }
        
        /// <summary>
        /// Checks the request for option combinations that are allowed but have no effect and
        /// records a note for each in the shared messages list.
        /// </summary>
        [Serializable()]
        internal sealed class OutlineUnitClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// The incoming request; only its output format and paging are read here.
            /// </summary>
            public global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request;
            /// <summary>
            /// The list the note is appended to, shared with the other stages.
            /// </summary>
            public global::System.Collections.Generic.List<string> messages;
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OutlineUnitClosure(global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request, global::System.Collections.Generic.List<string> messages) {
                this.request = request;
                this.messages = messages;
            }

            /// <summary>
            /// A summary reports counts over the whole selection, so paging asked for with it is
            /// ignored, and said so.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Microsoft.FSharp.Core.Unit> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
                // When output is absent the null-conditional gives null, so format is null both
                // when there is no output and when output has no format.
                var format = this.request.output?.Value.format;
                // The note is added only when all three hold: a format is present, it is Summary,
                // and paging was given. For example, output with format Summary plus any paging
                // adds one message; the same request without paging, or with another format, adds
                // nothing.
                if (format != null && format.Value == global::Vallavan.Services.ModelContextProtocol.Data.McpOutlineFormat.Summary && this.request.paging != null)
                    this.messages.Add("'paging' is ignored with output.format='summary': the summary counts the whole selection.");
                // The check has already run above, so the step returned here has nothing left to
                // do and finishes at once.
                return new(CompletedUnitStep.Invoke);
            }
        }
        
        /// <summary>
        /// The finished no-value step returned by OutlineUnitClosure.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedUnitStep {
            /// <summary>
            /// True means finished in this call.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return true;
            }
        }
        
        /// <summary>
        /// Another step that finishes at once without writing a result.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedStep {
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                return true;
            }
        }
        
        /// <summary>
        /// Compiles the selection clauses and, if that succeeds, starts the outline query and hands
        /// its outcome to OutlineResultHandler; a compile error ends the search with a failed
        /// result before any query is started.
        /// </summary>
        [Serializable()]
        internal sealed class OutlineSearchClosure : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>> {
            public global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool Tool;
            public global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request;
            public global::System.Threading.CancellationToken ct;
            public int objectSymbol;
            public global::Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind;
            public string objectName;
            public global::PageRange<int, int> paging;
            public bool isSummary;
            /// <summary>
            /// Passed on to OutlineResultHandler, so later stages can add to the same notes.
            /// </summary>
            public global::System.Collections.Generic.List<string> messages;
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal OutlineSearchClosure(global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool tool, global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.Request request, global::System.Threading.CancellationToken ct, int objectSymbol, global::Vallavan.Services.ModelContextProtocol.Data.McpObjectKind mcpObjectKind, string objectName, global::PageRange<int, int> paging, bool isSummary, global::System.Collections.Generic.List<string> messages) {
                this.Tool = tool;
                this.request = request;
                this.ct = ct;
                this.objectSymbol = objectSymbol;
                this.mcpObjectKind = mcpObjectKind;
                this.objectName = objectName;
                this.paging = paging;
                this.isSummary = isSummary;
                this.messages = messages;
            }
            /// <summary>
            /// Clause compilation and the start of the query both happen during this call; only
            /// waiting on the query is left to the returned step.
            /// </summary>
            public override global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar) {
                // Compiling uses both the selection and the extensions option from the request, so
                // the extensions choice can affect whether compiling succeeds.
                global::Microsoft.FSharp.Core.FSharpResult<global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause>, string> compileResult = global::Vallavan.Services.ModelContextProtocol.Tools.SearchObjectOutlineTool.compileClauses(this.request.selection, this.request.extensions);
                // In an F# Result, tag 0 is Ok, so any other tag is the Error case carrying a
                // message.
                if (compileResult.Tag != 0) {
                    string msg = compileResult.ErrorValue;
                    // The compile message becomes the failure detail, tagged as an invalid pattern
                    // error.
                    global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult> err = global::Vallavan.Services.ModelContextProtocol.Data.McpErrorModule.failureWithOpt<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>(global::Microsoft.FSharp.Core.FSharpOption<string>.Some(msg), global::Vallavan.Services.ModelContextProtocol.Data.McpError.InvalidPattern);
                    // ResultAssignStep stores the failure as the final result and finishes at
                    // once, so nothing after this point runs and no query is started.
                    return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>(new global::Telemetry.BodyMatchFilters.ResultAssignStep(err).Invoke);
                }
                // The compiled clauses are not used by the query; they go only to the result
                // handler.
                global::Microsoft.FSharp.Collections.FSharpList<global::Vallavan.Services.ModelContextProtocol.Tools.CompiledClause> clauses = compileResult.ResultValue;
                global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode> extensions = this.request.extensions;
                bool includeExtensions;
                // With no extensions option, the query leaves extensions out and, by the equality
                // check below, does not merge them either.
                if (extensions == null) {
                    includeExtensions = false;
                } else {
                    global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode mode = extensions.Value;
                    // Only the default value, DeltaOnly and MergeResolved include extensions; any
                    // other mode gives false. For example, Some DeltaOnly gives true and Some
                    // MergeResolved gives true, while None gives false.
                    includeExtensions = mode == default(global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode) || mode == global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode.DeltaOnly || mode == global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode.MergeResolved;
                }
                // The query starts here, before the returned step is run. The flag after
                // includeExtensions is true only when the option equals Some MergeResolved under
                // F# structural equality, so DeltaOnly gives includeExtensions true but this flag
                // false, and None gives false for both. The cancellation token is passed through
                // to the query.
                global::System.Runtime.CompilerServices.TaskAwaiter<global::Vallavan.Services.WorkspaceQuery.OutlineQueryResult> t = global::Vallavan.Services.WorkspaceQuery.OutlineQuery.run(new global::Vallavan.Services.WorkspaceQuery.OutlineQueryOptions(this.Tool.symbols, this.objectSymbol, includeExtensions, global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode>>(this.request.extensions, global::Microsoft.FSharp.Core.FSharpOption<global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode>.Some(global::Vallavan.Services.ModelContextProtocol.Data.McpExtensionsMode.MergeResolved)), this.ct)).GetAwaiter();
                // The handler gets the compiled clauses along with the captured values but not the
                // request, so any request detail it needs must be among those values.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Services.WorkspaceQuery.OutlineQueryResult, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>> continuation = new global::Telemetry.BodyMatchFilters.OutlineResultHandler(this.Tool, this.ct, this.objectSymbol, this.mcpObjectKind, this.objectName, this.paging, this.isSummary, this.messages, clauses);
                // OutlineAwaitStep receives the awaiter of the query already started and the
                // handler that is to receive its OutlineQueryResult.
                return new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>(new global::Telemetry.BodyMatchFilters.OutlineAwaitStep(t, continuation).Invoke);
            }
        }
        
        /// <summary>
        /// A step that sets a ready-made value as the final result and finishes at once; here it
        /// carries the clause compile failure.
        /// </summary>
        [Serializable()]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName()]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ResultAssignStep {
            /// <summary>
            /// The result written into the state machine when this step runs.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult> value;
            public ResultAssignStep(global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult> value) {
                this.value = value;
            }
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Tools.OutlineMcpData.AlOutlineResult>>>> sm) {
                // This write is what the awaiting caller gets, since Data.Result holds the value
                // the task completes with; returning true after it marks the step finished without
                // suspending.
                sm.Data.Result = this.value;
                return true;
            }
        }
    }
}
