namespace Vallavan.Prism.Mvvm.ViewModels.FileSystem;

/// <summary>
/// A segment representing a directory/folder in a file system path.
/// </summary>
public sealed class DirectoryPathSegmentViewModel : FileSystemPathSegmentViewModel
{
    /// <summary>
    /// If this segment is an alias (set by a configured alias translation),
    /// contains the aliased path name. Otherwise null.
    /// </summary>
    public string? AliasedPath { get; init; }

    /// <summary>
    /// True whenever AliasedPath is set, even to an empty string.
    /// </summary>
    public bool IsAlias => this.AliasedPath is not null;
}
