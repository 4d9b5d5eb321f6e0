/*
 * Immutable message record that carries a HistoryItem and the kind of change made to it.
 */
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.History;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


    public sealed record HistoryChangedMessage (HistoryChangeKind Kind, HistoryItem Item) : IPrismMessage;
