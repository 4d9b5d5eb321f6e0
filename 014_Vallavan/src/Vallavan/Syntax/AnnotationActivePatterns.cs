/*
 * Reads the arguments of event annotations into typed records. Each TryGet method first checks the
 * annotation's name against one AnnotationKind, then passes the argument list through truncateArgs
 * and demands a minimum count. It converts each argument by position with tryBool, tryString or
 * tryEventCategory. If a required argument does not convert, the method returns null, which is F#
 * None. An optional trailing argument that does not convert becomes None inside the record
 * instead. The methods share no state and can be called in any order.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// Recognise event annotations and read their arguments.
/// </summary>
public static partial class AnnotationActivePatterns
{
    /// <summary>
    /// Returns null (None) for any expression that is neither a false nor a true literal, so
    /// callers can test the result with "is null".
    /// </summary>
    internal static FSharpOption<bool> tryBool(Expression arg)
    {
        if (arg.IsFalse)
            return FSharpOption<bool>.Some(false);
        if (arg.IsTrue)
            return FSharpOption<bool>.Some(true);
        return null;
    }

    private static bool isKind(Annotation annotation, AnnotationKind expected)
    {
        // Unknown annotation names never match any kind; case is ignored, as AL does.
        return Enum.TryParse<AnnotationKind>(annotation.identifier.name, true, out var kind) && kind == expected;
    }

    public static FSharpOption<BusinessEventAnnotation> TryGetBusinessEvent(Annotation annotation)
    {
        var arguments = annotation.arguments;
        if (!isKind(annotation, AnnotationKind.BusinessEvent))
            return null;

        // The count check below is the only minimum: zero arguments rejects the annotation.
        FSharpList<Expression> args = truncateArgs(arguments, 2);
        // An annotation with no arguments is not recognised.
        if (args.IsEmpty)
            return null;
        var first = tryBool(args[0]);
        // A second argument that is not a boolean only leaves the flag unset; it does not reject
        // the annotation.
        FSharpOption<bool> second = args.Length == 2 ? tryBool(args[1]) : null;

        if (first is null)
            return null;

        return FSharpOption<BusinessEventAnnotation>.Some(new BusinessEventAnnotation(first.Value, second));
    }

    public static FSharpOption<ExternalBusinessEventAnnotation> TryGetExternalBusinessEvent(Annotation annotation)
    {
        var arguments = annotation.arguments;
        if (!isKind(annotation, AnnotationKind.ExternalBusinessEvent))
            return null;

        // Name, display name, description and category are required; version is the optional fifth
        // argument.
        FSharpList<Expression> args = truncateArgs(arguments, 5);
        if (args.Length < 4)
            return null;
        var name = tryString(args[0]);
        var displayName = tryString(args[1]);
        var description = tryString(args[2]);
        // Only the tuple's second string is stored in the record; the first is dropped.
        FSharpOption<Tuple<string, string>> category = tryEventCategory(args[3]);
        FSharpOption<string> version = args.Length == 5 ? tryString(args[4]) : null;

        if (name is null || displayName is null || description is null || category is null)
            return null;

        return FSharpOption<ExternalBusinessEventAnnotation>.Some(
            new ExternalBusinessEventAnnotation(name.Value, displayName.Value, description.Value, category.Value.Item2, version));
    }

    public static FSharpOption<IntegrationEventAnnotation> TryGetIntegrationEvent(Annotation annotation)
    {
        var arguments = annotation.arguments;
        if (!isKind(annotation, AnnotationKind.IntegrationEvent))
            return null;

        FSharpList<Expression> args = truncateArgs(arguments, 3);
        if (args.Length < 2)
            return null;
        var first = tryBool(args[0]);
        var second = tryBool(args[1]);
        // For example, IntegrationEvent(false, true) gives first false, second true and third
        // None.
        FSharpOption<bool> third = args.Length == 3 ? tryBool(args[2]) : null;

        if (first is null || second is null)
            return null;

        return FSharpOption<IntegrationEventAnnotation>.Some(new IntegrationEventAnnotation(first.Value, second.Value, third));
    }

    public static FSharpOption<InternalEventAnnotation> TryGetInternalEvent(Annotation annotation)
    {
        var arguments = annotation.arguments;
        if (!isKind(annotation, AnnotationKind.InternalEvent))
            return null;

        FSharpList<Expression> args = truncateArgs(arguments, 2);
        if (args.IsEmpty)
            return null;
        var first = tryBool(args[0]);
        // An internal event reads its arguments the same way a business event does.
        FSharpOption<bool> second = args.Length == 2 ? tryBool(args[1]) : null;

        if (first is null)
            return null;

        return FSharpOption<InternalEventAnnotation>.Some(new InternalEventAnnotation(first.Value, second));
    }
}
