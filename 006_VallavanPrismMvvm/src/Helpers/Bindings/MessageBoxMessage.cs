/*
 * Carries a message box's text, buttons and icon, plus a callback for the result.
 */
using System.Windows;

namespace Vallavan.Prism.Mvvm.Helpers.Bindings {
    internal sealed record MessageBoxMessage(string Message, string Caption, MessageBoxButton Buttons, MessageBoxImage Icon, Action<MessageBoxResult> Complete);
}
