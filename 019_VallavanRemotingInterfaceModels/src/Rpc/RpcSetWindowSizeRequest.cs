/*
 * Carries a window title with a requested width and height, compared by value as a record.
 */
namespace Vallavan.Remoting.Interface.Models.Rpc;

public record RpcSetWindowSizeRequest
{
    public string WindowTitle { get; init; }

    public double Width { get; init; }

    public double Height { get; init; }
}
