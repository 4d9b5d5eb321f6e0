/*
 * Holds a name together with the source position of its token, and gives the pair value semantics:
 * equality, hashing and ordering all look at both the name and the position. The same name written
 * at two places therefore gives two unequal values. The methods that take a comparer do the work.
 * The overloads without one pass the F# generic comparer, so plain Equals, GetHashCode and
 * CompareTo agree with F# structural equality.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A name as written in the source, with the position of its token.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Identifier : IEquatable<Identifier>, IStructuralEquatable, IComparable<Identifier>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string name;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Position position;

    /// <summary>
    /// Both values are stored as given with no checks, so a null name is kept and takes part in
    /// equality and hashing.
    /// </summary>
    public Identifier(string name, Position position)
    {
        this.name = name;
        this.position = position;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name => name;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Position Position => position;

    public bool Equals(Identifier obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The name is checked first, case-sensitively, and && stops there, so the position is
        // compared only when the names match.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, name, obj.name) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Position>(comp, position, obj.position);
    }

    public bool Equals(Identifier obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Identifier o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Identifier o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Fields are mixed in reverse order, position first. With num at 0 the first step reduces
        // to the constant plus the position hash. The second step adds the name hash, the constant
        // and (num << 6) + (num >> 2), so the result depends on the order the fields are mixed in.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Position>(comp, position) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, name) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Orders by name first and uses the position only to break ties, so ("a", any position) sorts
    /// before ("b", any position). A null argument returns 1, so every instance sorts after null.
    /// </summary>
    public int CompareTo(Identifier obj, IComparer comp)
    {
        if (obj is null) return 1;
        int c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, name, obj.name);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Position>(comp, position, obj.position);
        if (c != 0) return c;
        return 0;
    }

    public int CompareTo(Identifier obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// The cast throws InvalidCastException for an object that is not an Identifier; a null object
    /// casts to null and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Identifier)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((Identifier)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Identifier, string>>(new PrintfFormat<FSharpFunc<Identifier, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Identifier, string>>(new PrintfFormat<FSharpFunc<Identifier, string>, Unit, string, string, Identifier>("%+A")).Invoke(this);
    }

    /// <summary>The name, as the annotation helpers read it.</summary>
    public string act => name;
}
