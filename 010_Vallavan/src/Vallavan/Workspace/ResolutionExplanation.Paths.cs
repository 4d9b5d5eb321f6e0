using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

public static partial class ResolutionExplanation
{
    /// <summary>A requirement as it is written after a module name: "=2.0.0.0" or "≥2.0.0.0".</summary>
    public static string requirementText(VersionConstraint constraint) =>
        (constraint.IsExact ? "=" : "≥") + constraint.Version;

    /// <summary>Whether the module with this id is resolved to a module of the workspace itself.</summary>
    internal static bool isWorkspaceModule(FSharpMap<ModuleRef, RequiredModuleStatus> modules, Guid module)
    {
        var resolved = TryGetResolvedModule(modules, ModuleRef.NewModuleId(module));
        return resolved != null && resolved.Value.moduleSource.Equals(ModuleSource.Workspace, LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// The shortest chain of requirements from a workspace module down to <paramref name="module"/>,
    /// first step first. Walks the constraints backwards (each names its requirer) breadth first;
    /// a module of the workspace itself, or one no workspace module reaches, gives no steps.
    /// </summary>
    internal static FSharpList<Step> path(FSharpMap<ModuleRef, RequiredModuleStatus> modules, Guid module)
    {
        var seen = new HashSet<Guid> { module };
        var frontier = FSharpList<Tuple<Guid, FSharpList<Step>>>.Cons(Tuple.Create(module, FSharpList<Step>.Empty), FSharpList<Tuple<Guid, FSharpList<Step>>>.Empty);
        while (!frontier.IsEmpty)
        {
            var reached = ListModule.TryFind(new WorkspaceModuleFilter(modules), frontier);
            if (reached != null)
                return reached.Value.Item2;
            var next = new List<Tuple<Guid, FSharpList<Step>>>();
            foreach (var (current, steps) in frontier)
            {
                var status = modules.TryFind(ModuleRef.NewModuleId(current));
                if (status == null)
                    continue;
                foreach (var c in constraintsOf(status.Value))
                {
                    if (c is not TraceableVersionConstraint.Dependency)
                        continue;
                    var requirer = c.SourceModule;
                    if (seen.Add(requirer.moduleGuid))
                        next.Add(Tuple.Create(requirer.moduleGuid, FSharpList<Step>.Cons(new Step(requirer, requiredName(c, current.ToString()), c.Constraint), steps)));
                }
            }
            frontier = ListModule.OfSeq(next);
        }
        return FSharpList<Step>.Empty;
    }
}
