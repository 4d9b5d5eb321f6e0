/*
 * Reads the launch.json under a module's .vscode folder into view-model objects for display, and
 * reloads it when the file changes on disk. The constructor builds the path, starts a
 * FileSystemWatcher on it and calls Refresh. Refresh clears all state, parses the file with
 * System.Text.Json and fills Configurations with one LaunchConfigurationEntry per configuration.
 * Each entry's constructor formats the recognised keys into an ordered Properties list, while keys
 * outside KnownProperties become ExtraProperties through FormatJsonValue. Watcher events are
 * debounced by a one-shot timer and posted back to the creating thread's dispatcher before Refresh
 * runs.
 */
using System.Collections.Frozen;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;
#nullable enable

/// <summary>
/// Environment variable name/value pair.
/// </summary>
public sealed class EnvironmentEntry(string name, string value)
{
    public string Name { get; } = name;
    public string Value { get; } = value;

    /// <summary>True when the env var is set (has a real value).</summary>
    public bool HasValue => Value is not null;
}

/// <summary>Group of settings that share a prefix.</summary>
public sealed class VsCodeSettingGroup(
    string groupName,
    IReadOnlyList<VsCodeSettingEntry> entries)
{
    public string GroupName { get; } = groupName;
    public IReadOnlyList<VsCodeSettingEntry> Entries { get; } = entries;
}

/// <summary>A resolved setting name, display value, optional structured tree and optional raw JSON.</summary>
public sealed partial class VsCodeSettingEntry(
    string name,
    string? value,
    SettingNode? node = null,
    string? json = null) : ObservableObject
{
    /// <summary>
    /// Tooltip text is cut at this many characters plus an ellipsis; a 1200-character value shows
    /// its first 1000 characters followed by "…".
    /// </summary>
    private const int MaxToolTipLength = 1000;

    public string Name { get; } = name;
    /// <summary>
    /// A null Value means the setting is not set; IsSet, ValueToolTip and DisplayValue all follow
    /// that null, and DisplayValue cuts at 500 characters, half the tooltip limit.
    /// </summary>
    public string? Value { get; } = value;
    public bool IsSet => Value is not null;

    /// <summary>Value for tooltip, truncated if very long.</summary>
    public string? ValueToolTip => Value is { Length: > MaxToolTipLength }
        ? Value[..MaxToolTipLength] + "…"
        : Value;

    /// <summary>Value for the visible text block, truncated for readability.</summary>
    public string? DisplayValue => Value is { Length: > 500 }
        ? Value[..500] + "…"
        : Value;

    /// <summary>Structured JSON tree for object/array values, null for scalars or not-set.</summary>
    public SettingNode? Node { get; } = node;
    /// <summary>
    /// True only when a SettingNode was passed in, because the entry never builds the tree itself.
    /// ShownJson returns Json only while ShowJson is true, and the generated ShowJson setter raises
    /// a change for ShownJson so both bindings update together.
    /// </summary>
    public bool IsStructured => Node is not null;

    /// <summary>Pretty-printed JSON for object/array values, shown on individual toggle.</summary>
    public string? Json { get; } = json;

    /// <summary>Whether the user has explicitly toggled JSON visibility for this entry.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShownJson))]
    public partial bool ShowJson { get; set; }

    /// <summary>The JSON str when explicitly toggled, null otherwise.</summary>
    public string? ShownJson => ShowJson ? this.Json : null;
}

// --- launch.json types ---

/// <summary>A key-value pair inside a launch configuration.</summary>
public sealed class LaunchConfigurationProperty(string key, string value)
{
    public string Key { get; } = key;
    public string Value { get; } = value;
}

/// <summary>A single configuration entry in a VS Code launch.json file.</summary>
public sealed class LaunchConfigurationEntry
{
    public string? Name { get; }
    public IReadOnlyList<LaunchConfigurationProperty> Properties { get; }
    /// <summary>
    /// Holds the configuration's keys that are not in the view model's KnownProperties set, already
    /// formatted as display strings.
    /// </summary>
    public IReadOnlyList<LaunchConfigurationProperty> ExtraProperties { get; }

