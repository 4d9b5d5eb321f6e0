using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using Serilog;

namespace Vallavan.Workspace;

public static partial class PackageCacheSchema
{
    /// <summary>
    /// Checks the cache root's schema marker before the cache is used: a root without one gets a
    /// marker of this version; a marker that needs a newer reader than this version fails with
    /// UnsupportedPackageCacheSchemaException, so an older program does not touch a newer layout.
    /// </summary>
    public static void ensureCompatible(string cacheRoot, ILogger logger)
    {
        string markerPath = Path.Combine(cacheRoot, SchemaMarkerFileName);
        int supported = PackageConstants.PackageCacheSchemaVersion;
        if (!File.Exists(markerPath))
        {
            Directory.CreateDirectory(cacheRoot);
            // The writer leaves its stream open: the stream is disposed too, or the file stays locked.
            using (var stream = File.Create(markerPath))
            using (var writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                writer.WriteStartObject();
                writer.WriteNumber("schemaVersion", supported);
                writer.WriteNumber("minReaderVersion", supported);
                writer.WriteString("createdBy", Assembly.GetExecutingAssembly().GetName().Name + " " + Assembly.GetExecutingAssembly().GetName().Version);
                writer.WriteString("createdAt", DateTimeOffset.UtcNow);
                writer.WriteEndObject();
            }
            logger.Debug("Package cache schema marker written at {path} (version {version}).", markerPath, supported);
            return;
        }
        CacheSchemaInfo info;
        using (JsonDocument document = JsonDocument.Parse(File.ReadAllBytes(markerPath)))
        {
            JsonElement root = document.RootElement;
            info = new CacheSchemaInfo(GetIntProperty(root, "schemaVersion"), GetIntProperty(root, "minReaderVersion"), GetStringProperty(root, "createdBy"), GetDateTimeOffsetProperty(root, "createdAt"));
        }
        if (info.MinReaderVersion > supported)
        {
            throw new UnsupportedPackageCacheSchemaException(
                $"The package cache at {cacheRoot} was written by {info.CreatedBy} with schema {info.SchemaVersion}, which needs a reader of version {info.MinReaderVersion}.",
                info.SchemaVersion, supported);
        }
    }
}
