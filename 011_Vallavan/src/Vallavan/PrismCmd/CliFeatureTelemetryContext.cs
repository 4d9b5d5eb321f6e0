/*
 * Carries the settings file path and Serilog logger that the command-line tool supplies for
 * feature telemetry, both stored unchanged by the constructor.
 */
namespace Vallavan.PrismCmd;

using System;
using Serilog;
using Vallavan.Services.FeatureTelemetry;

[Serializable]
public sealed partial class CliFeatureTelemetryContext : IFeatureTelemetryContext
{
    internal string settingsFile;
    internal ILogger logger;

    public CliFeatureTelemetryContext(string settingsFile, ILogger logger)
    {
        this.settingsFile = settingsFile;
        this.logger = logger;
    }
}
