/*
 * Reports whether a SourceOutOfDateException appears anywhere in an exception, recursing through
 * every branch of each AggregateException and down single inner-exception chains.
 */
using System;
using System.Linq;

using Microsoft.FSharp.Core;

using Vallavan.Workspace;

namespace Vallavan.Semantics.PrismPath;

public static partial class PrismPathResolution
{
    internal static bool containsOutOfDateSource(Exception ex)
    {
        switch (ex)
        {
            case SourceOutOfDateException:
                return true;
            // Placed before the general inner-exception case because an aggregate may carry
            // several failures, and InnerException would expose only one.
            case AggregateException ae:
                return ae.InnerExceptions.Any(containsOutOfDateSource);
            case var _ when ex.InnerException != null:
                return containsOutOfDateSource(ex.InnerException);
            default:
                return false;
        }
    }
}
