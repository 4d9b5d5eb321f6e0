using System.Collections.ObjectModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// A single node of the live preview: a level (or a placeholder for one), its name, and the
/// nodes nested beneath it at the next level.
/// </summary>
public sealed class ObjectIndexPreviewNodeViewModel: ViewModel {
  /// <summary>
  /// The values are fixed at construction. Children is a read-only view over the list that is
  /// passed in.
  /// </summary>
  public ObjectIndexPreviewNodeViewModel(ObjectIndexLevel level,
                                         string name,
                                         bool isPlaceholder,
                                         int count,
                                         IReadOnlyList<ObjectIndexPreviewNodeViewModel> children,
                                         int moreCount) {
    this.level = level;
    this.name = name;
    this.isPlaceholder = isPlaceholder;
    this.count = count;
    this.moreCount = moreCount;
    Children = ObservableList.Of(children);
  }

  public ObjectIndexLevel Level => level;
  public string Name => name;
  public bool IsPlaceholder => isPlaceholder;
  public int Count => count;
  public ReadOnlyObservableCollection<ObjectIndexPreviewNodeViewModel> Children { get; }
  /// <summary>
  /// True when the node has no nested nodes, whatever its Count.
  /// </summary>
  public bool IsEmpty => Children.Count is 0;
  public int MoreCount => moreCount;
  /// <summary>
  /// moreCount is the number of further nodes beyond those listed in Children; a value of 0 or
  /// below hides the indicator.
  /// </summary>
  public bool HasMore => moreCount > 0;

  private ObjectIndexLevel level;
  private string name;
  private bool isPlaceholder;
  private int count;
  private int moreCount;
}
