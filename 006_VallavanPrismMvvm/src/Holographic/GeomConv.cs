/*
 * Converts MSAGL layout points to WPF canvas points relative to the layout bounds, flipping Y and
 * adding padding.
 */
using Microsoft.Msagl.Core.Geometry;

namespace Vallavan.Prism.Mvvm.Holographic;

internal static class GeomConv
{
    public const double PadX = 40;
    public const double PadY = 40;

    public static System.Windows.Point P(Point p, Rectangle b) => new System.Windows.Point(p.X - b.Left + PadX, b.Top - p.Y + PadY);
}
