using System.Collections.ObjectModel;
using Serilog;

namespace Vallavan.Prism.Mvvm.ViewModels.FileSystem;

/// <summary>
/// View model representing a structured file system path broken down into navigable segments.
/// 
/// <para>
/// If a path root was produced from an alias translation (e.g., "App.Shared" → 
/// "%USERPROFILE%\Desktop\…\App.Shared"), the aliased path appears as a 
/// distinct root segment with styling to indicate it is an alias. The second segment 
/// then contains the expansion of the alias — i.e., the actual directory path.
/// </para>
/// </summary>
public class FileSystemPathViewModel : ViewModel
{
    /// <summary>
    /// No setup is needed; segments are added to the Segments collection after construction.
    /// </summary>
    public FileSystemPathViewModel() {
    }

    /// <summary>
    /// The collection of path segments from root to leaf.
    /// </summary>
    public ObservableCollection<FileSystemPathSegmentViewModel> Segments { get; } = [];

    /// <summary>
    /// The kind of the leaf (final) segment — indicating whether the path leads to a directory or a file.
    /// Null when unknown (e.g., the path doesn't exist on disk).
    /// </summary>
    public FileKind? Kind { get; init; }
}

/// <summary>
/// Base class for a single segment of a file system path.
/// </summary>
public abstract class FileSystemPathSegmentViewModel : ViewModel
{
    protected FileSystemPathSegmentViewModel() {
    }

    /// <summary>
    /// The name of this path segment (e.g., the drive letter, an alias name, or a directory/file name).
    /// </summary>
    public required string Name { get; init; }
}
