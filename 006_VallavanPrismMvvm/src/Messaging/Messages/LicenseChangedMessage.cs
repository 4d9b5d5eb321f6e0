/*
 * Message with no data that implements IPrismMessage, so its type alone is the signal and any two
 * instances compare equal.
 */
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;


    public sealed record LicenseChangedMessage : IPrismMessage;
