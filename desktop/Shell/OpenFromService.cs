/*
 * Runs the two-step open-from-Business-Central window. On the first Next press, NextAsync parses
 * the pasted connection string into the connection field and copies it into the Connect fields
 * through Fill. On the second press, Service rebuilds the service and credentials from those
 * fields, and the symbol files are downloaded into the chosen folder's .alpackages before that
 * folder opens as a workspace. Show must run first, because it creates this service, hands it to
 * the view model and stores that view model in Window, which most members read. NextEnabled gates
 * the second step on connection.
 */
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
/// URL (with its credentials) by BcServiceInfo.ServiceInfo.TryParse and fills the Connect step's
/// fields; then the service built from those fields has its installed extensions downloaded by
/// 007's client (BcServiceClient.Context.DownloadSymbolFiles) into the chosen folder's
/// .alpackages, with the download progress window showing each file; the folder is then opened
/// as the workspace.
/// </summary>
public sealed class OpenFromService(IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow, Workspaces workspaces) : IOpenFromService
{
    /// <summary>
    /// Set only by Show, after construction, and null until then, so NextEnabled checks it before
    /// reading any field.
    /// </summary>
    public OpenFromServiceWindowViewModel Window { get; private set; } = null!;

    /// <summary>
    /// ValueNone until the first Next press and after a string that fails to parse; while it is
    /// ValueNone, Next stays off on the Connect step and ApplicationUri returns an empty string.
    /// </summary>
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

    /// <summary>
    /// For example, a download path of C:\Work and a folder name of MyApp give C:\Work\MyApp, which
    /// holds the downloaded packages and is the folder opened as the workspace.
    /// </summary>
    string Folder => Path.Join(Window.DownloadPath, Window.FolderName);

    /// <summary>
    /// Built from the current Connect fields rather than the parsed string, so any edit the user
    /// makes after Fill shows in the URL.
    /// </summary>
    public string ApplicationUri() => connection.IsSome ? Service().Item1.ApplicationUrl.AbsoluteUri : "";

    /// <summary>
    /// Port 0 stands for no port: 7049 becomes Some 7049, and 0 becomes ValueNone, which PortOf
    /// turns back into 0, so Fill followed by Service gives back the same ports.
    /// </summary>
    static BcServiceInfo.EndPointInfo EndPoint(bool useSsl, ushort port) =>
        new(useSsl, port == 0 ? FSharpValueOption<ushort>.ValueNone : FSharpValueOption<ushort>.NewValueSome(port));

    static ushort PortOf(BcServiceInfo.EndPointInfo endPoint) => endPoint.Port.IsSome ? endPoint.Port.Item : (ushort)0;

    /// <summary>
    /// The Connect step's fields as the parsed connection string gives them; the user is the basic
    /// credentials' user. The OData and developer https flags stay unset, following the
    /// application's.
    /// </summary>
    void Fill(BcServiceInfo.ServiceInfo service, BcServiceInfo.Credentials credentials)
    {
        // Windows and Entra credentials carry no user name, so the user field is left blank for
        // them.
        var user = credentials is BcServiceInfo.Credentials.BasicCredentials basic ? basic.Item.UserName : "";
        if (service.TryOnPrem is { } onPrem)
        {
            Window.ServiceType = BcServiceType.OnPrem;
            Window.HostName = onPrem.Value.HostName;
            Window.Instance = onPrem.Value.Instance;
            Window.OnPremTenant = onPrem.Value.Tenant?.Value ?? "";
            Window.UseHttps = onPrem.Value.ApplicationService.UseSsl;
            Window.Port = PortOf(onPrem.Value.ApplicationService);
            Window.ODataPort = PortOf(onPrem.Value.ODataServices);
            Window.DevPort = PortOf(onPrem.Value.DeveloperServices);
            Window.AuthType = credentials.IsWindowsCredentials ? BcAuthType.Windows : BcAuthType.Basic;
            Window.UserName = user;
        }
        else if (service.TryCloud is { } cloud)
        {
            Window.ServiceType = BcServiceType.Cloud;
            Window.CloudTenant = cloud.Value.Tenant;
            Window.Environment = cloud.Value.Environment;
            Window.AccountId = cloud.Value.AccountId;
        }
        else
        {
            // Reached only when the parse gave neither an on-prem nor a cloud service, so the
            // CosmoAlpaca value is taken as present.
            var cosmoAlpaca = service.TryCosmoAlpaca.Value;
            Window.ServiceType = BcServiceType.CosmoAlpaca;
            Window.CosmoAlpacaHostName = cosmoAlpaca.HostName;
            Window.CosmoAlpacaContainer = cosmoAlpaca.Container;
            Window.CosmoAlpacaTenant = cosmoAlpaca.Tenant;
            Window.CosmoAlpacaUserName = user;
        }
    }

