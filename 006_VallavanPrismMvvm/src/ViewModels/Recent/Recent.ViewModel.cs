/*
 * Wraps one recent workspace entry for a list view. It derives the entry's labels, icon, time
 * bucket, keyboard hint and detail rows from its source reference, folder configuration, opened
 * time and path. Whether the entry exists on disk is checked on a thread-pool thread when the item
 * is built and again on each UpdateBindings call; a flag stops those background checks from
 * overlapping. Every open command checks existence again first. If the entry is missing, it shows
 * an information dialog and then sends the same removal message as Remove through the application
 * messenger.
 */
using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;
using Vallavan.Prism.BcService;
using Vallavan.Prism.Mvvm.Messaging;
using Vallavan.Prism.Mvvm.Messaging.Messages;
using Vallavan.Time;
using Vallavan.Workspace;

namespace Vallavan.Prism.Mvvm.ViewModels.Recent
{
    public sealed record RecentItemPathParts(string Lead, string Key, string Trail)
    {
        /// <summary>
        /// Records compare by value, so any instance with three blank parts equals this shared one.
        /// </summary>
        public static readonly RecentItemPathParts Empty = new RecentItemPathParts("", "", "");
    }

    /// <summary>
    /// One label and value row produced by Details.
    /// </summary>
    public sealed record RecentItemDetail(string Name, string Value);

    public sealed partial class RecentItemViewModel : ObservableObject
    {
        private readonly IRecentItemService recentItemService;
        private readonly Vallavan.Prism.Mvvm.ViewModels.Windows.IDialogService dialogService;
        private readonly WorkspaceSourceRef sourceRef;
        private readonly AlFolderConfig alFolderconfig;
        private readonly DateTime time;
        private readonly FilePath path;
        private readonly int sortIndex;
        /// <summary>
        /// True only while RefreshExistsAsync awaits a disk probe, so a refresh requested meanwhile
        /// returns at once instead of starting a second probe.
        /// </summary>
        private bool checkingExists;
        /// <summary>
        /// Created on the first read of SelectInWindowsExplorerCommand and reused after that.
        /// </summary>
        private IRelayCommand selectInWindowsExplorerCommand;

        public RecentItemViewModel(
            IRecentItemService recentItemService,
            Vallavan.Prism.Mvvm.ViewModels.Windows.IDialogService dialogService,
            WorkspaceSourceRef sourceRef,
            AlFolderConfig alFolderconfig,
            DateTime time,
            FilePath path,
            int sortIndex,
            RecentItemPathParts pathParts,
            string contextPath)
        {
            // Starts true, so the item reads as present until the first background probe reports
            // otherwise.
            Exists = true;
            this.recentItemService = recentItemService;
            this.dialogService = dialogService;
            this.sourceRef = sourceRef;
            this.alFolderconfig = alFolderconfig;
            this.time = time;
            this.path = path;
            this.sortIndex = sortIndex;
            PathParts = pathParts;
            ContextPath = contextPath;
            // Runs after the fields are assigned, because GetIcon reads sourceRef and
            // alFolderconfig.
            RecentItemIcon = GetIcon();
            // Not awaited: the constructor returns before the probe ends, and Exists raises its
            // change notification later.
            _ = RefreshExistsAsync();
        }

        public string AbbreviatedPath
        {
            get
            {
                var analysis = PathAliasing.rewritePathWithCommonAliasing(Path, PathComparison.Platform.StringComparison);
                // When aliasing fails, the error text is shown in place of the path.
                return analysis.IsOk ? analysis.ResultValue.AliasedPath : analysis.ErrorValue;
            }
        }

        /// <summary>
        /// Null when the configuration has no application URL.
        /// </summary>
        public string ApplicationUrl => OptionModule.DefaultValue<string>(null, alFolderconfig.ApplicationUrl);
        public string Name => System.IO.Path.GetFileName(AbbreviatedPath);
        public RecentItemPathParts PathParts { get; }
        public string ContextPath { get; }
        /// <summary>
        /// Parsed again from Path on every read; HasError is true whenever this parse fails.
        /// </summary>
        public FSharpResult<WorkspaceSourceRef, FSharpOption<WorkspaceSourceType>> TrySourceRef =>
            WorkspaceSourceRef.FromFilePath(Path);
        public WorkspaceSourceType SourceType => sourceRef.Type;

        public bool HasError => TrySourceRef.IsError;

