/*
 * Sorts ModuleSourceType values into package, transitive-only and symbols-only groups and maps
 * them to display titles. It also adds the symbols-only marker to package kinds. The four package
 * kinds form a grid of transitive-only by symbols-only, with Package as the plain corner. No
 * workspace kind matches any of these flags.
 */
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public static class ModuleSourceTypeExtensions
{
    public static bool IsPackage(this ModuleSourceType sourceType) => sourceType is ModuleSourceType.Package or ModuleSourceType.PackageTransitiveOnly or ModuleSourceType.PackageSymbolsOnly or ModuleSourceType.PackageTransitiveOnlySymbolsOnly;
    /// <summary>
    /// Only ever sets the marker. Package becomes PackageSymbolsOnly and PackageTransitiveOnly
    /// becomes PackageTransitiveOnlySymbolsOnly. Passing false, or any other kind, returns the
    /// input unchanged, so this never clears symbols-only.
    /// </summary>
    public static ModuleSourceType WithSymbolsOnly(this ModuleSourceType sourceType, bool symbolsOnly) => (sourceType, symbolsOnly) 
        switch
        {
            (ModuleSourceType.Package, true)                => ModuleSourceType.PackageSymbolsOnly,
            (ModuleSourceType.PackageTransitiveOnly, true)  => ModuleSourceType.PackageTransitiveOnlySymbolsOnly,
            var _                                           => sourceType
        };

    public static bool IsTransitiveOnly(this ModuleSourceType sourceType) => sourceType is ModuleSourceType.PackageTransitiveOnly or ModuleSourceType.PackageTransitiveOnlySymbolsOnly;
    public static bool IsSymbolsOnly(this ModuleSourceType sourceType) => sourceType is ModuleSourceType.PackageSymbolsOnly or ModuleSourceType.PackageTransitiveOnlySymbolsOnly;
    
    /// <summary>
    /// Any kind without a title here falls back to its enum name.
    /// </summary>
    public static string Title(this ModuleSourceType sourceType) => sourceType switch
    {
        ModuleSourceType.Package => "Package",
        ModuleSourceType.PackageTransitiveOnly => "Package, transitive only",
        ModuleSourceType.PackageSymbolsOnly => "Package, symbols only",
        ModuleSourceType.PackageTransitiveOnlySymbolsOnly => "Package, transitive only, symbols only",        
        ModuleSourceType.WorkspaceSource => "Workspace folder, not under Git",
        ModuleSourceType.WorkspaceSourceUntrackedGit => "Workspace folder, branch not tracking a remote",
        ModuleSourceType.WorkspaceSourceTrackedGit => "Workspace folder, tracking a remote",
        var _ => sourceType.ToString()
    };
}
