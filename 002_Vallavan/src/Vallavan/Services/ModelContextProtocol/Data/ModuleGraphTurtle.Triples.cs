/*
 * Writes one Turtle triple per call into the caller's UTF-8 builder, and each triple ends with "
 * .\n". Module subjects and edge targets both go through AppendSubject. Predicates are looked up
 * as literals in the SemanticMeta or ToolSemanticMeta label tables and written after a ":" or
 * "tool:" prefix. Plain object values become terms through CodeGraphTurtleWriter.Term. The builder
 * is a struct taken by ref, so every append lands in the caller's buffer rather than in a copy.
 */
using System;
using Cysharp.Text;
using Vallavan.Graph;
using Vallavan.Graph.Rdf;

namespace Vallavan.Services.ModelContextProtocol.Data
{
   public static partial class ModuleGraphTurtle
   {
      /// <summary>mod:{id} a :{label} .</summary>
      internal static void AppendModuleTypeTriple(ref Utf8ValueStringBuilder zb, Guid moduleId, NodeLabel label)
      {
         AppendSubject(ref zb, moduleId);
         zb.Append(" a :");
         zb.Append(SemanticMeta.nodeLabels.Literal(label));
         zb.Append(" .\n");
      }

      /// <summary>mod:{id} :{name} value .</summary>
      internal static void AppendModuleTriple(ref Utf8ValueStringBuilder zb, Guid moduleId, NodePropertyName name, object value)
      {
         AppendSubject(ref zb, moduleId);
         zb.Append(" :");
         zb.Append(SemanticMeta.nodePropertyNames.Literal(name));
         zb.Append(' ');
         zb.Append(CodeGraphTurtleWriter.Term(value));
         zb.Append(" .\n");
      }

      /// <summary>mod:{source} :{label} mod:{target} .</summary>
      internal static void AppendModuleTriple(ref Utf8ValueStringBuilder zb, Guid sourceId, EdgeLabel label, Guid targetId)
      {
         AppendSubject(ref zb, sourceId);
         zb.Append(" :");
         zb.Append(SemanticMeta.edgeLabels.Literal(label));
         zb.Append(' ');
         // The target also goes through AppendSubject, so the object of an edge is written exactly
         // as that module's subject is, and both ends match across triples.
         AppendSubject(ref zb, targetId);
         zb.Append(" .\n");
      }

      /// <summary>mod:{id} tool:{label} value .</summary>
      internal static void AppendModuleTriple(ref Utf8ValueStringBuilder zb, Guid moduleId, ToolSemanticMeta.ToolLabel label, object value)
      {
         AppendSubject(ref zb, moduleId);
         AppendToolPredicate(ref zb, label, value);
      }

      /// <summary>tool:moduleGraph tool:{label} value . (the graph-wide subject of the JSON-LD form)</summary>
      internal static void AppendGraphTriple(ref Utf8ValueStringBuilder zb, ToolSemanticMeta.ToolLabel label, object value)
      {
         // The subject here is a fixed literal rather than a Guid, so graph-wide facts never
         // collide with a module subject.
         zb.Append("tool:moduleGraph");
         AppendToolPredicate(ref zb, label, value);
      }

      /// <summary>
      /// Writes the space before the prefix itself, because neither caller leaves a trailing space
      /// after its subject.
      /// </summary>
      static void AppendToolPredicate(ref Utf8ValueStringBuilder zb, ToolSemanticMeta.ToolLabel label, object value)
      {
         zb.Append(" tool:");
         zb.Append(ToolSemanticMeta.toolLabels.Literal(label));
         zb.Append(' ');
         zb.Append(CodeGraphTurtleWriter.Term(value));
         zb.Append(" .\n");
      }
   }
}
