/*
 * Wraps the actions section of a page as a single-case union with one tuple field. The field holds
 * the root PageActionArea tree and the positions of the section. There is no tag field, so Tag is
 * always 0 and no case casts are needed. Equality and hashing compare or hash that one tuple
 * through the given comparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The actions section of a page.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PageActions : IEquatable<PageActions>, IStructuralEquatable
{
    public static class Tags
    {
        /// <summary>
        /// The only case, so this is the sole value Tag can return.
        /// </summary>
        public const int PageActions = 0;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ValueTuple<PageActionArea, ImmutableArray<Position>> item;

    /// <summary>
    /// Internal; outside the assembly, instances are made through NewPageActions.
    /// </summary>
    internal PageActions(ValueTuple<PageActionArea, ImmutableArray<Position>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageActions NewPageActions(ValueTuple<PageActionArea, ImmutableArray<Position>> item) => new PageActions(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public ValueTuple<PageActionArea, ImmutableArray<Position>> Item => item;

    public bool Equals(PageActions obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        // The area tree and the positions are compared together, so equal content at different
        // positions is not equal.
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ValueTuple<PageActionArea, ImmutableArray<Position>>>(comp, item, obj.item);
    }

    public bool Equals(PageActions obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageActions o && Equals(o, comp);

    public override bool Equals(object obj) => obj is PageActions o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        // With num at 0 the shift term is 0, so the result is -1640531527 plus the hash of the
        // tuple.
        var num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ValueTuple<PageActionArea, ImmutableArray<Position>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        // Supplies the debugger display text for the section.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActions, string>>(new PrintfFormat<FSharpFunc<PageActions, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        // Prints the section and its area tree in F# structured form.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageActions, string>>(new PrintfFormat<FSharpFunc<PageActions, string>, Unit, string, string, PageActions>("%+A")).Invoke(this);
    }
}
