/*
 * Four rich-formatting modes; None is first and so the default value.
 */
namespace Vallavan.Prism.Mvvm.Formatting;

public enum RichFormatMode
{
    None,
    AlSettings,
    LaunchSettings,
    DirectoryAppProps
}
