/*
 * Compares namespace names segment by segment without regard to case, so names can key
 * dictionaries and sets regardless of case.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>Namespace names are equal when their segments are, without regard to case.</summary>
public sealed class NamespaceNameEqualityComparer : IEqualityComparer<NamespaceName>
{
    public static NamespaceNameEqualityComparer instance = new NamespaceNameEqualityComparer();

    public static NamespaceNameEqualityComparer Instance => instance;

    /// <summary>
    /// Names with different segment counts are unequal before any segment is looked at. Two nulls
    /// are equal by reference, and a null against a non-null is unequal.
    /// </summary>
    public bool Equals(NamespaceName x, NamespaceName y) =>
        ReferenceEquals(x, y) || (x is not null && y is not null && x.Segments.Length == y.Segments.Length
            && x.Segments.Zip(y.Segments).All(p => NamespaceNameSegmentEqualityComparer.instance.Equals(p.First, p.Second)));

    public int GetHashCode(NamespaceName obj)
    {
        var hash = new HashCode();
        // Segment hashes are added in order, so segments [A, B] and [B, A] usually hash
        // differently while [a, b] and [A, B] hash alike.
        foreach (var segment in obj.Segments)
        {
            hash.Add(NamespaceNameSegmentEqualityComparer.instance.GetHashCode(segment));
        }
        return hash.ToHashCode();
    }
}