    /// <summary>
    /// The service and its credentials as the Connect step's fields give them; a basic user's
    /// password is the connection string's.
    /// </summary>
    (BcServiceInfo.ServiceInfo, BcServiceInfo.Credentials) Service()
    {
        // The password is never a Connect field; it comes from the parsed string and is empty when
        // there was none or its credentials were not basic.
        var password = connection.IsSome && connection.Item.Item2 is BcServiceInfo.Credentials.BasicCredentials parsed ? parsed.Item.Password : "";
        BcServiceInfo.Credentials Basic(string user) => BcServiceInfo.Credentials.NewBasicCredentials(new BcCredentialManager.BasicCredentials(user, password));
        switch (Window.ServiceType)
        {
            case BcServiceType.OnPrem:
                // With Windows authentication, UserName is ignored, and the Windows identifier and
                // credentials are used instead.
                var isBasic = Window.AuthType == BcAuthType.Basic;
                return (BcServiceInfo.ServiceInfo.NewOnPrem(new BcServiceInfo.OnPremServiceInfo(Window.HostName, Window.Instance,
                        Window.OnPremTenant.Length == 0 ? null : FSharpOption<string>.Some(Window.OnPremTenant),
                        isBasic ? BcCredentialManager.CredentialIdentifier.NewBasic(Window.UserName) : BcCredentialManager.CredentialIdentifier.Windows,
                        isBasic ? BcCredentialManager.AuthType.Basic : BcCredentialManager.AuthType.Windows, EndPoint(Window.UseHttps, Window.Port),
                        EndPoint(Window.ODataPortUseSslInput, Window.ODataPort), EndPoint(Window.DevPortUseSslInput, Window.DevPort))),
                    isBasic ? Basic(Window.UserName) : BcServiceInfo.Credentials.WindowsCredentials);
            case BcServiceType.Cloud:
                // The Entra credentials take the account id and tenant from the fields, and their
                // two other strings are passed empty.
                return (BcServiceInfo.ServiceInfo.NewCloud(new BcServiceInfo.CloudServiceInfo(Window.Environment, Window.CloudTenant, Window.AccountId)),
                    BcServiceInfo.Credentials.NewEntraIdCredentials(new BcCredentialManager.EntraIdCredentials(Window.AccountId, "", Window.CloudTenant, "")));
            // Covers CosmoAlpaca and any service type value not named above.
            default:
                return (BcServiceInfo.ServiceInfo.NewCosmoAlpaca(new BcServiceInfo.CosmoAlpacaServiceInfo(Window.CosmoAlpacaHostName, Window.CosmoAlpacaContainer,
                        Window.CosmoAlpacaTenant, BcCredentialManager.CredentialIdentifier.NewBasic(Window.CosmoAlpacaUserName))),
                    Basic(Window.CosmoAlpacaUserName));
        }
    }

    /// <summary>
    /// The Connect step's fields that the service type needs, as the view model validates them.
    /// </summary>
    string[] Required => Window.ServiceType switch
    {
        BcServiceType.OnPrem => [nameof(Window.HostNameInput), nameof(Window.Instance), nameof(Window.OnPremFolderName)],
        BcServiceType.Cloud => [nameof(Window.Environment), nameof(Window.CloudFolderName)],
        _ => [nameof(Window.CosmoAlpacaHostName), nameof(Window.CosmoAlpacaContainer), nameof(Window.CosmoAlpacaFolderName)],
    };

