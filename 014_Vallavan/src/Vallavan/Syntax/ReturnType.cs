/*
 * Describes a procedure's return type as one of two cases, both carrying data. The unnamed return
 * holds only a TypeDefinition and positions; the named return adds an Identifier before them.
 * There is no empty case and no shared singleton, so each value is a fresh object from a factory.
 * Callers read Tag or an Is property and cast to the case class for its Item tuple. Equality and
 * hashing check the tag, then compare or hash the whole tuple through an IEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The return type of a procedure, with or without a return variable.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class ReturnType : IEquatable<ReturnType>, IStructuralEquatable
{
    /// <summary>
    /// Here tag 0 is a case with data, so both switches below handle case 0 explicitly instead of
    /// leaving it to the default branch.
    /// </summary>
    public static class Tags
    {
        public const int UnNamedReturn = 0;
        public const int NamedReturn = 1;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;


    internal ReturnType(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    /// <summary>
    /// Takes the type and its positions as given, with no null check on the TypeDefinition.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ReturnType NewUnNamedReturn(ValueTuple<TypeDefinition, ImmutableArray<Position>> item) => new UnNamedReturn(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUnNamedReturn => _tag == 0;

    /// <summary>
    /// Stores the Identifier, TypeDefinition and positions in that order inside the tuple.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ReturnType NewNamedReturn(ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>> item) => new NamedReturn(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNamedReturn => _tag == 1;

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class UnNamedReturn : ReturnType
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<TypeDefinition, ImmutableArray<Position>> item;

        internal UnNamedReturn(ValueTuple<TypeDefinition, ImmutableArray<Position>> item) : base(0)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        public ValueTuple<TypeDefinition, ImmutableArray<Position>> Item => item;
    }

    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class NamedReturn : ReturnType
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>> item;

        internal NamedReturn(ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>> item) : base(1)
        {
            this.item = item;
        }

        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        public ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>> Item => item;
    }

    /// <summary>
    /// Null or a different case returns false before any cast. Otherwise the tuples are compared
    /// element by element under comp, positions included, so the same type written at two places
    /// may compare unequal.
    /// </summary>
    public bool Equals(ReturnType obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        switch (_tag)
        {
            case 0:
            {
                var a = (UnNamedReturn)this;
                var b = (UnNamedReturn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<TypeDefinition, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            case 1:
            {
                var a = (NamedReturn)this;
                var b = (NamedReturn)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item, b.item);
            }
            default:
                // Only a tag other than 0 or 1 could land here, and the shown factories never
                // build one.
                return true;
        }
    }

    public bool Equals(ReturnType obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ReturnType o && Equals(o, comp);

    public sealed override bool Equals(object obj) => obj is ReturnType o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The tag seeds num. For UnNamedReturn the term (0 &lt;&lt; 6) + (0 &gt;&gt; 2) is 0, so the
    /// hash is the constant plus the payload hash alone; NamedReturn adds 64 + 0 = 64 on top.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        switch (_tag)
        {
            case 0:
            {
                var a = (UnNamedReturn)this;
                num = 0;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<TypeDefinition, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            case 1:
            {
                var a = (NamedReturn)this;
                num = 1;
                num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<Identifier, TypeDefinition, ImmutableArray<Position>>>(comp, a.item) + ((num << 6) + (num >> 2)));
                return num;
            }
            default:
                // Reached by no tag the shown constructors produce; it would return the tag
                // itself.
                return _tag;
        }
    }

    /// <summary>
    /// Uses the same generic comparer as Equals(ReturnType), keeping hash and equality in step.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReturnType, string>>(new PrintfFormat<FSharpFunc<ReturnType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Formats the value with the FSharp.Core %A structured printer.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReturnType, string>>(new PrintfFormat<FSharpFunc<ReturnType, string>, Unit, string, string, ReturnType>("%+A")).Invoke(this);
    }
}
