/*
 * Read-only bookmark flag; IObjectReferenceViewModel declares its own settable IsBookmarked
 * separately.
 */
namespace Vallavan.Prism.Mvvm.Interfaces;

public interface IBookmarkable
{
    bool IsBookmarked { get; }
}
