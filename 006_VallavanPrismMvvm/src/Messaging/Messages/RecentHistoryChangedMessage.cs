/*
 * Message that carries a HistoryItem and a HistoryChangeKind, with its parameters in the reverse
 * order of HistoryChangedMessage.
 */
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.History;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


public sealed record RecentHistoryChangedMessage (HistoryItem Item, HistoryChangeKind Kind) : IPrismMessage;
