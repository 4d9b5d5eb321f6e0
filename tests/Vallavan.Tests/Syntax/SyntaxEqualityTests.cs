/*
 * Checks the equality rules of syntax references and namespace names. Structural equality sees
 * both case and positions, while the dedicated comparers ignore them. A qualified name still
 * differs from an unqualified one unless the unqualified comparer is used, and object references
 * differ when their object types differ.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using Vallavan.Syntax;
using ReferenceEqualityComparer = Vallavan.Syntax.ReferenceEqualityComparer;

namespace Vallavan.Tests.Syntax;

public class SyntaxEqualityTests
{
    /// <summary>
    /// Positions are derived from at, so two identifiers differ in position whenever at differs.
    /// </summary>
    private static Identifier Id(string name, int at) => new Identifier(name, new Position(0, at, at, at + name.Length - 1));

    [Fact]
    public void ReferenceComparersIgnoreCaseAndPositionsButNotKind()
    {
        var upper = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(Id("Sales", 3), Id("Customer", 9))));
        var lower = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(Id("sales", 40), Id("customer", 46))));
        Assert.NotEqual(upper, lower);
        Assert.True(ReferenceEqualityComparer.instance.Value.Equals(upper, lower));
        Assert.Equal(ReferenceEqualityComparer.instance.Value.GetHashCode(upper), ReferenceEqualityComparer.instance.Value.GetHashCode(lower));
        var unqualified = Reference.NewNameReference(new QualifiedName(ImmutableArray.Create(Id("CUSTOMER", 0))));
        Assert.False(ReferenceEqualityComparer.instance.Value.Equals(upper, unqualified));
        Assert.True(UnqualifiedNameReferenceEqualityComparer.instance.Value.Equals(upper, unqualified));
        Assert.False(ObjectReferenceEqualityComparer.instance.Value.Equals(new ObjectReference(ObjectType.Table, upper), new ObjectReference(ObjectType.Page, lower)));
        // An id reference sorts before a name reference.
        Assert.True(ReferenceComparer.instance.Compare(Reference.NewIdReference(5), lower) < 0);
    }

    [Fact]
    public void NamespaceNamesKeyByTextAndCompareWithoutCaseThroughTheirComparer()
    {
        var ns = NamespaceName.OfCompoundName("Microsoft.Sales");
        Assert.Equal(ns, NamespaceName.Of(new[] { "Microsoft", "Sales" }));
        Assert.Equal("Microsoft.Sales", ns.AlString);
        Assert.Equal(NamespaceName.OfCompoundName("Microsoft"), ns.TryParent.Item);
        Assert.True(NamespaceName.Global.TryParent.IsNone);
        // NamespaceName equality keeps case; only the comparer below ignores it.
        Assert.NotEqual(ns, NamespaceName.OfCompoundName("microsoft.sales"));
        var set = new HashSet<NamespaceName>(NamespaceNameEqualityComparer.Instance) { ns };
        Assert.Contains(NamespaceName.OfCompoundName("MICROSOFT.SALES"), set);
    }
}
