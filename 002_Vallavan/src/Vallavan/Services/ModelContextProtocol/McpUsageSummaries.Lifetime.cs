using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;

namespace Vallavan.Services.ModelContextProtocol;

public sealed partial class McpUsageSummaries
{
    /// <summary>Stops the timer; what the session still holds stays there for its next drain.</summary>
    Task IHostedService.StopAsync(CancellationToken _) {
        timer?.Change(Timeout.Infinite, Timeout.Infinite);
        return Task.CompletedTask;
    }

    public void Dispose() => timer?.Dispose();
}
