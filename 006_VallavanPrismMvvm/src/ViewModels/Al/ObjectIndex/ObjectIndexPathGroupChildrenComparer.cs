using System.Collections;
using System.ComponentModel;
using System.Reflection;

using Vallavan.Prism.Mvvm.ViewModels.Tree;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// Reads the <see cref="SortDescription"/> equivalent directly off
/// <see cref="ObjectIndexPathGroupViewModel"/> children of a path grouping so that nested path
/// groups are always kept ahead of objects regardless of which item sort was chosen. Falls back
/// to the active sorting for non path group sibling comparisons.
/// </summary>
public sealed class ObjectIndexPathGroupChildrenComparer: IComparer {
  public ObjectIndexPathGroupChildrenComparer(
      ObjectIndexLevel level,
      ListSortDirection groupDirection,
      IReadOnlyList<SortDescription> sorts) {
    this.level = level;
    this.groupDirection = groupDirection;
    this.sorts = sorts;
    this.properties = [ ];
  }

  /// <summary>
  /// Orders the children of one path grouping. Path groups of this level come first, and all other
  /// items are ordered by each sort description in turn.
  /// </summary>
  public int Compare(object? x, object? y) {
    // Path groups of this level always sit ahead of the other items, independently of the
    // chosen item sort; among themselves they sort by rank, then name.
    ObjectIndexPathGroupViewModel? xGroup = Subgroup(x);
    ObjectIndexPathGroupViewModel? yGroup = Subgroup(y);
    switch ((xGroup, yGroup)) {
      case ({ } a, { } b):
        // Rank orders the placeholders ahead of the regular groups. Group names are compared only
        // when the ranks are equal.
        int rank = a.Rank.CompareTo(b.Rank);
        return rank is not 0
            ? rank
            : Directed(groupDirection, String.Compare(a.Name, b.Name, StringComparison.CurrentCulture));
      // Placing the group first ignores every direction, so descending sorts still leave the
      // groups on top.
      case (not null, null): return -1;
      case (null, not null): return +1;
    }

    // If no sort description tells two items apart, the result is 0 and the view keeps their
    // order.
    foreach (SortDescription description in sorts) {
      int result = Comparer.Default.Compare(
          Resolve(x, description.PropertyName),
          Resolve(y, description.PropertyName));
      if (result != 0) {
        return Directed(description.Direction, result);
      }
    }

    return 0;
  }
  
  /// <summary>
  /// Only items of the comparer's own level count as path groups; groups of any other level fall
  /// through to the ordinary sorts.
  /// </summary>
  private ObjectIndexPathGroupViewModel? Subgroup(object? node)
    => (node as ObservableTreeNode)?.Data is ObjectIndexPathGroupViewModel { Level: var level } group && level == this.level
        ? group
        : null;

  private static int Directed(ListSortDirection direction, int result) => direction switch {
    ListSortDirection.Descending => -result,
    _ => result
  };

  /// <summary>
  /// Follows a dotted property path, so "A.B" reads B from the value of A. A null anywhere on the
  /// path, or a name that cannot be found, gives null.
  /// </summary>
  private object? Resolve(object? item, string path) {
    foreach (string segment in path.Split('.')) {
      if (item is null) {
        return null;
      }

      (Type type, string) key = (item.GetType(), segment);
      // Lookups are cached per runtime type and segment, including failed ones, so reflection runs
      // once for each pair.
      if (!properties.TryGetValue(key, out PropertyInfo? property)) {
        property = FindProperty(key.Item1, segment);
        properties[key] = property;
      }

      item = property?.GetValue(item);
    }

    return item;
  }

  /// <summary>
  /// Encapsulated properties may live on an inherited class, so the lookup walks the inheritance
  /// chain to find the declaring property.
  /// </summary>
  private static PropertyInfo? FindProperty(Type type, string name) {
    for (Type? current = type; current is not null; current = current.BaseType) {
      PropertyInfo? property = current.GetProperty(
          name,
          BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance);
      if (property is not null) {
        return property;
      }
    }

    return null;
  }

  private readonly Dictionary<(Type Type, string Name), PropertyInfo?> properties;
  private ObjectIndexLevel level;
  private ListSortDirection groupDirection;
  private IReadOnlyList<SortDescription> sorts;
}
