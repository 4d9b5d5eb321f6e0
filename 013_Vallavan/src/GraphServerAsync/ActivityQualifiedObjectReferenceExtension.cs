using System.Diagnostics;
using Vallavan.Workspace;

namespace GraphServerAsync;

/// <summary>Tags a span with the object it works on; no span (tracing off) is left alone.</summary>
internal static class ActivityQualifiedObjectReferenceExtension
{
    internal static void SetQualifiedObjectReferenceTag(Activity activity, string name, QualifiedObjectReference objectRef) =>
        activity?.SetTag(name, objectRef.ToString());
}
