using System.IO;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Channels;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// HTTP content that streams the items of a channel as one UTF-8 JSON array, each item written
    /// by writeItem and flushed as it comes; the length is not known beforehand.
    /// </summary>
    public partial class DataStreamToUtf8JsonContent<T>
    {
        internal readonly ChannelReader<T> reader;
        internal readonly FSharpFunc<Utf8JsonWriter, FSharpFunc<T, Unit>> writeItem;

        public DataStreamToUtf8JsonContent(ChannelReader<T> reader, FSharpFunc<Utf8JsonWriter, FSharpFunc<T, Unit>> writeItem)
        {
            this.reader = reader;
            this.writeItem = writeItem;
            Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
        }

        protected override async Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            await using var writer = new Utf8JsonWriter(stream);
            writer.WriteStartArray();
            var writeAndFlush = writeItemAndFlush(writer);
            await foreach (var item in reader.ReadAllAsync())
            {
                await FSharpAsync.StartAsTask(writeAndFlush.Invoke(item), null, null);
            }
            writer.WriteEndArray();
            await writer.FlushAsync();
        }

        protected override bool TryComputeLength(out long length)
        {
            length = 0;
            return false;
        }
    }
}
