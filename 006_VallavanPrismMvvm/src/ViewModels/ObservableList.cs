/*
 * Wraps a copy of the given items in a read-only observable collection that binds but cannot be
 * changed through it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Vallavan.Prism.Mvvm.ViewModels;

public static class ObservableList
{
	public static ReadOnlyObservableCollection<T> Of<T>(params IEnumerable<T> items)
	{
		return new(new ObservableCollection<T>(items));
	}
}
