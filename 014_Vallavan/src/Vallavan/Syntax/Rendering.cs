/*
 * Wraps a report's layout as an immutable single-case union, giving it structural equality,
 * hashing and F# structured text. The layout is fixed by the constructor and exposed through Item,
 * and Tag is always 0. Equality, hashing and formatting all delegate to the layout value, so two
 * renderings match exactly when their layouts do.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The rendering section of a report.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class Rendering : IEquatable<Rendering>, IStructuralEquatable
{
    public static class Tags
    {
        public const int Rendering = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ReportLayout item;

    /// <summary>
    /// The constructor is internal, so code outside this assembly creates instances only through
    /// NewRendering.
    /// </summary>
    internal Rendering(ReportLayout item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Rendering NewRendering(ReportLayout item) => new Rendering(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ReportLayout Item => item;

    public bool Equals(Rendering obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // A null argument returns false. Otherwise the layouts are compared with the comparer that
        // was passed in, so nested values use the same notion of equality.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ReportLayout>(comp, item, obj.item);
    }

    public bool Equals(Rendering obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is Rendering o && Equals(o, comp);

    public override bool Equals(object obj) => obj is Rendering o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // num starts at 0, so the shift term adds nothing and the result is -1640531527 plus the
        // layout's hash. For example, a layout hash of 1 gives -1640531526.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ReportLayout>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // The debugger view uses "%+0.8A" and ToString uses "%+A", so their texts may differ.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Rendering, string>>(new PrintfFormat<FSharpFunc<Rendering, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<Rendering, string>>(new PrintfFormat<FSharpFunc<Rendering, string>, Unit, string, string, Rendering>("%+A")).Invoke(this);
    }
}
