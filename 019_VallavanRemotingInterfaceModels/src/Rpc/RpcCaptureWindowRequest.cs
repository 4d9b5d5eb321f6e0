namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Request for a capture of an already-open desktop window, written as a PNG
/// to <see cref="File"/>.
/// </summary>
public record RpcCaptureWindowRequest
{
    /// <summary>Title of the window to capture.</summary>
    public string WindowTitle { get; init; }

    /// <summary>Output path for the PNG.</summary>
    public string File { get; init; }

    /// <summary>Desired render scale. Defaults to 2.</summary>
    public double Scale { get; init; } = 2.0;

    /// <summary>
    /// Include visible popups in the capture. Default <c>true</c>.
    /// </summary>
    public bool IncludePopups { get; init; } = true;

    /// <summary>
    /// If set, the node the capture is cropped to.
    /// </summary>
    public string Crop { get; init; }

    /// <summary>
    /// Margin around the Crop node when cropping.
    /// </summary>
    public double CropMargin { get; init; }

    /// <summary>
    /// No default, so it stays null unless the caller sets it.
    /// </summary>
    public string CropFromSelectedIn { get; init; }

    /// <summary>
    /// Offsets and sizes default to 0 or null; a null size stays distinct from an explicit zero.
    /// </summary>
    public double CropOffsetTop { get; init; }

    /// <summary>
    /// Nullable, so leaving it unset is distinct from asking for zero height.
    /// </summary>
    public double? CropHeight { get; init; }

    public double CropOffsetLeft { get; init; }

    /// <summary>
    /// Nullable, so leaving it unset is distinct from asking for zero width.
    /// </summary>
    public double? CropWidth { get; init; }

    public bool WholeText { get; init; }

    /// <summary>
    /// Defaults to false, separate from IncludePopups, which defaults to true.
    /// </summary>
    public bool CropWithPopups { get; init; } = false;

    /// <summary>
    /// Reset the focus before capture. Default <c>false</c>.
    /// </summary>
    public bool ClearFocus { get; init; } = false;

    /// <summary>
    /// Collections default to empty rather than null, so readers can enumerate them without a null
    /// check.
    /// </summary>
    public string[] Hide { get; init; } = [];

    public Dictionary<string, string> ReplaceText { get; init; } = new();

    /// <summary>
    /// Each name asked for here is meant to come back either in the result's Anchors or in its
    /// MissingAnchors.
    /// </summary>
    public string[] Anchors { get; init; } = [];
}

/// <summary>
/// Bounds of a capture anchor.
/// </summary>
public record RpcCaptureAnchor
{
    /// <summary>The anchor's key.</summary>
    public string Id { get; init; }

    /// <summary>Left edge.</summary>
    public double X { get; init; }

    /// <summary>Top edge.</summary>
    public double Y { get; init; }

    /// <summary>Width.</summary>
    public double Width { get; init; }

    /// <summary>Height.</summary>
    public double Height { get; init; }
}

/// <summary>
/// Response to a <see cref="RpcCaptureWindowRequest"/>.
/// </summary>
public record RpcCaptureWindowResult
{
    /// <summary>Path to the written PNG.</summary>
    public string File { get; init; }

    /// <summary>
    /// Integer size of the written PNG, unlike the double-valued scales and positions.
    /// </summary>
    public int PixelWidth { get; init; }
    public int PixelHeight { get; init; }

    /// <summary>
    /// Carries the render scale back with the result; the request defaults it to 2.
    /// </summary>
    public double Scale { get; init; }

    /// <summary>Monitor scale of the screen hosting the captured window.</summary>
    public double DeviceScale { get; init; }

    /// <summary>Window position in screen coordinates.</summary>
    public double ScreenLeft { get; init; }
    public double ScreenTop { get; init; }

    /// <summary>
    /// Returned alongside the image, as set by the service.
    /// </summary>
    public string WindowTitle { get; init; }

    /// <summary>Number of popups included in the capture.</summary>
    public int PopupCount { get; init; }

    /// <summary>
    /// Bounds of the resolved anchors.
    /// </summary>
    public RpcCaptureAnchor[] Anchors { get; init; } = [];

    /// <summary>
    /// Anchors the caller named that could not be resolved.
    /// </summary>
    public string[] MissingAnchors { get; init; } = [];
}
