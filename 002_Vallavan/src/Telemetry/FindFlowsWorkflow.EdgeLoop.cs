/*
 * Builds the resumable code that walks an array of integer-pair edges and then produces an RDF
 * result, for a cancellable task state machine. When RdfOutputBuilder is invoked with unit, it
 * takes one enumerator from the edges, binds it through ResourceBinder to EdgeEnumerationStep, and
 * pairs that loop with a step built over the same enumerator. CombinedTaskPair then runs this loop
 * code first and the delayed result generator after it. One StringBuilder is passed to both the
 * per-edge step and the final generator, so both work on the same text buffer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Graph;
using RdfResult = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using StateData = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;


namespace Telemetry {
    
    internal static partial class FindFlowsWorkflow {
        internal sealed partial class EdgeLoopStateMachine
        {
            /// <summary>
            /// Hands WhileDynamic a condition built from EdgeEnumerator and the loop body, so the
            /// body runs once per successful step of the condition and can suspend and resume
            /// mid-loop.
            /// </summary>
            internal bool Invoke(ref ResumableStateMachine<StateData> sm)
            {
                return ResumableCode.WhileDynamic<StateData>(ref sm, new EnumeratorMoveNext(EdgeEnumerator), body);
            }
        }

        [Serializable]
        internal sealed class EdgeEnumerationStep : FSharpFunc<IEnumerator<Tuple<int, int>>, ResumableCode<StateData, Unit>> {
            /// <summary>
            /// Curried body that takes the two integers of an edge tuple as separate arguments.
            /// </summary>
            public FSharpFunc<int, FSharpFunc<int, ResumableCode<StateData, Unit>>> LoopBody;

            [DebuggerNonUserCode]
            internal EdgeEnumerationStep(FSharpFunc<int, FSharpFunc<int, ResumableCode<StateData, Unit>>> loopBody) => LoopBody = loopBody;

            /// <summary>
            /// Receives the enumerator from ResourceBinder and builds the loop over it, so every
            /// ResumableCode made here shares that one enumerator.
            /// </summary>
            public override ResumableCode<StateData, Unit> Invoke(IEnumerator<Tuple<int, int>> e) {
                // The per-edge body gets the same enumerator the loop advances, so it sees the
                // current edge of the ongoing iteration.
                var loopCode = new ResumableCode<StateData, Unit>(new ForEachEdgeStep(LoopBody, e).Invoke);

                return new ResumableCode<StateData, Unit>(new EdgeLoopStateMachine(e, loopCode).Invoke);
            }
        }

        /// <summary>
        /// Defers applying the loop builder to the enumerator until the state machine runs the
        /// code, rather than when the code is assembled.
        /// </summary>
        [Serializable]
        [SpecialName]
        internal sealed class ResourceBinder
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<int, int>> resource;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<IEnumerator<Tuple<int, int>>, ResumableCode<StateData, Unit>> body;

            public ResourceBinder
            (
                IEnumerator<Tuple<int, int>> resource,
                FSharpFunc<IEnumerator<Tuple<int, int>>, ResumableCode<StateData, Unit>> body
            ) {
                this.resource = resource;
                this.body = body;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm) {
                // The resumable code is rebuilt from body on each Invoke and run against the
                // caller's state machine.
                return body.Invoke(resource).Invoke(ref sm);
            }
        }

        [Serializable]
        [SpecialName]
        internal sealed partial class ResourceHolder
        {
            /// <summary>
            /// Holds the same enumerator instance that ResourceBinder iterates, so a step built
            /// from this holder acts on the enumerator the loop actually used.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<int, int>> resource;

            public ResourceHolder(IEnumerator<Tuple<int, int>> resource) => this.resource = resource;
        }

        [Serializable]
        [SpecialName]
        internal sealed partial class BodyCompensationPair
        {
            /// <summary>
            /// Code that runs first, here the edge loop.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<StateData, Unit> body;

            /// <summary>
            /// Code paired with the body, here built from ResourceHolder over the loop's
            /// enumerator.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<StateData, Unit> compensation;

            public BodyCompensationPair
            (
                ResumableCode<StateData, Unit> body,
                ResumableCode<StateData, Unit> compensation
            ) {
                this.body = body;
                this.compensation = compensation;
            }
        }

        /// <summary>
        /// Wraps a unit-taking generator so its ResumableCode is created only when the state
        /// machine reaches this step.
        /// </summary>
        [Serializable]
        [SpecialName]
        internal sealed class DelayedGenerator
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, ResumableCode<StateData, RdfResult>> generator;

            public DelayedGenerator(FSharpFunc<Unit, ResumableCode<StateData, RdfResult>> generator) => this.generator = generator;

            internal bool Invoke(ref ResumableStateMachine<StateData> sm) {
                // default for Unit is null, which is how F# represents the unit value.
                return generator.Invoke(default).Invoke(ref sm);
            }
        }

        [Serializable]
        [SpecialName]
        internal sealed class CombinedTaskPair
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<StateData, Unit> task1;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ResumableCode<StateData, RdfResult> task2;

            public CombinedTaskPair(ResumableCode<StateData, Unit> task1, ResumableCode<StateData, RdfResult> task2) {
                this.task1 = task1;
                this.task2 = task2;
            }

            internal bool Invoke(ref ResumableStateMachine<StateData> sm) {
                // CombineDynamic runs task1 and only continues with task2 once task1 completes, so
                // the edge loop finishes before the RDF result is built.
                return ResumableCode.CombineDynamic<StateData, RdfResult>(ref sm, task1, task2);
            }
        }

        [Serializable]
        internal sealed class RdfOutputBuilder : FSharpFunc<Unit, ResumableCode<StateData, RdfResult>> {
            public ImmutableArray<Tuple<int, int>> frontierNodes;

            public ImmutableArray<Tuple<int, int>> edges;

            public bool includeContext;

            public ImmutableArray<GraphNodePath> contextNodePaths;

            /// <summary>
            /// Shared buffer; the edge step writes into it before BuildRdfOutputGenerator receives
            /// it.
            /// </summary>
            public StringBuilder sb;

            [DebuggerNonUserCode]
            internal RdfOutputBuilder(ImmutableArray<Tuple<int, int>> frontierNodes, ImmutableArray<Tuple<int, int>> edges, bool includeContext, ImmutableArray<GraphNodePath> contextNodePaths, StringBuilder sb) {
                this.frontierNodes = frontierNodes;
                this.edges = edges;
                this.includeContext = includeContext;
                this.contextNodePaths = contextNodePaths;
                this.sb = sb;
            }

            /// <summary>
            /// Assembles the whole loop-then-build pipeline without running it; nothing executes
            /// until the returned code is invoked on a state machine.
            /// </summary>
            public override ResumableCode<StateData, RdfResult> Invoke(Unit unitVar) {
                var edgeStep = new RdfTextBuilderStep(sb);
                // Casting to IEnumerable yields a boxed IEnumerator that can be stored and shared;
                // a default, uninitialized ImmutableArray throws InvalidOperationException here.
                var enumerator = ((IEnumerable<Tuple<int, int>>)edges).GetEnumerator();
                var loopCode = new ResumableCode<StateData, Unit>(new ResourceBinder(enumerator, new EdgeEnumerationStep(edgeStep)).Invoke);
                // Built on the very enumerator passed to loopCode, so it refers to the one the
                // loop consumes.
                var disposeCode = new ResumableCode<StateData, Unit>(new ResourceHolder(enumerator).Invoke);
                var usingCode = new ResumableCode<StateData, Unit>(new BodyCompensationPair(loopCode, disposeCode).Invoke);
                // frontierNodes, includeContext and contextNodePaths are used only by this final
                // step, not by the edge loop.
                var buildCode = new ResumableCode<StateData, RdfResult>(new DelayedGenerator(new BuildRdfOutputGenerator(frontierNodes, includeContext, contextNodePaths, sb)).Invoke);
                
                return new ResumableCode<StateData, RdfResult>(new CombinedTaskPair(usingCode, buildCode).Invoke);
            }
        }
    }
}
