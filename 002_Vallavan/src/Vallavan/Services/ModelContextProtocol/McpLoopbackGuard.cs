using Microsoft.FSharp.Core;

namespace Vallavan.Services.ModelContextProtocol
{
    public static partial class McpLoopbackGuard
    {
        /// <summary>
        /// True when the Host name is a loopback name and the Origin header, if the request has
        /// one, names a loopback host too. A request without Origin (a non-browser client) is
        /// judged by its Host alone.
        /// </summary>
        public static bool isAllowed(string host, FSharpOption<string> origin)
        {
            if (!isLoopbackHostName(host))
                return false;
            return origin == null || isLoopbackOrigin(origin.Value);
        }
    }
}
