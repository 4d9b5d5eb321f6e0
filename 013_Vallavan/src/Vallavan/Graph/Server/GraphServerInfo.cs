using System;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// The address of a running graph server: its base URI and the dataset path under it, which
    /// the endpoints are relative to.
    /// </summary>
    [Serializable]
    public sealed class GraphServerInfo
    {
        internal readonly Uri baseUri;
        internal readonly string basePath;

        public GraphServerInfo(Uri baseUri, string basePath)
        {
            this.baseUri = baseUri;
            this.basePath = basePath;
        }

        public Uri BaseUri => baseUri;

        public Uri HostName => baseUri;

        public string BasePath => basePath;

        internal Uri cat => baseUri;

        internal string cau => basePath;

        /// <summary>The address of an endpoint of the dataset.</summary>
        public Uri uri(string endpoint) => new Uri(baseUri, basePath + "/" + endpoint);
    }
}
