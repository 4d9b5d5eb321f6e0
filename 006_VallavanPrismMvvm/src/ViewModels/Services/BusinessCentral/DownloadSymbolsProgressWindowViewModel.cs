/*
 * Holds the state of a window that shows download progress, where a reporter taken from
 * ProgressHandler copies each DownloadProgress into the bound count, total and file name.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows;
using static Vallavan.Prism.BcService.BcServiceClient;

namespace Vallavan.Prism.Mvvm.ViewModels.Services.BusinessCentral
{
    public sealed partial class DownloadSymbolsProgressWindowViewModel(
        Vallavan.Prism.Mvvm.ViewModels.Windows.IEscapeClosesWindow escapeClosesWindow,
        string windowTitle = "Open from BC") : Vallavan.Prism.Mvvm.ViewModels.Windows.WindowViewModel(escapeClosesWindow, windowTitle)
    {
        [ObservableProperty, NotifyPropertyChangedFor(nameof(Progress))]
        public partial int ProgressMax { get; set; } = 0;

        [ObservableProperty, NotifyPropertyChangedFor(nameof(Progress))]
        public partial int ProgressValue { get; set; } = 0;

        /// <summary>
        /// Recomputed whenever either count changes; for example, Count 3 with TotalCount 10 gives
        /// "(3 of 10)".
        /// </summary>
        public string Progress => $"({ProgressValue} of {ProgressMax})";

        [ObservableProperty]
        public partial string FileName { get; set; } = "";

        /// <summary>
        /// A total of zero or less, as before the first report, means no known total.
        /// </summary>
        public bool IsIndeterminate => ProgressMax <= 0;

        public IProgress<DownloadProgress> ProgressHandler
        {
            get
            {
                // Progress<T> captures the current synchronization context when built, so building
                // it on the dispatcher thread makes each report run there; each get returns a new
                // reporter.
                return Application.Current.Dispatcher.Invoke(() =>
                {
                    return new Progress<DownloadProgress>(progress =>
                    {
                        ProgressMax = progress.TotalCount;
                        ProgressValue = progress.Count;
                        FileName = progress.FileName;
                        // Needed because IsIndeterminate has no change notification of its own.
                        OnPropertyChanged(nameof(IsIndeterminate));
                    });
                });
            }
        }
    }
}
