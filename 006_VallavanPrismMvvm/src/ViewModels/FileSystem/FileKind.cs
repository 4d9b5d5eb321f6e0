namespace Vallavan.Prism.Mvvm.ViewModels.FileSystem;

/// <summary>
/// Whether an entry is a directory or a file.
/// </summary>
public enum FileKind
{
    /// <summary>
    /// FileKind.Directory for directories.
    /// </summary>
    Directory,

    /// <summary>
    /// FileKind.File for files.
    /// </summary>
    File
}
