using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Globals.CodeGraphServices;

/// <summary>Settings shared by the code graph services.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class ICodeGraphService
{
    /// <summary>The JSON options of the graph services' answers: web defaults (camelCase, case-insensitive reading), as the graph server service uses.</summary>
    public static JsonSerializerOptions JsonOptions => GraphServerAsync.GraphServerClosures.JsonOptions;
}
