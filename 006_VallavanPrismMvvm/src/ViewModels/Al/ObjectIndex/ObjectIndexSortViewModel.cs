/*
 * Wraps one sort choice, fixed at construction, and exposes it through GetSort and a display name.
 */
using System.Runtime.CompilerServices;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

public sealed class ObjectIndexSortViewModel : ViewModel
{
	private ObjectIndexSort _sort;

	public ObjectIndexSortViewModel(ObjectIndexSort sort)
	{
		_sort = sort;
	}

	public ObjectIndexSort GetSort()
		=> _sort;

	/// <summary>
	/// Maps each known sort to its label, and any other value throws SwitchExpressionException when
	/// Name is read.
	/// </summary>
	public string Name
		=> _sort switch
		{
			ObjectIndexSort.Publisher => "Publisher",
			ObjectIndexSort.Name => "Name",
			ObjectIndexSort.Id => "Id",
			ObjectIndexSort.Topology => "Topology",
			_ => throw new SwitchExpressionException(_sort)
		};
}
