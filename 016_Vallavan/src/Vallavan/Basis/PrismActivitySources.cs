using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace Vallavan.Basis;

/// <summary>
/// The one activity source that every trace of the program starts its spans on.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismActivitySources
{
    public static readonly ActivitySource activitySource = new ActivitySource("Vallavan.Prism");
}
