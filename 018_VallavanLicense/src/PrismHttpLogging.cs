using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Serilog;
using Vallavan.Basis;

namespace Vallavan.License;

/// <summary>Logging and identification for the HTTP requests the product makes to its site.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class PrismHttpLogging
{
    /// <summary>The logger for the HTTP traffic of <typeparamref name="T"/>, read from the global logger at each call.</summary>
    public static ILogger logTarget<T>() => Log.Logger.ForContext<T>();

    /// <summary>The User-Agent the product sends: product and version, then the OS as a comment, e.g. "VallavanPrismForAL/1.2.3 (Ubuntu 24.04)".</summary>
    public static string userAgent => "VallavanPrismForAL/" + PrismEnv.ProductVersion + " (" + RuntimeInformation.OSDescription + ")";
}