    public LaunchConfigurationEntry(
        string? name,
        string? type,
        string? request,
        string? server,
        string? serverInstance,
        int? port,
        string? authentication,
        string? environmentType,
        string? environmentName,
        int? startupObjectId,
        string? startupObjectType,
        string? breakOnError,
        bool? launchBrowser,
        bool? enableLongRunningSqlStatements,
        bool? enableSqlInformationDebugger,
        IReadOnlyList<LaunchConfigurationProperty>? extraProperties = null)
    {
        // Name is kept apart and never added to Properties.
        Name = name;
        Properties = BuildProperties(
            type, request, server, serverInstance, port, authentication,
            environmentType, environmentName, startupObjectId, startupObjectType,
            breakOnError, launchBrowser, enableLongRunningSqlStatements, enableSqlInformationDebugger);
        // A missing extras list becomes an empty one, so consumers never see null.
        ExtraProperties = extraProperties ?? [];
    }

    /// <summary>
    /// Builds the display rows in a fixed order and skips every null argument, so a configuration
    /// that sets only type and port yields exactly two rows, "type" then "port". Environment fields
    /// come before server fields here, whatever the parameter order or the order in the file.
    /// </summary>
    private static List<LaunchConfigurationProperty> BuildProperties(
        string? type,
        string? request,
        string? server,
        string? serverInstance,
        int? port,
        string? authentication,
        string? environmentType,
        string? environmentName,
        int? startupObjectId,
        string? startupObjectType,
        string? breakOnError,
        bool? launchBrowser,
        bool? enableLongRunningSqlStatements,
        bool? enableSqlInformationDebugger)
    {
        var list = new List<LaunchConfigurationProperty>();

        if (type is not null)
            list.Add(new LaunchConfigurationProperty("type", type));
        if (request is not null)
            list.Add(new LaunchConfigurationProperty("request", request));
        if (environmentType is not null)
            list.Add(new LaunchConfigurationProperty("environmentType", environmentType));
        if (environmentName is not null)
            list.Add(new LaunchConfigurationProperty("environmentName", environmentName));
        if (server is not null)
            list.Add(new LaunchConfigurationProperty("server", server));
        if (serverInstance is not null)
            list.Add(new LaunchConfigurationProperty("serverInstance", serverInstance));
        if (port is not null)
            list.Add(new LaunchConfigurationProperty("port", port.Value.ToString()));
        if (authentication is not null)
            list.Add(new LaunchConfigurationProperty("authentication", authentication));
        // Type and id merge into one "startupObject" row when either exists: type "Page" with id
        // 22 gives "Page 22", and an id alone gives " 22" with a leading space, since a null
        // interpolates as empty.
        if (startupObjectType is not null || startupObjectId is not null)
            list.Add(new LaunchConfigurationProperty("startupObject", $"{startupObjectType} {startupObjectId}"));

        if (breakOnError is not null)
            list.Add(new LaunchConfigurationProperty("breakOnError", breakOnError));
        // Booleans are lower-cased so that true displays as "true", as in JSON, rather than .NET's
        // "True".
        if (launchBrowser is not null)
            list.Add(new LaunchConfigurationProperty("launchBrowser", launchBrowser.Value.ToString().ToLowerInvariant()));
        if (enableLongRunningSqlStatements is not null)
            list.Add(new LaunchConfigurationProperty("enableLongRunningSqlStatements", enableLongRunningSqlStatements.Value.ToString().ToLowerInvariant()));
        if (enableSqlInformationDebugger is not null)
            list.Add(new LaunchConfigurationProperty("enableSqlInformationDebugger", enableSqlInformationDebugger.Value.ToString().ToLowerInvariant()));

        return list;
    }
}

/// <summary>
/// VS Code launch settings for an AL module directory. Reads the .vscode/launch.json file
/// with a FileSystemWatcher and automatic refresh on changes.
/// Expose <see cref="OpenFileCommand"/> to open files via the OS default program.
/// </summary>
public sealed partial class LaunchSettingsViewModel : ViewModel, IDisposable
{
    /// <summary>
    /// Captured on the thread that constructs the view model. Timer callbacks run on the thread
    /// pool, so Refresh is posted back through this dispatcher before it touches Configurations and
    /// the bound properties.
    /// </summary>
    private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;
    private FileSystemWatcher? _watcher;
    /// <summary>
    /// The pending one-shot debounce timer; it is replaced on every file event and disposed in
    /// Dispose.
    /// </summary>
    private Timer? _debounceTimer;

    #region models

    /// <summary>All configuration entries from launch.json.</summary>
    public ObservableCollection<LaunchConfigurationEntry> Configurations { get; } = [];

    /// <summary>
    /// True only after a read that produced at least one configuration.
    /// </summary>
    [ObservableProperty]
    public partial bool HasData { get; set; }

    /// <summary>Full path to the launch.json file.</summary>
    [ObservableProperty]
    public partial string? LaunchJsonPath { get; set; }

