/*
 * Whether a history entry was added or removed; Added is the default.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.History;

public enum HistoryChangeKind
{
    Added,
    Removed
}
