/*
 * Models the actions of an action area or group as a binary tree with three cases. The cases are
 * an empty case, a single action carrying a ConcretePageAction with its positions, and a sequence
 * joining two PageAction values. The abstract base holds the case tag, and each case is a nested
 * subclass built only through the static factories and the shared empty instance. Every equality
 * and hash call branches on that tag before it casts to the case class. Because comparison is
 * structural, the way sequences are nested and any empty leaves count toward equality.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The actions of an action area or group.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class PageAction : IEquatable<PageAction>, IStructuralEquatable
{
    /// <summary>
    /// These constants equal the _tag values the case constructors pass to the base, so callers can
    /// switch on Tag by name.
    /// </summary>
    public static class Tags
    {
        public const int PageActionEmpty = 0;
        public const int PageAction = 1;
        public const int PageActionSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// One shared instance serves as the empty case, and PageActionEmpty always returns it.
    /// </summary>
    internal static readonly PageAction _unique_PageActionEmpty = new _PageActionEmpty();

    /// <summary>
    /// Internal, so cases can be created only inside this assembly; the tag passed here decides how
    /// Equals and GetHashCode cast the object.
    /// </summary>
    internal PageAction(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageAction PageActionEmpty => _unique_PageActionEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionEmpty => _tag == 0;

    /// <summary>
    /// The positions travel inside the tuple, so they take part in equality and hashing along with
    /// the action itself.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PageAction NewPageAction(ValueTuple<ConcretePageAction, ImmutableArray<Position>> item) => new _PageAction(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageAction => _tag == 1;

    /// <summary>
    /// Neither half is checked for null or flattened, so Sequence(Sequence(a, b), c) and
    /// Sequence(a, Sequence(b, c)) are different values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PageAction NewPageActionSequence(ValueTuple<PageAction, PageAction> item) => new PageActionSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageActionSequence => _tag == 2;

    [Serializable]
    internal sealed class _PageActionEmpty : PageAction
    {
        internal _PageActionEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _PageAction : PageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ConcretePageAction, ImmutableArray<Position>> item;

        internal _PageAction(ValueTuple<ConcretePageAction, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ConcretePageAction, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class PageActionSequence : PageAction
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<PageAction, PageAction> item;

        internal PageActionSequence(ValueTuple<PageAction, PageAction> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<PageAction, PageAction> Item => item;
    }

    public bool Equals(PageAction obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The tags must match before the casts below, because each cast would throw if the runtime
        // case differed.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageAction)this;
                var b = (_PageAction)obj;
                // Compares the action and its positions as one tuple through the supplied
                // comparer.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ConcretePageAction, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (PageActionSequence)this;
                var b = (PageActionSequence)obj;
                // Both halves are compared through the same comparer, which reaches nested
                // PageAction values in turn.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageAction, PageAction>>(comp, a.item, b.item);
            }
            // Only the empty case is left, and it carries no data, so any two empties are equal
            // whatever their instances.
            default:
                return true;
        }
    }

    public bool Equals(PageAction obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageAction o && Equals(o, comp);

    /// <summary>
    /// Sealed so that no case class can bypass the tag-based comparison.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageAction o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_PageAction)this;
                // Seeding num with the tag keeps an action apart from a sequence whose contents
                // hash the same. With num = 1 the shift term is (1 << 6) + (1 >> 2) = 64, giving
                // -1640531527 + h + 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ConcretePageAction, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (PageActionSequence)this;
                // For a sequence num = 2, so the shift term is (2 << 6) + (2 >> 2) = 128 instead
                // of 64.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageAction, PageAction>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0, with no mixing.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Supplies the text that the DebuggerDisplay attributes on the base and on the case
        // classes show.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageAction, string>>(new PrintfFormat<FSharpFunc<PageAction, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case name and its fields in F# structured form.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageAction, string>>(new PrintfFormat<FSharpFunc<PageAction, string>, Unit, string, string, PageAction>("%+A")).Invoke(this);
    }
}
