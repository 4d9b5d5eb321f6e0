/*
 * Models the action areas of a page as a binary tree of three cases. The cases are an empty case,
 * a single area, and a sequence joining two PageActionArea values. A single area bundles an
 * Identifier, the PageAction tree of its actions, a Property and its positions, so this type sits
 * one level above PageAction and holds whole action trees in its leaves. Cases are built only
 * through the static factories and the shared empty instance. Equals and GetHashCode branch on the
 * stored tag and then compare or hash the case's tuple through the supplied comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The action areas of a page.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class PageActionArea : IEquatable<PageActionArea>, IStructuralEquatable
{
    /// <summary>
    /// The constant values must stay equal to the tags the case constructors pass, because Equals
    /// and GetHashCode branch on those numbers.
    /// </summary>
    public static class Tags
    {
        public const int PageActionAreaEmpty = 0;
        public const int PageActionArea = 1;
        public const int PageActionAreaSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The single shared empty case returned by PageActionAreaEmpty.
    /// </summary>
    internal static readonly PageActionArea _unique_PageActionAreaEmpty = new _PageActionAreaEmpty();

    /// <summary>
    /// Internal, so only this assembly can add cases, and the tag given here selects the cast used
    /// by the equality and hash code.
    /// </summary>
    internal PageActionArea(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageActionArea PageActionAreaEmpty => _unique_PageActionAreaEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionAreaEmpty => _tag == 0;

    /// <summary>
    /// All four tuple parts, including the nested PageAction tree, the Property and the positions,
    /// take part in equality and hashing. Two areas with the same identifier but different actions
    /// are therefore unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PageActionArea NewPageActionArea(ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>> item) => new _PageActionArea(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionArea => _tag == 1;

    /// <summary>
    /// The halves are stored as given, with no null check and no flattening, so how the areas are
    /// grouped is part of the value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PageActionArea NewPageActionAreaSequence(ValueTuple<PageActionArea, PageActionArea> item) => new PageActionAreaSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionAreaSequence => _tag == 2;

    [Serializable]
    internal sealed class _PageActionAreaEmpty : PageActionArea
    {
        internal _PageActionAreaEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _PageActionArea : PageActionArea
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>> item;

        internal _PageActionArea(ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageActionAreaSequence : PageActionArea
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<PageActionArea, PageActionArea> item;

        internal PageActionAreaSequence(ValueTuple<PageActionArea, PageActionArea> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<PageActionArea, PageActionArea> Item => item;
    }

    public bool Equals(PageActionArea obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Comparing tags first guarantees that both casts below see the case class that matches
        // the tag.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageActionArea)this;
                var b = (_PageActionArea)obj;
                // Compares all four parts, so the comparison descends into the area's whole
                // PageAction tree.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PageActionAreaSequence)this;
                var b = (PageActionAreaSequence)obj;
                // Each half is compared through the same comparer, which reaches nested areas in
                // turn.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageActionArea, PageActionArea>>(comp, a.item, b.item);
            }
            // Only the data-free empty case reaches here, so two empty areas are always equal.
            default:
                return true;
        }
    }

    public bool Equals(PageActionArea obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageActionArea o && Equals(o, comp);

    /// <summary>
    /// Sealed, so the case classes inherit this comparison and cannot replace it.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageActionArea o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageActionArea)this;
                // The tag seeds num so that cases with equal content hashes still differ. Here the
                // shift term is (1 << 6) + (1 >> 2) = 64, giving -1640531527 + h + 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, PageAction, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PageActionAreaSequence)this;
                // For a sequence the seed 2 gives a shift term of (2 << 6) + (2 >> 2) = 128.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageActionArea, PageActionArea>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case returns its tag, 0, as the whole hash.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Supplies the text that the DebuggerDisplay attributes on the base and on the case
        // classes show.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActionArea, string>>(new PrintfFormat<FSharpFunc<PageActionArea, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Formats the value in F# "%+A" structured style, showing the case and its nested
        // contents.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActionArea, string>>(new PrintfFormat<FSharpFunc<PageActionArea, string>, Unit, string, string, PageActionArea>("%+A")).Invoke(this);
    }
}
