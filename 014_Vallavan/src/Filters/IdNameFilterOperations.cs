using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FParsec;
using static FParsec.CharParsers;
using Vallavan.Syntax;

namespace Filters;

internal static class IdNameFilterOperations {
    /// <summary>Read a number literal as an id; a literal that does not fit
    /// an <c>int</c> becomes <see cref="int.MaxValue"/>.</summary>
    internal static int ParseIdNumber(NumberLiteral nl) =>
        int.TryParse(nl.String, out int value) ? value : int.MaxValue;

    /// <summary>Report whether any filter in the list accepts the candidate.</summary>
    internal static bool AnyFilterAccepts(string candidateName, FSharpValueOption<int> candidateId, FSharpList<IdNameFilter> list) {
        // The first accepting filter wins; an empty list accepts nothing.
        foreach (IdNameFilter filter in list) {
            if (IdNameFilter.accept(filter, candidateId, candidateName)) {
                return true;
            }
        }
        return false;
    }
}
