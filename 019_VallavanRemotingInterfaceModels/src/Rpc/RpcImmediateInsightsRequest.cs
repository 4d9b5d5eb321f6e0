namespace Vallavan.Remoting.Interface.Models.Rpc;

/// <summary>
/// Wire form for immediate insights; fields are init-only, so values are fixed after creation.
/// </summary>
public record RpcImmediateInsightsRequest
{
    public string Workspace { get; init; }

    public string File { get; init; }

    /// <summary>
    ///     Module ID / app ID for extension objects. Empty for standard BC objects (resolved by name).
    /// </summary>
    public string ModuleId { get; init; }

    /// <summary>
    ///     AL object type name e.g. "Codeunit", "Table", "Page". Used as fallback when ModuleId is not specified.
    /// </summary>
    public string ObjectTypeName { get; init; }

    /// <summary>
    ///     AL object name e.g. "My Codeunit", "Customer". Used with ObjectTypeName as universal fallback.
    /// </summary>
    public string ObjectName { get; init; }
}
