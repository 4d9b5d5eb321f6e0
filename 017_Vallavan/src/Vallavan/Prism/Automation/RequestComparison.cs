/*
 * Supplies ordering, hashing and equality for three automation records (WindowInfo,
 * SetWindowSizeRequest and CaptureRequest) as static helpers built on two primitives. The
 * comparisons chain fields in order and return the first nonzero result, with strings taken
 * ordinally. The hashes fold the fields one at a time into a running int. For ordering, each
 * record gets one variant that takes an explicit comparer and one that supplies the F# generic
 * comparer. The trailing Unit argument is unused, and the shown callers pass null for it, as F#
 * represents unit.
 */
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

namespace Vallavan.Prism.Automation;

/// <summary>
/// The field-by-field comparison, equality and hashing of the automation records, in field order,
/// that their IComparable and IStructuralEquatable members hand on to. Without a comparer the F#
/// generic comparer is used; the equality without a comparer treats NaN as equal to NaN.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class RequestComparison
{
    /// <summary>
    /// Mixes one field into the running hash by adding three parts: the value's hash under comp,
    /// the old hash shifted left 6 plus the old hash shifted right 2, and a fixed constant. With an
    /// old hash of 8, the shift part is 512 + 2 = 514. The right shift of a negative hash keeps its
    /// sign.
    /// </summary>
    static int Hash<T>(IEqualityComparer comp, int hash, T value) =>
        -1640531527 + (GenericHashWithComparerIntrinsic(comp, value) + ((hash << 6) + (hash >> 2)));

    /// <summary>
    /// Returns the comparer's sign-style result; callers only test it against zero and pass it on.
    /// </summary>
    static int Compare<T>(IComparer comp, T a, T b) => GenericComparisonWithComparerIntrinsic(comp, a, b);

    // WindowInfo: Width, Height, IsActive, State after Title and Type.

    internal static int CompareWindowInfoRest(WindowInfo a, WindowInfo b, Unit _) => CompareWindowInfoRestWith(LanguagePrimitives.GenericComparer, a, b, null);

    /// <summary>
    /// Stops at the first field that differs. State always uses ordinal order whatever comp is, and
    /// a null State sorts before any string, so two windows that are equal in size and activity are
    /// ordered by State.
    /// </summary>
    internal static int CompareWindowInfoRestWith(IComparer comp, WindowInfo a, WindowInfo b, Unit _)
    {
        int c = Compare(comp, a.WidthValue, b.WidthValue);
        if (c != 0) return c;
        c = Compare(comp, a.HeightValue, b.HeightValue);
        if (c != 0) return c;
        c = Compare(comp, a.IsActiveValue, b.IsActiveValue);
        if (c != 0) return c;
        return string.CompareOrdinal(a.StateValue, b.StateValue);
    }

    internal static int HashWindowInfo(IEqualityComparer comp, WindowInfo a, Unit _)
    {
        // Starts from 0 and folds the fields in the reverse of the order Equals checks them, State
        // first and Title last. The six fields are the same ones Equals compares, which keeps
        // equal records hashing alike.
        int hash = 0;
        hash = Hash(comp, hash, a.StateValue);
        hash = Hash(comp, hash, a.IsActiveValue);
        hash = Hash(comp, hash, a.HeightValue);
        hash = Hash(comp, hash, a.WidthValue);
        hash = Hash(comp, hash, a.TypeValue);
        return Hash(comp, hash, a.TitleValue);
    }

    /// <summary>
    /// b may be null, which gives false, but a must not be null. Titles, types and State compare
    /// ordinally through string.Equals.
    /// </summary>
    internal static bool EqualsWindowInfo(WindowInfo a, WindowInfo b, Unit _) =>
        b != null
        && string.Equals(a.TitleValue, b.TitleValue)
        && string.Equals(a.TypeValue, b.TypeValue)
        && a.WidthValue.Equals(b.WidthValue)
        && a.HeightValue.Equals(b.HeightValue)
        && a.IsActiveValue == b.IsActiveValue
        && string.Equals(a.StateValue, b.StateValue);

    // SetWindowSizeRequest: WindowTitle, Width, Height.

    internal static int CompareSetWindowSize(SetWindowSizeRequest a, SetWindowSizeRequest b, Unit _) =>
        CompareSetWindowSizeWith(LanguagePrimitives.GenericComparer, a, b, null);

    /// <summary>
    /// Compares the window title first, ordinally, then width and height through comp. For example,
    /// equal titles with widths 800 and 1024 give a negative result, and the height is never looked
    /// at.
    /// </summary>
    internal static int CompareSetWindowSizeWith(IComparer comp, SetWindowSizeRequest a, SetWindowSizeRequest b, Unit _)
    {
        // CompareOrdinal ranks strings by UTF-16 code units, so "B" sorts before "a".
        int c = string.CompareOrdinal(a.windowTitle, b.windowTitle);
        if (c != 0) return c;
        c = Compare(comp, a.width, b.width);
        if (c != 0) return c;
        return Compare(comp, a.height, b.height);
    }

    // CaptureRequest: all nineteen fields in order.

    /// <summary>A positive file result decides; an equal file goes on from Scale.</summary>
    internal static int CompareCaptureRest(CaptureRequest a, CaptureRequest b, int fileResult, Unit _) =>
        fileResult > 0 ? fileResult : CompareFromScale(LanguagePrimitives.GenericComparer, a, b);

    /// <summary>
    /// Orders by window title and then by file, both ordinally, before handing the remaining
    /// seventeen fields to CompareFromScale.
    /// </summary>
    internal static int CompareCaptureWith(IComparer comp, CaptureRequest a, CaptureRequest b, Unit _)
    {
        int c = string.CompareOrdinal(a.windowTitle, b.windowTitle);
        if (c != 0) return c;
        c = string.CompareOrdinal(a.file, b.file);
        if (c != 0) return c;
        return CompareFromScale(comp, a, b);
    }

    /// <summary>
    /// Each test assigns c and returns it when it is nonzero, so the field order here is the sort
    /// order. For example, two requests that differ in cropMargin and cropWidth sort by cropMargin
    /// alone. A new field must go into this method and into the hash and equality helpers, so that
    /// all three stay consistent.
    /// </summary>
    static int CompareFromScale(IComparer comp, CaptureRequest a, CaptureRequest b)
    {
        int c;
        if ((c = Compare(comp, a.scale, b.scale)) != 0) return c;
        if ((c = Compare(comp, a.includePopups, b.includePopups)) != 0) return c;
        if ((c = Compare(comp, a.crop, b.crop)) != 0) return c;
        if ((c = Compare(comp, a.cropMargin, b.cropMargin)) != 0) return c;
        if ((c = Compare(comp, a.cropFromSelectedIn, b.cropFromSelectedIn)) != 0) return c;
        if ((c = Compare(comp, a.cropOffsetTop, b.cropOffsetTop)) != 0) return c;
        if ((c = Compare(comp, a.cropHeight, b.cropHeight)) != 0) return c;
        if ((c = Compare(comp, a.cropOffsetLeft, b.cropOffsetLeft)) != 0) return c;
        if ((c = Compare(comp, a.cropWidth, b.cropWidth)) != 0) return c;
        if ((c = Compare(comp, a.wholeText, b.wholeText)) != 0) return c;
        if ((c = Compare(comp, a.cropWithPopups, b.cropWithPopups)) != 0) return c;
        if ((c = Compare(comp, a.cropCutOut, b.cropCutOut)) != 0) return c;
        if ((c = Compare(comp, a.hide, b.hide)) != 0) return c;
        if ((c = Compare(comp, a.collapse, b.collapse)) != 0) return c;
        if ((c = Compare(comp, a.replaceText, b.replaceText)) != 0) return c;
        if ((c = Compare(comp, a.clearFocus, b.clearFocus)) != 0) return c;
        return Compare(comp, a.anchors, b.anchors);
    }

    /// <summary>
    /// Mixes all nineteen fields, anchors first and windowTitle last, the reverse of the comparison
    /// order. Equal requests give equal hashes only while this list covers every field the equality
    /// helpers compare.
    /// </summary>
    internal static int HashCapture(IEqualityComparer comp, CaptureRequest a, Unit _)
    {
        int hash = 0;
        hash = Hash(comp, hash, a.anchors);
        hash = Hash(comp, hash, a.clearFocus);
        hash = Hash(comp, hash, a.replaceText);
        hash = Hash(comp, hash, a.collapse);
        hash = Hash(comp, hash, a.hide);
        hash = Hash(comp, hash, a.cropCutOut);
        hash = Hash(comp, hash, a.cropWithPopups);
        hash = Hash(comp, hash, a.wholeText);
        hash = Hash(comp, hash, a.cropWidth);
        hash = Hash(comp, hash, a.cropOffsetLeft);
        hash = Hash(comp, hash, a.cropHeight);
        hash = Hash(comp, hash, a.cropOffsetTop);
        hash = Hash(comp, hash, a.cropFromSelectedIn);
        hash = Hash(comp, hash, a.cropMargin);
        hash = Hash(comp, hash, a.crop);
        hash = Hash(comp, hash, a.includePopups);
        hash = Hash(comp, hash, a.scale);
        hash = Hash(comp, hash, a.file);
        return Hash(comp, hash, a.windowTitle);
    }

    /// <summary>The fields after Scale, with the comparer's equality (NaN unequal to itself).</summary>
    internal static bool EqualsCaptureRestWith(CaptureRequest a, CaptureRequest b, IEqualityComparer comp, Unit _) =>
        a.includePopups == b.includePopups
        && GenericEqualityWithComparerIntrinsic(comp, a.crop, b.crop)
        && a.cropMargin == b.cropMargin
        && GenericEqualityWithComparerIntrinsic(comp, a.cropFromSelectedIn, b.cropFromSelectedIn)
        && a.cropOffsetTop == b.cropOffsetTop
        && GenericEqualityWithComparerIntrinsic(comp, a.cropHeight, b.cropHeight)
        && a.cropOffsetLeft == b.cropOffsetLeft
        && GenericEqualityWithComparerIntrinsic(comp, a.cropWidth, b.cropWidth)
        && a.wholeText == b.wholeText
        && a.cropWithPopups == b.cropWithPopups
        && a.cropCutOut == b.cropCutOut
        && GenericEqualityWithComparerIntrinsic(comp, a.hide, b.hide)
        && GenericEqualityWithComparerIntrinsic(comp, a.collapse, b.collapse)
        && GenericEqualityWithComparerIntrinsic(comp, a.replaceText, b.replaceText)
        && a.clearFocus == b.clearFocus
        && GenericEqualityWithComparerIntrinsic(comp, a.anchors, b.anchors);

    /// <summary>The fields after Scale, with F# equality (NaN equal to itself).</summary>
    internal static bool EqualsCaptureRest(CaptureRequest a, CaptureRequest b, Unit _) =>
        a.includePopups == b.includePopups
        && GenericEqualityERIntrinsic(a.crop, b.crop)
        && a.cropMargin.Equals(b.cropMargin)
        && GenericEqualityERIntrinsic(a.cropFromSelectedIn, b.cropFromSelectedIn)
        && a.cropOffsetTop.Equals(b.cropOffsetTop)
        && GenericEqualityERIntrinsic(a.cropHeight, b.cropHeight)
        && a.cropOffsetLeft.Equals(b.cropOffsetLeft)
        && GenericEqualityERIntrinsic(a.cropWidth, b.cropWidth)
        && a.wholeText == b.wholeText
        && a.cropWithPopups == b.cropWithPopups
        && a.cropCutOut == b.cropCutOut
        && GenericEqualityERIntrinsic(a.hide, b.hide)
        && GenericEqualityERIntrinsic(a.collapse, b.collapse)
        && GenericEqualityERIntrinsic(a.replaceText, b.replaceText)
        && a.clearFocus == b.clearFocus
        && GenericEqualityERIntrinsic(a.anchors, b.anchors);
}
