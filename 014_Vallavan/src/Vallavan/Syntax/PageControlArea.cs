/*
 * Models the areas of a page layout as a binary tree of three cases. The cases are an empty case,
 * a single area, and a sequence joining two PageControlArea values. A single area carries an
 * Identifier, the PageControl tree of its controls, a Property and its positions, so each leaf
 * holds a whole control tree. It mirrors PageActionArea with controls in place of actions. Cases
 * come only from the static factories and the shared empty instance. Equality and hashing branch
 * on the tag, then compare or hash the case tuple through the comparer that is passed in.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The areas of a page layout.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class PageControlArea : IEquatable<PageControlArea>, IStructuralEquatable
{
    /// <summary>
    /// The values are tied to the tags given by the case constructors, and Equals and GetHashCode
    /// rely on that match.
    /// </summary>
    public static class Tags
    {
        public const int PageControlAreaEmpty = 0;
        public const int PageControlArea = 1;
        public const int PageControlAreaSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The single empty value that PageControlAreaEmpty hands out.
    /// </summary>
    internal static readonly PageControlArea _unique_PageControlAreaEmpty = new _PageControlAreaEmpty();

    /// <summary>
    /// Internal, so only this assembly can define cases; the tag set here decides how each instance
    /// is cast during comparison.
    /// </summary>
    internal PageControlArea(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageControlArea PageControlAreaEmpty => _unique_PageControlAreaEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlAreaEmpty => _tag == 0;

    /// <summary>
    /// Identifier, control tree, Property and positions are all compared and hashed. Two areas that
    /// differ only in position are therefore unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PageControlArea NewPageControlArea(ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>> item) => new _PageControlArea(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlArea => _tag == 1;

    /// <summary>
    /// Stored without null checks or flattening, so grouping is part of the value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PageControlArea NewPageControlAreaSequence(ValueTuple<PageControlArea, PageControlArea> item) => new PageControlAreaSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlAreaSequence => _tag == 2;

    [Serializable]
    internal sealed class _PageControlAreaEmpty : PageControlArea
    {
        internal _PageControlAreaEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _PageControlArea : PageControlArea
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>> item;

        internal _PageControlArea(ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageControlAreaSequence : PageControlArea
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<PageControlArea, PageControlArea> item;

        internal PageControlAreaSequence(ValueTuple<PageControlArea, PageControlArea> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<PageControlArea, PageControlArea> Item => item;
    }

    public bool Equals(PageControlArea obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Tags are checked before the casts, because a cast to the wrong case class would throw.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageControlArea)this;
                var b = (_PageControlArea)obj;
                // Descends into the area's whole PageControl tree as part of comparing the
                // four-part tuple.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PageControlAreaSequence)this;
                var b = (PageControlAreaSequence)obj;
                // Both halves go through the same comparer, which reaches nested areas at any
                // depth.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageControlArea, PageControlArea>>(comp, a.item, b.item);
            }
            // Only the field-less empty case remains, so matching tags already mean equal.
            default:
                return true;
        }
    }

    public bool Equals(PageControlArea obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageControlArea o && Equals(o, comp);

    /// <summary>
    /// Sealed so that every case shares this one tag-based comparison.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageControlArea o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageControlArea)this;
                // The tag seeds num so that cases with equal content hashes still differ. With 1
                // the shift term is (1 << 6) + (1 >> 2) = 64, giving -1640531527 + h + 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, PageControl, Property, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PageControlAreaSequence)this;
                // With 2 the shift term becomes (2 << 6) + (2 >> 2) = 128.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageControlArea, PageControlArea>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to 0, its tag.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Feeds the DebuggerDisplay attributes on the base and on the case classes.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControlArea, string>>(new PrintfFormat<FSharpFunc<PageControlArea, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Renders the area tree with F# "%+A" structured formatting.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControlArea, string>>(new PrintfFormat<FSharpFunc<PageControlArea, string>, Unit, string, string, PageControlArea>("%+A")).Invoke(this);
    }
}
