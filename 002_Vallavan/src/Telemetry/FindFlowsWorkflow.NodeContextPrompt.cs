/*
 * Defines the parts of a cancellable, resumable task whose final value is a Result of RdfOutput,
 * delivered through an AsyncTaskMethodBuilder. Two closure types hold the prompt inputs: a node
 * id, frontier and edge pairs, a context flag with context node paths, optional hint strings, and
 * one shared StringBuilder for output. The small step types each run a piece of resumable code
 * against the same state machine, passed by ref. Some steps just report that they finished, some
 * build their code only when reached, and some run a unit-producing part before the part that
 * produces the result. The edge loop pulls (int, int) pairs from one shared enumerator: the
 * condition calls MoveNext, and the body step reads Current and passes both ints to a curried
 * function, so each MoveNext must return true before the body runs.
 */
namespace Telemetry
{
    internal static partial class FindFlowsWorkflow
    {
        /// <summary>
        /// A step that reports completion at once. It leaves the state machine untouched and
        /// returns true, which in FSharp.Core resumable code means the step finished without
        /// suspending. Anything sequenced after it therefore runs in the same call.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompletedStep
        {
            /// <summary>
            /// It is static and captures nothing. sm is taken by ref only to match the resumable
            /// code signature, and every call gives the same answer.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 return true; 
            }
        }

        [global::System.Serializable]
        internal sealed partial class NodeContextPromptWithHints : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
            /// <summary>
            /// Id of the node the prompt is for. It is copied in as an int, so later changes to the
            /// caller's variable do not reach this closure.
            /// </summary>
            public int nodeId;
            /// <summary>
            /// Frontier entries as int pairs. ImmutableArray is a struct over a backing array, so
            /// storing it copies the wrapper and shares the elements.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> frontierNodes;
            /// <summary>
            /// Edges as (int, int) pairs, the same shape the edge loop below splits into Item1 and
            /// Item2.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> edges;
            /// <summary>
            /// Flag for whether context goes into the prompt. It is stored next to the paths it
            /// refers to.
            /// </summary>
            public bool includeContext;
            /// <summary>
            /// Context node paths, stored whatever the flag's value, because the constructor keeps
            /// every argument as given.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextNodePaths;
            /// <summary>
            /// Optional hint found only on this variant; NodeContextPromptBuilder has no such
            /// field. An F# None is represented as null, so read it through the option helpers
            /// rather than dereferencing it.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<string> noFlowHint;
            /// <summary>
            /// Second optional hint, which both closure types carry. None again arrives as null.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<string> opaqueIdsHint;
            /// <summary>
            /// The buffer that text is written into. It is held by reference, so every holder of
            /// the same StringBuilder sees the same contents, and StringBuilder gives no protection
            /// against concurrent writers.
            /// </summary>
            public global::System.Text.StringBuilder Output;

