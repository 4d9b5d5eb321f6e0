/*
 * Renders the vocabulary page once and caches it in a Lazy. A namespace table comes first, one row
 * per entry of RdfNamespaces.all, followed by fixed prose sections. Each heading is already lower
 * case and dash-joined, so it doubles as the anchor the tool descriptions point to.
 */
using System;
using System.ComponentModel;
using System.Text;
using Vallavan.Graph.Rdf;

namespace Vallavan.Services.ModelContextProtocol.Resources
{
    /// <summary>
    /// The vocabulary of the graph tools' answers at mcp://vocabulary: the RDF namespaces and their
    /// prefixes (as the code graph writes them), the graph schemas, and the glossary entries that
    /// the tool descriptions link (#glossary-..., #graph-schemas).
    /// </summary>
    [global::ModelContextProtocol.Server.McpServerResourceType]
    public sealed class VocabularyResource
    {
        [global::ModelContextProtocol.Server.McpServerResource(
            UriTemplate = "mcp://vocabulary",
            Name = McpResourceConstants.Vocabulary,
            Title = "Vocabulary",
            MimeType = "text/markdown")]
        [Description("The RDF vocabulary of the graph tools: namespaces and prefixes, graph schemas, and the glossary the tool descriptions link to; the tool-input enumerations are at mcp://tools/input-enumerations.")]
        public string GetVocabulary() => contents.Value;

        /// <summary>
        /// With the default Lazy mode, render runs at most once, and every later read returns the
        /// same cached string.
        /// </summary>
        internal static readonly Lazy<string> contents = new Lazy<string>(render);

        internal static string render()
        {
            var text = new StringBuilder("# Vocabulary\n\n## namespaces\n\n| prefix | IRI |\n|---|---|\n");
            // Rows follow the order of RdfNamespaces.all, and each prefix is shown with its
            // trailing colon, as it appears in Turtle.
            foreach (RdfNamespace ns in RdfNamespaces.all)
                text.Append("| `").Append(ns.Prefix).Append(":` | <").Append(ns.Uri).Append("> |\n");
            // The heading texts are link targets: renaming one, for example graph-schemas, breaks
            // the links that point at it. The backticked tool and property names must match the
            // names the tools actually use.
            text.Append("\n## graph-schemas\n\n")
                .Append("Nodes are AL declarations (`al:` classes: modules, objects, members, fields, triggers, table data operations and runtime dispatch nodes), ")
                .Append("named by opaque node IDs; `node_ids_to_prism_paths` and `contextualize_nodes` turn an ID into its Prism Path and context. ")
                .Append("`al:proceduralFlow` links a node to a node that control can flow to (calls, codeunit runs, event subscriptions, record triggers); ")
                .Append("`al:contains` links a container to what it declares (module, object, member, syntax node). ")
                .Append("`tool:` properties are flags the tools add to an answer (`tool:pathLength`, `tool:noPath`, `tool:unresolved`, `tool:hint`, `tool:moduleCount`, `tool:dependencyCount`).\n")
                .Append("\n## glossary-leaf-direction\n\nA `find_reachability_set` leaf names a target and a direction seen from that target: `in` finds what can reach the target, `out` what the target reaches.\n")
                .Append("\n## glossary-rimd\n\nA table data operation: Read, Insert, Modify or Delete of a record of a table, the node that `find_rimd` answers.\n")
                .Append("\n## glossary-user-action\n\nA UI entry point: a page or request page action (or field trigger) a user starts, whose flow can invoke the code asked about.\n")
                .Append("\n## glossary-module-dependency-graph\n\nThe apps (modules) of the workspace and its symbol packages, linked by the dependencies their app.json declares.\n")
                .Append("\n## runtime-dispatch-nodes\n\nA table-level runtime dispatch node is the object's Prism Path followed by `/runtime/<DispatchName>`; these are the only Prism Paths a caller may construct.\n");
            return text.ToString();
        }
    }
}
