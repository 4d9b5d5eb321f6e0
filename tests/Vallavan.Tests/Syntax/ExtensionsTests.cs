using System.Collections.Immutable;
using System.Linq;
using Vallavan.Syntax;

namespace Vallavan.Tests.Syntax;

public class ExtensionsTests
{
    private static readonly Position At = new(1, 1, 1, 1);
    private static readonly ImmutableArray<Position> Ps = ImmutableArray.Create(At);

    private static Expression Id(string name) => Expression.NewIdentifier(new Identifier(name, At));

    private static Expression Scoped(string left, string right) =>
        Expression.NewBinaryOp((Id(left), BinaryOperator.OptionAccess, Id(right), Ps));

    [Fact]
    public void EventSubscriberAnnotationNamesThePublisherAndEvent()
    {
        var arguments = Extensions.__n33b58a44e3c2127bae3c9f11(new[]
        {
            Scoped("ObjectType", "Table"),
            Scoped("Database", "Customer"),
            Expression.NewString(("OnAfterValidateEvent", Ps)),
            Expression.NewString(("City", Ps)),
            Expression.NewFalse(Ps),
        });
        var annotation = new Annotation(new Identifier("EventSubscriber", At), arguments, Ps);

        var reference = Extensions.TryGetEventSubscriberReference(annotation).Value;
        Assert.Equal(ObjectType.Table, reference.ObjectReference.Type);
        Assert.Equal("Customer", reference.ObjectReference.Reference.qname.Identifiers.Single().Name);
        Assert.Equal("OnAfterValidateEvent", reference.Identifier.Name);
        Assert.Equal("City", reference.Field.Value.Name);
        Assert.Equal(5, Extensions.__n27c33b4dd251be75ca02a0c0(arguments).Count());
        Assert.False(Extensions.IsPublicEvent(annotation));
    }

    [Fact]
    public void EventPublisherAnnotationsAreRead()
    {
        var integration = new Annotation(new Identifier("integrationevent", At),
            Extensions.__n33b58a44e3c2127bae3c9f11(new[] { Expression.NewFalse(Ps), Expression.NewTrue(Ps) }), Ps);
        var read = AnnotationActivePatterns.TryGetIntegrationEvent(integration).Value;
        Assert.Equal(new IntegrationEventAnnotation(false, true, null), read);
        Assert.Null(AnnotationActivePatterns.TryGetBusinessEvent(integration));
        Assert.True(Extensions.__nc800552ce54e35e86cc0d780(integration));

        var external = new Annotation(new Identifier("ExternalBusinessEvent", At),
            Extensions.__n33b58a44e3c2127bae3c9f11(new[]
            {
                Expression.NewString(("OrderPosted", Ps)), Expression.NewString(("Order posted", Ps)),
                Expression.NewString(("Raised after posting", Ps)), Scoped("EventCategory", "Sales"),
            }), Ps);
        Assert.Equal("Sales", AnnotationActivePatterns.TryGetExternalBusinessEvent(external).Value.Category);
    }

    [Fact]
    public void SequenceTreesKeepTheirOrder()
    {
        var names = new[] { "A", "B", "C" };
        var properties = Extensions.__n7ef4c9e2860e3284195ca891(names.Select(n => Property.NewBooleanProperty((new Identifier(n, At), true, Ps))));
        Assert.True(Extensions.__ndb21862ecd1aa51d11e9cf4a(properties, "b").Value);
        var withoutB = Extensions.__nf0c47a662a2eadbacb0f976d(properties, "B");
        Assert.Null(withoutB.TryFind("B"));
        Assert.NotNull(withoutB.TryFind("C"));
        Assert.Equal(Property.PropertyEmpty, Extensions.__n7ef4c9e2860e3284195ca891(Enumerable.Empty<Property>()));
    }
}
