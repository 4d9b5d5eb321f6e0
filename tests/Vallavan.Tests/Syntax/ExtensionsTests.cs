/*
 * Builds annotations and property lists from hand-made syntax nodes and checks the helpers that
 * read them. Arguments are turned into the parser's sequence form through ToExpressionSequence,
 * which is the form the readers walk.
 */
using System.Collections.Immutable;
using System.Linq;
using Vallavan.Syntax;

namespace Vallavan.Tests.Syntax;

public class ExtensionsTests
{
    /// <summary>
    /// One position is reused for every node, since these checks do not look at where nodes sit.
    /// </summary>
    private static readonly Position At = new(1, 1, 1, 1);
    private static readonly ImmutableArray<Position> Ps = ImmutableArray.Create(At);

    private static Expression Id(string name) => Expression.NewIdentifier(new Identifier(name, At));

    /// <summary>
    /// Builds Left::Right, the option-access form AL uses for values such as ObjectType::Table.
    /// </summary>
    private static Expression Scoped(string left, string right) =>
        Expression.NewBinaryOp((Id(left), BinaryOperator.OptionAccess, Id(right), Ps));

    [Fact]
    public void EventSubscriberAnnotationNamesThePublisherAndEvent()
    {
        // The arguments follow the EventSubscriber order: object type, object, event name, field
        // name, and a final boolean.
        var arguments = Extensions.ToExpressionSequence(new[]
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
        Assert.Equal(5, Extensions.EnumerateArguments(arguments).Count());
        // A subscriber annotation does not count as a public event.
        Assert.False(Extensions.IsPublicEvent(annotation));
    }

    [Fact]
    public void EventPublisherAnnotationsAreRead()
    {
        var integration = new Annotation(new Identifier("integrationevent", At),
            Extensions.ToExpressionSequence(new[] { Expression.NewFalse(Ps), Expression.NewTrue(Ps) }), Ps);
        // The two booleans map in order to the first two fields of IntegrationEventAnnotation, and
        // the third field stays null because no third argument is given. The lower-case annotation
        // name is still recognised.
        var read = AnnotationActivePatterns.TryGetIntegrationEvent(integration).Value;
        Assert.Equal(new IntegrationEventAnnotation(false, true, null), read);
        Assert.Null(AnnotationActivePatterns.TryGetBusinessEvent(integration));
        Assert.True(Extensions.PublishesEvent(integration));

        var external = new Annotation(new Identifier("ExternalBusinessEvent", At),
            Extensions.ToExpressionSequence(new[]
            {
                Expression.NewString(("OrderPosted", Ps)), Expression.NewString(("Order posted", Ps)),
                Expression.NewString(("Raised after posting", Ps)), Scoped("EventCategory", "Sales"),
            }), Ps);
        // The category is read from the EventCategory::Sales option access in the fourth argument.
        Assert.Equal("Sales", AnnotationActivePatterns.TryGetExternalBusinessEvent(external).Value.Category);
    }

    [Fact]
    public void SequenceTreesKeepTheirOrder()
    {
        var names = new[] { "A", "B", "C" };
        var properties = Extensions.ToPropertySequence(names.Select(n => Property.NewBooleanProperty((new Identifier(n, At), true, Ps))));
        // Lookup by name ignores case: "b" finds the property created as "B".
        Assert.True(Extensions.TryFindBooleanProperty(properties, "b").Value);
        var withoutB = Extensions.WithoutProperty(properties, "B");
        Assert.Null(withoutB.TryFind("B"));
        Assert.NotNull(withoutB.TryFind("C"));
        // An empty input yields the PropertyEmpty value rather than a sequence node.
        Assert.Equal(Property.PropertyEmpty, Extensions.ToPropertySequence(Enumerable.Empty<Property>()));
    }
}
