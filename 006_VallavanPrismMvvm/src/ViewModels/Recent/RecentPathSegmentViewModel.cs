/*
 * A recent-path segment holding one required Path, fixed at object initialization.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

public sealed class RecentPathSegmentViewModel : AbstractRecentPathSegmentViewModel
{
    public required string Path { get; init; }
}
