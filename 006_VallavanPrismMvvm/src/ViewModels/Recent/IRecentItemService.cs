namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

using System.Threading.Tasks;

/// <summary>
/// Opens a recent item or downloads its symbols again.
/// </summary>
public interface IRecentItemService
{
    /// <summary>
    /// Open coresponding recents doc in the target app.
    /// </summary>
    /// <param name="redownload">
    /// If no, then simply open the folder.
    /// If yes, then start redownload operation to obtain the symbols.
    /// If <see langword="null"/>, show ask window.
    /// </param>
    Task OpenAsync(bool? redownload);

    /// <summary>
    /// Force redownload all symbols
    /// </summary>
    Task RedownloadFromVsCodeAsync();
}
