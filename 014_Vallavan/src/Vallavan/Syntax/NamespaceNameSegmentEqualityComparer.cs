/*
 * Matches namespace name segments without regard to case, for use where segments or whole names
 * key collections.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>Namespace name segments are equal without regard to case.</summary>
public sealed class NamespaceNameSegmentEqualityComparer : IEqualityComparer<NamespaceNameSegment>
{
    public static NamespaceNameSegmentEqualityComparer instance = new NamespaceNameSegmentEqualityComparer();

    public static NamespaceNameSegmentEqualityComparer Instance => instance;

    public bool Equals(NamespaceNameSegment x, NamespaceNameSegment y) =>
        ReferenceEquals(x, y) || (x is not null && y is not null && string.Equals(x.Name, y.Name, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// Uses the same OrdinalIgnoreCase rules as Equals, so "Sales" and "SALES" hash alike, as a
    /// dictionary needs.
    /// </summary>
    public int GetHashCode(NamespaceNameSegment obj) => StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Name);
}
