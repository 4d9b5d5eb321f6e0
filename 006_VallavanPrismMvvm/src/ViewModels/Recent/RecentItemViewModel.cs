using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.ViewModels.Recent
{
    public sealed partial class RecentItemViewModel
    {
        /// <summary>
        /// The recent workspace's full path (a folder, or a workspace or package file).
        /// </summary>
        public string Path => path.Name;

        /// <summary>
        /// Shows the workspace's folder or file in the system's file manager.
        /// </summary>
        void SelectInWindowsExplorer() => Shell.revealInFileExplorer(Path);
    }
}
