using System.Collections.Generic;
using Microsoft.Msagl.Core.Geometry;
using Microsoft.Msagl.Core.Layout;

namespace Vallavan.Prism.Mvvm.Holographic;

/// <summary>
/// Pure MSAGL Sugiyama layout of the holographic table graph (left→right).
/// </summary>
internal sealed class HolographicLayout
{
    /// <summary>
    /// Bounding box in MSAGL coordinates, used by GeomConv.P to shift nodes onto the canvas.
    /// </summary>
    public Rectangle Bounds;

    /// <summary>
    /// Keyed by table name, so tables with the same name in different schemas share one entry.
    /// </summary>
    public Dictionary<string, Node> NodesByTable = new Dictionary<string, Node>();

    // tuple = (relation, edge): one geometry edge per linked table pair
    public List<(HolographicRelation Relation, Edge Edge)> Edges = new List<(HolographicRelation, Edge)>();

    // card footprint per table
    public Dictionary<string, System.Windows.Size> NodeSize = new Dictionary<string, System.Windows.Size>();
}
