using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Prism.BcService;
using Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Desktop;

/// <summary>
/// The open-from-Business-Central window's steps: the connection string is read as the service's
/// URL (with its credentials) by BcServiceInfo.ServiceInfo.TryParse; then the service's installed
/// extensions are downloaded by 007's client (BcServiceClient.Context.DownloadSymbolFiles) into
/// the chosen folder's .alpackages, with the download progress window showing each file; the
/// folder is then opened as the workspace.
/// </summary>
public sealed class OpenFromService(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow, Workspaces workspaces) : IOpenFromService
{
    public OpenFromServiceWindowViewModel Window { get; private set; } = null!;

    FSharpValueOption<Tuple<BcServiceInfo.ServiceInfo, BcServiceInfo.Credentials>> connection;

    /// <summary>
    /// Shows the window; the view model and this service call each other.
    /// </summary>
    public static void Show(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow, Workspaces workspaces)
    {
        var service = new OpenFromService(dialogs, escapeClosesWindow, workspaces);
        service.Window = new OpenFromServiceWindowViewModel(service, escapeClosesWindow);
        ShellWindow.Show(service.Window);
    }

    string Folder => Path.Join(Window.DownloadPath, Window.FolderName);

    public string ApplicationUri() => connection.IsSome ? connection.Item.Item1.ApplicationUrl.AbsoluteUri : "";

    /// <summary>
    /// The connection string is checked when Next is pressed; the download needs an absolute
    /// folder.
    /// </summary>
    public bool NextEnabled() => Window is not null && (Window.CurrentStep == OpenFromBcStep.ConnectionInfoString
        || connection.IsSome && Window[nameof(Window.DownloadPath)].Length == 0);

    public async Task NextAsync()
    {
        if (Window.CurrentStep == OpenFromBcStep.ConnectionInfoString)
        {
            connection = BcServiceInfo.ServiceInfo.TryParse(Window.ConnectionString, Window.ServiceType == BcServiceType.CosmoAlpaca);
            if (connection.IsNone)
            {
                dialogs.InformationDialog(Window.WindowTitle!, "The connection string is not the URL of a Business Central service.");
                return;
            }
            Window.CurrentStep = OpenFromBcStep.Connect;
            Window.UpdatePage();
            return;
        }

        var packages = Path.Join(Folder, ".alpackages");
        Directory.CreateDirectory(packages);
        var provider = PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(packages), Log.Logger, AccessControl.All, null, null, null, null, null));
        var identities = new BcCredentialManager.IdentityManager(
            PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(PrismEnv.LocalApplicationDataMirrorPath), Log.Logger, AccessControl.All, FSharpOption<bool>.Some(true), null, null, null, null)),
            Log.Logger);
        var client = new BcServiceClient.Context(Log.Logger, new BcCredentialManager.CredentialManager(Log.Logger, identities));
        var progress = new DownloadSymbolsProgressWindowViewModel(escapeClosesWindow);
        var progressWindow = ShellWindow.Show(progress);
        try
        {
            var download = client.DownloadSymbolFiles(connection.Item.Item1, connection.Item.Item2, provider, FSharpOption<IProgress<BcServiceClient.DownloadProgress>>.Some(progress.ProgressHandler));
            await Task.Run(() => FSharpAsync.StartAsTask(download, null, null));
        }
        catch (Exception error)
        {
            progressWindow.Close();
            dialogs.ExceptionToast("The symbols could not be downloaded.", error);
            return;
        }
        progressWindow.Close();
        Window.CloseWindow();
        workspaces.Open(Folder);
    }

    public Task PickDownloadPath()
    {
        if (dialogs.OpenDirectoryDialog("Download to", null, Window.DownloadPath) is { } path)
            Window.DownloadPath = path;
        return Task.CompletedTask;
    }
}