        /// <summary>
        /// A successful parse without a workspace file name throws. A failed parse whose error
        /// names Directory yields a directory-style name. Every other failed parse, including one
        /// with no type at all, is treated as a plain file name.
        /// </summary>
        public FileName GetFileName()
        {
            var result = WorkspaceSourceRef.FromFilePath(Path);
            if (result.IsOk)
            {
                var fileName = result.ResultValue.WorkspaceFileName;
                if (OptionModule.IsSome(fileName))
                    return fileName.Value;
                throw new InvalidOperationException("WorkspaceSourceRef.FileProvider is not supported as a recent item");
            }
            if (OptionModule.IsSome(result.ErrorValue) && result.ErrorValue.Value == WorkspaceSourceType.Directory)
                return FileName.FromDirectoryName(Path);
            return FileName.FromFileName(Path);
        }

        [ObservableProperty]
        public partial bool Exists { get; private set; }

        private Task<bool> ExistsOnDiskAsync()
        {
            var type = sourceRef.Type;
            // Directory and Service entries are probed as folders, all other types as files.
            bool isDirectory = type == WorkspaceSourceType.Directory || type == WorkspaceSourceType.Service;
            // Path is read here, on the calling thread, so the lambda captures a plain string
            // rather than the view model.
            string fullPath = Path;
            return Task.Run(() =>
                isDirectory ? System.IO.Directory.Exists(fullPath) : System.IO.File.Exists(fullPath));
        }

        private async Task RefreshExistsAsync()
        {
            // A refresh skipped here leaves Exists at its current value.
            if (checkingExists) return;
            checkingExists = true;
            try { Exists = await ExistsOnDiskAsync(); }
            finally { checkingExists = false; }
        }

        private async Task OpenOrRemoveAsync(Func<Task> open)
        {
            // Bypasses the checkingExists guard and always probes afresh, so the open decision
            // uses current disk state.
            Exists = await ExistsOnDiskAsync();
            if (Exists)
            {
                await open();
                return;
            }
            dialogService.InformationDialog(
                "Workspace no longer exists",
                $"{Name} has been moved or deleted, so it will be removed from your recent items.",
                Path);
            Remove();
        }

        [ObservableProperty]
        public partial RecentItemIcon RecentItemIcon { get; set; }

        public DateTime Time => time;

        public string HumanTimeLabel
        {
            get
            {
                var chars = DateTimeHelper.english(time).ToCharArray();
                // Capitalises only the first character of the relative-time text.
                chars[0] = char.ToUpper(chars[0]);
                return new string(chars);
            }
        }

        public string TimeSegment
        {
            get
            {
                // Both sides are calendar dates, so days is a whole number. An entry opened at
                // 23:59 yesterday gives 1, so "Yesterday"; 2 to 7 gives "Past week"; a future date
                // gives a negative number, so "Today".
                double days = (DateTime.Today - time.Date).TotalDays;

                if (days <= 0.0) return "Today";
                else if (days <= 1.0) return "Yesterday";
                else if (days <= 7.0) return "Past week";
                else if (days <= 30.0) return "Past month";
                else return "Older";
            }
        }

        public string KindLabel =>
            sourceRef.Type switch
            {
                WorkspaceSourceType.Directory => IsDownloaded ? "Service workspace" : "Folder",
                WorkspaceSourceType.CodeWorkspaceFile => "Code workspace file",
                WorkspaceSourceType.PackageFile => "Package file",
                WorkspaceSourceType.Service => "Service workspace",
                _ => "Workspace"
            };

        public ImmutableArray<RecentItemDetail> Details
        {
            get
            {
                // The "g" format is the current culture's short date plus short time.
                static string stamp(DateTime t) => t.ToString("g");
                var builder = ImmutableArray.CreateBuilder<RecentItemDetail>();
                builder.Add(new RecentItemDetail("Opened", stamp(time) + $" ({HumanTimeLabel.ToLowerInvariant()})"));

                // Built anew on each read, so every access to Details touches the file system; the
                // Modified and Created rows appear only while the path exists.
                System.IO.FileSystemInfo info =
                    sourceRef.Type switch
                    {
                        WorkspaceSourceType.Directory
                        or WorkspaceSourceType.Service => new System.IO.DirectoryInfo(Path),
                        _ => new System.IO.FileInfo(Path)
                    };

                if (info.Exists)
                {
                    builder.Add(new RecentItemDetail("Modified", stamp(info.LastWriteTime)));
                    builder.Add(new RecentItemDetail("Created", stamp(info.CreationTime)));
                }

                if (ApplicationUrl != null)
                    builder.Add(new RecentItemDetail("Application URL", ApplicationUrl));

                return builder.ToImmutable();
            }
        }

