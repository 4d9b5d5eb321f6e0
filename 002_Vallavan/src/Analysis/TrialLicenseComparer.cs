/*
 * Orders and hashes TrialLicenseOptions values by their string fields. Both comparers check five
 * fields in a fixed order and return the first ordinal difference, while the hash folds seven
 * fields into one int. The Unit parameters are never read.
 */
using System.Collections;
using Microsoft.FSharp.Core;

namespace Analysis;

internal static class TrialLicenseComparer
{
    /// <summary>
    /// Compares lexicographically: ewy decides unless it is equal, then ewz, exa, exb and exc in
    /// turn, so 0 means all five fields match ordinally. CompareOrdinal puts a null string before
    /// any non-null one and treats two nulls as equal.
    /// </summary>
    internal static int CompareOptionsWithComparer(Vallavan.Services.Trial.TrialLicenseOptions @this, Vallavan.Services.Trial.TrialLicenseOptions obj, Unit unitVar)
    {
        int num;
        IComparer genericComparer = LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(@this.ewy, obj.ewy);
        if (num != 0)
        {
            return num;
        }
        genericComparer = LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(@this.ewz, obj.ewz);
        if (num != 0)
        {
            return num;
        }
        genericComparer = LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(@this.exa, obj.exa);
        if (num != 0)
        {
            return num;
        }
        genericComparer = LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(@this.exb, obj.exb);
        if (num != 0)
        {
            return num;
        }
        genericComparer = LanguagePrimitives.GenericComparer;
        num = string.CompareOrdinal(@this.exc, obj.exc);
        return num;
    }

    /// <summary>
    /// Gives the same result as CompareOptionsWithComparer. Ordinal order goes by UTF-16 code unit
    /// and ignores culture and case, so "B" sorts before "a" because 0x42 &lt; 0x61.
    /// </summary>
    internal static int CompareOptions(Vallavan.Services.Trial.TrialLicenseOptions @this, Vallavan.Services.Trial.TrialLicenseOptions objTemp, Unit unitVar)
    {
        int num;
        num = string.CompareOrdinal(@this.ewy, objTemp.ewy);
        if (num != 0)
        {
            return num;
        }
        num = string.CompareOrdinal(@this.ewz, objTemp.ewz);
        if (num != 0)
        {
            return num;
        }
        num = string.CompareOrdinal(@this.exa, objTemp.exa);
        if (num != 0)
        {
            return num;
        }
        num = string.CompareOrdinal(@this.exb, objTemp.exb);
        if (num != 0)
        {
            return num;
        }
        num = string.CompareOrdinal(@this.exc, objTemp.exc);
        return num;
    }

    /// <summary>
    /// Folds the fields from exc back to eww, so their order changes the result, and a null field
    /// adds 0. Starting from num = 0, the first step gives -1640531527 plus the hash of exc.
    /// </summary>
    internal static int GetOptionsHash(Vallavan.Services.Trial.TrialLicenseOptions @this, Unit unitVar)
    {
        int num = 0;
        int num2 = @this.exc == null ? 0 : @this.exc.GetHashCode();
        // num >> 2 is an arithmetic shift, so a negative accumulator keeps its sign bit.
        num = -1640531527 + (num2 + ((num << 6) + (num >> 2)));
        int num3 = @this.exb == null ? 0 : @this.exb.GetHashCode();
        num = -1640531527 + (num3 + ((num << 6) + (num >> 2)));
        int num4 = @this.exa == null ? 0 : @this.exa.GetHashCode();
        num = -1640531527 + (num4 + ((num << 6) + (num >> 2)));
        int num5 = @this.ewz == null ? 0 : @this.ewz.GetHashCode();
        num = -1640531527 + (num5 + ((num << 6) + (num >> 2)));
        int num6 = @this.ewy == null ? 0 : @this.ewy.GetHashCode();
        num = -1640531527 + (num6 + ((num << 6) + (num >> 2)));
        int num7 = @this.ewx == null ? 0 : @this.ewx.GetHashCode();
        num = -1640531527 + (num7 + ((num << 6) + (num >> 2)));
        int num8 = @this.eww == null ? 0 : @this.eww.GetHashCode();
        return -1640531527 + (num8 + ((num << 6) + (num >> 2)));
    }
}
