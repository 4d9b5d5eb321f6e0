/*
 * Represents the type declarations of a dotnet assembly as a binary tree. An entry holds an
 * identifier, an Expression, an optional Identifier, a Property and source positions; a sequence
 * node joins two subtrees in order; and a shared empty value stands for none. Tag picks the case,
 * the Is properties test it, and fields are read by casting to the nested class that matches.
 * Equality and hashing use every field, positions included, and descend through sequences to every
 * entry.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The types of a dotnet assembly: name, type expression, alias, properties.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class DotNetTypeDeclaration : IEquatable<DotNetTypeDeclaration>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// These numbers must equal what each nested class passes to the base constructor and its
        /// CompilationMapping case index, because Equals and GetHashCode switch on them.
        /// </summary>
        public const int DotNetTypeDeclarationEmpty = 0;
        public const int DotNetTypeDeclaration = 1;
        public const int DotNetTypeDeclarationSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The shared instance returned by DotNetTypeDeclarationEmpty, so a declaration list with no
    /// types allocates no node.
    /// </summary>
    internal static readonly DotNetTypeDeclaration _unique_DotNetTypeDeclarationEmpty = new _DotNetTypeDeclarationEmpty();

    internal DotNetTypeDeclaration(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DotNetTypeDeclaration DotNetTypeDeclarationEmpty => _unique_DotNetTypeDeclarationEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetTypeDeclarationEmpty => _tag == 0;

    /// <summary>
    /// The argument order matches the field indexes 0 to 4 in the CompilationMapping attributes on
    /// Item1 to Item5, which F# uses to read the case; keep them in step.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DotNetTypeDeclaration NewDotNetTypeDeclaration(Identifier item1, Expression item2, FSharpOption<Identifier> item3, Property item4, ImmutableArray<Position> item5) => new _DotNetTypeDeclaration(item1, item2, item3, item4, item5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetTypeDeclaration => _tag == 1;

    /// <summary>
    /// Either side may be empty or another sequence, and equality follows the exact nesting.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DotNetTypeDeclaration NewDotNetTypeDeclarationSequence(DotNetTypeDeclaration item1, DotNetTypeDeclaration item2) => new DotNetTypeDeclarationSequence(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetTypeDeclarationSequence => _tag == 2;

    [Serializable]
    internal sealed class _DotNetTypeDeclarationEmpty : DotNetTypeDeclaration
    {
        internal _DotNetTypeDeclarationEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _DotNetTypeDeclaration : DotNetTypeDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Expression item2;
        /// <summary>
        /// F# stores None as null, so this is null when no alias is given; test it with
        /// FSharpOption&lt;Identifier&gt;.get_IsSome before reading Value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly FSharpOption<Identifier> item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item4;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item5;

        internal _DotNetTypeDeclaration(Identifier item1, Expression item2, FSharpOption<Identifier> item3, Property item4, ImmutableArray<Position> item5) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
            this.item5 = item5;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Expression Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public FSharpOption<Identifier> Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public Property Item4 => item4;

        [CompilationMapping(SourceConstructFlags.Field, 1, 4)]
        public ImmutableArray<Position> Item5 => item5;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DotNetTypeDeclarationSequence : DotNetTypeDeclaration
    {
        /// <summary>
        /// The subtrees, in the order they were given to NewDotNetTypeDeclarationSequence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetTypeDeclaration item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetTypeDeclaration item2;

        internal DotNetTypeDeclarationSequence(DotNetTypeDeclaration item1, DotNetTypeDeclaration item2) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public DotNetTypeDeclaration Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public DotNetTypeDeclaration Item2 => item2;
    }

    public bool Equals(DotNetTypeDeclaration obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag mismatch ends the comparison, so the casts below always match the runtime class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DotNetTypeDeclaration)this;
                var b = (_DotNetTypeDeclaration)obj;
                // Compares first to last and stops at the first mismatch. A missing alias equals
                // only another missing alias, and differing positions alone make two declarations
                // unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Expression>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item4, b.item4) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5, b.item5);
            }
            case 2:
            {
                var a = (DotNetTypeDeclarationSequence)this;
                var b = (DotNetTypeDeclarationSequence)obj;
                // Compares both halves with the same comparer, reaching every entry in both
                // subtrees.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item2, b.item2);
            }
            default:
                // Only empty values reach here, and they are all equal.
                return true;
        }
    }

    public bool Equals(DotNetTypeDeclaration obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is DotNetTypeDeclaration o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is DotNetTypeDeclaration o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DotNetTypeDeclaration)this;
                num = 1;
                // Folds the fields from item5 back to item1, starting from the tag. From num = 1
                // the first shift terms are (1 << 6) + (1 >> 2) = 64, so num becomes the constant
                // plus the positions' hash plus 64. Each later step mixes in the previous result
                // the same way, and a missing alias hashes as null, which is 0.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item5) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Identifier>>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Expression>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (DotNetTypeDeclarationSequence)this;
                num = 2;
                // Seeded with 2, which gives shift terms of 128 on the first step; item2 is mixed
                // in before item1.
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // The empty case hashes to its tag, 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DotNetTypeDeclaration, string>>(new PrintfFormat<FSharpFunc<DotNetTypeDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // F#'s structured %A printer shows the case names and all fields, including the optional
        // alias, as nested text.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DotNetTypeDeclaration, string>>(new PrintfFormat<FSharpFunc<DotNetTypeDeclaration, string>, Unit, string, string, DotNetTypeDeclaration>("%+A")).Invoke(this);
    }
}
