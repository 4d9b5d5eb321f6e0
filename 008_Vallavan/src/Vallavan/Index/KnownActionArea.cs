/*
 * Models the page action areas as a closed set of cases keyed by an integer tag. Tags 0 to 9 each
 * have one shared instance. Tag 10 is the AreaasUnknown subclass, which carries a number and is
 * built fresh on every call. AreaName gives the AL spelling, writes a numbered area as Category
 * followed by its number, and ToString returns it. Equality, hashing and ordering go by the tag
 * first and, for tag 10, by the carried number.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

/// <summary>An action area of a page that AL defines; the numbered areas carry their number.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public class KnownActionArea : IEquatable<KnownActionArea>, IComparable<KnownActionArea>, IComparable
{
    /// <summary>
    /// These constants equal the tags the instances are built with and the Is properties test, so a
    /// switch on Tag can use them; change both together.
    /// </summary>
    public static class Tags
    {
        public const int RequestPageActionsArea = 0;
        public const int AreaasPage = 1;
        public const int AreaasRequestPage = 2;
        public const int AreaasProcessingOnly = 3;
        public const int AreaasReportPromptOptions = 4;
        public const int AreaasReportRequestPage = 5;
        public const int AreaasUIStart = 6;
        public const int AreaasUIEnd = 7;
        public const int AreaasWebPage = 8;
        public const int AreaasWebRequestPage = 9;
        public const int AreaasUnknown = 10;
    }

    /// <summary>
    /// Internal, so only this assembly builds cases, and the tag is fixed for the object's life.
    /// </summary>
    internal KnownActionArea(int tag) => Tag = tag;

    public int Tag { get; }

    /// <summary>
    /// Each data-less case is one cached instance, so its static property always hands back the
    /// same object, though Equals does not rely on that.
    /// </summary>
    internal static readonly KnownActionArea _unique_RequestPageActionsArea = new(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static KnownActionArea RequestPageActionsArea => _unique_RequestPageActionsArea;
    public bool IsRequestPageActionsArea => Tag == 0;

    internal static readonly KnownActionArea _unique_AreaasPage = new(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static KnownActionArea AreaasPage => _unique_AreaasPage;
    public bool IsAreaasPage => Tag == 1;

    internal static readonly KnownActionArea _unique_AreaasRequestPage = new(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static KnownActionArea AreaasRequestPage => _unique_AreaasRequestPage;
    public bool IsAreaasRequestPage => Tag == 2;

    internal static readonly KnownActionArea _unique_AreaasProcessingOnly = new(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static KnownActionArea AreaasProcessingOnly => _unique_AreaasProcessingOnly;
    public bool IsAreaasProcessingOnly => Tag == 3;

    internal static readonly KnownActionArea _unique_AreaasReportPromptOptions = new(4);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static KnownActionArea AreaasReportPromptOptions => _unique_AreaasReportPromptOptions;
    public bool IsAreaasReportPromptOptions => Tag == 4;

    internal static readonly KnownActionArea _unique_AreaasReportRequestPage = new(5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static KnownActionArea AreaasReportRequestPage => _unique_AreaasReportRequestPage;
    public bool IsAreaasReportRequestPage => Tag == 5;

    internal static readonly KnownActionArea _unique_AreaasUIStart = new(6);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static KnownActionArea AreaasUIStart => _unique_AreaasUIStart;
    public bool IsAreaasUIStart => Tag == 6;

    internal static readonly KnownActionArea _unique_AreaasUIEnd = new(7);
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static KnownActionArea AreaasUIEnd => _unique_AreaasUIEnd;
    public bool IsAreaasUIEnd => Tag == 7;

    internal static readonly KnownActionArea _unique_AreaasWebPage = new(8);
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static KnownActionArea AreaasWebPage => _unique_AreaasWebPage;
    public bool IsAreaasWebPage => Tag == 8;

    internal static readonly KnownActionArea _unique_AreaasWebRequestPage = new(9);
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static KnownActionArea AreaasWebRequestPage => _unique_AreaasWebRequestPage;
    public bool IsAreaasWebRequestPage => Tag == 9;

    /// <summary>
    /// Both this factory and NewIndexed below build a new AreaasUnknown with tag 10 on every call
    /// and check no range, so NewIndexed(0) gives an area named Category0 that is not equal to
    /// RequestPageActionsArea, whose tag is 0.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static KnownActionArea NewAreaasUnknown(int item) => new AreaasUnknown(item);

    /// <summary>The numbered area, as the area enumeration builds it.</summary>
    public static KnownActionArea NewIndexed(int item) => new AreaasUnknown(item);

    public bool IsAreaasUnknown => Tag == 10;

    [Serializable]
    public sealed class AreaasUnknown : KnownActionArea
    {
        /// <summary>
        /// The area number; it takes part in AreaName, Equals, GetHashCode and CompareTo.
        /// </summary>
        internal readonly int item;
        internal AreaasUnknown(int item) : base(10) => this.item = item;
        [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
        public int Item => item;
    }

    /// <summary>Every area, the numbered ones from 4 to 20.</summary>
    public static System.Collections.Generic.IEnumerable<KnownActionArea> All =>
        new App.NameResolution.KnownActionAreaSequences.KnownActionAreaSequence(null, null, 0, null);

    /// <summary>The area name as written in AL.</summary>
    public string AreaName => Tag switch
    {
        0 => "RequestPageActions",
        1 => "Page",
        2 => "RequestPage",
        3 => "ProcessingOnly",
        4 => "ReportPromptOptions",
        5 => "ReportRequestPage",
        6 => "UIStart",
        7 => "UIEnd",
        8 => "WebPage",
        9 => "WebRequestPage",
        _ => "Category" + ((AreaasUnknown)this).item,
    };

    /// <summary>
    /// Tags are compared first, and the casts run only when both are 10, which relies on tag 10
    /// belonging only to AreaasUnknown; then the numbers decide, e.g. NewIndexed(5) equals
    /// NewAreaasUnknown(5) but not NewIndexed(6). Null gives false.
    /// </summary>
    public bool Equals(KnownActionArea other) => other is not null && Tag == other.Tag && (this is not AreaasUnknown || ((AreaasUnknown)this).item == ((AreaasUnknown)other).item);

    /// <summary>
    /// Any object that is not a KnownActionArea, including null, gives false rather than throwing.
    /// </summary>
    public override bool Equals(object obj) => Equals(obj as KnownActionArea);

    /// <summary>
    /// Multiplication binds tighter than XOR, so the hash is (Tag * 397) ^ number: UIStart gives
    /// 2382, numbered area 5 gives 3970 ^ 5 = 3975.
    /// </summary>
    public override int GetHashCode() => Tag * 397 ^ (this is AreaasUnknown u ? u.item : 0);

    /// <summary>
    /// The ten named areas sort first in tag order, then all numbered areas by number; null sorts
    /// before every area.
    /// </summary>
    public int CompareTo(KnownActionArea other) => other is null ? 1 : Tag != other.Tag ? Tag.CompareTo(other.Tag) : this is AreaasUnknown u ? u.item.CompareTo(((AreaasUnknown)other).item) : 0;

    /// <summary>
    /// Null reaches the typed overload and returns 1; a non-null object of another type makes the
    /// cast throw InvalidCastException.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((KnownActionArea)obj);

    /// <summary>The structural forms that F# comparers call; the area compares by its own value.</summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((KnownActionArea)obj);

    /// <summary>
    /// The supplied comparer is ignored; equality is the plain one above, and the hash below
    /// matches it.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as KnownActionArea);

    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();

    public override string ToString() => AreaName;
}
