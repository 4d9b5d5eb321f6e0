using System;
using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.Workspace;

public static partial class Typex_Module
{
    /// <summary>The module's version; a version text that does not parse counts as 0.0.0.0.</summary>
    public static Version ModuleVersion(Module module) =>
        Version.TryParse(module.versionText, out var version) ? version : new Version(0, 0, 0, 0);

    /// <summary>Whether the module hands its own dependencies on to the modules that depend on it.</summary>
    public static bool PropagatesDependencies(Module module) =>
        module.propagateDependenciesFlag != null && module.propagateDependenciesFlag.Value;

    /// <summary>Whether the module is the application: "Application" published by Microsoft.</summary>
    public static bool IsApplication(Module module) => IsMicrosoftPublished(module) && IsApplicationModule(module);

    /// <summary>The module's showMyCode setting, false when it has none.</summary>
    public static bool ShowMyCodeOrDefault(Module module) =>
        module.showMyCodeFlag != null && module.showMyCodeFlag.Value;

    /// <summary>Whether the module sets showMyCode at all.</summary>
    internal static bool HasShowMyCode(Module module) => module.showMyCodeFlag != null;

    /// <summary>The module's showMyCode value (call only when it is set).</summary>
    internal static bool ShowMyCode(Module module) => module.showMyCodeFlag.Value;

    /// <summary>
    /// The version a dependency needs: at least its minimum version, or else its version; None when
    /// neither is given or parses.
    /// </summary>
    public static FSharpOption<VersionConstraint> DependencyVersionConstraint(ModuleDependency dependency)
    {
        string text = !string.IsNullOrWhiteSpace(dependency.dependencyMinVersion) ? dependency.dependencyMinVersion : dependency.dependencyVersion;
        return text != null && Version.TryParse(text, out var version)
            ? FSharpOption<VersionConstraint>.Some(VersionConstraint.NewAtLeast(version))
            : null;
    }

    /// <summary>Writes the module as publisher › name version (id); the id is left out when withId is false.</summary>
    public static void WriteSummary(Module module, ILogWriter writer, [OptionalArgument] FSharpOption<bool> withId)
    {
        writer.Var("publisher", module.publisherName);
        writer.Text(" / ");
        writer.Var("name", module.moduleName);
        writer.Text(" / ");
        writer.Var("version", module.versionText);
        if (!(withId != null && !withId.Value))
        {
            writer.Text(" (");
            writer.Var("moduleId", module.moduleGuid);
            writer.Text(" )");
        }
    }

    /// <summary>Without a showMyCode flag, the policy decides: the source is exposed when it is included in the symbol file.</summary>
    internal static bool PolicyAllowsExposure(ResourceExposurePolicy policy) =>
        policy.includeSourceInSymbolFile is { } include && include.Value;
}
