/*
 * Holds a query file name, its SPARQL text and an optional CodeGraphDetail requirement, with value
 * equality, hashing and ordering over all three fields. Ordering compares file name, then query
 * text, then the option, with ordinal string comparison. Equality and hashing use the same fields,
 * so equal instances hash alike. The overloads without a comparer pass the F# generic comparer or
 * equality comparer to the ones that take one.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

[Serializable]
public sealed class KnownQuery : IEquatable<KnownQuery>, IStructuralEquatable, IComparable<KnownQuery>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Added at each mixing step of GetHashCode.
    /// </summary>
    private const int HashSeed = -1640531527;

    internal string fileName;
    internal string sparql;
    internal FSharpValueOption<CodeGraphDetail> requiresFlowDetail;

    public KnownQuery(string fileName, string sparql, FSharpValueOption<CodeGraphDetail> requiresFlowDetail)
    {
        this.fileName = fileName;
        this.sparql = sparql;
        this.requiresFlowDetail = requiresFlowDetail;
    }

    public string FileName => fileName;

    public string Sparql => sparql;

    internal string byv => sparql;

    public FSharpValueOption<CodeGraphDetail> RequiresFlowDetail => requiresFlowDetail;

    public override string ToString()
    {
        return $"KnownQuery {{ FileName = {this.FileName}, Sparql = {this.Sparql}, RequiresFlowDetail = {this.RequiresFlowDetail} }}";
    }

    public int CompareTo(KnownQuery obj) => CompareWith(obj, LanguagePrimitives.GenericComparer);

    /// <summary>
    /// A non-KnownQuery argument throws InvalidCastException, while null casts and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((KnownQuery)obj);

    public int CompareTo(object obj, IComparer comp) => CompareWith((KnownQuery)obj, comp);

    /// <summary>
    /// Null sorts before any instance, and the first nonzero field result wins: "a.rq" against
    /// "b.rq" is negative whatever the SPARQL text.
    /// </summary>
    private int CompareWith(KnownQuery other, IComparer comp)
    {
        if (other is null)
        {
            return 1;
        }

        int result = string.CompareOrdinal(fileName, other.fileName);
        if (result != 0)
        {
            return result;
        }

        result = string.CompareOrdinal(sparql, other.sparql);
        if (result != 0)
        {
            return result;
        }

        // The option comparison goes through the supplied comparer.
        return requiresFlowDetail.CompareTo((object)other.requiresFlowDetail, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Mixes the option, then the SPARQL text, then the file name; each step folds in the
        // previous hash shifted left 6 and right 2, so field order changes the result, and a null
        // string adds 0.
        hash = HashSeed + (requiresFlowDetail.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        hash = HashSeed + ((sparql?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        hash = HashSeed + ((fileName?.GetHashCode() ?? 0) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// string.Equals is ordinal, and two null strings count as equal.
    /// </summary>
    public bool Equals(KnownQuery obj, IEqualityComparer comp)
    {
        return obj is not null
            && string.Equals(fileName, obj.fileName)
            && string.Equals(sparql, obj.sparql)
            && requiresFlowDetail.Equals((object)obj.requiresFlowDetail, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is KnownQuery other && Equals(other, comp);
    }

    /// <summary>
    /// Same fields as the comparer overload, but the options use F# generic equality.
    /// </summary>
    public bool Equals(KnownQuery obj)
    {
        return obj is not null
            && string.Equals(fileName, obj.fileName)
            && string.Equals(sparql, obj.sparql)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(requiresFlowDetail, obj.requiresFlowDetail);
    }

    public override bool Equals(object obj)
    {
        return obj is KnownQuery other && Equals(other);
    }
}
