/*
 * Builds the deferred steps that produce an RDF description of the workspace's module dependency
 * graph. Invoke takes the workspace modules and dependency triples from this.Tool.symbols. It
 * derives the unresolved targets and three counts from them, then picks one of four paths by
 * insight level and output format. Each path pairs a loop over an enumerator with a step built
 * from that same enumerator, then runs a result step after it. The loop and the result step share
 * one StringBuilder or JSON-LD builder, so the loop must finish before the result step reads it.
 */
namespace Telemetry {
    using RdfUnitCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>;
    using RdfResultCode = Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>;
    using LabelCount = System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>;

    internal static partial class ResumableTaskHelpers {
        internal sealed partial class GetModuleGraphRdfBody : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>> {
            public override Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>> Invoke(Microsoft.FSharp.Core.Unit unitVar) {
                // Copies the modules into a list once, so the id set, the module count and the
                // later per-module loop all use the same snapshot instead of reading AllModules
                // several times.
                Microsoft.FSharp.Collections.FSharpList<Vallavan.Workspace.Module> modules = Microsoft.FSharp.Collections.SeqModule.ToList<Vallavan.Workspace.Module>(this.Tool.symbols.AllModules);

                // A hash set of workspace module ids gives constant-time membership tests for the
                // unresolved filter below; duplicate ids collapse to one entry.
                System.Collections.Generic.HashSet<System.Guid> inWorkspace = new System.Collections.Generic.HashSet<System.Guid>(Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.Workspace.Module, System.Guid>(ResumableTaskHelpers.ModuleIdSelector.Instance, modules));

                // An array lets Length supply the dependency count directly, and the same triples
                // are reused by the full-graph paths.
                Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn>[] moduleTriples = Microsoft.FSharp.Collections.SeqModule.ToArray<Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn>>(this.Tool.symbols.ModuleTriples);

                // A triple's object is the module depended on, so unresolved modules are targets
                // whose ids are not workspace ids; the F# set drops repeats. Example: with modules
                // A and B and triples A→B, A→X and B→X, the result is {X}.
                Microsoft.FSharp.Collections.FSharpSet<System.Guid> unresolvedModules = new Microsoft.FSharp.Collections.FSharpSet<System.Guid>(Microsoft.FSharp.Collections.SeqModule.Filter<System.Guid>(new ResumableTaskHelpers.NotInWorkspaceFilter(inWorkspace), Microsoft.FSharp.Collections.SeqModule.Map<Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn>, System.Guid>(ResumableTaskHelpers.TripleObjectSelector.Instance, moduleTriples)));

                // The list holds three label/count pairs in a fixed order: module count (workspace
                // list length plus unresolved), dependency count (all triples, repeats included)
                // and unresolved count. Continuing the example: 2+1=3, then 3, then 1. The metrics
                // paths read only these pairs.
                Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>> metadata = Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>>.Cons(new System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>(Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel.ModuleCount, modules.Length + unresolvedModules.Count), Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>>.Cons(new System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>(Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel.DependencyCount, moduleTriples.Length), Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>>.Cons(new System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>(Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel.UnresolvedModuleCount, unresolvedModules.Count), Microsoft.FSharp.Collections.FSharpList<System.Tuple<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, int>>.Empty)));

                Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel level = this.request.ActualLevel;

                Vallavan.Services.ModelContextProtocol.Data.McpData.RdfFormat format = this.request.ActualFormat;

                // The Metrics level emits only the three counts and no module or edge data; any
                // format other than Turtle takes the JSON-LD branch.
                if (level == Vallavan.Services.ModelContextProtocol.Tools.InsightMcpData.InsightLevel.Metrics) {
                    if (format == Vallavan.Services.ModelContextProtocol.Data.McpData.RdfFormat.Turtle) {
                        // The prefix loop and the metrics step both write into this builder, so
                        // the prefixes come before the counts in the text.
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        System.Collections.Generic.IEnumerable<Vallavan.Graph.Rdf.RdfNamespace> namespaces = Vallavan.Graph.Rdf.RdfNamespaces.all;
                        // The namespace writer keeps the builder, and for each namespace it
                        // returns a step that runs later, not at this point.
                        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Rdf.RdfNamespace, RdfUnitCode> writeNamespace = new ResumableTaskHelpers.NamespaceWriterState(sb);
                        System.Collections.Generic.IEnumerator<Vallavan.Graph.Rdf.RdfNamespace> namespaceEnumerator = namespaces.GetEnumerator();
                        // The loop walks namespaceEnumerator and applies the writer to each
                        // namespace in order.
                        RdfUnitCode loop = new RdfUnitCode(new ResumableTaskHelpers.UsingResourceStep(namespaceEnumerator, new ResumableTaskHelpers.ForEachEnumeratorFunc(writeNamespace)).Invoke);
                        RdfUnitCode dispose = new RdfUnitCode(new ResumableTaskHelpers.DisposableResourceHolder(namespaceEnumerator).Invoke);
                        // Pairs the loop with a step built from the same enumerator, so that step
                        // is tied to the loop's run whether or not the loop ends normally.
                        RdfUnitCode prefixes = new RdfUnitCode(new ResumableTaskHelpers.TryFinallyStep(loop, dispose).Invoke);
                        RdfResultCode body = new RdfResultCode(new ResumableTaskHelpers.DelayedGeneratorStep(new ResumableTaskHelpers.MetricsRdfTask(metadata, sb)).Invoke);
                        // The prefixes run first and the metrics body second; in the reverse
                        // order, the counts would come before the prefix declarations they rely
                        // on.
                        return new RdfResultCode(new ResumableTaskHelpers.SequentialStep(prefixes, body).Invoke);
                    }
                    else {
                        // A JSON-LD builder replaces the StringBuilder here; the labels are added
                        // to it in the metadata order.
                        Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder jsonLd = new Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder();
                        System.Collections.Generic.IEnumerable<LabelCount> labels = metadata;
                        // addLabel takes a label and then its count, matching the two parts of
                        // each tuple in the metadata list.
                        Microsoft.FSharp.Core.FSharpFunc<Vallavan.Services.ModelContextProtocol.Data.ToolSemanticMeta.ToolLabel, Microsoft.FSharp.Core.FSharpFunc<int, RdfUnitCode>> addLabel = new ResumableTaskHelpers.JsonLdBuilderClosure(jsonLd);
                        System.Collections.Generic.IEnumerator<LabelCount> labelEnumerator = labels.GetEnumerator();
                        RdfUnitCode loop = new RdfUnitCode(new ResumableTaskHelpers.UsingStep(labelEnumerator, new ResumableTaskHelpers.ForEachFactory(addLabel)).Invoke);
                        RdfUnitCode dispose = new RdfUnitCode(new ResumableTaskHelpers.ResourceHolder2(labelEnumerator).Invoke);
                        RdfUnitCode labelSteps = new RdfUnitCode(new ResumableTaskHelpers.TaskWithCompensation(loop, dispose).Invoke);
                        // The result step gets only the builder, so its output depends on every
                        // label the loop has added before it.
                        RdfResultCode body = new RdfResultCode(new ResumableTaskHelpers.GeneratorStep(new ResumableTaskHelpers.BuildResultStep(jsonLd)).Invoke);
                        // The label loop runs before the result step, for the same reason as on
                        // the Turtle path.
                        return new RdfResultCode(new ResumableTaskHelpers.SequentialTaskPair(labelSteps, body).Invoke);
                    }
                }
                else if (format == Vallavan.Services.ModelContextProtocol.Data.McpData.RdfFormat.Turtle) {
                    // For a non-metrics Turtle request the prefixes are written the same way, but
                    // the body then writes the whole graph instead of the counts.
                    System.Text.StringBuilder sb = new System.Text.StringBuilder();
                    System.Collections.Generic.IEnumerable<Vallavan.Graph.Rdf.RdfNamespace> namespaces = Vallavan.Graph.Rdf.RdfNamespaces.all;
                    Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Rdf.RdfNamespace, RdfUnitCode> writeNamespace = new ResumableTaskHelpers.ForEachBodyStart(sb);
                    System.Collections.Generic.IEnumerator<Vallavan.Graph.Rdf.RdfNamespace> namespaceEnumerator = namespaces.GetEnumerator();
                    RdfUnitCode loop = new RdfUnitCode(new ResumableTaskHelpers.UsingResourceStep2(namespaceEnumerator, new ResumableTaskHelpers.ForEachStart(writeNamespace)).Invoke);
                    RdfUnitCode dispose = new RdfUnitCode(new ResumableTaskHelpers.NamespaceEnumeratorBox(namespaceEnumerator).Invoke);
                    RdfUnitCode prefixes = new RdfUnitCode(new ResumableTaskHelpers.TaskBodyWithCompensation(loop, dispose).Invoke);
                    // The report step gets the modules, triples and unresolved set computed above,
                    // along with the shared builder that the prefix loop has already filled.
                    RdfResultCode body = new RdfResultCode(new ResumableTaskHelpers.DelayedTaskGenerator(new ResumableTaskHelpers.ModuleReportWorkflow(modules, moduleTriples, unresolvedModules, sb)).Invoke);
                    // The prefixes are written before the graph body runs.
                    return new RdfResultCode(new ResumableTaskHelpers.TaskCombiner(prefixes, body).Invoke);
                }
                else {
                    // For a non-metrics JSON-LD request, each workspace module is added to the
                    // builder first, and then the dependencies and unresolved targets are added.
                    Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder jsonLd = new Vallavan.Services.ModelContextProtocol.Data.ModuleGraphJsonLdBuilder();
                    System.Collections.Generic.IEnumerable<Vallavan.Workspace.Module> moduleSequence = modules;
                    Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.Module, RdfUnitCode> addModule = new ResumableTaskHelpers.ModuleGraphStep(jsonLd);
                    System.Collections.Generic.IEnumerator<Vallavan.Workspace.Module> moduleEnumerator = moduleSequence.GetEnumerator();
                    // The loop applies addModule to each module in list order, using
                    // moduleEnumerator.
                    RdfUnitCode loop = new RdfUnitCode(new ResumableTaskHelpers.UsingStep2(moduleEnumerator, new ResumableTaskHelpers.ForEachStep(addModule)).Invoke);
                    RdfUnitCode dispose = new RdfUnitCode(new ResumableTaskHelpers.ResourceHolder3(moduleEnumerator).Invoke);
                    RdfUnitCode moduleSteps = new RdfUnitCode(new ResumableTaskHelpers.TryFinallyStep2(loop, dispose).Invoke);
                    // The dependency step gets the triples and the unresolved set, so edges to
                    // modules outside the workspace can also be recorded in the same builder.
                    RdfResultCode body = new RdfResultCode(new ResumableTaskHelpers.ResumableGeneratorRunner(new ResumableTaskHelpers.DependencyStep(moduleTriples, unresolvedModules, jsonLd)).Invoke);
                    // Modules are added before dependencies, so the builder already holds every
                    // workspace module when edges are added.
                    return new RdfResultCode(new ResumableTaskHelpers.SequentialTaskCode(moduleSteps, body).Invoke);
                }
            }
        }


