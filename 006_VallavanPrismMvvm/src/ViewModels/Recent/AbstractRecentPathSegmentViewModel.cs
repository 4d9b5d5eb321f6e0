/*
 * An observable base with no members that only subclasses can construct, used for recent-path
 * segments.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Vallavan.Prism.Mvvm.ViewModels.Recent;

public abstract class AbstractRecentPathSegmentViewModel : ObservableObject
{
    protected AbstractRecentPathSegmentViewModel() { }
}
