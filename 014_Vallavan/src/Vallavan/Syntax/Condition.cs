/*
 * Holds one condition as an immutable pair of a field identifier and a ConditionExpression, with
 * value equality and hashing over both parts. ToString and the debugger use F# structured
 * formatting. The constructor stores both values as given, with no null checks.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// A field and the value it is compared with, in a WHERE or IF clause.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Condition : IEquatable<Condition>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Identifier field;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ConditionExpression expression;

    public Condition(Identifier field, ConditionExpression expression)
    {
        this.field = field;
        this.expression = expression;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Identifier Field => this.field;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public ConditionExpression Expression => expression;

    /// <summary>
    /// Null is unequal. Otherwise field is compared first, and expression is compared only if the
    /// fields match.
    /// </summary>
    public bool Equals(Condition obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Identifier>(comp, field, obj.field) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ConditionExpression>(comp, expression, obj.expression);
    }

    public bool Equals(Condition obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Condition o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Condition o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Folds in expression first, then field, starting from 0. With num = 0 the shift terms add
    /// nothing, so the first step is just the constant plus the expression hash. The field step
    /// then mixes in (num &lt;&lt; 6) + (num &gt;&gt; 2) of that result.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ConditionExpression>(comp, expression) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Identifier>(comp, field) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Uses the same comparer as Equals(object), so equal conditions always hash equal.
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Condition, string>>(new PrintfFormat<FSharpFunc<Condition, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Prints the record with F# structured %+A formatting, showing both fields.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Condition, string>>(new PrintfFormat<FSharpFunc<Condition, string>, Unit, string, string, Condition>("%+A")).Invoke(this);
    }
}
