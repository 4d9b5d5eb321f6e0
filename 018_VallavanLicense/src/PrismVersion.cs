using Microsoft.FSharp.Core;
using Vallavan.Basis;

namespace Vallavan.License;

/// <summary>The product version, as reported to the licence service.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismVersion
{
    /// <summary>Major.minor.build of the running product, e.g. "1.2.3".</summary>
    public static string version => PrismEnv.ProductVersion;
}
