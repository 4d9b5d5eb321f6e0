/*
 * Holds one entry of a page navigation tree: display text, normal and selected icons, status
 * flags, and further nested entries in Items. Most properties are source-generated observable
 * properties, so bindings refresh when they change. PageKind is fixed at initialization and is
 * turned into a page type on demand by the resolver delegate passed to the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

public sealed partial class PageNavigationItemViewModel: ViewModel {
	/// <summary>
	/// New entries start expanded and bordered, with no children.
	/// </summary>
	public PageNavigationItemViewModel(ResolvePageType resolvePageType) {
		this.resolvePageType = resolvePageType;
		Items = [];
		IsExpanded = true;
		HasBorder = true;
	}

	private readonly ResolvePageType resolvePageType;

	public ObservableCollection<PageNavigationItemViewModel> Items { get; }

	public required PrismPageKind PageKind { get; init; }

	[ObservableProperty]
	public partial string? Title { get; set; }

	[ObservableProperty]
	public partial string? Description { get; set; }

	[ObservableProperty]
	public partial string? IconGlyph { get; set; }

	[ObservableProperty]
	public partial FontFamily? IconFontFamily { get; set; }

	[ObservableProperty]
	public partial string? SelectedIconGlyph { get; set; }

	[ObservableProperty]
	public partial FontFamily? SelectedIconFontFamily { get; set; }

	public bool HasDataItemCount {
		get => DataItemCount.HasValue;
	}

	public bool HasData {
		// True when the count is null or positive, and false for zero or a negative count: null
		// gives true, 0 gives false, 3 gives true.
		get => DataItemCount is not <= 0;
	}

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(HasDataItemCount))]
	[NotifyPropertyChangedFor(nameof(HasData))]
	public partial int? DataItemCount { get; set; }

	[ObservableProperty]
	public partial bool IsExpanded { get; set; }

	[ObservableProperty]
	public partial bool IsSelected { get; set; }

	[ObservableProperty]
	public partial bool IsFooterItem { get; set; }

	[ObservableProperty]
	public partial PageActivityStatus ActivityStatus { get; set; }

	[ObservableProperty]
	public partial bool HasBorder { get; set; }

	[ObservableProperty]
	public partial bool HasError { get; set; }

	[ObservableProperty]
	public partial bool HasWarning { get; set; }

	/// <summary>
	/// Write-only shortcut that sets both the normal and the selected glyph; set SelectedIconGlyph
	/// afterwards to make them differ.
	/// </summary>
	public string? DefaultIconGlyph {
		set {
			IconGlyph = value;
			SelectedIconGlyph = value;
		}
	}

	public FontFamily? DefaultIconFontFamily {
		set {
			IconFontFamily = value;
			SelectedIconFontFamily = value;
		}
	}

	[ObservableProperty]
	public partial object? DataContext { get; set; }

	public bool IsErrorKind {
		get => HasError;
	}

	[ObservableProperty]
	public partial string? AutomationId { get; set; }

	public Type? PageType {
		// Calls the resolver on every read, so the result is never cached.
		get => resolvePageType(PageKind);
	}

	public override string? ToString() {
		return Title;
	}
}
