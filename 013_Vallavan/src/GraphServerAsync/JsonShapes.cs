using System.Text.Json.Serialization;
using Microsoft.FSharp.Core;

namespace GraphServerAsync;

/// <summary>Row shapes of the graph server's JSON query answers.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class JsonShapes
{
    /// <summary>A row of the procedural rimding query: the node reaching a dispatch, and the dispatch's type.</summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    internal sealed class Rimding
    {
        [JsonConstructor]
        public Rimding(string nodeUri, string labelUri)
        {
            this.nodeUri = nodeUri;
            this.labelUri = labelUri;
        }

        [JsonPropertyName("rimdingNode")]
        public string nodeUri { get; }

        [JsonPropertyName("dispatchType")]
        public string labelUri { get; }
    }
}
