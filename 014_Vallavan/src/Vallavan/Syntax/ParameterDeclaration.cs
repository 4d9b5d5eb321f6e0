/*
 * Models a parameter list as a small tree with three cases. The empty case has one shared
 * instance. A single parameter carries its evaluation mode, name, type and positions. A sequence
 * joins two smaller declarations, so longer lists are built by nesting sequences, and any
 * traversal must recurse into both halves. The tag chosen at construction selects the branch in
 * both Equals and GetHashCode; each branch casts to the matching nested class and compares or
 * hashes its payload tuple, while the payload-free empty case falls to the default branch.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The parameters of a procedure, trigger or event.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ParameterDeclaration : IEquatable<ParameterDeclaration>, IStructuralEquatable
{
    /// <summary>
    /// These numbers must agree with the values the nested classes pass to the base constructor and
    /// with the switch cases in Equals and GetHashCode.
    /// </summary>
    public static class Tags
    {
        public const int ParameterDeclarationEmpty = 0;
        public const int ParameterDeclaration = 1;
        public const int ParameterDeclarationSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only the empty case is shared. The other two cases allocate a new object on every factory
    /// call, so they must be compared with Equals rather than by reference.
    /// </summary>
    internal static readonly ParameterDeclaration _unique_ParameterDeclarationEmpty = new _ParameterDeclarationEmpty();

    internal ParameterDeclaration(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ParameterDeclaration ParameterDeclarationEmpty => _unique_ParameterDeclarationEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParameterDeclarationEmpty => _tag == 0;

    /// <summary>
    /// Creates a fresh single-parameter node. The tuple is stored unchanged, with no check on its
    /// parts.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ParameterDeclaration NewParameterDeclaration(ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>> item) => new _ParameterDeclaration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParameterDeclaration => _tag == 1;

    /// <summary>
    /// Either half may itself be a sequence, which produces a binary tree. The same parameters
    /// nested differently form different trees: the first halves then differ in tag, so the two
    /// values compare unequal.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ParameterDeclaration NewParameterDeclarationSequence(ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>> item) => new ParameterDeclarationSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsParameterDeclarationSequence => _tag == 2;

    [Serializable]
    internal sealed class _ParameterDeclarationEmpty : ParameterDeclaration
    {
        internal _ParameterDeclarationEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ParameterDeclaration : ParameterDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>> item;

        internal _ParameterDeclaration(ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ParameterDeclarationSequence : ParameterDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>> item;

        internal ParameterDeclarationSequence(ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>> Item => item;
    }

    public bool Equals(ParameterDeclaration obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Differing tags end the comparison early. Each tag is given by only one nested class, so
        // once the tags match, both casts below succeed.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ParameterDeclaration)this;
                var b = (_ParameterDeclaration)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ParameterDeclarationSequence)this;
                var b = (ParameterDeclarationSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            // Only the empty case reaches this branch, and with equal tags two empty values are
            // always equal.
            default:
                return true;
        }
    }

    public bool Equals(ParameterDeclaration obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ParameterDeclaration o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ParameterDeclaration o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ParameterDeclaration)this;
                // Seeding num with the tag keeps the two data-carrying cases apart. For a payload
                // hash h, this branch gives -1640531527 + (h + 64 + 0), while the sequence branch
                // seeds 2 and adds 128 instead of 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ParameterEvaluation, Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ParameterDeclarationSequence)this;
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ParameterDeclaration, ParameterDeclaration, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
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
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParameterDeclaration, string>>(new PrintfFormat<FSharpFunc<ParameterDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParameterDeclaration, string>>(new PrintfFormat<FSharpFunc<ParameterDeclaration, string>, Unit, string, string, ParameterDeclaration>("%+A")).Invoke(this);
    }
}
