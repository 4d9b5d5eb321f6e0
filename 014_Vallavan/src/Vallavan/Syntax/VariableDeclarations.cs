/*
 * Represents a whole var section as a single-case union holding an optional access modifier, the
 * declaration tree and its source positions. There is no subclass and no shared instance.
 * NewVariableDeclarations wraps the tuple in a fresh object, and Tag is always 0. Equality and
 * hashing delegate entirely to FSharp.Core's structural routines over that tuple. Two sections are
 * therefore equal only when modifier, declarations and positions all match.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A var section: its access modifier and its declarations.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class VariableDeclarations : IEquatable<VariableDeclarations>, IStructuralEquatable
{
    public static class Tags
    {
        public const int VariableDeclarations = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>> item;

    internal VariableDeclarations(ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static VariableDeclarations NewVariableDeclarations(ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>> item) => new VariableDeclarations(item);

    /// <summary>
    /// Only one case exists, so the tag is the constant 0 rather than a stored field.
    /// </summary>
    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>> Item => item;

    public bool Equals(VariableDeclarations obj, IEqualityComparer comp)
    {
        // A null argument gives false. Otherwise the comparison covers all three tuple elements
        // and recurses into the declaration tree and the modifier.
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(VariableDeclarations obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is VariableDeclarations o && Equals(o, comp);

    public override bool Equals(object obj) => obj is VariableDeclarations o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With a zero seed the shift term (0<<6)+(0>>2) is 0, so the hash is the fixed constant
        // plus the tuple hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<FSharpOption<VariableAccessModifier>, VariableDeclaration, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Debugger text uses the %+0.8A format, while ToString below uses plain %+A.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableDeclarations, string>>(new PrintfFormat<FSharpFunc<VariableDeclarations, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<VariableDeclarations, string>>(new PrintfFormat<FSharpFunc<VariableDeclarations, string>, Unit, string, string, VariableDeclarations>("%+A")).Invoke(this);
    }
}
