/*
 * Empty message record for the Prism channels; receivers react only to its type.
 */
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.Messaging.Messages;

public sealed record DefaultTranslationLanguageChangedMessage : IPrismMessage;
