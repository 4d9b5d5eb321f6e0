/*
 * Holds one branch of a table relation as an immutable value: the conditions that select the
 * branch, the related table field, and the filters that narrow it. Equality, hashing and %A text
 * cover all three parts. Because nothing changes after the constructor runs, a value keeps the
 * same hash for its whole life and can serve as a dictionary or set key.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// One branch of a TableRelation: IF (conditions) Table.Field WHERE (filters).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class TableRelation : IEquatable<TableRelation>, IStructuralEquatable
{
    /// <summary>
    /// The backing fields are hidden from the debugger, so it shows the public properties instead.
    /// Being read-only keeps the hash stable once the object is built.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Condition> conditions;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly QualifiedName relatedTableField;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Condition> filters;

    /// <summary>
    /// Stores the three parts by reference exactly as passed, without checking them.
    /// </summary>
    public TableRelation(FSharpList<Condition> conditions, QualifiedName relatedTableField, FSharpList<Condition> filters)
    {
        this.conditions = conditions;
        this.relatedTableField = relatedTableField;
        this.filters = filters;
    }

    /// <summary>
    /// The CompilationMapping index 0, 1 or 2 gives F# reflection and the %A printer the declared
    /// order of the record fields.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<Condition> Conditions => conditions;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public QualifiedName RelatedTableField => relatedTableField;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<Condition> Filters => filters;

    /// <summary>
    /// Compares the parts in declaration order with the caller's comparer and stops at the first
    /// mismatch. A null argument is never equal.
    /// </summary>
    public bool Equals(TableRelation obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions, obj.conditions) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, relatedTableField, obj.relatedTableField) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Condition>>(comp, filters, obj.filters);
    }

    public bool Equals(TableRelation obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Any object that is not a TableRelation, including null, fails the type pattern and so
    /// compares unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) => obj is TableRelation o && Equals(o, comp);

    public override bool Equals(object obj) => obj is TableRelation o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Fields are mixed in reverse order, filters first. Since num starts at 0, both shifts add
        // nothing on this step, so it yields -1640531527 plus the filters hash. Later steps shift
        // the running value, so swapping two lists between fields changes the hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Condition>>(comp, filters) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, relatedTableField) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger display and ToString both run FSharp.Core's %A structured printer with the
        // + flag. They differ only in the width and precision part of the format.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableRelation, string>>(new PrintfFormat<FSharpFunc<TableRelation, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<TableRelation, string>>(new PrintfFormat<FSharpFunc<TableRelation, string>, Unit, string, string, TableRelation>("%+A")).Invoke(this);
    }
}
