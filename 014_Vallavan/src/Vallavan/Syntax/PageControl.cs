/*
 * Models the controls of a page area or group as a binary tree of three cases. The cases are an
 * empty case, a single control holding a ConcretePageControl with its positions, and a sequence
 * joining two PageControl values. It mirrors PageAction case for case, with controls in place of
 * actions. The base stores the tag, the case classes are made only through the static factories
 * and the shared empty value, and equality and hashing dispatch on the tag before touching case
 * data. Comparison is structural, so nesting order, empty leaves and positions all affect
 * equality.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The controls of a page area or group.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class PageControl : IEquatable<PageControl>, IStructuralEquatable
{
    /// <summary>
    /// These values must match the tags passed by the case constructors, because the switches below
    /// test the raw numbers.
    /// </summary>
    public static class Tags
    {
        public const int PageControlEmpty = 0;
        public const int PageControl = 1;
        public const int PageControlSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The shared instance that PageControlEmpty always returns.
    /// </summary>
    internal static readonly PageControl _unique_PageControlEmpty = new _PageControlEmpty();

    /// <summary>
    /// Internal, so new cases cannot come from outside the assembly; the tag chosen here fixes
    /// which cast Equals and GetHashCode apply.
    /// </summary>
    internal PageControl(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageControl PageControlEmpty => _unique_PageControlEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlEmpty => _tag == 0;

    /// <summary>
    /// The control and its positions are stored as one tuple, and both take part in equality and
    /// hashing.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PageControl NewPageControl(ValueTuple<ConcretePageControl, ImmutableArray<Position>> item) => new _PageControl(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControl => _tag == 1;

    /// <summary>
    /// The halves are not checked for null or flattened, so differently grouped sequences of the
    /// same controls are unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PageControl NewPageControlSequence(ValueTuple<PageControl, PageControl> item) => new PageControlSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageControlSequence => _tag == 2;

    [Serializable]
    internal sealed class _PageControlEmpty : PageControl
    {
        internal _PageControlEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _PageControl : PageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcretePageControl, ImmutableArray<Position>> item;

        internal _PageControl(ValueTuple<ConcretePageControl, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcretePageControl, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageControlSequence : PageControl
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<PageControl, PageControl> item;

        internal PageControlSequence(ValueTuple<PageControl, PageControl> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<PageControl, PageControl> Item => item;
    }

    public bool Equals(PageControl obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag mismatch returns early, which also keeps the casts below from failing.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageControl)this;
                var b = (_PageControl)obj;
                // Compares control and positions through the supplied comparer in one tuple
                // comparison.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcretePageControl, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PageControlSequence)this;
                var b = (PageControlSequence)obj;
                // The comparer is applied to both halves and so reaches nested controls at any
                // depth.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageControl, PageControl>>(comp, a.item, b.item);
            }
            // The empty case has no fields, so tag equality alone decides it.
            default:
                return true;
        }
    }

    public bool Equals(PageControl obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageControl o && Equals(o, comp);

    /// <summary>
    /// Sealed so the case classes cannot override this tag-based comparison.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageControl o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageControl)this;
                // The tag seeds num so that a single control and a sequence with matching content
                // hashes differ. For this case the shift term is (1 << 6) + (1 >> 2) = 64, giving
                // -1640531527 + h + 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcretePageControl, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PageControlSequence)this;
                // The seed 2 yields a shift term of (2 << 6) + (2 >> 2) = 128 for sequences.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageControl, PageControl>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Empty returns its tag, 0, directly.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Gives the DebuggerDisplay attributes on the base and on the case classes their text.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControl, string>>(new PrintfFormat<FSharpFunc<PageControl, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Shows the case and its contents in F# "%+A" structured form.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageControl, string>>(new PrintfFormat<FSharpFunc<PageControl, string>, Unit, string, string, PageControl>("%+A")).Invoke(this);
    }
}
