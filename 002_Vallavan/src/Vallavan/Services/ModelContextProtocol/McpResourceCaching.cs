/*
 * Holds the static-resource settings used by MCP caching, with each property forwarding to a
 * McpResourceFilters member: names as a set and a list, URIs as a set and an array, resource
 * infos, a count, and the cache TTL. The read filter checks StaticResourceUris and applies
 * CacheTtl. StaticResourceMatcher is an F# function object that keeps the resource infos whose
 * Name is in StaticResourceNames.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol;

/// Declares which MCP resources are STATIC and how long their responses may be cached.
[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpResourceCaching
{
   /// <summary>
   /// Sets serve Contains lookups, while the list and array forms below serve iteration.
   /// </summary>
   [CompilationMapping(SourceConstructFlags.Value)]
   public static FSharpSet<string> StaticResourceNames => McpResourceFilters.ExcludedNames;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static FSharpList<string> StaticResourceNameList => McpResourceFilters.PathSegments;

   [CompilationMapping(SourceConstructFlags.Value)]
   public static FSharpSet<string> StaticResourceUris => McpResourceFilters.ReservedNames;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static McpMetadata.ResourceInfo[] StaticResourceInfos => McpResourceFilters.ResourceInfos;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static string[] StaticResourceUriList => McpResourceFilters.ResourceUris;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static int StaticResourceCount => McpResourceFilters.ResourceCount;

   /// <summary>
   /// This single TTL is applied by all three cache filters.
   /// </summary>
   [CompilationMapping(SourceConstructFlags.Value)]
   public static TimeSpan CacheTtl => McpResourceFilters.CacheDuration;

   // Selects the resources whose name is declared static.
   internal sealed class StaticResourceMatcher : FSharpFunc<McpMetadata.ResourceInfo, bool>
   {
      /// <summary>
      /// The matcher holds no state, so one shared instance serves every caller.
      /// </summary>
      internal static readonly StaticResourceMatcher Instance = new StaticResourceMatcher();

      internal StaticResourceMatcher()
      {
      }

      /// <summary>
      /// Matching uses Name, not URI, and is an exact, case-sensitive F# set membership test.
      /// </summary>
      public override bool Invoke(McpMetadata.ResourceInfo r) =>
         SetModule.Contains(r.Name, StaticResourceNames);
   }
}
