/*
 * Covariant view of a computed Value, with change notification for binding.
 */
namespace Vallavan.Prism.Mvvm.ViewModels.Async;

using System.ComponentModel;

public interface IComputationViewModel<out T> : INotifyPropertyChanged
{
    T Value { get; }
}