    /// <summary>
    /// The connection string is checked when Next is pressed; the download needs the service's
    /// fields and an absolute folder.
    /// </summary>
    public bool NextEnabled() => Window is not null && (Window.CurrentStep == OpenFromBcStep.ConnectionInfoString
        || connection.IsSome && Required.Append(nameof(Window.DownloadPath)).All(field => Window[field].Length == 0));

    public async Task NextAsync()
    {
        if (Window.CurrentStep == OpenFromBcStep.ConnectionInfoString)
        {
            // The parser also gets whether CosmoAlpaca is the selected service type.
            connection = BcServiceInfo.ServiceInfo.TryParse(Window.ConnectionString, Window.ServiceType == BcServiceType.CosmoAlpaca);
            if (connection.IsNone)
            {
                // The window stays on the first step and connection stays ValueNone, so the user
                // can correct the string and press Next again.
                dialogs.InformationDialog(Window.WindowTitle!, "The connection string is not the URL of a Business Central service.");
                return;
            }
            // The fields are filled before the step changes and the page updates, so the Connect
            // page opens already filled in.
            Fill(connection.Item.Item1, connection.Item.Item2);
            Window.CurrentStep = OpenFromBcStep.Connect;
            Window.UpdatePage();
            return;
        }

        var (service, credentials) = Service();
        // For example, C:\Work\MyApp\.alpackages; it is created, along with any missing parent
        // folders, before the file provider is rooted there.
        var packages = Path.Join(Folder, ".alpackages");
        Directory.CreateDirectory(packages);
        var provider = PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(packages), Log.Logger, AccessControl.All, null, null, null, null, null));
        // The identity store has its own file provider, rooted at the local application data
        // mirror folder rather than the package folder.
        var identities = new BcCredentialManager.IdentityManager(
            PhysicalFileProvider.New(PhysicalFileProviderOptions.Create(FilePath.New(PrismEnv.LocalApplicationDataMirrorPath), Log.Logger, AccessControl.All, FSharpOption<bool>.Some(true), null, null, null, null)),
            Log.Logger);
        var client = new BcServiceClient.Context(Log.Logger, new BcCredentialManager.CredentialManager(Log.Logger, identities));
        var progress = new DownloadSymbolsProgressWindowViewModel(escapeClosesWindow);
        // Kept in a variable so that both the success path and the failure path can close it.
        var progressWindow = ShellWindow.Show(progress);
        try
        {
            // The progress handler reports each file to the progress window as it arrives.
            var download = client.DownloadSymbolFiles(service, credentials, provider, FSharpOption<IProgress<BcServiceClient.DownloadProgress>>.Some(progress.ProgressHandler));
            // Task.Run starts the F# async off the calling thread; the await then resumes here, so
            // the later window calls run back on the caller's context.
            await Task.Run(() => FSharpAsync.StartAsTask(download, null, null));
        }
        catch (Exception error)
        {
            // On failure, the open-from-BC window stays open with its fields, so the download can
            // be tried again.
            progressWindow.Close();
            dialogs.ExceptionToast("The symbols could not be downloaded.", error);
            return;
        }
        progressWindow.Close();
        // The window closes before the workspace opens, and the workspace uses the same folder the
        // packages were written to.
        Window.CloseWindow();
        workspaces.Open(Folder);
    }

    public Task PickDownloadPath()
    {
        // The dialog starts at the current download path; cancelling it leaves the path unchanged.
        if (dialogs.OpenDirectoryDialog("Download to", null, Window.DownloadPath) is { } path)
            Window.DownloadPath = path;
        // Runs synchronously; the completed task only satisfies the interface's asynchronous
        // signature.
        return Task.CompletedTask;
    }
}
