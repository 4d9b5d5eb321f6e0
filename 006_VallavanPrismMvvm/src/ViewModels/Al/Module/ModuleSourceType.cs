/*
 * Seven sequential values, not bit flags, so the combined package member is a separate case.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public enum ModuleSourceType
{
    Package,
    PackageTransitiveOnly,
    PackageSymbolsOnly,
    PackageTransitiveOnlySymbolsOnly,
    WorkspaceSource,
    WorkspaceSourceUntrackedGit,
    WorkspaceSourceTrackedGit
}
