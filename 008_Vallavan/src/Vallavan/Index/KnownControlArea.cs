/*
 * Models the page layout areas as eight fixed cases, each a single shared instance identified by a
 * tag from 0 to 7. AreaName gives the AL spelling and ToString returns it. No case carries data,
 * so equality, hashing and ordering look at the tag alone.
 */
using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

/// <summary>A control area of a page layout that AL defines.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public class KnownControlArea : IEquatable<KnownControlArea>, IComparable<KnownControlArea>, IComparable
{
    /// <summary>
    /// These match the tags the shared instances below are built with and the Is properties test;
    /// keep them in step.
    /// </summary>
    public static class Tags
    {
        public const int ContentArea = 0;
        public const int RequestFormArea = 1;
        public const int ProcessingRulesArea = 2;
        public const int FactBoxesArea = 3;
        public const int RoleCenterArea = 4;
        public const int PromptArea = 5;
        public const int PromptOptionsArea = 6;
        public const int SystemArea = 7;
    }

    /// <summary>
    /// Internal, so outside this assembly the eight static properties are the only way to get a
    /// value.
    /// </summary>
    internal KnownControlArea(int tag) => Tag = tag;

    public int Tag { get; }

    /// <summary>
    /// Cached once, so ContentArea and the others return the same object on every read.
    /// </summary>
    internal static readonly KnownControlArea _unique_ContentArea = new(0);
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static KnownControlArea ContentArea => _unique_ContentArea;
    public bool IsContentArea => Tag == 0;

    internal static readonly KnownControlArea _unique_RequestFormArea = new(1);
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static KnownControlArea RequestFormArea => _unique_RequestFormArea;
    public bool IsRequestFormArea => Tag == 1;

    internal static readonly KnownControlArea _unique_ProcessingRulesArea = new(2);
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static KnownControlArea ProcessingRulesArea => _unique_ProcessingRulesArea;
    public bool IsProcessingRulesArea => Tag == 2;

    internal static readonly KnownControlArea _unique_FactBoxesArea = new(3);
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static KnownControlArea FactBoxesArea => _unique_FactBoxesArea;
    public bool IsFactBoxesArea => Tag == 3;

    internal static readonly KnownControlArea _unique_RoleCenterArea = new(4);
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static KnownControlArea RoleCenterArea => _unique_RoleCenterArea;
    public bool IsRoleCenterArea => Tag == 4;

    internal static readonly KnownControlArea _unique_PromptArea = new(5);
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static KnownControlArea PromptArea => _unique_PromptArea;
    public bool IsPromptArea => Tag == 5;

    internal static readonly KnownControlArea _unique_PromptOptionsArea = new(6);
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static KnownControlArea PromptOptionsArea => _unique_PromptOptionsArea;
    public bool IsPromptOptionsArea => Tag == 6;

    internal static readonly KnownControlArea _unique_SystemArea = new(7);
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static KnownControlArea SystemArea => _unique_SystemArea;
    public bool IsSystemArea => Tag == 7;

    /// <summary>The area name as written in AL.</summary>
    public string AreaName => Tag switch
    {
        0 => "Content",
        1 => "RequestForm",
        2 => "ProcessingRules",
        3 => "FactBoxes",
        4 => "RoleCenter",
        5 => "Prompt",
        6 => "PromptOptions",
        7 => "System",
        _ => "",
    };

    /// <summary>
    /// Equal exactly when the tags match; null gives false.
    /// </summary>
    public bool Equals(KnownControlArea other) => other is not null && Tag == other.Tag;

    public override bool Equals(object obj) => Equals(obj as KnownControlArea);

    /// <summary>
    /// Tag times 397, e.g. FactBoxesArea gives 1191; the eight tags give eight different hashes.
    /// </summary>
    public override int GetHashCode() => Tag * 397;

    /// <summary>
    /// Orders by tag, so Content (0) sorts before System (7); null sorts before any area.
    /// </summary>
    public int CompareTo(KnownControlArea other) => other is null ? 1 : Tag != other.Tag ? Tag.CompareTo(other.Tag) : 0;

    /// <summary>
    /// Null reaches the typed overload and returns 1; an object of another type makes the cast
    /// throw.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((KnownControlArea)obj);

    /// <summary>The structural forms that F# comparers call; the area compares by its own value.</summary>
    public int CompareTo(object obj, System.Collections.IComparer comp) => CompareTo((KnownControlArea)obj);

    /// <summary>
    /// The supplied comparer is ignored and equality stays by tag.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp) => Equals(obj as KnownControlArea);

    public int GetHashCode(System.Collections.IEqualityComparer comp) => GetHashCode();

    public override string ToString() => AreaName;
}
