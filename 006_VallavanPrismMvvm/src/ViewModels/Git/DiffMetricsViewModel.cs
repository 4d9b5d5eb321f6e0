/*
 * Holds file-change counts by status. Descriptor condenses six of those counts into one compact
 * line of text.
 */
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Mvvm.ViewModels.Git;

/// <summary>
/// Immutable display model for change metrics against a repository's merge base or upstream tip.
/// </summary>
public sealed class DiffMetricsViewModel : ViewModel
{
    /// <summary>
    /// Empty has every count at zero and IsDirty false, giving a shared default instance.
    /// </summary>
    static DiffMetricsViewModel() {
      DiffMetricsViewModel.Empty = new DiffMetricsViewModel();
    }

    public static DiffMetricsViewModel Empty { get; }
    public int AddedCount { get; init; }
    public int ModifiedCount { get; init; }
    public int DeletedCount { get; init; }
    public int ConflictedCount { get; init; }
    public int CopiedCount { get; init; }
    public int IgnoredCount { get; init; }
    public int RenamedCount { get; init; }
    public int TypeChangedCount { get; init; }
    public int UnmodifiedCount { get; init; }
    public int UnreadableCount { get; init; }
    public int UntrackedCount { get; init; }
    public int DirtyCount { get; init; }
    public bool IsDirty { get; init; }

    /// <summary>
    /// Only added, modified, deleted, type-changed, renamed and copied appear. For example, 3
    /// added, 2 modified, 1 deleted and the rest zero give "+3 ~2 -1 ±0 R0 C0". The invariant
    /// culture keeps the digits unaffected by locale.
    /// </summary>
    public string Descriptor
      => string.Format(
        CultureInfo.InvariantCulture,
        "+{0} ~{1} -{2} ±{3} R{4} C{5}",
        [
          this.AddedCount,
          this.ModifiedCount,
          this.DeletedCount,
          this.TypeChangedCount,
          this.RenamedCount,
          this.CopiedCount
        ]);
}
