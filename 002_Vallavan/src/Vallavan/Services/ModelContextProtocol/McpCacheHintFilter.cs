/*
 * Adds cache hints (a time-to-live and public scope) to MCP server responses for resource reads,
 * resource listings and tool listings. Each filter wraps the next handler in the pipeline: it
 * awaits the downstream result, then sets the hints through ICacheableResult on that same result
 * object before returning it. Resource reads are tagged only when their matched key is in
 * McpResourceCaching.StaticResourceUris, so other resources pass through unchanged. Listing
 * filters tag every response. The factories turn a next handler into a filtered handler, and the
 * registration adds the three filter values to a filter builder.
 */
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;
using Telemetry;

namespace Vallavan.Services.ModelContextProtocol;

[RequireQualifiedAccess]
[CompilationMapping(SourceConstructFlags.Module)]
public static class McpCacheHintFilter
{
   // Resolve the cache-key URI for a resources/read request.
   // - reading a template  -> the uriTemplate  ("vallavan://file/{+path}")
   // - reading a literal   -> the uri          ("vallavan://info")
   internal static string matchedTemplateOf(RequestContext<ReadResourceRequestParams> ctx)
   {
      // With null Params the key becomes the empty string, and the static-URI set lookup alone
      // decides whether that counts as static.
      var reqUri = ctx.Params == null ? "" : ctx.Params.Uri;
      // A template is used only when the matched primitive is a resource that reports IsTemplated.
      // If its ProtocolResourceTemplate is null, the request URI is used instead. Keying on the
      // template lets a single static entry cover every concrete path the template expands to.
      return ctx.MatchedPrimitive is McpServerResource r && r.IsTemplated
         ? (r.ProtocolResourceTemplate is { } t ? t.UriTemplate : reqUri)
         : reqUri;
   }

   /// <summary>
   /// These properties forward to McpResourceFilters members and are re-read on each access.
   /// </summary>
   [CompilationMapping(SourceConstructFlags.Value)]
   internal static McpRequestFilter<ReadResourceRequestParams, ReadResourceResult> readResourceFilter =>
      McpResourceFilters.ReadResourceFilter;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static McpRequestFilter<ListResourcesRequestParams, ListResourcesResult> listResourcesFilter =>
      McpResourceFilters.ListResourcesFilter;

   [CompilationMapping(SourceConstructFlags.Value)]
   internal static McpRequestFilter<ListToolsRequestParams, ListToolsResult> listToolsFilter =>
      McpResourceFilters.ListToolsFilter;

   internal static class ReadResourceFilterFactory
   {
      /// <summary>
      /// Each call builds a new filter instance that captures next and returns its bound Invoke as
      /// the wrapped handler.
      /// </summary>
      internal static McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> Invoke(
         McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next) =>
         new ReadResourceFilter(next).Invoke;
   }

   internal sealed class ReadResourceFilter
   {
      public McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next;

      public ReadResourceFilter(McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next)
      {
         this.next = next;
      }

      internal ValueTask<ReadResourceResult> Invoke(RequestContext<ReadResourceRequestParams> ctx, CancellationToken ct)
      {
         // The non-static path returns the downstream ValueTask directly, which avoids the async
         // state machine on that path.
         if (!SetModule.Contains(matchedTemplateOf(ctx), McpResourceCaching.StaticResourceUris))
         {
            // Not a static resource - no need to cache
            return next.Invoke(ctx, ct);
         }

         return Impl(next, ctx, ct);

         // It is a static local function, so it captures nothing and next and ctx are passed in
         // explicitly.
         static async ValueTask<ReadResourceResult> Impl(
            McpRequestHandler<ReadResourceRequestParams, ReadResourceResult> next,
            RequestContext<ReadResourceRequestParams> ctx,
            CancellationToken ct)
         {
            var r = await next.Invoke(ctx, ct);
            // Hints are set only after the downstream handler completes. If next throws, the
            // exception propagates and no hints are applied. The result object itself is modified
            // in place.
            ICacheableResult cacheable = r;
            cacheable.TimeToLive = McpResourceCaching.CacheTtl;
            cacheable.CacheScope = CacheScope.Public;
            return r;
         }
      }
   }

   internal static class ListResourcesFilterFactory
   {
      internal static McpRequestHandler<ListResourcesRequestParams, ListResourcesResult> Invoke(
         McpRequestHandler<ListResourcesRequestParams, ListResourcesResult> next) =>
         new ListResourcesFilter(next).Invoke;
   }

   internal sealed class ListResourcesFilter
   {
      public McpRequestHandler<ListResourcesRequestParams, ListResourcesResult> next;

      public ListResourcesFilter(McpRequestHandler<ListResourcesRequestParams, ListResourcesResult> next)
      {
         this.next = next;
      }

      /// <summary>
      /// Unlike the read filter, this one has no static check, so every resource listing gets the
      /// same TTL and public scope.
      /// </summary>
      internal async ValueTask<ListResourcesResult> Invoke(
         RequestContext<ListResourcesRequestParams> ctx,
         CancellationToken ct)
      {
         var r = await next.Invoke(ctx, ct);
         ICacheableResult cacheable = r;
         cacheable.TimeToLive = McpResourceCaching.CacheTtl;
         cacheable.CacheScope = CacheScope.Public;
         return r;
      }
   }

   internal static class ListToolsFilterFactory
   {
      internal static McpRequestHandler<ListToolsRequestParams, ListToolsResult> Invoke(
         McpRequestHandler<ListToolsRequestParams, ListToolsResult> next) =>
         new ListToolsFilter(next).Invoke;
   }

   internal sealed class ListToolsFilter
   {
      public McpRequestHandler<ListToolsRequestParams, ListToolsResult> next;

      public ListToolsFilter(McpRequestHandler<ListToolsRequestParams, ListToolsResult> next)
      {
         this.next = next;
      }

      /// <summary>
      /// As with resource listings, every tool listing is tagged with no condition.
      /// </summary>
      internal async ValueTask<ListToolsResult> Invoke(
         RequestContext<ListToolsRequestParams> ctx,
         CancellationToken ct)
      {
         var r = await next.Invoke(ctx, ct);
         ICacheableResult cacheable = r;
         cacheable.TimeToLive = McpResourceCaching.CacheTtl;
         cacheable.CacheScope = CacheScope.Public;
         return r;
      }
   }

   internal static class McpCacheFilterRegistration
   {
      internal static void Invoke(IMcpRequestFilterBuilder f)
      {
         // The builder's return values are discarded. None of the three calls depends on another's
         // result.
         _ = f.AddReadResourceFilter(readResourceFilter);
         _ = f.AddListResourcesFilter(listResourcesFilter);
         _ = f.AddListToolsFilter(listToolsFilter);
      }
   }
}
