/*
 * Keeps the list of notifications and one Current notification for the view. Notify adds each item
 * on the UI dispatcher, makes it Current if none is set, and subscribes to its Closed event so a
 * closed item is removed and Current moves to the last item left. Each time Current becomes
 * non-null it is marked shown and, if it has CloseAfter, a background loop refreshes its progress
 * until the delay ends or the item closes, then closes it. CloseWithTag closes every item whose
 * Tag is the same reference.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Basis;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;

using static Vallavan.Basis.Tracers;

namespace Vallavan.Prism.Mvvm.ViewModels.Notification;

public sealed partial class NotificationCollectionViewModel : ViewModel
{
    private static readonly Trace<NotificationCollectionViewModel> trace = Tracers.trace<NotificationCollectionViewModel>();
    private readonly ObservableCollection<NotificationViewModel> items = new();

    /// <summary>
    /// Falls back to the calling thread's dispatcher when no WPF Application exists.
    /// </summary>
    private static Dispatcher GetDispatcher() => Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;

    public NotificationCollectionViewModel()
    {
        Items = new(items);
    }

    public ReadOnlyObservableCollection<NotificationViewModel> Items { get; }

    [ObservableProperty()]
    public partial NotificationViewModel Current { get; set; } = null!;

    [ObservableProperty()]
    public partial bool HasCurrent { get; set; }

    private static void Show(NotificationViewModel notification)
    {
        notification.SetShown();
        if (notification.CloseAfter is { } closeAfter)
        {
            var dispatcher = GetDispatcher();
            
            static async Task autoClose(NotificationViewModel notification, TimeSpan closeAfter, Dispatcher dispatcher)
            {
                using var span = trace.Info(nameof(autoClose));
                span?.SetTag("message.closes.after", closeAfter);

                // The interval is 1/60 s, about 16.7 ms, so progress refreshes about 60 times a
                // second.
                var sleepTime = TimeSpan.FromSeconds(1.0 / 60.0);

                using var timer = new PeriodicTimer(sleepTime);
                using var cts = new CancellationTokenSource();
                try
                {
                    // When the delay elapses, the pending wait throws OperationCanceledException,
                    // which ends the loop; the finally block still closes the notification.
                    cts.CancelAfter(closeAfter);

                    while (await timer.WaitForNextTickAsync(cts.Token))
                    {
                        await dispatcher.InvokeAsync(() =>
                        {
                            if (notification.ShowClosingProgress)
                            {
                                notification.Tick();
                            }

                            // A notification closed elsewhere cancels the token, so the loop stops
                            // at the next tick instead of running the full delay.
                            if (notification.IsClosed && !cts.IsCancellationRequested)
                            {
                                cts.Cancel();
                            }
                        });
                    }
                }
                finally
                {
                    // This is a no-op if the notification is already closed, because Close only
                    // acts while ClosedAt is null.
                    await dispatcher.InvokeAsync(notification.Close);
                }
            }

            // The task is not awaited, so Show returns at once while the countdown runs.
            _ = autoClose(notification, closeAfter, dispatcher);
        }
    }

    public void CloseWithTag(object tag)
    {
        using var _ = trace.Info();
        _?.SetTag("tag", tag);

        GetDispatcher().Invoke(() =>
        {
            // The copy is needed because Close raises Closed, and its handler removes the item
            // from items during this loop.
            foreach (var item in items.ToArray())
            {
                // Tag is typed object, so == compares references; two separately boxed equal
                // values do not match.
                if (item.Tag == tag)
                {
                    item.Close();
                }
            }
        });
    }

    public NotificationViewModel Notify(NotificationViewModel notification)
    {
        using var _ = trace.Info();
        _?.SetTag("message.id", notification.MessageId);
        _?.SetTag("message.title", notification.Title);
        _?.SetTag("message.message", notification.Message);
        
        GetDispatcher().Invoke(() =>
        {
            items.Add(notification);
            // Later notifications wait in the list while another one is current.
            Current ??= notification;

            notification.Closed += NotificationClosedHandler;

            void NotificationClosedHandler(object? sender, EventArgs e)
            {
                // The handler unsubscribes itself, so it runs once per notification.
                notification.Closed -= NotificationClosedHandler;
                using var span = trace.Info($"NotificationClosedHandler");
                items.Remove(notification);
                if (Current == notification)
                {
                    // Example: with items A, B, C and Current A, closing A makes C current, the
                    // most recently added. An empty list gives null, which sets HasCurrent to
                    // false.
                    Current = items.Count == 0 ? null! : items[items.Count - 1];
                }
            }
        });

        return notification;
    }

    partial void OnCurrentChanged(NotificationViewModel value)
    {
        using var _ = trace.Info();
        HasCurrent = value is not null;

        if (value is not null)
        {
            _?.SetTag("message.id", value.MessageId);
            _?.SetTag("message.message", value.Message);
            _?.SetTag("message.title", value.Title);
            Show(value);
        }
    }
}
