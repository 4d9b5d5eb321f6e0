/*
 * Writes Turtle triples for code graph nodes, one statement per line ending in " .\n". Every
 * statement starts with a node subject from AppendSubject; the predicate text comes from the label
 * tables, and literal values are formatted by CodeGraphTurtleWriter.Term. AppendContextTriples
 * turns a set of node paths into triples: contextOf collects each node and each parent-child link
 * once, in first-seen order, then every node gets a type triple and, when it has one, a name
 * triple, followed by all the contains links.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Text;
using Cysharp.Text;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;

namespace Vallavan.Services.ModelContextProtocol.Data
{
    public static partial class CodeGraphTurtle
    {
        /// <summary>
        /// The id is formatted with the invariant culture so the text never follows the thread's
        /// culture; node 42 becomes the prefix, a colon and "42".
        /// </summary>
        internal static void AppendSubject(ref Utf8ValueStringBuilder zb, int nodeId)
        {
            zb.Append(Turtle.AlNodePrefix);
            zb.Append(Turtle.Colon);
            zb.Append(nodeId.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>aln:{id} a :{label} .</summary>
        public static void AppendNodeTypeTriple(ref Utf8ValueStringBuilder zb, int nodeId, NodeLabel label)
        {
            AppendSubject(ref zb, nodeId);
            zb.Append(" a :");
            zb.Append(SemanticMeta.nodeLabels.Literal(label));
            zb.Append(" .\n");
        }

        /// <summary>aln:{source} :{label} aln:{target} .</summary>
        public static void AppendTriple(ref Utf8ValueStringBuilder zb, int sourceId, EdgeLabel label, int targetId)
        {
            AppendSubject(ref zb, sourceId);
            zb.Append(" :");
            zb.Append(SemanticMeta.edgeLabels.Literal(label));
            zb.Append(' ');
            AppendSubject(ref zb, targetId);
            zb.Append(" .\n");
        }

        /// <summary>aln:{id} :{name} value .</summary>
        public static void AppendTriple(ref Utf8ValueStringBuilder zb, int sourceId, NodePropertyName name, object value)
        {
            AppendSubject(ref zb, sourceId);
            zb.Append(" :");
            zb.Append(SemanticMeta.nodePropertyNames.Literal(name));
            zb.Append(' ');
            zb.Append(CodeGraphTurtleWriter.Term(value));
            zb.Append(" .\n");
        }

        /// <summary>aln:{id} tool:{label} value .</summary>
        public static void AppendTriple(ref Utf8ValueStringBuilder zb, int sourceId, ToolSemanticMeta.ToolLabel name, object value)
        {
            // Same shape as the node property overload, but the predicate uses the tool: prefix
            // and the tool label table.
            AppendSubject(ref zb, sourceId);
            zb.Append(" tool:");
            zb.Append(ToolSemanticMeta.toolLabels.Literal(name));
            zb.Append(' ');
            zb.Append(CodeGraphTurtleWriter.Term(value));
            zb.Append(" .\n");
        }

        /// <summary>
        /// The AST context of the paths: each node once with its type and name (a module's id, an
        /// object's name, a declaration's name), then each parent :contains child link once.
        /// </summary>
        public static void AppendContextTriples(StringBuilder sb, ImmutableArray<GraphNodePath> nodePaths)
        {
            // All node triples are written before any contains triple.
            var (nodes, links) = contextOf(nodePaths);
            foreach (var node in nodes)
            {
                AppendNodeTypeTriple(sb, node.Id, node.Label);
                if (nodeName(node) is { } name)
                    AppendTriple(sb, node.Id, NodePropertyName.Name, name);
            }
            foreach (var (parent, child) in links)
                AppendTriple(sb, parent, EdgeLabel.Contains, child);
        }

        /// <summary>The name shown for a context node; null for a runtime node.</summary>
        internal static string nodeName(GraphNode node) => node switch
        {
            GraphNode.Module m => m.moduleId.ToString(),
            GraphNode.Object o => o.name,
            GraphNode.Generic { name.IsSome: true } g => g.name.Item,
            _ => null,
        };

        /// <summary>The distinct nodes of the paths, root first, and their distinct parent-child links.</summary>
        internal static (List<GraphNode> nodes, List<(int parent, int child)> links) contextOf(ImmutableArray<GraphNodePath> nodePaths)
        {
            var seen = new HashSet<int>();
            var nodes = new List<GraphNode>();
            var linkSet = new HashSet<(int, int)>();
            var links = new List<(int, int)>();
            // A default array is treated as empty instead of throwing.
            foreach (var path in nodePaths.IsDefault ? ImmutableArray<GraphNodePath>.Empty : nodePaths)
            {
                // Bottom-up paths are reversed so every step list runs from root to leaf; any
                // other path case adds nothing.
                var steps = path switch
                {
                    GraphNodePath.TopDown t => t.Item.ToArray(),
                    GraphNodePath.BottomUp b => b.Item.Reverse().ToArray(),
                    _ => Array.Empty<GraphNode>(),
                };
                for (var i = 0; i < steps.Length; i++)
                {
                    // Only the first occurrence of an id is kept, so a node met on several paths
                    // is written once.
                    if (seen.Add(steps[i].Id)) nodes.Add(steps[i]);
                    // Consecutive steps form a link: steps A, B, C give (A, B) and (B, C); a
                    // second path A, B, D then adds only (B, D).
                    if (i > 0 && linkSet.Add((steps[i - 1].Id, steps[i].Id))) links.Add((steps[i - 1].Id, steps[i].Id));
                }
            }
            return (nodes, links);
        }
    }
}
