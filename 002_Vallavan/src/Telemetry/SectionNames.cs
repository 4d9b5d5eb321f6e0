/*
 * Holds a fixed F# list of section names and a section count field.
 */
namespace Telemetry
{
    internal static class SectionNames
    {
        /// <summary>
        /// Cons puts its first argument at the head, so the order is errors, unresolved-modules,
        /// nested-projects.
        /// </summary>
        internal static readonly Microsoft.FSharp.Collections.FSharpList<string> Sections =
            Microsoft.FSharp.Collections.FSharpList<string>.Cons(
                "errors",
                Microsoft.FSharp.Collections.FSharpList<string>.Cons(
                    "unresolved-modules",
                    Microsoft.FSharp.Collections.FSharpList<string>.Cons(
                        "nested-projects",
                        Microsoft.FSharp.Collections.FSharpList<string>.Empty)));

        /// <summary>
        /// Not initialized, so it reads 0 until assigned.
        /// </summary>
        internal static int SectionCount;
    }
}
