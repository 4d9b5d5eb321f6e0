using System;
using Microsoft.FSharp.Core;

namespace Vallavan.FileSystem;

/// <summary>Path text expanded the way .NET expands it.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class DotNetExpand
{
    /// <summary>The path with its environment variables (%NAME%) replaced by their values.</summary>
    public static string expand(string path) => Environment.ExpandEnvironmentVariables(path);
}
