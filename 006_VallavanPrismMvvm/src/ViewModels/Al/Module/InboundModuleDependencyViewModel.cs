/*
 * Adds a version, its constraint and a deciding flag to the shared dependency row data.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;
#pragma warning disable CS9216

public sealed class InboundModuleDependencyViewModel : CommonModuleDependencyViewModel
{
    public required string                    Version        { get; init; }
    public required VersionConstraintViewModel VersionConstraint { get; init; }
    /// <summary>
    /// Not required, so it stays false unless set in the initializer.
    /// </summary>
    public bool IsDeciding { get; init; }
}
