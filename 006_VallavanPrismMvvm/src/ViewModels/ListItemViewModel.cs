using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels;

public sealed partial class ListItemViewModel<T> : ViewModel
{
	[ObservableProperty]
	private string toolTip;

	/// <summary>
	/// Required and init-only, so these are set once at creation and raise no change events.
	/// </summary>
	public required T Value { get; init; }

	/// <summary>
	/// The value of the item as a string for sorting and searching.
	/// </summary>
	public required string Title { get; init; }
}
