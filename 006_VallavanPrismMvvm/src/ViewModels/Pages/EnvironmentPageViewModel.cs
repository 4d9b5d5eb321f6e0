using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// The Environment page. A record of what Prism reads from — the user's VS Code
/// settings and the system around them — never a place to change those.
/// Settings arrive grouped.
/// </summary>
public sealed partial class EnvironmentPageViewModel : ViewModel, IDisposable
{
    /// <summary>
    /// Largest settings.json that will be brought into memory. Reading a file
    /// with no limit can take the whole process with it if the file is huge or
    /// has been replaced mid-read, so an oversized file is left alone instead.
    /// </summary>
    internal const long MaxSettingsFileBytes = 16L * 1024 * 1024;

    // One in-flight load at a time. RefreshVsCodeSettingsAsync is re-entered
    // from the file watcher, the Refresh button and page activation, and the
    // load is an await point — so a second call can start while the first is
    // still reading. Only the most recently started load is allowed to write
    // its result into the view. Without this, a slow load that finishes late
    // would overwrite a fresher one and trigger a needless layout pass
    // (NameColumnWidth is re-measured from the settings on every load).
    private int _loadGeneration;

    /// <summary>
    /// Bounds for the measured name column, in device-independent pixels.
    /// </summary>
    private const double MinNameColumnWidth = 220;
    private const double MaxNameColumnWidth = 460;
    private const double CodeCharWidth = 7.25;  // monospace ~12px JetBrains Mono
    private const double NameColumnMargin = 52; // 26px padding × 2

    // --- file watcher --------------------------------------------------------
    [ObservableProperty][NotifyPropertyChangedFor(nameof(IsVsCodeSettingsNotShown))] public partial string? VsCodeSettingsNotShownReason { get; set; }

    public bool IsVsCodeSettingsNotShown => VsCodeSettingsNotShownReason != null;

    sealed record SettingsLoad(bool FileExists, string? Error, string? NotShownReason, List<VsCodeSettingGroup> Groups);

    static FileSystemWatcher? s_watcher;
    static Timer? s_debounceTimer;
    static PageNavigationItemViewModel? s_navItem;
    static EnvironmentPageViewModel? s_activeInstance;

    // --- observable state ----------------------------------------------------
    public ObservableCollection<EnvironmentEntry> SystemEntries { get; }
        = new ObservableCollection<EnvironmentEntry>();

    // Settings as a flat row list: group headers alternating with entry rows.
    // ItemsSource binds this directly; the grid below lays out each row kind's
    // own columns, so a header row can't be forced to share column widths.
    [ObservableProperty] public partial ReadOnlyObservableCollection<object> VsCodeSettingRows { get; set; } = ObservableList.Of<object>();

    [ObservableProperty] public partial string VsCodeSettingsPath { get; set; }
    [ObservableProperty] public partial bool VsCodeSettingsFileExists { get; set; }
    [ObservableProperty] public partial string? VsCodeSettingsStatus { get; set; }
    [ObservableProperty] public partial bool VsCodeSettingsHasError { get; set; }
    [ObservableProperty] public partial bool IsLoadingVsCodeSettings { get; set; }
    [ObservableProperty] public partial double NameColumnWidth { get; set; } = MinNameColumnWidth;

    // Full unfiltered model, kept so the filter can rebuild VsCodeSettingRows without
    // re-reading the file. Written once per load, so toggling SearchQuery only
    // re-filters what is already here.
    private List<VsCodeSettingGroup> _allVsCodeGroups = [];

    [ObservableProperty] public partial string SearchQuery { get; set; } = "";
    partial void OnSearchQueryChanged(string value) => ApplyFilter();

    // --- shared cross-page navigation ----------------------------------------

    public static void StartMonitoring(PageNavigationItemViewModel navItem)
    {
        s_navItem = navItem;
        var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
        UpdateNavItemError(dispatcher);
        SetupWatcher(dispatcher);
    }

    static void UpdateNavItemError(System.Windows.Threading.Dispatcher dispatcher)
    {
        // Validation parses the whole file, so it runs off the UI thread. Only the HasError
        // assignment goes back through the dispatcher.
        Task.Run(IsSettingsFileValid).ContinueWith(valid =>
            dispatcher.BeginInvoke(() =>
            {
                if (s_navItem != null)
                    s_navItem.HasError = !valid.Result;
            }), TaskScheduler.Default);
    }

    static bool IsSettingsFileValid()
    {
        var path = PrismEnv.UserSettingsPath;
        if (path == null || !File.Exists(path))
            return false;
        try
        {
            // An oversized file is reported as valid so the navigation item shows no error. It is
            // only too large to read, and LoadSettings shows a not-shown reason for it instead.
            if (new FileInfo(path).Length > MaxSettingsFileBytes)
                return true; // Too large to read.
            using var _ = System.Text.Json.JsonDocument.Parse(File.ReadAllText(path), AlSettingDefinitions.JsonOptions);
            return true;
        }
        catch { return false; }
    }

