/*
 * Represents an object's procedures as a binary tree: an empty leaf, a single procedure, or a
 * sequence node joining two subtrees. A single procedure holds one value tuple: a header tuple, an
 * optional body tuple and a position array, with the header and body tuples carrying position
 * arrays of their own. Equality first requires matching case tags and then compares the stored
 * tuples structurally. Hashing seeds each data case with its tag before mixing in the tuple's
 * hash. Empty is a shared singleton, and the other two cases are allocated on every factory call.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The procedures of an object: header (annotations, scope, name, parameters, return type), body
/// (local variables and statements; absent in interfaces) and positions.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ProcedureDeclaration : IEquatable<ProcedureDeclaration>, IStructuralEquatable
{
    /// <summary>
    /// These numbers must match each nested class's base-constructor argument, the Is properties,
    /// and the case labels in Equals and GetHashCode.
    /// </summary>
    public static class Tags
    {
        public const int ProcedureDeclarationEmpty = 0;
        public const int ProcedureDeclaration = 1;
        public const int ProcedureDeclarationSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Only the empty case is shared. Equals treats any two empty values as equal through its
    /// default branch.
    /// </summary>
    internal static readonly ProcedureDeclaration _unique_ProcedureDeclarationEmpty = new _ProcedureDeclarationEmpty();

    internal ProcedureDeclaration(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ProcedureDeclaration ProcedureDeclarationEmpty => _unique_ProcedureDeclarationEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProcedureDeclarationEmpty => _tag == 0;

    /// <summary>
    /// The tuple is stored as given, with no checks. Its first item is the header tuple, its second
    /// the optional body tuple and its third a further position array.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ProcedureDeclaration NewProcedureDeclaration(ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>> item) => new _ProcedureDeclaration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProcedureDeclaration => _tag == 1;

    /// <summary>
    /// Sequences nest, so three procedures a, b and c can be built as Sequence(Sequence(a, b), c)
    /// or as Sequence(a, Sequence(b, c)). Those shapes compare unequal even with the same
    /// procedures in the same order, because the first items already differ in tag (2 against 1).
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ProcedureDeclaration NewProcedureDeclarationSequence(ValueTuple<ProcedureDeclaration, ProcedureDeclaration> item) => new ProcedureDeclarationSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsProcedureDeclarationSequence => _tag == 2;

    [Serializable]
    internal sealed class _ProcedureDeclarationEmpty : ProcedureDeclaration
    {
        internal _ProcedureDeclarationEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _ProcedureDeclaration : ProcedureDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>> item;

        internal _ProcedureDeclaration(ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class ProcedureDeclarationSequence : ProcedureDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<ProcedureDeclaration, ProcedureDeclaration> item;

        internal ProcedureDeclarationSequence(ValueTuple<ProcedureDeclaration, ProcedureDeclaration> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<ProcedureDeclaration, ProcedureDeclaration> Item => item;
    }

    public bool Equals(ProcedureDeclaration obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Returning on differing tags before any cast is what keeps the casts in the cases below
        // valid.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ProcedureDeclaration)this;
                var b = (_ProcedureDeclaration)obj;
                // Every part of the tuple counts, position arrays included, so the same procedure
                // text at another source location compares unequal.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (ProcedureDeclarationSequence)this;
                var b = (ProcedureDeclarationSequence)obj;
                // Compares left subtree with left and right with right, so nested sequences are
                // compared all the way down the tree.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<ProcedureDeclaration, ProcedureDeclaration>>(comp, a.item, b.item);
            }
            default:
                // Only the empty case reaches here, and two empty values have nothing further to
                // compare.
                return true;
        }
    }

    public bool Equals(ProcedureDeclaration obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ProcedureDeclaration o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ProcedureDeclaration o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_ProcedureDeclaration)this;
                // Seeding num with the case tag keeps the case in the hash. With num = 1 the
                // shifts add 64 + 0, giving -1640531527 + h + 64 for a tuple hash h.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Tuple<FSharpList<Annotation>, ProcedureScope, Identifier, ParameterDeclaration, FSharpOption<ReturnType>, ImmutableArray<Position>>, FSharpOption<Tuple<FSharpOption<VariableDeclarations>, Statement, ImmutableArray<Position>>>, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (ProcedureDeclarationSequence)this;
                // Seed 2 adds 128 + 0 instead, so a sequence whose pair hashes to the same h as
                // some procedure's tuple still gets a different value.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<ProcedureDeclaration, ProcedureDeclaration>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only the empty case gets here, and its hash is its tag, 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProcedureDeclaration, string>>(new PrintfFormat<FSharpFunc<ProcedureDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProcedureDeclaration, string>>(new PrintfFormat<FSharpFunc<ProcedureDeclaration, string>, Unit, string, string, ProcedureDeclaration>("%+A")).Invoke(this);
    }
}
