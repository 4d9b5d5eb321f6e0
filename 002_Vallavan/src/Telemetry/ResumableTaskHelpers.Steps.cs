/*
 * Builds get_module_graph's output in two RDF forms: Turtle text appended to a StringBuilder, or a
 * ModuleGraphJsonLdBuilder. Each write is wrapped as F# ResumableCode so the cancellable task can
 * run it. Generic bases give the shapes (using, dispose, try/finally, sequence, delay, for-each),
 * and the many sealed subclasses differ only in name and element type. A loop takes the
 * enumerator, runs the body for each Current while MoveNext returns true, and disposes the
 * enumerator in a finally. Every writer of a call shares one StringBuilder or one builder and
 * appends in the order the steps run, and the final step takes the text into an RdfOutput success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Vallavan.Basis.Graph;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Index;
using Vallavan.Services.ModelContextProtocol.Data;
using Vallavan.Workspace;
using RR = Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>;
using Data = IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>;
using SM = Microsoft.FSharp.Core.CompilerServices.ResumableStateMachine<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>>;
using UC = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;
using RC = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
using LabelCount = System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>;
using DependencyTriple = Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn>;

namespace Telemetry
{
    /// <summary>
    /// The steps of get_module_graph's cancellable task: the resumable shapes of its for-each
    /// loops (use the enumerator, loop while MoveNext, dispose it in a finally), its sequencing
    /// and delays, and the per-element writers of the Turtle and JSON-LD forms.
    /// </summary>
    internal static partial class ResumableTaskHelpers
    {
        // --- resumable shapes shared by the loops ---

        internal abstract class UsingCode<T>(IEnumerator<T> resource, FSharpFunc<IEnumerator<T>, UC> body)
        {
            /// <summary>
            /// Hands the enumerator to body to build the loop's code, then runs it. Disposing the
            /// enumerator is left to a DisposeCode paired with it through FinallyCode.
            /// </summary>
            internal bool Invoke(ref SM sm) => body.Invoke(resource).Invoke(ref sm);
        }

        internal abstract class DisposeCode<T>(IEnumerator<T> resource)
        {
            /// <summary>
            /// Always reports completion, because disposing never suspends. A null enumerator is
            /// skipped.
            /// </summary>
            internal bool Invoke(ref SM sm)
            {
                resource?.Dispose();
                return true;
            }
        }

        internal abstract class FinallyCode(UC body, UC compensation)
        {
            /// <summary>
            /// ResumableCode.TryFinally runs the compensation after body, whether body completes or
            /// throws, including when body completes after resuming from a suspension.
            /// </summary>
            internal bool Invoke(ref SM sm) => ResumableCode.TryFinally(body, compensation).Invoke(ref sm);
        }

        internal abstract class SequenceCode(UC first, RC rest)
        {
            /// <summary>
            /// CombineDynamic runs first, and once first has completed it runs rest, whose result
            /// becomes the step's result.
            /// </summary>
            internal bool Invoke(ref SM sm) => ResumableCode.CombineDynamic(ref sm, first, rest);
        }

        internal abstract class DelayCode(FSharpFunc<Unit, RC> generator)
        {
            /// <summary>
            /// The generator is called only when this step runs, so the code it builds sees what
            /// earlier steps wrote. The null argument is F#'s unit.
            /// </summary>
            internal bool Invoke(ref SM sm) => generator.Invoke(null).Invoke(ref sm);
        }

        internal sealed class NextElement<T>(IEnumerator<T> e) : FSharpFunc<Unit, bool>
        {
            /// <summary>
            /// A false return ends the WhileDynamic loop, so an empty enumerator ends it before the
            /// body runs even once.
            /// </summary>
            public override bool Invoke(Unit unitVar) => e.MoveNext();
        }

        internal sealed class CurrentElementStep<T>(FSharpFunc<T, UC> body, IEnumerator<T> e)
        {
            /// <summary>
            /// Reads Current only after MoveNext has returned true, then builds and runs the body
            /// for that element.
            /// </summary>
            internal bool Invoke(ref SM sm) => body.Invoke(e.Current).Invoke(ref sm);
        }

        internal sealed class WhileElements<T>(IEnumerator<T> e, UC body)
        {
            /// <summary>
            /// WhileDynamic checks NextElement before every pass and can suspend inside a pass
            /// while keeping its place.
            /// </summary>
            internal bool Invoke(ref SM sm) => ResumableCode.WhileDynamic(ref sm, new NextElement<T>(e), body);
        }

        /// <summary>for x in e do body x: the body runs once per element, in order.</summary>
        internal abstract class ForEachCode<T>(FSharpFunc<T, UC> body) : FSharpFunc<IEnumerator<T>, UC>
        {
            /// <summary>
            /// The same enumerator e drives both the condition and the body, so each MoveNext moves
            /// to the element that the next body reads.
            /// </summary>
            public override UC Invoke(IEnumerator<T> e) =>
                new UC(new WhileElements<T>(e, new UC(new CurrentElementStep<T>(body, e).Invoke)).Invoke);
        }

        /// <summary>A step that runs an action and completes.</summary>
        static UC Run(Action action) => new UC((ref SM sm) =>
        {
            // The action runs synchronously, and anything it throws propagates into the enclosing
            // try/finally.
            action();
            return true;
        });

        /// <summary>A step that completes the task with the result.</summary>
        static RC Complete(RR result) => new RC(new SetResultCode(result).Invoke);

        // --- the namespace prefixes of the Turtle form ---

        internal sealed class UsingResourceStep(IEnumerator<RdfNamespace> r, FSharpFunc<IEnumerator<RdfNamespace>, UC> b) : UsingCode<RdfNamespace>(r, b);
        /// <summary>
        /// One-line aliases of the generic shapes, each fixed to the namespace element type.
        /// </summary>
        internal sealed class UsingResourceStep2(IEnumerator<RdfNamespace> r, FSharpFunc<IEnumerator<RdfNamespace>, UC> b) : UsingCode<RdfNamespace>(r, b);
        internal sealed class ForEachEnumeratorFunc(FSharpFunc<RdfNamespace, UC> body) : ForEachCode<RdfNamespace>(body);
        internal sealed class ForEachStart(FSharpFunc<RdfNamespace, UC> body) : ForEachCode<RdfNamespace>(body);
        internal sealed class DisposableResourceHolder(IEnumerator<RdfNamespace> r) : DisposeCode<RdfNamespace>(r);
        internal sealed class NamespaceEnumeratorBox(IEnumerator<RdfNamespace> r) : DisposeCode<RdfNamespace>(r);

        static void AppendPrefix(StringBuilder sb, RdfNamespace ns) => sb.Append("@prefix ").Append(ns.Prefix).Append(": <").Append(ns.Uri).Append(">.\n");

        internal sealed partial class NamespaceWriterState
        {
            /// <summary>Writes the namespace's @prefix line.</summary>
            public override UC Invoke(RdfNamespace ns) => Run(() => AppendPrefix(Output, ns));
        }

        /// <summary>
        /// Writes into the sb captured at construction, whereas NamespaceWriterState writes into
        /// its Output field.
        /// </summary>
        internal sealed class ForEachBodyStart(StringBuilder sb) : FSharpFunc<RdfNamespace, UC>
        {
            public override UC Invoke(RdfNamespace ns) => Run(() => AppendPrefix(sb, ns));
        }

        // --- sequencing, delays, try/finally ---

        internal sealed class TryFinallyStep(UC body, UC compensation) : FinallyCode(body, compensation);
        /// <summary>
        /// Aliases of the try/finally, sequencing and delay shapes. They all behave the same and
        /// differ only in name.
        /// </summary>
        internal sealed class TryFinallyStep2(UC body, UC compensation) : FinallyCode(body, compensation);
        internal sealed class TaskWithCompensation(UC body, UC compensation) : FinallyCode(body, compensation);
        internal sealed class TaskBodyWithCompensation(UC body, UC compensation) : FinallyCode(body, compensation);
        internal sealed class TryWithCompensation2(UC body, UC compensation) : FinallyCode(body, compensation);
        internal sealed class SequentialStep(UC first, RC rest) : SequenceCode(first, rest);
        internal sealed class SequentialTaskPair(UC first, RC rest) : SequenceCode(first, rest);
        internal sealed class SequentialTaskCode(UC first, RC rest) : SequenceCode(first, rest);
        internal sealed class SequentialTaskStep(UC first, RC rest) : SequenceCode(first, rest);
        internal sealed class TaskCombiner(UC first, RC rest) : SequenceCode(first, rest);
        internal sealed class DelayedGeneratorStep(FSharpFunc<Unit, RC> generator) : DelayCode(generator);
        internal sealed class DelayedTaskGenerator(FSharpFunc<Unit, RC> generator) : DelayCode(generator);
        internal sealed class GeneratorStep(FSharpFunc<Unit, RC> generator) : DelayCode(generator);
        internal sealed class GeneratorStep2(FSharpFunc<Unit, RC> generator) : DelayCode(generator);
        internal sealed class ResumableGeneratorRunner(FSharpFunc<Unit, RC> generator) : DelayCode(generator);
        internal sealed class DeferredGeneratorRunner(FSharpFunc<Unit, RC> generator) : DelayCode(generator);

        internal sealed partial class TryFinallyCode { internal bool Invoke(ref SM sm) => ResumableCode.TryFinally(body, compensation).Invoke(ref sm); }
        internal sealed partial class TryFinallyCode2 { internal bool Invoke(ref SM sm) => ResumableCode.TryFinally(body, compensation).Invoke(ref sm); }
        internal sealed partial class BodyWithCompensation2 { internal bool Invoke(ref SM sm) => ResumableCode.TryFinally(body, compensation).Invoke(ref sm); }
        internal sealed partial class EnumeratorHolder2 { internal bool Invoke(ref SM sm) { resource?.Dispose(); return true; } }
        internal sealed partial class EnumeratorHolderCode { internal bool Invoke(ref SM sm) { resource?.Dispose(); return true; } }
        internal sealed partial class EnumeratorHolder { internal bool Invoke(ref SM sm) { resource?.Dispose(); return true; } }

        internal sealed partial class ResumableStateMachineInfo
        {
            /// <summary>
            /// The starting resumption function goes to the base constructor and is also kept in
            /// this class's own field.
            /// </summary>
            internal ResumableStateMachineInfo(ResumptionFunc<Data> initialResumptionFunc) : base(initialResumptionFunc)
            {
                this.initialResumptionFunc = initialResumptionFunc;
            }
        }

        // --- level "metrics": the three counts ---

        internal sealed partial class LabelTextAppender
        {
            /// <summary>Writes one graph-wide count as a tool: triple.</summary>
            public override UC Invoke(ToolSemanticMeta.ToolLabel label, int count) => Run(() => ModuleGraphTurtle.AppendGraphTriple(TextBuffer, label, count));
        }

        internal sealed partial class JsonLdBuilderClosure
        {
            /// <summary>Adds one graph-wide count to the JSON-LD document.</summary>
            public override UC Invoke(ToolSemanticMeta.ToolLabel label, int count) => Run(() => builder.AddGraphProperty(label, count));
        }

        /// <summary>The Turtle counts, after the prefixes: one triple per label, then the text as the result.</summary>
        internal sealed class MetricsRdfTask(FSharpList<LabelCount> metadata, StringBuilder sb) : FSharpFunc<Unit, RC>
        {
            /// <summary>
            /// The per-label loop is built here but runs only when the returned code is invoked.
            /// </summary>
            public override RC Invoke(Unit unitVar) => new RC(new ForEachLabelTail(new LabelTextAppender(sb), metadata, sb).Invoke);
        }

        /// <summary>Runs each label's append step, then completes with the Turtle text.</summary>
        internal sealed class ForEachLabelTail(LabelTextAppender appendLabel, FSharpList<LabelCount> metadata, StringBuilder sb)
        {
            /// <summary>
            /// Loops over the labels directly instead of through ForEachCode. Each append step runs
            /// and its completion flag is ignored, since LabelTextAppender's steps come from Run,
            /// which always completes at once.
            /// </summary>
            internal bool Invoke(ref SM sm)
            {
                // The list order is kept: metadata [(A,3),(B,0)] writes A's triple, then B's, and
                // a zero count is written like any other.
                foreach (var labelCount in metadata)
                    FSharpFunc<ToolSemanticMeta.ToolLabel, int>.InvokeFast(appendLabel, labelCount.Item1, labelCount.Item2).Invoke(ref sm);
                // The text is taken only after every count has been written, and the step
                // completes with it.
                sm.Data.Result = RR.NewSuccess(McpData.RdfOutput.Newturtle(sb.ToString()));
                return true;
            }
        }

        /// <summary>
        /// Aliases of the using and dispose shapes for the label-count tuples.
        /// </summary>
        internal sealed class UsingStep(IEnumerator<LabelCount> r, FSharpFunc<IEnumerator<LabelCount>, UC> b) : UsingCode<LabelCount>(r, b);
        internal sealed class ResourceHolder2(IEnumerator<LabelCount> r) : DisposeCode<LabelCount>(r);

        /// <summary>for (label, count) in metadata do addLabel label count</summary>
        internal sealed class ForEachFactory(FSharpFunc<ToolSemanticMeta.ToolLabel, FSharpFunc<int, UC>> addLabel)
            : ForEachCode<LabelCount>(FuncConvert.FromFunc<LabelCount, UC>(lc => FSharpFunc<ToolSemanticMeta.ToolLabel, int>.InvokeFast(addLabel, lc.Item1, lc.Item2)));

        internal sealed class BuildResultStep(ModuleGraphJsonLdBuilder builder) : FSharpFunc<Unit, RC>
        {
            /// <summary>
            /// Builds a BuildResultCode for this builder and invokes it with unit to get the result
            /// step.
            /// </summary>
            public override RC Invoke(Unit unitVar) => new BuildResultCode(builder).Invoke(unitVar);
        }

        // --- level "full", JSON-LD: modules, unresolved targets, dependency edges ---

        static void AddModule(ModuleGraphJsonLdBuilder builder, Module module)
        {
            // For each module: a type entry, then the id, name, publisher and version properties.
            // A null Version passes null as the value.
            builder.AddModuleType(module.Id, NodeLabel.Module);
            builder.AddProperty(module.Id, NodePropertyName.Id, module.Id.ToString());
            builder.AddProperty(module.Id, NodePropertyName.Name, module.Name);
            builder.AddProperty(module.Id, NodePropertyName.Publisher, module.Publisher);
            builder.AddProperty(module.Id, NodePropertyName.Version, module.Version?.ToString());
        }

        internal sealed class ModuleGraphStep(ModuleGraphJsonLdBuilder builder) : FSharpFunc<Module, UC>
        {
            /// <summary>
            /// The per-module step of the JSON-LD loop, writing through AddModule.
            /// </summary>
            public override UC Invoke(Module module) => Run(() => AddModule(builder, module));
        }

        /// <summary>
        /// Aliases of the using, for-each and dispose shapes for modules.
        /// </summary>
        internal sealed class UsingStep2(IEnumerator<Module> r, FSharpFunc<IEnumerator<Module>, UC> b) : UsingCode<Module>(r, b);
        internal sealed class ForEachStep(FSharpFunc<Module, UC> body) : ForEachCode<Module>(body);
        internal sealed class ResourceHolder3(IEnumerator<Module> r) : DisposeCode<Module>(r);

        /// <summary>A dependency target outside the workspace: a module node marked unresolved, nothing else.</summary>
        internal sealed class JsonLdBuilderClosure2(ModuleGraphJsonLdBuilder builder) : FSharpFunc<Guid, UC>
        {
            public override UC Invoke(Guid moduleId) => Run(() =>
            {
                // An unresolved target gets no name, publisher or version, only its type and the
                // flag.
                builder.AddModuleType(moduleId, NodeLabel.Module);
                builder.AddToolFlag(moduleId, ToolSemanticMeta.ToolLabel.Unresolved, true);
            });
        }

        /// <summary>
        /// Aliases of the for-each, using and dispose shapes for module ids.
        /// </summary>
        internal sealed class ForEachCodeFactory(FSharpFunc<Guid, UC> body) : ForEachCode<Guid>(body);
        internal sealed class UsingResourceCode(IEnumerator<Guid> r, FSharpFunc<IEnumerator<Guid>, UC> b) : UsingCode<Guid>(r, b);
        internal sealed class DisposableResourceHolder2(IEnumerator<Guid> r) : DisposeCode<Guid>(r);

        internal sealed partial class TripleHandler
        {
            /// <summary>One dependency edge from the depending module to the module it depends on.</summary>
            public override UC Invoke(DependencyTriple triple) => Run(() => builder.AddEdge(triple.Subject, EdgeLabel.Dependency, triple.Object));
        }

        // --- level "full", Turtle ---

        /// <summary>Every workspace module with its metadata, then the unresolved targets and the edges.</summary>
        internal sealed class ModuleReportWorkflow(FSharpList<Module> modules, DependencyTriple[] dependencies, FSharpSet<Guid> unresolved, StringBuilder sb) : FSharpFunc<Unit, RC>
        {
            /// <summary>
            /// The first step writes every module's five triples in one pass. The delayed
            /// UnresolvedDependencyReport then appends the rest, and because it is delayed it is
            /// built only after the modules are written.
            /// </summary>
            public override RC Invoke(Unit unitVar) =>
                new RC(new SequentialTaskCode(
                    Run(() =>
                    {
                        // Modules are written in list order with five triples each. An empty list
                        // writes nothing, and the report still runs.
                        foreach (var module in modules)
                        {
                            ModuleGraphTurtle.AppendModuleTypeTriple(sb, module.Id, NodeLabel.Module);
                            ModuleGraphTurtle.AppendModuleTriple(sb, module.Id, NodePropertyName.Id, module.Id.ToString());
                            ModuleGraphTurtle.AppendModuleTriple(sb, module.Id, NodePropertyName.Name, module.Name);
                            ModuleGraphTurtle.AppendModuleTriple(sb, module.Id, NodePropertyName.Publisher, module.Publisher);
                            ModuleGraphTurtle.AppendModuleTriple(sb, module.Id, NodePropertyName.Version, module.Version?.ToString());
                        }
                    }),
                    new RC(new DelayCodeOf(new UnresolvedDependencyReport(dependencies, unresolved, sb)).Invoke)).Invoke);
        }

        /// <summary>
        /// The delay shape used to put the unresolved-and-edges report after the module triples.
        /// </summary>
        internal sealed class DelayCodeOf(FSharpFunc<Unit, RC> generator) : DelayCode(generator);

        internal sealed class GuidStringAppender(StringBuilder sb) : FSharpFunc<Guid, UC>
        {
            public override UC Invoke(Guid moduleId) => Run(() =>
            {
                // The Turtle counterpart of JsonLdBuilderClosure2: a type triple plus the
                // unresolved flag set to true.
                ModuleGraphTurtle.AppendModuleTypeTriple(sb, moduleId, NodeLabel.Module);
                ModuleGraphTurtle.AppendModuleTriple(sb, moduleId, ToolSemanticMeta.ToolLabel.Unresolved, true);
            });
        }

        internal sealed partial class GuidBodyWrapper
        {
            public FSharpFunc<Guid, UC> body;

            internal GuidBodyWrapper(FSharpFunc<Guid, UC> body)
            {
                // Holds the per-Guid body that the Guid loop below runs for each element.
                this.body = body;
            }
        }

        internal sealed class GuidEnumerationStep(FSharpFunc<Guid, UC> body, IEnumerator<Guid> e)
        {
            /// <summary>
            /// The Guid-specific form of CurrentElementStep: reads Current, then runs the body
            /// built for it.
            /// </summary>
            internal bool Invoke(ref SM sm) => body.Invoke(e.Current).Invoke(ref sm);
        }

        internal sealed class GuidWhileLoop(IEnumerator<Guid> e, UC body)
        {
            /// <summary>
            /// The Guid-specific form of WhileElements: NextElement drives the loop over the same
            /// enumerator.
            /// </summary>
            internal bool Invoke(ref SM sm) => ResumableCode.WhileDynamic(ref sm, new NextElement<Guid>(e), body);
        }

        internal sealed partial class AppendTripleFunc
        {
            /// <summary>
            /// The subject is the depending module and the object is the module it depends on.
            /// </summary>
            public override UC Invoke(DependencyTriple triple) => Run(() => ModuleGraphTurtle.AppendModuleTriple(Buffer, triple.Subject, EdgeLabel.Dependency, triple.Object));
        }

        /// <summary>Completes the task with the Turtle text written so far.</summary>
        internal sealed class BuilderContinuation(StringBuilder sb) : FSharpFunc<Unit, RC>
        {
            /// <summary>
            /// Takes the text when this step runs, so anything appended later would not appear in
            /// the result.
            /// </summary>
            public override RC Invoke(Unit unitVar) => Complete(RR.NewSuccess(McpData.RdfOutput.Newturtle(sb.ToString())));
        }
    }
}
