/*
 * Both triple comparers keep one equality comparer for nodes and one for properties, so the two
 * parts of a triple can be compared by different rules.
 */
using System.Collections.Generic;

namespace Vallavan.Basis.Graph;

public sealed partial class TripleEqualityComparer<Node, Prop>
{
    internal TripleEqualityComparer(IEqualityComparer<Node> nodeEq, IEqualityComparer<Prop> propEq)
    {
        this.nodeEq = nodeEq;
        this.propEq = propEq;
    }
}

public sealed partial class ValueTripleEqualityComparer<Node, Prop>
{
    internal ValueTripleEqualityComparer(IEqualityComparer<Node> nodeEq, IEqualityComparer<Prop> propEq)
    {
        this.nodeEq = nodeEq;
        this.propEq = propEq;
    }
}
