/*
 * Gives the readiness filter the same tool-name lookup as the exception filter, by delegating to
 * it.
 */
using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol
{
  public static partial class McpReadinessFilter
  {
    internal static string toolNameOf(RequestContext<CallToolRequestParams> ctx) => McpExceptionFilter.toolNameOf(ctx);
  }
}
