namespace Vallavan.Syntax;

/// <summary>
/// The AL annotations the event readers recognise (AnnotationActivePatterns); the names are the
/// attribute names as written in AL.
/// </summary>
public enum AnnotationKind
{
    EventSubscriber,
    IntegrationEvent,
    BusinessEvent,
    ExternalBusinessEvent,
    InternalEvent,
}
