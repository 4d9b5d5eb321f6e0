/*
 * Converts a find-usages request between its string wire form, RpcFindObjectUsagesRequest, and a
 * typed model holding URIs and a Guid. The first constructor parses an incoming wire request, the
 * second builds one directly, and ToRpc turns the model back into wire strings.
 */
using Vallavan.Remoting.Interface.Models.Rpc;

namespace Vallavan.Remoting.Interface.Models;

public sealed class FindObjectUsagesRequest
{
    public FindObjectUsagesRequest(RpcFindObjectUsagesRequest request)
    {
        // Blank or null paths become the placeholder URI "empty:", so the Uri constructor below
        // always gets a non-blank string.
        var rawWorkspace = string.IsNullOrWhiteSpace(request.Workspace) ? "empty:" : request.Workspace;
        var rawFile = string.IsNullOrWhiteSpace(request.File) ? "empty:" : request.File;

        WorkspaceUri = new Uri(Uri.UnescapeDataString(rawWorkspace));
        FileUri = new Uri(Uri.UnescapeDataString(rawFile));

        // A missing or malformed ModuleId leaves Guid.Empty, which ToRpc writes back as an empty
        // string.
        if (Guid.TryParse(request.ModuleId, out var moduleIdGuid)) ModuleId = moduleIdGuid;

        ObjectTypeName = request.ObjectTypeName;
        ObjectName = request.ObjectName;
    }

    public FindObjectUsagesRequest(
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

    public RpcFindObjectUsagesRequest ToRpc() => new()
    {
        Workspace = WorkspaceUri.ToString() ?? "",
        File = FileUri?.ToString() ?? "",
        ModuleId = ModuleId == Guid.Empty ? "" : ModuleId.ToString(),
        ObjectTypeName = ObjectTypeName,
        ObjectName = ObjectName
    };

    public Uri WorkspaceUri { get; set; }

    public Uri FileUri { get; set; }

    /// <summary>
    ///     Module ID for extension objects. Empty for standard BC objects (resolved by name).
    /// </summary>
    public Guid ModuleId { get; set; }

    /// <summary>
    ///     AL object type name e.g. "Table", "Codeunit", "Enum", "EnumExtension".
    /// </summary>
    public string ObjectTypeName { get; set; }

    /// <summary>
    ///     AL object name e.g. "DimensionValue", "MyTable".
    /// </summary>
    public string ObjectName { get; set; }
}