        public string InputGestureText =>
            sortIndex > 0 && sortIndex < 10 ? $"Ctrl+{sortIndex}" : null;

        /// <summary>
        /// PrismDownloaded requires a download method other than VS Code, so it and
        /// VsCodeDownloaded are never both true.
        /// </summary>
        public bool PrismDownloaded => OptionModule.IsSome(alFolderconfig.ServiceInfo) && !DownloadMethod.isVsCode(alFolderconfig.DownloadMethod);
        public bool VsCodeDownloaded => DownloadMethod.isVsCode(alFolderconfig.DownloadMethod);
        /// <summary>
        /// True only when service info exists and its URL path has text once slashes are trimmed.
        /// For example, "/BC/" trims to "BC" and gives true, while "/" trims to empty and gives
        /// false.
        /// </summary>
        public bool HasBcUrl =>
            OptionModule.DefaultValue(false,
                OptionModule.Map(
                    FSharpFunc<BcServiceInfo.ServiceInfo, bool>.FromConverter(x => x.ApplicationUrl.LocalPath.Trim('/').Length > 0),
                    alFolderconfig.ServiceInfo));

        [ObservableProperty]
        public partial bool IsOpen { get; set; }

        /// <summary>
        /// True when service info exists or the download method is VS Code.
        /// </summary>
        private bool IsDownloaded =>
            OptionModule.IsSome(alFolderconfig.ServiceInfo) || DownloadMethod.isVsCode(alFolderconfig.DownloadMethod);

        private RecentItemIcon GetIcon() =>
            sourceRef.Type switch
            {
                WorkspaceSourceType.Directory => IsDownloaded ? RecentItemIcon.Downloaded : RecentItemIcon.Directory,
                WorkspaceSourceType.CodeWorkspaceFile => RecentItemIcon.CodeWorkspaceFile,
                WorkspaceSourceType.PackageFile => RecentItemIcon.PackageFile,
                WorkspaceSourceType.Service => RecentItemIcon.Service,
                _ => RecentItemIcon.Directory
            };

        /// <summary>
        /// Recomputes the icon, re-raises notifications for the time label and source type,
        /// schedules a fresh existence probe, and asks bindings to re-query the open command.
        /// </summary>
        public void UpdateBindings()
        {
            RecentItemIcon = GetIcon();
            OnPropertyChanged("HumanTimeLabel");
            OnPropertyChanged("SourceType");
            _ = RefreshExistsAsync();
            OpenWorkspaceCommand.NotifyCanExecuteChanged();
        }

        [RelayCommand]
        public async Task OpenWorkspace()
        {
            // An already open workspace passes false; a closed one passes null, a third state
            // handed to the service unchanged.
            bool? redownload = IsOpen ? false : null;
            await OpenOrRemoveAsync(() => recentItemService.OpenAsync(redownload));
        }

        [RelayCommand]
        public async Task ReDownloadWorkspace()
        {
            // Always passes true, unlike OpenWorkspace.
            await OpenOrRemoveAsync(() => recentItemService.OpenAsync(true));
        }

        [RelayCommand]
        public async Task RedownloadFromVsCode()
        {
            // Same existence check as the other opens, with a different service call.
            await OpenOrRemoveAsync(recentItemService.RedownloadFromVsCodeAsync);
        }

        [RelayCommand]
        public void OpenBusinessCentral()
        {
            // Does nothing without a URL; the Uri constructor throws on a malformed string.
            if (ApplicationUrl != null)
                dialogService.Browse(new Uri(ApplicationUrl));
        }

        [RelayCommand]
        public async Task OpenWorkspaceNoDownload()
        {
            // Always passes false.
            await OpenOrRemoveAsync(() => recentItemService.OpenAsync(false));
        }

        /// <summary>
        /// Identifies the entry by source reference and opened time; the handler of the message
        /// removes it from the list.
        /// </summary>
        [RelayCommand]
        public void Remove() => PrismMessenger.Application.Send(new RemoveRecentItemMessage(sourceRef, time));

        [RelayCommand]
        public void RemoveAll()
        {
            // Sends the message only when the user confirms.
            if (dialogService.ConfirmDialog("Clear recent items", "Are you sure you wish to clear the list?"))
                PrismMessenger.Application.Send(new RemoveAllRecentItemsMessage());
        }

        /// <summary>
        /// Written by hand rather than generated; it is built once on first access.
        /// </summary>
        public IRelayCommand SelectInWindowsExplorerCommand =>
            selectInWindowsExplorerCommand ??= new RelayCommand(SelectInWindowsExplorer);
    }
}