    /// <summary>Whether the launch.json file exists on disk.</summary>
    [ObservableProperty]
    public partial bool LaunchJsonFileExists { get; set; }

    /// <summary>Whether an error occurred while reading the launch.json file.</summary>
    [ObservableProperty]
    public partial bool HasError { get; set; }

    /// <summary>Error message if JSON parsing failed.</summary>
    [ObservableProperty]
    public partial string? ErrorMessage { get; set; }

    /// <summary>Whether to show all properties on launch configurations.</summary>
    [ObservableProperty]
    public partial bool ShowAllSettings { get; set; } = false;

    /// <summary>Known launch.json property names. Shown as the primary set; unknown properties go in ExtraProperties.</summary>
    private static readonly FrozenSet<string> KnownProperties = FrozenSet.ToFrozenSet(
        new[]
        {
            "name", "type", "request",
            "server", "serverInstance", "port", "authentication",
            "environmentType", "environmentName",
            "startupObjectId", "startupObjectType",
            "breakOnError", "launchBrowser",
            "enableLongRunningSqlStatements", "enableSqlInformationDebugger",
        },
        StringComparer.OrdinalIgnoreCase);

    #endregion models

    #region command

    [RelayCommand]
    public static void OpenFile(string? path)
    {
        // A null or missing path is ignored without any message, so the command does nothing once
        // launch.json has been deleted.
        if (path is null || !File.Exists(path)) return;
        Shell.openResource(path);
    }

    #endregion command

    public LaunchSettingsViewModel(string? moduleDirectoryPath)
    {
        #region setup
        // With no module directory, the view model stays empty: no path, no watcher and no initial
        // read.
        if (moduleDirectoryPath is null)
            return;

        LaunchJsonPath = System.IO.Path.Combine(moduleDirectoryPath, ".vscode", "launch.json");
        // The watcher is enabled before the first Refresh, so a change made during the initial
        // read still schedules another refresh.
        SetupWatcher(LaunchJsonPath);

        #endregion setup
        Refresh();
    }

    private void SetupWatcher(string filePath)
    {
        if (filePath is null) return;
        var dir = System.IO.Path.GetDirectoryName(filePath);
        var fileName = System.IO.Path.GetFileName(filePath);
        // A watcher is created only if the .vscode directory exists at construction; otherwise
        // files that appear later are seen only through an explicit Refresh call.
        if (dir is null || !Directory.Exists(dir)) return;

        // The filter limits events to launch.json, and the Size, LastWrite and CreationTime
        // notifications cover edits, saves and re-creation.
        _watcher = new FileSystemWatcher(dir, fileName)
        {
            NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime,
            EnableRaisingEvents = true,
        };
        _watcher.Changed += OnFileChanged;
        _watcher.Created += OnFileChanged;
        // A deletion also refreshes, which sets LaunchJsonFileExists to false and leaves
        // Configurations empty.
        _watcher.Deleted += OnFileChanged;
    }

    private void OnFileChanged(object sender, FileSystemEventArgs e)
    {
        // Each event cancels the pending timer and starts a new one that fires once after 500 ms,
        // so a burst of events from a single save produces one Refresh, 500 ms after the last
        // event.
        _debounceTimer?.Dispose();
        _debounceTimer = new Timer(_ => _dispatcher.BeginInvoke(Refresh), null, 500, Timeout.Infinite);
    }

    public void Refresh()
    {
        // State is cleared first, so a failed or missing read never leaves entries from an earlier
        // read visible.
        Configurations.Clear();
        HasData = false;
        HasError = false;
        ErrorMessage = null;

        if (LaunchJsonPath is null) return;
        LaunchJsonFileExists = File.Exists(LaunchJsonPath);
        if (!LaunchJsonFileExists) return;

        try
        {
            // ReadLaunchJson builds its whole list before returning, so an exception part-way
            // through the parse adds no entries.
            foreach(var entry in ReadLaunchJson(LaunchJsonPath))
                Configurations.Add(entry);
        }
        catch (JsonException ex)
        {
            // JSON syntax errors are reported apart from other failures. Those include I/O errors
            // and an InvalidOperationException when the root or a configuration is not an object.
            HasError = true;
            ErrorMessage = "Invalid JSON — " + ex.Message;
        }
        catch (Exception ex)
        {
            HasError = true;
            ErrorMessage = "Error reading file — " + ex.Message;
        }

        // After an error the collection is empty, so HasData ends false; a file with an empty
        // configurations array also gives HasData false, with no error.
        HasData = this.Configurations.Count > 0;
    }

