/*
 * Orders workspace discoveries and required modules, indexes discoveries by module GUID, ranks and
 * filters candidate resolutions, and drives a loop that resolves required modules one at a time.
 * The resolution state is an immutable record that each step replaces. changeRequiredModuleStatus
 * wraps the required-module map in an FSharpRef so AddOrUpdateModuleStatus can write updates back,
 * and it mirrors changes between the ModuleRef.Application entry and the module-id entry that
 * entry resolved to. Most nested classes are closures handed to F# list, seq, set and map
 * functions as comparers, predicates, selectors or status updates. buildDiscoveryIndex must run
 * before resolveRequiredModule and the transitive-closure loop, because both read the
 * DiscoveryIndex it builds.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Linq;
using Serilog;
using Serilog.Events;
using Vallavan.FileSystem;

namespace Vallavan.Workspace
{
    public static partial class WorkspaceModuleResolver
    {
        /// <summary>
        /// Returns the pair (propagates dependencies, is the application) that DiscoveryOrdering
        /// sorts on, with true ranking first. A discovery without a module gets (false, false). The
        /// application test needs both the publisher "Microsoft" and the module name "Application",
        /// each compared case-insensitively, so a module named "Application" from any other
        /// publisher scores false here.
        /// </summary>
        public static Tuple<bool, bool> discoveryPriority(WorkspaceDiscovery discovery)
        {
            FSharpOption<Module> module = discovery.TryGetModule;
            // An F# option of None is null in .NET, so this null check is the "no module" case.
            if (module == null)
            {
                return new Tuple<bool, bool>(false, false);
            }
            Module definition = module.Value;
            bool propagates = Typex_Module.PropagatesDependencies(definition);
            bool isApplication =
                string.Equals("Microsoft", definition.publisherName, StringComparison.OrdinalIgnoreCase)
                && string.Equals("Application", definition.moduleName, StringComparison.OrdinalIgnoreCase);
            return new Tuple<bool, bool>(propagates, isApplication);
        }

        /// <summary>
        /// Reverses the input first, then sorts it with DiscoveryOrdering. Seq.sortWith is a stable
        /// sort, so entries that compare equal keep the reversed order. For example, with no
        /// randomizer and three non-propagating, non-application discoveries [A; B; C], the result
        /// is [C; B; A]. With a randomizer, DiscoveryOrdering draws fresh random numbers to break
        /// ties.
        /// </summary>
        public static ImmutableArray<WorkspaceDiscovery> orderDiscoveries(FSharpList<WorkspaceDiscovery> discoveries, FSharpOption<Random> randomizer)
        {
            IEnumerable<WorkspaceDiscovery> reversed = SeqModule.Reverse<WorkspaceDiscovery>(discoveries);
            return ImmutableArray.CreateRange<WorkspaceDiscovery>(SeqModule.SortWith<WorkspaceDiscovery>(new DiscoveryOrdering(randomizer), reversed));
        }

        /// <summary>
        /// Builds the DiscoveryIndex in one pass over the ordered discoveries. Discoveries without
        /// a module stay in the sorted list but are left out of the map and the propagation set.
        /// The application flag is set for any propagating module named "Application", whatever its
        /// publisher, so it can be true where discoveryPriority reports false.
        /// </summary>
        public static DiscoveryIndex buildDiscoveryIndex(FSharpOption<Random> randomizeDiscoveryOrder, FSharpList<WorkspaceDiscovery> discoveries)
        {
            ImmutableArray<WorkspaceDiscovery> ordered = orderDiscoveries(discoveries, randomizeDiscoveryOrder);
            FSharpList<WorkspaceDiscovery> sorted = SeqModule.ToList<WorkspaceDiscovery>(ordered);
            FSharpMap<Guid, FSharpList<WorkspaceDiscovery>> byModuleId = MapModule.Empty<Guid, FSharpList<WorkspaceDiscovery>>();
            FSharpSet<Guid> propagateModuleIds = SetModule.Empty<Guid>();
            bool propagateApplication = false;
            foreach (WorkspaceDiscovery discovery in sorted)
            {
                FSharpOption<Module> module = discovery.TryGetModule;
                if (module == null)
                {
                    continue;
                }
                Module definition = module.Value;
                FSharpOption<FSharpList<WorkspaceDiscovery>> existing = byModuleId.TryFind(definition.moduleGuid);
                // The first discovery of a GUID starts from an empty list.
                FSharpList<WorkspaceDiscovery> previous = existing != null ? existing.Value : FSharpList<WorkspaceDiscovery>.Empty;
                // Appending at the end, not consing at the front, keeps each per-GUID list in the
                // same order as the sorted discoveries, so resolveRequiredModule meets them in
                // priority order. Each append copies the previous list.
                byModuleId = byModuleId.Add(
                    definition.moduleGuid,
                    ListModule.Append<WorkspaceDiscovery>(previous, FSharpList<WorkspaceDiscovery>.Cons(discovery, FSharpList<WorkspaceDiscovery>.Empty)));
                // A GUID can be added to the set more than once; the set keeps it once.
                if (Typex_Module.PropagatesDependencies(definition))
                {
                    propagateModuleIds = propagateModuleIds.Add(definition.moduleGuid);
                    if (string.Equals("Application", definition.moduleName, StringComparison.OrdinalIgnoreCase))
                    {
                        propagateApplication = true;
                    }
                }
            }
            return new DiscoveryIndex(sorted, byModuleId, propagateModuleIds, propagateApplication);
        }

        /// <summary>
        /// Decides whether a required module sorts ahead of others. A resolved entry is judged by
        /// its resolved definition. An unresolved module-id entry is judged by whether any
        /// discovery with that GUID propagates dependencies. Any other unresolved ref, such as
        /// Application, falls back to the index's application flag. For example, an unresolved
        /// ModuleId g, where some discovery of g propagates, returns true.
        /// </summary>
        public static bool requiredModulePriority(DiscoveryIndex index, KeyValuePair<ModuleRef, RequiredModuleStatus> kv)
        {
            FSharpValueOption<ResolvedModule> resolution = kv.Value.resolution;
            if (resolution.IsSome)
            {
                return Typex_Module.PropagatesDependencies(resolution.Item.moduleDefinition);
            }
            if (kv.Key is ModuleRef.ModuleId moduleId)
            {
                return index.PropagateModuleIdSet.Contains(moduleId.Item);
            }
            return index.PropagateApplicationFlag;
        }

        /// <summary>
        /// Puts entries whose requiredModulePriority is true first. Because the sort is stable,
        /// entries with equal priority keep the map's key order.
        /// </summary>
        public static IEnumerable<KeyValuePair<ModuleRef, RequiredModuleStatus>> orderRequiredModules(DiscoveryIndex index, FSharpMap<ModuleRef, RequiredModuleStatus> modules)
        {
            return SeqModule.SortWith<KeyValuePair<ModuleRef, RequiredModuleStatus>>(new RequiredModuleOrdering(index), modules);
        }

        /// <summary>
        /// Builds the ranking key (version, timestamp, lower-cased file name, signature) that
        /// CandidatePriorityOrdering compares. The timestamp comes from the package discovery's
        /// third item when the source is a PackageModule; otherwise from the package commit time;
        /// otherwise a fixed value.
        /// </summary>
        public static Tuple<Version, DateTimeOffset, string, string> candidatePriority(ResolvedModule resolution)
        {
            Version version = resolution.resolvedVersion;
            DateTimeOffset timestamp;
            if (resolution.sourceDiscovery != null && resolution.sourceDiscovery.Value is WorkspaceDiscovery.PackageModule package)
            {
                timestamp = package.Item3;
            }
            else if (resolution.packageCommit != null)
            {
                timestamp = resolution.packageCommit.Value.CommittedAt;
            }
            else
            {
                // The fallback is 1 January 2000. A DateTime of unspecified kind takes the local
                // time-zone offset here, so any candidate carrying a real later timestamp outranks
                // one that has neither source.
                timestamp = new DateTimeOffset(new DateTime(2000, 1, 1));
            }
            // Lower-casing makes the name tie-breaker ignore case before the ordinal comparison.
            string name = resolution.modulePath.Name.ToLowerInvariant();
            // A candidate without a signature uses the empty string, which sorts after any
            // non-empty signature in the descending order.
            string signature = resolution.packageSignature != null ? resolution.packageSignature.Value.Item : "";
            return new Tuple<Version, DateTimeOffset, string, string>(version, timestamp, name, signature);
        }

        /// <summary>
        /// Sorts candidates best-first, descending on each key of candidatePriority in turn. For
        /// example, version 2.0 beats 1.5 whatever the timestamps. With equal versions, the newer
        /// timestamp wins, then the higher ordinal file name, then the higher signature.
        /// List.sortWith is stable, so fully equal keys keep the input order.
        /// </summary>
        public static FSharpList<ResolvedModule> prioritizeCandidates(FSharpList<ResolvedModule> resolutions)
        {
            return ListModule.SortWith<ResolvedModule>(CandidatePriorityOrdering.Instance, resolutions);
        }

        /// <summary>
        /// Keeps the candidates that DepthCandidateFilter accepts for the given depth. Every
        /// candidate's requestedModuleRef must be a key in modules, or the filter's map lookup
        /// throws.
        /// </summary>
        public static FSharpList<ResolvedModule> filterCandidatesByDepth(PackageResolutionDepth depth, FSharpMap<ModuleRef, RequiredModuleStatus> modules, FSharpList<ResolvedModule> resolutions)
        {
            return ListModule.Filter<ResolvedModule>(new DepthCandidateFilter(depth, modules), resolutions);
        }

        /// <summary>
        /// Applies one ChangeModuleStatus to a copy of the required-module map held in a ref cell,
        /// then returns a new state with that map and every other field copied unchanged. Each case
        /// passes init = true, so AddOrUpdateModuleStatus may also mirror the change between the
        /// Application entry and the module id it resolved to. A case not matched by the switch
        /// leaves the map as it was.
        /// </summary>
        internal static ResolutionState changeRequiredModuleStatus(ResolutionInput input, ResolutionState state, ChangeModuleStatus statusChange)
        {
            ILogger logger = input.workspaceOptions.diagnosticLog;
            FSharpRef<FSharpMap<ModuleRef, RequiredModuleStatus>> requiredModules = new FSharpRef<FSharpMap<ModuleRef, RequiredModuleStatus>>(state.requiredModuleMap);
            switch (statusChange)
            {
                case ChangeModuleStatus.AddVersionConstraint change:
                    // A plain constraint is added to the target entry as given.
                    AddOrUpdateModuleStatus(logger, requiredModules, change.targetModuleRef, new AddVersionConstraintUpdate(change.versionConstraint, change.targetModuleRef), true);
                    break;
                case ChangeModuleStatus.AddApplicationMagicVersionContraint change:
                    // The guard blocks the application-magic constraint when the target is itself
                    // the base application, or when it already depends on it through application
                    // magic. The guard compares against Modules.BaseApplication.Id.
                    AddOrUpdateModuleStatus(logger, requiredModules, change.targetModuleRef, CreateApplicationDependencyGuard(logger, Modules.BaseApplication.Id, new ApplicationMagicUpdate(change.versionConstraint)), true);
                    break;
                case ChangeModuleStatus.AddApplicationMagicVersionContraint2 change:
                    // Same guard, but against the GUID of the application module that the change
                    // carries, not the base application.
                    AddOrUpdateModuleStatus(logger, requiredModules, change.targetModuleRef, CreateApplicationDependencyGuard(logger, change.application.moduleGuid, new ApplicationMagicWithModuleUpdate(change.versionConstraint, change.application)), true);
                    break;
                case ChangeModuleStatus.AddResolution change:
                    // A resolution is stored under the ref it was requested for, not under its own
                    // module id.
                    AddOrUpdateModuleStatus(logger, requiredModules, change.Item.requestedModuleRef, new ResolutionUpdate(change.Item), true);
                    break;
            }
            return new ResolutionState(requiredModules.Value, state.moduleErrorList, state.criticalErrorList, state.causalChainSteps, state.discoveryUsage, state.lastOrder);
        }

        /// <summary>
        /// Adds the application version constraint derived from the module. When FromApplication
        /// yields None, the state is returned unchanged.
        /// </summary>
        internal static ResolutionState addApplicationVersionConstraintByModule(ResolutionInput input, ResolutionState state, Module md, FilePath path, ModuleSource source)
        {
            FSharpOption<TraceableVersionConstraint> constraint = TraceableVersionConstraint.FromApplication(path, md, source);
            if (constraint == null)
            {
                return state;
            }
            return changeRequiredModuleStatus(input, state, ChangeModuleStatus.NewAddVersionConstraint(ModuleRef.Application, constraint.Value));
        }

        /// <summary>
        /// First adds the module's intrinsic constraint directly to the map. This step does not go
        /// through AddOrUpdateModuleStatus, so it is neither exception-wrapped nor mirrored. It
        /// then records the resolution through changeRequiredModuleStatus, which runs against the
        /// map that already holds the new constraint. An absent entry starts as unconstrained and
        /// unresolved.
        /// </summary>
        internal static ResolutionState addWorkspaceModuleStatus(ResolutionInput input, ResolutionState state, ResolvedModule resolution)
        {
            ModuleRef moduleRef = ModuleRef.NewModuleId(resolution.moduleDefinition.moduleGuid);
            TraceableVersionConstraint intrinsic = TraceableVersionConstraint.FromIntrinsic(resolution.modulePath, resolution.moduleDefinition);
            FSharpOption<RequiredModuleStatus> existing = state.requiredModuleMap.TryFind(moduleRef);
            RequiredModuleStatus current = existing != null
                ? existing.Value
                : new RequiredModuleStatus(ResolvableVersionConstraints.Unconstrained, FSharpValueOption<ResolvedModule>.ValueNone);
            RequiredModuleStatus status = current.AddVersionConstraint(moduleRef, intrinsic);
            return changeRequiredModuleStatus(
                input,
                new ResolutionState(state.requiredModuleMap.Add(moduleRef, status), state.moduleErrorList, state.criticalErrorList, state.causalChainSteps, state.discoveryUsage, state.lastOrder),
                ChangeModuleStatus.NewAddResolution(resolution));
        }

        /// <summary>
        /// Checks whether a candidate definition fits the state. If its module id is not yet
        /// required, the answer is true. Otherwise the existing status must match the definition,
        /// and for each of the candidate's dependencies already in the map, adding the candidate's
        /// constraint to the existing ones must still resolve. An empty dependency set passes the
        /// last check.
        /// </summary>
        internal static bool satisfiesRequiredModuleVersionConstraints(ResolutionState state, Module moduleDefinition, ModuleSource source)
        {
            ModuleRef moduleRef = ModuleRef.NewModuleId(moduleDefinition.moduleGuid);
            FSharpOption<RequiredModuleStatus> found = state.requiredModuleMap.TryFind(moduleRef);
            if (found == null)
            {
                return true;
            }
            if (!found.Value.Matches(moduleRef, moduleDefinition, false))
            {
                return false;
            }
            return SetModule.ForAll<ModuleDependency>(new DependencySatisfactionCheck(state, moduleDefinition, source), moduleDefinition.dependencySet);
        }

        /// <summary>
        /// Each of the three checks passes when the candidate states no such constraint, or when
        /// the constrained module is absent or unresolved (IsVersionConstraintSatisfied returns
        /// true then). So only versions already resolved can fail it. All three checks are computed
        /// before the result is combined.
        /// </summary>
        internal static bool areDependenciesSatisfiedByAlreadyResolvedModules(ResolutionState state, Module candidate)
        {
            FSharpOption<VersionConstraint> systemConstraint = Typex_Module.ParseVersionConstraint(candidate);
            bool systemSatisfied = systemConstraint == null
                || IsVersionConstraintSatisfied(state, ModuleRef.NewModuleId(Modules.System.moduleId), systemConstraint.Value);
            FSharpOption<VersionConstraint> applicationConstraint = Typex_Module.ParseRequiredVersion(candidate);
            bool applicationSatisfied = applicationConstraint == null
                || IsVersionConstraintSatisfied(state, ModuleRef.Application, applicationConstraint.Value);
            bool dependenciesSatisfied = SeqModule.ForAll<ModuleDependency>(new DependencyVersionCheck(state), candidate.dependencySet);
            return systemSatisfied && applicationSatisfied && dependenciesSatisfied;
        }

        /// <summary>
        /// Only logs, at error level, each discovered module that has version constraints beyond
        /// System but no System dependency. It does not stop resolution and returns the state
        /// untouched.
        /// </summary>
        internal static ResolutionState checkDiscoveries(ResolutionInput input, ResolutionState state)
        {
            ILogger logger = input.workspaceOptions.diagnosticLog;
            foreach (WorkspaceDiscovery discovery in input.discoveryList)
            {
                FSharpOption<Module> module = discovery.TryGetModule;
                if (module == null)
                {
                    continue;
                }
                Module definition = module.Value;
                bool hasConstraints = Typex_Module.HasVersionConstraintExceptSystem(definition);
                bool dependsOnSystem = Typex_Module.DependsOnSystemModule(definition);
                if (hasConstraints && !dependsOnSystem)
                {
                    logger.Error<string>("Internal error: missing system dependency on {Module}.", Typex_Module.DescribeWithId(definition));
                }
            }
            return state;
        }

        /// <summary>
        /// A ModuleId ref only considers discoveries with that GUID, in index order, or none at
        /// all. Any other ref, such as Application, scans every sorted discovery. The first
        /// discovery that TryResolveFromDiscoveries accepts wins outright. Only when none does are
        /// candidates ranked, with the package cache as the last resort. The null argument is the
        /// F# unit value.
        /// </summary>
        internal static FSharpOption<ResolvedModule> resolveRequiredModule(ResolutionInput input, DiscoveryIndex index, ResolutionState state, ModuleRef requiredModuleRef, RequiredModuleStatus requiredModuleStatus)
        {
            ILogger logger = input.workspaceOptions.diagnosticLog;
            FSharpList<WorkspaceDiscovery> candidateDiscoveries;
            if (requiredModuleRef is ModuleRef.ModuleId moduleId)
            {
                FSharpOption<FSharpList<WorkspaceDiscovery>> found = index.DiscoveriesByModuleId.TryFind(moduleId.Item);
                candidateDiscoveries = found != null ? found.Value : FSharpList<WorkspaceDiscovery>.Empty;
            }
            else
            {
                candidateDiscoveries = index.SortedDiscoveries;
            }
            FSharpOption<ResolvedModule> fromDiscoveries = TryResolveFromDiscoveries(input, state, requiredModuleStatus, requiredModuleRef, candidateDiscoveries, null);
            if (fromDiscoveries != null)
            {
                return fromDiscoveries;
            }
            return ResolveFromDiscoveriesOrCache(input, state, requiredModuleStatus, requiredModuleRef, logger, candidateDiscoveries, null);
        }

        /// <summary>
        /// Repeats until resolveModules yields nothing. Each round resolves one module. Each round
        /// checks for cancellation, reports progress, takes the first entry resolveModules yields,
        /// gives it the next order number, records it, adds its dependencies, and prepends a
        /// causal-chain step.
        /// </summary>
        internal static ResolutionState resolveRequiredModulesAndAddDependenciesTransitiveClosure(ResolutionInput input, DiscoveryIndex index, ResolutionState state)
        {
            while (true)
            {
                // Cancellation is checked once per resolved module, so a cancel lands between
                // rounds and never mid-update.
                input.cancelToken.ThrowIfCancellationRequested();
                ILogger logger = input.workspaceOptions.diagnosticLog;
                int unresolvedCount = SeqModule.Length<KeyValuePair<ModuleRef, RequiredModuleStatus>>(
                    SeqModule.Filter<KeyValuePair<ModuleRef, RequiredModuleStatus>>(UnresolvedStatusPredicate.Instance, state.requiredModuleMap));
                int requiredCount = state.requiredModuleMap.Count;
                // For example, 5 required entries with 2 unresolved report 3 resolved of 5.
                int resolvedCount = requiredCount - unresolvedCount;
                if (logger.IsEnabled(LogEventLevel.Debug))
                {
                    logger.Debug<int, int>("transitiveClosure iteration: {Required} required modules ({Unresolved} unresolved).", requiredCount, unresolvedCount);
                }
                if (input.progressReporter != null)
                {
                    input.progressReporter.Value.Report(LoadProgress.ResolvingModules(resolvedCount, requiredCount));
                }
                FSharpOption<Tuple<ModuleRef, RequiredModuleStatus, ResolvedModule>> next =
                    ListModule.TryHead<Tuple<ModuleRef, RequiredModuleStatus, ResolvedModule>>(resolveModules(input, index, state));
                // No further resolution means the closure is complete, and the current state is
                // the result.
                if (next == null)
                {
                    return state;
                }
                ResolvedModule resolution = next.Value.Item3;
                if (resolution.moduleSource.Equals(ModuleSource.PackageCacheModule))
                {
                    // The log prefers the physical path when one exists and otherwise uses the
                    // logical module path.
                    FilePath path = resolution.physicalPath != null ? resolution.physicalPath.Value : resolution.modulePath;
                    logger.Information<string, string, ModuleRef>(
                        "Resolved {Module} from the package cache at {Path}: no package in the workspace satisfies {ModuleRef}.",
                        Typex_Module.DescribeWithId(resolution.moduleDefinition),
                        path.Name,
                        resolution.requestedModuleRef);
                }
                // The order number from nextResolvedOrder replaces whatever order the candidate
                // carried (cache candidates start at 0), and the returned state is the one carried
                // forward.
                Tuple<uint, ResolutionState> ordered = nextResolvedOrder(state);
                ResolvedModule orderedResolution = new ResolvedModule(
                    resolution.resolvedVersion,
                    ordered.Item1,
                    resolution.modulePath,
                    resolution.physicalPath,
                    resolution.moduleDefinition,
                    resolution.packageSignature,
                    resolution.packageCommit,
                    resolution.moduleSource,
                    resolution.sourceDiscovery,
                    resolution.requestedModuleRef);
                // The resolution must be recorded before its dependencies are added, so that
                // addResolutionDependencies sees it in the map.
                ResolutionState withResolution = changeRequiredModuleStatus(input, ordered.Item2, ChangeModuleStatus.NewAddResolution(orderedResolution));
                ResolutionState withDependencies = addResolutionDependencies(input, withResolution, FSharpList<ResolvedModule>.Cons(orderedResolution, FSharpList<ResolvedModule>.Empty));
                // The step captures the map after the dependencies were added.
                WorkspaceResolutionStep step = new WorkspaceResolutionStep(withDependencies.requiredModuleMap, WorkspaceResolutionEvent.NewDependency(orderedResolution));
                state = new ResolutionState(
                    withDependencies.requiredModuleMap,
                    withDependencies.moduleErrorList,
                    withDependencies.criticalErrorList,
                    FSharpList<WorkspaceResolutionStep>.Cons(step, withDependencies.causalChainSteps),
                    withDependencies.discoveryUsage,
                    withDependencies.lastOrder);
            }
        }

        /// <summary>
        /// Extends discoveryPriority with a tie-breaker: a fresh random int per call when a
        /// randomizer is given, otherwise 0 for every discovery.
        /// </summary>
        internal static Tuple<bool, bool, int> DiscoveryPriorityWithRandom(FSharpOption<Random> randomizer, WorkspaceDiscovery x)
        {
            int random = randomizer != null ? randomizer.Value.Next() : 0;
            Tuple<bool, bool> priority = discoveryPriority(x);
            return new Tuple<bool, bool, int>(priority.Item1, priority.Item2, random);
        }

        /// <summary>
        /// Returns true at the first module from the Workspace source whose GUID differs from
        /// Modules.Artificial. An empty list, or one holding only cache modules and the artificial
        /// module, returns false.
        /// </summary>
        internal static bool HasNonArtificialWorkspaceModule(FSharpList<ResolvedModule> list)
        {
            foreach (ResolvedModule resolution in list)
            {
                if (resolution.moduleSource.Equals(ModuleSource.Workspace)
                    && resolution.moduleDefinition.moduleGuid != Modules.Artificial.moduleGuid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when the Application entry exists, is resolved, and resolved to a module with
        /// the given GUID. Absent or unresolved entries give false.
        /// </summary>
        internal static bool ApplicationResolvedTo(FSharpRef<FSharpMap<ModuleRef, RequiredModuleStatus>> requiredModules, Guid id)
        {
            FSharpOption<RequiredModuleStatus> found = requiredModules.Value.TryFind(ModuleRef.Application);
            if (found == null)
            {
                return false;
            }
            FSharpValueOption<ResolvedModule> resolution = found.Value.resolution;
            if (resolution.IsNone)
            {
                return false;
            }
            return resolution.Item.moduleDefinition.moduleGuid == id;
        }

        /// <summary>
        /// Applies update to moduleRef's status, where an absent entry starts as unconstrained and
        /// unresolved, and writes the result into the shared ref cell. On the first pass (init), a
        /// new resolution or a change of constraints is mirrored once: from Application to its
        /// module id, or from an application module id to Application. The mirror pass sets init
        /// false, so the loop runs at most twice.
        /// </summary>
        internal static void AddOrUpdateModuleStatus(ILogger logger, FSharpRef<FSharpMap<ModuleRef, RequiredModuleStatus>> requiredModules, ModuleRef moduleRef, FSharpFunc<RequiredModuleStatus, RequiredModuleStatus> update, bool init)
        {
            while (true)
            {
                FSharpOption<RequiredModuleStatus> existing = requiredModules.Value.TryFind(moduleRef);
                RequiredModuleStatus oldStatus = existing != null
                    ? existing.Value
                    : new RequiredModuleStatus(ResolvableVersionConstraints.Unconstrained, FSharpValueOption<ResolvedModule>.ValueNone);
                RequiredModuleStatus newStatus;
                try
                {
                    // Failures in the update are logged with the entry's previous resolution name.
                    newStatus = update.Invoke(oldStatus);
                }
                catch (Exception ex)
                {
                    FSharpValueOption<string> oldName = oldStatus.resolution.IsSome
                        ? FSharpValueOption<string>.NewValueSome(oldStatus.resolution.Item.modulePath.Name)
                        : FSharpValueOption<string>.ValueNone;
                    Vallavan.Basis.Typex_ILogger.ErrorSafely(logger, ex, "addOrUpdateModuleStatus({moduleRef}, {resolution1}) => exception.", new object[] { moduleRef, oldName });
                    // The two constraint exceptions are rewrapped so the caller receives the
                    // module ref, the target, the constraint and the map as it stood. Any other
                    // exception is rethrown unchanged.
                    if (ex is UnsatisfiableVersionConstraintException unsatisfiable)
                    {
                        throw new ModuleResolutionException(moduleRef, unsatisfiable.target, unsatisfiable.versionConstraint, requiredModules.Value, unsatisfiable);
                    }
                    if (ex is UnresolvableVersionConstraintException unresolvable)
                    {
                        throw new ModuleResolutionException(moduleRef, unresolvable.target, unresolvable.versionConstraint, requiredModules.Value, unresolvable);
                    }
                    throw;
                }
                // An update that changes nothing writes nothing and triggers no mirroring. This is
                // what ends a mirror pass that finds the target already up to date.
                if (newStatus.Equals(oldStatus))
                {
                    return;
                }
                FSharpValueOption<string> previousName = oldStatus.resolution.IsSome
                    ? FSharpValueOption<string>.NewValueSome(oldStatus.resolution.Item.modulePath.Name)
                    : FSharpValueOption<string>.ValueNone;
                FSharpValueOption<string> currentName = newStatus.resolution.IsSome
                    ? FSharpValueOption<string>.NewValueSome(newStatus.resolution.Item.modulePath.Name)
                    : FSharpValueOption<string>.ValueNone;
                logger.Debug<ModuleRef, FSharpValueOption<string>, FSharpValueOption<string>>("addOrUpdateModuleStatus({moduleRef}, {resolution1}) => {resolution2}.", moduleRef, previousName, currentName);
                // The map is written before mirroring, so ApplicationResolvedTo and the next pass
                // read the updated map.
                requiredModules.Value = requiredModules.Value.Add(moduleRef, newStatus);
                // Only a change from unresolved to resolved counts. Replacing one resolution with
                // another sets wasResolved false.
                bool wasResolved = oldStatus.resolution.IsNone && newStatus.resolution.IsSome;
                bool constraintsChanged = !oldStatus.versionConstraints.Equals(newStatus.versionConstraints);
                // A mirror pass (init false), or a change that neither resolves the entry nor
                // alters its constraints, stops here. An entry still unresolved also has nothing
                // to mirror.
                if (!init || !(wasResolved || constraintsChanged))
                {
                    return;
                }
                FSharpValueOption<ResolvedModule> resolution = newStatus.resolution;
                if (resolution.IsNone)
                {
                    return;
                }
                ResolvedModule resolved = resolution.Item;
                // Example: Application gains a constraint while already resolved to module G.
                // constraintsChanged is true and wasResolved is false, so the next pass adds
                // Application's constraints to G's entry but no resolution.
                if (moduleRef.IsApplication)
                {
                    if (wasResolved)
                    {
                        logger.Debug("Resolved application module.");
                    }
                    ModuleRef targetRef = ModuleRef.NewModuleId(resolved.moduleDefinition.moduleGuid);
                    // TargetResolutionUpdate stores the resolution unchanged, so it keeps
                    // Application as its requestedModuleRef.
                    update = new TargetResolutionUpdate(newStatus, wasResolved, resolved, targetRef);
                    moduleRef = targetRef;
                    init = false;
                }
                else
                {
                    // Refs reaching this branch are expected to be ModuleId cases; any other case
                    // would make this cast throw InvalidCastException.
                    ModuleRef.ModuleId moduleId = (ModuleRef.ModuleId)moduleRef;
                    // A module named "Application" is mirrored when it was just resolved, or when
                    // the Application entry already points at this GUID. Constraint changes on an
                    // application module that Application does not resolve to stay local. The
                    // publisher is not checked here.
                    bool isApplication =
                        string.Equals("Application", resolved.moduleDefinition.moduleName, StringComparison.OrdinalIgnoreCase)
                        && (wasResolved || ApplicationResolvedTo(requiredModules, moduleId.Item));
                    if (!isApplication)
                    {
                        return;
                    }
                    if (wasResolved)
                    {
                        logger.Debug("Resolved application module.");
                    }
                    // ApplicationResolutionUpdate copies the resolution with requestedModuleRef
                    // rewritten to Application.
                    update = new ApplicationResolutionUpdate(newStatus, wasResolved, resolved);
                    moduleRef = ModuleRef.Application;
                    init = false;
                }
            }
        }

        /// <summary>
        /// Wraps an update so it is skipped for the application module itself and for modules that
        /// already depend on applicationId through application magic.
        /// </summary>
        internal static FSharpFunc<RequiredModuleStatus, RequiredModuleStatus> CreateApplicationDependencyGuard(ILogger logger, Guid applicationId, FSharpFunc<RequiredModuleStatus, RequiredModuleStatus> add)
        {
            return new ApplicationDependencyGuard(logger, applicationId, add);
        }

        /// <summary>
        /// Optimistic check: a module not yet required, or required but unresolved, counts as
        /// satisfied. Only an existing resolution's resolvedVersion is tested against the
        /// constraint, with the second IsSatisfiedBy argument false.
        /// </summary>
        internal static bool IsVersionConstraintSatisfied(ResolutionState state, ModuleRef moduleRef, VersionConstraint versionConstraint)
        {
            FSharpOption<RequiredModuleStatus> found = state.requiredModuleMap.TryFind(moduleRef);
            if (found == null)
            {
                return true;
            }
            FSharpValueOption<ResolvedModule> resolution = found.Value.resolution;
            if (resolution.IsNone)
            {
                return true;
            }
            return versionConstraint.IsSatisfiedBy(resolution.Item.resolvedVersion, false);
        }

        /// <summary>
        /// Returns the resolution from the first discovery, in list order, for which
        /// TryPickResolutionFunc gives Some. So the ordering from orderDiscoveries decides ties. An
        /// empty list returns None. The unit parameter is ignored.
        /// </summary>
        internal static FSharpOption<ResolvedModule> TryResolveFromDiscoveries(ResolutionInput input, ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef, FSharpList<WorkspaceDiscovery> candidateDiscoveries, Unit unitVar0)
        {
            return SeqModule.TryPick<WorkspaceDiscovery, ResolvedModule>(new TryPickResolutionFunc(input, state, requiredModuleStatus, requiredModuleRef), candidateDiscoveries);
        }

        /// <summary>
        /// Looks up cache entries for the ref, sorts them by descending module version, and keeps
        /// those whose owning module matches the required status and fits the state's constraints.
        /// The debug logs tell apart the two empty cases: no entries at all, or entries that all
        /// failed the match. The result keeps the descending-version order.
        /// </summary>
        internal static FSharpList<ResolvedModule> ResolveFromPackageCache(ResolutionInput input, ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef, ILogger logger, Unit unitVar0)
        {
            FSharpList<PackageCacheEntry> entries = input.packageCacheLookup.Invoke(requiredModuleRef);
            FSharpList<PackageCacheEntry> sorted = ListModule.SortWith<PackageCacheEntry>(PackageEntryVersionOrdering.Instance, entries);
            FSharpList<PackageCacheEntry> matching = ListModule.Filter<PackageCacheEntry>(new PackageEntryMatchFilter(state, requiredModuleStatus, requiredModuleRef), sorted);
            if (sorted.Length == 0)
            {
                logger.Debug<ModuleRef>("Could not resolve {RequiredModuleRef} from package cache: zero partial/identity matches.", requiredModuleRef);
            }
            else if (matching.Length == 0)
            {
                logger.Debug<ModuleRef>("Could not resolve {RequiredModuleRef} from package cache: zero full matches.", requiredModuleRef);
            }
            List<ResolvedModule> resolutions = new List<ResolvedModule>();
            foreach (PackageCacheEntry entry in matching)
            {
                // Cache resolutions start with order 0, which the closure loop later replaces.
                // They carry the commit's signature and commit, the PackageCacheModule source and
                // no source discovery.
                resolutions.Add(new ResolvedModule(
                    Typex_Module.ModuleVersion(entry.owningModule),
                    0u,
                    entry.localFilePath,
                    entry.physicalFilePath,
                    entry.owningModule,
                    FSharpOption<PackageSignature>.Some(entry.commitInfo.Signature),
                    FSharpOption<PackageCommit>.Some(entry.commitInfo),
                    ModuleSource.PackageCacheModule,
                    null,
                    requiredModuleRef));
            }
            return ListModule.OfSeq<ResolvedModule>(resolutions);
        }

        /// <summary>
        /// Discovery candidates are ranked first. The package cache is consulted only when no
        /// discovery candidate was picked and usesPackageCache is set; otherwise the result is
        /// None.
        /// </summary>
        internal static FSharpOption<ResolvedModule> ResolveFromDiscoveriesOrCache(ResolutionInput input, ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef, ILogger logger, FSharpList<WorkspaceDiscovery> candidateDiscoveries, Unit unitVar0)
        {
            FSharpOption<ResolvedModule> best = PickBestCandidate(input, state, CandidatesFromDiscoveries(input, state, requiredModuleStatus, requiredModuleRef, candidateDiscoveries, null));
            if (best != null)
            {
                return best;
            }
            if (!input.workspaceOptions.usesPackageCache)
            {
                return null;
            }
            return PickBestCandidate(input, state, ResolveFromPackageCache(input, state, requiredModuleStatus, requiredModuleRef, logger, null));
        }

        /// <summary>
        /// Lazily yields, for each resolved entry in the snapshot whose module propagates
        /// dependencies, the (ref, dependency) pairs that PropagateMagicDependencies derives.
        /// Nothing runs until the sequence is enumerated. The snapshot is an immutable F# map, so
        /// later map updates do not affect it.
        /// </summary>
        internal static IEnumerable<Tuple<ModuleRef, ModuleDependency>> AllPropagatedDependencies(FSharpMap<ModuleRef, RequiredModuleStatus> snapshot, Unit unitVar0)
        {
            foreach (KeyValuePair<ModuleRef, RequiredModuleStatus> kv in snapshot)
            {
                FSharpValueOption<ResolvedModule> resolution = kv.Value.resolution;
                if (resolution.IsSome && Typex_Module.PropagatesDependencies(resolution.Item.moduleDefinition))
                {
                    foreach (Tuple<ModuleRef, ModuleDependency> propagated in PropagateMagicDependencies(snapshot, resolution.Item.moduleDefinition))
                    {
                        yield return propagated;
                    }
                }
            }
        }

        /// <summary>
        /// Comparer for orderDiscoveries. Each key is computed as b minus a, so true sorts first.
        /// For example, if a propagates and b does not, propagates is 0 - 1 = -1 and a goes first.
        /// Propagation outranks the application test, which outranks the random tie-breaker.
        /// </summary>
        internal sealed class DiscoveryOrdering : OptimizedClosures.FSharpFunc<WorkspaceDiscovery, WorkspaceDiscovery, int>
        {
            public FSharpOption<Random> randomizer;

            internal DiscoveryOrdering(FSharpOption<Random> randomizer)
            {
                this.randomizer = randomizer;
            }

            public override int Invoke(WorkspaceDiscovery a, WorkspaceDiscovery b)
            {
                // Both discoveries are re-scored on every comparison, so with a randomizer each
                // comparison draws two new random numbers.
                Tuple<bool, bool, int> priorityB = DiscoveryPriorityWithRandom(randomizer, b);
                Tuple<bool, bool, int> priorityA = DiscoveryPriorityWithRandom(randomizer, a);
                int propagates = (priorityB.Item1 ? 1 : 0) - (priorityA.Item1 ? 1 : 0);
                if (propagates != 0)
                {
                    return propagates;
                }
                int application = (priorityB.Item2 ? 1 : 0) - (priorityA.Item2 ? 1 : 0);
                if (application != 0)
                {
                    return application;
                }
                // Without a randomizer both third items are 0, so this returns 0 and the stable
                // sort keeps input order.
                return priorityB.Item3.CompareTo(priorityA.Item3);
            }
        }

        /// <summary>
        /// Read-only index over ordered discoveries. It holds the full sorted list, per-GUID lists
        /// in that same order, the GUIDs of propagating modules, and whether a propagating module
        /// named Application was seen.
        /// </summary>
        public sealed class DiscoveryIndex : IEquatable<DiscoveryIndex>
        {
            internal FSharpList<WorkspaceDiscovery> SortedDiscoveries;
            internal FSharpMap<Guid, FSharpList<WorkspaceDiscovery>> DiscoveriesByModuleId;
            internal FSharpSet<Guid> PropagateModuleIdSet;
            internal bool PropagateApplicationFlag;

            public FSharpList<WorkspaceDiscovery> Sorted => SortedDiscoveries;

            public FSharpMap<Guid, FSharpList<WorkspaceDiscovery>> ByModuleId => DiscoveriesByModuleId;

            public FSharpSet<Guid> PropagateDependenciesModuleIds => PropagateModuleIdSet;

            public bool PropagateDependenciesApplication => PropagateApplicationFlag;

            public DiscoveryIndex(FSharpList<WorkspaceDiscovery> sorted, FSharpMap<Guid, FSharpList<WorkspaceDiscovery>> byModuleId, FSharpSet<Guid> propagateDependenciesModuleIds, bool propagateDependenciesApplication)
            {
                SortedDiscoveries = sorted;
                DiscoveriesByModuleId = byModuleId;
                PropagateModuleIdSet = propagateDependenciesModuleIds;
                PropagateApplicationFlag = propagateDependenciesApplication;
            }

            /// <summary>
            /// Structural equality over all four parts, using F# generic equality so lists, maps
            /// and sets compare by content. A null argument gives false.
            /// </summary>
            public bool Equals(DiscoveryIndex obj)
            {
                return obj != null
                    && LanguagePrimitives.GenericEqualityER(SortedDiscoveries, obj.SortedDiscoveries)
                    && LanguagePrimitives.GenericEqualityER(DiscoveriesByModuleId, obj.DiscoveriesByModuleId)
                    && LanguagePrimitives.GenericEqualityER(PropagateModuleIdSet, obj.PropagateModuleIdSet)
                    && PropagateApplicationFlag == obj.PropagateApplicationFlag;
            }

            public override bool Equals(object obj)
            {
                return Equals(obj as DiscoveryIndex);
            }

            /// <summary>
            /// Hashes the same four parts that Equals compares, so equal indexes hash alike.
            /// </summary>
            public override int GetHashCode()
            {
                return HashCode.Combine(
                    LanguagePrimitives.GenericHash(SortedDiscoveries),
                    LanguagePrimitives.GenericHash(DiscoveriesByModuleId),
                    LanguagePrimitives.GenericHash(PropagateModuleIdSet),
                    PropagateApplicationFlag);
            }
        }

        /// <summary>
        /// Comparer for orderRequiredModules. It puts entries whose requiredModulePriority is true
        /// first and treats all others as equal.
        /// </summary>
        internal sealed class RequiredModuleOrdering : OptimizedClosures.FSharpFunc<KeyValuePair<ModuleRef, RequiredModuleStatus>, KeyValuePair<ModuleRef, RequiredModuleStatus>, int>
        {
            public DiscoveryIndex index;

            internal RequiredModuleOrdering(DiscoveryIndex index)
            {
                this.index = index;
            }

            public override int Invoke(KeyValuePair<ModuleRef, RequiredModuleStatus> a, KeyValuePair<ModuleRef, RequiredModuleStatus> b)
            {
                bool priorityB = requiredModulePriority(index, b);
                bool priorityA = requiredModulePriority(index, a);
                return (priorityB ? 1 : 0) - (priorityA ? 1 : 0);
            }
        }

        /// <summary>
        /// Comparer for prioritizeCandidates. Each key compares b against a, so higher versions,
        /// later timestamps and larger ordinal names and signatures come first.
        /// </summary>
        internal sealed class CandidatePriorityOrdering : OptimizedClosures.FSharpFunc<ResolvedModule, ResolvedModule, int>
        {
            internal CandidatePriorityOrdering()
            {
            }

            public override int Invoke(ResolvedModule a, ResolvedModule b)
            {
                Tuple<Version, DateTimeOffset, string, string> priorityB = candidatePriority(b);
                Tuple<Version, DateTimeOffset, string, string> priorityA = candidatePriority(a);
                // Example: version 3.0 against 2.5 makes this positive when a holds 2.5, placing
                // the 3.0 candidate first. The later keys are then never read.
                int version = LanguagePrimitives.GenericComparison(priorityB.Item1, priorityA.Item1);
                if (version != 0)
                {
                    return version;
                }
                int timestamp = priorityB.Item2.CompareTo(priorityA.Item2);
                if (timestamp != 0)
                {
                    return timestamp;
                }
                int name = string.CompareOrdinal(priorityB.Item3, priorityA.Item3);
                if (name != 0)
                {
                    return name;
                }
                return string.CompareOrdinal(priorityB.Item4, priorityA.Item4);
            }

            /// <summary>
            /// Stateless, so one shared instance serves every sort.
            /// </summary>
            internal static readonly CandidatePriorityOrdering Instance = new CandidatePriorityOrdering();
        }

        /// <summary>
        /// Keeps a candidate by package resolution depth. WorkspaceOnly keeps only workspace
        /// modules. DirectDependencies also keeps modules constrained from the workspace.
        /// PropagatedDependencies further keeps modules constrained by a propagating module that is
        /// itself constrained from the workspace. Any other depth keeps everything.
        /// </summary>
        internal sealed class DepthCandidateFilter : FSharpFunc<ResolvedModule, bool>
        {
            public PackageResolutionDepth depth;
            public FSharpMap<ModuleRef, RequiredModuleStatus> modules;

            internal DepthCandidateFilter(PackageResolutionDepth depth, FSharpMap<ModuleRef, RequiredModuleStatus> modules)
            {
                this.depth = depth;
                this.modules = modules;
            }

            public override bool Invoke(ResolvedModule resolution)
            {
                // The F# map indexer throws KeyNotFoundException when requestedModuleRef is not a
                // key, so each candidate's requested ref must already be required.
                RequiredModuleStatus status = modules[resolution.requestedModuleRef];
                bool fromWorkspace = resolution.moduleSource.Equals(ModuleSource.Workspace);
                bool constrainedByWorkspace = status.versionConstraints.HasModuleSource(ModuleSource.Workspace);
                if (depth.IsWorkspaceOnly)
                {
                    return fromWorkspace;
                }
                if (depth.IsDirectDependencies)
                {
                    return fromWorkspace || constrainedByWorkspace;
                }
                if (depth.IsPropagatedDependencies)
                {
                    if (fromWorkspace || constrainedByWorkspace)
                    {
                        return true;
                    }
                    if (status.versionConstraints.HasPropagatorConstraintSource)
                    {
                        // Any one qualifying constraint in the list is enough to keep the
                        // candidate.
                        return SeqModule.Exists<TraceableVersionConstraint>(new WorkspaceConstraintCheck(modules), status.versionConstraints.Item);
                    }
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Accepts a constraint only when its source module propagates dependencies and that
        /// source's own entry has a constraint from the workspace. Example: workspace module W
        /// requires propagating module P, and P constrains X, so X's constraint from P passes.
        /// </summary>
        internal sealed class WorkspaceConstraintCheck : FSharpFunc<TraceableVersionConstraint, bool>
        {
            public FSharpMap<ModuleRef, RequiredModuleStatus> modules;

            internal WorkspaceConstraintCheck(FSharpMap<ModuleRef, RequiredModuleStatus> modules)
            {
                this.modules = modules;
            }

            public override bool Invoke(TraceableVersionConstraint tvc)
            {
                if (!Typex_Module.PropagatesDependencies(tvc.SourceModule))
                {
                    return false;
                }
                // The source module must be a key in modules; otherwise the indexer throws.
                RequiredModuleStatus status = modules[ModuleRef.NewModuleId(tvc.SourceModule.moduleGuid)];
                return status.versionConstraints.HasModuleSource(ModuleSource.Workspace);
            }
        }

        /// <summary>
        /// Projects a resolution to its module GUID, as a reusable stateless function object.
        /// </summary>
        internal sealed class ResolutionModuleIdSelector : FSharpFunc<ResolvedModule, Guid>
        {
            internal ResolutionModuleIdSelector()
            {
            }

            public override Guid Invoke(ResolvedModule resolution)
            {
                return resolution.moduleDefinition.moduleGuid;
            }

            internal static readonly ResolutionModuleIdSelector Instance = new ResolutionModuleIdSelector();
        }

        /// <summary>
        /// True for a resolution that is not from the workspace and whose GUID is absent from
        /// loadedAtDefaultDepth. Workspace modules always give false.
        /// </summary>
        internal sealed class NotLoadedAtDefaultDepth : FSharpFunc<ResolvedModule, bool>
        {
            public FSharpSet<Guid> loadedAtDefaultDepth;

            internal NotLoadedAtDefaultDepth(FSharpSet<Guid> loadedAtDefaultDepth)
            {
                this.loadedAtDefaultDepth = loadedAtDefaultDepth;
            }

            public override bool Invoke(ResolvedModule r)
            {
                if (r.moduleSource.Equals(ModuleSource.Workspace))
                {
                    return false;
                }
                return !loadedAtDefaultDepth.Contains(r.moduleDefinition.moduleGuid);
            }
        }

        /// <summary>
        /// Same projection as ResolutionModuleIdSelector: a resolution to its module GUID.
        /// </summary>
        internal sealed class ResolutionModuleIdFunc : FSharpFunc<ResolvedModule, Guid>
        {
            internal ResolutionModuleIdFunc()
            {
            }

            public override Guid Invoke(ResolvedModule resolution)
            {
                return resolution.moduleDefinition.moduleGuid;
            }

            internal static readonly ResolutionModuleIdFunc Instance = new ResolutionModuleIdFunc();
        }

        /// <summary>
        /// Update applied to the Application entry when an application module's id entry changes.
        /// It merges that entry's constraints into Application. If the id entry was just resolved,
        /// it also adds a copy of the resolution whose requestedModuleRef is Application; every
        /// other field is kept.
        /// </summary>
        internal sealed class ApplicationResolutionUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public RequiredModuleStatus newRequiredModuleStatus;
            public bool wasResolved;
            public ResolvedModule resolution;

            internal ApplicationResolutionUpdate(RequiredModuleStatus newRequiredModuleStatus, bool wasResolved, ResolvedModule resolution)
            {
                this.newRequiredModuleStatus = newRequiredModuleStatus;
                this.wasResolved = wasResolved;
                this.resolution = resolution;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                // Constraints are merged even when the resolution is not copied, so
                // constraint-only changes still reach Application.
                RequiredModuleStatus updated = status.AddVersionConstraints(ModuleRef.Application, newRequiredModuleStatus.versionConstraints);
                if (wasResolved)
                {
                    return updated.AddResolution(ModuleRef.Application, new ResolvedModule(
                        resolution.resolvedVersion,
                        resolution.resolvedOrder,
                        resolution.modulePath,
                        resolution.physicalPath,
                        resolution.moduleDefinition,
                        resolution.packageSignature,
                        resolution.packageCommit,
                        resolution.moduleSource,
                        resolution.sourceDiscovery,
                        ModuleRef.Application));
                }
                return updated;
            }
        }

        /// <summary>
        /// Update applied to a module id entry when the Application entry changes. It merges
        /// Application's constraints into targetRef. If Application was just resolved, it adds the
        /// resolution as it stands, keeping its requestedModuleRef.
        /// </summary>
        internal sealed class TargetResolutionUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public RequiredModuleStatus newRequiredModuleStatus;
            public bool wasResolved;
            public ResolvedModule resolution;
            public ModuleRef targetRef;

            internal TargetResolutionUpdate(RequiredModuleStatus newRequiredModuleStatus, bool wasResolved, ResolvedModule resolution, ModuleRef targetRef)
            {
                this.newRequiredModuleStatus = newRequiredModuleStatus;
                this.wasResolved = wasResolved;
                this.resolution = resolution;
                this.targetRef = targetRef;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                RequiredModuleStatus updated = status.AddVersionConstraints(targetRef, newRequiredModuleStatus.versionConstraints);
                if (wasResolved)
                {
                    return updated.AddResolution(targetRef, resolution);
                }
                return updated;
            }
        }

        /// <summary>
        /// Update wrapper used by both application-magic cases. When the entry is already resolved
        /// to the application itself, or to a module that already depends on applicationId through
        /// application magic, the status is returned unchanged. A warning is logged in the second
        /// case. Unresolved entries always receive the wrapped update.
        /// </summary>
        internal sealed class ApplicationDependencyGuard : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public ILogger logger;
            public Guid applicationId;
            public FSharpFunc<RequiredModuleStatus, RequiredModuleStatus> add;

            internal ApplicationDependencyGuard(ILogger logger, Guid applicationId, FSharpFunc<RequiredModuleStatus, RequiredModuleStatus> add)
            {
                this.logger = logger;
                this.applicationId = applicationId;
                this.add = add;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                FSharpValueOption<ResolvedModule> resolution = status.resolution;
                if (resolution.IsSome)
                {
                    ResolvedModule resolved = resolution.Item;
                    if (resolved.moduleDefinition.moduleGuid == applicationId)
                    {
                        // Returning the same status makes AddOrUpdateModuleStatus see no change,
                        // so nothing is written or mirrored.
                        logger.Debug<string>("{module} is the application; no application dependency added.", resolved.modulePath.Name);
                        return status;
                    }
                    if (Typex_Module.HasDependencyOn(resolved.moduleDefinition, applicationId, IsApplicationMagicDependency.Instance))
                    {
                        logger.Warning<string>("{module} already depends on the application; the repeated application dependency is ignored.", resolved.modulePath.Name);
                        return status;
                    }
                }
                return add.Invoke(status);
            }
        }

        /// <summary>
        /// Matches dependencies whose dependencyMagic is Some(Application). Options compare
        /// structurally here, so a None magic never matches.
        /// </summary>
        internal sealed class IsApplicationMagicDependency : FSharpFunc<ModuleDependency, bool>
        {
            internal IsApplicationMagicDependency()
            {
            }

            public override bool Invoke(ModuleDependency dep)
            {
                return object.Equals(dep.dependencyMagic, FSharpOption<DependencyMagic>.Some(DependencyMagic.Application));
            }

            internal static readonly IsApplicationMagicDependency Instance = new IsApplicationMagicDependency();
        }

        /// <summary>
        /// Adds one traceable constraint to the entry for targetModuleRef.
        /// </summary>
        internal sealed class AddVersionConstraintUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public TraceableVersionConstraint versionConstraint;
            public ModuleRef targetModuleRef;

            internal AddVersionConstraintUpdate(TraceableVersionConstraint versionConstraint, ModuleRef targetModuleRef)
            {
                this.versionConstraint = versionConstraint;
                this.targetModuleRef = targetModuleRef;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                return status.AddVersionConstraint(targetModuleRef, versionConstraint);
            }
        }

        /// <summary>
        /// Adds the application-magic constraint through the status's own AddApplicationMagic.
        /// </summary>
        internal sealed class ApplicationMagicUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public VersionConstraint versionConstraint;

            internal ApplicationMagicUpdate(VersionConstraint versionConstraint)
            {
                this.versionConstraint = versionConstraint;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                return status.AddApplicationMagic(versionConstraint);
            }
        }

        internal sealed partial class ApplicationMagicWithModuleUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            /// <summary>
            /// The constraint and application module captured for the second application-magic
            /// case. Its guard compares against this application's GUID, not the base
            /// application's.
            /// </summary>
            public VersionConstraint versionConstraint;
            public Module application;

            internal ApplicationMagicWithModuleUpdate(VersionConstraint versionConstraint, Module application)
            {
                this.versionConstraint = versionConstraint;
                this.application = application;
            }
        }

        /// <summary>
        /// Records the resolution under its requestedModuleRef, which for Application requests
        /// differs from the module's own id.
        /// </summary>
        internal sealed class ResolutionUpdate : FSharpFunc<RequiredModuleStatus, RequiredModuleStatus>
        {
            public ResolvedModule resolution;

            internal ResolutionUpdate(ResolvedModule resolution)
            {
                this.resolution = resolution;
            }

            public override RequiredModuleStatus Invoke(RequiredModuleStatus status)
            {
                return status.AddResolution(resolution.requestedModuleRef, resolution);
            }
        }

        /// <summary>
        /// Tests one dependency of a candidate. A dependency not yet required passes. Otherwise the
        /// candidate's constraint on it, traced with an empty file path and the given source, is
        /// added to the existing constraints, and the combination must resolve. Example: an
        /// existing constraint of at least 2.0, combined with a candidate requiring below 2.0,
        /// fails.
        /// </summary>
        internal sealed class DependencySatisfactionCheck : FSharpFunc<ModuleDependency, bool>
        {
            public ResolutionState state;
            public Module moduleDefinition;
            public ModuleSource source;

            internal DependencySatisfactionCheck(ResolutionState state, Module moduleDefinition, ModuleSource source)
            {
                this.state = state;
                this.moduleDefinition = moduleDefinition;
                this.source = source;
            }

            public override bool Invoke(ModuleDependency dep)
            {
                ModuleRef dependencyRef = ModuleRef.NewModuleId(dep.dependencyId);
                FSharpOption<RequiredModuleStatus> found = state.requiredModuleMap.TryFind(dependencyRef);
                if (found == null)
                {
                    return true;
                }
                TraceableVersionConstraint constraint = TraceableVersionConstraint.FromDependency(FilePath.Empty, moduleDefinition, dep, source);
                ResolvableVersionConstraints combined = found.Value.versionConstraints.Add(FSharpOption<TraceableVersionConstraint>.Some(constraint));
                return combined.Resolve.IsOk;
            }
        }

        /// <summary>
        /// Tests one dependency against an existing resolution only. A dependency with no parsed
        /// constraint passes, and so does one whose module is absent or unresolved.
        /// </summary>
        internal sealed class DependencyVersionCheck : FSharpFunc<ModuleDependency, bool>
        {
            public ResolutionState state;

            internal DependencyVersionCheck(ResolutionState state)
            {
                this.state = state;
            }

            public override bool Invoke(ModuleDependency dep)
            {
                FSharpOption<VersionConstraint> constraint = Typex_Module.DependencyVersionConstraint(dep);
                if (constraint == null)
                {
                    return true;
                }
                return IsVersionConstraintSatisfied(state, ModuleRef.NewModuleId(dep.dependencyId), constraint.Value);
            }
        }

        /// <summary>
        /// Wraps one discovery as a single-element QuerySource, the shape that F# query expressions
        /// use to nest a value as a source.
        /// </summary>
        internal sealed class SingletonQuerySource : FSharpFunc<WorkspaceDiscovery, QuerySource<WorkspaceDiscovery, object>>
        {
            internal SingletonQuerySource()
            {
            }

            public override QuerySource<WorkspaceDiscovery, object> Invoke(WorkspaceDiscovery disc)
            {
                return new QuerySource<WorkspaceDiscovery, object>(SeqModule.Singleton<WorkspaceDiscovery>(disc));
            }

            internal static readonly SingletonQuerySource Instance = new SingletonQuerySource();
        }

        /// <summary>
        /// Projects a discovery to an option of its module GUID through
        /// TryGetWorkspaceModuleDetail, reading the module from the fourth tuple item.
        /// </summary>
        internal sealed class WorkspaceModuleIdSelector : FSharpFunc<WorkspaceDiscovery, FSharpOption<Guid>>
        {
            internal WorkspaceModuleIdSelector()
            {
            }

            public override FSharpOption<Guid> Invoke(WorkspaceDiscovery disc)
            {
                return disc.TryGetWorkspaceModuleDetail<Guid>(TupledModuleIdSelector.Instance);
            }

            internal static readonly WorkspaceModuleIdSelector Instance = new WorkspaceModuleIdSelector();
        }

        /// <summary>
        /// Takes the module from the fourth item of the detail tuple and returns its GUID as Some.
        /// </summary>
        internal sealed class TupledModuleIdSelector : FSharpFunc<Tuple<FilePath, long, DateTimeOffset, Module>, FSharpOption<Guid>>
        {
            internal TupledModuleIdSelector()
            {
            }

            public override FSharpOption<Guid> Invoke(Tuple<FilePath, long, DateTimeOffset, Module> tupledArg)
            {
                return FSharpOption<Guid>.Some(tupledArg.Item4.moduleGuid);
            }

            internal static readonly TupledModuleIdSelector Instance = new TupledModuleIdSelector();
        }

        /// <summary>
        /// Wraps one grouping of discoveries as a single-element QuerySource for use inside a query
        /// expression.
        /// </summary>
        internal sealed class GroupQuerySource : FSharpFunc<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, QuerySource<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, object>>
        {
            internal GroupQuerySource()
            {
            }

            public override QuerySource<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, object> Invoke(IGrouping<FSharpOption<Guid>, WorkspaceDiscovery> g)
            {
                return new QuerySource<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, object>(SeqModule.Singleton<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>>(g));
            }

            internal static readonly GroupQuerySource Instance = new GroupQuerySource();
        }

        /// <summary>
        /// True for groups holding two or more discoveries. Count enumerates the group to find
        /// this.
        /// </summary>
        internal sealed class GroupCountAboveOne : FSharpFunc<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, bool>
        {
            internal GroupCountAboveOne()
            {
            }

            public override bool Invoke(IGrouping<FSharpOption<Guid>, WorkspaceDiscovery> g)
            {
                return Enumerable.Count<WorkspaceDiscovery>(g) > 1;
            }

            internal static readonly GroupCountAboveOne Instance = new GroupCountAboveOne();
        }

        /// <summary>
        /// True for groups whose key is Some GUID; a None key is null.
        /// </summary>
        internal sealed class GroupHasKey : FSharpFunc<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, bool>
        {
            internal GroupHasKey()
            {
            }

            public override bool Invoke(IGrouping<FSharpOption<Guid>, WorkspaceDiscovery> g)
            {
                return g.Key != null;
            }

            internal static readonly GroupHasKey Instance = new GroupHasKey();
        }

        /// <summary>
        /// Reads g.Key.Value, so a group keyed None would throw. This selector expects groups that
        /// GroupHasKey has already accepted. The group's items are copied into an F# list in group
        /// order.
        /// </summary>
        internal sealed class GroupToTuple : FSharpFunc<IGrouping<FSharpOption<Guid>, WorkspaceDiscovery>, Tuple<Guid, FSharpList<WorkspaceDiscovery>>>
        {
            internal GroupToTuple()
            {
            }

            public override Tuple<Guid, FSharpList<WorkspaceDiscovery>> Invoke(IGrouping<FSharpOption<Guid>, WorkspaceDiscovery> g)
            {
                return new Tuple<Guid, FSharpList<WorkspaceDiscovery>>(g.Key.Value, SeqModule.ToList<WorkspaceDiscovery>(g));
            }

            internal static readonly GroupToTuple Instance = new GroupToTuple();
        }

        internal sealed partial class TryPickResolutionFunc : FSharpFunc<WorkspaceDiscovery, FSharpOption<ResolvedModule>>
        {
            /// <summary>
            /// Arguments of TryResolveFromDiscoveries captured for every discovery tried in one
            /// pick. They stay fixed while the discoveries are scanned.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;
            public RequiredModuleStatus requiredModuleStatus;
            public ModuleRef requiredModuleRef;

            internal TryPickResolutionFunc(ResolutionInput input, ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef)
            {
                this.input = input;
                this.state = state;
                this.requiredModuleStatus = requiredModuleStatus;
                this.requiredModuleRef = requiredModuleRef;
            }
        }

        /// <summary>
        /// Comparer for ResolveFromPackageCache. It puts cache entries with higher module versions
        /// first, since it compares b against a.
        /// </summary>
        internal sealed class PackageEntryVersionOrdering : OptimizedClosures.FSharpFunc<PackageCacheEntry, PackageCacheEntry, int>
        {
            internal PackageEntryVersionOrdering()
            {
            }

            public override int Invoke(PackageCacheEntry a, PackageCacheEntry b)
            {
                return LanguagePrimitives.GenericComparison(Typex_Module.ModuleVersion(b.owningModule), Typex_Module.ModuleVersion(a.owningModule));
            }

            internal static readonly PackageEntryVersionOrdering Instance = new PackageEntryVersionOrdering();
        }

        /// <summary>
        /// Two-stage test for a cache entry. The owning module must first match the required status
        /// for the ref. It must then fit the rest of the state, as checked by
        /// satisfiesRequiredModuleVersionConstraints with the PackageCacheModule source.
        /// </summary>
        internal sealed class PackageEntryMatchFilter : FSharpFunc<PackageCacheEntry, bool>
        {
            public ResolutionState state;
            public RequiredModuleStatus requiredModuleStatus;
            public ModuleRef requiredModuleRef;

            internal PackageEntryMatchFilter(ResolutionState state, RequiredModuleStatus requiredModuleStatus, ModuleRef requiredModuleRef)
            {
                this.state = state;
                this.requiredModuleStatus = requiredModuleStatus;
                this.requiredModuleRef = requiredModuleRef;
            }

            public override bool Invoke(PackageCacheEntry entry)
            {
                if (!requiredModuleStatus.Matches(requiredModuleRef, entry.owningModule, false))
                {
                    return false;
                }
                return satisfiesRequiredModuleVersionConstraints(state, entry.owningModule, ModuleSource.PackageCacheModule);
            }
        }

        /// <summary>
        /// True for required entries that have no resolution yet. The closure loop counts these for
        /// its progress figures.
        /// </summary>
        internal sealed class UnresolvedStatusPredicate : FSharpFunc<KeyValuePair<ModuleRef, RequiredModuleStatus>, bool>
        {
            internal UnresolvedStatusPredicate()
            {
            }

            public override bool Invoke(KeyValuePair<ModuleRef, RequiredModuleStatus> kv)
            {
                return kv.Value.resolution.IsNone;
            }

            internal static readonly UnresolvedStatusPredicate Instance = new UnresolvedStatusPredicate();
        }

        /// <summary>
        /// True when Typex_Module.IsStandardDependency accepts the dependency.
        /// </summary>
        internal sealed class MagicDependencyPredicate : FSharpFunc<ModuleDependency, bool>
        {
            internal MagicDependencyPredicate()
            {
            }

            public override bool Invoke(ModuleDependency dep)
            {
                return Typex_Module.IsStandardDependency(dep);
            }

            internal static readonly MagicDependencyPredicate Instance = new MagicDependencyPredicate();
        }

        /// <summary>
        /// True when a dependency carries the same dependencyMagic option as the captured one. Two
        /// None values also count as equal.
        /// </summary>
        internal sealed class SameMagicDependencyPredicate : FSharpFunc<ModuleDependency, bool>
        {
            public ModuleDependency propagatedDependency;

            internal SameMagicDependencyPredicate(ModuleDependency propagatedDependency)
            {
                this.propagatedDependency = propagatedDependency;
            }

            public override bool Invoke(ModuleDependency dep)
            {
                return object.Equals(dep.dependencyMagic, propagatedDependency.dependencyMagic);
            }
        }

        /// <summary>
        /// Pairs an index with a step, in the two-argument shape that indexed F# mapping functions
        /// call.
        /// </summary>
        internal sealed class IndexedStepTupler : OptimizedClosures.FSharpFunc<int, WorkspaceResolutionStep, Tuple<int, WorkspaceResolutionStep>>
        {
            internal IndexedStepTupler()
            {
            }

            public override Tuple<int, WorkspaceResolutionStep> Invoke(int i, WorkspaceResolutionStep x)
            {
                return new Tuple<int, WorkspaceResolutionStep>(i, x);
            }

            internal static readonly IndexedStepTupler Instance = new IndexedStepTupler();
        }

        /// <summary>
        /// Returns its int argument unchanged, as a reusable function object.
        /// </summary>
        internal sealed class IntIdentity : FSharpFunc<int, int>
        {
            internal IntIdentity()
            {
            }

            public override int Invoke(int x)
            {
                return x;
            }

            internal static readonly IntIdentity Instance = new IntIdentity();
        }

        internal sealed partial class ResolveInitialThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Input and state captured so that the resolution step can run later as a
            /// Unit-to-ResolutionState function.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;

            internal ResolveInitialThunk(ResolutionInput input, ResolutionState state)
            {
                this.input = input;
                this.state = state;
            }
        }

        internal sealed partial class ResolveTransitiveThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Input and state captured for a deferred Unit-to-ResolutionState call.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;

            internal ResolveTransitiveThunk(ResolutionInput input, ResolutionState state)
            {
                this.input = input;
                this.state = state;
            }
        }

        internal sealed partial class ResolveCandidatesThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Input and state captured for a deferred Unit-to-ResolutionState call.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;

            internal ResolveCandidatesThunk(ResolutionInput input, ResolutionState state)
            {
                this.input = input;
                this.state = state;
            }
        }

        internal sealed partial class ResolveDiscoveriesThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Input and state captured for a deferred Unit-to-ResolutionState call.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;

            internal ResolveDiscoveriesThunk(ResolutionInput input, ResolutionState state)
            {
                this.input = input;
                this.state = state;
            }
        }

        internal sealed partial class ResolveIndexedThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Besides input and state, this deferred call also captures a DiscoveryIndex, which
            /// must be built before the call runs.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;
            public DiscoveryIndex index;

            internal ResolveIndexedThunk(ResolutionInput input, ResolutionState state, DiscoveryIndex index)
            {
                this.input = input;
                this.state = state;
                this.index = index;
            }
        }

        internal sealed partial class ResolvePackageThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Input and state captured for a deferred Unit-to-ResolutionState call.
            /// </summary>
            public ResolutionInput input;
            public ResolutionState state;

            internal ResolvePackageThunk(ResolutionInput input, ResolutionState state)
            {
                this.input = input;
                this.state = state;
            }
        }

        internal sealed partial class ResolveStateThunk : FSharpFunc<Unit, ResolutionState>
        {
            /// <summary>
            /// Captures only a state, with no input, for a deferred Unit-to-ResolutionState call.
            /// </summary>
            public ResolutionState state;

            internal ResolveStateThunk(ResolutionState state)
            {
                this.state = state;
            }
        }
    }
}
