/*
 * Page kinds are grouped into numeric blocks of ten, and members without an explicit value
 * continue from the previous one. For example, Solution is 11 and SolutionModuleConfiguration is
 * 26.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public enum PrismPageKind
{
    Home,
    About,
    PackageCache,

    Features,

    Environment,

    Diagnostics = 10,
    Solution,
    SolutionOverview,
    SolutionConfiguration,

    SolutionModule = 20,
    SolutionModuleDiscovery,
    SolutionModuleUsings,
    SolutionModuleUsages,
    SolutionModuleNamespaces,
    SolutionModuleTranslations,
    SolutionModuleConfiguration,

    Namespaces = 30,
    NamespaceMetrics,
    NamespaceSubnamespaces,
    NamespaceUsings,
    NamespaceUsages,
    NamespaceObjects,
    NamespaceUsageDetails,

    Object = 40,

    Discovery,

    ModuleGraph,

    CodeGraph = 50,

    Operations,

    Reports,

    McpServer,

    Usages,

    Flows,

    FreeTextSearch,

    /// <summary>
    /// Explicitly set to 59, so the values 57 and 58 belong to no member.
    /// </summary>
    BuiltInFunctionUsagesSearch = 59,

    /// <summary>
    /// Settings stands alone at 1000, far above every other kind.
    /// </summary>
    Settings = 1000,

    /// <summary>
    /// Declared after Settings but numbered 60, so ProceduralRimd takes 61 and SearchPalette is
    /// explicitly 63.
    /// </summary>
    ObjectPickerPage = 60,

    ProceduralRimd,

    SearchPalette = 63,
}
