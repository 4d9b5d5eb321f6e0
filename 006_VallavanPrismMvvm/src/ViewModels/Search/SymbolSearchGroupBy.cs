namespace Vallavan.Prism.Mvvm.ViewModels.Search;

/// <summary>
/// How the symbol search results are grouped: not at all, or by one of the filter editor's
/// dimensions (symbol kind, module, namespace). The first value is the default.
/// </summary>
public enum SymbolSearchGroupBy
{
    None = 0,
    Kind = 1,
    Module = 2,
    Namespace = 3,
}
