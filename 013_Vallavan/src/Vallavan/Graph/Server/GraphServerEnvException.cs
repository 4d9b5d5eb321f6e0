using System;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// The graph server's folder or program is not where the environment says.
    /// </summary>
    [Serializable]
    public sealed class GraphServerEnvException : Exception
    {
        public GraphServerEnvException(string message) : base(message)
        {
        }
    }
}
