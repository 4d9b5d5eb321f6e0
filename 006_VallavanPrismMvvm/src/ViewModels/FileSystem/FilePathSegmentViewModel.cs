namespace Vallavan.Prism.Mvvm.ViewModels.FileSystem;

/// <summary>
/// A segment representing a file in a file system path.
/// </summary>
public sealed class FilePathSegmentViewModel : FileSystemPathSegmentViewModel
{
}
