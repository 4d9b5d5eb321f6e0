using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;
using ReferenceEqualityComparer = Vallavan.Syntax.ReferenceEqualityComparer;

namespace Vallavan.Tests.Syntax;

public class SyntaxEqualityTests
{
    private static Identifier Id(string name, int at) => new Identifier(name, new Position(0, at, at, at + name.Length - 1));

    private static ImmutableArray<Position> Span(int from, int to) => ImmutableArray.Create(new Position(0, from, from, from), new Position(0, to, to, to));

    /// <summary>A table with one property and one field, built afresh on each call.</summary>
    private static AlObject Table(string fieldName)
    {
        var caption = Property.NewStringProperty((Id("Caption", 20), "Customer", Span(20, 38)));
        var field = Field.NewField((System.Tuple.Create(1, Id(fieldName, 60), TypeDefinition.NewTypeCode(20, Span(70, 77))), Property.PropertyEmpty, Span(50, 90)));
        var members = System.Tuple.Create(FSharpList<VariableDeclarations>.Empty, ProcedureDeclaration.ProcedureDeclarationEmpty, EventDeclaration.EventDeclarationEmpty, ImmutableArray<Position>.Empty);
        var body = System.Tuple.Create(Property.NewPropertySequence((Property.PropertyEmpty, caption, ImmutableArray<Position>.Empty)),
            Fields.NewFields((field, Span(45, 95))), Keys.NewKeys((Key.KeyEmpty, ImmutableArray<Position>.Empty)), (FSharpOption<FieldGroups>)null, members);
        return AlObject.NewTable(18, "Customer", body, Span(0, 100));
    }

    [Fact]
    public void TreesBuiltAlikeAreEqualAndHashAlike()
    {
        Assert.Equal(Table("No."), Table("No."));
        Assert.Equal(Table("No.").GetHashCode(), Table("No.").GetHashCode());
        Assert.NotEqual(Table("No."), Table("Name"));
        // Readers key dictionaries by the references an object declares.
        var byReference = new Dictionary<ObjectReference, string> { [Table("No.").NameReference] = "found" };
        Assert.Equal("found", byReference[Table("Name").NameReference]);
        Assert.True(Table("No.").IdReference.Value.Equals(new ObjectReference(ObjectType.Table, Reference.NewIdReference(18))));
    }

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
        Assert.NotEqual(ns, NamespaceName.OfCompoundName("microsoft.sales"));
        var set = new HashSet<NamespaceName>(NamespaceNameEqualityComparer.Instance) { ns };
        Assert.Contains(NamespaceName.OfCompoundName("MICROSOFT.SALES"), set);
    }
}
