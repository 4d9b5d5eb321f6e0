using System.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels;

/// <summary>
/// Represents an instance which does not change anymore.
/// </summary>
public interface IUnchanging : INotifyPropertyChanged
{
	// Ignore all events related to property changes, because we are unchanging
	event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged { add { } remove { } }
}
