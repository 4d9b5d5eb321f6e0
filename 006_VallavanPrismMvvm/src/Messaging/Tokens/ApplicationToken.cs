/*
 * Token for the application-wide channel; as an empty record struct, all its values are equal.
 */
namespace Vallavan.Prism.Mvvm.Messaging.Tokens;

public readonly record struct ApplicationToken : IPrismChannelToken;
