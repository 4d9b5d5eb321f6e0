/*
 * Builds resumable cancellable-task code that walks a sequence of Guid-keyed DependsOn triples and
 * hands each one to a function holding the shared Output StringBuilder. It then passes that same
 * builder to a continuation that produces the McpData.Result of RdfOutput.
 * DependencyReportClosure.Invoke obtains one enumerator and threads that single instance through
 * every helper. UsingEnumerator applies ForEachLoop2 to it; ForEachLoop2 builds a WhileLoop whose
 * condition is MoveNextCondition and whose body is ForEachBodyStep4; TryFinallyCode pairs that
 * loop with EnumeratorHolder2 over the same enumerator. Each step takes the state machine by
 * reference and returns whether it ran to completion, so triples are read only while the state
 * machine executes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using IcedTasks;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis;
using Vallavan.Basis.Graph;
using Vallavan.Index;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Telemetry
{
    internal static partial class ResumableTaskHelpers
    {
        internal sealed partial class DependencyReportClosure : FSharpFunc<Unit, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, McpData.Result<McpData.RdfOutput>>>
        {
            /// <summary>
            /// Assembles the whole report step from smaller resumable pieces and returns it without
            /// running any of them; only GetEnumerator and the StringBuilder call happen here, the
            /// rest runs when the returned code is invoked against a state machine.
            /// </summary>
            public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, McpData.Result<McpData.RdfOutput>> Invoke(Unit unitVar)
            {
                StringBuilderOperators.op_PlusDivideEquals(this.Output, "");
                // The triples come from the dependencies field; the sequence is enumerated only
                // once, through the single enumerator taken below.
                IEnumerable<Triple<Guid, DependsOn>> sequence = this.dependencies;
                // The per-triple function holds the same Output instance that BuilderContinuation
                // receives, so whatever it appends is visible to the continuation that produces
                // the result.
                var appendTriple = new AppendTripleFunc(this.Output);
                // One enumerator is shared by the loop body, the loop condition and
                // EnumeratorHolder2; they must all see the same instance, or MoveNext and Current
                // would refer to different positions.
                IEnumerator<Triple<Guid, DependsOn>> enumerator = sequence.GetEnumerator();
                var loop = new ForEachLoop2(appendTriple);
                // UsingEnumerator defers building the loop until the state machine runs it,
                // applying ForEachLoop2 to the enumerator at that point.
                var usingBody = new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>(new UsingEnumerator(enumerator, loop).Invoke);
                var disposal = new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>(new EnumeratorHolder2(enumerator).Invoke);
                // The loop code is the body argument and the EnumeratorHolder2 code is the
                // compensation argument of TryFinallyCode, so both work on the enumerator obtained
                // above.
                var forEach = new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>(new TryFinallyCode(usingBody, disposal).Invoke);
                var continuation = new BuilderContinuation(this.Output);
                var tail = new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, McpData.Result<McpData.RdfOutput>>(new GeneratorStep2(continuation).Invoke);
                // The loop code is passed first and the tail that yields the McpData.Result
                // second; this combined code is what the caller receives.
                return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, McpData.Result<McpData.RdfOutput>>(new SequentialTaskStep(forEach, tail).Invoke);
            }
        }

        [Serializable]
        internal sealed partial class AppendTripleFunc : FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>>
        {
            /// <summary>
            /// The StringBuilder that this function appends each triple into, shared with the
            /// continuation that reads the finished report.
            /// </summary>
            public StringBuilder Buffer;

            [DebuggerNonUserCode]
            internal AppendTripleFunc(StringBuilder sb)
            {
                this.Buffer = sb;
            }
        }

        /// <summary>
        /// Runs the per-triple body for the enumerator's current element; used as the body of
        /// WhileLoop, which calls it only after MoveNextCondition has returned true.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class ForEachBodyStep4
        {
            /// <summary>
            /// Maps one triple to the resumable code that processes it; in this file this is the
            /// AppendTripleFunc built in DependencyReportClosure.Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body;

            /// <summary>
            /// Same enumerator instance that MoveNextCondition advances, so Current here is the
            /// element just moved to.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Triple<Guid, DependsOn>> Sequence;

            public ForEachBodyStep4(FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body, IEnumerator<Triple<Guid, DependsOn>> e)
            {
                this.body = body;
                this.Sequence = e;
            }

            /// <summary>
            /// Builds fresh resumable code for the current triple on each call and runs it
            /// immediately against the shared state machine, returning its completion flag
            /// unchanged.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>> sm)
            {
                // Reading Current is meaningful only after a MoveNext that returned true; the
                // ordering inside WhileLoop guarantees that for every call.
                return this.body.Invoke(Sequence.Current).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Loop condition for WhileLoop: each call advances the shared enumerator by one element.
        /// </summary>
        [Serializable]
        internal sealed class MoveNextCondition : FSharpFunc<Unit, bool>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Triple<Guid, DependsOn>> Sequence;

            [DebuggerNonUserCode]
            internal MoveNextCondition(IEnumerator<Triple<Guid, DependsOn>> e)
            {
                this.Sequence = e;
            }

            public override bool Invoke(Unit unitVar0)
            {
                // Returns false once the sequence is exhausted, which ends the loop; on an empty
                // sequence the first call returns false and no triple is ever processed.
                return this.Sequence.MoveNext();
            }
        }

        /// <summary>
        /// Pairs the shared enumerator with the per-element body and runs them as a dynamic while
        /// loop on the state machine.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WhileLoop
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Triple<Guid, DependsOn>> Sequence;

            /// <summary>
            /// Resumable code wrapping ForEachBodyStep4, run once per successful MoveNext.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> body;

            public WhileLoop(IEnumerator<Triple<Guid, DependsOn>> e, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> body)
            {
                this.Sequence = e;
                this.body = body;
            }

            /// <summary>
            /// A new MoveNextCondition is created on each call but wraps the same enumerator, so
            /// the position persists across calls.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>> sm)
            {
                // WhileDynamic evaluates the condition, then the body, repeatedly until the
                // condition is false; its result reports whether the loop finished or the body
                // suspended.
                return ResumableCode.WhileDynamic<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>>(ref sm, new MoveNextCondition(Sequence), body);
            }
        }

        /// <summary>
        /// Turns a per-triple function into a function from an enumerator to the complete loop over
        /// it, so the enumerator can be supplied later by UsingEnumerator.
        /// </summary>
        [Serializable]
        internal sealed class ForEachLoop2 : FSharpFunc<IEnumerator<Triple<Guid, DependsOn>>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body;

            [DebuggerNonUserCode]
            internal ForEachLoop2(FSharpFunc<Triple<Guid, DependsOn>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body)
            {
                this.body = body;
            }

            /// <summary>
            /// ForEachBodyStep4 and WhileLoop both receive e, which keeps the condition's MoveNext
            /// and the body's Current on one enumerator; passing different enumerators would
            /// desynchronise them.
            /// </summary>
            public override ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> Invoke(IEnumerator<Triple<Guid, DependsOn>> e)
            {
                ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> resumableCode = new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>(new ForEachBodyStep4(body, e).Invoke);
                return new ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>(new WhileLoop(e, resumableCode).Invoke);
            }
        }

        /// <summary>
        /// Applies a loop-building function to a held enumerator and runs the resulting code; this
        /// is the body half of TryFinallyCode in DependencyReportClosure.Invoke.
        /// </summary>
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class UsingEnumerator
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Triple<Guid, DependsOn>> resource;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerator<Triple<Guid, DependsOn>>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body;

            public UsingEnumerator(IEnumerator<Triple<Guid, DependsOn>> resource, FSharpFunc<IEnumerator<Triple<Guid, DependsOn>>, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit>> body)
            {
                this.resource = resource;
                this.body = body;
            }

            /// <summary>
            /// The loop code is built on each invocation from body and resource, then executed at
            /// once; its completion flag is returned unchanged.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>> sm)
            {
                return this.body.Invoke(resource).Invoke(ref sm);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class EnumeratorHolder2
        {
            /// <summary>
            /// The same enumerator instance handed to UsingEnumerator, held so that the
            /// compensation code works on that enumerator.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Triple<Guid, DependsOn>> resource;

            public EnumeratorHolder2(IEnumerator<Triple<Guid, DependsOn>> resource)
            {
                this.resource = resource;
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TryFinallyCode
        {
            /// <summary>
            /// Code run as the protected part; in this file it is the enumeration loop built by
            /// UsingEnumerator.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> body;

            /// <summary>
            /// Code paired with body as its compensation; in this file it wraps EnumeratorHolder2
            /// over the shared enumerator.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> compensation;

            public TryFinallyCode(ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> body, ResumableCode<CancellableTaskBase.CancellableTaskBaseStateMachineData<McpData.Result<McpData.RdfOutput>, AsyncTaskMethodBuilder<McpData.Result<McpData.RdfOutput>>>, Unit> compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }
    }
}
