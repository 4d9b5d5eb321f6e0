/*
 * Holds one parse error as an immutable record of a source offset, the offending token text, a
 * lazily built list of expected items and a summary message. Equality and hashing are structural
 * over all four fields: the comparer-taking overloads serve IStructuralEquatable callers, and the
 * parameterless ones fall back to F# generic equality.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.ALParser.Common;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class ParseDiagnostic : IEquatable<ParseDiagnostic>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal int offsetValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string tokenText;
    /// <summary>
    /// Kept as a Lazy so the list is built only if something forces it; equality and hashing hand
    /// the Lazy object itself to F# generic comparison, not its Value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Lazy<FSharpList<ExpectedItem>> expectedItems;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string summaryText;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Offset => offsetValue;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Token => tokenText;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Lazy<FSharpList<ExpectedItem>> Expected => expectedItems;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string Summary => summaryText;

    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ParseDiagnostic))]
    public ParseDiagnostic(int offset, string token, Lazy<FSharpList<ExpectedItem>> expected, string summary)
    {
        offsetValue = offset;
        tokenText = token;
        expectedItems = expected;
        summaryText = summary;
    }

    /// <summary>
    /// %+A prints the record in F# structured format, with field names.
    /// </summary>
    public override string ToString()
        => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ParseDiagnostic, string>>(
               new PrintfFormat<FSharpFunc<ParseDiagnostic, string>, Unit, string, string, ParseDiagnostic>("%+A"))
               .Invoke(this);

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this == null)
            return 0;

        var r = 0;
        // Fields fold in reverse order, summary first and offset last: each step adds the field
        // hash and a shifted copy of the running value (r << 6 plus r >> 2) to a fixed constant,
        // so field order affects the result. A null string adds 0, so the first step gives just
        // the constant.
        r = -1640531527 + ((summaryText?.GetHashCode() ?? 0) + ((r << 6) + (r >> 2)));
        r = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, expectedItems) + ((r << 6) + (r >> 2)));
        r = -1640531527 + ((tokenText?.GetHashCode() ?? 0) + ((r << 6) + (r >> 2)));
        r = -1640531527 + (offsetValue + ((r << 6) + (r >> 2)));

        return r;
    }

    public sealed override int GetHashCode()
        => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(ParseDiagnostic obj, IEqualityComparer comp)
    {
        if (this == null)
            return obj == null;

        if (obj == null)
            return false;

        // The int offset is checked before the strings and the lazy list, and the first mismatch
        // ends the check; string.Equals treats two nulls as equal.
        if (offsetValue != obj.offsetValue)
            return false;
        if (!string.Equals(tokenText, obj.tokenText))
            return false;
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, expectedItems, obj.expectedItems))
            return false;
        if (!string.Equals(summaryText, obj.summaryText))
            return false;

        return true;
    }

    public bool Equals(object obj, IEqualityComparer comp)
        => obj is ParseDiagnostic r && Equals(r, comp);

    public bool Equals(ParseDiagnostic obj)
    {
        if (this == null)
            return obj == null;

        if (obj == null)
            return false;

        if (offsetValue != obj.offsetValue)
            return false;
        if (!string.Equals(tokenText, obj.tokenText))
            return false;
        // Uses F# equivalence-relation equality, where NaN equals itself, unlike the comparer
        // overload.
        if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(expectedItems, obj.expectedItems))
            return false;
        if (!string.Equals(summaryText, obj.summaryText))
            return false;

        return true;
    }

    /// <summary>
    /// Returns false for null or another type instead of throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
        => obj is ParseDiagnostic r && Equals(r);
}
