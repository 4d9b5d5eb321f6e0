/*
 * Holds an optional workspace and file, plus an in-depth flag that defaults to off.
 */
namespace Vallavan.Remoting.Interface.Models.Rpc;

public sealed class RpcUIAutomationRequest
{
    public string? Workspace { get; set; }

    public string? File { get; set; }

    public bool InDepth { get; set; } = false;
}
