/*
 * Holds the stream and the serializer options that JSON lines are written with.
 */
namespace Vallavan.Basis
{
    public partial class JsonLineWriter
    {
        internal readonly System.IO.Stream stream;
        internal readonly System.Text.Json.JsonSerializerOptions jsonOptions;
        /// <summary>
        /// A single LF byte, kept per writer, that ends each line.
        /// </summary>
        internal readonly byte[] newLineBytes = "\n"u8.ToArray();

        /// <summary>Writes to the stream with the serializer options given.</summary>
        public JsonLineWriter(System.IO.Stream stream, System.Text.Json.JsonSerializerOptions jsonOptions)
        {
            this.stream = stream;
            this.jsonOptions = jsonOptions;
        }
    }
}
