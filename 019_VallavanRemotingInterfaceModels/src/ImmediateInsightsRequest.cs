using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public record ImmediateInsightsRequest
{
    public ImmediateInsightsRequest(RpcImmediateInsightsRequest request)
    {
        // Blank input maps to "empty:" so the Uri constructor never sees an empty string.
        var rawWorkspace = string.IsNullOrWhiteSpace(request.Workspace) ? "empty:" : request.Workspace;
        var rawFile = string.IsNullOrWhiteSpace(request.File) ? "empty:" : request.File;

        WorkspaceUri = new Uri(Uri.UnescapeDataString(rawWorkspace));
        FileUri = new Uri(Uri.UnescapeDataString(rawFile));

        // A failed parse keeps Guid.Empty, meaning no module id, and ToRpc turns that back into an
        // empty string.
        if (Guid.TryParse(request.ModuleId, out var moduleIdGuid)) ModuleId = moduleIdGuid;

        ObjectTypeName = request.ObjectTypeName;
        ObjectName = request.ObjectName;
    }

    /// <summary>
    /// Values are stored as given with no defaults, so a null workspace will make ToRpc throw.
    /// </summary>
    public ImmediateInsightsRequest(
        Uri workspace,
        Uri file,
        Guid moduleId,
        string objectTypeName,
        string objectName)
    {
        WorkspaceUri = workspace;
        FileUri = file;
        ModuleId = moduleId;
        ObjectTypeName = objectTypeName;
        ObjectName = objectName;
    }

    /// <summary>
    /// Guid.Empty is sent as an empty string so the receiver sees the same value an empty wire
    /// field parses to.
    /// </summary>
    public RpcImmediateInsightsRequest ToRpc() => new()
    {
        Workspace = WorkspaceUri.ToString() ?? "",
        File = FileUri?.ToString() ?? "",
        ModuleId = ModuleId == Guid.Empty ? "" : ModuleId.ToString(),
        ObjectTypeName = ObjectTypeName,
        ObjectName = ObjectName
    };

    public Uri WorkspaceUri { get; }

    public Uri FileUri { get; }

    /// <summary>
    ///     Module ID for extension objects. Empty for standard BC objects (resolved by name).
    /// </summary>
    public Guid ModuleId { get; }

    /// <summary>
    ///     AL object type name e.g. "Codeunit", "Table", "Page".
    /// </summary>
    public string ObjectTypeName { get; }

    /// <summary>
    ///     AL object name e.g. "My Codeunit", "Customer".
    /// </summary>
    public string ObjectName { get; }
}
