/*
 * Implements INotifyDataErrorInfo by delegating all of it to a proxy whose source is this
 * instance, so ErrorsChanged is raised with the view model as the sender. Subclasses record or
 * validate errors through DataErrorInfo.
 */
using System.Collections;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Mvvm.ViewModels;

/// <summary>
/// A view-model which implements <see cref="INotifyDataErrorInfo"/> and provides a useful <see cref="NotifyDataErrorInfoProxy"/> instance.
/// </summary>
public class ValidatingViewModel : ViewModel, INotifyDataErrorInfo
{
	private readonly NotifyDataErrorInfoProxy proxy;

	public ValidatingViewModel()
	{
		proxy = new(this);
	}

	public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
	{
		add => proxy.ErrorsChanged += value;
		remove => proxy.ErrorsChanged -= value;
	}

	public bool HasErrors => proxy.HasErrors;

	/// <summary>
	/// A null name is mapped to the empty string because the proxy's dictionary cannot look up a
	/// null key.
	/// </summary>
	public IEnumerable GetErrors(string propertyName) => proxy.GetErrors(propertyName ?? string.Empty);

	public NotifyDataErrorInfoProxy DataErrorInfo => proxy;
}
