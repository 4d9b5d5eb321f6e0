/*
 * Holds two flags saying whether a FIELD condition is wrapped in FILTER, UPPERLIMIT or both, as an
 * immutable record whose equality and hashing cover exactly those two flags.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The FILTER and UPPERLIMIT wrappers of a FIELD condition.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class FieldFilterExpressionExtra : IEquatable<FieldFilterExpressionExtra>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool filter;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly bool upperLimit;

    /// <summary>
    /// All four flag combinations are accepted. False for both means no wrapper is applied.
    /// </summary>
    public FieldFilterExpressionExtra(bool filter, bool upperLimit)
    {
        this.filter = filter;
        this.upperLimit = upperLimit;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool Filter => filter;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool UpperLimit => upperLimit;

    public bool Equals(FieldFilterExpressionExtra obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Both flags must match, and a null argument is never equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, filter, obj.filter) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<bool>(comp, upperLimit, obj.upperLimit);
    }

    public bool Equals(FieldFilterExpressionExtra obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FieldFilterExpressionExtra o && Equals(o, comp);

    public override bool Equals(object obj) => obj is FieldFilterExpressionExtra o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Starting from 0, (0 << 6) + (0 >> 2) is 0, so this step is just -1640531527 plus the
        // hash of upperLimit. The next line mixes filter on top of that result through the same
        // shift-and-add.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, upperLimit) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<bool>(comp, filter) + ((num << 6) + (num >> 2)));
        return num;
    }

    /// <summary>
    /// Uses F#'s generic comparer so this hash agrees with Equals(object).
    /// </summary>
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses F# %A printing like ToString, but with a different format string.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldFilterExpressionExtra, string>>(new PrintfFormat<FSharpFunc<FieldFilterExpressionExtra, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FieldFilterExpressionExtra, string>>(new PrintfFormat<FSharpFunc<FieldFilterExpressionExtra, string>, Unit, string, string, FieldFilterExpressionExtra>("%+A")).Invoke(this);
    }
}
