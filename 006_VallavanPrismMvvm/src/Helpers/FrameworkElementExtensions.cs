using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Vallavan.Prism.Mvvm.Helpers;

public static class FrameworkElementExtensions
{
    /// <summary>
    /// Renders the element at its laid-out size, times <paramref name="dpiScale"/> in pixels (96 dpi
    /// times the scale), and writes it to <paramref name="fileName"/> as PNG.
    /// </summary>
    public static void SaveElementToPngFile(this FrameworkElement element, string fileName, DpiScale dpiScale)
    {
        var scale = (int)dpiScale;
        var bitmap = new RenderTargetBitmap((int)Math.Ceiling(element.ActualWidth * scale),
                                            (int)Math.Ceiling(element.ActualHeight * scale),
                                            96d * scale, 96d * scale, PixelFormats.Pbgra32);
        bitmap.Render(element);

        var encoder = new PngBitmapEncoder();
        encoder.Frames.Add(BitmapFrame.Create(bitmap));
        using var stream = File.Create(fileName);
        encoder.Save(stream);
    }
}
