/*
 * Holds one notification's text, status and timing. ShownAt is set on first show, and the first
 * Close sets ClosedAt and IsClosed and raises Closed at most once. FractionCompleted derives the
 * elapsed share of CloseAfter from ShownAt. Tick announces both fractions so bound progress views
 * refresh.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Vallavan.Basis;
using System.Windows;
using System.Windows.Threading;

using static Vallavan.Basis.Tracers;

namespace Vallavan.Prism.Mvvm.ViewModels.Notification;

public sealed partial class NotificationViewModel : ViewModel
{
    private static readonly Trace<NotificationViewModel> trace = Tracers.trace<NotificationViewModel>();

    /// <summary>
    /// Interlocked.Increment gives each instance a distinct id starting at 1, even when instances
    /// are created on different threads.
    /// </summary>
    public int MessageId { get; } = Interlocked.Increment(ref instanceCount);

    private static int instanceCount = 0;

    public event EventHandler? Closed;

    [ObservableProperty()]
    public partial DateTimeOffset? ShownAt { get; private set; }

    [ObservableProperty()]
    public partial DateTimeOffset? ClosedAt { get; private set; }

    public DateTimeOffset CreatedAt { get; } = DateTimeOffset.Now;

    [ObservableProperty()]
    public partial bool IsClosed { get; private set; }

    [ObservableProperty()]
    public partial string Title { get; set; } = null!;

    [ObservableProperty()]
    public partial string Message { get; set; } = null!;

    [ObservableProperty()]
    public partial UIElement MessageUI { get; set; } = null!;

    [ObservableProperty()]
    public partial Vallavan.Prism.Mvvm.ViewModels.Notification.NotificationStatus? Status { get; set; } = null!;

    public TimeSpan? CloseAfter { get; init; }

    public bool ShowClosingProgress { get; init; }

    [ObservableProperty()]
    public partial bool MouseDownCloses { get; set; } = false;

    [ObservableProperty()]
    public partial bool FocusWindow { get; set; } = false;

    [ObservableProperty()]
    public partial object? Tag { get; set; }

    public float FractionCompleted
    {
        get
        {
            if (ShownAt != null && CloseAfter.HasValue)
            {
                var timeOpen = DateTimeOffset.Now - ShownAt.Value;
                // Example: shown 2.5 s ago with a CloseAfter of 10 s gives 0.25. The value is not
                // clamped, so it can pass 1.
                return (float)timeOpen.Ticks / (float)CloseAfter.Value.Ticks;
            }

            // The result is 0 before showing or without CloseAfter, so FractionRemaining is then
            // 1.
            return 0.0f;
        }
    }

    public float FractionRemaining => (float)(1.0 - FractionCompleted);

    partial void OnClosedAtChanged(DateTimeOffset? value)
    {
        // IsClosed mirrors ClosedAt and becomes true once a close time exists.
        IsClosed = value != null;
    }

    [RelayCommand()]
    public void Close()
    {
        // The guard makes repeated Close calls no-ops.
        if (ClosedAt is null)
        {
            ClosedAt = DateTimeOffset.Now;
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    public void SetShown()
    {
        var dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        dispatcher.Invoke(() =>
        {
            using var _ = trace.Info();

            // Only the first call sets the time, so showing again does not restart the progress.
            if (ShownAt is null)
            {
                ShownAt = DateTimeOffset.Now;
            }
        });
    }

    public void Tick()
    {
        // The fractions are computed rather than stored, so their changes must be raised by hand.
        OnPropertyChanged(nameof(FractionCompleted));
        OnPropertyChanged(nameof(FractionRemaining));
    }
}
