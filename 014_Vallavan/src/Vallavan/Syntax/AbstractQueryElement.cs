/*
 * Represents a query element as one of three cases: a data item, a column, or a filter. Each case
 * is a nested sealed class that passes its own tag to the base constructor and holds its parts as
 * a single ValueTuple. Equality and hashing switch on that tag and delegate to F# structural
 * comparison of the tuple, so two elements are equal only when they are the same case with equal
 * parts. Debugger display and ToString both render through the F# %A printer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A query data item (name, table, children), column (name, source field) or filter.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class AbstractQueryElement : IEquatable<AbstractQueryElement>, IStructuralEquatable
{
    /// <summary>
    /// These constants match the numbers each nested case passes to the base constructor, and the
    /// numbers the Is properties test. Changing one means changing all three places.
    /// </summary>
    public static class Tags
    {
        public const int QueryDataItem = 0;
        public const int QueryColumn = 1;
        public const int QueryFilter = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// The constructor is internal, so code outside the assembly creates values only through the
    /// New factory methods.
    /// </summary>
    internal AbstractQueryElement(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AbstractQueryElement NewQueryDataItem(ValueTuple<Identifier, ObjectReference, QueryElement, Property> item) => new QueryDataItem(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryDataItem => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AbstractQueryElement NewQueryColumn(ValueTuple<Identifier, FSharpOption<Identifier>, Property> item) => new QueryColumn(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryColumn => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static AbstractQueryElement NewQueryFilter(ValueTuple<Identifier, Identifier, Property> item) => new QueryFilter(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsQueryFilter => _tag == 2;

    /// <summary>
    /// Stores its parts in one readonly tuple, set once in the constructor and exposed as Item.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class QueryDataItem : AbstractQueryElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, ObjectReference, QueryElement, Property> item;

        internal QueryDataItem(ValueTuple<Identifier, ObjectReference, QueryElement, Property> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ValueTuple<Identifier, ObjectReference, QueryElement, Property> Item => item;
    }

    /// <summary>
    /// The second part is an FSharpOption, so a column may carry no source field (None).
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class QueryColumn : AbstractQueryElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, FSharpOption<Identifier>, Property> item;

        internal QueryColumn(ValueTuple<Identifier, FSharpOption<Identifier>, Property> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, FSharpOption<Identifier>, Property> Item => item;
    }

    /// <summary>
    /// A filter carries two Identifiers and a Property, packed into one tuple.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class QueryFilter : AbstractQueryElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Identifier, Property> item;

        internal QueryFilter(ValueTuple<Identifier, Identifier, Property> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Identifier, Identifier, Property> Item => item;
    }

    /// <summary>
    /// Returns false for null or for a different tag before any cast is made. A matching tag means
    /// the same nested class, so the casts cannot fail. The tuples are then compared part by part
    /// using the given comparer.
    /// </summary>
    public bool Equals(AbstractQueryElement obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (QueryDataItem)this;
                var b = (QueryDataItem)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, QueryElement, Property>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (QueryColumn)this;
                var b = (QueryColumn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, FSharpOption<Identifier>, Property>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (QueryFilter)this;
                var b = (QueryFilter)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Identifier, Property>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses the F# generic equality comparer, which is the same comparer that Equals(object) and
    /// GetHashCode() use. This keeps equality and hashing consistent.
    /// </summary>
    public bool Equals(AbstractQueryElement obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Any object that is not an AbstractQueryElement, including null, compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is AbstractQueryElement o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is AbstractQueryElement o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Starts num at the tag, then adds a fixed constant, the tuple hash, and (num &lt;&lt; 6) +
    /// (num &gt;&gt; 2). Each case therefore has a different starting offset, even when the tuple
    /// hashes are the same.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (QueryDataItem)this;
                num = 0;
                // For tag 0, num is 0, so the shift term is 0 and the result is -1640531527 plus
                // the tuple hash. In the default unchecked context, the sum wraps on overflow.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ObjectReference, QueryElement, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (QueryColumn)this;
                num = 1;
                // For tag 1, (1 << 6) + (1 >> 2) = 64 + 0 = 64, so the result is -1640531527 + h +
                // 64, where h is the tuple hash.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, FSharpOption<Identifier>, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (QueryFilter)this;
                num = 2;
                // For tag 2, the shift term is 128 + 0 = 128.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Sealed so that no case can override hashing apart from Equals.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The DebuggerDisplay attribute calls this method; nq shows the text without quotes. The
    /// %+0.8A format prints the value in F# structured form.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractQueryElement, string>>(new PrintfFormat<FSharpFunc<AbstractQueryElement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the value with the F# %A printer, so the output names the case and shows its parts.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AbstractQueryElement, string>>(new PrintfFormat<FSharpFunc<AbstractQueryElement, string>, Unit, string, string, AbstractQueryElement>("%+A")).Invoke(this);
    }
}
