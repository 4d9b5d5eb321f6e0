using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;

namespace Vallavan.Services.ModelContextProtocol.Tools;

internal static partial class BodyScan
{
    /// <summary>
    /// The lines of this text that lie in a skipped (preprocessor-inactive) region; the regions
    /// are offsets in the compilation unit, the text starts at textOffset in it.
    /// </summary>
    internal static FSharpSet<int> buildSkippedLineSet(FSharpList<Tuple<int, int>> skippedRanges, int textOffset, int textLength, int[] lineOffsets)
    {
        var lines = new List<int>();
        foreach (var range in skippedRanges)
        {
            int start = Math.Max(0, range.Item1 - textOffset);
            int end = Math.Min(textLength - 1, range.Item2 - textOffset);
            if (end < start)
                continue;
            for (int line = offsetToLine(lineOffsets, start), last = offsetToLine(lineOffsets, end); line <= last; line++)
                lines.Add(line);
        }
        return SetModule.OfSeq(lines);
    }
}
