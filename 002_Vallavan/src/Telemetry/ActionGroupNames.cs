/*
 * Keeps a fixed set of six action group names in a static set that the static constructor fills
 * once.
 */
using System;
using System.Diagnostics;
using static Vallavan.Basis.Cs.Prelude;
namespace Telemetry;

internal static class ActionGroupNames
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly System.Collections.Generic.HashSet<string> GroupNames;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Counter;

    static ActionGroupNames()
    {
        // OrdinalIgnoreCase makes lookups case-insensitive, so "navigation" matches "Navigation".
        GroupNames = new System.Collections.Generic.HashSet<string>(Cons("Processing", Cons("Navigation", Cons("Reporting", Cons("Creation", Cons("Promoted", Cons("Prompting", Empty<string>())))))), StringComparer.OrdinalIgnoreCase);
    }
}
