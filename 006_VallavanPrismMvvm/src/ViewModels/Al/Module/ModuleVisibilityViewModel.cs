/*
 * Carries the id, name and publisher of one module in a ModuleViewModel's InternalsVisibleTo list.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

using System;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage(Justification = "<Pending>")]
public sealed class ModuleVisibilityViewModel : ViewModel
{
    public required Guid Id { get; init; }
    public required string Name { get; init; }
    public required string Publisher { get; init; }
}
