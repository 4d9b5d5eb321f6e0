/*
 * Defines orderings for outline key records and body filter reports. Each one compares fields one
 * at a time in a fixed order and returns the first nonzero result, so an earlier field always
 * outranks a later one.
 */
using Microsoft.FSharp.Core;
using Vallavan.Services.WorkspaceQuery;
using System.Collections;
namespace Analysis;

internal static class OutlineComparers
{
    internal static int CompareOutlineKeys(OutlineKeyInfo @this, OutlineKeyInfo obj, Unit unitVar)
    {
        // The F# generic comparer compares options, lists and nested records by their contents.
        return CompareOutlineKeysWithComparer(LanguagePrimitives.GenericComparer, @this, obj, unitVar);
    }

    internal static int CompareOutlineKeysWithComparer(IComparer comp, OutlineKeyInfo @this, OutlineKeyInfo objTemp, Unit unitVar)
    {
        // Booleans become 0 or 1, so a key with primaryFlag false sorts before one with it true:
        // true minus false gives 1 - 0 = 1.
        int num = (@this.primaryFlag ? 1 : 0) - (objTemp.primaryFlag ? 1 : 0);
        if (num != 0)
        {
            return num;
        }
        num = @this.fieldList.CompareTo(objTemp.fieldList, comp);
        if (num != 0)
        {
            return num;
        }
        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.uniqueOption, objTemp.uniqueOption);
        if (num != 0)
        {
            return num;
        }
        num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.clusteredOption, objTemp.clusteredOption);
        if (num != 0)
        {
            return num;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.keySource, objTemp.keySource);
    }

    internal static int CompareBodyFilterReports(BodyFilterReport @this, BodyFilterReport obj, int n, Unit unitVar)
    {
        return CompareBodyFilterReportsWithComparer(@this, obj, n, unitVar);
    }

    internal static int CompareBodyFilterReportsWithComparer(BodyFilterReport @this, BodyFilterReport objTemp, int n, Unit unitVar)
    {
        // Any positive n is returned as the result without looking at either report; zero or a
        // negative n falls through to the field comparisons.
        if (n > 0)
        {
            return n;
        }
        int num = CompareInts(@this.contextLines, objTemp.contextLines);
        if (num != 0)
        {
            return num;
        }
        num = CompareInts(@this.lineDisplacement, objTemp.lineDisplacement);
        if (num != 0)
        {
            return num;
        }
        // Ordinal comparison uses raw UTF-16 code units, so it is case-sensitive and independent
        // of culture.
        num = string.CompareOrdinal(@this.lineBasis, objTemp.lineBasis);
        if (num != 0)
        {
            return num;
        }
        return CompareInts(@this.skippedLineCount, objTemp.skippedLineCount);
    }

    private static int CompareInts(int left, int right)
    {
        // Yields only -1, 0 or 1 without subtracting the values, so extreme ints cannot overflow;
        // for 5 and 3 it gives 1 - 0 = 1.
        return (left > right ? 1 : 0) - (left < right ? 1 : 0);
    }
}
