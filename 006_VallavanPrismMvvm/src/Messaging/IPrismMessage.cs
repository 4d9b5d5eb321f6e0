namespace Vallavan.Prism.Mvvm.Messaging;

/// <summary>
/// Marks the messages that <see cref="PrismMessenger"/> sends on its channels.
/// </summary>
public interface IPrismMessage;
