namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Request to resolve an element against an already-open window.
/// </summary>
public record RpcElementRequest
{
    /// <summary>
    /// Title of the window to walk.
    /// </summary>
    public string WindowTitle { get; init; }

    /// <summary>
    /// Element path.
    /// </summary>
    public string Target { get; init; }

    /// <summary>
    /// Has no default, so it is null unless set.
    /// </summary>
    public string ScopeList { get; init; }

    /// <summary>
    /// Defaults to 0 when not set.
    /// </summary>
    public int ScopeOffset { get; init; }

    /// <summary>
    /// Element path to search within.
    /// </summary>
    public string Within { get; init; }

    /// <summary>
    /// Desired toggle state. Null leaves the current state untouched.
    /// </summary>
    public bool? ToggleOn { get; init; }
}
