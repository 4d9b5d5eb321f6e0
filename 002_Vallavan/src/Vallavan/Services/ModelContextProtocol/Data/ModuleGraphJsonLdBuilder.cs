/*
 * Collects facts about a module graph as JSON-LD node objects and assembles them into one document
 * with an @context and an @graph. Each Add method looks up or creates the node for a module Guid,
 * so calls can come in any order and repeated facts about one module merge into a single node.
 * Edges also create their target node and collect references in arrays. Tool flags use the tool
 * prefix, and graph-wide values go on one lazily created subject. Build reads this shared state
 * without changing it, so it can be called more than once.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;

namespace Vallavan.Services.ModelContextProtocol.Data
{
   [Serializable]
   public sealed class ModuleGraphJsonLdBuilder
   {
      internal Dictionary<Guid, JsonObject> nodes;
      internal JsonObject? graphSubject;

      public ModuleGraphJsonLdBuilder()
      {
         nodes = new Dictionary<Guid, JsonObject>();
         graphSubject = null;
      }

      internal string moduleIri(Guid moduleId) => "mod:" + moduleId.ToString();

      internal string predicateIri(string prefix, string localName)
      {
         if (string.IsNullOrEmpty(prefix)) return localName;
         return prefix + ":" + localName;
      }

      internal JsonObject getOrCreate(Guid moduleId)
      {
         if (nodes.TryGetValue(moduleId, out var existing))
            return existing;
         var node = new JsonObject();
         node["@id"] = JsonValue.Create(moduleIri(moduleId));
         nodes[moduleId] = node;
         return node;
      }

      public void AddModuleType(Guid moduleId, NodeLabel label)
      {
         var node = getOrCreate(moduleId);
         // Setting @type again replaces the earlier label rather than adding a second type.
         node["@type"] = JsonValue.Create(predicateIri("", SemanticMeta.nodeLabels.Literal(label)));
      }

      public void AddProperty(Guid moduleId, NodePropertyName name, string value)
      {
         var node = getOrCreate(moduleId);
         // A repeated property name overwrites the earlier value.
         node[predicateIri("", SemanticMeta.nodePropertyNames.Literal(name))] = JsonValue.Create(value);
      }

      public void AddEdge(Guid sourceId, EdgeLabel label, Guid targetId)
      {
         var sourceNode = getOrCreate(sourceId);
         // Makes sure the target appears in @graph even when nothing else is recorded about it.
         getOrCreate(targetId);
         var key = predicateIri("", SemanticMeta.edgeLabels.Literal(label));
         JsonArray arr;
         // Edge values are kept in arrays, so adding the same target twice yields two identical
         // references.
         if (sourceNode[key] is JsonArray existing)
         {
            arr = existing;
         }
         else
         {
            arr = new JsonArray();
            sourceNode[key] = arr;
         }
         var refNode = new JsonObject();
         refNode["@id"] = JsonValue.Create(moduleIri(targetId));
         arr.Add(refNode);
      }

      public void AddToolFlag(Guid moduleId, ToolSemanticMeta.ToolLabel label, bool value)
      {
         var node = getOrCreate(moduleId);
         node[predicateIri("tool", ToolSemanticMeta.toolLabels.Literal(label))] = JsonValue.Create(value);
      }

      public void AddGraphProperty(ToolSemanticMeta.ToolLabel label, int value)
      {
         JsonObject subject;
         if (graphSubject != null)
         {
            subject = graphSubject;
         }
         else
         {
            var node = new JsonObject();
            node["@id"] = JsonValue.Create("tool:moduleGraph");
            graphSubject = node;
            subject = node;
         }
         // A repeated label overwrites the earlier integer value.
         subject[predicateIri("tool", ToolSemanticMeta.toolLabels.Literal(label))] = JsonValue.Create(value);
      }

      public JsonObject Build()
      {
         var context = new JsonObject();
         foreach (var ns in RdfNamespaces.all)
         {
            // The namespace with an empty prefix becomes the default vocabulary, and if several
            // have one, the last wins.
            if (string.IsNullOrEmpty(ns.Prefix))
            {
               context["@vocab"] = JsonValue.Create(ns.Uri);
            }
            else
            {
               var nsObj = new JsonObject();
               nsObj["@id"] = JsonValue.Create(ns.Uri);
               nsObj["@prefix"] = JsonValue.Create(true);
               context[ns.Prefix] = nsObj;
            }
         }

         // Only dependency edges get a term definition, so their references compact as IRIs in an
         // unordered set.
         var edgeKey = predicateIri("", SemanticMeta.edgeLabels.Literal(EdgeLabel.Dependency));
         var typeContainer = new JsonObject();
         typeContainer["@type"] = JsonValue.Create("@id");
         typeContainer["@container"] = JsonValue.Create("@set");
         context[edgeKey] = typeContainer;

         var graphArr = new JsonArray();
         // Deep copies keep the returned document detached from the builder's nodes. A JsonNode
         // can have only one parent, so repeated Build calls would fail without them, and later
         // Add calls would alter the returned document.
         if (graphSubject != null)
            graphArr.Add(graphSubject.DeepClone());
         foreach (var kvp in nodes)
            graphArr.Add(kvp.Value.DeepClone());

         var doc = new JsonObject();
         doc["@context"] = context;
         doc["@graph"] = graphArr;
         return doc;
      }
   }
}
