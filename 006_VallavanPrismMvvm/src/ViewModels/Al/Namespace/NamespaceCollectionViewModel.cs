/*
 * Keeps namespace elements in an observable list plus a dictionary keyed by namespace name, and
 * shows the list through a filtered WPF view for searching and selection. Add writes each element
 * to both stores. The view's filter calls IsMatch against SearchExpression, and every change to
 * that text refreshes the view. Sort rebuilds the list in name order and leaves the lookup as it
 * is.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Basis.Cleanup;
using Vallavan.Syntax;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public sealed partial class NamespaceCollectionViewModel : ViewModel
{
  private readonly ObservableCollection<INamespaceElementViewModel> items;
  /// <summary>
  /// Holds the same elements as items, keyed by each element's NamespaceName, so lookups by name
  /// skip scanning the list.
  /// </summary>
  private readonly Dictionary<NamespaceName, INamespaceElementViewModel> map;

  public NamespaceCollectionViewModel()
  {
    ResourceTracking.trackGc(this);

    items = [];
    var view = new ListCollectionView(items)
    {
      Filter = FilterPredicate.Of2<INamespaceElementViewModel>(IsMatch, false, false),
    };

    ItemsView = view;
    map = [];
  }

  private bool IsMatch(INamespaceElementViewModel? ns)
  {
    // Empty or whitespace-only search text shows every element; otherwise the full name must
    // contain the text under the comparison Vallavan.Syntax.Al.Comparison gives.
    if (!HasSearchExpression) return true;
    return ns!.Namespace.Name.FullName.Contains(SearchExpression, Vallavan.Syntax.Al.Comparison);
  }

  [ObservableProperty]
  [NotifyPropertyChangedFor(nameof(HasSearchExpression))]
  [NotifyPropertyChangedFor(nameof(IsFiltered))]
  public partial string SearchExpression { get; set; } = "";

  public bool HasSearchExpression => !string.IsNullOrWhiteSpace(SearchExpression);

  [ObservableProperty]
  public partial INamespaceElementViewModel? SelectedItem { get; set; }

  public ListCollectionView ItemsView { get; }

  public int UnfilteredCount => items.Count;

  /// <summary>
  /// ItemsView.Count counts only elements passing the filter, so 10 items with 3 matches gives
  /// true.
  /// </summary>
  public bool IsFiltered => UnfilteredCount != ItemsView.Count;

  public void Select(NamespaceName name)
  {
    SelectedItem = map[name];
  }

  public INamespaceElementViewModel this[NamespaceName name]
  {
    get => map[name];
  }

  public void Add(INamespaceElementViewModel item)
  {
    // Dictionary.Add throws on a duplicate name before items is touched, which keeps the list and
    // the lookup in step.
    map.Add(item.Namespace.Name.NamespaceName, item);
    items.Add(item);
  }

  public void Sort()
  {
    // ToList fixes the order before Clear, because OrderBy reads items lazily and enumerating
    // after clearing would re-add nothing.
    var ordered = items.OrderBy(x => x.Namespace.Name.NamespaceName).ToList();
    items.Clear();
    foreach (var item in ordered)
    {
      items.Add(item);
    }
  }

  /// <summary>
  /// Select and the indexer throw KeyNotFoundException for an unknown name; this returns None
  /// instead.
  /// </summary>
  public FSharpOption<INamespaceElementViewModel> TryGet(NamespaceName name)
  {
    if (map.TryGetValue(name, out var result))
    {
      return FSharpOption<INamespaceElementViewModel>.Some(result);
    }

    return FSharpOption<INamespaceElementViewModel>.None;
  }

  [RelayCommand]
  public void Unselect()
  {
    SelectedItem = null;
  }

  partial void OnSearchExpressionChanged(string value)
  {
    ItemsView.Refresh();
  }
}
