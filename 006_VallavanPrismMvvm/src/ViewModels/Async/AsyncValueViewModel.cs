/*
 * Exposes a lazily started asynchronous result to bindings. The first read of Value starts the
 * computation and returns null. The outcome is recorded in a TaskCompletionSource on the UI
 * dispatcher, and change notifications then make bindings read Value, Error or the state flags
 * again. The lock makes sure only one read starts the work.
 */
using System.Threading;
using System.Windows;
using Vallavan.Basis;

namespace Vallavan.Prism.Mvvm.ViewModels.Async;

public class AsyncValueViewModel<T> : ViewModel, IComputationViewModel<T>
  where T : class
{
  private readonly Func<Task<T>> computation;
  private readonly Lock gate = new ();

  private readonly TaskCompletionSource<T> completion
    = new ();

  private bool invoked;

  public AsyncValueViewModel(Func<Task<T>> computation)
    => this.computation = computation;

  public string? Error => this.completion.Task.Exception?.Message;
  public bool HasError => this.completion.Task.Exception is not null;

  public bool HasValue => this.completion.Task.IsCompletedSuccessfully;
  public bool IsCanceled => this.completion.Task.IsCanceled;

  public bool IsWorking
    => this.invoked && !this.completion.Task.IsCompleted;

  private async Task Compute() {
    try {
      var result = await this.computation();
      
      // The completion and notifications run on the dispatcher, so bound properties change on the
      // UI thread.
      Application.Current.Dispatcher.Invoke((Action)(() => {
        this.completion.SetResult(result);
        this.OnPropertyChanged(nameof(this.Value));
        this.OnPropertyChanged(nameof(this.HasValue));
        this.OnPropertyChanged(nameof(this.IsWorking));
      }));
    }
    catch (Exception e) when (Ex.isCancel(e)) {
      Application.Current.Dispatcher.Invoke(() => {
        this.completion.SetCanceled();
        this.OnPropertyChanged(nameof(this.HasValue));
        this.OnPropertyChanged(nameof(this.IsCanceled));
        this.OnPropertyChanged(nameof(this.IsWorking));
      });
    }
    catch (Exception e) {
      Application.Current.Dispatcher.Invoke(() => {
        this.completion.SetException(e);
        this.OnPropertyChanged(nameof(this.Error));
        this.OnPropertyChanged(nameof(this.HasError));
        this.OnPropertyChanged(nameof(this.IsWorking));
      });
    }
  }

  /// <summary>
  /// Returns null until the task completes successfully, and also after a failure or cancellation.
  /// </summary>
  public T? Value {
    get {
      using var scope = this.gate.EnterScope();

      if (this.invoked) {
        if (this.completion.Task.IsCompletedSuccessfully)
          return this.completion.Task.Result;
      }
      else {
        this.invoked = true;
        // The task is not awaited; Compute catches its own exceptions and reports them through the
        // completion source.
        this.Compute();
      }

      return null;
    }
  }
}

/// <summary>
/// Non-generic shorthand for computations that return object.
/// </summary>
public sealed class AsyncValueViewModel(Func<Task<object>> computation)
  : AsyncValueViewModel<object>(computation);