    static void SetupWatcher(System.Windows.Threading.Dispatcher dispatcher)
    {
        var settingsPath = PrismEnv.UserSettingsPath;
        if (settingsPath == null)
            return;

        var dir = Path.GetDirectoryName(settingsPath);
        var fileName = Path.GetFileName(settingsPath);
        // When the directory does not exist, no watcher is created, and later creation of the file
        // is never noticed.
        if (dir == null || !Directory.Exists(dir))
            return;

        s_watcher = new FileSystemWatcher(dir, fileName)
        {
            NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.CreationTime | NotifyFilters.Size,
            EnableRaisingEvents = true,
        };

        void onChange(object sender, FileSystemEventArgs e)
        {
            // Debounce: each file event cancels the pending timer and starts a fresh 500 ms one,
            // so a burst of writes from a single save ends in one validation and one reload.
            s_debounceTimer?.Dispose();
            // The timer fires on a pool thread, so the work is marshalled back to the dispatcher
            // captured in StartMonitoring before any view state or s_navItem is touched.
            s_debounceTimer = new Timer(_ =>
                dispatcher.BeginInvoke(() =>
                {
                    UpdateNavItemError(dispatcher);
                    _ = s_activeInstance?.RefreshVsCodeSettingsAsync();
                }), null, 500, Timeout.Infinite);
        }

        s_watcher.Changed += onChange;
        s_watcher.Created += onChange;
        s_watcher.Deleted += onChange;
    }

    public EnvironmentPageViewModel()
        : this(PrismEnv.UserSettingsPath)
    {
    }

    public EnvironmentPageViewModel(string settingsPath)
    {
        VsCodeSettingsPath = settingsPath;
        PopulateSystemEntries();
        // Not awaited: the method reports its own failures into the view.
        _ = RefreshVsCodeSettingsAsync();
        // The most recently constructed page becomes the one the watcher refreshes. Dispose clears
        // the slot only if it still points here, so disposing an older page never detaches a newer
        // one.
        s_activeInstance = this;
    }

    public void Dispose()
    {
        if (ReferenceEquals(s_activeInstance, this))
            s_activeInstance = null;
    }

    [RelayCommand]
    public async Task RefreshVsCodeSettingsAsync()
    {
        var generation = ++_loadGeneration;
        IsLoadingVsCodeSettings = true;
        var path = VsCodeSettingsPath;
        // Set before the await so the view reflects whether the file exists while the load is
        // still running.
        VsCodeSettingsFileExists = File.Exists(path);
        var load = await Task.Run(() => LoadSettings(path));
        // A load that finishes after a newer one has started is dropped here, so only the latest
        // result reaches the view. IsLoadingVsCodeSettings is left to that newer load to clear.
        if (generation != _loadGeneration)
            return;
        _allVsCodeGroups = load.Groups;
        VsCodeSettingsFileExists = load.FileExists;
        VsCodeSettingsStatus = load.Error;
        VsCodeSettingsHasError = load.Error != null;
        VsCodeSettingsNotShownReason = load.NotShownReason;

        // DefaultIfEmpty keeps Max from throwing when there are no entries (missing, invalid or
        // oversized file), which gives the 220 minimum.
        var maxNameLength = _allVsCodeGroups.SelectMany(g => g.Entries).Select(e => e.Name.Length).DefaultIfEmpty(0).Max();
        // The width comes from the longest setting name across all groups, not just the filtered
        // rows, so typing a search never resizes the column. For example, 30 characters gives 30 ×
        // 7.25 + 52 = 269.5, and a name of 56 or more characters hits the 460 cap.
        NameColumnWidth = Math.Clamp(maxNameLength * CodeCharWidth + NameColumnMargin,
            MinNameColumnWidth, MaxNameColumnWidth);

        ApplyFilter();
        IsLoadingVsCodeSettings = false;
    }

    static SettingsLoad LoadSettings(string path)
    {
        if (path == null || !File.Exists(path))
            return new SettingsLoad(false, "File not found", null, []);

        try
        {
            var fileSize = new FileInfo(path).Length;
            if (fileSize > MaxSettingsFileBytes)
            {
                // Bytes to MiB. A 20,971,520-byte file shows as 20.0 MB.
                var mb = fileSize / 1048576.0;
                var notShown = $"This settings.json is {mb:N1} MB, more than Prism shows. Open it in Visual Studio Code to read it.";
                return new SettingsLoad(true, null, notShown, []);
            }

            var content = File.ReadAllText(path);
            using var doc = System.Text.Json.JsonDocument.Parse(content, AlSettingDefinitions.JsonOptions);
            var root = doc.RootElement;
            var values = AlSettingDefinitions.ExtractSettingValues(root);
            var unknown = AlSettingDefinitions.ExtractUnknownSettingValues(root);

            var groupsList = new List<VsCodeSettingGroup>();
            // Known groups keep the order of AlSettingGroups, and each lists every defined name,
            // set or not. ApplyFilter later drops the unset ones.
            foreach (var (groupName, names) in AlSettingDefinitions.AlSettingGroups)
            {
                var entries = names.Select(name => CreateEntry(root, name,
                    values.TryGetValue(name, out var v) ? v : null)).ToList();
                groupsList.Add(new VsCodeSettingGroup(groupName, entries));
            }

            // Settings outside the known definitions go into a trailing "Other" group, sorted by
            // key. The group is left out when there are none.
            if (unknown.Count > 0)
            {
                var otherEntries = unknown.OrderBy(kv => kv.Key)
                    .Select(kv => CreateEntry(root, kv.Key, kv.Value))
                    .ToList();
                groupsList.Add(new VsCodeSettingGroup("Other", otherEntries));
            }

            return new SettingsLoad(true, null, null, groupsList);
        }
        catch (System.Text.Json.JsonException ex)
        {
            return new SettingsLoad(true, $"Invalid JSON — {ex.Message}", null, []);
        }
        catch (Exception ex)
        {
            return new SettingsLoad(true, $"Error reading file — {ex.Message}", null, []);
        }
    }

