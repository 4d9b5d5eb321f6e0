using System;
using System.IO;
using System.Threading.Tasks;

namespace Vallavan.Basis;

public static partial class Typex_IO_Types
{
    /// <summary><see cref="OpenWriteTruncated"/> under a second name.</summary>
    public static Stream OpenOverwrite(string path) => OpenWriteTruncated(path);

    /// <summary>Disposes the resource when there is one; errors are logged when a logger is given, else raised.</summary>
    internal static async ValueTask DisposeResourceAsync(IAsyncDisposable resource, Serilog.ILogger logger)
    {
        if (resource is null) return;
        try
        {
            await resource.DisposeAsync();
        }
        catch (Exception ex) when (logger is not null)
        {
            logger.Warning(ex, "Disposing {Resource} failed", resource);
        }
    }
}
