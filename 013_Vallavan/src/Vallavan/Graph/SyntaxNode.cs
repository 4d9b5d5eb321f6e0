/*
 * Pairs a syntax node id with its kind as an immutable value that has F#-style structural
 * equality, ordering and hashing. Ordering looks at the id first and at the kind only when the ids
 * match, and equality requires both fields to match.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph;

[Serializable]
[DebuggerDisplay("{Id}: {Kind}")]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public readonly struct SyntaxNode :
    IEquatable<SyntaxNode>,
    IStructuralEquatable,
    IComparable<SyntaxNode>,
    IComparable,
    IStructuralComparable
{
    internal readonly int nodeId;
    internal readonly SyntaxKind nodeKind;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Id
    {
        [DebuggerNonUserCode]
        get
        {
            return nodeId;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public SyntaxKind Kind
    {
        [DebuggerNonUserCode]
        get
        {
            return nodeKind;
        }
    }

    public SyntaxNode(int id, SyntaxKind kind)
    {
        nodeId = id;
        nodeKind = kind;
    }

    /// <summary>
    /// Each (a &gt; b) - (a &lt; b) expression yields -1, 0 or 1 without subtracting the values, so
    /// extreme ids cannot overflow; e.g. ids 3 and 7 give 0 - 1 = -1 and the kind is never read.
    /// </summary>
    public int CompareTo(SyntaxNode obj)
    {
        int byId = (nodeId > obj.nodeId ? 1 : 0) - (nodeId < obj.nodeId ? 1 : 0);
        if (byId != 0)
        {
            return byId;
        }

        int kind = (int)nodeKind;
        int otherKind = (int)obj.nodeKind;
        return (kind > otherKind ? 1 : 0) - (kind < otherKind ? 1 : 0);
    }

    /// <summary>
    /// Unboxing cast, so a null or non-SyntaxNode argument throws instead of producing an ordering.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((SyntaxNode)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        SyntaxNode other = (SyntaxNode)obj;
        int byId = (nodeId > other.nodeId ? 1 : 0) - (nodeId < other.nodeId ? 1 : 0);
        if (byId != 0)
        {
            return byId;
        }

        int kind = (int)nodeKind;
        int otherKind = (int)other.nodeKind;
        return (kind > otherKind ? 1 : 0) - (kind < otherKind ? 1 : 0);
    }

    /// <summary>
    /// Mixes kind, then id, with the same constant and shift-and-add steps used for the graph
    /// records; unchecked lets the sums wrap around instead of throwing when overflow checking is
    /// enabled.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        unchecked
        {
            int hash = 0;
            hash = -1640531527 + ((int)nodeKind + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (nodeId + ((hash << 6) + (hash >> 2)));
            return hash;
        }
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(SyntaxNode obj, IEqualityComparer comp)
    {
        return nodeId == obj.nodeId && nodeKind == obj.nodeKind;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is SyntaxNode other)
        {
            return Equals(other, comp);
        }

        return false;
    }

    public bool Equals(SyntaxNode obj)
    {
        return nodeId == obj.nodeId && nodeKind == obj.nodeKind;
    }

    public override bool Equals(object obj)
    {
        if (obj is SyntaxNode other)
        {
            return Equals(other);
        }

        return false;
    }

    /// <summary>
    /// Formats the id with the invariant culture, so the text does not change with the current
    /// culture.
    /// </summary>
    public override string ToString()
    {
        return "Id = " + nodeId.ToString(null, CultureInfo.InvariantCulture) + "; Kind = " + nodeKind.ToString();
    }
}
