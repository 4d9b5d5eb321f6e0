namespace Vallavan.Remoting.Interface.Services;

/// <summary>
///     Owner-side procedures that the launcher calls on a connected Prism client over JsonRpc.
///     Names stay PascalCase to match the existing C# caller surface.
/// </summary>
public interface IPrismForALClient
{
    /// <summary>
    ///     Returns the version of AL Language id.
    /// </summary>
    Task<int> GetVersionAsync(CancellationToken cancellationToken = default);

    /// <summary>
    ///     Attaches target AL Language id to a given Workspace.
    /// </summary>
    Task OpenWorkspaceAsync(string workspace, CancellationToken cancellationToken = default);

    /// <summary>
    ///     Returns the client type.
    /// </summary>
    Task<string> GetClientTypeAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Wire method names for the JsonRpc calls; each matches its method name minus the Async
    /// suffix.
    /// </summary>
    public static class Methods
    {
        /// <summary>
        /// Changing a string here breaks calls from callers that still send the old name.
        /// </summary>
        public const string GetVersion = "GetVersion";
        public const string GetClientType = "GetClientType";
        public const string OpenWorkspace = "OpenWorkspace";
    }
}
