/*
 * View model for a dialog that collects connection settings for one of three service kinds
 * (on-premises, cloud, CosmoAlpaca) plus a download path, and passes navigation to an injected
 * IOpenFromService. The toolkit generates the observable properties. Change handlers on host,
 * instance, container and tenant rebuild the matching folder name only while it still equals the
 * name built from the previous values. Nearly every input change calls UpdateNext, so NextEnabled
 * and NextCommand's CanExecute are asked again of the service. The string "Input" wrappers filter
 * bad port or hostname text before it reaches the real property, and the IDataErrorInfo indexer
 * supplies per-field messages.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Prism.BcService;
using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral;

public sealed partial class OpenFromServiceWindowViewModel : WindowViewModel, IDataErrorInfo
{
    public OpenFromServiceWindowViewModel(
        IOpenFromService openFromService,
        IEscapeClosesWindow escapeClosesWindow,
        string windowTitle = "Open from BC"
    ) : base(escapeClosesWindow, windowTitle)
    {
        // Assigned first because the property setters below fire change handlers that call
        // UpdateNext, which queries this service.
        _openFromService = openFromService;
        BcServiceTypes = new BcServiceType[]
        {
            BcServiceType.OnPrem,
            BcServiceType.Cloud,
            BcServiceType.CosmoAlpaca,
        };
        OnPremAuthTypes = new BcAuthType[]
        {
            BcAuthType.Basic,
            BcAuthType.Windows,
        };

        // Every string starts empty rather than null, so the validation indexer can read Length
        // and the folder-name comparisons have real values to match.
        ConnectionString = "";
        HostName = "";
        Instance = "";
        OnPremTenant = "";
        AuthType = BcAuthType.Basic;
        UserName = "";
        OnPremFolderName = "";
        CloudTenant = "";
        Environment = "";
        AccountId = "";

        // The collection expression creates an empty dictionary; the property is get-only, so
        // callers can change its entries but not replace it.
        EntraAccountList = [];

        StoreEntraCredentials = true;
        CloudFolderName = "";

        CosmoAlpacaHostName = "";
        CosmoAlpacaContainer = "";
        CosmoAlpacaUserName = "";
        CosmoAlpacaTenant = "";
        CosmoAlpacaFolderName = "";
        DownloadPath = "";

        LastOverWriteConfirmPath = "";
        // The result starts in the Error case with a null Unit payload; the Ok case would carry
        // service info, credentials and a file path together.
        ConnectResult = FSharpResult<Tuple<
            BcServiceInfo.ServiceInfo,
            BcServiceInfo.Credentials,
            global::Vallavan.FileSystem.FilePath
        >, Unit>.NewError(null);
    }
    public IEnumerable<BcServiceType> BcServiceTypes { get; }
    public IEnumerable<BcAuthType> OnPremAuthTypes { get; }

    [ObservableProperty]
    public partial string ConnectionString { get; set; }

    [ObservableProperty]
    public partial OpenFromBcStep CurrentStep { get; set; }

    private IOpenFromService _openFromService;
    /// <summary>
    /// Empty text counts as valid and yields port 0. "8080" gives true and 8080; "70000" or "abc"
    /// gives false, and callers then keep their previous value.
    /// </summary>
    private static bool ParsePort(string value, out ushort port)
    {
        port = 0;
        return value.Length == 0 || ushort.TryParse(value, out port);
    }
    /// <summary>
    /// Empty parts are dropped before joining, so ("srv", "BC", "") becomes "srv_BC" rather than
    /// "srv_BC_".
    /// </summary>
    private static string MakeFolderName(string str1, string str2, string str3) =>
        string.Join(
            "_",
            new[] { str1, str2, str3 }.Where(s => s != string.Empty)
        );

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial BcServiceType ServiceType { get; set; }
    partial void OnServiceTypeChanged(BcServiceType value) => UpdateNext();
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PortInput))]
    [NotifyPropertyChangedFor(nameof(ODataPortUseSslInput))]
    [NotifyPropertyChangedFor(nameof(DevPortUseSslInput))]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial bool UseHttps { get; set; }
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string Instance { get; set; }
    partial void OnInstanceChanged(string oldValue, string newValue)
    {
        UpdateOnPremFolderName(HostName, oldValue, OnPremTenant);
        UpdateNext();
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string OnPremTenant { get; set; }
    partial void OnOnPremTenantChanged(string oldValue, string newValue)
    {
        UpdateOnPremFolderName(HostName, Instance, oldValue);
        UpdateNext();
    }

    [ObservableProperty]
    public partial BcAuthType AuthType { get; set; }
    
    [ObservableProperty]
    public partial string UserName { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(PortInput))]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial ushort Port { get; set; }
    /// <summary>
    /// Port 0 shows as an empty box. On bad text the setter writes Port back to itself; the
    /// generated setter ignores equal values, so no change event is raised.
    /// </summary>
    public string PortInput
    {
        get => Port == 0 ? "" : Port.ToString();
        set => Port = ParsePort(value, out ushort port) ? port : Port;
    }
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ODataPortInput))]
    public partial ushort ODataPort { get; set; }
    public string ODataPortInput
    {
        get => ODataPort == 0 ? "" : ODataPort.ToString();
        set => ODataPort = ParsePort(value, out ushort port) ? port : ODataPort;
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ODataPortUseSslInput))]
    private partial bool? ODataPortUseSsl { get; set; }
    /// <summary>
    /// While ODataPortUseSsl is null this follows UseHttps, which notifies it; once the user sets
    /// it, the explicit value wins.
    /// </summary>
    public bool ODataPortUseSslInput
    {
        get => ODataPortUseSsl ?? UseHttps;
        set => ODataPortUseSsl = value;
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DevPortInput))]
    public partial ushort DevPort { get; set; }
    public string DevPortInput
    {
        get => DevPort == 0 ? "" : DevPort.ToString();
        set => DevPort = ParsePort(value, out ushort port) ? port : DevPort;
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(DevPortUseSslInput))]
    private partial bool? DevPortUseSsl { get; set; }
    public bool DevPortUseSslInput
    {
        get => DevPortUseSsl ?? UseHttps;
        set => DevPortUseSsl = value;
    }

    [ObservableProperty]
    public partial string OnPremFolderName { get; set; }
    partial void OnOnPremFolderNameChanged(string value) => UpdateNext();
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string CloudTenant { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string Environment { get; set; }
    /// <summary>
    /// The cloud folder name follows the environment only while it still equals the old environment
    /// name; a hand-edited folder name is left alone.
    /// </summary>
    partial void OnEnvironmentChanged(string oldValue, string newValue)
    {
        if (CloudFolderName == oldValue)
        {
            CloudFolderName = newValue;
        }
        UpdateNext();
    }

    public Dictionary<string, string> EntraAccountList { get; }
    
    [ObservableProperty]
    public partial string AccountId { get; set; }
    
    [ObservableProperty]
    public partial bool StoreEntraCredentials { get; set; }

    [ObservableProperty]
    public partial string CloudFolderName { get; set; }
    partial void OnCloudFolderNameChanged(string value) => UpdateNext();

    /// <summary>
    /// Applies the same rule to the on-premises folder name. For example, host "srv" and instance
    /// "BC" give "srv_BC"; changing the instance to "BC2" yields "srv_BC2" unless the user had
    /// renamed the folder.
    /// </summary>
    private void UpdateOnPremFolderName(string prevHostName, string prevInstance, string prevTenant)
    {
        if (OnPremFolderName == MakeFolderName(prevHostName, prevInstance, prevTenant))
        {
            OnPremFolderName = MakeFolderName(HostName, Instance, OnPremTenant);
        }
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HostNameInput))]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string HostName { get; set; }
    partial void OnHostNameChanged(string oldValue, string newValue)
    {
        UpdateOnPremFolderName(oldValue, Instance, OnPremTenant);
        UpdateNext();
    }
    /// <summary>
    /// Empty text or any name that Uri.CheckHostName classifies (DNS, IPv4, IPv6) is accepted. Text
    /// such as "bc server" is rejected and HostName keeps its old value.
    /// </summary>
    public string HostNameInput
    {
        get => HostName;
        set
        {
            if (value.Length == 0 || Uri.CheckHostName(value) != UriHostNameType.Unknown)
            {
                HostName = value;
            }
        }
    }
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CosmoAlpacaHostNameInput))]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string CosmoAlpacaHostName { get; set; }
    partial void OnCosmoAlpacaHostNameChanged(string oldValue, string newValue)
    {
        UpdateCosmoAlpacaFolderName(oldValue, CosmoAlpacaContainer, CosmoAlpacaTenant);
        UpdateNext();
    }
    /// <summary>
    /// Same filtering as HostNameInput, applied to the CosmoAlpaca host.
    /// </summary>
    public string CosmoAlpacaHostNameInput
    {
        get => CosmoAlpacaHostName;
        set
        {
            if (value.Length == 0 || Uri.CheckHostName(value) != UriHostNameType.Unknown)
            {
                CosmoAlpacaHostName = value;
            }
        }
    }
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string CosmoAlpacaContainer { get; set; }
    partial void OnCosmoAlpacaContainerChanged(string oldValue, string newValue)
    {
        UpdateCosmoAlpacaFolderName(CosmoAlpacaHostName, oldValue, CosmoAlpacaTenant);
        UpdateNext();
    }
    
    [ObservableProperty]
    public partial string CosmoAlpacaUserName { get; set; }
    
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ApplicationUri))]
    public partial string CosmoAlpacaTenant { get; set; }
    partial void OnCosmoAlpacaTenantChanged(string oldValue, string newValue)
    {
        UpdateCosmoAlpacaFolderName(CosmoAlpacaHostName, CosmoAlpacaContainer, oldValue);
        UpdateNext();
    }

    [ObservableProperty]
    public partial string CosmoAlpacaFolderName { get; set; }
    partial void OnCosmoAlpacaFolderNameChanged(string value) => UpdateNext();

    private void UpdateCosmoAlpacaFolderName(string prevHostName, string prevContainer, string prevTenant)
    {
        if (CosmoAlpacaFolderName == MakeFolderName(prevHostName, prevContainer, prevTenant))
        {
            CosmoAlpacaFolderName = MakeFolderName(CosmoAlpacaHostName, CosmoAlpacaContainer, CosmoAlpacaTenant);
        }
    }

    /// <summary>
    /// The service computes this, so it reflects whatever it reads. The many
    /// NotifyPropertyChangedFor attributes tell bindings to re-read it.
    /// </summary>
    public string ApplicationUri => _openFromService.ApplicationUri();

    [ObservableProperty]
    public partial string DownloadPath { get; set; }
    partial void OnDownloadPathChanged(string value) => UpdateNext();

    /// <summary>
    /// Picks the folder name of the active service kind; an enum value outside the three handled
    /// cases throws.
    /// </summary>
    public string FolderName => ServiceType switch
    {
        BcServiceType.OnPrem => OnPremFolderName,
        BcServiceType.Cloud => CloudFolderName,
        BcServiceType.CosmoAlpaca => CosmoAlpacaFolderName,
        _ => throw new ArgumentOutOfRangeException(),
    };
    public string LastOverWriteConfirmPath { get; set; }
    public FSharpResult<Tuple<
        BcServiceInfo.ServiceInfo,
        BcServiceInfo.Credentials,
        global::Vallavan.FileSystem.FilePath
    >, Unit> ConnectResult { get; set; }

    /// <summary>
    /// After this, a port equal to its default reads as 0, and the matching Input property shows it
    /// as empty. The application port's default depends on UseHttps, so UseHttps must be set before
    /// calling this.
    /// </summary>
    public void UpdatePorts()
    {
        // Set to 0 if using default, so that BcServiceInfo.DefaultApplicationPort is used through postfab.
        Port = Port == BcServiceInfo.DefaultApplicationPort(UseHttps) ? (ushort)0 : Port;
        ODataPort = ODataPort == BcServiceInfo.DefaultODataPort ? (ushort)0 : ODataPort;
        DevPort = DevPort == BcServiceInfo.DefaultDeveloperPort ? (ushort)0 : DevPort;
    }
    /// <summary>
    /// Raises the NextEnabled change for bindings and makes the generated NextCommand re-check
    /// CanExecute, which also reads NextEnabled.
    /// </summary>
    private void UpdateNext()
    {
        OnPropertyChanged(nameof(NextEnabled));
        NextCommand.NotifyCanExecuteChanged();
    }
    /// <summary>
    /// Raises CurrentStep even when its value has not changed, so views refresh the page after the
    /// service moves steps, then re-checks Next.
    /// </summary>
    public void UpdatePage()
    {
        OnPropertiesChanged([nameof(CurrentStep)]);
        UpdateNext();
    }
    /// <summary>
    /// CanExecute is tied to NextEnabled, so the generated NextCommand is disabled whenever the
    /// service reports false.
    /// </summary>
    [RelayCommand(CanExecute = nameof(NextEnabled))]
    public void Next() => _openFromService.NextAsync();
    public bool NextEnabled => _openFromService.NextEnabled();
    
    [RelayCommand]
    public void PickDownloadPath() => _openFromService.PickDownloadPath();

    /// <summary>
    /// No object-level error is reported; all validation goes through the per-property indexer.
    /// </summary>
    public string Error => string.Empty;
    /// <summary>
    /// Returns an empty string for valid input or unlisted names. DownloadPath needs a rooted path:
    /// "C:\bc" passes, while "bc" gives the absolute-path message. The hostname check keys on
    /// HostNameInput, the property bound in the view.
    /// </summary>
    public string this[string columnName] => columnName switch
    {
        nameof(HostNameInput) => HostNameInput.Length == 0 ? "Enter a hostname" : string.Empty,
        nameof(Instance) => Instance.Length == 0 ? "Enter an instance name" : string.Empty,
        nameof(DownloadPath) => DownloadPath.Length switch
        {
            0 => "Enter a download path",
            _ when Path.IsPathRooted(DownloadPath) => string.Empty,
            _ => "Download path must be an absolute path",
        },
        nameof(OnPremFolderName) => OnPremFolderName.Length == 0 ? "Enter a folder name" : string.Empty,
        nameof(CloudFolderName) => CloudFolderName.Length == 0 ? "Enter a folder name" : string.Empty,
        nameof(CosmoAlpacaFolderName) => CosmoAlpacaFolderName.Length == 0 ? "Enter a folder name" : string.Empty,
        nameof(Environment) => Environment.Length == 0 ? "Enter environment name" : string.Empty,
        nameof(CosmoAlpacaHostName) => CosmoAlpacaHostName.Length == 0 ? "Enter a hostname" : string.Empty,
        nameof(CosmoAlpacaContainer) => CosmoAlpacaContainer.Length == 0 ? "Enter a container name" : string.Empty,
        _ => string.Empty,
    };
}
