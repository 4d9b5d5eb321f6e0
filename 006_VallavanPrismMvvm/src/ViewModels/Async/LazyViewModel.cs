/*
 * Runs a generator on first read of Value and caches the result, including null.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Async;

public sealed class LazyViewModel : ViewModel, IComputationViewModel<object?>
{
  private Lazy<object?>? _eval;
  private object? _value;
  private bool _evaluated;

  public LazyViewModel(Func<object?> generator)
    => this._eval = new Lazy<object?>(generator);

  public object? Value {
    get {
      if (!this._evaluated) {
        this._value = (this._eval ?? throw new InvalidOperationException()).Value;
        // Drops the Lazy so the generator and its captured state can be collected; the flag alone
        // then guards the cached value.
        this._eval = null;
        this._evaluated = true;
      }

      return this._value;
    }
  }
}
