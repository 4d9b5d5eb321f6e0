/*
 * Two kinds of overview mark; Bookmark is the default value.
 */
namespace Vallavan.Prism.Mvvm;

public enum OverviewMarkKind
{
    Bookmark,
    Selection
}
