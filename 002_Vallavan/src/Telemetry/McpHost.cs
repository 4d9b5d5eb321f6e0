/*
 * Holds two pieces of MCP host plumbing: a tool serializer options object built once per process,
 * and a loopback guard for HTTP requests. ToolJsonOptionsHolder's static constructor calls
 * McpHost.buildToolSerializerOptions on first use of ToolOptions and keeps the result. The guard
 * middleware reads each request's Host and Origin, passes them to isAllowed, and either calls the
 * next delegate or ends the request with 403 and RejectionMessage. isLoopbackOrigin reduces an
 * Origin URL to the same host-name test that isLoopbackHostName performs.
 */
using System;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Json;
using Microsoft.AspNetCore.StaticFiles;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Primitives;
using ModelContextProtocol.AspNetCore;

namespace Telemetry
{
    internal static class ToolJsonOptionsHolder
    {
        internal static readonly global::System.Text.Json.JsonSerializerOptions ToolOptions;
        static ToolJsonOptionsHolder()
        {
            // The lambda runs once, inside the type initializer. If buildToolSerializerOptions
            // throws, every access to ToolOptions from then on fails with a
            // TypeInitializationException.
            ToolOptions = ((global::System.Func<global::System.Text.Json.JsonSerializerOptions>)(() =>
            {
                global::System.Text.Json.JsonSerializerOptions jsonSerializerOptions;
                jsonSerializerOptions = global::Vallavan.Services.ModelContextProtocol.McpHost.buildToolSerializerOptions();
                return jsonSerializerOptions;
            }))();
        }
    }
}
namespace Vallavan.Services.ModelContextProtocol
{
    [global::Microsoft.FSharp.Core.RequireQualifiedAccessAttribute]
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class McpLoopbackGuard
    {
        [global::Microsoft.FSharp.Core.LiteralAttribute]
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        public const string RejectionMessage
          = "Forbidden. The Prism MCP server answers loopback requests only; reach it as localhost, 127.0.0.1 or [::1].";

        public static bool isLoopbackHostName(string host)
        {
            bool result;
            if (string.IsNullOrWhiteSpace(host))
            {
                result = false;
            }
            else
            {
                string name;
                // Outer whitespace is trimmed first, then every leading and trailing square
                // bracket. This turns "[::1]" into "::1" for IPAddress.TryParse; Uri.Host keeps
                // the brackets on IPv6 literals.
                name = host.Trim().Trim(new char[]{ '[', ']' });
                // Only the word localhost passes by name, in any letter case. "localhost." or a
                // subdomain goes on to address parsing and fails it.
                if (name.Equals("localhost", global::System.StringComparison.OrdinalIgnoreCase))
                {
                    result = true;
                }
                else
                {
                    global::System.Net.IPAddress ip;
                    if (global::System.Net.IPAddress.TryParse(name, out ip)) result = global::System.Net.IPAddress.IsLoopback(ip);
                    else result = false;
                }
            }
            return result;
        }
        public static bool isLoopbackOrigin(string origin)
        {
            global::System.Uri uri;
            bool result;
            if (global::System.Uri.TryCreate(origin, global::System.UriKind.Absolute, out uri)) result = isLoopbackHostName(uri.Host);
            else result = false;
            return result;
        }

        [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal static class OriginCheckMiddleware
        {
            /// <summary>
            /// A missing Origin header reads as an empty string and becomes None, so clients that
            /// send no Origin reach isAllowed with only the host. Several Origin values would
            /// arrive joined by commas. HostString.Host drops the port, so localhost:5000 is judged
            /// as localhost.
            /// </summary>
            internal static System.Threading.Tasks.Task Invoke(Microsoft.AspNetCore.Http.HttpContext ctx, Microsoft.AspNetCore.Http.RequestDelegate next)
            {
                Microsoft.FSharp.Core.FSharpOption<string> origin;
                string originText;
                Microsoft.Extensions.Primitives.StringValues originHeader
                  = ctx.Request.Headers["Origin"];
                originText = originHeader.ToString();
                Microsoft.FSharp.Core.FSharpOption<string> originOption;
                if (originText != null && originText.Length == 0) originOption = null;
                else originOption = Microsoft.FSharp.Core.FSharpOption<string>.Some(originText);
                origin = originOption;
                Microsoft.AspNetCore.Http.HostString host = ctx.Request.Host;
                string hostName;
                hostName = host.Host;
                if (global::Vallavan.Services.ModelContextProtocol.McpLoopbackGuard.isAllowed(hostName, origin))
                    return next.Invoke(ctx);
                else
                {
                    // Status and content type are set before the body, because the first write
                    // sends the headers. next is not invoked, so the request ends here.
                    ctx.Response.StatusCode = 403;
                    ctx.Response.ContentType = "text/plain; charset=utf-8";
                    System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken);
                    return Microsoft.AspNetCore.Http.HttpResponseWritingExtensions.WriteAsync(
                                ctx.Response, global::Vallavan.Services.ModelContextProtocol.McpLoopbackGuard.RejectionMessage,
                                cancellationToken);
                }
            }
        }
    }
}
