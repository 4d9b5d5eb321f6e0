/*
 * Builds an MSAGL geometry graph from the schema model and runs a layered Sugiyama layout. It
 * returns node positions, one edge per linked table pair and the overall bounds in a
 * HolographicLayout. Card sizes are estimated from name lengths and column counts and stored per
 * table in NodeSize, and every graph node gets a rounded rectangle of that size.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Msagl.Core.Geometry;
using Microsoft.Msagl.Core.Geometry.Curves;
using Microsoft.Msagl.Core.Layout;
using Microsoft.Msagl.Core.Routing;
using Microsoft.Msagl.Layout.Layered;
using Microsoft.Msagl.Miscellaneous;

namespace Vallavan.Prism.Mvvm.Holographic;

internal static class HolographicLayoutEngine
{
    public static HolographicLayout Run(HolographicSchemaModel m)
    {
        var g = new GeometryGraph();
        var L = new HolographicLayout();

        foreach (var t in m.Tables)
        {
            // Example: table Orders (6 chars) in schema dbo (3 chars) gives 18+48+18 = 84, so the
            // 180 minimum applies.
            var w = System.Math.Max(180, 18 + t.Name.Length * 8 + t.Schema.Length * 6);
            var rowsCount = t.Columns.Count + 1;            // header + column rows
            // Example: 5 columns make 6 rows, so 28+108+14 = 150.
            var h = 28 + rowsCount * 18 + 14;               // title + rows + name/attr pad
            L.NodeSize[t.Name] = new System.Windows.Size(w, h);
            var node = new Node(CurveFactory.CreateRectangleWithRoundedCorners(w, h, 10, 10, new Point(0, 0)))
            {
                UserData = t.Name
            };
            g.Nodes.Add(node);
            // A duplicate table name overwrites this entry, while both nodes stay in the graph.
            L.NodesByTable[t.Name] = node;
        }

        var added = new HashSet<(string, string)>();
        foreach (var r in m.Relations)
        {
            if (!added.Add((r.FromTable, r.ToTable))) continue; // one edge per linked pair (rest collapse to "×N")
            // Relations naming a table absent from the model are dropped, but their pair is still
            // marked as added, so any later relation with the same pair is skipped as well.
            if (L.NodesByTable.TryGetValue(r.FromTable, out var src) && L.NodesByTable.TryGetValue(r.ToTable, out var tgt))
            {
                var e = new Edge(src, tgt) { UserData = r };
                g.Edges.Add(e);
                L.Edges.Add((r, e));
            }
        }

        var settings = new SugiyamaLayoutSettings
        {
            // rotate so ranks flow left → right
            Transformation = PlaneTransformation.Rotation(System.Math.PI / 2),
            LayerSeparation = 70,
            NodeSeparation = 40
        };
        settings.EdgeRoutingSettings.EdgeRoutingMode = EdgeRoutingMode.SugiyamaSplines;
        // CalculateLayout places node centers and routes edge curves in place, so BoundingBox must
        // be read only after this call.
        LayoutHelpers.CalculateLayout(g, settings, null);

        L.Bounds = g.BoundingBox;
        return L;
    }
}
