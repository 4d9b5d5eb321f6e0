using System;
using System.Diagnostics;
using System.Windows;
using CommunityToolkit.Mvvm.Input;

namespace Vallavan.Prism.Mvvm.Commands;

/// <summary>
/// Defines a command to navigate to a specific URI using the system's default application.
/// </summary>
public static class UriCommand
{
    /// <summary>
    /// Only Uri or string arguments start a process. Anything else, including null, does nothing.
    /// Shell execute lets the system pick the handler for links and documents.
    /// </summary>
    public static RelayCommand<object> Instance { get; } = new(arg =>
    {
        var process = new Process();
        process.StartInfo.UseShellExecute = true;

        if (arg is Uri uri)
        {
            process.StartInfo.FileName = uri.ToString();
            process.Start();
        }
        else if (arg is string val)
        {
            process.StartInfo.FileName = val;
            process.Start();
        }
    });
}

/// <summary>
/// Provides commands for controlling the application window (Minimize, Close, DragMove),
/// copying to clipboard, and navigating to Windows Settings.
/// </summary>
public static class WindowCommands
{
    /// <inheritdoc cref="UriCommand.Instance"/>
    public static IRelayCommand Navigate => UriCommand.Instance;

    /// <summary>Minimizes the specified window.</summary>
    public static IRelayCommand Minimize { get; } = new RelayCommand<Window>(SystemCommands.MinimizeWindow);

    /// <summary>Closes the specified window.</summary>
    public static IRelayCommand Close { get; } = new RelayCommand<Window>(SystemCommands.CloseWindow);

    /// <summary>Initiates a window drag operation (move without system chrome).</summary>
    public static IRelayCommand DragMove { get; } = new RelayCommand<Window>(win => win?.DragMove());

    /// <summary>Copies the given text to the system clipboard.</summary>
    public static IRelayCommand CopyToClipboard { get; } = new RelayCommand<object>(arg =>
    {
        // A null argument, or a ToString that returns null, leaves the clipboard unchanged.
        var text = arg?.ToString();
        if (text != null) Clipboard.SetText(text);
    });

    /// <summary>
    /// Opens the specified Windows Settings URI (e.g., "ms-settings:display").
    /// </summary>
    public static IRelayCommand OpenMsSettingsCommand { get; } = new RelayCommand<object>(arg =>
    {
        if (arg is string url)
        {
            // Pass only the page name. For example, "display" becomes "ms-settings:display",
            // because the scheme prefix is added here.
            var process = new ProcessStartInfo
            {
                FileName = "explorer.exe",
                ArgumentList = { $"ms-settings:{url}" }
            };
            Process.Start(process);
        }
    });
}