    // A setting present in the file that yields a node tree carries that tree and
    // its compact JSON text; anything else becomes a plain entry.
    static VsCodeSettingEntry CreateEntry(System.Text.Json.JsonElement root, string name, string? value)
    {
        // The entry carries a node tree only when the key is present in the file and
        // SettingNode.FromJson returns a node for it.
        if (root.TryGetProperty(name, out var element) && SettingNode.FromJson(element, name) is { } node)
            return new VsCodeSettingEntry(name, value, node, AlSettingDefinitions.FormatJsonCompact(element));
        return new VsCodeSettingEntry(name, value);
    }

    [RelayCommand]
    public void CopyAll()
    {
        var sb = new StringBuilder();
        sb.AppendLine("=== Visual Studio Code User Settings ===");
        sb.AppendLine($"File: {VsCodeSettingsPath}");
        if (VsCodeSettingsHasError)
            sb.AppendLine($"Status: {VsCodeSettingsStatus}");
        // This copies the rows currently shown, so an active search query limits what goes to the
        // clipboard.
        foreach (var row in VsCodeSettingRows)
        {
            if (row is VsCodeSettingGroup header)
            {
                sb.AppendLine();
                sb.AppendLine($"  [{header.GroupName}]");
            }
            else if (row is VsCodeSettingEntry entry)
            {
                sb.AppendLine($"  {entry.Name}: {entry.Value ?? "(not set)"}");
            }
        }
        sb.AppendLine();
        sb.AppendLine("=== System ===");
        foreach (var entry in SystemEntries)
            sb.AppendLine($"{entry.Name}: {entry.Value ?? "(not available)"}");
        System.Windows.Clipboard.SetText(sb.ToString());
    }

    [RelayCommand]
    public static void OpenFile(string? path)
    {
        // A missing file is ignored without notice rather than handed to the shell.
        if (path is not null && File.Exists(path))
            Shell.openResource(path);
    }

    [RelayCommand]
    public static void RevealInFolder(string? path)
    {
        if (!string.IsNullOrEmpty(path))
            Shell.revealInFileExplorer(path);
    }

    // --- private helpers -----------------------------------------------------

    void ApplyFilter()
    {
        var query = SearchQuery;

        var rows = new List<object>();
        foreach (var group in _allVsCodeGroups)
        {
            // Only set entries, filtered by query. A matching entry buried inside a
            // nested object must still be reachable, so surviving entries get their
            // node tree expanded.
            var filteredEntries = group.Entries.Where(e => e.IsSet && Matches(e, query)).ToList();
            if (filteredEntries.Count == 0)
                continue;
            // Nodes are expanded only for a non-empty query. An empty query leaves each tree's
            // expansion as it was.
            if (!string.IsNullOrEmpty(query))
                foreach (var entry in filteredEntries)
                    entry.Node?.ExpandToMatch(query);
            rows.Add(group);
            rows.AddRange(filteredEntries);
        }

        // A new collection is assigned rather than the old one being mutated, so the view re-binds
        // once per filter pass.
        VsCodeSettingRows = ObservableList.Of<object>(rows);
    }

    /// <summary>
    /// An empty query matches everything. Otherwise the name or the value must contain the query,
    /// ignoring case.
    /// </summary>
    static bool Matches(VsCodeSettingEntry entry, string query)
        => string.IsNullOrEmpty(query)
           || entry.Name.Contains(query, StringComparison.OrdinalIgnoreCase)
           || (entry.Value is not null && entry.Value.Contains(query, StringComparison.OrdinalIgnoreCase));

    void PopulateSystemEntries()
    {
        SystemEntries.Add(new("OS", System.Environment.OSVersion.ToString()));
        SystemEntries.Add(new(".NET Runtime", System.Runtime.InteropServices.RuntimeInformation.FrameworkDescription));
        SystemEntries.Add(new("Machine Name", System.Environment.MachineName));
        SystemEntries.Add(new("User", $"{System.Environment.UserDomainName}\\{System.Environment.UserName}"));
        SystemEntries.Add(new("Processor Count", System.Environment.ProcessorCount.ToString()));
    }
}
