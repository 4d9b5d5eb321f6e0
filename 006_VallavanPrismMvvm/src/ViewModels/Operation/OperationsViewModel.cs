/*
 * Tracks background operations for the UI in two observable lists, running and completed, exposed
 * read-only. Monitor adds an operation to the running list on the dispatcher thread and raises
 * OperationStarted. It then awaits the operation's completion and moves it to the front of the
 * completed list. Collection and item change handlers keep per-list totals of visible operations
 * in step, raising property changes for bindings. Disposal cancels running operations and waits
 * for the cancelled ones to finish.
 */
using Serilog;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Vallavan.Prism.Mvvm.ViewModels.Operation;

public sealed
class OperationsViewModel : ViewModel, IAsyncDisposable
{
    private readonly ILogger                        logger;
    private readonly ResourceTracker<OperationsViewModel> usage     = new();
    private readonly ReadOnlyObservableCollection<OperationViewModel> runningRO;
    private readonly ReadOnlyObservableCollection<OperationViewModel> completedRO;
    /// <summary>
    /// Writable backing lists; only this class mutates them, on the dispatcher thread, while views
    /// bind to the read-only wrappers.
    /// </summary>
    private readonly ObservableCollection<OperationViewModel> running = [];
    private readonly ObservableCollection<OperationViewModel> completed = [];
    /// <summary>
    /// Cached counts of items whose IsVisible is true, adjusted incrementally instead of recounted
    /// on every change.
    /// </summary>
    private          Int32 visibleRunningCount;
    private          Int32 visibleCompletedCount;

    public event OperationStarted? OperationStarted;

    public OperationsViewModel(ILogger logger)
    {
        this.logger = logger;

        runningRO  = new ReadOnlyObservableCollection<OperationViewModel>(running);
        completedRO = new ReadOnlyObservableCollection<OperationViewModel>(completed);

        // Both lists share one handler; the flag selects which visible count and which count
        // property to update.
        running.CollectionChanged += (_, e) => OnCollectionChanged(e, isRunning: true);
        completed.CollectionChanged += (_, e) => OnCollectionChanged(e, isRunning: false);
    }

    public ReadOnlyObservableCollection<OperationViewModel> Running         => runningRO;
    public Int32                          RunningCount                      => running.Count;
    public Int32                          VisibleRunningCount               => visibleRunningCount;

    public ReadOnlyObservableCollection<OperationViewModel> Completed       => completedRO;
    public Int32                          CompletedCount                    => completed.Count;
    public Int32                          VisibleCompletedCount             => visibleCompletedCount;

    /// <summary>
    /// Subscribes to IsVisible changes of added items and unsubscribes removed ones, so toggles are
    /// counted only while an item sits in a list.
    /// </summary>
    private void OnCollectionChanged(NotifyCollectionChangedEventArgs e, Boolean isRunning)
    {
        var visibleDelta = 0;

        if (e.OldItems != null)
        {
            foreach (OperationViewModel removed in e.OldItems)
            {
                removed.PropertyChanged -= OnOperationPropertyChanged;
                if (removed.IsVisible)
                    visibleDelta--;
            }
        }
        // For a Replace, both loops run: replacing one visible item with one hidden item yields a
        // delta of -1.
        if (e.NewItems != null)
        {
            foreach (OperationViewModel added in e.NewItems)
            {
                added.PropertyChanged += OnOperationPropertyChanged;
                if (added.IsVisible)
                    visibleDelta++;
            }
        }

        // A Reset such as Clear carries no item lists, so the visible count is recomputed from the
        // current contents rather than from the delta.
        if (e.Action == NotifyCollectionChangedAction.Reset)
        {
            if (isRunning)
            {
                var newVisibleCount = running.Count(x => x.IsVisible);
                SetVisibleRunningCount(newVisibleCount);
            }
            else
            {
                var newVisibleCount = completed.Count(x => x.IsVisible);
                SetVisibleCompletedCount(newVisibleCount);
            }
        }
        else if (visibleDelta != 0)
        {
            if (isRunning)
                SetVisibleRunningCount(visibleRunningCount + visibleDelta);
            else
                SetVisibleCompletedCount(visibleCompletedCount + visibleDelta);
        }

        // The plain count is raised on every change, whatever the action.
        if (isRunning)
            OnPropertyChanged(nameof(RunningCount));
        else
            OnPropertyChanged(nameof(CompletedCount));
    }

    private void OnOperationPropertyChanged(Object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(OperationViewModel.IsVisible))
            return;
        if (sender is not OperationViewModel operation)
            return;

        Boolean inRunning = running.Contains(operation);
        // The count moves by one per toggle: becoming visible adds 1 and becoming hidden subtracts
        // 1.
        Int32 delta = operation.IsVisible ? 1 : -1;

        // An operation found in neither list leaves both counts unchanged.
        if (inRunning)
            SetVisibleRunningCount(visibleRunningCount + delta);
        else if (completed.Contains(operation))
            SetVisibleCompletedCount(visibleCompletedCount + delta);
    }
  
	/// <summary>
	/// Raises the property change only when the value actually differs, so repeated equal updates
	/// stay silent.
	/// </summary>
	private void SetVisibleRunningCount(Int32 value)
    {
        if (visibleRunningCount == value) 
			return;

        visibleRunningCount = value;
        
		OnPropertyChanged(nameof(VisibleRunningCount));
    }

    private void SetVisibleCompletedCount(Int32 value)
    {
        if (visibleCompletedCount == value) 
			return;

        visibleCompletedCount = value;
        
		OnPropertyChanged(nameof(VisibleCompletedCount));
    }

    /// <summary>
    /// Lazy: TryCancel runs only when the sequence is enumerated, and only operations for which it
    /// returns true are yielded.
    /// </summary>
    private IEnumerable<OperationViewModel> CancelAllSequence() => running.Where(op => op.TryCancel());

    public Boolean ContainsTag (Object           tag)    => running.Contains<Object>(tag);
    public Boolean TagExists   (Predicate<Object> test)   => running.Any(x => test(x));

    /// <summary>
    /// Fire-and-forget; the returned task is discarded and exceptions from the operation are
    /// absorbed inside monitor.
    /// </summary>
    public void Monitor(OperationViewModel op) => _ = monitor(op);

    private async Task monitor(OperationViewModel op)
    {
        // Adding and raising the event happen together on the UI thread, so listeners see the
        // operation already in Running.
        await Application.Current.Dispatcher.InvokeAsync(() =>
        {
            // Add to running list
            running .Add(op);
            OperationStarted?.Invoke (this, new OperationStartedEventArgs(op.Completion, op.IsVisible));
        });
		
        // Failures and cancellations are swallowed here so the finally block always moves the
        // operation to Completed.
        try
        {
            // Wait until the operation completes (success, failure, or cancellation)
            await op.Completion;
        }
        catch
        {
            // Do nothing
        }
        finally
        {
            // Move to completed list (regardless of success or failure)
            // Insert at the beginning to show newest completed operations first
            await Application.Current.Dispatcher.InvokeAsync(() =>
            {
                running  .Remove(op);
                completed.Insert(0, op);
            });
        }
    }

    /// <summary>
    /// Enumeration happens inside the delegate passed to the tracker, so cancellation is requested
    /// at that point, and only the cancelled operations' completions are awaited together.
    /// </summary>
    public ValueTask DisposeAsync()
        => usage.DisposeAsyncFunc(async () => await Task.WhenAll(CancelAllSequence().Select(x => x.Completion)));
}
