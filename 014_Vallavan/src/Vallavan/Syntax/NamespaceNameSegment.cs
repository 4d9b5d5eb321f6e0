/*
 * Wraps one namespace name segment as a value with ordinal, case-sensitive equality, and IsValid
 * checks whether a text may serve as a segment. For example, IsValid accepts "_a1" but rejects
 * "1a" and "a-b". Matching without regard to case is left to NamespaceNameSegmentEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>One segment of a namespace name.</summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{Name,nq}")]
public sealed class NamespaceNameSegment : IEquatable<NamespaceNameSegment>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string name;

    public NamespaceNameSegment(string name)
    {
        this.name = name;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Name => name;

    /// <summary>A segment is a name: a letter or underscore, then letters, digits and underscores.</summary>
    public static bool IsValid(string segment) =>
        !string.IsNullOrEmpty(segment) && (char.IsLetter(segment[0]) || segment[0] == '_') && segment.All(c => char.IsLetterOrDigit(c) || c == '_');

    /// <summary>
    /// Ordinal comparison makes "System" and "system" unequal here, though the segment comparer
    /// treats them as equal.
    /// </summary>
    public bool Equals(NamespaceNameSegment obj) => obj is not null && string.Equals(name, obj.name, StringComparison.Ordinal);

    public override bool Equals(object obj) => obj is NamespaceNameSegment o && Equals(o);

    /// <summary>
    /// A null name hashes to 0; otherwise the string hash is used, which agrees with the ordinal
    /// Equals.
    /// </summary>
    public override int GetHashCode() => name is null ? 0 : name.GetHashCode();

    public override string ToString() => name;
}
