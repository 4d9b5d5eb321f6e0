using ModelContextProtocol.Protocol;
using ModelContextProtocol.Server;

namespace Vallavan.Services.ModelContextProtocol;

public static partial class McpExceptionFilter {
    /// <summary>The name of the called tool, as the request gives it.</summary>
    internal static string toolNameOf(RequestContext<CallToolRequestParams> ctx) =>
        ctx.Params?.Name ?? "";
}