    #region launch.json parser

    private static List<LaunchConfigurationEntry> ReadLaunchJson(string path)
    {
        // FileShare.ReadWrite lets the file be read while another process still holds it open for
        // writing.
        using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        // Skipping comments and allowing trailing commas accepts the relaxed JSON that VS Code
        // allows in launch.json.
        using var doc = JsonDocument.Parse(stream, new JsonDocumentOptions
        {
            CommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        });

        var root = doc.RootElement;
        // A missing or non-array "configurations" property yields no entries rather than an error.
        if (!root.TryGetProperty("configurations", out var configs) || configs.ValueKind != JsonValueKind.Array)
            return [];

        var result = new List<LaunchConfigurationEntry>();
        foreach (var c in configs.EnumerateArray())
        {
            // Collects, in file order, the properties whose names are not in KnownProperties
            // (compared ignoring case); these become the entry's ExtraProperties, while the typed
            // getters below read the known names.
            var knownProps = c.EnumerateObject()
                              .Where(static p => !KnownProperties.Contains(p.Name))
                              .Select(static p => new LaunchConfigurationProperty(p.Name, FormatJsonValue(p.Value)))
                              .ToList();

            // Each typed getter returns null for an absent key or a different JSON kind; for
            // example, "port": "8080" written as a string produces no port row.
            var entry = new LaunchConfigurationEntry(
                TryGetString(c, "name"),
                TryGetString(c, "type"),
                TryGetString(c, "request"),
                TryGetString(c, "server"),
                TryGetString(c, "serverInstance"),
                TryGetInt(c, "port"),
                TryGetString(c, "authentication"),
                TryGetString(c, "environmentType"),
                TryGetString(c, "environmentName"),
                TryGetInt(c, "startupObjectId"),
                TryGetString(c, "startupObjectType"),
                TryGetString(c, "breakOnError"),
                TryGetBool(c, "launchBrowser"),
                TryGetBool(c, "enableLongRunningSqlStatements"),
                TryGetBool(c, "enableSqlInformationDebugger"),
                knownProps);

            result.Add(entry);
        }

        return result;
    }

    /// <summary>
    /// Turns any JSON value into display text: strings without quotes, numbers in their source form
    /// (1.50 stays "1.50"), null as "(not set)", and objects or arrays through
    /// AlSettingDefinitions.FormatJsonCompact.
    /// </summary>
    internal static string FormatJsonValue(JsonElement element) => element.ValueKind switch
    {
        JsonValueKind.String => element.GetString() ?? "",
        JsonValueKind.True => "true",
        JsonValueKind.False => "false",
        JsonValueKind.Number => element.GetRawText(),
        JsonValueKind.Null => "(not set)",
        JsonValueKind.Object or JsonValueKind.Array => AlSettingDefinitions.FormatJsonCompact(element, 4),
        _ => element.GetRawText(),
    };

    /// <summary>
    /// A JSON null and a non-string value both give null, the same result as an absent key.
    /// </summary>
    private static string? TryGetString(JsonElement element, string propertyName)
        => element.TryGetProperty(propertyName, out var val) && val.ValueKind == JsonValueKind.String
            ? val.GetString()
            : null;

    /// <summary>
    /// A number that does not fit an Int32, such as 1.5 or 3000000000, makes GetInt32 throw
    /// FormatException, which Refresh reports as an error reading the file.
    /// </summary>
    private static int? TryGetInt(JsonElement element, string propertyName)
        => element.TryGetProperty(propertyName, out var val) && val.ValueKind == JsonValueKind.Number
            ? val.GetInt32()
            : null;

    /// <summary>
    /// Only the JSON literals true and false count; the string "true" gives null.
    /// </summary>
    private static bool? TryGetBool(JsonElement element, string propertyName)
        => element.TryGetProperty(propertyName, out var val) && (val.ValueKind == JsonValueKind.True || val.ValueKind == JsonValueKind.False)
            ? val.GetBoolean()
            : null;

    #endregion launch.json parser

    #region lifecycle

    /// <summary>
    /// The timer is disposed first, so a pending debounce posts no further Refresh. Events are then
    /// disabled before the watcher is disposed, so no new change handler starts.
    /// </summary>
    public void Dispose()
    {
        _debounceTimer?.Dispose();
        if (_watcher is not null)
        {
            _watcher.EnableRaisingEvents = false;
            _watcher.Dispose();
        }
    }

    #endregion lifecycle
}
