using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Serilog;

namespace Vallavan.Services.License;

public static partial class LicenseServiceClient
{
    /// <summary>Checks the licence with the licence service of the current site (<see cref="VallavanSite.LicenseServiceCheck"/>).</summary>
    public static FSharpAsync<FSharpResult<LicenseCheckStatus, string>> checkLicenseAsync(string licenseHash, string version, ILogger logger) =>
        checkLicenseAtAsync(VallavanSite.Current.LicenseServiceCheck, licenseHash, version, logger);
}
