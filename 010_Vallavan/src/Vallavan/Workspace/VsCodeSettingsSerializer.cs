using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using PackageCacheAsync;
using Vallavan.Basis;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Reads VS Code settings (settings.json, or a .code-workspace file's "settings"): comments and
/// trailing commas are allowed. Its trace and state are set up by the file's initialization
/// (SettingsLoaderClosures).
/// </summary>
public sealed class VsCodeSettingsSerializer
{
    internal static Trace<VsCodeSettingsSerializer> trace;
    internal static int initStage;

    private VsCodeSettingsSerializer()
    {
    }

    internal const string PackageCachePathSettingName = "al.packageCachePath";

    /// <summary>
    /// The "al.packageCachePath" setting of a settings object: one path or an array of paths; a
    /// blank path means the folder itself ("."), an invalid path is left out. None when the object
    /// does not set it.
    /// </summary>
    public static FSharpOption<AlPackageCachePathSetting> parsePaths(JsonElement settings)
    {
        if (settings.ValueKind != JsonValueKind.Object || !settings.TryGetProperty(PackageCachePathSettingName, out JsonElement value))
        {
            return null;
        }
        var texts = value.ValueKind switch
        {
            JsonValueKind.String => new[] { value.GetString() },
            JsonValueKind.Array => value.EnumerateArray().Where(e => e.ValueKind == JsonValueKind.String).Select(e => e.GetString()).ToArray(),
            _ => System.Array.Empty<string>(),
        };
        FSharpList<string> paths = ListModule.Choose(SettingsLoaderClosures.ValidPathOrDefault.ValidPathOrDefaultInstance, ListModule.OfArray(texts));
        return FSharpOption<AlPackageCachePathSetting>.Some(new AlPackageCachePathSetting(paths));
    }

    /// <summary>Reads the settings file at the physical path when the async runs.</summary>
    public static FSharpAsync<VsCodeSettings> DeserializeAsync(FilePath path) =>
        ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(new SettingsLoaderClosures.SettingsFileLoader(path));

    /// <summary>Reads the settings file behind the accessor.</summary>
    public static VsCodeSettings Deserialize(IFileAccessor accessor)
    {
        using Stream stream = accessor.OpenRead();
        using JsonDocument document = JsonDocument.Parse(stream, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
        return new VsCodeSettings(parsePaths(document.RootElement));
    }
}
