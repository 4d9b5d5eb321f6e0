/*
 * Closures that assemble a cancellable task yielding an RDF result from a code graph, as steps a
 * resumable state machine can suspend and resume. JsonLdGraphTask is the entry point: it walks the
 * edge pairs, feeding each (int, int) pair to per-edge code built over one shared
 * CodeGraphJsonLdBuilder, and then runs a step that produces the RDF result from the frontier
 * nodes using that same builder. The edge walk sits inside a body-plus-compensation pair that
 * holds the enumerator's disposal, and SequenceStep2 makes the output step wait until the walk has
 * finished. All steps receive the machine by ref, so they act on the same state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using Vallavan.Services.ModelContextProtocol.Data;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using MachineData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;

namespace Telemetry
{
    internal static partial class FindFlowsWorkflow
    {
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal static class TrueCondition
        {
            /// <summary>
            /// Ignores the machine and returns true; in resumable code a true result means the step
            /// completed rather than suspended.
            /// </summary>
            internal static bool Invoke(ref ResumableStateMachine<MachineData> sm)
            {
                return true;
            }
        }

        /// <summary>
        /// Exposes the enumerator's MoveNext as a unit-to-bool condition, so a dynamic while loop
        /// can test it before each pass.
        /// </summary>
        [Serializable]
        internal sealed class EnumeratorMoveNext2 : FSharpFunc<Microsoft.FSharp.Core.Unit, bool>
        {
            [DebuggerNonUserCode]
            internal EnumeratorMoveNext2(IEnumerator<Tuple<int, int>> enumerator)
            {
                this.Enumerator = enumerator;
            }

            /// <summary>
            /// The non-generic cast reaches the same MoveNext; each call advances the shared
            /// enumerator, so the loop may test it only once per pass.
            /// </summary>
            public override bool Invoke(Microsoft.FSharp.Core.Unit unitVar0)
            {
                return ((System.Collections.IEnumerator)Enumerator).MoveNext();
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<int, int>> Enumerator;
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class WhileEnumeratorStep
        {
            /// <summary>
            /// Pairs an enumerator with the body that runs once for each element it yields.
            /// </summary>
            public WhileEnumeratorStep(IEnumerator<Tuple<int, int>> enumerator, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> body)
            {
                this.Enumerator = enumerator;
                this.body = body;
            }

            /// <summary>
            /// WhileDynamic runs the body for as long as MoveNext returns true, and it can resume
            /// after the body suspends. On an empty sequence the body never runs and the loop
            /// completes at once.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<MachineData> sm)
            {
                return ResumableCode.WhileDynamic<MachineData>(ref sm, new EnumeratorMoveNext2(Enumerator), body);
            }

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<int, int>> Enumerator;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> body;
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class PairIterationStep
        {
            /// <summary>
            /// The projector is curried: it takes the pair's two ints in turn and returns the code
            /// to run for that element.
            /// </summary>
            public PairIterationStep(FSharpFunc<int, FSharpFunc<int, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>>> projector, IEnumerator<Tuple<int, int>> enumerator)
            {
                Projector = projector;
                this.Enumerator = enumerator;
            }

            /// <summary>
            /// Reads Current, so it is valid only after MoveNext has returned true. For a pair (3,
            /// 7) it calls the projector with 3 and then 7, and runs the resulting code on the same
            /// machine, returning that code's completion flag.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<MachineData> sm)
            {
                var pair = Enumerator.Current;
                return FSharpFunc<int, int>.InvokeFast(Projector, pair.Item1, pair.Item2).Invoke(ref sm);
            }

            public FSharpFunc<int, FSharpFunc<int, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>>> Projector;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<int, int>> Enumerator;
        }

        [Serializable]
        internal sealed partial class EnumeratorLoopBody : FSharpFunc<IEnumerator<Tuple<int, int>>, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>>
        {
            /// <summary>
            /// The curried per-element code factory, with the same shape as
            /// PairIterationStep.Projector.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<int, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>>> BodyFactory;
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class DelayedStep
        {
            /// <summary>
            /// Produces the result-returning code only when invoked, so the work is built at run
            /// time rather than when the closure is created.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<MachineData, RdfResult>> generator;

            public DelayedStep(FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<MachineData, RdfResult>> generator)
            {
                this.generator = generator;
            }

            /// <summary>
            /// The null argument is the unit value. A fresh code object is generated on every call
            /// and then run on the machine at once.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<MachineData> sm)
            {
                return generator.Invoke(null).Invoke(ref sm);
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed partial class TryCompensateStep
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> body;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> compensation;

            /// <summary>
            /// Stores the main body and the compensation code that goes with it; the two are built
            /// together in JsonLdGraphTask.Invoke around the edge enumerator.
            /// </summary>
            public TryCompensateStep(ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> body, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> compensation)
            {
                this.body = body;
                this.compensation = compensation;
            }
        }

        [Serializable]
        internal sealed class JsonLdGraphTask : FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<MachineData, RdfResult>>
        {
            [DebuggerNonUserCode]
            internal JsonLdGraphTask(ImmutableArray<Tuple<int, int>> frontierNodes, ImmutableArray<Tuple<int, int>> edges, bool includeContext, ImmutableArray<GraphNodePath> contextNodePaths, CodeGraphJsonLdBuilder builder)
            {
                this.frontierNodes = frontierNodes;
                this.edges = edges;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.builder = builder;
            }

            /// <summary>
            /// The enumerator is created here, once per invocation. The per-edge loop and the
            /// disposal code share it, so whichever runs later sees the same instance. Assigning
            /// the ImmutableArray to IEnumerable boxes it, and a default (uninitialized) array
            /// throws when enumerated.
            /// </summary>
            public override ResumableCode<MachineData, RdfResult> Invoke(Microsoft.FSharp.Core.Unit unitVar)
            {
                IEnumerable<Tuple<int, int>> edgeSequence = edges;
                FSharpFunc<int, FSharpFunc<int, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>>> addEdge = new JsonLdBuildStep(builder);
                IEnumerator<Tuple<int, int>> enumerator = edgeSequence.GetEnumerator();
                FSharpFunc<IEnumerator<Tuple<int, int>>, ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>> loopFactory = new ForEachFactory(addEdge);
                var edgeLoop = new ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>(new UsingStep(enumerator, loopFactory).Invoke);
                var disposeEnumerator = new ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>(new DisposableResource(enumerator).Invoke);
                // Places the edge loop in the body position and disposal of the enumerator in the
                // compensation position.
                var guardedLoop = new ResumableCode<MachineData, Microsoft.FSharp.Core.Unit>(new TryCompensateStep(edgeLoop, disposeEnumerator).Invoke);
                // Built from the same builder that the per-edge step fills, so this output step
                // relies on every edge having been added first.
                FSharpFunc<Microsoft.FSharp.Core.Unit, ResumableCode<MachineData, RdfResult>> buildOutput = new FrontierRdfWorkflow(frontierNodes, includeContext, contextNodePaths, builder);
                var continuation = new ResumableCode<MachineData, RdfResult>(new DelayedStep(buildOutput).Invoke);
                // The edge loop must finish before the output step starts. For edges [(1,2),
                // (2,3)], the code made from (1,2) and then from (2,3) runs before the
                // frontier-based output is built.
                return new ResumableCode<MachineData, RdfResult>(new SequenceStep2(guardedLoop, continuation).Invoke);
            }

            /// <summary>
            /// Pairs of ints passed through to the output step; they are not walked in this method.
            /// </summary>
            public ImmutableArray<Tuple<int, int>> frontierNodes;

            /// <summary>
            /// Walked in order, one per-edge step for each pair.
            /// </summary>
            public ImmutableArray<Tuple<int, int>> edges;

            /// <summary>
            /// Passed unchanged to the output step together with contextNodePaths.
            /// </summary>
            public bool includeContext;

            public ImmutableArray<GraphNodePath> contextNodePaths;

            /// <summary>
            /// Shared mutable target, written by the per-edge steps and then read by the output
            /// step.
            /// </summary>
            public CodeGraphJsonLdBuilder builder;
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        [SpecialName]
        [CompilationMapping(SourceConstructFlags.Closure)]
        internal sealed class SequenceStep2
        {
            /// <summary>
            /// The first step, which yields only unit; its completion gates task2.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> task1;

            /// <summary>
            /// Its RDF result becomes the result of the whole combination.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<MachineData, RdfResult> task2;

            public SequenceStep2(ResumableCode<MachineData, Microsoft.FSharp.Core.Unit> task1, ResumableCode<MachineData, RdfResult> task2)
            {
                this.task1 = task1;
                this.task2 = task2;
            }

            /// <summary>
            /// CombineDynamic runs task1 and, if it completes, runs task2. If task1 suspends, the
            /// machine later resumes it, and task2 runs only after task1 has finished.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<MachineData> sm)
            {
                return ResumableCode.CombineDynamic<MachineData, RdfResult>(ref sm, task1, task2);
            }
        }
    }
}
