/*
 * Represents the publisher of an event as a closed set of six cases, each a nested subclass that
 * wraps one annotation or trigger value and carries a fixed integer tag from 0 to 5. Callers build
 * cases through the New* factories, or through OfAnnotation, which maps a parsed annotation onto
 * one of the first four cases. Equality, hashing and ordering all check the tag first and only
 * then look at the wrapped item, passing most item-level work to
 * EventPublisherDescriptorComparison. Nested debug-view classes give the debugger a single Item
 * property for each case.
 */
using System;
using System.Collections;
using System.Diagnostics;
using App.Comparison;
using Microsoft.FSharp.Core;

namespace Vallavan.Index;

[Serializable]
[RequireQualifiedAccess]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class EventPublisherDescriptor : IEquatable<EventPublisherDescriptor>, IStructuralEquatable, IComparable<EventPublisherDescriptor>, IComparable, IStructuralComparable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Internal, so the tag can only be set by subclasses in this assembly, which here are the six
    /// nested cases.
    /// </summary>
    internal EventPublisherDescriptor(int tag)
    {
        _tag = tag;
    }

    /// <summary>
    /// The factories return the base type, so callers hold an EventPublisherDescriptor and tell
    /// cases apart through Tag, the Is* properties or a type test.
    /// </summary>
    public static EventPublisherDescriptor NewBusinessEvent(Syntax.BusinessEventAnnotation item) => new BusinessEvent(item);
    public static EventPublisherDescriptor NewExternalBusinessEvent(Syntax.ExternalBusinessEventAnnotation item) => new ExternalBusinessEvent(item);
    public static EventPublisherDescriptor NewIntegrationEvent(Syntax.IntegrationEventAnnotation item) => new IntegrationEvent(item);
    public static EventPublisherDescriptor NewInternalEvent(Syntax.InternalEventAnnotation item) => new InternalEvent(item);
    public static EventPublisherDescriptor NewDatabaseTriggerEvent(Vallavan.Index.DatabaseTriggerEvent item) => new DatabaseTriggerEvent(item);
    public static EventPublisherDescriptor NewPageTriggerEvent(Vallavan.Index.PageTriggerEvent item) => new PageTriggerEvent(item);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBusinessEvent => Tag == 0;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsExternalBusinessEvent => Tag == 1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIntegrationEvent => Tag == 2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInternalEvent => Tag == 3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDatabaseTriggerEvent => Tag == 4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageTriggerEvent => Tag == 5;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag => _tag;

    /// <summary>
    /// Debugger text uses F# structured %A formatting.
    /// </summary>
    internal object __DebugDisplay() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<EventPublisherDescriptor, string>>(
            new PrintfFormat<FSharpFunc<EventPublisherDescriptor, string>, Unit, string, string, EventPublisherDescriptor>("%+0.8A")).Invoke(this);

    /// <summary>
    /// Gives only the case name and not the item, for example
    /// "EventPublisherDescriptor.IntegrationEvent", so two descriptors of the same case print
    /// identically.
    /// </summary>
    public override string ToString() =>
        $"EventPublisherDescriptor.{this.GetType().Name}";

    /// <summary>
    /// A null argument sorts before any descriptor, so the result is 1. Matching tags defer to the
    /// shared comparison helper with no custom comparer.
    /// </summary>
    public int CompareTo(EventPublisherDescriptor obj)
    {
        if (obj is null)
        {
            return 1;
        }
        int thisTag = _tag;
        int otherTag = obj._tag;
        if (thisTag == otherTag)
        {
            return EventPublisherDescriptorComparison.CompareEventPublisherDescriptors(this, obj, null);
        }
        // Cases with different tags order by tag alone, whatever their items hold: a BusinessEvent
        // (0) against a PageTriggerEvent (5) gives 0 - 5 = -5, so cases sort in the order they are
        // declared.
        return thisTag - otherTag;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an object that is not a descriptor. A null argument
    /// casts to null and so returns 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((EventPublisherDescriptor)obj);

    /// <summary>
    /// Same ordering as the typed CompareTo, except that items of matching cases are compared
    /// through the supplied comparer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (EventPublisherDescriptor)obj;
        if (other is null)
        {
            return 1;
        }
        int thisTag = _tag;
        int otherTag = other._tag;
        if (thisTag == otherTag)
        {
            return EventPublisherDescriptorComparison.CompareEventPublisherDescriptorsWith(comp, this, other, null);
        }
        return thisTag - otherTag;
    }

    /// <summary>
    /// Hashing is delegated to the comparison helper so that the comparer also reaches the wrapped
    /// item.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) =>
        EventPublisherDescriptorComparison.GetEventPublisherDescriptorHashCode(comp, this, null);

    /// <summary>
    /// The parameterless hash uses F#'s generic equality comparer, so it agrees with the structural
    /// GetHashCode overload.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The tag check rejects differing cases before the helper is called, so the helper only ever
    /// receives two descriptors of the same case.
    /// </summary>
    public bool Equals(EventPublisherDescriptor obj, IEqualityComparer comp)
    {
        if (obj is null || _tag != obj._tag)
        {
            return false;
        }
        return EventPublisherDescriptorComparison.EventPublisherDescriptorsEqual(this, obj, comp, null);
    }

    /// <summary>
    /// Anything that is not a descriptor, including null, compares unequal instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) =>
        obj is EventPublisherDescriptor other && Equals(other, comp);

    /// <summary>
    /// Tries the business, external business, integration and internal annotation patterns in that
    /// order and wraps the first one that matches. Database and page trigger cases are never
    /// produced here; they come only from their New* factories.
    /// </summary>
    public static FSharpOption<EventPublisherDescriptor> OfAnnotation(Syntax.Annotation annotation)
    {
        FSharpOption<Syntax.BusinessEventAnnotation> businessEvent = Syntax.AnnotationActivePatterns.TryGetBusinessEvent(annotation);
        if (businessEvent != null)
        {
            return FSharpOption<EventPublisherDescriptor>.Some(NewBusinessEvent(businessEvent.Value));
        }
        FSharpOption<Syntax.ExternalBusinessEventAnnotation> externalBusinessEvent = Syntax.AnnotationActivePatterns.TryGetExternalBusinessEvent(annotation);
        if (externalBusinessEvent != null)
        {
            return FSharpOption<EventPublisherDescriptor>.Some(NewExternalBusinessEvent(externalBusinessEvent.Value));
        }
        FSharpOption<Syntax.IntegrationEventAnnotation> integrationEvent = Syntax.AnnotationActivePatterns.TryGetIntegrationEvent(annotation);
        if (integrationEvent != null)
        {
            return FSharpOption<EventPublisherDescriptor>.Some(NewIntegrationEvent(integrationEvent.Value));
        }
        FSharpOption<Syntax.InternalEventAnnotation> internalEvent = Syntax.AnnotationActivePatterns.TryGetInternalEvent(annotation);
        if (internalEvent != null)
        {
            return FSharpOption<EventPublisherDescriptor>.Some(NewInternalEvent(internalEvent.Value));
        }
        // Null is how F# represents None for an option, so callers see no match.
        return null;
    }

    /// <summary>
    /// Plain equality with no comparer: after the tags match, the wrapped items are compared
    /// directly rather than through EventPublisherDescriptorComparison.
    /// </summary>
    public bool Equals(EventPublisherDescriptor obj)
    {
        if (obj is null || _tag != obj._tag)
        {
            return false;
        }
        // Because the tags already match, the cast of obj to the same nested case as this one
        // refers to the same subclass.
        switch (this)
        {
            case BusinessEvent self:
                return self.item.Equals(((BusinessEvent)obj).item);
            case ExternalBusinessEvent self:
                return self.item.Equals(((ExternalBusinessEvent)obj).item);
            case IntegrationEvent self:
                return self.item.Equals(((IntegrationEvent)obj).item);
            case InternalEvent self:
                return self.item.Equals(((InternalEvent)obj).item);
            case DatabaseTriggerEvent self:
                // The two trigger cases compare their items with the == operator, while the four
                // annotation cases call Equals.
                return self.item == ((DatabaseTriggerEvent)obj).item;
            case PageTriggerEvent self:
                return self.item == ((PageTriggerEvent)obj).item;
            default:
                // Reached only by a subclass other than the six nested cases.
                return false;
        }
    }

    /// <summary>
    /// Sealed together with GetHashCode, so no case can change equality or hashing; both route
    /// through the typed members above.
    /// </summary>
    public sealed override bool Equals(object obj) =>
        obj is EventPublisherDescriptor other && Equals(other);

    /// <summary>
    /// Each case class only stores its item and fixes its tag; all comparison and equality logic
    /// lives in the base class.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof(BusinessEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class BusinessEvent : EventPublisherDescriptor
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Syntax.BusinessEventAnnotation item;

        internal BusinessEvent(Syntax.BusinessEventAnnotation item) : base(0)
        {
            this.item = item;
        }

        public Syntax.BusinessEventAnnotation Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(ExternalBusinessEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ExternalBusinessEvent : EventPublisherDescriptor
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Syntax.ExternalBusinessEventAnnotation item;

        internal ExternalBusinessEvent(Syntax.ExternalBusinessEventAnnotation item) : base(1)
        {
            this.item = item;
        }

        public Syntax.ExternalBusinessEventAnnotation Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(IntegrationEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class IntegrationEvent : EventPublisherDescriptor
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Syntax.IntegrationEventAnnotation item;

        internal IntegrationEvent(Syntax.IntegrationEventAnnotation item) : base(2)
        {
            this.item = item;
        }

        public Syntax.IntegrationEventAnnotation Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(InternalEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class InternalEvent : EventPublisherDescriptor
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Syntax.InternalEventAnnotation item;

        internal InternalEvent(Syntax.InternalEventAnnotation item) : base(3)
        {
            this.item = item;
        }

        public Syntax.InternalEventAnnotation Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(DatabaseTriggerEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class DatabaseTriggerEvent : EventPublisherDescriptor
    {
        /// <summary>
        /// The field type is written with its full namespace because the nested class has the same
        /// simple name and would otherwise be picked instead.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Index.DatabaseTriggerEvent item;

        internal DatabaseTriggerEvent(Vallavan.Index.DatabaseTriggerEvent item) : base(4)
        {
            this.item = item;
        }

        public Vallavan.Index.DatabaseTriggerEvent Item => item;
    }

    [Serializable]
    [DebuggerTypeProxy(typeof(PageTriggerEventDebugView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class PageTriggerEvent : EventPublisherDescriptor
    {
        /// <summary>
        /// Fully qualified for the same reason as the database trigger item: the nested class
        /// PageTriggerEvent would otherwise hide the namespace-level type.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly Vallavan.Index.PageTriggerEvent item;

        internal PageTriggerEvent(Vallavan.Index.PageTriggerEvent item) : base(5)
        {
            this.item = item;
        }

        public Vallavan.Index.PageTriggerEvent Item => item;
    }

    /// <summary>
    /// Debugger type proxies like this one replace the case's default view, so the debugger shows
    /// only Item and the hidden tag field stays out of sight.
    /// </summary>
    internal class BusinessEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal BusinessEvent _obj;

        public BusinessEventDebugView(BusinessEvent obj)
        {
            _obj = obj;
        }

        public Syntax.BusinessEventAnnotation Item => _obj.item;
    }

    internal class ExternalBusinessEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ExternalBusinessEvent _obj;

        public ExternalBusinessEventDebugView(ExternalBusinessEvent obj)
        {
            _obj = obj;
        }

        public Syntax.ExternalBusinessEventAnnotation Item => _obj.item;
    }

    internal class IntegrationEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal IntegrationEvent _obj;

        public IntegrationEventDebugView(IntegrationEvent obj)
        {
            _obj = obj;
        }

        public Syntax.IntegrationEventAnnotation Item => _obj.item;
    }

    internal class InternalEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal InternalEvent _obj;

        public InternalEventDebugView(InternalEvent obj)
        {
            _obj = obj;
        }

        public Syntax.InternalEventAnnotation Item => _obj.item;
    }

    internal class DatabaseTriggerEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal DatabaseTriggerEvent _obj;

        public DatabaseTriggerEventDebugView(DatabaseTriggerEvent obj)
        {
            _obj = obj;
        }

        public Vallavan.Index.DatabaseTriggerEvent Item => _obj.item;
    }

    internal class PageTriggerEventDebugView
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal PageTriggerEvent _obj;

        public PageTriggerEventDebugView(PageTriggerEvent obj)
        {
            _obj = obj;
        }

        public Vallavan.Index.PageTriggerEvent Item => _obj.item;
    }
}
