using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Linq;

namespace Vallavan.Syntax;

/// <summary>
/// A namespace: its segments, outermost first. The global namespace has none. Equality is by
/// segment text (ordinal); NamespaceNameEqualityComparer compares without regard to case.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
[DebuggerDisplay("{AlString,nq}")]
public sealed class NamespaceName : IEquatable<NamespaceName>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly ImmutableArray<NamespaceNameSegment> segments;

    public NamespaceName(ImmutableArray<NamespaceNameSegment> segments)
    {
        this.segments = segments;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public ImmutableArray<NamespaceNameSegment> Segments => segments;

    /// <summary>The number of segments; 0 for the global namespace.</summary>
    public int Length => segments.Length;

    /// <summary>The namespace as AL text: its segments joined by dots.</summary>
    public string AlString => string.Join(".", segments.Select(s => s.Name));

    /// <summary>The global namespace.</summary>
    public static NamespaceName Global { get; } = new NamespaceName(ImmutableArray<NamespaceNameSegment>.Empty);

    /// <summary>This namespace with one more segment at the end.</summary>
    public NamespaceName Append(NamespaceNameSegment segment) => new NamespaceName(segments.Add(segment));

    public NamespaceName Append(string segment) => Append(new NamespaceNameSegment(segment));

    /// <summary>The enclosing namespace; none for the global namespace.</summary>
    public FSharpValueOption<NamespaceName> TryParent =>
        segments.Length == 0
            ? FSharpValueOption<NamespaceName>.ValueNone
            : FSharpValueOption<NamespaceName>.NewValueSome(new NamespaceName(segments.RemoveAt(segments.Length - 1)));

    /// <summary>Compares segment by segment, ordinally; a prefix sorts first.</summary>
    public int OrdinalCompareTo(NamespaceName other)
    {
        for (int i = 0; i < segments.Length && i < other.segments.Length; i++)
        {
            int c = string.CompareOrdinal(segments[i].Name, other.segments[i].Name);
            if (c != 0) return c;
        }
        return segments.Length.CompareTo(other.segments.Length);
    }

    /// <summary>The namespace a qualified name (as written in a namespace declaration) names.</summary>
    public static NamespaceName Of(QualifiedName name) =>
        new NamespaceName(name.Identifiers.Select(i => new NamespaceNameSegment(i.Name)).ToImmutableArray());

    public static NamespaceName Of(string[] segments) =>
        new NamespaceName(segments.Select(s => new NamespaceNameSegment(s)).ToImmutableArray());

    /// <summary>The namespace of a dotted name such as Microsoft.Sales.Customer; empty text is the global namespace.</summary>
    public static NamespaceName OfCompoundName(string name) =>
        string.IsNullOrEmpty(name) ? Global : Of(name.Split('.'));

    public bool Equals(NamespaceName obj, IEqualityComparer comp) =>
        obj is not null && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, segments, obj.segments);

    public bool Equals(NamespaceName obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is NamespaceName o && Equals(o, comp);

    public override bool Equals(object obj) => obj is NamespaceName o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    public int GetHashCode(IEqualityComparer comp) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, segments);

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    public override string ToString() => AlString;
}
