using System.Windows;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Pages;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The desktop program's start: creates the program's services and the main window bound to
/// <see cref="NavigationWindowViewModel"/>, starts the command line's remoting server (before the
/// consent question, so the command line's call that started the program is answered), asks for
/// telemetry consent while no choice is saved and opens the workspace given as the first argument.
/// </summary>
public sealed partial class App : Application
{
    [STAThread]
    public static void Main() => new App().Run();

    readonly EscapeClosesWindowRule escapeClosesWindow = new();

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);
        Resources.MergedDictionaries.Add(new Views());
        ShutdownMode = ShutdownMode.OnMainWindowClose;

        var dialogs = new DialogService(escapeClosesWindow);
        // A failure that reaches the dispatcher is shown in the exception window instead of ending
        // the program.
        DispatcherUnhandledException += (_, args) =>
        {
            ShellWindow.ShowDialog(new ExceptionMessageViewModel(escapeClosesWindow, args.Exception, null, PrismEnv.ProductName));
            args.Handled = true;
        };

        var consent = new TelemetryConsentSettings(Path.Join(PrismEnv.LocalApplicationDataMirrorPath, "user.config"));
        var workspaces = new Workspaces(dialogs, escapeClosesWindow);
        var pages = new PageNavigationItemProvider(dialogs, new DataAndPrivacySource(consent), escapeClosesWindow, workspaces);
        var navigation = new NavigationWindowViewModel(pages, escapeClosesWindow, PrismEnv.ProductName);
        navigation.SelectInitialPage();
        MainWindow = ShellWindow.Show(navigation);

        StartRemoting(workspaces);
        if (!consent.HasChoice)
            ShellWindow.ShowDialog(new TelemetryConsentViewModel(consent, escapeClosesWindow, TelemetryConsentDialog.Title));

        // The workspace given as the first argument (play starts the program with it) is opened.
        if (e.Args.Length > 0) workspaces.Open(e.Args[0]);
    }

    /// <summary>
    /// Starts the server that answers the command line (App.Remoting.cs).
    /// </summary>
    partial void StartRemoting(Workspaces workspaces);
}
