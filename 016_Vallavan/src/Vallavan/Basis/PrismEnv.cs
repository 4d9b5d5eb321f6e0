/*
 * Gathers the application's fixed settings and the facts it works out about where it is running:
 * version and build details from assembly attributes, the install and data folders, the Java
 * runtime paths, and the device identifiers. Every member is a static property or function, and
 * each one recomputes its value when it is read. The folder properties build on
 * AppContext.BaseDirectory through PathOperators.up, and some of them build on one another. For
 * example, PublisherHash uses InstallationProgramName, and VirtualizedLocalApplicationDataPath
 * uses PublisherHash. The release channel and the build SHA are read from assembly metadata.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

public static class PrismEnv {
    public static PrismTargetEnvironment TargetEnvironment => PrismTargetEnvironment.ReleaseMsix;

    /// <summary>
    /// GetEntryAssembly can return null, for example under an unmanaged host, so this falls back to
    /// the assembly that declares PrismEnv.
    /// </summary>
    internal static System.Reflection.Assembly EntryAssembly => Assembly.GetEntryAssembly() ?? typeof(PrismEnv).Assembly;

    /// <summary>
    /// True while the suppressions counter in ExceptionDialogs is above zero.
    /// </summary>
    public static bool SuppressExceptionDialogs => ExceptionDialogs.suppressions > 0;

    public static string ProductVersion => FullProductVersion.ToString(3);

    public static System.Version FullProductVersion => typeof(PrismEnv).Assembly.GetName().Version;

    public static System.Version FeatureVersion(System.Version version) {
        return new System.Version(version.Major, version.Minor);
    }

    public static string CompanyName => "Vallavan";

    public static string ProductName => "Prism for AL";

    public static PrismReleaseChannel ReleaseChannel {
        get {
            // Takes the first AssemblyMetadataAttribute that the matcher accepts. Only the value
            // "Preview", in any letter case, selects Preview. A missing attribute or any other
            // value falls back to Stable.
            var matcher = AgentRuntime.IdentityValues.ReleaseChannelMatcher.Instance;
            var channel = typeof(PrismEnv).Assembly
                .GetCustomAttributes(typeof(AssemblyMetadataAttribute), false)
                .Cast<AssemblyMetadataAttribute>()
                .FirstOrDefault(attribute => matcher.Invoke(attribute));
            if (channel != null && string.Equals(channel.Value, "Preview", StringComparison.OrdinalIgnoreCase)) {
                return PrismReleaseChannel.Preview;
            }
            return PrismReleaseChannel.Stable;
        }
    }

    public static bool IsPreview => ReleaseChannel.Equals(PrismReleaseChannel.Preview);

    /// <summary>
    /// Stable has no display suffix, so it gives an empty string.
    /// </summary>
    public static string ChannelDisplayName => ReleaseChannel.Tag == 1 ? "Preview" : "";

    public static string InformationalVersion {
        get {
            // Reads the entry assembly, not this one. It gives an empty string when the attribute
            // is absent.
            var attribute = EntryAssembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
            return attribute == null ? "" : attribute.InformationalVersion;
        }
    }

    public static string BuildSha {
        get {
            // The text after the first '+' is returned. For example, "1.2.3+ab12" gives "ab12". No
            // '+' at all, or a '+' as the last character, gives an empty string.
            string version = InformationalVersion;
            int plus = version.IndexOf('+');
            if (plus >= 0 && plus < version.Length - 1) {
                return version.Substring(plus + 1);
            }
            return "";
        }
    }

    public static FSharpValueOption<System.DateTime> BuildTimestamp {
        get {
            try {
                // Location is empty for assemblies loaded from memory or bundled into a single
                // file. Those cases, and any I/O exception, give ValueNone instead of throwing.
                string location = EntryAssembly.Location;
                if (string.IsNullOrEmpty(location) || !File.Exists(location)) {
                    return FSharpValueOption<DateTime>.ValueNone;
                }
                // GetLastWriteTime returns local time.
                return FSharpValueOption<DateTime>.NewValueSome(File.GetLastWriteTime(location));
            } catch (Exception) {
                return FSharpValueOption<DateTime>.ValueNone;
            }
        }
    }

    public static bool IsContinuousIntegrationEnvironment => EnvironmentVariables.ContinuousIntegration;

    public static bool IsPotentialEndUserEnvironment =>
        TargetEnvironment.Equals(PrismTargetEnvironment.ReleaseMsix) && !EnvironmentVariables.ContinuousIntegration;

    public static int FirstLicenseWarningDays => 32;

    public static int SecondLicenseWarningDays => 16;

    public static string DevProjectsRoot {
        get {
            // Walks up through the parent directories until it finds one named "src", compared
            // case-insensitively. If it reaches the root without a match, current becomes null and
            // the starting directory is returned.
            string start = PathOperators.up(4, AppContext.BaseDirectory);
            string current = start;
            while (!string.Equals("src", Path.GetFileName(current), StringComparison.OrdinalIgnoreCase) && current != null) {
                current = Path.GetDirectoryName(current);
            }
            return current ?? start;
        }
    }

    public static string ProjectPath => PathOperators.up(3, AppContext.BaseDirectory);

    public static FSharpOption<string> InstallationPath => FSharpOption<string>.Some(PathOperators.up(1, AppContext.BaseDirectory));

    public static FSharpOption<string> InstallationProgramName =>
        FSharpOption<string>.Some(Path.GetFileName(PathOperators.up(1, AppContext.BaseDirectory)));

    public static FSharpOption<string> PublisherHash {
        get {
            var programName = InstallationProgramName;
            if (programName == null) {
                return FSharpOption<string>.None;
            }
            string name = programName.Value;
            // Takes the text after the last underscore. For example, "Name_x64__h1" gives "h1". A
            // name with no underscore, or one that ends in an underscore, gives None.
            int underscore = name.LastIndexOf('_');
            if (underscore > 0 && name.Length > underscore + 1) {
                return FSharpOption<string>.Some(name.Substring(underscore + 1));
            }
            return FSharpOption<string>.None;
        }
    }

    public static FSharpOption<string> PrismWindowsAppsPath => FSharpOption<string>.Some(PathOperators.up(2, AppContext.BaseDirectory));

    public static string ProductShortName => "PrismAL";

    public static FSharpOption<string> PrismWindowsAppsName =>
        FSharpOption<string>.Some(Path.GetFileName(PathOperators.up(2, AppContext.BaseDirectory)));

    public static string CommonApplicationDataPath =>
        Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Vallavan", "PrismAL");

    /// <summary>
    /// SpecialFolderOption.Create makes the base folder if it is missing. The "Vallavan\PrismAL"
    /// subfolders are not created here.
    /// </summary>
    public static string LocalApplicationDataPath =>
        Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Vallavan", "PrismAL");

    public static FSharpOption<string> VirtualizedLocalApplicationDataPath {
        get {
            var publisherHash = PublisherHash;
            if (publisherHash == null) {
                return FSharpOption<string>.None;
            }
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            // Builds the per-package LocalCache path from the publisher hash. It is None whenever
            // no hash can be taken from the install folder name.
            return FSharpOption<string>.Some(Path.Join(localAppData, "Packages", "PrismForAL_" + publisherHash.Value, "LocalCache", "Local", "Vallavan", "PrismAL"));
        }
    }

    public static string MyDocumentsPath =>
        Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create), "Vallavan", "PrismAL");

    public static string LocalApplicationDataMirrorPath => Path.Join(MyDocumentsPath, "LocalApplicationDataMirror");

    public static string? JavaHome => Environment.GetEnvironmentVariable("JAVA_HOME");

    public static string JavaDistHome => "C:\\Program Files\\jdk-26.0.2.1";

    public static string JavaExe => Path.Join(PathOperators.up(1, AppContext.BaseDirectory), "jdk", "bin", "java.exe");

    public static string JavaDebugArgs => "-agentlib:jdwp=transport=dt_socket,server=y,suspend=n,address=5005";

    public static bool EnableJavaDebugging => false;

    public static string DefaultCodeUserPath =>
        Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Code", "User");

    public static string DefaultUserSettingsPath => Path.Join(DefaultCodeUserPath, "settings.json");

    public static string UserSettingsPath {
        get {
            // A non-empty PRISM_AL_USER_SETTINGS_PATH environment variable takes precedence.
            // Otherwise this gives the same path as DefaultUserSettingsPath.
            var configured = EnvironmentVariables.getNonEmptyString<EnvironmentVar>(EnvironmentVar.PRISM_AL_USER_SETTINGS_PATH);
            if (configured.IsValueSome) {
                return configured.Value;
            }
            return Path.Join(DefaultCodeUserPath, "settings.json");
        }
    }

    public static string LegalPath => Path.Join(CommonApplicationDataPath, "Legal");

    public static string OpenJdkLegalPath => Path.Join(PathOperators.up(1, AppContext.BaseDirectory), "jdk", "legal");

    /// <summary>
    /// True when the running Windows is older than version 10.0 build 22000.
    /// </summary>
    public static bool IsWindows10 => !OperatingSystem.IsWindowsVersionAtLeast(10, 0, 22000, 0);

    public static bool ForceFlushTelemetry => false;

    public static bool DisposeTelemetryProviders => false;

    public static string WindowsProductDeviceId => DeviceIdentity.windowsProduct.Invoke(null);

    public static string MachineDeviceId => DeviceIdentity.machine.Invoke(null);

    public static string CustomMachineCode =>
        string.Concat(Environment.UserDomainName, "_", Environment.UserName, "_", MachineDeviceId);

    public static FSharpOption<string> GetInformationalVersion(System.Reflection.Assembly asm) {
        var attribute = asm.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
        if (attribute == null) {
            return FSharpOption<string>.None;
        }
        return FSharpOption<string>.Some(attribute.InformationalVersion);
    }

    public static FSharpOption<string> GetAssemblySha(System.Reflection.Assembly asm) {
        var informationalVersion = GetInformationalVersion(asm);
        if (informationalVersion == null) {
            return FSharpOption<string>.None;
        }
        string version = informationalVersion.Value;
        // Everything after the first '+' is kept. Unlike BuildSha, a trailing '+' gives Some of an
        // empty string, and this takes any assembly, not only the entry assembly.
        if (version.Contains('+')) {
            return FSharpOption<string>.Some(version.Remove(0, version.IndexOf('+') + 1));
        }
        return FSharpOption<string>.None;
    }
}
