/*
 * Checks whether a Guid occurs in an F# list by scanning its nodes in a loop, stopping at the
 * first match.
 */
namespace Analysis;
static class ModuleIdLookup {
    internal static bool AreEqual (System.Guid modId, System.Guid listElement) { return modId == listElement; }
    internal static bool ContainsModuleId <T>(System.Guid modId, T state, Microsoft.FSharp.Collections.FSharpList<System.Guid> ids) {
        while (true)  {
            // A node with a null tail is the empty list, so an empty or fully scanned list returns
            // false.
            if ((object)(ids.TailOrNull!) is null) {
              return false;
            }
            var current = ids;
            var rest = current.TailOrNull;
            var head = current.HeadOrDefault;
            if (AreEqual(modId, head)) {
              return true;
            }
            // Only ids advances each pass, while state is passed along unread.
            var nextModId = modId;
            var nextState = state;
            ids = rest;
            state = nextState;
            modId = nextModId;
        }
    }
}
