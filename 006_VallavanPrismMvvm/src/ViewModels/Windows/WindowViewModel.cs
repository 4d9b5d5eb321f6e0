/*
 * Base view model for windows, carrying the title, notifications, a close trigger and the taskbar
 * progress state. StartWork counts running jobs and keeps the taskbar indicator indeterminate
 * while any job still holds an undisposed handle.
 */
using System.Windows;
using System.Windows.Shell;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.Helpers;
using Vallavan.Prism.Mvvm.ViewModels.Notification;

namespace Vallavan.Prism.Mvvm.ViewModels.Windows;

public partial class WindowViewModel : ValidatingViewModel, INotifiableViewModel
{
    private static Trace<WindowViewModel> trace = Tracers.trace<WindowViewModel>();

    private readonly IEscapeClosesWindow escapeClosesWindow;

    public NotificationCollectionViewModel Notifications { get; } = new();

    public WindowViewModel(
        IEscapeClosesWindow escapeClosesWindow,
        string? windowTitle = null
    )
    {
        this.escapeClosesWindow = escapeClosesWindow;
        WindowTitle = windowTitle;
    }

    private int workCount;

    private string? windowTitle;

    public virtual string? WindowTitle
    {
        get => windowTitle;
        set => SetProperty(ref windowTitle, value);
    }

    [ObservableProperty]
    private bool closeTrigger;

    public bool EscapeClosesWindow => escapeClosesWindow.EscapeClosesWindow(this);

    private TaskbarItemProgressState taskBarProgressState;

    public TaskbarItemProgressState TaskBarProgressState
    {
        get => taskBarProgressState;
        set => SetProperty(ref taskBarProgressState, value);
    }

    /// <summary>
    /// The state is set through the application dispatcher, so calls from worker threads update it
    /// on the UI thread; when there is no current application, nothing changes.
    /// </summary>
    private void UpdateTaskBarProgressState() =>
        Application.Current?.Dispatcher?.Invoke(
            () =>
                TaskBarProgressState =
                    workCount == 0
                        ? TaskbarItemProgressState.None
                        : TaskbarItemProgressState.Indeterminate
        );

    /// <summary>
    /// Each call is balanced by disposing the handle it returns. With two jobs started and one
    /// disposed, the count is 1 and the indicator stays indeterminate until the second job ends.
    /// </summary>
    public IDisposable StartWork()
    {
        Interlocked.Increment(ref workCount);
        UpdateTaskBarProgressState();
        return new DisposableAction(() =>
        {
            Interlocked.Decrement(ref workCount);
            UpdateTaskBarProgressState();
        });
    }

    [RelayCommand]
    public void CloseWindow()
    {
        using var a = trace.Info();
        // Setting the flag to true when it is already true raises no change, so a second call has
        // no visible effect unless the flag has been reset.
        CloseTrigger = true;
    }

    /// <summary>
    /// True only when the AppContext switch is defined and set to true; a missing switch counts as
    /// false.
    /// </summary>
    public static bool HasDisableFluentThemeWindowBackdrop =>
        AppContext.TryGetSwitch(
            "Switch.System.Windows.Appearance.DisableFluentThemeWindowBackdrop",
            out var value
        ) && value;

    public bool ShowCaptionButtons => HasDisableFluentThemeWindowBackdrop;
}
