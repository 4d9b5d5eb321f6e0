using System;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server
{
    /// <summary>
    /// Where a graph server instance keeps its store (appDataPath), the triples it was loaded from,
    /// the loopback port it listens on and the name of its dataset (None: "codegraph").
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class GraphServerConfiguration
    {
        internal const string DefaultDatasetName = "codegraph";

        internal readonly CodeGraphServiceId serviceId;
        internal readonly string triplesDirectoryPath;
        internal readonly ushort portNumber;
        internal readonly string appDataPath;
        internal readonly string datasetName;

        public GraphServerConfiguration(CodeGraphServiceId serviceId, string triplesDirectoryPath, ushort portNumber, string appDataPath, FSharpOption<string> datasetName)
        {
            this.serviceId = serviceId;
            this.triplesDirectoryPath = triplesDirectoryPath;
            this.portNumber = portNumber;
            this.appDataPath = appDataPath;
            this.datasetName = datasetName is null ? DefaultDatasetName : datasetName.Value;
        }

        public CodeGraphServiceId ServiceId => serviceId;

        public string TriplesDirectoryPath => triplesDirectoryPath;

        public ushort PortNumber => portNumber;

        public string AppDataPath => appDataPath;

        public string DatasetName => datasetName;

        /// <summary>The server's base address on this machine.</summary>
        public Uri ServerUri => new Uri($"http://127.0.0.1:{portNumber}/");
    }
}
