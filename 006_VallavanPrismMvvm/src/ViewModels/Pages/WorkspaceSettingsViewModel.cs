/*
 * Loads the AL settings for the workspace settings page and keeps them current. Refresh reads the
 * user file and the workspace or code-workspace file on a worker thread. It then stores the groups
 * on the calling thread and rebuilds the filtered rows. Search changes only refilter the stored
 * groups. File watchers feed a debounce timer that reruns Refresh on the dispatcher, and a
 * generation counter discards overtaken results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages
{
    public sealed partial class WorkspaceSettingsViewModel : ViewModel, IDisposable
    {
        [ObservableProperty]
        public partial ReadOnlyObservableCollection<object> SettingRows { get; set; } =
            ObservableList.Of<object>([]);

        [ObservableProperty]
        public partial bool IsCodeWorkspace { get; set; }

        [ObservableProperty]
        public partial string? UserSettingsPath { get; set; }

        [ObservableProperty]
        public partial string? WorkspaceFilePath { get; set; }
        
        [ObservableProperty]
        public partial bool HasError { get; set; }

        [ObservableProperty]
        public partial string? ErrorMessage { get; set; }

        [ObservableProperty]
        public partial string? SearchQuery { get; set; }

        [ObservableProperty]
        public partial string? ResolvedPackageCachePath { get; set; }

        // Completes once the settings have been read (after Refresh). The workspace
        // browser's startup loader awaits it, so the settings read happens while the
        // workspace loads - not when the settings page is later opened.
        public Task InitialLoad { get; }

        /// <summary>
        /// Unfiltered groups from the latest refresh that was not overtaken; ApplyFilter derives
        /// SettingRows from them.
        /// </summary>
        private List<WorkspaceSettingGroup> _allGroups = [];
        /// <summary>
        /// Bumped at the start of each Refresh; a refresh that finds it changed after its read
        /// discards its results.
        /// </summary>
        private int _refreshGeneration;
        /// <summary>
        /// Captured in the constructor so pool-thread timer callbacks can marshal Refresh back to
        /// the creating thread.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        private FileSystemWatcher? _userWatcher;
        private FileSystemWatcher? _workspaceWatcher;
        private System.Threading.Timer? _debounceTimer;

        public WorkspaceSettingsViewModel(bool isCodeWorkspace, string? userSettingsPath, string? workspaceFilePath, string? resolvedPackageCachePath)
        {
            _dispatcher = Dispatcher.CurrentDispatcher;
            IsCodeWorkspace = isCodeWorkspace;
            UserSettingsPath = userSettingsPath;
            WorkspaceFilePath = workspaceFilePath;
            ResolvedPackageCachePath = resolvedPackageCachePath;
            InitialLoad = Refresh();

            SetupWatcher(userSettingsPath, ref _userWatcher);
            SetupWatcher(workspaceFilePath, ref _workspaceWatcher);
        }

        private void SetupWatcher(string? filePath, ref FileSystemWatcher? watcher)
        {
            // There is no watcher when the path is null or its directory is missing, so that file
            // is not refreshed on change.
            if (filePath == null) return;
            var dir = Path.GetDirectoryName(filePath);
            var name = Path.GetFileName(filePath);
            if (dir == null || !Directory.Exists(dir)) return;

            // Watching the parent directory filtered to one file name also catches that file being
            // created, deleted or renamed.
            watcher = new FileSystemWatcher(dir, name)
            {
                NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime,
                EnableRaisingEvents = true
            };

            watcher.Changed += OnFileChanged;
            watcher.Created += OnFileChanged;
            watcher.Deleted += OnFileChanged;
            watcher.Renamed += OnFileChanged;
        }

        private void OnFileChanged(object sender, FileSystemEventArgs e)
        {
            // Each event restarts a one-shot 500 ms timer; events at 0, 100 and 300 ms give a
            // single Refresh at about 800 ms.
            _debounceTimer?.Dispose();
            _debounceTimer = new System.Threading.Timer(_ =>
            {
                // Refresh sets bound properties, so it runs on the dispatcher rather than the
                // timer thread.
                _dispatcher.InvokeAsync(Refresh);
            }, null, 500, Timeout.Infinite);
        }

        public void Dispose()
        {
            _debounceTimer?.Dispose();
            if (_userWatcher != null)
            {
                _userWatcher.EnableRaisingEvents = false;
                _userWatcher.Dispose();
            }
            if (_workspaceWatcher != null)
            {
                _workspaceWatcher.EnableRaisingEvents = false;
                _workspaceWatcher.Dispose();
            }
        }

        [RelayCommand]
        public async Task Refresh()
        {
            var generation = ++_refreshGeneration;
            var userPath = UserSettingsPath;
            // The inputs are copied before the worker starts, so it reads the same paths as this
            // call.
            var workspacePath = WorkspaceFilePath;

            var isCodeWorkspace = IsCodeWorkspace;
            var (groups, userError) = await Task.Run(() =>
            {
                var user = userPath is not null ? AlSettingDefinitions.TryReadAllSettingsFromFile(userPath) : null;
                var workspace = workspacePath is null ? null : isCodeWorkspace
                    ? AlSettingDefinitions.TryReadAllSettingsFromCodeWorkspaceFile(workspacePath)
                    : AlSettingDefinitions.TryReadAllSettingsFromFile(workspacePath);
                // An error is reported only for a given user path that failed to read; an
                // unreadable workspace file just yields no workspace layer.
                var error = userPath is not null && user is null ? SettingsLayer.UserSettingsError(userPath) : null;
                return (WorkspaceSettingGroup.FromLayers(user, workspace), error);
            });
            // If refresh 1 finishes after refresh 2 started, it sees 2 here and returns, leaving
            // refresh 2's results.
            if (generation != _refreshGeneration) return;
            _allGroups = groups;
            HasError = userError != null;
            ErrorMessage = userError;
            ApplyFilter();
        }

        /// <summary>
        /// A null query is handled as empty by Rows, showing every set entry.
        /// </summary>
        private void ApplyFilter() => SettingRows = ObservableList.Of(WorkspaceSettingGroup.Rows(_allGroups, SearchQuery));

        partial void OnSearchQueryChanged(string? value) => ApplyFilter();
    }
}
