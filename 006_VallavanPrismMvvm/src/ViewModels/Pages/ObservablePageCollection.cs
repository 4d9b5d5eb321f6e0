using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace Vallavan.Prism.Mvvm.ViewModels.Pages;

/// <summary>
/// The pages of a navigation window. The provider is asked for an item of every page kind, in the
/// order of their values; the items whose kind resolves to a page type are kept, and the first of them
/// starts selected.
/// </summary>
public sealed class ObservablePageCollection : ObservableCollection<PageNavigationItemViewModel>
{
    public ObservablePageCollection(IPageNavigationItemProvider provider)
    {
        foreach (var kind in Enum.GetValues<PrismPageKind>())
        {
            var item = provider.Create(kind, isSelected: Count == 0);
            if (item.PageType is not null)
            {
                Add(item);
            }
        }
    }

    /// <summary>
    /// Finds the page of <paramref name="kind"/> among the pages and, depth first, their child items.
    /// </summary>
    public bool TryFindPageByKind(PrismPageKind kind, [NotNullWhen(true)] out PageNavigationItemViewModel? page)
    {
        page = Find(this, kind);
        return page is not null;
    }

    private static PageNavigationItemViewModel? Find(IEnumerable<PageNavigationItemViewModel> items, PrismPageKind kind)
    {
        foreach (var item in items)
        {
            if (item.PageKind == kind)
            {
                return item;
            }

            if (Find(item.Items, kind) is { } child)
            {
                return child;
            }
        }

        return null;
    }
}
