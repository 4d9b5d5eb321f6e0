/*
 * Message that carries a single HistoryId, and record equality compares instances by that value.
 */
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.History;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

    public sealed record NavigateToHistoryItemMessage (HistoryId Id) : IPrismMessage;
