namespace Vallavan.Basis;
using System.IO;
using Microsoft.FSharp.Core;

public static partial class ZipCompression
{
    /// <summary>
    /// The offset of the first ZIP local file header ("PK\x03\x04") from the stream's position
    /// on, searched no further than maxOffset (see withinSearchLimit); the stream is left where the search
    /// stopped.
    /// </summary>
    internal static FSharpOption<long>? findZipPosition(Stream stream, FSharpOption<long>? maxOffset)
    {
        // The last four bytes read, the newest in the low byte.
        uint window = 0;
        int seen = 0;
        while (withinSearchLimit(stream, maxOffset, null))
        {
            int b = stream.ReadByte();
            if (b < 0) return null;
            window = (window << 8) | (uint)b;
            seen++;
            if (seen >= 4 && window == 0x504B0304u)
            {
                return FSharpOption<long>.Some(stream.Position - 4);
            }
        }
        return null;
    }
}
