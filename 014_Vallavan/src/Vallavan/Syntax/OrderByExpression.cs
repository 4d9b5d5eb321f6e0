/*
 * Holds one sort entry of an ordering clause: a direction plus the list of field identifiers it
 * applies to, both fixed at construction. Equality and hashing each run through one overload that
 * takes a comparer. The parameterless and object overloads forward to it with the F# generic
 * comparer. So two entries are equal exactly when their directions match and their field lists
 * match element by element.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// One entry of an OrderBy property.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class OrderByExpression : IEquatable<OrderByExpression>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly SortDirection direction;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Identifier> fields;

    /// <summary>
    /// Stores the arguments as given; a null list is not rejected here.
    /// </summary>
    public OrderByExpression(SortDirection direction, FSharpList<Identifier> fields)
    {
        this.direction = direction;
        this.fields = fields;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public SortDirection Direction => direction;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpList<Identifier> Fields => fields;

    public bool Equals(OrderByExpression obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Direction is compared first and && stops on a mismatch, so the field list is walked only
        // when the directions agree.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<SortDirection>(comp, direction, obj.direction) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, fields, obj.fields);
    }

    public bool Equals(OrderByExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is OrderByExpression o && Equals(o, comp);

    public override bool Equals(object obj) => obj is OrderByExpression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // Fields are mixed in before direction. With num at 0 the shift term (0 << 6) + (0 >> 2)
        // is 0, so after the first step num is -1640531527 plus the field-list hash. That value is
        // then shifted and added to the direction hash, so equal entries always hash alike.
        var num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, fields) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<SortDirection>(comp, direction) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Supplies the text the DebuggerDisplay attribute on the class shows for an entry.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OrderByExpression, string>>(new PrintfFormat<FSharpFunc<OrderByExpression, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Uses F# "%+A" structured formatting, so the text shows Direction and Fields rather than
        // only the type name.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<OrderByExpression, string>>(new PrintfFormat<FSharpFunc<OrderByExpression, string>, Unit, string, string, OrderByExpression>("%+A")).Invoke(this);
    }
}
