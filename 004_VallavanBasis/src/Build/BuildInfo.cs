/*
 * Assembly-level attributes carry a build timestamp string and an SDK version string, and
 * BuildInfo reads both from the entry assembly once, when its static fields are first initialized.
 * A missing or unusable value becomes DateTime.MinValue or an empty string rather than an
 * exception.
 */
using System.Reflection;

namespace Vallavan.Basis.Build;

[AttributeUsage(AttributeTargets.Assembly)]
public class BuildDateTimeUtc : Attribute
{
    public BuildDateTimeUtc(string dateString)
        => Utc = dateString;

    public string Utc
    { get; private set; }

    public BuildDateTimeUtc()
        : this(string.Empty) { }
}

public static class BuildInfo
{
    /// <summary>
    /// Computed once, on first use of BuildInfo; it stays DateTime.MinValue for the whole process
    /// if the entry assembly has no parseable attribute.
    /// </summary>
    public static readonly DateTime BuildDateTimeUtc = ReadBuildDateTimeUtc(Assembly.GetEntryAssembly());

    public static readonly string NetSdkVersion = GetNetSdkVersion() ?? string.Empty;

    public static DateTime ReadBuildDateTimeUtc(Assembly? assembly)
    {
        var attribute = assembly?.GetCustomAttributes(typeof(BuildDateTimeUtc), false).FirstOrDefault();
        if (attribute is not BuildDateTimeUtc buildDateTimeUtc || string.IsNullOrWhiteSpace(buildDateTimeUtc.Utc))
            return DateTime.MinValue;

        // AssumeUniversal treats text without an offset as UTC, and AdjustToUniversal converts
        // text with an offset to UTC, so the result is a UTC value; unparseable text yields
        // DateTime.MinValue.
        return DateTime.TryParse(buildDateTimeUtc.Utc, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal,
            out var value)
                ? value
                : DateTime.MinValue;
    }

    private static string? GetNetSdkVersion()
    {
        var assembly = Assembly.GetEntryAssembly();
        return assembly is null
            ? string.Empty
            : (assembly
              .GetCustomAttributes(typeof(NetSdkVersion), false)
              .FirstOrDefault() as NetSdkVersion)
              ?.Version;
    }
}

[AttributeUsage(AttributeTargets.Assembly)]
public class NetSdkVersion : Attribute
{
    public NetSdkVersion(string version)
        => Version = version;

    public string Version
    { get; private set; }

    public NetSdkVersion()
        : this(string.Empty) { }
}
