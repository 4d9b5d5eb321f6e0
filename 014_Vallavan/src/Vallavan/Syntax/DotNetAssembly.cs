/*
 * Represents the assemblies of a dotnet declaration as a binary tree. An entry holds an
 * identifier, a Property, the tree of type declarations listed under it and source positions; a
 * sequence node joins two subtrees in order; and a shared empty value stands for none. Because
 * each entry embeds a DotNetTypeDeclaration tree, equality and hashing descend from assemblies
 * into their types. Tag picks the case, and fields are read by casting to the nested class that
 * matches it.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The assemblies of a dotnet declaration.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class DotNetAssembly : IEquatable<DotNetAssembly>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// Each value must match the number the nested class passes to the base constructor and its
        /// CompilationMapping case index, because Equals and GetHashCode switch on these numbers.
        /// </summary>
        public const int DotNetAssemblyEmpty = 0;
        public const int DotNetAssembly = 1;
        public const int DotNetAssemblySequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// The shared instance behind DotNetAssemblyEmpty, so an empty assembly list allocates no node.
    /// </summary>
    internal static readonly DotNetAssembly _unique_DotNetAssemblyEmpty = new _DotNetAssemblyEmpty();

    internal DotNetAssembly(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DotNetAssembly DotNetAssemblyEmpty => _unique_DotNetAssemblyEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetAssemblyEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DotNetAssembly NewDotNetAssembly(Identifier item1, Property item2, DotNetTypeDeclaration item3, ImmutableArray<Position> item4) => new _DotNetAssembly(item1, item2, item3, item4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetAssembly => _tag == 1;

    /// <summary>
    /// Either side may be empty or another sequence, and equality keeps the exact shape, so joining
    /// the same entries with a different nesting gives unequal values.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static DotNetAssembly NewDotNetAssemblySequence(DotNetAssembly item1, DotNetAssembly item2) => new DotNetAssemblySequence(item1, item2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDotNetAssemblySequence => _tag == 2;

    [Serializable]
    internal sealed class _DotNetAssemblyEmpty : DotNetAssembly
    {
        internal _DotNetAssemblyEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _DotNetAssembly : DotNetAssembly
    {
        /// <summary>
        /// item1 to item4 follow the factory's parameter order and the CompilationMapping field
        /// indexes 0 to 3, which F# reflection uses to read the case; keep all three in step when
        /// changing the fields.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Identifier item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Property item2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetTypeDeclaration item3;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ImmutableArray<Position> item4;

        internal _DotNetAssembly(Identifier item1, Property item2, DotNetTypeDeclaration item3, ImmutableArray<Position> item4) : base(1)
        {
            this.item1 = item1;
            this.item2 = item2;
            this.item3 = item3;
            this.item4 = item4;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public Identifier Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        public Property Item2 => item2;

        [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
        public DotNetTypeDeclaration Item3 => item3;

        [CompilationMapping(SourceConstructFlags.Field, 1, 3)]
        public ImmutableArray<Position> Item4 => item4;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class DotNetAssemblySequence : DotNetAssembly
    {
        /// <summary>
        /// The left and right subtrees, in the order they were passed to NewDotNetAssemblySequence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetAssembly item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly DotNetAssembly item2;

        internal DotNetAssemblySequence(DotNetAssembly item1, DotNetAssembly item2) : base(2)
        {
            this.item1 = item1;
            this.item2 = item2;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public DotNetAssembly Item1 => item1;

        [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
        public DotNetAssembly Item2 => item2;
    }

    public bool Equals(DotNetAssembly obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A tag mismatch ends the comparison, which makes the casts below valid because both sides
        // are then the same nested class.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DotNetAssembly)this;
                var b = (_DotNetAssembly)obj;
                // Fields are compared first to last and the comparison stops at the first
                // mismatch. Positions are included, so the same assembly declared in another place
                // is unequal, and the nested type declaration tree is compared in full.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Property>(comp, a.item2, b.item2) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item3, b.item3) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4, b.item4);
            }
            case 2:
            {
                var a = (DotNetAssemblySequence)this;
                var b = (DotNetAssemblySequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetAssembly>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<DotNetAssembly>(comp, a.item2, b.item2);
            }
            default:
                // Only empty values reach here, and they are all equal.
                return true;
        }
    }

    public bool Equals(DotNetAssembly obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is DotNetAssembly o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is DotNetAssembly o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_DotNetAssembly)this;
                // Fields are folded from last to first, each step mixing in the previous num
                // through its shift terms: seeded with 1, the first step adds (1 << 6) + (1 >> 2)
                // = 64 to the constant and the positions' hash, and item1 goes in last. Equal
                // values still hash equal because the same fields are used as in Equals.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ImmutableArray<Position>>(comp, a.item4) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DotNetTypeDeclaration>(comp, a.item3) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Property>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, a.item1) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (DotNetAssemblySequence)this;
                // Seeded with 2, so the first shift terms are 128; item2 goes in before item1, so
                // swapping the children generally changes the hash.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DotNetAssembly>(comp, a.item2) + ((num << 6) + (num >> 2)));
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<DotNetAssembly>(comp, a.item1) + ((num << 6) + (num >> 2)));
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
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DotNetAssembly, string>>(new PrintfFormat<FSharpFunc<DotNetAssembly, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Uses F#'s structured %A printer, so nested entries and their type declarations appear in
        // the text.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<DotNetAssembly, string>>(new PrintfFormat<FSharpFunc<DotNetAssembly, string>, Unit, string, string, DotNetAssembly>("%+A")).Invoke(this);
    }
}
