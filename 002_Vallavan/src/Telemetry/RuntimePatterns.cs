/*
 * Holds one shared, culture-invariant regex that captures the type name after "Exception Info: ",
 * stopping before a colon, line break or end of text.
 */
namespace Telemetry
{    
    internal static class RuntimePatterns
    {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly System.Text.RegularExpressions.Regex ExceptionInfoPattern = new System.Text.RegularExpressions.Regex("Exception Info: ([\\w.`+]+)(?=[:\\r\\n]|$)", System.Text.RegularExpressions.RegexOptions.CultureInvariant);

        internal static int InitCount;
    }
}
