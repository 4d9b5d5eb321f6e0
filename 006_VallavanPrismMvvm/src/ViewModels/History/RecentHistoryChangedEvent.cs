/*
 * Event payload that pairs a history item with its change kind.
 */
using Vallavan.Prism.Mvvm.ViewModels.FileSystem;

namespace Vallavan.Prism.Mvvm.ViewModels.History;

public sealed record RecentHistoryChangedEvent(HistoryItem Item, HistoryChangeKind Kind);
