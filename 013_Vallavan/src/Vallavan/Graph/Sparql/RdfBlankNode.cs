/*
 * Wraps one string identifier in a readonly struct. Equality, hashing and ordering all use only
 * that string: equality is String.Equals, which is ordinal and case-sensitive, and ordering is
 * String.CompareOrdinal. The overloads that take an IComparer or IEqualityComparer ignore that
 * argument, so every path gives the same answer. ToString goes through the FSharp.Core printf
 * formatter instead of returning the string.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql;

[global::System.Serializable]
[global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
[global::Microsoft.FSharp.Core.Struct]
public readonly struct RdfBlankNode : global::System.IEquatable<global::Vallavan.Graph.Sparql.RdfBlankNode>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Vallavan.Graph.Sparql.RdfBlankNode>, global::System.IComparable, global::System.Collections.IStructuralComparable
{
    /// <summary>
    /// The struct's only state. default(RdfBlankNode) leaves it null, and the compare, equality and
    /// hash members all accept null.
    /// </summary>
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly string nodeId;

    [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
    public string Value {[global::System.Diagnostics.DebuggerNonUserCode] get => nodeId; }

    /// <summary>
    /// Stores the value without checks, so null and empty identifiers are both accepted.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.DynamicDependency(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(global::Vallavan.Graph.Sparql.RdfBlankNode))]
    public RdfBlankNode(string value)
    {
        nodeId = value;
    }

    /// <summary>
    /// Renders the whole struct with the FSharp.Core "%+A" structured format. Use Value, not this,
    /// when the bare identifier is needed.
    /// </summary>
    public override string ToString()
        => global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfBlankNode, string>>((global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfBlankNode, string>, global::Microsoft.FSharp.Core.Unit, string, string>)(new global::Microsoft.FSharp.Core.PrintfFormat<global::Microsoft.FSharp.Core.FSharpFunc<global::Vallavan.Graph.Sparql.RdfBlankNode, string>, global::Microsoft.FSharp.Core.Unit, string, string, global::Vallavan.Graph.Sparql.RdfBlankNode>("%+A"))).Invoke(this);

    /// <summary>
    /// Ordinal order compares UTF-16 code units, so "B" (66) sorts before "a" (97). A null
    /// identifier sorts before any non-null one, and two nulls compare as 0.
    /// </summary>
    public int CompareTo(global::Vallavan.Graph.Sparql.RdfBlankNode obj)
        => global::System.String.CompareOrdinal(nodeId, obj.nodeId);

    /// <summary>
    /// Unboxes without a type check: an object of another type throws InvalidCastException, and
    /// null throws NullReferenceException.
    /// </summary>
    public int CompareTo(object obj)
        => global::System.String.CompareOrdinal(nodeId, ((global::Vallavan.Graph.Sparql.RdfBlankNode)obj).nodeId);

    /// <summary>
    /// The comparer argument is ignored, so structural comparison matches the ordinal order above.
    /// </summary>
    public int CompareTo(object obj, global::System.Collections.IComparer comp)
        => global::System.String.CompareOrdinal(nodeId, ((global::Vallavan.Graph.Sparql.RdfBlankNode)obj).nodeId);

    /// <summary>
    /// The comparer is unused. Because hash starts at 0, both shift terms add nothing, so the
    /// result is the constant plus the string's hash, or the constant alone when the identifier is
    /// null.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp)
    {
        var hash = 0;
        return (-1640531527 + ((nodeId == null ? 0 : nodeId.GetHashCode()) + ((hash << 6) + (hash >> 2))));
    }

    /// <summary>
    /// String hashes are randomized per process in .NET, so these hash codes must not be persisted
    /// or compared across runs.
    /// </summary>
    public override int GetHashCode() => GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Matches CompareTo: two nodes are equal exactly when their ordinal comparison is 0.
    /// </summary>
    public bool Equals(global::Vallavan.Graph.Sparql.RdfBlankNode obj, global::System.Collections.IEqualityComparer comp) => global::System.String.Equals(nodeId, obj.nodeId);

    /// <summary>
    /// Returns false for null or any other type, whereas CompareTo(object) throws in those cases.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
        => obj is global::Vallavan.Graph.Sparql.RdfBlankNode other && global::System.String.Equals(nodeId, other.nodeId);

    public bool Equals(global::Vallavan.Graph.Sparql.RdfBlankNode obj) => global::System.String.Equals(nodeId, obj.nodeId);

    public override bool Equals(object obj)
        => obj is global::Vallavan.Graph.Sparql.RdfBlankNode other && global::System.String.Equals(nodeId, other.nodeId);
}
