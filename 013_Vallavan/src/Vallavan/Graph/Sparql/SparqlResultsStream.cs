using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Sparql
{
    /// <summary>
    /// The body of a SPARQL answer and its format (None when the response named no known format);
    /// disposing it disposes the stream.
    /// </summary>
    public sealed class SparqlResultsStream : IDisposable, IAsyncDisposable
    {
        internal readonly Stream stream;
        internal readonly FSharpOption<SparqlResultsFormat> format;

        public SparqlResultsStream(Stream stream, FSharpOption<SparqlResultsFormat> format)
        {
            this.stream = stream;
            this.format = format;
        }

        public Stream Stream => stream;

        internal Stream byn => stream;

        public FSharpOption<SparqlResultsFormat> Format => format;

        public void Dispose() => stream.Dispose();

        public ValueTask DisposeAsync() => stream.DisposeAsync();
    }
}
