/*
 * Builds resumable task code that walks a set of unresolved GUIDs with a per-item action writing
 * into a shared StringBuilder, and then continues with code that produces a Result<RdfOutput>.
 * UnresolvedDependencyReport.Invoke is the entry point. It takes the set's enumerator, wraps the
 * per-GUID action in GuidBodyWrapper, drives it through GuidLoopState, and pairs that loop with
 * code built from EnumeratorHolder in BodyWithCompensation2. SequentialTaskPair3 then runs that
 * paired code before the code that UnitGeneratorStep obtains from DependencyReportClosure. One
 * StringBuilder instance reaches both the per-GUID action and DependencyReportClosure, so text
 * added during the loop is already there when the continuation runs. Building the chain runs none
 * of it; the work starts only when the returned ResumableCode is invoked on a state machine.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace Telemetry
{
    internal static partial class ResumableTaskHelpers
    {
        internal sealed partial class GuidBodyWrapper : Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::System.Guid>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// Turns an enumerator into loop code. The stored per-GUID function is combined with
            /// this enumerator into a GuidEnumerationStep, and that step is placed inside a
            /// GuidWhileLoop over the same enumerator. It is called again each time GuidLoopState
            /// runs, so each call returns a new pair of objects around the one shared enumerator.
            /// </summary>
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> Invoke(global::System.Collections.Generic.IEnumerator<global::System.Guid> e)
            {
                // The step code captures both the per-item function and the enumerator, so
                // whatever GUID the enumerator currently points at is what the step sees when it
                // runs.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> source = new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>(new ResumableTaskHelpers.GuidEnumerationStep(this.body, e).Invoke);
                // The loop receives the enumerator and the step code, so both read the same
                // enumerator position. It is returned without being invoked, and runs only when
                // the caller passes it a state machine.
                return new Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new ResumableTaskHelpers.GuidWhileLoop(e, source).Invoke);
            }
        }

        /// <summary>
        /// Holds an enumerator together with the function that builds loop code for it, so loop
        /// construction is put off until the state machine actually reaches this point.
        /// UnresolvedDependencyReport binds its Invoke as a ResumableCode&lt;..., Unit&gt;
        /// delegate.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class GuidLoopState
        {
            /// <summary>
            /// The enumerator over the unresolved GUIDs. EnumeratorHolder in the same chain holds
            /// the same instance, so the two share one iteration position.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Guid> resource;

            /// <summary>
            /// Maps an enumerator to unit-returning resumable code. In this file it is always a
            /// GuidBodyWrapper built around the per-GUID action.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::System.Guid>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> body;

            /// <summary>
            /// Only stores its arguments. Neither the enumerator nor the body is touched until
            /// Invoke runs.
            /// </summary>
            public GuidLoopState(global::System.Collections.Generic.IEnumerator<global::System.Guid> resource, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::System.Guid>, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> body)
            {
                this.resource = resource;
                this.body = body;
            }

            /// <summary>
            /// Matches the ResumableCode delegate shape: it returns true when the built code
            /// finished without suspending, and false when it suspended and will be resumed through
            /// the state machine.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                // The body is applied to the enumerator on every call, which builds a new loop
                // chain and runs it at once with the same state machine passed by reference. State
                // kept across a suspension therefore lives in the state machine and the shared
                // enumerator, not in this object.
                return this.body.Invoke(this.resource).Invoke(ref sm);
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class EnumeratorHolder
        {
            /// <summary>
            /// The same enumerator instance that GuidLoopState iterates. Its Invoke is bound in
            /// UnresolvedDependencyReport as the second (disposeCode) half of
            /// BodyWithCompensation2, so it acts on the enumerator after whatever position the loop
            /// has left it at.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::System.Collections.Generic.IEnumerator<global::System.Guid> resource;

            /// <summary>
            /// Only stores the enumerator. No enumeration or other call happens here.
            /// </summary>
            public EnumeratorHolder(global::System.Collections.Generic.IEnumerator<global::System.Guid> resource)
            {
                this.resource = resource;
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class BodyWithCompensation2
        {
            /// <summary>
            /// Pairs two unit-returning pieces of resumable code. In UnresolvedDependencyReport the
            /// loop over the unresolved GUIDs goes in body, and the code built from
            /// EnumeratorHolder for the same enumerator goes in compensation.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> body;

            /// <summary>
            /// The code stored next to body. Here it is the EnumeratorHolder delegate, so it refers
            /// to exactly the enumerator the body loop walks.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> compensation;

            /// <summary>
            /// Only stores the two delegates. Neither is invoked during construction.
            /// </summary>
            public BodyWithCompensation2(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> body, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }

        /// <summary>
        /// Puts off calling a unit-taking generator until the state machine reaches this step. The
        /// ResumableCode&lt;..., Result&lt;RdfOutput&gt;&gt; it yields is therefore built only
        /// after the earlier code in the sequence has completed.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class UnitGeneratorStep
        {
            /// <summary>
            /// A function from unit to the code that produces the final Result&lt;RdfOutput&gt;. In
            /// this file it is a DependencyReportClosure that holds the dependency array and the
            /// shared StringBuilder.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator;

            /// <summary>
            /// Only stores the generator. It is not called here, so no continuation code exists
            /// yet.
            /// </summary>
            public UnitGeneratorStep(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// Returns the bool of the generated code: true if it ran to completion, false if it
            /// suspended.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                // In F#'s compiled form the unit value is null, so null is the argument. A new
                // continuation is generated each time this step runs, and it is invoked
                // immediately with the same state machine.
                return this.generator.Invoke(null).Invoke(ref sm);
            }
        }

        /// <summary>
        /// Joins a unit-returning first part with a second part that yields
        /// Result&lt;RdfOutput&gt;, giving one ResumableCode whose result is that of the second
        /// part. The first part always runs before the second part starts.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class SequentialTaskPair3
        {
            /// <summary>
            /// The first part. In UnresolvedDependencyReport this is the loop over unresolved GUIDs
            /// paired with its EnumeratorHolder code.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1;

            /// <summary>
            /// The second part, which supplies the overall Result&lt;RdfOutput&gt;. Here it is
            /// UnitGeneratorStep, so the dependency-report code is only built once task1 has
            /// completed.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2;

            /// <summary>
            /// Only stores both parts. The order task1 then task2 is fixed by the argument order,
            /// and swapping them would run the continuation before the loop has filled the
            /// StringBuilder.
            /// </summary>
            public SequentialTaskPair3(global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> task1, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task2)
            {
                this.task1 = task1;
                this.task2 = task2;
            }

            /// <summary>
            /// The whole sequence returns true only when task2 has completed as well. If false
            /// comes back, the sequence is parked on the state machine.
            /// </summary>
            internal bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                // FSharp.Core's CombineDynamic runs task1. If task1 returns true, it runs task2
                // straight away and returns that result. If task1 suspends, it records on the
                // state machine that task2 must follow once task1 resumes and finishes, and
                // returns false. For example, an unresolved set with no GUIDs still reaches task2
                // once the loop part reports completion.
                return Microsoft.FSharp.Core.CompilerServices.ResumableCode.CombineDynamic<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(ref sm, this.task1, this.task2);
            }
        }

        /// <summary>
        /// A stateless condition that ignores the state machine and always reports true. It needs
        /// no captured data, so it is a static class and not a closure object.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal static class TrueResumeCondition
        {
            /// <summary>
            /// Always true, whatever the state of sm.
            /// </summary>
            internal static bool Invoke(ref Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>> sm)
            {
                return true;
            }
        }

        /// <summary>
        /// The entry point: a function from unit to the full resumable code. That code first walks
        /// the unresolved GUIDs into Report and then continues with the dependency report, which
        /// yields Result&lt;RdfOutput&gt;.
        /// </summary>
        [global::System.Serializable]
        internal sealed class UnresolvedDependencyReport : Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
            /// <summary>
            /// The dependency triples. Invoke does not read them itself; it passes them unchanged
            /// to DependencyReportClosure, so they are only used in the continuation after the GUID
            /// loop.
            /// </summary>
            public global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies;

            /// <summary>
            /// The GUIDs that Invoke iterates. An F# set holds no duplicates and enumerates in
            /// ascending order, so each GUID is presented once and in a fixed order. For example,
            /// {b, a} is walked as a and then b.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpSet<global::System.Guid> unresolved;

            /// <summary>
            /// A single builder shared by the per-GUID action and the continuation. Text added
            /// during the loop is therefore visible to DependencyReportClosure, and also to whoever
            /// passed sb in.
            /// </summary>
            public global::System.Text.StringBuilder Report;

            /// <summary>
            /// Only stores the three values. The set is not enumerated until Invoke is called.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal UnresolvedDependencyReport(global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies, global::Microsoft.FSharp.Collections.FSharpSet<global::System.Guid> unresolved, System.Text.StringBuilder sb)
            {
                this.dependencies = dependencies;
                this.unresolved = unresolved;
                // Stores the reference, not a copy, so any appends through Report land in the
                // caller's builder.
                this.Report = sb;
            }

            /// <summary>
            /// Builds the chain bottom-up: loop code, then the code paired with it, then the
            /// deferred continuation, then the sequence. The order of steps at run time is the
            /// reverse of this construction order. Calling this method runs none of the chain; it
            /// only returns it.
            /// </summary>
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(global::Microsoft.FSharp.Core.Unit unitVar)
            {
                // FSharpSet implements IEnumerable<Guid>, so the set can be used directly as the
                // loop source. A null set would fail with NullReferenceException at GetEnumerator
                // below.
                IEnumerable<global::System.Guid> source = unresolved;
                // The per-GUID action gets the shared Report builder. It is the only place the
                // loop's work is connected to the output text.
                FSharpFunc<global::System.Guid, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> action = new ResumableTaskHelpers.GuidStringAppender(Report);
                // The enumerator is created now, when Invoke is called, and not when the code
                // runs. Every piece of code returned by this call shares this one instance and its
                // position.
                global::System.Collections.Generic.IEnumerator<global::System.Guid> enumerator = source.GetEnumerator();
                // Wraps the per-item action so that it can be turned into loop code for whatever
                // enumerator it receives, which GuidLoopState later supplies.
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IEnumerator<global::System.Guid>, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>> body = new ResumableTaskHelpers.GuidBodyWrapper(action);
                // loopCode does not build the loop yet. GuidLoopState applies body to the
                // enumerator only when the state machine invokes it.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> loopCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new ResumableTaskHelpers.GuidLoopState(enumerator, body).Invoke);
                // disposeCode is bound to an EnumeratorHolder for the same enumerator, so it acts
                // on the exact instance the loop uses.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> disposeCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new ResumableTaskHelpers.EnumeratorHolder(enumerator).Invoke);
                // Pairs the loop as body with disposeCode as compensation. This unit-returning
                // code is what runs first in the sequence.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit> resumableCode = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Microsoft.FSharp.Core.Unit>(new ResumableTaskHelpers.BodyWithCompensation2(loopCode, disposeCode).Invoke);
                // The continuation captures the dependency array and the same builder, so it reads
                // whatever the loop appended.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> generator = new ResumableTaskHelpers.DependencyReportClosure(dependencies, Report);
                // Delays calling the generator until rest is reached, so the continuation's code
                // is created after the loop part has finished.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> rest = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new ResumableTaskHelpers.UnitGeneratorStep(generator).Invoke);
                // Sequences the paired loop code before rest using CombineDynamic. The result of
                // the whole is the Result<RdfOutput> that rest produces.
                global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> task = new global::Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>(new ResumableTaskHelpers.SequentialTaskPair3(resumableCode, rest).Invoke);
                // The caller must invoke this on a CancellableTaskBase state machine for anything
                // to happen.
                return task;
            }
        }

        [global::System.Serializable]
        internal sealed partial class DependencyReportClosure : Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<global::IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, global::Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
            /// <summary>
            /// Holds what the second half of UnresolvedDependencyReport needs: the dependency
            /// triples and the builder already filled by the GUID loop. It is created in Invoke and
            /// called, with unit, only through UnitGeneratorStep.
            /// </summary>
            public global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies;

            /// <summary>
            /// The same StringBuilder instance as UnresolvedDependencyReport.Report, so it already
            /// contains what the loop appended when this closure's code runs.
            /// </summary>
            public global::System.Text.StringBuilder Output;

            /// <summary>
            /// Only stores both references. The array and builder are not copied, so changes made
            /// through either are seen everywhere.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DependencyReportClosure(global::Vallavan.Basis.Graph.Triple<global::System.Guid, global::Vallavan.Index.DependsOn>[] dependencies, System.Text.StringBuilder sb)
            {
                this.dependencies = dependencies;
                this.Output = sb;
            }
        }
    }
}
