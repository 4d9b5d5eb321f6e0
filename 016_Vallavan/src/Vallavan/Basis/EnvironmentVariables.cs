using System;
using System.Collections.Specialized;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// Reads the program's settings from the process environment, by the names of
/// <see cref="EnvironmentVar"/>. A flag is on for "1", "true" or "yes" (any case), off for "0",
/// "false" or "no", and otherwise takes the setting's default.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class EnvironmentVariables
{
    /// <summary>The variable's value when it is set and not blank.</summary>
    public static FSharpValueOption<string> getNonEmptyString<T>(T name)
    {
        var value = Environment.GetEnvironmentVariable(name.ToString());
        return string.IsNullOrWhiteSpace(value) ? FSharpValueOption<string>.ValueNone : FSharpValueOption<string>.NewValueSome(value);
    }

    public static bool getFlag(EnvironmentVar name)
    {
        var value = getNonEmptyString(name);
        if (value.IsNone) return name.Default;
        switch (value.Item.Trim().ToLowerInvariant())
        {
            case "1": case "true": case "yes": return true;
            case "0": case "false": case "no": return false;
            default: return name.Default;
        }
    }

    public static bool ContinuousIntegration => getFlag(EnvironmentVar.PRISM_AL_CONTINUOUS_INTEGRATION);

    public static bool SendTelemetry => getFlag(EnvironmentVar.PRISM_AL_SEND_TELEMETRY);

    public static bool OpenTelemetryConsent => getFlag(EnvironmentVar.PRISM_AL_OPEN_TELEMETRY_CONSENT);

    public static bool DeleteTempGraphServerFiles => getFlag(EnvironmentVar.PRISM_AL_DELETE_TEMP_GRAPH_FILES);

    public static FSharpValueOption<string> PackageCachePathOverride => getNonEmptyString(EnvironmentVar.PRISM_AL_PACKAGE_CACHE_PATH);

    public static FSharpValueOption<string> AutomationPipe => getNonEmptyString(EnvironmentVar.PRISM_AL_AUTOMATION_PIPE);

    /// <summary>Marks a child process's environment as one where no user answers prompts.</summary>
    public static void SetNonInteractiveEnvironment(StringDictionary environment)
    {
        environment[EnvironmentVar.PRISM_AL_CONTINUOUS_INTEGRATION.ToString()] = "true";
    }
}
