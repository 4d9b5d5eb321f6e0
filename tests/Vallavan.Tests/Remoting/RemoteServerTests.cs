using System.Diagnostics;
using Vallavan.Remoting.Services;

namespace Vallavan.Tests.Remoting;

public class RemoteServerTests
{
    [Fact]
    public async Task With_no_GUI_listening_the_connection_gives_up_after_its_timeout()
    {
        var watch = Stopwatch.StartNew();

        var server = await RemoteServer.ConnectAsync(new RemotingClient(), 200, default);

        Assert.Null(server);
        Assert.InRange(watch.ElapsedMilliseconds, 150, 5000);
    }
}
