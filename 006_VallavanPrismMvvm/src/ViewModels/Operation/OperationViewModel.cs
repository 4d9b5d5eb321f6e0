using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using System;
using WeakReference = System.WeakReference;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Vallavan.Prism.Mvvm.ViewModels.Operation;

public partial class OperationViewModel : ViewModel, IDisposable
{
    const string descriptor = "Operation";

    readonly ILogger logger;

    readonly ResourceTracker<OperationViewModel> usage = new ResourceTracker<OperationViewModel>();

    /// <summary>
    /// Single completion source for the operation; every terminal path uses a Try* setter, so only
    /// the first of complete, cancel or fail wins and later calls return false.
    /// </summary>
    readonly TaskCompletionSource completion = new TaskCompletionSource();

    readonly CancellationTokenSource? cancellationTokenSource;

    /// <summary>
    /// Held weakly so the tag never keeps its value alive; Tag returns null once the target is
    /// collected.
    /// </summary>
    readonly WeakReference tag = new WeakReference(null);

    readonly IDisposable? suspendRegistration;
    readonly IDisposable? resumeRegistration;
    readonly IDisposable? cancelRegistration;

    /// <summary>
    /// Gets or sets a value determining whether to display operation progress
    /// to the user. This is for operations where Vallavan is responsible
    /// for its individual portion. For long-running operations that are orchestrating
    /// child operations, this would not be set. For instance, a tree-scan-operation
    /// would cover the time to get the file listing from Subversion, while the copy
    /// operation would be a child of that for the file transfers (if any).
    /// </summary>
    [ObservableProperty]
    bool isVisible = true;

    [ObservableProperty]
    string? title;

    [ObservableProperty]
    string? generalTitle;

    [ObservableProperty]
    string? detailTitle;

    [ObservableProperty]
    IRelayCommand? titleCommand;

    [ObservableProperty]
    string? titleCommandToolTip;

    [ObservableProperty]
    ProgressIndex progress = ProgressIndex.Zero;

    const int ProgressFlushIntervalMs = 100;
    DispatcherTimer? progressFlushTimer;
    ProgressInfo? pendingProgressInfo;
    string? pendingTitle;
    bool hasPendingTitle;

    /// <summary>
    /// Gets a progress handler that can be used by task functions.
    /// </summary>
    public IProgress<ProgressInfo> ProgressHandler {
        get {
            // Built on the dispatcher so that Progress<T> captures the UI synchronization context
            // and its callbacks run on the UI thread, which the unsynchronized pending fields
            // below rely on.
            return
                Application.Current.Dispatcher.Invoke(() => {
                    EnsureProgressFlushTimer();
                    return new Progress<ProgressInfo>(x => {
                        pendingProgressInfo = x;
                        var timer = progressFlushTimer;
                        // Leading-edge throttle: the first report after an idle period is shown at
                        // once, then the timer collects later reports and shows only the latest
                        // every 100 ms. With reports at 0, 30 and 60 ms, 0 shows immediately and
                        // 60 shows at the next tick.
                        if (timer is { IsEnabled: false }) {
                            FlushPendingProgress();
                            timer.Start();
                        }
                    });
                });
        }
    }

    /// <summary>
    /// Gets a progress handler that can be used by task functions to update only the Title.
    /// </summary>
    public IProgress<string> TitleProgressHandler {
        get {
            return
                Application.Current.Dispatcher.Invoke(() => {
                    EnsureProgressFlushTimer();
                    return new Progress<string>(x => {
                        pendingTitle = x;
                        // A separate flag is needed because a null title is a valid pending value
                        // and cannot mark "nothing pending".
                        hasPendingTitle = true;
                        var timer = progressFlushTimer;
                        if (timer is { IsEnabled: false }) {
                            FlushPendingProgress();
                            timer.Start();
                        }
                    });
                });
        }
    }

    [ObservableProperty]
    bool completeOnProgress = false;

    public SuspendResumeTokenSource? SuspendResumeTokenSource { get; }

    public bool SupportsSuspension => SuspendResumeTokenSource is not null;

    public bool IsActive => SuspendResumeTokenSource?.IsActive ?? false;