            /// <summary>
            /// Only stores its arguments and checks none of them, so a default ImmutableArray, a
            /// null option or a null builder passes through unchanged.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NodeContextPromptWithHints(int nodeId, global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> frontierNodes, global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> edges, bool includeContext, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextNodePaths, global::Microsoft.FSharp.Core.FSharpOption<string> noFlowHint, global::Microsoft.FSharp.Core.FSharpOption<string> opaqueIdsHint, global::System.Text.StringBuilder output) {
                this.nodeId = nodeId;
                this.frontierNodes = frontierNodes;
                this.edges = edges;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.noFlowHint = noFlowHint;
                this.opaqueIdsHint = opaqueIdsHint;
                // The one field whose name differs in case from its parameter. The reference is
                // stored and the builder's contents are not copied.
                this.Output = output;
            }
        }

        /// <summary>
        /// Wraps a function that produces resumable code. Invoke calls it with unit and then runs
        /// the returned code on the same state machine, so the code is built only when execution
        /// reaches this step.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class GeneratorStep
        {
            /// <summary>
            /// Function from unit to the code that yields the Result of RdfOutput, that is, the
            /// part that produces the task's final value.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;
            /// <summary>
            /// Stores the generator without calling it; nothing runs until Invoke.
            /// </summary>
            public GeneratorStep(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator) {
                this.generator = generator;
            }

            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 // Unit is represented as null in F#, so Invoke(null) is an ordinary call with the
                 // unit argument. The inner code's bool is returned unchanged: true if it
                 // finished, false if it suspended and will be resumed through sm.
                 return generator.Invoke(null).Invoke(ref sm); 
            }
        }

        /// <summary>
        /// Joins two pieces of resumable code into one. task1 yields unit and task2 yields the
        /// Result of RdfOutput, so effect-only work comes first and the step that produces the
        /// value comes last.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequencedTask
        {
            /// <summary>
            /// First part. Its unit value is discarded, so only its effects and whether it
            /// completes matter.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1;
            /// <summary>
            /// Second part, whose Result of RdfOutput becomes the result of the combined code.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2;
            /// <summary>
            /// Both parts are stored and neither is run here.
            /// </summary>
            public SequencedTask(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2) {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 // CombineDynamic runs task1. If task1 returns true, task2 runs at once in the
                 // same call; if task1 suspends, task2 runs only after task1 resumes and
                 // completes. An exception from task1 propagates out of this call, so task2 is
                 // never reached.
                 return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, task1, task2); 
            }
        }

        /// <summary>
        /// Another step that completes at once without touching the state machine. Any step
        /// sequenced after it runs straight through in the same call.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ImmediateStep
        {
            /// <summary>
            /// It keeps no state, so calling it repeatedly or from different machines always yields
            /// true.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 return true; 
            }
        }

        /// <summary>
        /// Behaves like ImmediateStep: it returns true, keeps no state, and gives the same outcome
        /// no matter how often it is called.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class AlwaysReadyStep
        {
            /// <summary>
            /// The sm argument is ignored; only the true result, meaning no suspension, affects the
            /// caller.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 return true; 
            }
        }

        /// <summary>
        /// Same shape as GeneratorStep. It holds a function from unit to code and builds that code
        /// only when Invoke is reached, so any work in the generator happens at that point and not
        /// when this object is created.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class DelayedGeneratorStep
        {
            /// <summary>
            /// Generator whose code yields the Result of RdfOutput. It is called afresh on each
            /// Invoke.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;
            /// <summary>
            /// Stores the generator without calling it.
            /// </summary>
            public DelayedGeneratorStep(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator) {
                this.generator = generator;
            }

            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 // Builds the code by calling the generator with unit, which is null, and runs it
                 // on the same state machine. The returned bool is the inner code's completion
                 // flag, passed back unchanged.
                 return generator.Invoke(null).Invoke(ref sm); 
            }
        }

        /// <summary>
        /// Sequences two pieces of code like SequencedTask: the unit-producing task1 first, then
        /// the result-producing task2, both over the same state machine.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ChainedTask
        {
            /// <summary>
            /// First part. It yields only unit, so its effects and its completion decide when task2
            /// may start.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1;
            /// <summary>
            /// Second part. Its Result of RdfOutput is the value of the combined code.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2;
            /// <summary>
            /// Keeps both parts and runs neither until Invoke.
            /// </summary>
            public ChainedTask(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2) {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 // If task1 completes synchronously, task2 runs immediately. Otherwise
                 // CombineDynamic defers task2 until task1 resumes and finishes. The type
                 // arguments fix task2 as the only part that can carry the result.
                 return global::Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, task1, task2); 
            }
        }

        [global::System.Serializable]
        internal sealed partial class NodeContextPromptBuilder : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
            /// <summary>
            /// Same inputs as NodeContextPromptWithHints except that it has no noFlowHint field.
            /// The node id is copied in as an int.
            /// </summary>
            public int nodeId;
            /// <summary>
            /// Frontier pairs, sharing the backing array of the ImmutableArray that was passed in.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> frontierNodes;
            /// <summary>
            /// Edge pairs in the same (int, int) form the edge loop consumes.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> edges;
            /// <summary>
            /// Context flag, stored alongside the paths.
            /// </summary>
            public bool includeContext;
            /// <summary>
            /// Context node paths, kept whatever the flag's value.
            /// </summary>
            public global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextNodePaths;
            /// <summary>
            /// The only hint this variant holds. None is represented as null.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpOption<string> opaqueIdsHint;
            /// <summary>
            /// Output buffer held by reference, so text written through it appears in the caller's
            /// builder.
            /// </summary>
            public global::System.Text.StringBuilder Output;

            /// <summary>
            /// Stores each argument in the field of the same name and performs no checks.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NodeContextPromptBuilder(int nodeId, global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> frontierNodes, global::System.Collections.Immutable.ImmutableArray<global::System.Tuple<int, int>> edges, bool includeContext, global::System.Collections.Immutable.ImmutableArray<global::Vallavan.Graph.GraphNodePath> contextNodePaths, global::Microsoft.FSharp.Core.FSharpOption<string> opaqueIdsHint, global::System.Text.StringBuilder output) {
                this.nodeId = nodeId;
                this.frontierNodes = frontierNodes;
                this.edges = edges;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.opaqueIdsHint = opaqueIdsHint;
                // The same builder instance is kept, not a copy.
                this.Output = output;
            }
        }

        /// <summary>
        /// Step that always reports readiness: it returns true and never touches the state machine,
        /// so whatever follows it runs without suspending.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class ReadyCheck
        {
            /// <summary>
            /// Static and stateless; every call returns the same value.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 return true; 
            }
        }

        /// <summary>
        /// Another step that reports completion at once, with no state and no effect on sm.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class CompleteCheck
        {
            /// <summary>
            /// The ref parameter only matches the resumable code signature; it is neither read nor
            /// written.
            /// </summary>
            internal static bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 return true; 
            }
        }

        /// <summary>
        /// Body of the loop over edge pairs. On each pass it reads the enumerator's current pair
        /// and runs the code that Body builds from its two ints.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class ForEachEdgeStep
        {
            /// <summary>
            /// Curried function: the first argument receives Item1 of the pair and the second
            /// receives Item2, and together they produce unit-yielding resumable code for that
            /// edge.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>>> Body;
            /// <summary>
            /// The same enumerator instance that EnumeratorMoveNext advances. If the two held
            /// different enumerators, Current here would not match the pair that MoveNext just
            /// produced.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> Enumerator;
            /// <summary>
            /// Stores the body and the enumerator, and does not advance the enumerator.
            /// </summary>
            public ForEachEdgeStep(global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.FSharpFunc<int, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>>> body, global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> enumerator) {
                this.Body = body;
                this.Enumerator = enumerator;
            }

            /// <summary>
            /// Precondition: MoveNext must have returned true just before this call, because
            /// Current is not defined before the first MoveNext or after it returns false.
            /// </summary>
            internal bool Invoke(ref global::Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm) {
                 // Example: if Current is (3, 7), InvokeFast applies Body to 3 and then 7 in one
                 // call, and the resulting code runs on sm. Its bool tells whether that edge's
                 // work finished or suspended.
                 var edge = Enumerator.Current; return global::Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>>(Body, edge.Item1, edge.Item2).Invoke(ref sm); 
            }
        }

        /// <summary>
        /// Loop condition as an F# function from unit to bool. Each call advances the shared edge
        /// enumerator by one pair.
        /// </summary>
        [global::System.Serializable]
        internal sealed class EnumeratorMoveNext : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, bool>
        {
            /// <summary>
            /// Must be the same instance that ForEachEdgeStep reads Current from.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> Enumerator;
            /// <summary>
            /// Keeps the enumerator reference and does not advance it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal EnumeratorMoveNext(global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> enumerator) {
                this.Enumerator = enumerator;
            }
            /// <summary>
            /// Call it once before every body step. The first call moves to the first pair, and on
            /// an empty edge array the first call returns false, so the body never runs.
            /// </summary>
            public override bool Invoke(global::Microsoft.FSharp.Core.Unit unitVar0) {
                 // After this returns false the sequence is exhausted and Current must not be
                 // read. Later calls keep returning false.
                 return Enumerator.MoveNext(); 
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.@Auto, CharSet = global::System.Runtime.InteropServices.CharSet.@Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class EdgeLoopStateMachine
        {
            /// <summary>
            /// Enumerator over the (int, int) edge pairs that the loop walks. It is stored so that
            /// the position survives a suspension and resumption of the state machine.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> EdgeEnumerator;
            /// <summary>
            /// Code run for each pair. It yields unit, so only its effects and its completion
            /// matter.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> body;
            /// <summary>
            /// Stores the enumerator and the body without moving the enumerator or running any
            /// code.
            /// </summary>
            public EdgeLoopStateMachine(global::System.Collections.Generic.IEnumerator<global::System.Tuple<int, int>> edgeEnumerator, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<global::Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> body) {
                this.EdgeEnumerator = edgeEnumerator;
                this.body = body;
            }
        }
    }
}
