/*
 * Gives SemanticLiteralInfo and IndexedSemanticMetadata field-by-field ordering, hashing and
 * equality, built on F# structural primitives. Every compare walks its fields in a fixed order and
 * returns the first nonzero result, so earlier fields outrank later ones. The two literal-info
 * compares take a result n that the caller has already computed, and they look at their own fields
 * only when n is zero. For metadata, hashing and equality cover eight fields while both compares
 * use five of them. The comparer passed in reaches each nested set, map and array.
 */
namespace App.Comparison;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

static class SemanticComparers
{
    /// <summary>
    /// When n is zero, this orders by bsz, then bta, then btb, then btc, and returns as soon as one
    /// differs. Example: n = 0 with equal bsz, and bta 2 against 5, gives a negative result, and
    /// btb and btc are never read.
    /// </summary>
    internal static int CompareLiteralInfoGeneric<T>(Vallavan.Graph.SemanticLiteralInfo<T> @this, Vallavan.Graph.SemanticLiteralInfo<T> obj, int n, Unit unitVar)
    {
        // Any nonzero incoming n (the value comparison) short-circuits, whatever its sign.
        if (n != 0)
        {
            return n;
        }
        // Ordinal comparison uses raw UTF-16 code units with no culture rules, so "B" sorts before
        // "a". A null bsz sorts before any non-null one, and two nulls tie.
        n = string.CompareOrdinal(@this.bsz, obj.bsz);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        // The int cast makes the order follow the stored numeric values rather than any name or
        // text form.
        n = ((int)@this.bta).CompareTo((int)obj.bta);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = ((int)@this.btb).CompareTo((int)obj.btb);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        return ((int)@this.btc).CompareTo((int)obj.btc);
    }

    /// <summary>
    /// Repeats the steps and field order of CompareLiteralInfoGeneric exactly, so both give the
    /// same answer for the same pair. Changing the order in only one of them would make the result
    /// depend on which one is called.
    /// </summary>
    internal static int CompareLiteralInfo<T>(Vallavan.Graph.SemanticLiteralInfo<T> @this, Vallavan.Graph.SemanticLiteralInfo<T> objTemp, int n, Unit unitVar)
    {
        // A nonzero n is returned unchanged, in both sign and size, before either object's fields
        // are read.
        if (n != 0)
        {
            return n;
        }
        n = string.CompareOrdinal(@this.bsz, objTemp.bsz);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = ((int)@this.bta).CompareTo((int)objTemp.bta);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = ((int)@this.btb).CompareTo((int)objTemp.btb);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        return ((int)@this.btc).CompareTo((int)objTemp.btc);
    }

    /// <summary>
    /// Orders two records by btg, bth, bti, btj and btk, in that order, with F#'s default
    /// GenericComparer. Only these five fields take part, so records that differ only in btd, bte
    /// or btf compare as 0.
    /// </summary>
    internal static int CompareMetadata<T>(Vallavan.Graph.IndexedSemanticMetadata<T> @this, Vallavan.Graph.IndexedSemanticMetadata<T> obj, Unit unitVar)
    {
        // Sets and maps compare structurally over their sorted contents, so two sets that hold the
        // same strings give 0 whatever order they were built in.
        var n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<string>>(LanguagePrimitives.GenericComparer, @this.btg, obj.btg);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, T>>(LanguagePrimitives.GenericComparer, @this.bth, obj.bth);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(LanguagePrimitives.GenericComparer, @this.bti, obj.bti);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(LanguagePrimitives.GenericComparer, @this.btj, obj.btj);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.SuperEdge>>>(LanguagePrimitives.GenericComparer, @this.btk, obj.btk);
    }

    /// <summary>
    /// Uses the same five fields in the same order as CompareMetadata, but each nested comparison
    /// uses the caller's comp, so the rules of an outer comparer reach the sets, maps and arrays
    /// inside.
    /// </summary>
    internal static int CompareMetadataWithComparer<T>(System.Collections.IComparer comp, Vallavan.Graph.IndexedSemanticMetadata<T> @this, Vallavan.Graph.IndexedSemanticMetadata<T> objTemp, Unit unitVar)
    {
        var n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpSet<string>>(comp, @this.btg, objTemp.btg);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, T>>(comp, @this.bth, objTemp.bth);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.bti, objTemp.bti);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        n = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.btj, objTemp.btj);
        if (n < 0)
        {
            return n;
        }
        if (n > 0)
        {
            return n;
        }
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.SuperEdge>>>(comp, @this.btk, objTemp.btk);
    }

    /// <summary>
    /// Folds eight field hashes into one int, starting from 0 and going from btk back to btd, the
    /// reverse of the order MetadataEquals uses. Each step adds a fixed constant, the field's hash,
    /// n shifted left by 6 and n shifted right by 2.
    /// </summary>
    internal static int HashMetadata<T>(System.Collections.IEqualityComparer comp, Vallavan.Graph.IndexedSemanticMetadata<T> @this, Unit unitVar)
    {
        var n = 0;
        // In the first step n is 0, so both shifts give 0 and n becomes the constant plus btk's
        // hash. The shift n >> 2 is arithmetic, so it keeps the sign of a negative n.
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.SuperEdge>>>(comp, @this.btk) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.btj) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.bti) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, T>>(comp, @this.bth) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpSet<string>>(comp, @this.btg) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<string>>>(comp, @this.btf) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<int>>>(comp, @this.bte) + ((n << 6) + (n >> 2)));
        n = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<T>>>(comp, @this.btd) + ((n << 6) + (n >> 2)));
        // In the default unchecked context, overflow in the additions and shifts wraps around
        // instead of throwing, so any int, including a negative one, can come back.
        return n;
    }

    /// <summary>
    /// Returns true only when all eight fields, btd through btk, are equal under comp. The nested
    /// checks stop at the first mismatch and return false without testing the fields after it.
    /// </summary>
    internal static bool MetadataEquals<T>(Vallavan.Graph.IndexedSemanticMetadata<T> @this, Vallavan.Graph.IndexedSemanticMetadata<T> obj, System.Collections.IEqualityComparer comp, Unit unitVar)
    {
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<T>>>(comp, @this.btd, obj.btd))
        {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<int>>>(comp, @this.bte, obj.bte))
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<string>>>(comp, @this.btf, obj.btf))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpSet<string>>(comp, @this.btg, obj.btg))
                    {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, T>>(comp, @this.bth, obj.bth))
                        {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.bti, obj.bti))
                            {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.PropertyType>>>(comp, @this.btj, obj.btj))
                                {
                                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<System.Collections.Immutable.ImmutableArray<FSharpValueOption<Vallavan.Graph.SuperEdge>>>(comp, @this.btk, obj.btk);
                                }
                                return false;
                            }
                            return false;
                        }
                        return false;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }
        return false;
    }
}
