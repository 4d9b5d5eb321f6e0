using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Text.Json.Nodes;
using Vallavan.Graph;

namespace Vallavan.Services.ModelContextProtocol.Data
{
    public sealed partial class CodeGraphJsonLdBuilder
    {
        public CodeGraphJsonLdBuilder()
        {
            nodes = new Dictionary<int, JsonObject>();
        }

        /// <summary>The compact IRI of a code graph node, as in the Turtle output: aln:{id}.</summary>
        internal string alIri(int nodeId) => Turtle.AlNodePrefix + Turtle.Colon + nodeId.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// A property value as JSON: labels and property names as their literal, booleans and
        /// numbers as themselves, anything else as its invariant text.
        /// </summary>
        internal JsonNode valueToJsonNode(object value)
        {
            var literal = LiteralTranslation.tryOf(value);
            if (literal.IsValueSome) return JsonValue.Create(literal.Item);
            return value switch
            {
                null => null,
                bool b => JsonValue.Create(b),
                int i => JsonValue.Create(i),
                long l => JsonValue.Create(l),
                double d => JsonValue.Create(d),
                JsonNode node => node.DeepClone(),
                _ => JsonValue.Create(System.Convert.ToString(value, CultureInfo.InvariantCulture)),
            };
        }

        /// <summary>Links the source node to the target node under the edge label.</summary>
        public void AddEdge(int sourceId, EdgeLabel label, int targetId)
        {
            var subject = getOrCreate(sourceId);
            getOrCreate(targetId);
            appendIri(subject, predicateIri("", SemanticMeta.edgeLabels.Literal(label)), targetId);
        }

        /// <summary>
        /// The AST context of the paths: each node's type and name, and each parent-child link
        /// as a contains edge (once per pair).
        /// </summary>
        public void AddContextTriples(ImmutableArray<GraphNodePath> nodePaths)
        {
            var (contextNodes, links) = CodeGraphTurtle.contextOf(nodePaths);
            foreach (var node in contextNodes)
            {
                AddNodeType(node.Id, node.Label);
                if (CodeGraphTurtle.nodeName(node) is { } name)
                    AddProperty(node.Id, NodePropertyName.Name, name);
            }
            foreach (var (parent, child) in links)
                AddEdge(parent, EdgeLabel.Contains, child);
        }
    }
}