        /// <summary>
        /// Maps a module to its Id. It has no state, so one shared instance serves every call.
        /// </summary>
        [System.Serializable]
        internal sealed class ModuleIdSelector : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Workspace.Module, System.Guid> {
            internal ModuleIdSelector() {
            }

            public override System.Guid Invoke(Vallavan.Workspace.Module m) {
                return m.Id;
            }

            /// <summary>
            /// A single cached instance, so the id mapping in Invoke does not create a new function
            /// object on each call.
            /// </summary>
            internal static readonly ResumableTaskHelpers.ModuleIdSelector Instance = new ResumableTaskHelpers.ModuleIdSelector();
        }


        /// <summary>
        /// Maps a dependency triple to its object, the module being depended on; Invoke uses this
        /// to collect candidate unresolved targets.
        /// </summary>
        [System.Serializable]
        internal sealed class TripleObjectSelector : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn>, System.Guid> {
            internal TripleObjectSelector() {
            }

            public override System.Guid Invoke(Vallavan.Basis.Graph.Triple<System.Guid, Vallavan.Index.DependsOn> triple) {
                return triple.Object;
            }

            internal static readonly ResumableTaskHelpers.TripleObjectSelector Instance = new ResumableTaskHelpers.TripleObjectSelector();
        }


        /// <summary>
        /// A predicate that keeps only ids missing from the workspace id set; it holds the set by
        /// reference rather than copying it.
        /// </summary>
        [System.Serializable]
        internal sealed class NotInWorkspaceFilter : Microsoft.FSharp.Core.FSharpFunc<System.Guid, bool> {
            /// <summary>
            /// The same HashSet that Invoke builds from the workspace modules.
            /// </summary>
            public System.Collections.Generic.HashSet<System.Guid> inWorkspace;

