/*
 * Exposes a replaceable Lazy: reading Value forces the current one, and replacing Evaluator also
 * raises a change for Value.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Async;

public sealed partial class UpdatableLazyViewModel : ViewModel, IComputationViewModel<object>
{
    public object Value => Evaluator?.Value;
    
    [ObservableProperty, NotifyPropertyChangedFor(nameof(Value))]
    Lazy<object> evaluator;
}
