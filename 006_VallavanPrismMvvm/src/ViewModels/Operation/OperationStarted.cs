/*
 * Handler signature for an operation start, receiving the sender and OperationStartedEventArgs.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Operation;

public delegate void OperationStarted(object sender, OperationStartedEventArgs args);
