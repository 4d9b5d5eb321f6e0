using System;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// A graph server request that failed; the message is the server's answer.
    /// </summary>
    [Serializable]
    public sealed class GraphHttpClientException : Exception
    {
        public GraphHttpClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
