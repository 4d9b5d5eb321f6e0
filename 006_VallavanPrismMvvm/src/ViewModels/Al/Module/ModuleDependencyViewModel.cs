/*
 * Describes one declared module dependency by identity and version requirements. Every value is
 * required in the initializer and read-only afterward.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

public sealed class ModuleDependencyViewModel : ViewModel
{
    public required Guid   Id            { get; init; }
    public required string Name          { get; init; }
    public required string Publisher     { get; init; }
    public required string Version       { get; init; }
    public required string MinVersion    { get; init; }
    public required string CompatibilityId { get; init; }
}
