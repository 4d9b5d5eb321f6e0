/*
 * Defines subject–property–object triples in two forms, the sealed class Triple and the readonly
 * struct ValueTriple, each holding two values of type Node joined by a value of type Prop. Neither
 * type overrides Equals, so matching by value goes through the paired comparers. Each comparer is
 * built by New from one comparer for nodes and one for properties. The comparers test subject,
 * then property, then object, and hash the same three parts, so sets and dictionaries keyed on
 * triples follow whatever node and property rules the caller supplies. MapNodes rewrites a Triple
 * onto other node values while keeping its property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis.Graph;

/// <summary>
/// The three fields are exposed only through getters, while the comparers below read the fields
/// directly.
/// </summary>
[Serializable]
[NoEquality]
[NoComparison]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class Triple<Node, Prop>
{
    /// <summary>
    /// First node of the triple, compared and hashed as the first key part.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Node subjectNode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Prop propertyValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Node objectNode;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Node Subject
    {
        [DebuggerNonUserCode]
        get
        {
            return subjectNode;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Prop Property
    {
        [DebuggerNonUserCode]
        get
        {
            return propertyValue;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Node Object
    {
        [DebuggerNonUserCode]
        get
        {
            return objectNode;
        }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
                    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
                    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(Triple<,>))]
    public Triple(Node subject, Prop property, Node @object)
    {
        subjectNode = subject;
        propertyValue = property;
        objectNode = @object;
    }

    public override string ToString()
    {
        // Builds the text with FSharp.Core's printf machinery, using the %+A format on this
        // instance.
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Triple<Node, Prop>, string>, Unit, string, string, Triple<Node, Prop>>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Returns a new Triple and leaves this one unchanged. The selector runs on the subject first
    /// and then on the object, and the property is carried over as is. With a selector that adds
    /// 10, (1, p, 2) becomes (11, p, 12).
    /// </summary>
    public Triple<Node, Prop> MapNodes(FSharpFunc<Node, Node> selector)
    {
        return new Triple<Node, Prop>(selector.Invoke(subjectNode), propertyValue, selector.Invoke(objectNode));
    }
}

[Serializable]
[Sealed]
[CompilationMapping(SourceConstructFlags.ObjectType)]
public sealed partial class TripleEqualityComparer<Node, Prop> : EqualityComparer<Triple<Node, Prop>>
{
    /// <summary>
    /// Decides whether two Prop values match; its hashes must agree with its Equals for GetHashCode
    /// below to stay consistent with Equals.
    /// </summary>
    internal IEqualityComparer<Prop> propEq;

    /// <summary>
    /// Serves both the subject and the object position, so both ends follow the same rule.
    /// </summary>
    internal IEqualityComparer<Node> nodeEq;

    /// <summary>
    /// Returns the comparer as the interface type, and the two given comparers serve every later
    /// call.
    /// </summary>
    public static IEqualityComparer<Triple<Node, Prop>> New(IEqualityComparer<Node> nodeEq,
                IEqualityComparer<Prop> propEq)
    {
        return new TripleEqualityComparer<Node, Prop>(nodeEq, propEq);
    }

    /// <summary>
    /// Short-circuits in subject, property, object order, so the object comparer runs only after
    /// the first two parts match. (a, p, b) and (b, p, a) therefore differ unless nodeEq treats a
    /// and b as equal.
    /// </summary>
    public override bool Equals(Triple<Node, Prop> node1, Triple<Node, Prop> node2)
    {
        if (nodeEq.Equals(node1.subjectNode, node2.subjectNode) && propEq.Equals(node1.propertyValue, node2.propertyValue))
        {
            return nodeEq.Equals(node1.objectNode, node2.objectNode);
        }

        return false;
    }

    public override int GetHashCode(Triple<Node, Prop> node)
    {
        // Combines the three part hashes in position order, so swapping subject and object usually
        // changes the hash. Triples that are equal under Equals get equal hashes as long as nodeEq
        // and propEq are consistent themselves.
        return HashCode.Combine(nodeEq.GetHashCode(node.subjectNode), propEq.GetHashCode(node.propertyValue), nodeEq.GetHashCode(node.objectNode));
    }
}

/// <summary>
/// Struct counterpart of Triple with the same three parts and readonly fields but no MapNodes;
/// copying it copies all three values.
/// </summary>
[Serializable]
[NoEquality]
[NoComparison]
[Struct]
[CompilationMapping(SourceConstructFlags.RecordType)]
public readonly struct ValueTriple<Node, Prop>
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Node subjectNode;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Prop propertyValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Node objectNode;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Node Subject
    {
        [DebuggerNonUserCode]
        get
        {
            return subjectNode;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Prop Property
    {
        [DebuggerNonUserCode]
        get
        {
            return propertyValue;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Node Object
    {
        [DebuggerNonUserCode]
        get
        {
            return objectNode;
        }
    }

    [global::System.Diagnostics.CodeAnalysis.DynamicDependencyAttribute(global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties
                    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties
                    | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | global::System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields, typeof(ValueTriple<,>))]
    public ValueTriple(Node subject, Prop property, Node @object)
    {
        subjectNode = subject;
        propertyValue = property;
        objectNode = @object;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ValueTriple<Node, Prop>, string>, Unit, string, string, ValueTriple<Node, Prop>>("%+A")).Invoke(this);
    }
}

[Serializable]
[CompilationMapping(SourceConstructFlags.ObjectType)]
[Sealed]
public sealed partial class ValueTripleEqualityComparer<Node, Prop> : EqualityComparer<ValueTriple<Node, Prop>>
{
    internal IEqualityComparer<Prop> propEq;

    internal IEqualityComparer<Node> nodeEq;

    public static IEqualityComparer<ValueTriple<Node, Prop>> New(IEqualityComparer<Node> nodeEq,
                IEqualityComparer<Prop> propEq)
    {
        return new ValueTripleEqualityComparer<Node, Prop>(nodeEq, propEq);
    }

    /// <summary>
    /// Uses the same subject, property, object order as the class comparer, and since ValueTriple
    /// is a struct, neither argument can be null.
    /// </summary>
    public override bool Equals(ValueTriple<Node, Prop> node1, ValueTriple<Node, Prop> node2)
    {
        if (nodeEq.Equals(node1.subjectNode, node2.subjectNode) && propEq.Equals(node1.propertyValue, node2.propertyValue))
        {
            return nodeEq.Equals(node1.objectNode, node2.objectNode);
        }

        return false;
    }

    public override int GetHashCode(ValueTriple<Node, Prop> node)
    {
        // Hashes the same three parts in the same order as the class comparer.
        return HashCode.Combine(nodeEq.GetHashCode(node.subjectNode), propEq.GetHashCode(node.propertyValue), nodeEq.GetHashCode(node.objectNode));
    }
}
