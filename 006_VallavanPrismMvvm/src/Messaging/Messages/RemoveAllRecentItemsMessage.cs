/*
 * Message with no data that implements IPrismMessage, so any two instances compare equal.
 */
using Vallavan.Basis;


namespace Vallavan.Prism.Mvvm.Messaging.Messages;

    public sealed record RemoveAllRecentItemsMessage : IPrismMessage;
