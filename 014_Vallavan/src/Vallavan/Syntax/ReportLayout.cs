/*
 * Holds the layouts of a rendering section as a three-case value: empty, a single layout pairing
 * an Identifier with a Property, and a sequence joining two layouts, so a list of layouts is a
 * tree of sequence nodes. Instances come from the static factories. Callers check Tag or an Is
 * property and cast to the case class to read Item. Equals and GetHashCode switch on the tag
 * first, then hand the payload tuple to an IEqualityComparer, which descends into both halves of a
 * sequence.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The layouts of a rendering section.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReportLayout : IEquatable<ReportLayout>, IStructuralEquatable
{
    /// <summary>
    /// These values must stay in step with the base constructor argument in each case class and
    /// with the UnionCase attribute numbers, since the switches below cast by tag.
    /// </summary>
    public static class Tags
    {
        public const int ReportLayoutEmpty = 0;
        public const int ReportLayout = 1;
        public const int ReportLayoutSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// One shared instance stands for every empty layout, because that case carries no data.
    /// </summary>
    internal static readonly ReportLayout _unique_ReportLayoutEmpty = new _ReportLayoutEmpty();

    internal ReportLayout(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReportLayout ReportLayoutEmpty => _unique_ReportLayoutEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLayoutEmpty => _tag == 0;

    /// <summary>
    /// The identifier and property are stored exactly as given; nothing here checks them.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReportLayout NewReportLayout(ValueTuple<Identifier, Property> item) => new _ReportLayout(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLayout => _tag == 1;

    /// <summary>
    /// Either side may itself be a sequence or the empty case, and nothing flattens them. As a
    /// result, (a, (b, c)) and ((a, b), c) are different, unequal values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ReportLayout NewReportLayoutSequence(ValueTuple<ReportLayout, ReportLayout> item) => new ReportLayoutSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsReportLayoutSequence => _tag == 2;

    [Serializable]
    internal sealed class _ReportLayoutEmpty : ReportLayout
    {
        internal _ReportLayoutEmpty() : base(0) { }
    }

    /// <summary>
    /// C# forbids a nested type named like its enclosing type, so this case class takes a leading
    /// underscore.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ReportLayout : ReportLayout
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Property> item;

        internal _ReportLayout(ValueTuple<Identifier, Property> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ReportLayoutSequence : ReportLayout
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ReportLayout, ReportLayout> item;

        internal ReportLayoutSequence(ValueTuple<ReportLayout, ReportLayout> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ReportLayout, ReportLayout> Item => item;
    }

    /// <summary>
    /// Null and a tag mismatch both return false before any cast. The casts below therefore always
    /// see two instances of the same case class, whose tuples are then compared under comp.
    /// </summary>
    public bool Equals(ReportLayout obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ReportLayout)this;
                var b = (_ReportLayout)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ReportLayoutSequence)this;
                var b = (ReportLayoutSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ReportLayout, ReportLayout>>(comp, a.item, b.item);
            }
            default:
                // Only tag 0 reaches here, and any two empty layouts are equal.
                return true;
        }
    }

    public bool Equals(ReportLayout obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReportLayout o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReportLayout o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The tag seeds num, and (num &lt;&lt; 6) + (num &gt;&gt; 2) is added to the payload hash and
    /// the fixed constant. Tag 1 adds 64 + 0 = 64 and tag 2 adds 128 + 0 = 128.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ReportLayout)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ReportLayoutSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ReportLayout, ReportLayout>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty layout hashes to its tag, 0.
                return _tag;
        }
    }

    /// <summary>
    /// Pairs with Equals(ReportLayout) through the same comparer, so equal layouts always share a
    /// hash.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportLayout, string>>(new PrintfFormat<FSharpFunc<ReportLayout, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the whole layout tree with the FSharp.Core %A structured printer.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReportLayout, string>>(new PrintfFormat<FSharpFunc<ReportLayout, string>, Unit, string, string, ReportLayout>("%+A")).Invoke(this);
    }
}
