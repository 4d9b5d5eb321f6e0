/*
 * Builds a JSON-LD document for a code graph by keeping one JSON object per node id, so that node
 * types, properties, tool flags and links for the same id all land on that node. The add methods
 * go through getOrCreate, which makes the object with its "@id" on first use, and through
 * predicateIri, which turns a prefix and local name into the key. Build then writes an "@context"
 * from the RDF namespace list plus edge terms, and copies every stored node into "@graph".
 */
namespace Vallavan.Services.ModelContextProtocol.Data
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json.Nodes;
    using Analysis;

    /// <summary>
    /// Accumulates one JSON-LD node object per node, emitting node types, properties,
    /// <c>tool:</c> flags and edge links.
    /// </summary>
    [Serializable]
    public sealed partial class CodeGraphJsonLdBuilder
    {
        /// <summary>
        /// Node objects keyed by node id; getOrCreate fills it and Build reads it, in dictionary
        /// enumeration order.
        /// </summary>
        internal Dictionary<int, JsonObject> nodes;

        /// <summary>Declares the kind label of a node.</summary>
        public void AddNodeType(int nodeId, Vallavan.Graph.NodeLabel label) {
            var g = this;
            var obj = g.getOrCreate(nodeId);
            // The empty prefix yields the bare label name, which is resolved against the "@vocab"
            // that Build writes for the namespace with no prefix.
            var iri = g.predicateIri("", Vallavan.Graph.SemanticMeta.nodeLabels.Literal(label));
            // Assignment replaces any earlier type, so calling this twice for one node keeps only
            // the last label.
            obj["@type"] = JsonValue.Create(iri);
        }

        /// <summary>Sets one node property under its bare name.</summary>
        public void AddProperty(int nodeId, Vallavan.Graph.NodePropertyName name, object value) {
            var g = this;
            var obj = g.getOrCreate(nodeId);
            var iri = g.predicateIri("", Vallavan.Graph.SemanticMeta.nodePropertyNames.Literal(name));
            // Setting the same property name again overwrites the previous value rather than
            // adding a second one.
            obj[iri] = g.valueToJsonNode(value);
        }

        /// <summary>Emits the <c>tool:</c> JSON-LD form of one node tool flag.</summary>
        public void AddToolFlag(int nodeId, ToolSemanticMeta.ToolLabel label, object value) {
            var g = this;
            var obj = g.getOrCreate(nodeId);
            // Gives a compact key such as "tool:Name", kept apart from plain properties of the
            // same local name.
            var iri = g.predicateIri("tool", ToolSemanticMeta.toolLabels.Literal(label));
            obj[iri] = g.valueToJsonNode(value);
        }

        /// <summary>Produces the finished document: <c>@context</c> reproducing the RDF
        /// namespace prefix map inline, plus <c>@graph</c>.</summary>
        public JsonObject Build() {
            var g = this;
            var context = new JsonObject();
            foreach (var ns in Vallavan.Graph.Rdf.RdfNamespaces.all) {
                // A namespace with no prefix becomes the default vocabulary; if several have none,
                // the last one wins.
                if (string.IsNullOrEmpty(ns.Prefix)) {
                    context["@vocab"] = JsonValue.Create(ns.Uri);
                }
                else {
                    var def = new JsonObject();
                    def["@id"] = JsonValue.Create(ns.Uri);
                    // Marking the term with "@prefix" true lets it be used before a colon in
                    // compact keys such as "tool:Name".
                    def["@prefix"] = JsonValue.Create(true);
                    context[ns.Prefix] = def;
                }
            }
            // Only these three edge labels get an id-set term in the context; links under other
            // predicates carry no such term.
            var edgeNames = new[] {Vallavan.Graph.EdgeLabel.Extends, Vallavan.Graph.EdgeLabel.Implements, Vallavan.Graph.EdgeLabel.Contains};
            foreach (var it in edgeNames) {
                JsonLdTerms.AddIdSetTerm(context, g.predicateIri("", Vallavan.Graph.SemanticMeta.edgeLabels.Literal(it)));
            }
            var graph = new JsonArray();
            foreach (var pair in nodes) {
                // A JSON node can have only one parent, so the clone keeps stored nodes free to be
                // added again on a later Build and keeps later additions out of a document already
                // returned.
                graph.Add(pair.Value.DeepClone());
            }
            var document = new JsonObject();
            document["@context"] = context;
            document["@graph"] = graph;
            return document;
        }

        /// <summary>The name of a predicate within a namespace; a bare local name when no prefix is given.</summary>
        internal string predicateIri(string prefix, string localName) {
            // For example ("tool", "Foo") gives "tool:Foo", while ("", "Foo") or (null, "Foo")
            // gives "Foo".
            if (string.IsNullOrEmpty(prefix)) {
                return localName;
            } else {
                return prefix + ":" + localName;
            }
        }

        /// <summary>
        /// Returns the same object for every call with one id, so all additions for that node
        /// accumulate on it.
        /// </summary>
        internal JsonObject getOrCreate(int nodeId) {
            var g = this;
            JsonObject existing = null;
            if (nodes.TryGetValue(nodeId, out existing)) {
                return existing;
            }
            var created = new JsonObject();
            created["@id"] = JsonValue.Create(g.alIri(nodeId));
            nodes[nodeId] = created;
            return created;
        }

        internal void appendIri(JsonObject subj, string predicate, int target) {
            var g = this;
            var targets = subj[predicate] as JsonArray;
            if (targets == null) {
                targets = new JsonArray();
                subj[predicate] = targets;
            }
            var link = new JsonObject();
            link["@id"] = JsonValue.Create(g.alIri(target));
            targets.Add(link);
        }
    }
}
