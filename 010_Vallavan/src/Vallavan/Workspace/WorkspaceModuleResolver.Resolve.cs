using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleResolver
    {
        /// <summary>
        /// Resolves the modules a workspace needs. Every workspace module is taken as resolved
        /// first, with its dependencies; the closure then resolves each required module from the
        /// discoveries, or from the package cache when allowed, adding the dependencies of each
        /// module it takes, until nothing more resolves. Modules left unresolved are module errors;
        /// a stage that fails on conflicting version constraints records a critical error and the
        /// state before it is kept.
        /// </summary>
        public static ResolutionResult resolve(ResolutionInput input)
        {
            DiscoveryIndex index = buildDiscoveryIndex(input.workspaceOptions.discoveryRandomizer, input.discoveryList);
            ResolutionState state = ResolutionState.Empty(input.keyComparer);
            state = RunStage(state, new ResolveInitialThunk(input, state));
            state = RunStage(state, new ResolveTransitiveThunk(input, state));
            state = RunStage(state, new ResolveDiscoveriesThunk(input, state));
            state = RunStage(state, new ResolveIndexedThunk(input, state, index));
            state = RunStage(state, new ResolveCandidatesThunk(input, state));
            state = RunStage(state, new ResolveIndexedThunk(input, state, index));
            state = RunStage(state, new ResolvePackageThunk(input, state));
            FSharpMap<int, WorkspaceResolutionStep> causalChain = MapModule.OfSeq(
                SeqModule.MapIndexed(IndexedStepTupler.Instance, ListModule.Reverse(state.causalChainSteps)));
            return new ResolutionResult(state.requiredModuleMap, ListModule.Reverse(state.moduleErrorList), ListModule.Reverse(state.criticalErrorList), causalChain, state.discoveryUsage);
        }

        /// <summary>
        /// Runs one stage. A failure becomes a critical error on the state the stage started from:
        /// a version conflict on the module it names, anything else an unusable workspace.
        /// Cancellation is passed on.
        /// </summary>
        internal static ResolutionState RunStage(ResolutionState state, FSharpFunc<Unit, ResolutionState> stage)
        {
            try
            {
                return stage.Invoke(null);
            }
            catch (OperationCanceledException)
            {
                throw;
            }
            catch (Exception ex)
            {
                CriticalModuleError error = ex is ModuleResolutionException mre
                    && mre.Target.versionConstraints.Add(FSharpOption<TraceableVersionConstraint>.Some(mre.VersionConstraint)).Resolve is { IsError: true } conflict
                        ? CriticalModuleError.NewDependencyVersionConflict(mre.ModuleRef, conflict.ErrorValue)
                        : CriticalModuleError.NewUnusableWorkspace(FSharpList<Exception>.Cons(ex, FSharpList<Exception>.Empty));
                ResolutionState kept = new ResolveStateThunk(state).Invoke(null);
                return kept with { criticalErrorList = FSharpList<CriticalModuleError>.Cons(error, kept.criticalErrorList) };
            }
        }

        /// <summary>
        /// The unresolved required modules, in the order they are handled (propagating modules
        /// first), each with the module that would resolve it now.
        /// </summary>
        internal static FSharpList<Tuple<ModuleRef, RequiredModuleStatus, ResolvedModule>> resolveModules(ResolutionInput input, DiscoveryIndex index, ResolutionState state)
        {
            List<Tuple<ModuleRef, RequiredModuleStatus, ResolvedModule>> resolvable = new List<Tuple<ModuleRef, RequiredModuleStatus, ResolvedModule>>();
            foreach (KeyValuePair<ModuleRef, RequiredModuleStatus> kv in orderRequiredModules(index, state.requiredModuleMap))
            {
                if (kv.Value.resolution.IsSome)
                {
                    continue;
                }
                FSharpOption<ResolvedModule> resolution = resolveRequiredModule(input, index, state, kv.Key, kv.Value);
                if (resolution != null)
                {
                    resolvable.Add(Tuple.Create(kv.Key, kv.Value, resolution.Value));
                }
            }
            return ListModule.OfSeq(resolvable);
        }

        /// <summary>The next resolution order number, and the state that has used it.</summary>
        internal static Tuple<uint, ResolutionState> nextResolvedOrder(ResolutionState state)
        {
            int order = state.lastOrder + 1;
            return Tuple.Create((uint)order, state with { lastOrder = order });
        }

        /// <summary>
        /// Requires what the resolved modules depend on: the application their manifest names,
        /// each declared dependency (an application-magic dependency through the application
        /// guard), and marks the discoveries they came from as used.
        /// </summary>
        internal static ResolutionState addResolutionDependencies(ResolutionInput input, ResolutionState state, FSharpList<ResolvedModule> resolutions)
        {
            foreach (ResolvedModule resolution in resolutions)
            {
                Module module = resolution.moduleDefinition;
                state = addApplicationVersionConstraintByModule(input, state, module, resolution.modulePath, resolution.moduleSource);
                foreach (ModuleDependency dependency in module.dependencySet)
                {
                    ModuleRef target = ModuleRef.NewModuleId(dependency.dependencyId);
                    if (IsApplicationMagicDependency.Instance.Invoke(dependency))
                    {
                        FSharpOption<VersionConstraint> constraint = Typex_Module.DependencyVersionConstraint(dependency);
                        if (constraint != null)
                        {
                            state = changeRequiredModuleStatus(input, state, ChangeModuleStatus.NewAddApplicationMagicVersionContraint(constraint.Value, target));
                        }
                    }
                    else
                    {
                        state = changeRequiredModuleStatus(input, state, ChangeModuleStatus.NewAddVersionConstraint(
                            TraceableVersionConstraint.FromDependency(resolution.modulePath, module, dependency, resolution.moduleSource), target));
                    }
                }
                if (resolution.sourceDiscovery != null)
                {
                    // A discovery's resolution is made at the discovery's own path.
                    state = state with { discoveryUsage = state.discoveryUsage.SetItem(resolution.modulePath, true) };
                }
            }
            return state;
        }

        /// <summary>
        /// A propagating module's standard dependencies, as the refs its dependents come to need.
        /// </summary>
        internal static IEnumerable<Tuple<ModuleRef, ModuleDependency>> PropagateMagicDependencies(FSharpMap<ModuleRef, RequiredModuleStatus> snapshot, Module propagator)
        {
            foreach (ModuleDependency dependency in SeqModule.Filter(MagicDependencyPredicate.Instance, propagator.dependencySet))
            {
                yield return Tuple.Create(ModuleRef.NewModuleId(dependency.dependencyId), dependency);
            }
        }

        /// <summary>
        /// The package discoveries that match the required ref and fit every constraint already
        /// recorded, as candidate resolutions.
        /// </summary>
        internal static FSharpList<ResolvedModule> CandidatesFromDiscoveries(ResolutionInput input, ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef, FSharpList<WorkspaceDiscovery> candidateDiscoveries, Unit unitVar0)
        {
            List<ResolvedModule> candidates = new List<ResolvedModule>();
            foreach (WorkspaceDiscovery discovery in candidateDiscoveries)
            {
                if (discovery is WorkspaceDiscovery.PackageModule package && package.item7.IsOk)
                {
                    Module module = package.item7.ResultValue;
                    if (requiredModuleStatus.Matches(requiredModuleRef, module, false)
                        && satisfiesRequiredModuleVersionConstraints(state, module, ModuleSource.PackageModule))
                    {
                        candidates.Add(new ResolvedModule(
                            Typex_Module.ModuleVersion(module),
                            0u,
                            package.item1,
                            Typex_IFileProvider.TryGetPhysicalPath(input.workspaceOptions.fileSource, package.item1),
                            module,
                            package.item5,
                            null,
                            ModuleSource.PackageModule,
                            FSharpOption<WorkspaceDiscovery>.Some(discovery),
                            requiredModuleRef));
                    }
                }
            }
            return ListModule.OfSeq(candidates);
        }

        /// <summary>
        /// The preferred candidate (highest version, newest, ...) among those the resolution depth
        /// allows; None when there is none.
        /// </summary>
        internal static FSharpOption<ResolvedModule> PickBestCandidate(ResolutionInput input, ResolutionState state, FSharpList<ResolvedModule> candidates) =>
            ListModule.TryHead(filterCandidatesByDepth(input.workspaceOptions.resolutionDepth, state.requiredModuleMap, prioritizeCandidates(candidates)));

        /// <summary>
        /// A workspace module resolution of a discovery, taking the next order number.
        /// </summary>
        internal static ResolutionState AddWorkspaceModuleDiscovery(ResolutionInput input, ResolutionState state, WorkspaceDiscovery.WorkspaceModule discovery, Module module)
        {
            Tuple<uint, ResolutionState> ordered = nextResolvedOrder(state);
            ResolvedModule resolution = new ResolvedModule(
                Typex_Module.ModuleVersion(module),
                ordered.Item1,
                discovery.item1,
                Typex_IFileProvider.TryGetPhysicalPath(input.workspaceOptions.fileSource, discovery.item1),
                module,
                null,
                null,
                ModuleSource.Workspace,
                FSharpOption<WorkspaceDiscovery>.Some(discovery),
                ModuleRef.NewModuleId(module.moduleGuid));
            ResolutionState added = addWorkspaceModuleStatus(input, ordered.Item2, resolution);
            WorkspaceResolutionStep step = new WorkspaceResolutionStep(added.requiredModuleMap, WorkspaceResolutionEvent.NewDependency(resolution));
            return added with
            {
                causalChainSteps = FSharpList<WorkspaceResolutionStep>.Cons(step, added.causalChainSteps),
                discoveryUsage = added.discoveryUsage.SetItem(discovery.item1, true),
            };
        }

        internal sealed partial class ResolveInitialThunk
        {
            /// <summary>
            /// Takes every parsed workspace module as resolved, the preferred discovery of each
            /// module id first; a second workspace module with the same id is left unused.
            /// </summary>
            public override ResolutionState Invoke(Unit unitVar)
            {
                ResolutionState current = state;
                foreach (WorkspaceDiscovery discovery in orderDiscoveries(input.discoveryList, input.workspaceOptions.discoveryRandomizer))
                {
                    input.cancelToken.ThrowIfCancellationRequested();
                    if (discovery is WorkspaceDiscovery.WorkspaceModule workspaceModule && workspaceModule.item5.IsOk)
                    {
                        Module module = workspaceModule.item5.ResultValue;
                        FSharpOption<RequiredModuleStatus> existing = current.requiredModuleMap.TryFind(ModuleRef.NewModuleId(module.moduleGuid));
                        if (existing == null || existing.Value.resolution.IsNone)
                        {
                            current = AddWorkspaceModuleDiscovery(input, current, workspaceModule, module);
                        }
                    }
                }
                return current;
            }
        }

        internal sealed partial class ResolveTransitiveThunk
        {
            /// <summary>Requires the dependencies of the workspace modules taken so far.</summary>
            public override ResolutionState Invoke(Unit unitVar)
            {
                IEnumerable<ResolvedModule> workspaceModules = state.requiredModuleMap
                    .Where(kv => kv.Key.IsModuleId && kv.Value.resolution.IsSome && kv.Value.resolution.Item.moduleSource.IsWorkspace)
                    .Select(kv => kv.Value.resolution.Item)
                    .OrderBy(r => r.resolvedOrder);
                return addResolutionDependencies(input, state, ListModule.OfSeq(workspaceModules));
            }
        }

        internal sealed partial class ResolveDiscoveriesThunk
        {
            public override ResolutionState Invoke(Unit unitVar) => checkDiscoveries(input, state);
        }

        internal sealed partial class ResolveIndexedThunk
        {
            public override ResolutionState Invoke(Unit unitVar) => resolveRequiredModulesAndAddDependenciesTransitiveClosure(input, index, state);
        }

        internal sealed partial class ResolveCandidatesThunk
        {
            /// <summary>
            /// Requires, for each resolved propagating module, the dependencies it hands on.
            /// </summary>
            public override ResolutionState Invoke(Unit unitVar)
            {
                ResolutionState current = state;
                foreach (KeyValuePair<ModuleRef, RequiredModuleStatus> kv in state.requiredModuleMap)
                {
                    FSharpValueOption<ResolvedModule> resolution = kv.Value.resolution;
                    if (!resolution.IsSome || !Typex_Module.PropagatesDependencies(resolution.Item.moduleDefinition))
                    {
                        continue;
                    }
                    ResolvedModule propagator = resolution.Item;
                    foreach (Tuple<ModuleRef, ModuleDependency> propagated in PropagateMagicDependencies(state.requiredModuleMap, propagator.moduleDefinition))
                    {
                        current = changeRequiredModuleStatus(input, current, ChangeModuleStatus.NewAddVersionConstraint(
                            TraceableVersionConstraint.FromDependency(propagator.modulePath, propagator.moduleDefinition, propagated.Item2, propagator.moduleSource), propagated.Item1));
                    }
                }
                return current;
            }
        }

        internal sealed partial class ResolvePackageThunk
        {
            /// <summary>Records every required module that is still unresolved as a module error.</summary>
            public override ResolutionState Invoke(Unit unitVar)
            {
                FSharpList<ModuleError> errors = state.moduleErrorList;
                foreach (KeyValuePair<ModuleRef, RequiredModuleStatus> kv in SeqModule.Filter(UnresolvedStatusPredicate.Instance, state.requiredModuleMap))
                {
                    input.workspaceOptions.diagnosticLog.Warning<ModuleRef, string>("Could not resolve {ModuleRef}: {Status}.", kv.Key, kv.Value.ToString());
                    errors = FSharpList<ModuleError>.Cons(ModuleError.NewModuleNotResolved(kv.Key, kv.Value), errors);
                }
                return state with { moduleErrorList = errors };
            }
        }

        internal sealed partial class ResolveStateThunk
        {
            public override ResolutionState Invoke(Unit unitVar) => state;
        }

        internal sealed partial class TryPickResolutionFunc
        {
            /// <summary>
            /// A workspace module that matches the required ref resolves it at once; packages are
            /// weighed as candidates instead.
            /// </summary>
            public override FSharpOption<ResolvedModule> Invoke(WorkspaceDiscovery discovery)
            {
                if (discovery is WorkspaceDiscovery.WorkspaceModule workspaceModule && workspaceModule.item5.IsOk)
                {
                    Module module = workspaceModule.item5.ResultValue;
                    if (requiredModuleStatus.Matches(requiredModuleRef, module, false))
                    {
                        return FSharpOption<ResolvedModule>.Some(new ResolvedModule(
                            Typex_Module.ModuleVersion(module),
                            0u,
                            workspaceModule.item1,
                            Typex_IFileProvider.TryGetPhysicalPath(input.workspaceOptions.fileSource, workspaceModule.item1),
                            module,
                            null,
                            null,
                            ModuleSource.Workspace,
                            FSharpOption<WorkspaceDiscovery>.Some(discovery),
                            requiredModuleRef));
                    }
                }
                return null;
            }
        }

        internal sealed partial class ApplicationMagicWithModuleUpdate
        {
            /// <summary>
            /// Adds the application constraint, traced to the application module that demands it.
            /// </summary>
            public override RequiredModuleStatus Invoke(RequiredModuleStatus status) =>
                status.AddVersionConstraint(ModuleRef.Application, new TraceableVersionConstraint.Application(FilePath.Empty, application, ModuleSource.Workspace, versionConstraint));
        }
    }
}
