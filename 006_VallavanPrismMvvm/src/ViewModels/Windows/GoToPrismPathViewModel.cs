/*
 * Edits a path as text, seeded from the starting path's URI string. Each read of Result parses
 * that text into either a path or the exception the parse threw. A text change also signals Result
 * and recomputes IsChanged, which gates OK; OK awaits the callback with the parsed path and closes
 * only on true.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

using Microsoft.FSharp.Core;

using Vallavan.Prism.Mvvm.ViewModels.Windows;

using Vallavan.Syntax.PrismPath;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc />
public sealed partial class GoToPrismPathViewModel : WindowViewModel
{
    readonly PrismPath initialPath;
    readonly Func<PrismPath, Task<bool>> goToPrismPath;

    public GoToPrismPathViewModel(
        PrismPath initialPath,
        Func<PrismPath, Task<bool>> goToPrismPath,
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = "Go to path") : base(escapeClosesWindow, windowTitle)
    {
        this.initialPath  = initialPath;
        this.goToPrismPath    = goToPrismPath;
        // Assigning the field skips OnPathChanged, so IsChanged starts false.
        path              = initialPath.UriString;
    }

    /// <summary>
    /// Parses anew on every read and captures a failure as an error instead of throwing.
    /// </summary>
    public FSharpResult<PrismPath, Exception> Result
    {
        get
        {
            try
            {
                return FSharpResult<PrismPath, Exception>.NewOk(PrismPathModule.parseUriString(Path, true));
            }
            catch (Exception exception)
            {
                return FSharpResult<PrismPath, Exception>.NewError(exception);
            }
        }
    }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Result))]
    string path;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(OkCommand))]
    bool isChanged;

    [RelayCommand(CanExecute = nameof(IsChanged))]
    async Task Ok()
    {
        var result = Result;
        bool goTo;

        // Unparseable text never reaches the callback and keeps the window open.
        if (result.IsOk)
            goTo = await goToPrismPath(result.ResultValue);
        else
            goTo = false;

        if (goTo) CloseWindow();
    }

    partial void OnPathChanged(string value)
    {
        var result = Result;
        // Text that fails to parse, or parses to a value equal to the start, keeps OK disabled.
        IsChanged = result.IsOk && !result.ResultValue.Equals(initialPath);
    }
}
