/*
 * Holds an exception for display in a window. It exposes the exception's stack trace and a message
 * that prefers the caller's text over the exception's own, plus an observable flag for expanding
 * the details.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using static System.FormattableString;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc cref="WindowViewModel" />
/// <summary>
///     View model of a window showing an exception and its message.
/// </summary>
public sealed partial class ExceptionMessageViewModel : WindowViewModel
{
    readonly string? message;
    readonly Exception exception;

    public ExceptionMessageViewModel(
        IEscapeClosesWindow escapeClosesWindow,
        Exception exception,
        string? message,
        string? windowTitle = null) : base(escapeClosesWindow, windowTitle)
    {
        this.message   = message;
        this.exception = exception;
    }

    [ObservableProperty]
    public partial bool IsDetailsExpanded { get; set; }

    public string? ExceptionMessage
    {
        get
        {
            // Null or whitespace-only text counts as absent, so passing "  " falls back to the
            // exception's message.
            if (!string.IsNullOrWhiteSpace(message)) return message;

            return exception.Message;
        }
    }

    public string? StackTrace => exception.StackTrace;
}
