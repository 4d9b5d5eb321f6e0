using System;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// A SPARQL query the graph server refused; the message is the server's answer.
    /// </summary>
    [Serializable]
    public sealed class SparqlHttpClientException : Exception
    {
        public SparqlHttpClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
