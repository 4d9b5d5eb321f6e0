/*
 * Holds the three optional label attributes and compares them as a value; an attribute that was
 * not written is None. Equality and hashing go through a comparer, the overloads without one pass
 * the F# generic comparer, and there is no ordering.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The attributes written after the text of a label: Comment, Locked and MaxLength.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class LabelAttributes : IEquatable<LabelAttributes>, IStructuralEquatable
{
    /// <summary>
    /// Each field is None when the attribute is absent, which is distinct from any written value.
    /// None for Locked differs from Some(false), and None for MaxLength differs from Some(0).
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> comment;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<bool> locked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<int> maxLength;

    /// <summary>
    /// Values are stored as given; a MaxLength of zero or below is not rejected here.
    /// </summary>
    public LabelAttributes(FSharpOption<string> comment, FSharpOption<bool> locked, FSharpOption<int> maxLength)
    {
        this.comment = comment;
        this.locked = locked;
        this.maxLength = maxLength;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<string> Comment => comment;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<bool> Locked => locked;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<int> MaxLength => maxLength;

    public bool Equals(LabelAttributes obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // Compares the comment, then locked, then maxLength, stopping at the first mismatch.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, comment, obj.comment) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<bool>>(comp, locked, obj.locked) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, maxLength, obj.maxLength);
    }

    public bool Equals(LabelAttributes obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is LabelAttributes o && Equals(o, comp);

    public override bool Equals(object obj) => obj is LabelAttributes o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // Mixes the fields in reverse order. With num at 0 the first step is the constant plus the
        // maxLength hash. Each later step adds the constant, the field hash and (num << 6) + (num
        // >> 2).
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, maxLength) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<bool>>(comp, locked) + ((num << 6) + (num >> 2)));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, comment) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LabelAttributes, string>>(new PrintfFormat<FSharpFunc<LabelAttributes, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<LabelAttributes, string>>(new PrintfFormat<FSharpFunc<LabelAttributes, string>, Unit, string, string, LabelAttributes>("%+A")).Invoke(this);
    }
}
