/*
 * Serialises a module to indented UTF-8 JSON holding only a few of its properties. Everything else
 * in the module, such as idRanges or description, is not written, so reading the output back
 * yields a module without those values.
 */
using System.IO;
using System.Text;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

/// <summary>
/// Writes a module as app.json text: the identity, version, the platform and application it
/// builds on, and its dependencies, under the property names the app.json parser reads.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static class AppJsonSerializer
{
    public static byte[] toByteArray(Module module)
    {
        using var buffer = new MemoryStream();
        // The writer must be disposed, which flushes it, before buffer.ToArray runs; otherwise
        // bytes still held by the writer would be missing.
        using (var writer = new Utf8JsonWriter(buffer, new JsonWriterOptions { Indented = true }))
        {
            writer.WriteStartObject();
            writer.WriteString("id", module.Id);
            writer.WriteString("name", module.Name);
            writer.WriteString("publisher", module.Publisher);
            writer.WriteString("version", module.Version);
            WriteOptional(writer, "platform", module.Platform);
            WriteOptional(writer, "application", module.Application);
            WriteOptional(writer, "runtime", module.Runtime);
            writer.WriteStartArray("dependencies");
            foreach (var dependency in module.Dependencies)
            {
                writer.WriteStartObject();
                writer.WriteString("id", dependency.Id);
                writer.WriteString("name", dependency.Name);
                writer.WriteString("publisher", dependency.Publisher);
                // A dependency without a version is written with its minVersion under "version".
                writer.WriteString("version", dependency.Version ?? dependency.MinVersion);
                writer.WriteEndObject();
            }
            writer.WriteEndArray();
            writer.WriteEndObject();
        }
        return buffer.ToArray();
    }

    /// <summary>
    /// Decodes the same bytes; Utf8JsonWriter writes no byte order mark.
    /// </summary>
    public static string toString(Module module) => Encoding.UTF8.GetString(toByteArray(module));

    static void WriteOptional(Utf8JsonWriter writer, string name, FSharpOption<string> value)
    {
        // Absent options are left out rather than written as null.
        if (value != null)
            writer.WriteString(name, value.Value);
    }
}
