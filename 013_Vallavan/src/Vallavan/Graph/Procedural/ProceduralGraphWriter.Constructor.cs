using System.Collections.Immutable;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural;

public partial class ProceduralGraphWriter
{
    public ProceduralGraphWriter(NodeIdGenerator nodeIds, ProceduralModelBuilder builder)
    {
        this.nodeIds = nodeIds;
        this.builder = builder;
        currentNodeId = FSharpValueOption<int>.ValueNone;
        currentNodeLabel = FSharpValueOption<NodeLabel>.ValueNone;
        properties = ImmutableArray.CreateBuilder<ProceduralNodeProperty>();
    }

    /// <summary>The procedural labels carry the numbers of the node labels they stand for.</summary>
    internal ProceduralNodeLabel asProcedural(NodeLabel label) => (ProceduralNodeLabel)(int)label;

    /// <summary>The procedural model keeps no edge properties.</summary>
    void ICodeGraphWriter.WriteProperty(EdgePropertyName name, object value) { }

    /// <summary>Edges are recorded whole by StartWriteEdge.</summary>
    void ICodeGraphWriter.StopWriteEdge() { }

    /// <summary>Nodes and flows go to the builder at once; nothing is buffered.</summary>
    void ICodeGraphWriter.Flush() { }
}
