/*
 * Represents the columns that a report extension adds as a binary tree: empty, a single column, or
 * two column sets joined in sequence. The empty case is one shared instance. The other cases are
 * sealed nested classes made by the factories, each carrying a tag fixed by its constructor.
 * Equality and hashing switch on that tag, look only at that case's payload, and go down into both
 * halves of a sequence so nested sets are compared part by part.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The columns added to a data item by a report extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReportColumns : IEquatable<ReportColumns>, IStructuralEquatable
{
    /// <summary>
    /// These values match _tag and Tag, so callers can switch on Tag instead of type tests.
    /// </summary>
    public static class Tags
    {
        public const int ReportColumnsEmpty = 0;
        public const int ReportColumn = 1;
        public const int ReportColumnsSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// This one object is what ReportColumnsEmpty always returns, so any two empties are the same
    /// reference.
    /// </summary>
    internal static readonly ReportColumns _unique_ReportColumnsEmpty = new _ReportColumnsEmpty();

    /// <summary>
    /// The base constructor is internal, and the tag passed in must match the subclass, because
    /// Equals and GetHashCode cast by tag.
    /// </summary>
    internal ReportColumns(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportColumns ReportColumnsEmpty => _unique_ReportColumnsEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportColumnsEmpty => _tag == 0;

    /// <summary>
    /// The global:: prefix is needed because the nested case class ReportColumn hides the top-level
    /// record of the same name inside this type.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportColumns NewReportColumn(global::Vallavan.Syntax.ReportColumn item) => new ReportColumn(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportColumn => _tag == 1;

    /// <summary>
    /// Sequences are not flattened. (a, (b, c)) and ((a, b), c) hold the same columns in the same
    /// order but compare unequal, and (Empty, x) does not equal x.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReportColumns NewReportColumnsSequence(ValueTuple<ReportColumns, ReportColumns> item) => new ReportColumnsSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportColumnsSequence => _tag == 2;

    [Serializable]
    internal sealed class _ReportColumnsEmpty : ReportColumns
    {
        internal _ReportColumnsEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportColumn : ReportColumns
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.ReportColumn item;

        internal ReportColumn(global::Vallavan.Syntax.ReportColumn item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public global::Vallavan.Syntax.ReportColumn Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportColumnsSequence : ReportColumns
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ReportColumns, ReportColumns> item;

        internal ReportColumnsSequence(ValueTuple<ReportColumns, ReportColumns> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ReportColumns, ReportColumns> Item => item;
    }

    public bool Equals(ReportColumns obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Once the tags are known to be equal, both objects are the same nested class, so the
        // casts below hold.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (ReportColumn)this;
                var b = (ReportColumn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Syntax.ReportColumn>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ReportColumnsSequence)this;
                var b = (ReportColumnsSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportColumns, ReportColumns>>(comp, a.item, b.item);
            }
            // Only the empty case reaches this branch with equal tags, and it has no payload to
            // compare.
            default:
                return true;
        }
    }

    public bool Equals(ReportColumns obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportColumns o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReportColumns o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // Each case seeds num with its tag. A single column uses num = 1, giving a shift term of
        // 64, so the result is -1640531527 + 64 + the column's hash. A sequence uses num = 2,
        // giving 128. The empty case returns its tag, 0.
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (ReportColumn)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Syntax.ReportColumn>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ReportColumnsSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportColumns, ReportColumns>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Equals and GetHashCode are sealed overrides, so every case shares these definitions and they
    /// stay consistent.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportColumns, string>>(new PrintfFormat<FSharpFunc<ReportColumns, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportColumns, string>>(new PrintfFormat<FSharpFunc<ReportColumns, string>, Unit, string, string, ReportColumns>("%+A")).Invoke(this);
    }
}
