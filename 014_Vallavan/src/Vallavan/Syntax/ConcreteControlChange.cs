/*
 * Represents one layout change as one of three sealed cases, Add, Modify and Move, each holding
 * its whole payload as a single ValueTuple. Values are built through the New... factories and
 * distinguished by the integer tag. They are compared and hashed structurally: tags first, then
 * the tuple as one unit through the given comparer. Because every case has exactly one field, each
 * hash takes a single mixing step after the case number.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A layout change: add controls at a place, modify a control, or move controls.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcreteControlChange : IEquatable<ConcreteControlChange>, IStructuralEquatable
{
    /// <summary>
    /// Each constant must equal the base(...) argument of its case class. Equals and GetHashCode
    /// cast by these numbers, so a mismatch would throw InvalidCastException.
    /// </summary>
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    /// <summary>
    /// Set once in the base constructor; every switch and Is... flag reads it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal ConcreteControlChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// The Add payload is a Positioning, an Identifier and a PageControl, stored together as one
    /// tuple and compared as a unit.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcreteControlChange NewAdd(ValueTuple<Positioning, Identifier, PageControl> item) => new Add(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAdd => _tag == 0;

    /// <summary>
    /// The Modify payload pairs an Identifier with one Property.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcreteControlChange NewModify(ValueTuple<Identifier, Property> item) => new Modify(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModify => _tag == 1;

    /// <summary>
    /// The Move payload ends with an F# list of Identifiers, which may be empty. Equality compares
    /// that list element by element in order.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcreteControlChange NewMove(ValueTuple<Positioning, Identifier, FSharpList<Identifier>> item) => new Move(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMove => _tag == 2;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Add : ConcreteControlChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Positioning, Identifier, PageControl> item;

        /// <summary>
        /// The base(0) argument must match Tags.Add.
        /// </summary>
        internal Add(ValueTuple<Positioning, Identifier, PageControl> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ValueTuple<Positioning, Identifier, PageControl> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Modify : ConcreteControlChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, Property> item;

        internal Modify(ValueTuple<Identifier, Property> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, Property> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Move : ConcreteControlChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Positioning, Identifier, FSharpList<Identifier>> item;

        internal Move(ValueTuple<Positioning, Identifier, FSharpList<Identifier>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<Positioning, Identifier, FSharpList<Identifier>> Item => item;
    }

    /// <summary>
    /// The null and tag checks come first, so the casts below always succeed. Comparing the tuple
    /// covers every element, so two Moves that differ only in list order are unequal. The default
    /// branch only runs for an unknown tag.
    /// </summary>
    public bool Equals(ConcreteControlChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                var b = (Add)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Positioning, Identifier, PageControl>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (Modify)this;
                var b = (Modify)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (Move)this;
                var b = (Move)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Positioning, Identifier, FSharpList<Identifier>>>(comp, a.item, b.item);
            }
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses the same generic comparer as the parameterless GetHashCode.
    /// </summary>
    public bool Equals(ConcreteControlChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcreteControlChange o && Equals(o, comp);

    /// <summary>
    /// Returns false for null or for a different type.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ConcreteControlChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Seeds num with the tag and mixes in the tuple's hash once. For Modify, num = 1, and (1
    /// &lt;&lt; 6) + (1 &gt;&gt; 2) = 64 + 0, giving C + h + 64, where h is the tuple's hash and C
    /// the fixed constant. Add seeds with 0, so only h and C remain. Sums wrap in the default
    /// unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Positioning, Identifier, PageControl>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (Modify)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, Property>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Move)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Positioning, Identifier, FSharpList<Identifier>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Reached only for a tag outside 0..2; it returns the tag as the hash.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger text comes from F#'s %A structured printer with the flags and precision in
        // this format.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteControlChange, string>>(new PrintfFormat<FSharpFunc<ConcreteControlChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the case and tuple through F#'s %A printer, for display only.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteControlChange, string>>(new PrintfFormat<FSharpFunc<ConcreteControlChange, string>, Unit, string, string, ConcreteControlChange>("%+A")).Invoke(this);
    }
}
