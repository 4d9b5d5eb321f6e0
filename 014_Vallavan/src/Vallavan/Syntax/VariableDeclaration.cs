/*
 * Models the declarations of a var section as a tree with three cases. The empty case is held as
 * one shared instance. A single declaration carries annotations, an identifier, a type definition
 * and positions. A sequence case pairs two declarations, so longer lists nest as pairs. The
 * integer tag passed by each case class drives the Is properties and selects the branch in
 * equality and hashing. Equality and hashing compare tags first and then defer to FSharp.Core's
 * generic structural routines on each case's tuple, which recurse into nested declarations.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The declarations of a var section.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class VariableDeclaration : IEquatable<VariableDeclaration>, IStructuralEquatable
{
    /// <summary>
    /// Tag values 0 to 2. Each must equal the number the matching case class passes to the base
    /// constructor, because Equals and GetHashCode switch on these literal numbers.
    /// </summary>
    public static class Tags
    {
        public const int VariableDeclarationEmpty = 0;
        public const int VariableDeclaration = 1;
        public const int VariableDeclarationSequence = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    internal static readonly VariableDeclaration _unique_VariableDeclarationEmpty = new _VariableDeclarationEmpty();

    /// <summary>
    /// Internal so that only the nested case classes can derive; each passes its own fixed tag.
    /// </summary>
    internal VariableDeclaration(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static VariableDeclaration VariableDeclarationEmpty => _unique_VariableDeclarationEmpty;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariableDeclarationEmpty => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static VariableDeclaration NewVariableDeclaration(ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>> item) => new _VariableDeclaration(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariableDeclaration => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static VariableDeclaration NewVariableDeclarationSequence(ValueTuple<VariableDeclaration, VariableDeclaration> item) => new VariableDeclarationSequence(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVariableDeclarationSequence => _tag == 2;

    [Serializable]
    internal sealed class _VariableDeclarationEmpty : VariableDeclaration
    {
        internal _VariableDeclarationEmpty() : base(0) { }
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class _VariableDeclaration : VariableDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>> item;

        internal _VariableDeclaration(ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class VariableDeclarationSequence : VariableDeclaration
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<VariableDeclaration, VariableDeclaration> item;

        internal VariableDeclarationSequence(ValueTuple<VariableDeclaration, VariableDeclaration> item) : base(2)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
        public ValueTuple<VariableDeclaration, VariableDeclaration> Item => item;
    }

    public bool Equals(VariableDeclaration obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Values of different cases are never equal. Past this check, both casts below are valid
        // because the tags match.
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 1:
            {
                var a = (_VariableDeclaration)this;
                var b = (_VariableDeclaration)obj;
                // Compares the four-part tuples element by element with the given comparer.
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 2:
            {
                var a = (VariableDeclarationSequence)this;
                var b = (VariableDeclarationSequence)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<VariableDeclaration, VariableDeclaration>>(comp, a.item, b.item);
            }
            // Only the empty case reaches here. It has no data, so equal tags mean equal values.
            default:
                return true;
        }
    }

    public bool Equals(VariableDeclaration obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is VariableDeclaration o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is VariableDeclaration o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 1:
            {
                var a = (_VariableDeclaration)this;
                // The case tag seeds the hash. For tag 1 the shift term is (1<<6)+(1>>2) = 64, so
                // the result is the fixed constant plus the tuple hash plus 64.
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<FSharpList<Annotation>, Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 2:
            {
                var a = (VariableDeclarationSequence)this;
                // With tag 2 the shift term is 128, so a sequence differs from a single
                // declaration whose tuple hashes the same.
                num = 2;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<VariableDeclaration, VariableDeclaration>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Only the empty case reaches here, so it always hashes to 0.
                return _tag;
        }
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Debugger text uses the %+0.8A format, while ToString below uses plain %+A.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableDeclaration, string>>(new PrintfFormat<FSharpFunc<VariableDeclaration, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableDeclaration, string>>(new PrintfFormat<FSharpFunc<VariableDeclaration, string>, Unit, string, string, VariableDeclaration>("%+A")).Invoke(this);
    }
}
