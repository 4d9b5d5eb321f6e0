using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Rdf
{
    /// <summary>
    /// An RDF namespace: the prefix it is written with and the URI its local names are appended to.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class RdfNamespace
    {
        internal readonly string prefix;
        internal readonly string uri;

        public RdfNamespace(string prefix, string uri)
        {
            this.prefix = prefix;
            this.uri = uri;
        }

        public string Prefix => prefix;

        public string Uri => uri;

        public override string ToString() => prefix + ": <" + uri + ">";
    }
}
