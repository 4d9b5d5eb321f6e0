/*
 * Represents one dataset change as one of three sealed cases, AddColumns, AddDataItems and Modify,
 * each holding its payload as a single ValueTuple. Callers build values through the New...
 * factories and tell cases apart by the integer tag. Equality checks the tag and then compares the
 * tuple as one unit under the given comparer. Hashing seeds with the tag and mixes in that tuple's
 * hash once.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A dataset change: add columns to a data item, add data items at a place, modify a data item.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcreteDataSetChange : IEquatable<ConcreteDataSetChange>, IStructuralEquatable
{
    /// <summary>
    /// These numbers are separate from ConcreteControlChange's: Modify is 2 here but 1 there. Each
    /// must equal its case class's base(...) argument, or Equals and GetHashCode would throw
    /// InvalidCastException.
    /// </summary>
    public static class Tags
    {
        public const int AddColumns = 0;
        public const int AddDataItems = 1;
        public const int Modify = 2;
    }

    /// <summary>
    /// Assigned only in the base constructor; every switch and Is... flag reads it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal ConcreteDataSetChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// The AddColumns payload pairs an Identifier with ReportColumns and carries no Positioning.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcreteDataSetChange NewAddColumns(ValueTuple<Identifier, ReportColumns> item) => new AddColumns(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAddColumns => _tag == 0;

    /// <summary>
    /// The AddDataItems payload is a Positioning, an Identifier and ReportDataItems, stored as one
    /// tuple.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcreteDataSetChange NewAddDataItems(ValueTuple<Positioning, Identifier, ReportDataItems> item) => new AddDataItems(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAddDataItems => _tag == 1;

    /// <summary>
    /// The Modify payload is an Identifier and one Property, the same shape as the layout Modify
    /// case.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcreteDataSetChange NewModify(ValueTuple<Identifier, Property> item) => new Modify(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModify => _tag == 2;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class AddColumns : ConcreteDataSetChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, ReportColumns> item;

        internal AddColumns(ValueTuple<Identifier, ReportColumns> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ValueTuple<Identifier, ReportColumns> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class AddDataItems : ConcreteDataSetChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Positioning, Identifier, ReportDataItems> item;

        internal AddDataItems(ValueTuple<Positioning, Identifier, ReportDataItems> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Positioning, Identifier, ReportDataItems> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Modify : ConcreteDataSetChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Property> item;

        /// <summary>
        /// The base(2) argument must match Tags.Modify.
        /// </summary>
        internal Modify(ValueTuple<Identifier, Property> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Identifier, Property> Item => item;
    }

    /// <summary>
    /// Returns false for a null argument or a different tag before any cast. Otherwise it compares
    /// all tuple elements through comp, so every element must match. The default branch only runs
    /// for an unknown tag.
    /// </summary>
    public bool Equals(ConcreteDataSetChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (AddColumns)this;
                var b = (AddColumns)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, ReportColumns>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (AddDataItems)this;
                var b = (AddDataItems)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Positioning, Identifier, ReportDataItems>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (Modify)this;
                var b = (Modify)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Shares the generic comparer with the parameterless GetHashCode, keeping the two consistent.
    /// </summary>
    public bool Equals(ConcreteDataSetChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcreteDataSetChange o && Equals(o, comp);

    /// <summary>
    /// Returns false for null or for any object of another type.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ConcreteDataSetChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the case number and folds in the tuple's hash once: num = C + (h + ((num
    /// &lt;&lt; 6) + (num &gt;&gt; 2))). For AddDataItems, num = 1 gives 64 + 0, so the result is C
    /// + h + 64; for Modify, num = 2 gives C + h + 128. Wrapping follows the default unchecked
    /// context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (AddColumns)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, ReportColumns>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (AddDataItems)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Positioning, Identifier, ReportDataItems>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Modify)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Reached only for a tag outside 0..2; it returns the tag itself.
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as the parameterless Equals, so equal changes hash alike.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger text comes from F#'s %A structured printer using this format's flags and
        // precision.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteDataSetChange, string>>(new PrintfFormat<FSharpFunc<ConcreteDataSetChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case name and tuple through F#'s %A printer. The text is for display, not
        // parsing.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteDataSetChange, string>>(new PrintfFormat<FSharpFunc<ConcreteDataSetChange, string>, Unit, string, string, ConcreteDataSetChange>("%+A")).Invoke(this);
    }
}
