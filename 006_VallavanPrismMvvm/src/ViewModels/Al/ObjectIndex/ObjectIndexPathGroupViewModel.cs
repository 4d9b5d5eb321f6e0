using System.Windows.Input;

namespace Vallavan.Prism.Mvvm.ViewModels.Al.ObjectIndex;

/// <summary>
/// A namespace or folder node in the index tree. Static members and factory methods fix each
/// instance's rank, and the rank tells placeholders apart from real groups.
/// </summary>
public sealed class ObjectIndexPathGroupViewModel: ViewModel {
  private ObjectIndexPathGroupViewModel(
      ObjectIndexLevel level,
      string name,
      string fullName,
      int rank,
      ICommand? filterCommand) {
    Level = level;
    Name = name;
    FullName = fullName;
    Rank = rank;
    FilterCommand = filterCommand;
  }

  /// <summary>
  /// Rank 0 folder placeholder. It is a single shared instance with no filter command.
  /// </summary>
  public static ObjectIndexPathGroupViewModel ModuleRootFolder { get; } = new(
      ObjectIndexLevel.Folder, "module root", String.Empty, 0, null);

  /// <summary>
  /// Rank 1, so it sorts after the module root and before the regular folders. It is also shared
  /// and cannot be filtered.
  /// </summary>
  public static ObjectIndexPathGroupViewModel NoSource { get; } = new(
      ObjectIndexLevel.Folder, "no source", String.Empty, 1, null);

  /// <summary>
  /// Rank 0 namespace placeholder with an empty FullName. Each call returns a new instance, because
  /// it carries a filter command.
  /// </summary>
  public static ObjectIndexPathGroupViewModel GlobalNamespace(ICommand? filterCommand)
    => new(ObjectIndexLevel.Namespace, "global", String.Empty, 0, filterCommand);
  
  /// <summary>
  /// Every regular group is rank 2, which makes IsPlaceholder false.
  /// </summary>
  public static ObjectIndexPathGroupViewModel Group(
      ObjectIndexLevel level,
      string name,
      string fullName,
      ICommand? filterCommand = null)
    => new(level, name, fullName, 2, filterCommand);

  /// <summary>
  /// The level these path segments belong to; <see cref="ObjectIndexLevel.Namespace"/> for
  /// namespace segments and <see cref="ObjectIndexLevel.Folder"/> for source folders.
  /// </summary>
  public ObjectIndexLevel Level { get; }

  public bool IsFolder => Level == ObjectIndexLevel.Folder;

  /// <summary>
  /// The segment's own name.
  /// </summary>
  public string Name { get; }

  /// <summary>
  /// The fully qualified path up to and including this segment; empty for the global namespace
  /// placeholder.
  /// </summary>
  public string FullName { get; }

  /// <summary>
  /// Whether this group is a group placeholder, rather than a namespace or folder in its own right.
  /// </summary>
  public bool IsPlaceholder => Rank < 2;

  /// <summary>
  /// How a sibling path group sorts against the placeholders: the global namespace and the
  /// module root folder (rank 0) sort before the no source group (rank 1), and all of those
  /// before every regular namespace or folder group (rank 2).
  /// </summary>
  public int Rank { get; }
  
  /// <summary>
  /// The command filtering the index to this segment. <see langword="null"/> for groups that
  /// cannot be filtered, such as the synthetic source groups.
  /// </summary>
  public ICommand? FilterCommand { get; }

  /// <summary>
  /// Whether the segment can be filtered to; see <see cref="FilterCommand"/>.
  /// </summary>
  public bool CanFilter => FilterCommand is not null;

  /// <summary>
  /// Header of the context menu item filtering to this segment.
  /// </summary>
  public string FilterHeader => IsFolder ? "Filter to this folder" : "Filter to this namespace";
  
  /// <summary>
  /// Command starting a search for this group.
  /// </summary>
  public ICommand? SearchCommand {
    get;
    set;
  }
}
