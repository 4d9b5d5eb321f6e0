/*
 * Managed copy of the Win32 BITMAPINFOHEADER; sequential layout keeps the fields in declared
 * order, matching the native 40-byte struct for interop.
 */
namespace Vallavan.Prism.Mvvm.Helpers;

using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct BITMAPINFOHEADER
{
    public int biSize;
    public int biWidth;
    public int biHeight;
    public short biPlanes;
    public short biBitCount;
    public int biCompression;
    public int biSizeImage;
    public int biXPelsPerMeter;
    public int biYPelsPerMeter;
    public int biClrUsed;
    public int biClrImportant;
}
