using System.Collections.Immutable;
using System.Text;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;
using Vallavan.Services.ModelContextProtocol.Data;

namespace Analysis;

/// <summary>Renders context paths as a whole RDF document in the requested format.</summary>
[CompilationMapping(SourceConstructFlags.Module)]
internal static class RdfOutputFactory
{
    /// <summary>Turtle starts with every known prefix; no paths (null) gives a graph without triples.</summary>
    internal static McpData.RdfOutput Create(McpData.RdfFormat format, ImmutableArray<GraphNodePath>? contextPaths)
    {
        if (format == McpData.RdfFormat.Turtle)
        {
            var sb = new StringBuilder();
            foreach (RdfNamespace ns in RdfNamespaces.all)
                sb.Append("@prefix ").Append(ns.Prefix).Append(": <").Append(ns.Uri).Append(">.\n");
            if (contextPaths.HasValue)
                CodeGraphTurtle.AppendContextTriples(sb, contextPaths.Value);
            return McpData.RdfOutput.Newturtle(sb.ToString());
        }
        var builder = new CodeGraphJsonLdBuilder();
        if (contextPaths.HasValue)
            builder.AddContextTriples(contextPaths.Value);
        return McpData.RdfOutput.NewJsonLd(builder.Build());
    }
}
