using System;
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Filters;

/// <summary>
/// The ordering of ExternalBusinessEventAnnotation: the fields in declaration order (name,
/// display name, description, category ordinally, then version with None first), which agrees with
/// its Equals.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ExternalEventAnnotationComparer
{
    public static int CompareExternalEventAnnotations(ExternalBusinessEventAnnotation x, ExternalBusinessEventAnnotation y, object _) =>
        CompareExternalEventAnnotationsWith(LanguagePrimitives.GenericComparer, x, y, _);

    public static int CompareExternalEventAnnotationsWith(IComparer comp, ExternalBusinessEventAnnotation x, ExternalBusinessEventAnnotation y, object _)
    {
        int result = string.CompareOrdinal(x.name, y.name);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.displayName, y.displayName);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.description, y.description);
        if (result != 0) return result;
        result = string.CompareOrdinal(x.category, y.category);
        if (result != 0) return result;
        return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, x.version, y.version);
    }
}
