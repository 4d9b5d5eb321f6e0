/*
 * Exposes the tool registry's list of string triples through one static read-only property.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol.Tools
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class McpToolIcons
  {
    [CompilationMapping(SourceConstructFlags.Value)]
    public static FSharpList<Tuple<string, string, string>> All
    {
      // Nothing is cached here; each read returns whatever list the registry holds at that moment.
      get { return AnswerCacheHost.ToolRegistry.Tools; }
    }
  }
}
