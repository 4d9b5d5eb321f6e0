/*
 * Pairs an object type with a reference to one object by id or name, and gives the pair value
 * semantics: equality and hashing look at both parts, and ordering sorts by type first. The
 * methods that take a comparer do the work, and the ones without pass the F# generic comparer.
 * DebuggerDisplay joins the type name and the reference text with a single space, while the
 * debugger attribute and ToString use F# structured printing instead.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A reference to an AL object: its type and its id or name.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ObjectReference : IEquatable<ObjectReference>, IStructuralEquatable, IComparable<ObjectReference>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ObjectType type;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Reference reference;

    /// <summary>
    /// Both parts are stored as given, without checks.
    /// </summary>
    public ObjectReference(ObjectType type, Reference reference)
    {
        this.type = type;
        this.reference = reference;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ObjectType Type => type;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Reference Reference => reference;

    public bool Equals(ObjectReference obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The type is compared first; the reference is examined only when the types match.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ObjectType>(comp, type, obj.type) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Reference>(comp, reference, obj.reference);
    }

    public bool Equals(ObjectReference obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ObjectReference o && Equals(o, comp);

    public override bool Equals(object obj) => obj is ObjectReference o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Mixes the reference first, then the type. With num at 0 the first step is the constant
        // plus the reference hash, and the second adds the type hash to the constant and (num <<
        // 6) + (num >> 2).
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Reference>(comp, reference) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ObjectType>(comp, type) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Sorts by type, then by reference within a type, so all references of one type stay together
    /// in a sorted list. A null argument returns 1.
    /// </summary>
    public int CompareTo(ObjectReference obj, IComparer comp)
    {
        if (obj is null) return 1;
        int c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ObjectType>(comp, type, obj.type);
        if (c != 0) return c;
        c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Reference>(comp, reference, obj.reference);
        if (c != 0) return c;
        return 0;
    }

    public int CompareTo(ObjectReference obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A non-ObjectReference argument makes the cast throw InvalidCastException; null passes
    /// through and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ObjectReference)obj, LanguagePrimitives.GenericComparer);

    public int CompareTo(object obj, IComparer comp) => CompareTo((ObjectReference)obj, comp);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObjectReference, string>>(new PrintfFormat<FSharpFunc<ObjectReference, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ObjectReference, string>>(new PrintfFormat<FSharpFunc<ObjectReference, string>, Unit, string, string, ObjectReference>("%+A")).Invoke(this);
    }

    /// <summary>The type and the id or name, as AL text.</summary>
    public string DebuggerDisplay => Typex_ObjectType.GetObjectTypeName(type) + " " + reference.DebuggerDisplay;
}
