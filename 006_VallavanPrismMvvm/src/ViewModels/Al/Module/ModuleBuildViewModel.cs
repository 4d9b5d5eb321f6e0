/*
 * Display-only build details for a module, all required and fixed after initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed class ModuleBuildViewModel : ViewModel
{
    public required string By              { get; init; }
    public required Uri Url             { get; init; }
    /// <summary>
    /// Kept as text, so no date parsing or reformatting happens here.
    /// </summary>
    public required string Timestamp       { get; init; }
    public required string CompilerVersion { get; init; }
}
