/*
 * Holds the object-level rows behind one namespace's usage of another and shows them through a
 * filtered WPF view. Callers add rows straight into Items. The filter keeps a row when its source
 * or target object passes searchFilter. searchFilter is reparsed from SearchExpression on each
 * change before the view is refreshed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;
using Vallavan.Syntax;
using System.Collections.ObjectModel;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public sealed partial class NamespaceUsageDetailsCollectionViewModel : ViewModel
{
  private IdNameFilter searchFilter = IdNameFilter.All;

  public NamespaceUsageDetailsCollectionViewModel()
  {
    Items = [];
    ItemsView = new ListCollectionView(Items)
    {
      Filter = FilterPredicate.Of2<NamespaceUsageObjectDetailsViewModel>(nsUsage =>
      {
        bool filter(IObjectReferenceViewModel objectRef)
        {
          var id = objectRef.Id;
          var name = objectRef.Name;
          return searchFilter.Accept(id, name);
        }

        // A row stays when either side matches, so a search that hits only the target object's
        // name still shows the row.
        return filter(nsUsage.SourceObject) || filter(nsUsage.TargetObject);
      }, false, false),
    };
  }

  /// <summary>
  /// Required init properties, so every object initializer must supply both namespaces.
  /// </summary>
  public required NamespaceViewModel Source { get; init; }
  public required NamespaceViewModel Target { get; init; }
  public ObservableCollection<NamespaceUsageObjectDetailsViewModel> Items { get; }
  public ListCollectionView ItemsView { get; }

  [ObservableProperty]
  [NotifyPropertyChangedFor(nameof(IsFiltered))]
  public partial string SearchExpression { get; set; } = "";

  [ObservableProperty]
  public partial NamespaceUsageObjectDetailsViewModel? SelectedItem { get; set; }

  public int UnfilteredCount => Items.Count;

  public bool IsFiltered => UnfilteredCount != ItemsView.Count;

  partial void OnSearchExpressionChanged(string value)
  {
    searchFilter = IdNameFilter.Parse(SearchExpression, TextSearchKind.Default, null, null);
    ItemsView.Refresh();
  }
}
