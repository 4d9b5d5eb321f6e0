using System.Windows;
using System.Windows.Controls;

namespace Vallavan.Prism.Mvvm;

/// <summary>Sticky pane rows — not focusable, skipped by Tab.</summary>
public sealed class FlatTreeStickyRow : ContentControl
{
    /// <summary>
    /// Rows in the sticky pane never take keyboard focus, so Tab skips them and arrow keys don't
    /// land on them.
    /// </summary>
    public FlatTreeStickyRow()
    {
        Focusable = false;
        IsTabStop = false;
    }
}
