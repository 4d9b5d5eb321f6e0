/*
 * Adds a version, a version constraint and a DependencyMagic marker to a dependency. Each Is…Magic
 * flag is true when Magic equals one specific value, and IsApplication compares Id with the fixed
 * Application module id.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

using System.Diagnostics.CodeAnalysis;
using Vallavan.Workspace;

[ExcludeFromCodeCoverage(Justification = "<Pending>")]
public class OutboundModuleDependencyViewModel : CommonModuleDependencyViewModel
{
    public required string Version { get; init; }
    public required VersionConstraintViewModel VersionConstraint { get; init; }

    public DependencyMagic Magic { get; init; }

    public bool IsSystemMagic => DependencyMagic.System.Equals(Magic);
    public bool IsPropagatedMagic => DependencyMagic.Propagated.Equals(Magic);
    public bool IsApplicationMagic => DependencyMagic.Application.Equals(Magic);

    public bool IsApplication => Id == global::Vallavan.Workspace.Modules.Application.Id;
}
