/*
 * Orders FileLayoutSettings records by comparing one field after another and returning the first
 * non-zero result.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.FileSystem;

namespace Comparisons;

/// <summary>Orderings of file-system records, field by field, the first difference deciding.</summary>
internal static class ComparisonHelpers
{
    /// <summary>
    /// Uses F#'s generic comparer for the path.
    /// </summary>
    internal static int CompareFileLayoutSettings(FileLayoutSettings @this, FileLayoutSettings obj, Unit unitVar) =>
        CompareFileLayoutSettingsWith(LanguagePrimitives.GenericComparer, @this, obj, unitVar);

    /// <summary>Path, then recursion depth, then metadata, then sorting, then header.</summary>
    internal static int CompareFileLayoutSettingsWith(IComparer comp, FileLayoutSettings @this, FileLayoutSettings obj, Unit unitVar)
    {
        int c = @this.filePath.CompareTo(obj.filePath, comp);
        if (c != 0) return c;
        // The recursion depth is ordered by its case tag first, and by its item only when the tags
        // are equal.
        c = @this.recursionDepth.Tag.CompareTo(obj.recursionDepth.Tag);
        if (c != 0) return c;
        c = @this.recursionDepth.item.CompareTo(obj.recursionDepth.item);
        if (c != 0) return c;
        c = @this.includeMetadata.CompareTo(obj.includeMetadata);
        if (c != 0) return c;
        c = @this.sorted.CompareTo(obj.sorted);
        if (c != 0) return c;
        // The header decides last, by ordinal order, which is case-sensitive and independent of
        // culture.
        return string.CompareOrdinal(@this.header, obj.header);
    }
}
