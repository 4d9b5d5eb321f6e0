/*
 * Holds a repository snapshot set through init-only properties. Its recent-commit list and loading
 * state are the only parts that change afterwards: a caller invokes BeginLoadingCommits, then
 * SetRecentCommits with the results. The setters raise notifications for the derived flags
 * HasRecentCommits and ShowHeadOnly.
 */
using System.Collections.ObjectModel;
using Vallavan.Prism.Mvvm.ViewModels.Async;

namespace Vallavan.Prism.Mvvm.ViewModels.Git;

/// <summary>
/// Immutable display model for a repository with remote tracking and tip commit.
/// </summary>
public sealed class RepositoryViewModel : ViewModel
{
    public required string Path { get; init; }
    public string? WorkingDirectory { get; init; }
    public required string FriendlyName { get; init; }
    public required string CanonicalName { get; init; }
    public required string RemoteName { get; init; }
    public required int IndexConflictCount { get; init; }
    public required bool IsHeadDetached { get; init; }
    public required bool IsTracked { get; init; }
    public required RepositoryTrackingViewModel Tracking { get; init; }
    public CommitViewModel? Tip { get; init; }
    public required DiffMetricsViewModel DiffMetrics { get; init; }
    public required bool HasDiffMetrics { get; init; }
    /// <summary>
    /// Defaults to the local time when the instance is constructed.
    /// </summary>
    public DateTimeOffset DateTimeOffset { get; init; } = DateTimeOffset.Now;
    public bool HasTip => this.Tip != null;

    private ReadOnlyObservableCollection<CommitViewModel> _recentCommits
      = ObservableList.Of<CommitViewModel>([]);

    public ReadOnlyObservableCollection<CommitViewModel> RecentCommits {
        get => this._recentCommits;
        private set {
            // HasRecentCommits is raised only when a different collection is assigned.
            if (this.SetProperty(ref this._recentCommits, value))
                OnPropertyChanged(nameof(this.HasRecentCommits));
        }
    }

    public bool HasRecentCommits => this.RecentCommits.Count > 0;

    private bool _isLoadingCommits;

    public bool IsLoadingCommits {
        get => this._isLoadingCommits;
        private set {
            if (this.SetProperty(ref this._isLoadingCommits, value))
                OnPropertyChanged(nameof(this.ShowHeadOnly));
        }
    }

    /// <summary>
    /// True once loading has finished (or never began) and the list is empty.
    /// </summary>
    public bool ShowHeadOnly => !this.IsLoadingCommits && !this.HasRecentCommits;

    public void BeginLoadingCommits()
      => this.IsLoadingCommits = true;

    public void SetRecentCommits(IReadOnlyList<CommitViewModel> commits) {
        this.RecentCommits = ObservableList.Of(commits);
        this.IsLoadingCommits = false;
        // Raised explicitly because the two setters above skip ShowHeadOnly when loading was
        // already false, yet the new list may change its value.
        OnPropertyChanged(nameof(this.ShowHeadOnly));
    }

    private bool _isCommon;

    public bool IsCommon {
        get => this._isCommon;
        set => SetProperty(ref this._isCommon, value);
    }
}
