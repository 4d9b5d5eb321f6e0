namespace Vallavan.Services;

using System;
using Serilog;
using Vallavan.License;

public sealed partial class VallavanSite {
    internal VallavanSite(SiteEnvironment environment, ILogger logger) {
        this.environment = environment;
        this.logger = logger;
    }

    /// <summary>
    /// Makes a site in <paramref name="environment"/> the current one and tells the listeners of
    /// <see cref="EnvironmentChanged"/>.
    /// </summary>
    public static void SetCurrent(SiteEnvironment environment, ILogger logger) {
        current = new VallavanSite(environment, logger) { licenseService = Current.licenseService };
        environmentChanged.Trigger(environment);
    }

    /// <summary>
    /// Folder of the version document (ProductVersion.xml) of the releases published for the
    /// edition of <paramref name="profile"/>.
    /// </summary>
    public Uri VersionUri(PrismApplicationProfile profile) =>
        environment.Resolve("PrismForAL/Version/" + profile.Edition + "/", null);
}
