namespace Vallavan.Graph.Server;

public sealed partial class GraphServerServiceActivationData
{
    /// <summary>
    /// The most detail a shortest path may be asked in: the detail the graph was activated with,
    /// since a path over edges the graph does not hold cannot be found.
    /// </summary>
    internal CodeGraphDetail shortestPathDetailLimit => BackingDetail;
}
