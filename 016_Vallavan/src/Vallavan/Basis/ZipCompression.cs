namespace Vallavan.Basis;
using System;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Core;

[RequireQualifiedAccess]
public static partial class ZipCompression
{
    ///<summary>Looks for the start of a ZIP file in the stream.
    ///Returns true if one was found, or false otherwise. If a ZIP offset
    ///was found, the stream's position is set to that offset.</summary>
    public static bool seekZip(Stream stream, FSharpOption<long>? maxOffset)
    {
        FSharpOption<long>? zipStreamOffset = findZipPosition(stream, maxOffset);
        // A missing offset leaves the stream's position as the search left it.
        if(zipStreamOffset == null) return false;
        var byteOffset = zipStreamOffset.Value;
        stream.Position = byteOffset;
        return true;
    }

    //Returns an optional stream.
    public static FSharpOption<Stream>? tryFindZipStream(Stream stream, FSharpOption<long>? maxOffset) 
    {
        if(seekZip(stream, maxOffset))
        {
            // The caller's stream is returned as is only when the ZIP starts at byte 0. Otherwise
            // the rest is copied into memory.
            if(stream.Position == 0)
            {
                return FSharpOption<Stream>.Some(stream);
            }
            else
            {
                var zipStream = new MemoryStream();
                // The copy starts at the current position, which is the ZIP offset. The new
                // stream is rewound after the copy so it is read from its start.
                stream.CopyTo(zipStream);
                zipStream.Position = 0;
                return FSharpOption<Stream>.Some(zipStream);
            }
        }
        return null;
    }

    public static FSharpOption<Stream>? tryFindZipSubstream(Stream stream, FSharpOption<long>? maxOffset)
    {
        var zipStreamOffset = findZipPosition(stream, maxOffset);
        if(zipStreamOffset is null) return null;
        var byteOffset = zipStreamOffset.Value;
        // Its length runs from the offset to the end of the stream, so the stream must support
        // Length. No bytes are copied.
        var zipStream = byteOffset == 0 ? stream : new Substream(stream, byteOffset, stream.Length - byteOffset);
        return FSharpOption<Stream>.Some(zipStream);
    }


    internal static bool withinSearchLimit(Stream stream, FSharpOption<long>? maxOffset, Unit unitVar0)
    {
        // With no maxOffset the condition always holds, so the search is not limited.
        if(maxOffset is null) return true;
        else
        {
            var maxValue = maxOffset.Value;
            // The limit is on the position plus 4, so a search for the 4-byte signature may start
            // up to maxOffset + 3.
            return (stream.Position < (maxValue + 4L));
        }
    }
}
