/*
 * Holds a page's views section as a single-case union around an F# list, with one tuple per view:
 * its identifier, a property, an optional layout extension and its source positions. The list is
 * stored as given and exposed through Item, and Tag is always 0. Equality and hashing hand the
 * whole list to FSharp.Core's generic structural routines. F# lists compare element by element in
 * order, so the same views listed in a different order compare unequal.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The views section of a page: name, properties, layout changes and positions of each view.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PageViews : IEquatable<PageViews>, IStructuralEquatable
{
    public static class Tags
    {
        public const int PageViews = 0;
    }

    /// <summary>
    /// Each element is a reference tuple, unlike the value tuple in PageLayout. A missing layout
    /// extension is FSharpOption None, which F# represents as null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item;

    internal PageViews(FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item)
    {
        this.item = item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageViews NewPageViews(FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> item) => new PageViews(item);

    public int Tag => 0;

    [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
    public FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>> Item => item;

    /// <summary>
    /// A null argument returns false before either list is examined. Two empty lists compare equal.
    /// </summary>
    public bool Equals(PageViews obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, item, obj.item);
    }

    public bool Equals(PageViews obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageViews o && Equals(o, comp);

    public override bool Equals(object obj) => obj is PageViews o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        // This uses the same single-step mix as PageLayout. With num at 0, the result is
        // -1640531527 plus the structural hash of the list, wrapping on overflow.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpList<Tuple<Identifier, Property, FSharpOption<PageExtensionLayout>, ImmutableArray<Position>>>>(comp, item) + ((num << 6) + (num >> 2)));
        return num;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageViews, string>>(new PrintfFormat<FSharpFunc<PageViews, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageViews, string>>(new PrintfFormat<FSharpFunc<PageViews, string>, Unit, string, string, PageViews>("%+A")).Invoke(this);
    }
}
