/*
 * Message with no data that implements IPrismMessage, so its type alone is the signal.
 */
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

public sealed record ObjectChangingMessage : IPrismMessage;
