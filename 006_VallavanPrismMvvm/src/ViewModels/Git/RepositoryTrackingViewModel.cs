namespace Vallavan.Prism.Mvvm.ViewModels.Git;

/// <summary>
/// Immutable display model for a repository's upstream tracking counts.
/// </summary>
public sealed class RepositoryTrackingViewModel : ViewModel
{
    /// <summary>
    /// Null means the count is unknown, which is not the same as zero.
    /// </summary>
    public int? BehindBy { get; init; }
    public int? AheadBy { get; init; }
}
