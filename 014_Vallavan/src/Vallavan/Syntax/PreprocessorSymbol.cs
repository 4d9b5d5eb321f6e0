/*
 * Wraps a preprocessor symbol name in a single-case union, so the name string is the only state
 * and Tag is always 0. NewName builds a new instance on every call. Equality, hashing and ordering
 * all defer to the wrapped string through FSharp.Core helpers, so two symbols made from the same
 * name are equal and sort by their names.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A preprocessor symbol (#define NAME).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PreprocessorSymbol : IEquatable<PreprocessorSymbol>, IStructuralEquatable, IComparable<PreprocessorSymbol>, IComparable, IStructuralComparable
{
    public static class Tags
    {
        public const int Name = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string item;

    /// <summary>
    /// Internal, so outside code goes through NewName. That allocates a fresh object every time, so
    /// compare symbols with Equals rather than by reference.
    /// </summary>
    internal PreprocessorSymbol(string item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PreprocessorSymbol NewName(string item) => new PreprocessorSymbol(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public string Item => item;

    public bool Equals(PreprocessorSymbol obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Only the name is compared. The string is stored without checks and is compared under
        // whatever comparer is passed in.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, item, obj.item);
    }

    public bool Equals(PreprocessorSymbol obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PreprocessorSymbol o && Equals(o, comp);

    public override bool Equals(object obj) => obj is PreprocessorSymbol o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // With one field, num is still 0, so both shifts add nothing. The hash is just the fixed
        // constant plus the name's hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public int CompareTo(PreprocessorSymbol obj, IComparer comp)
    {
        // A null argument returns 1. Otherwise the result is the comparison of the two names under
        // the given comparer.
        if (obj is null) return 1;
        int c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, item, obj.item);
        if (c != 0) return c;
        return 0;
    }

    public int CompareTo(PreprocessorSymbol obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// Throws InvalidCastException for an argument of another type. A null argument passes the cast
    /// and gets 1 from the comparer overload.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PreprocessorSymbol)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((PreprocessorSymbol)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PreprocessorSymbol, string>>(new PrintfFormat<FSharpFunc<PreprocessorSymbol, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PreprocessorSymbol, string>>(new PrintfFormat<FSharpFunc<PreprocessorSymbol, string>, Unit, string, string, PreprocessorSymbol>("%+A")).Invoke(this);
    }
}