            internal NotInWorkspaceFilter(System.Collections.Generic.HashSet<System.Guid> inWorkspace) {
                this.inWorkspace = inWorkspace;
            }

            public override bool Invoke(System.Guid x) {
                // Returns true only for ids that are not in the set. Example: with set {A, B}, X
                // gives true and A gives false.
                return this.inWorkspace.Contains(x) == false;
            }
        }


        [System.Serializable]
        internal sealed partial class NamespaceWriterState : Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Rdf.RdfNamespace, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>> {
            /// <summary>
            /// The StringBuilder passed in from Invoke; the prefix loop and the metrics body both
            /// use this one instance.
            /// </summary>
            public System.Text.StringBuilder Output;

            internal NamespaceWriterState(System.Text.StringBuilder sb) {
                this.Output = sb;
            }
        }


        [System.Serializable]
        internal sealed partial class ForEachBodyStep {
            /// <summary>
            /// The function applied to each namespace; it returns a deferred step rather than
            /// writing straight away.
            /// </summary>
            public Microsoft.FSharp.Core.FSharpFunc<Vallavan.Graph.Rdf.RdfNamespace, Microsoft.FSharp.Core.CompilerServices.ResumableCode<IcedTasks.CancellableTaskBase.CancellableTaskBaseStateMachineData<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>, System.Runtime.CompilerServices.AsyncTaskMethodBuilder<Vallavan.Services.ModelContextProtocol.Data.McpData.Result<Vallavan.Services.ModelContextProtocol.Data.McpData.RdfOutput>>>, Microsoft.FSharp.Core.Unit>> body;

            /// <summary>
            /// The namespace enumerator that this object steps through together with body.
            /// </summary>
            public System.Collections.Generic.IEnumerator<Vallavan.Graph.Rdf.RdfNamespace> Enumerator;
        }
    }
}
