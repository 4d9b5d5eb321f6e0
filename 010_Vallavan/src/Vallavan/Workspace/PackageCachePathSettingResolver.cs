using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Where the package cache path setting is looked up: the workspace's files, the setting of the
/// workspace file (when the workspace is one), the user's settings file (when given), and the log.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ALPackageCachePathSettingResolverOptions
{
    internal readonly IFileProvider fileProvider;
    internal readonly FSharpOption<AlPackageCachePathSetting> workspaceSetting;
    internal readonly FSharpOption<FilePath> userSettingsPath;
    internal readonly Serilog.ILogger logger;

    public ALPackageCachePathSettingResolverOptions(IFileProvider fileProvider, FSharpOption<AlPackageCachePathSetting> workspaceSetting, FSharpOption<FilePath> userSettingsPath, Serilog.ILogger logger)
    {
        this.fileProvider = fileProvider;
        this.workspaceSetting = workspaceSetting;
        this.userSettingsPath = userSettingsPath;
        this.logger = logger;
    }

    public IFileProvider FileProvider => fileProvider;

    public FSharpOption<AlPackageCachePathSetting> WorkspaceSetting => workspaceSetting;

    public FSharpOption<FilePath> UserSettingsPath => userSettingsPath;

    public Serilog.ILogger Logger => logger;

    /// <summary>The log, under the short name the settings-file reader writes its failures to.</summary>
    internal ResolverLog resolverLog => new ResolverLog(logger);

    internal readonly struct ResolverLog
    {
        private readonly Serilog.ILogger logger;

        internal ResolverLog(Serilog.ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>A settings file that could not be read is reported and then taken as "not set".</summary>
        internal void Log(Exception error, string template, object[] values) => logger.Warning(error, template, values);
    }
}

/// <summary>
/// Resolves which package cache folders apply to a module, from the most specific setting to the
/// default: the module folder's ".vscode/settings.json", the workspace file, the user's settings,
/// else ".alpackages".
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed class PackageCachePathSettingResolver : IPackageCachePathSettingResolver
{
    internal static Trace<PackageCachePathSettingResolver> trace;

    /// <summary>Set to 1 with the trace, by the module's static initializer.</summary>
    internal static int instanceCounter;

    private static int lastInstance;

    static PackageCachePathSettingResolver()
    {
        RuntimeHelpers.RunClassConstructor(typeof(PackageCacheAsync.PackageCachePathDefaults).TypeHandle);
    }

    internal readonly ALPackageCachePathSettingResolverOptions options;
    internal readonly string name;

    public PackageCachePathSettingResolver(ALPackageCachePathSettingResolverOptions options)
    {
        this.options = options;
        name = "PackageCachePathSettingResolver#" + Interlocked.Increment(ref lastInstance);
    }

    public static IPackageCachePathSettingResolver New(ALPackageCachePathSettingResolverOptions options) => new PackageCachePathSettingResolver(options);

    /// <summary>The setting of one settings file; None when it is missing, unreadable or does not set the path.</summary>
    private FSharpOption<AlPackageCachePathSetting> readSettingsFile(FilePath settingsFilePath, IFileAccessor accessor) =>
        new PackageCacheAsync.PackageCachePathDefaults.SettingsFileLoader { @this = this, settingsFilePath = settingsFilePath, settingsFileAccessor = accessor }.Invoke(null);

    private FSharpOption<AlPackageCachePathSetting> userSetting() =>
        options.userSettingsPath == null
            ? null
            : readSettingsFile(options.userSettingsPath.Value, new PhysicalFileAccessor(options.userSettingsPath.Value, AccessControlToken.ReadAccessTo(options.userSettingsPath.Value.Name)));

    private static bool isSet(FSharpOption<AlPackageCachePathSetting> setting) => setting != null && !setting.Value.Paths.IsEmpty;

    public PackagePathSettingResolution ResolveSetting(FilePath modulePath)
    {
        using var span = trace.Verbose("ResolveSetting");
        FilePath moduleSettingsPath = modulePath.Combine(new[] { ".vscode", "settings.json" });
        FSharpOption<AlPackageCachePathSetting> moduleSetting = readSettingsFile(moduleSettingsPath, new FileProviderFileAccessor(options.fileProvider, moduleSettingsPath));
        if (isSet(moduleSetting))
        {
            return PackagePathSettingResolution.NewModuleVSCodeSettings(moduleSetting.Value.Paths);
        }
        return ResolveWorkspaceLevelSetting();
    }

    public PackagePathSettingResolution ResolveWorkspaceLevelSetting()
    {
        if (isSet(options.workspaceSetting))
        {
            return PackagePathSettingResolution.NewWorkspaceFile(options.workspaceSetting.Value.Paths);
        }
        FSharpOption<AlPackageCachePathSetting> user = userSetting();
        if (isSet(user))
        {
            return PackagePathSettingResolution.NewVSCodeUserSettings(user.Value.Paths);
        }
        return PackageCacheAsync.PackageCachePathDefaults.DefaultPackagePathSetting;
    }
}
