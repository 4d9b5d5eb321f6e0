/*
 * Lets the user choose a position, starting from the one given, and enables OK only once the value
 * differs from that start. OK hands the position to a callback and closes the window only when the
 * callback returns true, so a rejected position leaves the window open.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

using Vallavan.Prism.Mvvm.ViewModels.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

/// <inheritdoc />
public sealed partial class GoToPositionViewModel : WindowViewModel
{
    readonly int initialPosition;
    readonly Func<int, bool>   goToPosition;

    public GoToPositionViewModel(
        int initialPosition,
        Func<int, bool> goToPosition,
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = "Go to position") : base(escapeClosesWindow, windowTitle)
    {
        this.initialPosition = initialPosition;
        this.goToPosition    = goToPosition;
        // Assigning the backing field skips OnPositionChanged, so IsChanged starts false.
        position             = initialPosition;
    }

    [ObservableProperty]
    int position;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(OkCommand))]
    bool isChanged;

    [RelayCommand(CanExecute = nameof(IsChanged))]
    void Ok()
    {
        if (goToPosition(Position)) CloseWindow();
    }

    /// <summary>
    /// Moving back to the start disables OK again, e.g. 5 → 7 → 5.
    /// </summary>
    partial void OnPositionChanged(int value)
    {
        IsChanged = value != initialPosition;
    }
}
