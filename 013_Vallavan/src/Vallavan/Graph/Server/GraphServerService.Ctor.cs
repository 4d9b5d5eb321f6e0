using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Server;

/// <summary>
/// A new service is inactive, with no activation data, configuration, clients or server process
/// yet; its agent logs through the options' logger.
/// </summary>
public sealed partial class GraphServerService
{
    internal GraphServerService(CodeGraphServiceId serviceId, GraphServerServiceOptions options)
        : base(options.Logger, "GraphServerService")
    {
        this.serviceId = serviceId;
        this.options = options;
        logger = options.Logger;
        status = new CodeGraphStatusRelay();
        activationData = FSharpOption<GraphServerServiceActivationData>.None;
        configuration = FSharpOption<GraphServerConfiguration>.None;
        sparqlClient = FSharpOption<SparqlHttpClient>.None;
        graphClient = FSharpOption<GraphHttpClient>.None;
        serverProcessToken = FSharpOption<Vallavan.Basis.ProcessToken>.None;
        counter = new CodeGraphCounter();
        defaultJsonSerializerOptions = GraphServerUtils.defaultJsonSerializerOptions;
    }
}
