/*
 * Holds either a report column or a report data item, each in its own sealed nested case class
 * made by NewColumn or NewDataItem. Unlike the column and data item sets, there is no empty case
 * and no shared instance: every factory call makes a new object. Equality and hashing check the
 * tag, then compare or hash the one payload the case holds, so a column never equals a data item.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A column or a data item inside a data item.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReportElement : IEquatable<ReportElement>, IStructuralEquatable
{
    /// <summary>
    /// These values match _tag and Tag, so a switch on Tag picks the case without type tests.
    /// </summary>
    public static class Tags
    {
        public const int Column = 0;
        public const int DataItem = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// The base constructor is internal, and the tag must match the subclass, because Equals and
    /// GetHashCode cast by tag.
    /// </summary>
    internal ReportElement(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportElement NewColumn(ReportColumn item) => new Column(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsColumn => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportElement NewDataItem(ReportDataItem item) => new DataItem(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDataItem => _tag == 1;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Column : ReportElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ReportColumn item;

        internal Column(ReportColumn item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ReportColumn Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DataItem : ReportElement
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ReportDataItem item;

        internal DataItem(ReportDataItem item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ReportDataItem Item => item;
    }

    public bool Equals(ReportElement obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A column and a data item have different tags, so they are unequal at this point, before
        // any payload is read.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Column)this;
                var b = (Column)obj;
                // The columns are compared with the comparer that was passed in, so nested
                // expressions and positions use the same rules.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportColumn>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (DataItem)this;
                var b = (DataItem)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportDataItem>(comp, a.item, b.item);
            }
            // This branch covers any tag other than 0 or 1, neither of which the two case classes
            // use.
            default:
                return true;
        }
    }

    public bool Equals(ReportElement obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportElement o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReportElement o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // Each case seeds num with its tag. For a column num is 0, so the shift term is 0 and the
        // result is -1640531527 plus the column's hash. For a data item num is 1, giving a shift
        // term of 64, so a column and a data item with equal payload hashes still get different
        // codes.
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Column)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReportColumn>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (DataItem)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReportDataItem>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Equals and GetHashCode are sealed overrides, so both cases share these definitions.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportElement, string>>(new PrintfFormat<FSharpFunc<ReportElement, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportElement, string>>(new PrintfFormat<FSharpFunc<ReportElement, string>, Unit, string, string, ReportElement>("%+A")).Invoke(this);
    }
}
