/*
 * Reports whether a SearchOutcome appears in an F# list. It walks the list from head to tail and
 * stops at the first element that is equal under F# generic structural equality. An empty list
 * yields false.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace Analysis
{
    internal static class SearchOutcomeLookup
    {
        internal static bool ContainsOutcome<T>(Vallavan.Services.FeatureTelemetry.SearchOutcome outcome, T witness, FSharpList<Vallavan.Services.FeatureTelemetry.SearchOutcome> list)
        {
            while (true)
            {
                // A non-null TailOrNull marks a cons cell; the empty list's tail is null, which
                // ends the loop.
                if (list.TailOrNull is not null)
                {
                    FSharpList<Vallavan.Services.FeatureTelemetry.SearchOutcome> rest = list.TailOrNull;
                    Vallavan.Services.FeatureTelemetry.SearchOutcome head = list.HeadOrDefault;
                    if (outcome.Equals(head, LanguagePrimitives.GenericEqualityComparer))
                    {
                        return true;
                    }
                    else
                    {
                        list = rest;
                    }
                }
                else
                {
                    return false;
                }
            }
        }
    }
}
