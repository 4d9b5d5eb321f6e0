namespace Vallavan.Prism.Mvvm.Messaging.Tokens;

/// <summary>
/// A channel of <see cref="PrismMessenger"/>: the application channel or one workspace's.
/// </summary>
public interface IPrismChannelToken;
