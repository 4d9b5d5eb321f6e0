// Stand-in for AutomaticGraphLayout.Drawing (not served here): what a graph viewer reports about the
// mouse: the object under the cursor and mouse events in viewer coordinates.
using System;

namespace Microsoft.Msagl.Drawing;

/// <summary>A drawing object (node or edge) that a viewer shows.</summary>
public interface IDrawingObject
{
}

/// <summary>A viewer's visual of a drawing object.</summary>
public interface IViewerObject
{
    IDrawingObject DrawingObject { get; }
}

/// <summary>Raised when the object under the cursor changes; the viewer holds the new one.</summary>
public sealed class ObjectUnderMouseCursorChangedEventArgs : EventArgs
{
}

/// <summary>A mouse event at (X, Y) in the viewer's pixels, with the right button's state.</summary>
public sealed class MsaglMouseEventArgs : EventArgs
{
    public MsaglMouseEventArgs(int x, int y, bool rightButtonIsPressed)
    {
        X = x;
        Y = y;
        RightButtonIsPressed = rightButtonIsPressed;
    }

    public int X { get; }
    public int Y { get; }
    public bool RightButtonIsPressed { get; }
}
