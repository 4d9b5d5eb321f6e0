/*
 * Stores one table view as an F# record of three parts: the sort fields, an optional sort
 * direction and the filter conditions. All three are set once in the constructor and only read
 * afterwards through the properties. Equality and hashing cover all three parts with F# structural
 * comparison, so two views built from equal lists and options are equal and hash alike. ToString
 * and the debugger view print the record with F# %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A table view: SORTING(fields) ORDER(direction) WHERE(conditions).
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class ViewExpression : IEquatable<ViewExpression>, IStructuralEquatable
{
    /// <summary>
    /// Sort fields in the order given. F# list equality is order-sensitive, so the same fields in
    /// another order make an unequal view.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Identifier> fields;
    /// <summary>
    /// Optional. None compares equal only to None, so a view with no direction never equals one
    /// that names a direction.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<SortDirection> order;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Condition> conditions;

    /// <summary>
    /// No argument is checked. An empty fields or conditions list is an ordinary value and equals
    /// another empty list of its type.
    /// </summary>
    public ViewExpression(FSharpList<Identifier> fields, FSharpOption<SortDirection> order, FSharpList<Condition> conditions)
    {
        this.fields = fields;
        this.order = order;
        this.conditions = conditions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<Identifier> Fields => fields;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<SortDirection> Order => order;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<Condition> Conditions => conditions;

    public bool Equals(ViewExpression obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Compares fields, then order, then conditions, stopping at the first difference.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Identifier>>(comp, fields, obj.fields) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<SortDirection>>(comp, order, obj.order) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions, obj.conditions);
    }

    public bool Equals(ViewExpression obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is ViewExpression o && Equals(o, comp);

    public override bool Equals(object obj) => obj is ViewExpression o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Hashes the parts in reverse of declaration order, conditions first. Each step adds the
        // part's hash to (num << 6) + (num >> 2) and the constant. On this first step num is 0, so
        // it becomes -1640531527 + hash(conditions), and that value is mixed into the next two
        // steps.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<SortDirection>>(comp, order) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Identifier>>(comp, fields) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViewExpression, string>>(new PrintfFormat<FSharpFunc<ViewExpression, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ViewExpression, string>>(new PrintfFormat<FSharpFunc<ViewExpression, string>, Unit, string, string, ViewExpression>("%+A")).Invoke(this);
    }
}
