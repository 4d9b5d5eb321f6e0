// Stand-in for AutomaticGraphLayout.Drawing (not served here): an ARGB colour.
namespace Microsoft.Msagl.Drawing;

public readonly record struct Color(byte A, byte R, byte G, byte B)
{
    public Color(byte r, byte g, byte b) : this(255, r, g, b)
    {
    }

    public static Color Transparent => new(0, 255, 255, 255);
    public static Color White => new(255, 255, 255);
    public static Color Black => new(0, 0, 0);
}