    public bool IsSuspended => SuspendResumeTokenSource?.IsSuspended ?? false;

    [RelayCommand(CanExecute = nameof(CanSuspend))]
    public void Suspend() => SuspendResumeTokenSource?.Suspend();

    public bool CanSuspend => IsActive;

    [RelayCommand(CanExecute = nameof(CanResume))]
    public void Resume() => SuspendResumeTokenSource?.Resume();

    public bool CanResume => IsSuspended;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCancelable))]
    [NotifyCanExecuteChangedFor(nameof(CancelCommand))]
    bool allowCancel = true;

    /// <summary>
    /// False once the completion task has ended by any path, after disposal, or when no token
    /// source was supplied.
    /// </summary>
    public bool IsCancelable => usage.IsUsing && AllowCancel && cancellationTokenSource is not null && !completion.Task.IsCompleted;

    bool TryCancelImpl(bool disposing)
    {
        if (cancellationTokenSource is null)
            return false;

        // During disposal, a tracker that is no longer in use means the operation already ended,
        // so nothing is canceled.
        if (disposing && !usage.IsUsing)
            return false;

        if (completion.Task.IsCanceled)
            return false;

        try {
            // Cancel runs the token callback registered in the constructor synchronously, which
            // sets the completion to canceled before the notifications below.
            cancellationTokenSource.Cancel();

            // During disposal the token callback is already unregistered and the dispatcher is
            // not touched, so the completion is set to canceled here.
            if (disposing) {
                completion.TrySetCanceled();
                return true;
            }

            Application.Current.Dispatcher.Invoke(() => {
                OnPropertyChanged(nameof(Completion));
                OnPropertyChanged(nameof(IsCancelable));
            });

            return true;
        } catch {
            return false;
        }
    }

    public bool TryCancel()
    {
        return TryCancelImpl(false);
    }

    [RelayCommand(CanExecute = nameof(CanCancel))]
    public void Cancel()
    {
        if (IsCancelable)
            TryCancel();
    }

    public bool CanCancel() => IsCancelable;
    
    [ObservableProperty]
    string cancelCommandToolTip = "Cancel operation";

    public OperationViewModel(ILogger logger, SuspendResumeTokenSource? suspendResumeTokenSource = null, CancellationTokenSource? cancellationTokenSource = null)
    {
        this.logger = logger;
        this.cancellationTokenSource = cancellationTokenSource;

        SuspendResumeTokenSource = suspendResumeTokenSource;

        // Suspend and resume events may arrive on any thread; ObserveOn moves the property
        // notifications onto the UI dispatcher.
        suspendRegistration = suspendResumeTokenSource?.Suspended
            .ObserveOn(new DispatcherSynchronizationContext(Application.Current.Dispatcher))
            .Subscribe(_ => {
                OnPropertyChanged(nameof(SuspendCommand));
                OnPropertyChanged(nameof(ResumeCommand));
                OnPropertyChanged(nameof(IsSuspended));
            });

        resumeRegistration = suspendResumeTokenSource?.Resumed
            .ObserveOn(new DispatcherSynchronizationContext(Application.Current.Dispatcher))
            .Subscribe(_ => {
                OnPropertyChanged(nameof(SuspendCommand));
                OnPropertyChanged(nameof(ResumeCommand));
                OnPropertyChanged(nameof(IsSuspended));
            });

        // This callback can run on whichever thread calls Cancel. The using blocks end both
        // suspend and resume subscriptions once cancellation has happened.
        cancelRegistration = cancellationTokenSource?.Token.Register(() => {
            using (suspendRegistration)
            using (resumeRegistration) {
                bool result = completion.TrySetCanceled();

                if (IsVisible) {
                    logger.Debug("{Descriptor:l} {Title} token canceled event (cts.TryCancel={Result})", descriptor, Title, result);
                }

                // The UI is only refreshed when this callback actually moved the task to canceled.
                // A prior complete or fail leaves the state unchanged.
                if (result) {
                    Application.Current.Dispatcher.Invoke(() => {
                        UpdateTaskProperties();
                        CancelCommand.NotifyCanExecuteChanged();
                    });
                }
            }
        });
    }

    partial void OnGeneralTitleChanged(string? value)
    {
        // The general title is used only as the initial title and never overwrites one already
        // set.
        Title ??= value;
    }

    partial void OnProgressChanged(ProgressIndex value)
    {
        // Progress reaching completion ends the operation only when CompleteOnProgress is set.
        // Otherwise it just updates the display.
        if (value.HasCompleted && CompleteOnProgress)
            FinalizeCompletion();
    }

    partial void OnCompleteOnProgressChanged(bool value)
    {
        // Covers the reverse order, where progress was already complete before the flag was turned
        // on.
        if (value && Progress.HasCompleted)
            FinalizeCompletion();
    }

    /// <summary>
    /// Gets the task associated with this operation.
    /// </summary>
    public Task Completion => completion.Task;

    public string CompletedTitle => IsTaskCompleted
        ? GeneralTitle ?? Title ?? DetailTitle ?? "Untitled"
        : "(Task not completed)";

    void EnsureProgressFlushTimer()
    {
        if (progressFlushTimer is not null)
            return;
        // Background priority keeps flush ticks below input and rendering work.
        progressFlushTimer = new DispatcherTimer(DispatcherPriority.Background) {
            Interval = TimeSpan.FromMilliseconds(ProgressFlushIntervalMs)
        };
        progressFlushTimer.Tick += (_, _) => FlushPendingProgress();
    }

    void FlushPendingProgress()
    {
        var info = pendingProgressInfo;
        if (info is not null) {
            pendingProgressInfo = null;
            Title = info.Title;
            Progress = info.Progress;
        }
        // Applied after the ProgressInfo title, so a title-only report wins when both are pending.
        if (hasPendingTitle) {
            hasPendingTitle = false;
            Title = pendingTitle;
            pendingTitle = null;
        }
        // The timer stops once nothing is pending, which re-arms the immediate flush for the next
        // report.
        if (pendingProgressInfo is null && !hasPendingTitle)
            progressFlushTimer?.Stop();
    }

    bool FinalizeCompletion()
    {
        // Registrations are disposed only if this call made the transition, so a second completion
        // attempt does not touch them.
        bool result = completion.TrySetResult();

        if (IsVisible)
            logger.Debug("{Descriptor:l} {Title} completed (cts.TrySetResult={Result})", descriptor, Title, result);

        if (result) {
            OnPropertyChanged(nameof(Completion));
            CancelCommand.NotifyCanExecuteChanged();
            cancelRegistration?.Dispose();
            suspendRegistration?.Dispose();
            resumeRegistration?.Dispose();
            UpdateTaskProperties();
        }

        return result;
    }

    public bool TryComplete()
    {
        if (!usage.IsUsing)
            return false;

        // If a task was just completed, don't expect anything to have happened.
        if (completion.Task.IsCompleted)
            return false;

        // Both property changes and FinalizeCompletion raise bindings and command notifications,
        // so they must run on the UI thread. Setting CompleteOnProgress first lets
        // OnProgressChanged also finalize, and the second TrySetResult just returns false.
        Application.Current.Dispatcher.Invoke(() => {
            CompleteOnProgress = true;
            Progress = Progress.Completed;

            FinalizeCompletion();
        });

        // Returns true even if another path finished the task while this was queued on the
        // dispatcher.
        return true;
    }

    public void Complete()
    {
        // Guard comes first so that Complete, unlike TryComplete, does not silently ignore a
        // disposed instance.
        usage.Guard(descriptor);
        TryComplete();
    }

    public bool TryFail(Exception ex)
    {
        if (!usage.IsUsing)
            return false;

        {
            // Unlike TryComplete, this does not go through the dispatcher, so callers are expected
            // to be on the UI thread for the notifications below.
            bool result = completion.TrySetException(ex);

            if (IsVisible)
                logger.Error(ex, "{Descriptor:l} {Title} failed (cts.TrySetException={Result})", descriptor, Title, result);

            if (result) {
                UpdateTaskProperties();
                CancelCommand.NotifyCanExecuteChanged();
                cancelRegistration?.Dispose();
                suspendRegistration?.Dispose();
                resumeRegistration?.Dispose();
            }

            return result;
        }
    }

    /// <summary>
    /// Gets a value indicating whether the task has been
    /// completed.
    /// </summary>
    public bool IsTaskCompleted => completion.Task.IsCompleted;

    /// <summary>
    /// Gets a value indicating whether the task was
    /// canceled.
    /// </summary>
    public bool IsTaskCanceled => completion.Task.IsCanceled;

    /// <summary>
    /// Gets a value indicating whether the task failed.
    /// </summary>
    public bool IsTaskFaulted => completion.Task.IsFaulted;

    /// <summary>
    /// Gets a value indicating whether the task was
    /// successfully completed and without cancellation
    /// or fault.
    /// </summary>
    public bool IsTaskCompletedSuccessfully => completion.Task.IsCompletedSuccessfully;

    /// <summary>
    /// Gets the exception the task failed on or null if the
    /// task did not fail.
    /// </summary>
    public Exception? TaskException => completion.Task.Exception;

    void UpdateTaskProperties()
    {
        OnPropertyChanged(nameof(Completion));
        OnPropertyChanged(nameof(IsTaskCompleted));
        OnPropertyChanged(nameof(IsTaskCompletedSuccessfully));
        OnPropertyChanged(nameof(IsTaskCanceled));
        OnPropertyChanged(nameof(IsTaskFaulted));
        OnPropertyChanged(nameof(TaskException));
        OnPropertyChanged(nameof(CompletedTitle));
        OnPropertyChanged(nameof(IsCancelable));
    }

    /// <summary>
    /// Update the OperationViewModel based on the Task provided, indicating progress and errors.
    /// </summary>
    /// <param name="task"></param>
    /// <returns></returns>
    async Task MonitorAsync(Task task)
    {
        try {
            if (IsVisible) {
                logger.Debug("{Descriptor:l} {Title} started monitoring new task", descriptor, Title);
            }

            // A task that throws, including one that is canceled, goes to the catch block; only a
            // normal finish reaches TryComplete.
            await task;

            TryComplete();

            await Application.Current.Dispatcher.InvokeAsync(UpdateTaskProperties);
        }
        catch (Exception ex) {
            // Cancellation is routed to TryCancel, so it becomes a canceled completion and not a
            // fault. This only takes effect when a token source was supplied.
            if (Ex.isCancel(ex)) {
                await Application.Current.Dispatcher.InvokeAsync(TryCancel);
            }
            else {
                TryFail(ex);
            }

            await Application.Current.Dispatcher.InvokeAsync(UpdateTaskProperties);
        }
    }

    public void Monitor(Task task)
    {
        // Fire-and-forget: MonitorAsync handles its own exceptions, so the returned task is
        // discarded.
        _ = MonitorAsync(task);
    }

    public void Dispose()
    {
        // The body runs only on the first disposal through the tracker; after that IsUsing is
        // false and the Try* methods return false.
        usage.DisposeSyncAction(() => {

            // Calls that tick or update bindings
            if (IsVisible) {
                logger.Debug("{Descriptor:l} {Title} disposing", descriptor, Title);
            }

            suspendRegistration?.Dispose();
            resumeRegistration?.Dispose();
            cancelRegistration?.Dispose();

            // The timer is stopped so that no further ticks raise bindings after disposal.
            if (progressFlushTimer is { } flushTimer) {
                flushTimer.Stop();
                progressFlushTimer = null;
            }

            // The pending task is canceled, so anyone awaiting Completion is released. Note that
            // TryCancelImpl does not invoke the dispatcher when disposing.
            TryCancelImpl(disposing: true);

            // NOTE: We don't want to update bindings as part of this as the application
            //       generally is in an exit state. During exit state Application.Current is still valid
            //       but accessing Dispatcher while you are exiting causes a hang in the window
            //       manager code.
        });
    }

    /// <summary>
    /// Gets or sets an arbitrary value tag to be used to
    /// store custom user information with the progress object.
    /// This is commonly used to track file name.
    /// </summary>
    public object? Tag {
        set {
            // Setting the tag after disposal throws; reading it does not.
            usage.Guard(descriptor);
            tag.Target = value;
        }
        get {
            if (!tag.IsAlive)
                return null;

            return tag.Target;
        }
    }
}
