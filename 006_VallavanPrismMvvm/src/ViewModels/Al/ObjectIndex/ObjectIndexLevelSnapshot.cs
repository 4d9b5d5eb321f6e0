namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// Immutable snapshot of a single level's active state: key selector, enabled, and sort
/// direction. Two snapshots are value-equal when every key selector, enabled flag, and sort
/// direction matches.
/// </summary>
public sealed record ObjectIndexLevelSnapshot(
    string Level,
    bool IsEnabled,
    string Sort,
    bool Descending) {
}
