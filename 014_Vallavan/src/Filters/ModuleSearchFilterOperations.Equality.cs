/*
 * Gives module search filters structural equality under a caller-supplied comparer, together with
 * a matching hash. Both walk the same fields per case: the regex, the lower bound and the upper
 * bound.
 */
using System.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Filters;

internal static partial class ModuleSearchFilterOperations {
    /// <summary>Structural equality of two filters under the comparer: same case, and equal regex and bounds.</summary>
    internal static bool EqualsWithComparer(ModuleSearchFilter a, ModuleSearchFilter b, IEqualityComparer comp, Unit unitVar) =>
        a.Tag == b.Tag && (a, b) switch {
            (ModuleSearchFilter.TextOnly x, ModuleSearchFilter.TextOnly y) => comp.Equals(x._regex, y._regex),
            (ModuleSearchFilter.VersionOnly x, ModuleSearchFilter.VersionOnly y) => comp.Equals(x._lower, y._lower) && comp.Equals(x._upper, y._upper),
            (ModuleSearchFilter.TextAndVersion x, ModuleSearchFilter.TextAndVersion y) => comp.Equals(x._regex, y._regex) && comp.Equals(x._lower, y._lower) && comp.Equals(x._upper, y._upper),
            _ => true,
        };

    /// <summary>The hash matching EqualsWithComparer: the case and its fields under the comparer.</summary>
    internal static int GetHashWithComparer(IEqualityComparer comp, ModuleSearchFilter filter, Unit unitVar) {
        // The hash starts from the case tag, so filters of different cases with equal fields still
        // tend to hash apart.
        int hash = filter.Tag;
        // Each field is folded in as constant + (field hash + (hash << 6) + (hash >> 2)), with
        // null counting as 0; the arithmetic wraps on overflow, and the order of the calls changes
        // the result.
        void add(object value) => hash = -1640531527 + ((value is null ? 0 : comp.GetHashCode(value)) + ((hash << 6) + (hash >> 2)));
        // Cases with no fields keep the tag as the hash, which matches the true arm of
        // EqualsWithComparer.
        switch (filter) {
            case ModuleSearchFilter.TextOnly x: add(x._regex); break;
            case ModuleSearchFilter.VersionOnly x: add(x._lower); add(x._upper); break;
            case ModuleSearchFilter.TextAndVersion x: add(x._regex); add(x._lower); add(x._upper); break;
        }
        return hash;
    }
}
