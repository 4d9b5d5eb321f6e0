/*
 * Writes Turtle triples for the module graph into a caller's StringBuilder. Each public overload
 * rents a UTF-8 ZString builder and lets the ref overload of the same name write the triple into
 * it. It then copies the text out and disposes the builder in finally, so the pooled buffer is
 * returned even when writing throws. Subjects use the same mod:<guid> form as the JSON-LD ids.
 */
using System;
using System.Text;
using Cysharp.Text;
using Vallavan.Graph;

namespace Vallavan.Services.ModelContextProtocol.Data
{
   [Serializable]
   public static partial class ModuleGraphTurtle
   {
      /// <summary>
      /// Writes "mod:" followed by the default hyphenated lowercase Guid text, the same form
      /// moduleIri produces, so both outputs name a module identically.
      /// </summary>
      internal static void AppendSubject(ref Utf8ValueStringBuilder zb, Guid moduleId)
      {
         zb.Append("mod");
         zb.Append(':');
         zb.Append(moduleId.ToString());
      }

      public static void AppendModuleTypeTriple(StringBuilder sb, Guid moduleId, NodeLabel label)
      {
         var zb = ZString.CreateUtf8StringBuilder();
         try
         {
            AppendModuleTypeTriple(ref zb, moduleId, label);
            // The text is copied out as a string before Dispose releases the UTF-8 buffer.
            sb.Append(zb.ToString());
         }
         finally
         {
            zb.Dispose();
         }
      }

      public static void AppendModuleTriple(StringBuilder sb, Guid moduleId, NodePropertyName name, object value)
      {
         var zb = ZString.CreateUtf8StringBuilder();
         try
         {
            AppendModuleTriple(ref zb, moduleId, name, value);
            sb.Append(zb.ToString());
         }
         finally
         {
            zb.Dispose();
         }
      }

      public static void AppendModuleTriple(StringBuilder sb, Guid sourceId, EdgeLabel label, Guid targetId)
      {
         var zb = ZString.CreateUtf8StringBuilder();
         try
         {
            AppendModuleTriple(ref zb, sourceId, label, targetId);
            sb.Append(zb.ToString());
         }
         finally
         {
            zb.Dispose();
         }
      }

      public static void AppendModuleTriple(StringBuilder sb, Guid moduleId, ToolSemanticMeta.ToolLabel label, object value)
      {
         var zb = ZString.CreateUtf8StringBuilder();
         try
         {
            AppendModuleTriple(ref zb, moduleId, label, value);
            sb.Append(zb.ToString());
         }
         finally
         {
            zb.Dispose();
         }
      }

      /// <summary>
      /// Graph-level triples take no module Guid, because their subject is the graph itself.
      /// </summary>
      public static void AppendGraphTriple(StringBuilder sb, ToolSemanticMeta.ToolLabel label, object value)
      {
         var zb = ZString.CreateUtf8StringBuilder();
         try
         {
            AppendGraphTriple(ref zb, label, value);
            sb.Append(zb.ToString());
         }
         finally
         {
            zb.Dispose();
         }
      }
   }
}
