/*
 * Describes why a resolution failed: a headline, the chain of requirement links (each marked as
 * first or broken), the chain as text, any competing requirements and advice. All values are set
 * once at creation.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Al.Module;

using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage(Justification = "<Pending>")]
public sealed class ResolutionFailureViewModel : ViewModel
{
    public required string Headline { get; init; }
    public required ReadOnlyObservableCollection<RequirementLinkViewModel> Links { get; init; }
    public required string ChainText { get; init; }
    public required ReadOnlyObservableCollection<CompetingRequirementViewModel> Competing { get; init; }
    public required string Advice { get; init; }
}

[ExcludeFromCodeCoverage(Justification = "<Pending>")]
public sealed class RequirementLinkViewModel : ViewModel
{
    public required string Name { get; init; }
    public required string Requirement { get; init; }
    public required string Has { get; init; }
    public required bool IsFirst { get; init; }
    public required bool IsBroken { get; init; }
}

[ExcludeFromCodeCoverage(Justification = "<Pending>")]
public sealed class CompetingRequirementViewModel : ViewModel
{
    public required string Text { get; init; }
    public required string Chain { get; init; }
    /// <summary>
    /// False when Chain is an empty string, so a view can hide the chain line.
    /// </summary>
    public bool HasChain => Chain.Length > 0;
}
