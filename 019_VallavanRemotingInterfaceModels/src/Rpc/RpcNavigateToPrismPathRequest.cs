namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Wire-only request with no model counterpart here; both fields are raw strings.
/// </summary>
public record RpcNavigateToPrismPathRequest
{
    /// <summary>
    ///     Optional. Resolved like object insights: <c>workspaceUri</c> if set, else parent of <c>fileUri</c> if it is a
    ///     directory, else extension folder for <c>fileUri</c>, else <c>empty:</c>.
    /// </summary>
    public string Workspace { get; init; }

    /// <summary>
    ///     File URI or absolute file path. Request is accepted only if resolved file/project resolves to one known
    ///     Workspace in <c>.Prism.json</c>; timeout behaviour is handled by HTTP bridge caller.
    /// </summary>
    public string Path { get; init; }
}
