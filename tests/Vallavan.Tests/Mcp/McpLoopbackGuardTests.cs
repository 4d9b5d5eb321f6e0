using Microsoft.FSharp.Core;
using Vallavan.Services.ModelContextProtocol;

namespace Vallavan.Tests.Mcp;

/// The HTTP server answers loopback requests only: the Host must be a loopback name, and an
/// Origin header, when a browser sends one, must name a loopback host too.
public class McpLoopbackGuardTests
{
    [Theory]
    [InlineData("localhost", null, true)]
    [InlineData("LOCALHOST", null, true)]
    [InlineData("127.0.0.1", "http://127.0.0.1:47821", true)]
    [InlineData("[::1]", "http://[::1]:47821", true)]
    [InlineData("example.com", null, false)]
    [InlineData("10.0.0.5", null, false)]
    [InlineData("", null, false)]
    [InlineData("localhost", "http://attacker.example", false)]
    [InlineData("localhost", "not a uri", false)]
    public void OnlyLoopbackHostAndOriginPass(string host, string origin, bool allowed)
    {
        var originOption = origin == null ? null : FSharpOption<string>.Some(origin);
        Assert.Equal(allowed, McpLoopbackGuard.isAllowed(host, originOption));
    }
}
