/*
 * Models the field groups of a table as a small tree with four cases: empty, a group declaration,
 * a change to a named group, and a sequence node joining two FieldGroup values, so longer lists
 * are built by nesting. Unlike Field, the declaration and change cases keep their five parts as
 * separate members rather than one tuple. A tag fixed at construction drives the Is* properties,
 * Equals and GetHashCode, which switch on it and cast to the nested case class. Equality compares
 * components in declaration order, while hashing mixes them from last to first.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The field groups of a table, or the field group changes of a table extension.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class FieldGroup : IEquatable<FieldGroup>, IStructuralEquatable
{
    /// <summary>
    /// Keep these in step with the literal tags in the base constructor calls and the switch cases,
    /// which use numbers rather than these constants.
    /// </summary>
    public static class Tags
    {
        public const int FieldGroupEmpty = 0;
        public const int FieldGroup = 1;
        public const int FieldGroupModification = 2;
        public const int FieldGroupSequence = 3;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// A single shared instance stands for every empty group. It has no data, and equality between
    /// empties comes from the tag check, not from reference identity.
    /// </summary>
    internal static readonly FieldGroup _unique_FieldGroupEmpty = new _FieldGroupEmpty();

    /// <summary>
    /// Internal, so the four nested classes are the only cases and no outside type can pick its own
    /// tag.
    /// </summary>
    internal FieldGroup(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static FieldGroup FieldGroupEmpty => _unique_FieldGroupEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroupEmpty => _tag == 0;

    /// <summary>
    /// Takes an optional int, an Identifier, a list of Identifiers, a Property and positions. The
    /// optional int may be null, which F# reads as None.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static FieldGroup NewFieldGroup(FSharpOption<int> item1, Identifier item2, FSharpList<Identifier> item3, Property item4, ImmutableArray<Position> item5) => new _FieldGroup(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroup => _tag == 1;

    /// <summary>
    /// The second argument is the namespace-level Vallavan.Syntax.FieldGroupModification type. It
    /// is reached through global:: because inside this class the bare name resolves to the nested
    /// case class of the same name.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static FieldGroup NewFieldGroupModification(Identifier item1, global::Vallavan.Syntax.FieldGroupModification item2, FSharpList<Identifier> item3, Property item4, ImmutableArray<Position> item5) => new FieldGroupModification(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroupModification => _tag == 2;

    /// <summary>
    /// Either half may itself be a sequence, so lists of any length nest into pairs.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static FieldGroup NewFieldGroupSequence(ValueTuple<FieldGroup, FieldGroup> item) => new FieldGroupSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFieldGroupSequence => _tag == 3;

    /// <summary>
    /// Has no members, and only the shared instance above is created.
    /// </summary>
    [Serializable]
    internal sealed class _FieldGroupEmpty : FieldGroup
    {
        internal _FieldGroupEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _FieldGroup : FieldGroup
    {
        /// <summary>
        /// These five fields mirror the factory's arguments one for one and are exposed unchanged
        /// by Item1 to Item5.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<int> item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Identifier> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal _FieldGroup(FSharpOption<int> item1, Identifier item2, FSharpList<Identifier> item3, Property item4, ImmutableArray<Position> item5) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public FSharpOption<int> Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Identifier Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public FSharpList<Identifier> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public Property Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 1, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Shares its name with the namespace-level type it stores in item2, which is why that type is
    /// written with global::.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldGroupModification : FieldGroup
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        /// <summary>
        /// This is the namespace-level type, not this nested class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly global::Vallavan.Syntax.FieldGroupModification item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpList<Identifier> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal FieldGroupModification(Identifier item1, global::Vallavan.Syntax.FieldGroupModification item2, FSharpList<Identifier> item3, Property item4, ImmutableArray<Position> item5) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public global::Vallavan.Syntax.FieldGroupModification Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
        public FSharpList<Identifier> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
        public Property Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 2, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    /// <summary>
    /// Holds the two halves in a ValueTuple, the same shape as Field's sequence case.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class FieldGroupSequence : FieldGroup
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<FieldGroup, FieldGroup> item;

        internal FieldGroupSequence(ValueTuple<FieldGroup, FieldGroup> item) : base(3)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
        public ValueTuple<FieldGroup, FieldGroup> Item => item;
    }

    public bool Equals(FieldGroup obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag mismatch returns false at once and also ensures the casts below cannot fail.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_FieldGroup)this;
                var b = (_FieldGroup)obj;
                // Components compare in order from item1 to item5, and && stops at the first one
                // that differs. Each comparison uses the given comparer.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 2:
            {
                var a = (FieldGroupModification)this;
                var b = (FieldGroupModification)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::Vallavan.Syntax.FieldGroupModification>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 3:
            {
                var a = (FieldGroupSequence)this;
                var b = (FieldGroupSequence)obj;
                // The pair is compared element by element, reaching into nested groups with the
                // same comparer.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<FieldGroup, FieldGroup>>(comp, a.item, b.item);
            }
            default:
                // Only the empty case gets here, and with equal tags and no contents it is always
                // equal.
                return true;
        }
    }

    public bool Equals(FieldGroup obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FieldGroup o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is FieldGroup o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_FieldGroup)this;
                num = 1;
                // Seeded with the tag 1, the first step adds (1 << 6) + (1 >> 2) = 64 to the hash
                // of item5, then adds -1640531527. Each later line feeds the running num back
                // through the same shift-and-add, ending with item1.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (FieldGroupModification)this;
                // Same mixing as the group case but seeded with 2, so a modification and a
                // declaration with equally hashing parts still start from different values.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::Vallavan.Syntax.FieldGroupModification>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 3:
            {
                var a = (FieldGroupSequence)this;
                num = 3;
                // Seeded with 3 and mixed once with the hash of the pair.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<FieldGroup, FieldGroup>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0.
                return _tag;
        }
    }

    /// <summary>
    /// Uses F#'s generic comparer so this hash agrees with Equals(object).
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses F# %A printing, with a different format string than ToString.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroup, string>>(new PrintfFormat<FSharpFunc<FieldGroup, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Gives the text form through F# %A structured printing of the whole tree.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldGroup, string>>(new PrintfFormat<FSharpFunc<FieldGroup, string>, Unit, string, string, FieldGroup>("%+A")).Invoke(this);
    }
}
