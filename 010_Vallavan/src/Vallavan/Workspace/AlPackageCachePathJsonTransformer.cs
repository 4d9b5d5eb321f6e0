using System.IO;
using System.Text.Json.Nodes;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Rewrites the "al.packageCachePath" setting of a VS Code settings file (or of the settings
/// section of a .code-workspace file), path by path, through a substitution; the rest of the JSON
/// is kept. The stream and file pipelines are the continuations in PackageCacheAsync.TransformContinuations
/// (a document that cannot be parsed is copied unchanged).
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public sealed class AlPackageCachePathJsonTransformer
{
    internal static Trace<AlPackageCachePathJsonTransformer> trace;
    internal static int initState;

    private AlPackageCachePathJsonTransformer()
    {
    }

    /// <summary>Applies the substitution to the setting's path (a string) or paths (an array of strings) in the settings object, in place.</summary>
    public static void Transform(JsonNode settings, FSharpFunc<string, string> transform)
    {
        if (settings is not JsonObject settingsObject || !settingsObject.TryGetPropertyValue(VsCodeSettingsSerializer.PackageCachePathSettingName, out JsonNode value) || value is null)
        {
            return;
        }
        if (value is JsonArray paths)
        {
            for (int i = 0; i < paths.Count; i++)
            {
                if (paths[i] is JsonValue path && path.TryGetValue(out string text))
                {
                    paths[i] = JsonValue.Create(transform.Invoke(text));
                }
            }
        }
        else if (value is JsonValue single && single.TryGetValue(out string text))
        {
            settingsObject[VsCodeSettingsSerializer.PackageCachePathSettingName] = JsonValue.Create(transform.Invoke(text));
        }
    }

    /// <summary>
    /// Reads the JSON from input and writes it, the setting rewritten, to output; rootElementName
    /// names the object holding the settings (None: the root object). The input must be seekable.
    /// </summary>
    public static FSharpAsync<Unit> TransformAsync(Stream input, Stream output, FSharpFunc<string, string> packageCachePathSubstitute, FSharpOption<string> rootElementName) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAsync.TransformContinuations.TransformCancellationStart(input, output, packageCachePathSubstitute, rootElementName));

    /// <summary>Rewrites the file at the physical path in place.</summary>
    public static FSharpAsync<Unit> TransformFileAsync(FilePath path, FSharpFunc<string, string> packageCachePathSubstitute, FSharpOption<string> rootElementName) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new PackageCacheAsync.TransformContinuations.TransformFileEntryWorkflow(path, packageCachePathSubstitute, rootElementName));
}
