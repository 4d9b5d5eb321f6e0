namespace Vallavan.Prism.Mvvm.ViewModels.Al.Object;

/// <summary>
/// Three-way filter over obsolete state.
/// </summary>
public enum ObsoleteStateFilterMode
{
    /// <summary>
    /// Show objects regardless of obsolete state.
    /// </summary>
    Any,

    /// <summary>
    /// Hide objects with obsolete state of Pending or Removed.
    /// Show objects with no obsolete state or obselete state of None.
    /// </summary>
    Hide,

    /// <summary>
    /// Show objects with obsolete state of Pending or Removed.
    /// Hide objects with no obsolete state or obselete state of None.
    /// </summary>
    Only
}
