using Vallavan.Prism.Mvvm.ViewModels.Windows;
using System;
using System.IO;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <summary>
/// Shows dialogs, pickers, toasts and sounds, and opens links in a browser.
/// </summary>
public interface IDialogService
{
    void PlaySound(PrismSound sound);

    /// <summary>
    /// Shows a non-blocking notification for a failure, with its exception.
    /// </summary>
    void ExceptionToast(string message, Exception error);

    /// <summary>
    /// Returns true when the user confirms.
    /// </summary>
    bool ConfirmDialog(string caption, string message);

    /// <summary>
    /// The detail argument is optional and may be null.
    /// </summary>
    void InformationDialog(string caption, string message, string? detail = null);

    /// <summary>
    /// Shows a custom content dialog with caption, message, detail text and up to three action buttons.
    /// </summary>
    ContentDialogResult ContentDialog(
        string caption,
        string message,
        string detail,
        string primaryText,
        string secondaryText,
        string closeText,
        ContentDialogButton defaultButton = ContentDialogButton.Primary);

    /// <summary>
    /// Shows a folder picker. Returns the selected absolute path, or null if cancelled.
    /// </summary>
    string? OpenDirectoryDialog(string caption, string? dirName = null, string? initialDirectory = null);

    /// <summary>
    /// Shows an open-file picker. Returns the <see cref="FileInfo"/> for the selected path, or null if cancelled.
    /// </summary>
    FileInfo? OpenFileDialog(string caption, string defaultExtension, string filter, string? initialDirectory = null);

    /// <summary>
    /// Shows a save-file picker. <paramref name="overwritePrompt"/> and <paramref name="checkExists"/> mirror the underlying dialog's same-named properties.
    /// Returns the <see cref="FileInfo"/> for the chosen path, or null if cancelled.
    /// </summary>
    FileInfo? SaveFileDialog(string caption, string defaultExtension, string filter, bool? overwritePrompt, bool? checkExists = null);

    /// <summary>
    /// Opens the given resource outside the app.
    /// </summary>
    void Browse(Uri resource);

    /// <summary>
    /// Opens a documentation resource.
    /// </summary>
    void BrowseDocumentation(Uri resource);
}
