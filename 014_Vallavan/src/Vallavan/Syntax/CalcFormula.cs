/*
 * Describes a CalcFormula as four readonly values: its CalcMethod, a reverse-sign flag, the
 * qualified field it reads and a list of conditions. Table derives the table path from Field
 * according to the method. For example, Sum over the identifiers [Customer, Balance] gives
 * [Customer], while Count over [Customer] keeps [Customer]. An empty Identifiers is returned
 * unchanged, which also keeps RemoveAt from being called with index -1. Equality compares all four
 * values and the hash folds all four, so equal formulas always share a hash.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A CalcFormula: the method, the minus sign (reverse sign), the table field and its WHERE
/// conditions.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class CalcFormula : IEquatable<CalcFormula>, IStructuralEquatable
{
    /// <summary>
    /// Which CalcMethod case applies; Table checks IsCount and IsExist on it to decide whether
    /// Field ends with a field name.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly CalcMethod method;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool reverse;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly QualifiedName field;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Condition> conditions;

    /// <summary>
    /// Stores the arguments as given without null checks; Table dereferences field, so a null field
    /// fails only when Table is read.
    /// </summary>
    public CalcFormula(CalcMethod method, bool reverse, QualifiedName field, FSharpList<Condition> conditions)
    {
        this.method = method;
        this.reverse = reverse;
        this.field = field;
        this.conditions = conditions;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public CalcMethod Method => method;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool Reverse => reverse;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public QualifiedName Field => this.field;

    /// <summary>The table the formula reads: Field without its last identifier (the field name); all of it for count and exist, which name no field.</summary>
    public QualifiedName Table => new QualifiedName(this.field.Identifiers.IsEmpty || method.IsCount || method.IsExist ? this.field.Identifiers : this.field.Identifiers.RemoveAt(this.field.Identifiers.Length - 1));

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpList<Condition> Conditions => conditions;

    public bool Equals(CalcFormula obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Compares method, reverse, field and conditions in that order, forwarding comp to each
        // and stopping at the first mismatch; a null argument is never equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<CalcMethod>(comp, method, obj.method) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, reverse, obj.reverse) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<QualifiedName>(comp, field, obj.field) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions, obj.conditions);
    }

    public bool Equals(CalcFormula obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is CalcFormula o && Equals(o, comp);

    public override bool Equals(object obj) => obj is CalcFormula o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Starting from 0, conditions are mixed in first and method last, the reverse of
        // declaration order; each step shifts the running value, so reordering these lines changes
        // every hash.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Condition>>(comp, conditions) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<QualifiedName>(comp, field) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, reverse) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<CalcMethod>(comp, method) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Backs the DebuggerDisplay attribute; both it and ToString print the record with
    /// FSharp.Core's %A-style formatting.
    /// </summary>
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalcFormula, string>>(new PrintfFormat<FSharpFunc<CalcFormula, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CalcFormula, string>>(new PrintfFormat<FSharpFunc<CalcFormula, string>, Unit, string, string, CalcFormula>("%+A")).Invoke(this);
    }
}
