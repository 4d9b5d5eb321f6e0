/*
 * Represents one change to views as one of three cases, Add, Modify or Move, each a sealed nested
 * class whose fields are set once by its constructor and never changed. Callers create values only
 * through the static New* factories, which pick the case and pass its tag to the base constructor.
 * Tag and the Is* properties read that stored tag, so code can branch on the case without type
 * tests. Equality and hashing switch on the tag, cast both sides to the matching case and combine
 * every field. The debugger and ToString both render the value with F# structured printf
 * formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A view change: add views, modify a view, or move views.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ConcreteViewChange : IEquatable<ConcreteViewChange>, IStructuralEquatable
{
    /// <summary>
    /// Numeric tag for each case. These must stay equal to the values each case constructor passes
    /// to base, the numbers tested by IsAdd, IsModify and IsMove, and the switch cases below, or
    /// tag-based dispatch picks the wrong case.
    /// </summary>
    public static class Tags
    {
        public const int Add = 0;
        public const int Modify = 1;
        public const int Move = 2;
    }

    /// <summary>
    /// Case discriminator, fixed at construction. Equals and GetHashCode switch on it and cast this
    /// to the case class it names, so a tag that disagrees with the runtime type would make those
    /// casts throw InvalidCastException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    /// <summary>
    /// Internal, so only classes in this assembly, such as the nested cases, can derive from the
    /// type and set the tag.
    /// </summary>
    internal ConcreteViewChange(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Builds the Add case. Anchor is an F# option, so an absent anchor is None rather than a
    /// special identifier. None of the arguments are checked.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ConcreteViewChange NewAdd(Positioning positioning, FSharpOption<Identifier> anchor, FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> views, Identifier keyword) => new Add(positioning, anchor, views, keyword);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAdd => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ConcreteViewChange NewModify(Identifier anchor, Property modification) => new Modify(anchor, modification);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsModify => _tag == 1;

    /// <summary>
    /// Builds the Move case. Subjects is an immutable F# list, which may be empty, and is stored as
    /// given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ConcreteViewChange NewMove(Positioning positioning, FSharpOption<Identifier> anchor, FSharpList<Identifier> subjects, Identifier keyword) => new Move(positioning, anchor, subjects, keyword);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMove => _tag == 2;

    /// <summary>
    /// Case 0: each entry of views is a tuple of an Identifier, a Property, an optional
    /// PageExtensionLayout and an array of positions, placed by positioning relative to an optional
    /// anchor.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Add : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning _positioning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> _anchor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> _views;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _keyword;

        /// <summary>
        /// Passes tag 0 to the base, matching Tags.Add. The fields are readonly and exposed only
        /// through the lower-case properties below.
        /// </summary>
        internal Add(Positioning positioning, FSharpOption<Identifier> anchor, FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> views, Identifier keyword) : base(0)
        {
            this._positioning = positioning;
            this._anchor = anchor;
            this._views = views;
            this._keyword = keyword;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public Positioning positioning => _positioning;

        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        public FSharpOption<Identifier> anchor => _anchor;

        [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
        public FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> views => _views;

        [CompilationMapping(SourceConstructFlags.Field, 0, 3)]
        public Identifier keyword => _keyword;
    }

    /// <summary>
    /// Case 1: pairs a required anchor identifier with a single Property. Unlike Add and Move, it
    /// has no positioning, optional anchor or keyword.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Modify : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _anchor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property _modification;

        internal Modify(Identifier anchor, Property modification) : base(1)
        {
            this._anchor = anchor;
            this._modification = modification;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier anchor => _anchor;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Property modification => _modification;
    }

    /// <summary>
    /// Case 2: has the same shape as Add, except that subjects is a plain list of identifiers
    /// instead of view tuples.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Move : ConcreteViewChange
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Positioning _positioning;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> _anchor;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Identifier> _subjects;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier _keyword;

        internal Move(Positioning positioning, FSharpOption<Identifier> anchor, FSharpList<Identifier> subjects, Identifier keyword) : base(2)
        {
            this._positioning = positioning;
            this._anchor = anchor;
            this._subjects = subjects;
            this._keyword = keyword;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Positioning positioning => _positioning;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public FSharpOption<Identifier> anchor => _anchor;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public FSharpList<Identifier> subjects => _subjects;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Identifier keyword => _keyword;
    }

    /// <summary>
    /// Structural equality under the given comparer. Null or a different tag is unequal at once.
    /// Otherwise both sides are cast to the same case and their fields are compared in declaration
    /// order, stopping at the first mismatch because of &amp;&amp;. Example: two Modify values with
    /// equal anchors but different modifications return false after the second comparison.
    /// </summary>
    public bool Equals(ConcreteViewChange obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                var b = (Add)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Positioning>(comp, a._positioning, b._positioning) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a._anchor, b._anchor) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, a._views, b._views) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a._keyword, b._keyword);
            }
            case 1:
            {
                var a = (Modify)this;
                var b = (Modify)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a._anchor, b._anchor) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a._modification, b._modification);
            }
            case 2:
            {
                var a = (Move)this;
                var b = (Move)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Positioning>(comp, a._positioning, b._positioning) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a._anchor, b._anchor) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, a._subjects, b._subjects) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a._keyword, b._keyword);
            }
            // A tag matched by no case above has no fields to compare, so equal tags alone make
            // the values equal.
            default:
                return true;
        }
    }

    /// <summary>
    /// Uses the F# generic equality comparer, so nested F# lists and options are compared by
    /// content rather than by reference.
    /// </summary>
    public bool Equals(ConcreteViewChange obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ConcreteViewChange o && Equals(o, comp);

    /// <summary>
    /// Sealed, so the case classes cannot override equality. Any object that is not a
    /// ConcreteViewChange, including null, is unequal.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is ConcreteViewChange o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Starts the hash from the tag, then folds in each field in reverse declaration order with num
    /// = C + (fieldHash + (num &lt;&lt; 6) + (num &gt;&gt; 2)), where C is the fixed constant
    /// shown. Example for Modify: num starts at 1, so the first step adds (1 &lt;&lt; 6) + (1
    /// &gt;&gt; 2) = 64 to the hash of modification before adding C, and that result feeds the
    /// anchor step. In the default unchecked context, overflow wraps instead of throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (Add)this;
                // Seeding with the case number means the same field hashes give different results
                // in different cases.
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a._keyword) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, a._views) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a._anchor) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Positioning>(comp, a._positioning) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (Modify)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a._modification) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a._anchor) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (Move)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a._keyword) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, a._subjects) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a._anchor) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Positioning>(comp, a._positioning) + ((num << 6) + (num >> 2)));
                return num;
            }
            // A tag with no case above hashes to the tag itself.
            default:
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same comparer as Equals(object), so values that compare equal also hash equal.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attributes on the type and its cases using F# structured %A
    /// formatting with the flags shown. DebuggerNonUserCode makes the debugger step over it.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteViewChange, string>>(new PrintfFormat<FSharpFunc<ConcreteViewChange, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Uses the same structured formatting as the debugger view, but with %+A and without the width
    /// and precision flags.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ConcreteViewChange, string>>(new PrintfFormat<FSharpFunc<ConcreteViewChange, string>, Unit, string, string, ConcreteViewChange>("%+A")).Invoke(this);
    }
}
