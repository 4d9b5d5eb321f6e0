using System.IO;
using System.Text;
using System.Text.Json;

namespace Vallavan.Basis
{
    public static partial class JsonPrinter
    {
        /// <summary>The document written out as JSON text with the writer options given.</summary>
        public static string printWithOptions(JsonDocument document, JsonWriterOptions options)
        {
            using var buffer = new MemoryStream();
            using (var writer = new Utf8JsonWriter(buffer, options))
            {
                document.WriteTo(writer);
            }
            return Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
        }
    }
}
