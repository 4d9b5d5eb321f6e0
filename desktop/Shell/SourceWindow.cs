using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Control;
using Vallavan.Index.Symbol;
using Vallavan.Prism.Mvvm.ViewModels.Windows;
using Vallavan.Services.WorkspaceQuery;
using Vallavan.Syntax.PrismPath;

namespace Vallavan.Prism.Desktop;

/// <summary>One numbered line of a source window.</summary>
public sealed record SourceLine(int Number, string Text);

/// <summary>
/// The source of the declaration a Prism Path names in a loaded workspace (SourceQuery.lookUpSourceCode,
/// as get_source_code answers it), one row a line. Go to line opens the go-to-position window and selects
/// the line it names; Go to path opens the go-to-path window and shows the source of the path typed there.
/// </summary>
public sealed partial class SourceWindow : WindowViewModel
{
    readonly PrismPath path;
    readonly WorkspaceSymbolIndex symbols;
    readonly IDialogService dialogs;
    readonly IEscapeClosesWindow escapeClosesWindow;

    SourceWindow(PrismPath path, string source, WorkspaceSymbolIndex symbols, IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
        : base(escapeClosesWindow, path.UriString)
    {
        this.path = path;
        this.symbols = symbols;
        this.dialogs = dialogs;
        this.escapeClosesWindow = escapeClosesWindow;
        Lines = [.. source.Split('\n').Select((line, i) => new SourceLine(i + 1, line.TrimEnd('\r')))];
    }

    public SourceLine[] Lines { get; }

    /// <summary>The selected line's index in <see cref="Lines"/>; -1 while none is.</summary>
    [ObservableProperty]
    public partial int SelectedIndex { get; set; } = -1;

    /// <summary>
    /// Shows the source of the declaration at <paramref name="path"/>; false (after saying why) when the
    /// workspace has none there, so a go-to-path window stays open for another try.
    /// </summary>
    public static async Task<bool> ShowAsync(PrismPath path, WorkspaceSymbolIndex symbols, IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
    {
        if (await OpenAsync(path, symbols, dialogs, escapeClosesWindow) is not { } error) return true;
        dialogs.InformationDialog(path.UriString, error);
        return false;
    }

    /// <summary>
    /// Shows the source of the declaration at <paramref name="path"/>; the reason when the workspace
    /// has none there, null when shown.
    /// </summary>
    public static async Task<string?> OpenAsync(PrismPath path, WorkspaceSymbolIndex symbols, IDialogService dialogs, IEscapeClosesWindow escapeClosesWindow)
    {
        var found = await FSharpAsync.StartAsTask(SourceQuery.lookUpSourceCode(path, symbols, false), null, null);
        if (found.IsError) return found.ErrorValue;
        ShellWindow.Show(new SourceWindow(path, found.ResultValue.Source, symbols, dialogs, escapeClosesWindow));
        return null;
    }

    [RelayCommand]
    void GoToLine() => ShellWindow.ShowDialog(new GoToPositionViewModel(SelectedIndex + 1, line =>
    {
        if (line < 1 || line > Lines.Length) return false;
        SelectedIndex = line - 1;
        return true;
    }, escapeClosesWindow, "Go to line"));

    [RelayCommand]
    void GoToPath() => ShellWindow.Show(new GoToPrismPathViewModel(path, to => ShowAsync(to, symbols, dialogs, escapeClosesWindow), escapeClosesWindow));
}
