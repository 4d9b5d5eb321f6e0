/*
 * Holds the view changes of a page extension as a tree with three cases. ViewChangeEmpty stands
 * for none, the ViewChange case holds one concrete change paired with its source positions, and
 * ViewChangeSequence joins two ViewChange values. A run of changes is therefore built by nesting
 * sequences, and code that walks it must recurse into both halves and pass over empties. Equality
 * and hashing compare the case tag first, then the payload with F# structural comparison, and the
 * positions are part of that compared payload. For a sequence the comparison recurses into both
 * halves through these same methods, so its cost grows with the size of the tree.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The view changes of a page extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ViewChange : IEquatable<ViewChange>, IStructuralEquatable
{
    /// <summary>
    /// Values stored in _tag; Equals and GetHashCode switch on them, so each must match the number
    /// its case passes to the base constructor.
    /// </summary>
    public static class Tags
    {
        public const int ViewChangeEmpty = 0;
        public const int ViewChange = 1;
        public const int ViewChangeSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// ViewChangeEmpty always returns this one shared instance.
    /// </summary>
    internal static readonly ViewChange _unique_ViewChangeEmpty = new _ViewChangeEmpty();

    internal ViewChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ViewChange ViewChangeEmpty => _unique_ViewChangeEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsViewChangeEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ViewChange NewViewChange(ValueTuple<ConcreteViewChange, ImmutableArray<Position>> item) => new _ViewChange(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsViewChange => _tag == 1;

    /// <summary>
    /// Either half may itself be a sequence or ViewChangeEmpty, and nothing here flattens the
    /// nesting. For example, Sequence(Sequence(a, b), c) and Sequence(a, Sequence(b, c)) hold the
    /// same changes but are not equal: their first halves have tags 2 and 1.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ViewChange NewViewChangeSequence(ValueTuple<ViewChange, ViewChange> item) => new ViewChangeSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsViewChangeSequence => _tag == 2;

    [Serializable]
    internal sealed class _ViewChangeEmpty : ViewChange
    {
        internal _ViewChangeEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ViewChange : ViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcreteViewChange, ImmutableArray<Position>> item;

        internal _ViewChange(ValueTuple<ConcreteViewChange, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcreteViewChange, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ViewChangeSequence : ViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ViewChange, ViewChange> item;

        internal ViewChangeSequence(ValueTuple<ViewChange, ViewChange> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ViewChange, ViewChange> Item => item;
    }

    public bool Equals(ViewChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag mismatch ends the comparison, so an empty change never equals a single-change or
        // sequence value.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ViewChange)this;
                var b = (_ViewChange)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcreteViewChange, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ViewChangeSequence)this;
                var b = (ViewChangeSequence)obj;
                // Comparing the pair calls back into Equals on each half with the same comparer,
                // so nested sequences compare recursively and separate instances with the same
                // structure are equal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ViewChange, ViewChange>>(comp, a.item, b.item);
            }
            // ViewChangeEmpty carries no data, so matching tags suffice.
            default:
                return true;
        }
    }

    public bool Equals(ViewChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ViewChange o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ViewChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ViewChange)this;
                // With num = 1, (1 << 6) + (1 >> 2) is 64, giving -1640531527 + hash(item) + 64.
                // The sequence case below seeds with 2 and adds (2 << 6) + (2 >> 2) = 128 instead,
                // keeping the two cases apart.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcreteViewChange, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ViewChangeSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ViewChange, ViewChange>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViewChange, string>>(new PrintfFormat<FSharpFunc<ViewChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViewChange, string>>(new PrintfFormat<FSharpFunc<ViewChange, string>, Unit, string, string, ViewChange>("%+A")).Invoke(this);
    }
}
