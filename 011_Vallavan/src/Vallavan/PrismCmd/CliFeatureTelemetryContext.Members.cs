namespace Vallavan.PrismCmd;

using Microsoft.FSharp.Core;
using Vallavan.Index.Symbol;
using Vallavan.License;
using Vallavan.Services.FeatureTelemetry;
using Vallavan.Workspace;

public sealed partial class CliFeatureTelemetryContext
{
    /// <summary>Set when the telemetry service asks this process to stop sending.</summary>
    internal bool disabledByServer;

    public string LicenseProfile => LicenseManager.Instance.CurrentLicenseStatus.ActiveApplicationProfile.Name;

    public string LicenseMachineCode => LicenseManager.Instance.GetLocalMachineCode();

    public FSharpValueOption<string> LicenseHash =>
        LicenseManager.Instance.CurrentLicenseStatus.TryGetLicenseHash is { } hash
            ? FSharpValueOption<string>.NewValueSome(hash.Value)
            : FSharpValueOption<string>.ValueNone;

    /// <summary>Allowed while the service has not disabled it and the mirrored settings consent.</summary>
    public bool IsTelemetryAllowed => !disabledByServer && TelemetryConsent.isAllowed(settingsFile);

    public void ServerDisableTelemetry()
    {
        disabledByServer = true;
        logger.Information("Telemetry was disabled by the telemetry service");
    }

    /// <summary>The command line keeps no workspaces by id, so these find nothing.</summary>
    public FSharpValueOption<WorkspaceSymbolIndex> TryFindSymbols(WorkspaceId workspaceId) => FSharpValueOption<WorkspaceSymbolIndex>.ValueNone;

    public FSharpValueOption<WorkspaceSourceRef> TryFindSourceRef(WorkspaceId workspaceId) => FSharpValueOption<WorkspaceSourceRef>.ValueNone;
}
