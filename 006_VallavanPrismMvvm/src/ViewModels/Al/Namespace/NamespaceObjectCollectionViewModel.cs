/*
 * Lists the object references found in a namespace through a WPF collection view, with a filter
 * that matches each reference's id and name. The constructor configures object index view
 * settings, applies them to the view and then sets the filter. Add only appends to the backing
 * list. Each change of SearchExpression reparses the text into searchFilter and refreshes the
 * view.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.Prism.Mvvm.ViewModels.Al.Object;
using Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;
using Vallavan.Syntax;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.Namespace;

public sealed partial class NamespaceObjectCollectionViewModel : ViewModel
{
  private readonly ObservableCollection<ObjectReferenceInNamespaceViewModel> items;
  private IdNameFilter searchFilter = IdNameFilter.All;

  public NamespaceObjectCollectionViewModel(Func<ObjectIndexProperty, string> resolvePath)
  {
    items = [];

    // Every path from resolvePath is prefixed with "ObjectReference.", so a result of Id becomes
    // ObjectReference.Id and is read through each item's reference.
    var settings = new ObjectIndexViewSettingsViewModel(
      p => $"ObjectReference.{resolvePath(p)}"
    );

    settings.InitializeDefaults(includePathLevels: true);

    // Namespace and Type levels are switched on and Object off; any other level keeps whatever
    // InitializeDefaults gave it.
    foreach (var level in settings.Levels)
    {
      switch (level.GetLevel())
      {
        case ObjectIndexLevel.Namespace:
        case ObjectIndexLevel.Type:
          level.IsEnabled = true;
          break;
        case ObjectIndexLevel.Object:
          level.IsEnabled = false;
          break;
        default:
          break;
      }
    }

    // Collection view
    ItemsView = new ListCollectionView(items);
    settings.ApplySettings(ItemsView);

    // The filter reads searchFilter when it runs, so swapping the field and calling Refresh
    // changes the result; IdNameFilter.All applies until text is entered.
    ItemsView.Filter = FilterPredicate.Of2<ObjectReferenceInNamespaceViewModel>(ns =>
    {
      var objectReference = ns.ObjectReference;
      var id = objectReference.Id;
      var name = objectReference.Name;
      return searchFilter.Accept(id, name);
    }, false, false);
  }

  public ListCollectionView ItemsView { get; }

  [ObservableProperty]
  [NotifyPropertyChangedFor(nameof(IsFiltered))]
  public partial string SearchExpression { get; set; } = "";

  partial void OnSearchExpressionChanged(string value)
  {
    searchFilter = IdNameFilter.Parse(value, TextSearchKind.Default, FSharpOption<bool>.None, FSharpOption<bool>.None);
    ItemsView.Refresh();
  }

  [ObservableProperty]
  public partial ObjectReferenceInNamespaceViewModel? SelectedItem { get; set; }

  public int UnfilteredCount => items.Count;

  public bool IsFiltered => UnfilteredCount != ItemsView.Count;

  /// <summary>
  /// Counts distinct modules over all items, ignoring the filter, and re-enumerates the list on
  /// every read.
  /// </summary>
  public int ModuleCount => items
    .DistinctBy(x => x.ObjectReference.ModuleId)
    .Count();

  public void Add(ObjectReferenceInNamespaceViewModel item)
  {
    items.Add(item);
  }
}
