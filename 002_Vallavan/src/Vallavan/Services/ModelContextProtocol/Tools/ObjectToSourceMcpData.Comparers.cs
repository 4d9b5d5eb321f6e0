/*
 * Completes the ordering of the object-to-source Response after its text and file offset: the
 * remaining fields are compared one after another, and the first nonzero difference wins.
 */
namespace Vallavan.Services.ModelContextProtocol.Tools;

using System.Collections;
using Vallavan.Services.ModelContextProtocol.Data;
using Microsoft.FSharp.Core;

public static partial class ObjectToSourceMcpData
{
    internal static int CompareResponseRest(Response left, Response right, Unit unitVar)
    {
        return CompareResponseRestWith(LanguagePrimitives.GenericComparer, left, right, unitVar);
    }

    /// <summary>
    /// The fields after the text and the file offset, in declaration order: unit info, hint,
    /// provenance, line total, returned line count, window start, truncated, more available.
    /// </summary>
    internal static int CompareResponseRestWith(IComparer comp, Response left, Response right, Unit unitVar)
    {
        // Unit info and hint go through comp with F# generic comparison; the enum, the counts and
        // the flags are compared directly.
        int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.unitInfo, right.unitInfo);
        if (result != 0) return result;
        result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, left.hintText, right.hintText);
        if (result != 0) return result;
        result = Sign((int)left.provenance, (int)right.provenance);
        if (result != 0) return result;
        result = Sign(left.lineTotal, right.lineTotal);
        if (result != 0) return result;
        result = Sign(left.returnedLineCount, right.returnedLineCount);
        if (result != 0) return result;
        result = Sign(left.windowStart, right.windowStart);
        if (result != 0) return result;
        // false orders before true for both flags.
        result = (left.isTruncated ? 1 : 0) - (right.isTruncated ? 1 : 0);
        if (result != 0) return result;
        return (left.moreAvailable ? 1 : 0) - (right.moreAvailable ? 1 : 0);
    }

    /// <summary>
    /// Gives -1, 0 or 1 from two comparisons, so large values cannot overflow as a subtraction
    /// would: Sign(int.MinValue, 1) is -1.
    /// </summary>
    private static int Sign(int left, int right) => (left > right ? 1 : 0) - (left < right ? 1 : 0);
}
